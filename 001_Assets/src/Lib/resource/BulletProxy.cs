/*
 * Builds a bullet object from a prefab and, when present, a text config that lists visual effects
 * to attach. Load picks one of two paths. When the style resources have the prefab but no config,
 * only the prefab is loaded; otherwise the config is loaded first. The LoadBullet coroutine waits
 * on LoaderManager for each part. InitBullet then clones the prefab and adds effect components,
 * and the callbacks are raised at the end with mIsSuccess set by whether a prefab object was
 * obtained.
 */
using UnityEngine;
using System.Collections;
using System;
using lib.callback;
using Lib.Fight.Data.EffectXml;
using Lib.Effect;
namespace lib.resource
{
    public class BulletProxy : ResourceProxy
    {
        private ResLoader mLoader;
        private BulletPrefabXml mBulletXml;
        private AssetBundleProxy mABLoader;
        private string mXmlUrl;
        private string mPrefabUrl;
        public override void Load(string _url, Callback<ResourceProxy> _callback, Type _resType)
        {
            if (mIsStart || mIsCompleted)
            {
                this.AddCallback(_callback);
                return;
            }
            base.Load(_url, _callback, _resType);
            // Example: for url "a/b" this checks for "a/b.prefab" and "a/b_cfg.txt". Only a prefab
            // without a config takes the prefab-only branch; every other case, including neither
            // file existing, takes the config branch.
            if (ResourceManager.instance.HasStyleResource(_url + ".prefab")
                && !ResourceManager.instance.HasStyleResource(_url + "_cfg.txt"))
            {
                string _prefabUrl = ResourceManager.instance.GetResourcePath(_url + ".prefab");
                this.mPrefabUrl = _prefabUrl;
                // The config URL is derived by text replacement on the resolved prefab path, so
                // the two files are expected side by side with the same base name.
                this.mXmlUrl = _prefabUrl.Replace(".prefab", "_cfg.txt");
                Debug.Log("加载Prefab");
                Game.instance.StartCoroutine(LoadBullet(false));
            }
            else
            {
                string _xmlUrl = ResourceManager.instance.GetResourcePath(_url + "_cfg.txt");
                this.mXmlUrl = _xmlUrl;
                this.mPrefabUrl = _xmlUrl.Replace("_cfg.txt", ".prefab");
                Game.instance.StartCoroutine(LoadBullet(true));
            }
        }

        private IEnumerator LoadBullet(bool _loadXml)
        {
            if (_loadXml)
            {
                this.mLoader = LoaderManager.instance.Load(this.mXmlUrl, typeof(TextAsset), null);
                while (!mLoader.IsDone())
                {
                    yield return 0;
                }  
            }

            // On the prefab-only path no config is read, so InitBullet only clones the prefab.
            if (!_loadXml)
            {
                mABLoader = LoaderManager.instance.LoadAssetBundle(this.mPrefabUrl, null, typeof(GameObject));
                while (!this.mABLoader.IsDone())
                {
                    yield return 0;
                }
                this.mGameObject = this.mABLoader.GetSrcGameObject();
                if (this.mGameObject != null)
                {
                    this.mIsSuccess = true;
                }
                this.InitBullet();
                base.OnCompleted();
            }
            else
            {
                // On the config path the text must load, be non-empty and deserialize to
                // BulletPrefabXml before the prefab is requested. Each of these failures completes
                // the proxy with mIsSuccess false.
                if (mLoader.IsSuccess())
                {
                    TextAsset _textAsset = (TextAsset)this.mLoader.GetAsset();
                    string _xml = _textAsset.text;
                    if (string.IsNullOrEmpty(_xml))
                    {
                        mIsSuccess = false;
                        this.OnCompleted();
                    }
                    else
                    {
                        // The 'as' cast yields null for any result that is not a BulletPrefabXml.
                        mBulletXml = XmlHelper.Deserialize(_xml, typeof(BulletPrefabXml)) as BulletPrefabXml;
                        if (mBulletXml == null)
                        {
                            mIsSuccess = false;
                            this.OnCompleted();
                        }
                    }

                    // If deserialization returns null, this branch skips the prefab; the
                    // failed completion is raised above.
                    if (mBulletXml != null)
                    {
                        mABLoader = LoaderManager.instance.LoadAssetBundle(this.mPrefabUrl, null, typeof(GameObject));
                        while (!this.mABLoader.IsDone())
                        {
                            yield return 0;
                        }
                        // Success here depends only on the prefab object being found, so a config
                        // with no effects still succeeds.
                        this.mGameObject = this.mABLoader.GetSrcGameObject();
                        if (this.mGameObject != null)
                        {
                            this.mIsSuccess = true;
                        }
                        this.InitBullet();
                        base.OnCompleted();
                    }
                }
                else
                {
                    mIsSuccess = false;
                    this.OnCompleted();
                }
            }
            
        }

        /// <summary>
        /// Replaces mGameObject with a fresh instance of the source prefab, so effect components go
        /// onto this proxy's copy and never onto the bundle's source object. The inherited
        /// GetGameObject then clones this configured instance. Nothing happens when no prefab was
        /// found, and the method stops after cloning when there is no config.
        /// </summary>
        private void InitBullet()
        {
            if (this.mGameObject == null)
            {
                return;
            }
            this.mGameObject = GameObject.Instantiate<GameObject>(mGameObject);
            if (this.mBulletXml == null)
            {
                return;
            }
            var _effects = mBulletXml.bulletEffects;
            for (int i = 0; i < _effects.Count; i++)
            {
                BulletEffectXml _xml = _effects[i];
                Transform _effectTran;
                // An empty path targets the root of the clone; otherwise the path names a child
                // found under it. An entry whose child is missing is skipped.
                if (string.IsNullOrEmpty(_xml.path))
                {
                    _effectTran = this.mGameObject.transform;
                }
                else
                {
                    _effectTran = this.mGameObject.transform.FindChild(_xml.path);
                }
                if (_effectTran == null)
                {
                    continue;
                }
                
                // The numeric type selects the component: 1, 2 and 3 add BulletTrail, BulletHead
                // and FogTrail, and 201 and 202 add HitSprite and HitLink. The size value goes to
                // width for all of these except BulletHead, which takes it as size.
                if (_xml.type == 1)
                {
                    BulletTrail _effect = _effectTran.gameObject.AddComponent<BulletTrail>();
                    _effect.startColor = _xml.startColor;
                    _effect.endColor = _xml.endColor;
                    _effect.width = _xml.size;
                    _effect.time = _xml.time;
                } else if (_xml.type == 2)
                {
                    Lib.Effect.BulletHead _effect = _effectTran.gameObject.AddComponent<Lib.Effect.BulletHead>();
                    _effect.startColor = _xml.startColor;
                    _effect.endColor = _xml.endColor;
                    _effect.size = _xml.size;
                    _effect.time = _xml.time;
                }
                else if (_xml.type == 3)
                {
                    FogTrail _effect = _effectTran.gameObject.AddComponent<FogTrail>();
                    _effect.startColor = _xml.startColor;
                    _effect.endColor = _xml.endColor;
                    _effect.width = _xml.size;
                    _effect.time = _xml.time;
                }
                else if (_xml.type == 201) {
                    HitSprite _sprite = _effectTran.gameObject.AddComponent<HitSprite>();
                    _sprite.startColor = _xml.startColor;
                    _sprite.endColor = _xml.endColor;
                    _sprite.width = _xml.size;
                    _sprite.time = _xml.time;
                }
                else if (_xml.type == 202)
                {
                    HitLink _sprite = _effectTran.gameObject.AddComponent<HitLink>();
                    _sprite.startColor = _xml.startColor;
                    _sprite.endColor = _xml.endColor;
                    _sprite.width = _xml.size;
                    _sprite.time = _xml.time;
                }else
                {
                    // Any other type value adds AbsBulletEffect and sets only its time.
                    Lib.Effect.AbsBulletEffect _effect = _effectTran.gameObject.AddComponent<Lib.Effect.AbsBulletEffect>();
                    _effect.time = _xml.time;
                }
            }
        }
    }
}

using lib.config;
using lib.exportConfig;
using lib.resource;
using lib.singleton;
using UnityEngine;

namespace Assets.Scripts.UI.Game.Emotion
{
    /// <summary>
    /// 一个表情：按表情表（15）里的 prefab 加载，挂在 _parent 下的 _position 处，按 _scale 缩放。
    /// The prefab loads asynchronously, so Show and Hide store the state and apply it on arrival.
    /// </summary>
    public class OneEmotion
    {
        private int mId;
        private GameObject mObj;
        private Transform mParent;
        private Vector2 mPosition;
        private float mScale;
        private bool mIsShow;

        /// <summary>
        /// _show is whether the emotion is visible once loaded.
        /// </summary>
        public OneEmotion(int _id, Transform _parent, Vector2 _position, float _scale, bool _show)
        {
            mId = _id;
            mParent = _parent;
            mPosition = _position;
            mScale = _scale;
            mIsShow = _show;

            EmotionConfig _config = Singleton<ConfigManager>.instance.GetConfigByKey<EmotionConfig>(ConfigIndex.Emotion, _id);
            if (_config != null)
            {
                Singleton<ResourceManager>.instance.GetResourceForPrefab(_config.prefab, OnGetGameObject);
            }
        }

        public int id
        {
            get
            {
                return mId;
            }
        }

        private void OnGetGameObject(ResourceProxy _resourceProxy)
        {
            mObj = _resourceProxy.GetGameObject();
            mObj.transform.SetParent(mParent, false);
            mObj.transform.localScale = new Vector3(mScale, mScale, 1f);
            mObj.transform.localPosition = mPosition;
            mObj.SetActive(mIsShow);
        }

        public void Show()
        {
            mIsShow = true;
            if (mObj != null)
            {
                mObj.SetActive(true);
            }
        }

        public void Hide()
        {
            mIsShow = false;
            if (mObj != null)
            {
                mObj.SetActive(false);
            }
        }
    }
}

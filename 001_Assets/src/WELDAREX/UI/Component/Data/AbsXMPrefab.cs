/*
 * Base UI component whose GameObject comes from a named prefab, from a UIConfig entry looked up by
 * id, or from an existing object. CreateGameObject requests the prefab. The callback stores the
 * object, lets the subclass set it up, displays it and applies the stored show or hide state.
 */
namespace WELDAREX.UI.Component.Data
{
    using lib.exportConfig;
    using lib.resource;
    using lib.callback;
    using lib.singleton;
    using UnityEngine;
    using lib.config;

    public abstract class AbsXMPrefab : AbsXMUIFullComponent
    {
        protected string mPrefabName;
        private bool mHasGetPrefab;

        protected abstract void InitGameObject();
        protected override void RealDisplay()
        {
            RectTransform t = m_obj.GetComponent<RectTransform>();
            if (t == null) t = m_obj.AddComponent<RectTransform>();
            // Makes sure a RectTransform exists and resets its scale to 1 on every axis.
            t.transform.localScale = new Vector3(1, 1, 1);
        }

        protected AbsXMPrefab(int _id)
        {
            // If no UIConfig entry matches _id, mPrefabName stays null.
            UIConfig configByKey = ConfigManager.instance.GetConfigByKey<UIConfig>(ConfigIndex.UI, _id);
            if (configByKey != null)
            {
                this.mPrefabName = configByKey.prefab;
            }
        }
        

        protected AbsXMPrefab(string _name)
        {
            mPrefabName = _name;
        }

        protected AbsXMPrefab(GameObject _obj)
        {
            // A null object only logs an error; m_obj is left unset and InitGameObject is not
            // called.
            if (_obj != null)
            {
                m_obj = _obj;
                InitGameObject();
            }
            else
            {
                Debug.LogError("用空的obj来初始化了："+this);
            }
        }

        protected override void CreateGameObject()
        {
            // The flag is set before the request, so later calls on this instance never ask for
            // the prefab again.
            if (!mHasGetPrefab)
            {
                mHasGetPrefab = true;
                ResourceManager.instance.GetResourceForPrefab(mPrefabName, new Callback<ResourceProxy>(this.OnInitGameObject));
            }
        }

        private void OnInitGameObject(ResourceProxy _resourceProxy)
        {
            m_obj = _resourceProxy.GetGameObject();
            InitGameObject();
            Display();
            if (mIsShow)
            {
                Show();
            }
            else
            {
                Hide();
            }
        }
    }
}

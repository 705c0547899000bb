/*
 * One flying star icon. Its prefab loads through ResourceManager with a callback, so a position
 * set before it arrives is kept in mCurPosition and applied on load. A star destroyed before then
 * ignores the loaded object. SetDestination must come before SetTime, which moves the star in a
 * straight line from start to end over 0.5 s of the caller's clock.
 */
using lib.exportConfig;
using lib.singleton;
using lib.config;
using lib.resource;
using UnityEngine;

namespace Assets.Scripts.UI.AddStar
{
    public class FlyStar
    {
        private const float flyTime = 0.5f;

        public GameObject mContainer;
        public GameObject mStar;

        private Vector2 mStartPos;
        private Vector2 mEndPos;
        private float mStartTime;

        private Vector2 mCurPosition;

        private bool mDestroyed;

        public FlyStar(GameObject _container)
        {
            mContainer = _container;
            //创建星星
            var config = Singleton<ConfigManager>.instance.GetConfigByKey<UIConfig>(ConfigIndex.UI, UIDefine.StarItem);
            Singleton<ResourceManager>.instance.GetResourceForPrefab(config.prefab,OnGetPrefab);
        }

        private void OnGetPrefab(ResourceProxy _proxy)
        {
            if (mDestroyed)
            {
                return;
            }
            mStar = _proxy.GetGameObject();
            mStar.transform.SetParent(mContainer.transform);
            mStar.transform.localScale = new Vector3(1,1,1);
            SetPosition(mCurPosition);
        }

        /// <summary>
        /// 设置飞行开始结束位置
        /// </summary>
        /// <param name="_startPoint"></param>
        /// <param name="_endPoint"></param>
        /// <param name="_startTime"></param>
        public void SetDestination(Vector2 _startPoint,Vector2 _endPoint,float _startTime)
        {
            mStartPos = _startPoint;
            mEndPos = _endPoint;
            mStartTime = _startTime;
        }

        public bool end
        {
            get;
            set;
        }

        public void SetTime(float _curTime)
        {
            // Example: a star started at 2.0 has rate 0.5 at 2.25, putting it halfway. Past 2.5 it
            // stays at the end and end turns true.
            var rate = (_curTime - mStartTime)/flyTime;//百分比
            if (rate > 1)
            {
                rate = 1;
                end = true;
            }
            SetPosition(mStartPos + (mEndPos - (Vector2)mStartPos)*rate);
        }

        public void Destroy()
        {
            // Set before the null check so a prefab that arrives later is not attached.
            mDestroyed = true;
            if (mStar != null)
            {
                GameObject.Destroy(mStar);
            }
        }

        public void SetPosition(Vector2 _position)
        {
            mCurPosition = _position;
            if (mStar != null)
            {
                mStar.transform.localPosition = _position;
            }
        }
    }
}

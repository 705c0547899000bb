using lib.resource;
using lib.singleton;
using lib.view;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI.Game.AimPoint
{
    /// <summary>
    /// 准星：停在鼠标（或触屏）瞄准的世界坐标上，显示后坐力、换弹进度和剩余子弹。
    /// The prefab UI/AimPoint holds Aim (the cross, grows with recoil), Reload (an Image filled
    /// while reloading) and Bullet (a Text with the bullets left).
    /// </summary>
    public class AimPointManager : Singleton<AimPointManager>
    {
        /// <summary>
        /// Scale of the cross at full recoil (100); no recoil gives 1.
        /// </summary>
        private const float MaxRecoidScale = 2f;

        //这一帧是否在瞄准（鼠标或触屏）
        public bool isMouseDown;
        //瞄准的世界坐标
        public Vector3 mousePosition;
        //准星当前的世界坐标：没有瞄准时停在上一次瞄准的位置
        public Vector3 curPosition;

        private GameObject mItem;
        private Transform mAim;
        private Image mReload;
        private Text mBullet;
        private bool mIsShow;
        private bool mHasGetPrefab;

        private float mRecoid;
        private float mReloadProgress;
        private int mBulletCount;

        public void ShowAimPoint()
        {
            mIsShow = true;
            // The prefab is requested once; it starts in the shown state that is current when it arrives.
            if (!mHasGetPrefab)
            {
                mHasGetPrefab = true;
                Singleton<ResourceManager>.instance.GetResourceForPrefab("UI/AimPoint", OnGetGameObject);
            }
            if (mItem != null)
            {
                mItem.SetActive(true);
            }
        }

        public void HideAimPoint()
        {
            mIsShow = false;
            if (mItem != null)
            {
                mItem.SetActive(false);
            }
        }

        private void OnGetGameObject(ResourceProxy _resourceProxy)
        {
            mItem = _resourceProxy.GetGameObject();
            Singleton<LayerManager>.instance.AddItemToLayer(mItem, Layer.UIOnPlayer, true);

            mAim = mItem.transform.FindChild("Aim");
            mReload = mItem.transform.FindChild("Reload").GetComponent<Image>();
            mBullet = mItem.transform.FindChild("Bullet").GetComponent<Text>();

            mItem.SetActive(mIsShow);
        }

        /// <summary>
        /// 每个显示帧：准星跟随瞄准点，刷新后坐力、换弹和子弹数
        /// </summary>
        public void OnDisplayFrame()
        {
            if (isMouseDown)
            {
                curPosition = mousePosition;
            }

            if (mItem == null || !mIsShow)
            {
                return;
            }

            mItem.transform.localPosition = new Vector3(curPosition.x, curPosition.y, 0f);

            // Linear from 1 at recoil 0 to MaxRecoidScale at recoil 100, e.g. 1.5 at 50.
            float _scale = 1f + (MaxRecoidScale - 1f) * mRecoid / 100f;
            mAim.localScale = new Vector3(_scale, _scale, 1f);

            // The reload bar shows only while the magazine is empty.
            mReload.gameObject.SetActive(mBulletCount <= 0);
            mReload.fillAmount = mReloadProgress;

            mBullet.text = mBulletCount.ToString();
        }

        /// <summary>
        /// 后坐力：0到100
        /// </summary>
        public void SetShootRecoid(float _recoid)
        {
            mRecoid = _recoid;
        }

        /// <summary>
        /// 换弹：_leftTime 为剩余毫秒，_totalTime 为换弹总毫秒。Progress runs from 0 when the
        /// reload starts to 1 when it ends, e.g. 500 left of 2000 gives 0.75.
        /// </summary>
        public void SetReloadTime(int _leftTime, int _totalTime)
        {
            if (_totalTime > 0 && _leftTime > 0)
            {
                mReloadProgress = 1f - (float)_leftTime / _totalTime;
            }
            else
            {
                mReloadProgress = 1f;
            }
        }

        public void SetBulletCount(int _count)
        {
            mBulletCount = _count;
        }
    }
}

/*
 * Plays a revive sequence at the spot where the player stood when the item was built, and revives
 * the player partway through. Two prefabs load asynchronously: a ring image, and an object with an
 * Animator for the player's appearance. Nature frames animate them: 500 of waiting, the ring
 * fading in over 60 and shrinking from scale 5 to 1 over 400, then a move to the map layer, one
 * smoke effect and the appearance object switched on. Logic frames keep a separate clock that
 * calls RealRelive at 2600 and sets complete after 4600, after which ReliveAnimationManager
 * destroys the item.
 */
using UnityEngine;
using UnityEngine.UI;
using WELDAREX.UI.Component.Data;
using lib.Manager;
using Lib.Role;
using lib.sprite;
using lib.view;
using lib.singleton;
using lib.resource;
using lib.callback;

namespace Assets.Scripts.Game
{
	public class ReliveItem : ITick, INatureAnimation, ILogicItem, IDisplayItem
	{
        /// <summary>
        /// 复活光圈渐入时间
        /// </summary>
        const float FrameAppearTime = 60;
        /// <summary>
        /// 等待时间
        /// </summary>
        const float WaiteTime = 500;
        /// <summary>
        /// 光圈掉下来的时间
        /// </summary>
        const float DropTime = 400;
        /// <summary>
        /// 角色出现时间
        /// </summary>
        const float PlayerAppearTime = 1700;
        /// <summary>
        /// 动画播放结束
        /// </summary>
        const float EndTime = 2000;
        /// <summary>
        /// 光圈起始大小
        /// </summary>
        const float StartScale = 5;
        /// <summary>
        /// 光圈结束大小
        /// </summary>
        const float EndScale = 1;

        Player mPlayer;
        /// <summary>
        /// Vector3 is a struct, so this keeps the position from construction time, and the
        /// animation stays there even if the player moves.
        /// </summary>
        Vector3 mPosition;
        Image mFrameImg;

        /// <summary>
        /// 角色出现动画
        /// </summary>
        GameObject mPlayerAppear;
        Animator mAppearAnimation;

        /// <summary>
        /// 自然帧时间
        /// </summary>
        int mNatureTime;
        /// <summary>
        /// 逻辑帧时间
        /// </summary>
        int mLogicTime;

        bool mDestroyed;
        bool mIsUnderPlayer;
        bool mHasPlaySmoke;
        bool mHasRelive;

        #region INatureAnimation implementation
        public bool complete { get; set; }
        #endregion

        public ReliveItem(Player _player)
        {
            mPlayer = _player;
            mPosition = _player.position;
            // The two loads finish independently and in either order. Each callback checks
            // mDestroyed, and OnNatureFrame checks each reference for null.
            Singleton<ResourceManager>.instance.GetResourceForPrefab("UI/Relive/ReliveFrame", new Callback<ResourceProxy>(OnGetPrefab));
            Singleton<ResourceManager>.instance.GetResourceForPrefab("UI/Relive/PlayerAppear", new Callback<ResourceProxy>(OnGetPlayerAppear));
        }

        void OnGetPrefab(ResourceProxy _proxy)
        {
            if(mDestroyed)
            {
                return;
            }
            GameObject obj = _proxy.GetGameObject();

            mFrameImg = obj.GetComponent<Image>();
            mFrameImg.gameObject.SetActive(false);
            Singleton<LayerManager>.instance.AddItemToLayer(mFrameImg.gameObject, Layer.ItemOnPlayer, true);
        }

        void OnGetPlayerAppear(ResourceProxy _proxy)
        {
            if(mDestroyed)
            {
                return;
            }
            mPlayerAppear = _proxy.GetGameObject();
            mAppearAnimation = mPlayerAppear.GetComponent<Animator>();
            Singleton<LayerManager>.instance.AddItemToLayer(mPlayerAppear, Layer.Container3D, true);
            mPlayerAppear.gameObject.SetActive(false);
            // Placed at the saved position and kept hidden until the ring has dropped.
            mPlayerAppear.transform.localPosition = mPosition;
        }

        #region INatureAnimation implementation
        public void OnNatureFrame(int _deltaTime)
        {
            mNatureTime += _deltaTime;
            // Nothing is shown during the first 500 of nature time.
            if(mNatureTime < WaiteTime)
            {
                return;
            }

            // Example: mNatureTime 700 gives time 200, alpha 1 (past 60) and scale 5 - 4 * 200 /
            // 400 = 3.
            float time = mNatureTime - WaiteTime;
            if(mFrameImg != null)
            {
                mFrameImg.gameObject.SetActive(true);
                if(time < FrameAppearTime)
                {
                    mFrameImg.color = new Color(1, 1, 1, time / FrameAppearTime);
                }
                else
                {
                    mFrameImg.color = Color.white;
                }
                float scale = 1;
                if(time < DropTime)
                {
                    scale = StartScale - (StartScale - EndScale) * time / DropTime;
                }
                else
                {
                    // Once the drop ends, the ring is moved one time only from the ItemOnPlayer
                    // layer to the MapItem layer.
                    if(!mIsUnderPlayer)
                    {
                        mIsUnderPlayer = true;
                        Singleton<LayerManager>.instance.AddItemToLayer(mFrameImg.gameObject, Layer.MapItem, false);
                    }
                }

                if(scale <= 1)
                {
                    mFrameImg.gameObject.transform.localPosition = mPosition;
                }
                else
                {
                    mFrameImg.gameObject.transform.localPosition = new Vector3(mPosition.x, mPosition.y, -20);
                }
                mFrameImg.gameObject.transform.localScale = new Vector3(scale, scale, 1);
            }

            // The test is strictly greater, so at exactly 400 the layer move happens but the smoke
            // and the appearance wait for a later frame. SetActive(true) is then repeated on every
            // frame after that.
            if(time > DropTime)
            {
                if(!mHasPlaySmoke)
                {
                    mHasPlaySmoke = true;
                    Singleton<EffectManager>.instance.AddEffect("Bullets/smoke", mPosition, 0, 1);
                }
                if(mAppearAnimation != null)
                {
                    mAppearAnimation.gameObject.SetActive(true);
                }
            }
        }
        #endregion

        #region ILogicItem implementation
        public void OnLogicFrame(int _deltaTime)
        {
            mLogicTime += _deltaTime;

            // 500 + 400 + 1700 = 2600. mHasRelive keeps RealRelive to a single call, even though
            // this check runs every logic frame.
            if(mLogicTime >= WaiteTime + DropTime + PlayerAppearTime && !mHasRelive)
            {
                mHasRelive = true;
                mPlayer.RealRelive();
            }

            // Completes once logic time passes 2600 + 2000 = 4600.
            if(mLogicTime > WaiteTime + DropTime + PlayerAppearTime + EndTime)
            {
                complete = true;
            }
        }
        #endregion

        #region IDisplayItem implementation
        public void OnDisplayFrame(int _deltaTime)
        {
        }

        public void OnDisplayFrameEnd()
        {
        }
        #endregion

        public void Destroy()
        {
            // Repeat calls do nothing, and load callbacks that arrive later see mDestroyed and
            // build nothing.
            if(mDestroyed)
                return;
            mDestroyed = true;
            if(mFrameImg != null)
            {
                GameObject.Destroy(mFrameImg.gameObject);
                mFrameImg = null;
            }
            if(mPlayerAppear != null)
            {
                GameObject.Destroy(mPlayerAppear);
                mPlayerAppear = null;
            }
        }
    }
}

/*
 * Plays a tomb dropping onto a dead player, then replaces the player with an enemy. The tomb image
 * loads asynchronously. Nature frames animate it: it fades in over 60, shrinks from scale 5 to 1
 * over 400, then plays one smoke effect. Logic frames run on their own clock and, at 500, hide the
 * player and spawn the enemy. ReliveAnimationManager ticks it, removes it once complete is set and
 * calls Destroy.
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
using Assets.Scripts.Data;
using Assets.Scripts.UI.RoleData;
using lib.exportConfig;
using lib.config;

namespace Assets.Scripts.Game
{
	public class DeadGoBackItem : ITick, INatureAnimation, ILogicItem, IDisplayItem
	{
        const float FrameAppearTime = 60;
        const float WaiteTime = 0;
        const float DropTime = 400;
        const float DisappearTime = 100;
        const float EndTime = 100;
        const float StartScale = 5;
        const float EndScale = 1;

        Player mPlayer;
        Image mFrameImg;
        UISpriteItem mSprite;

        int mNatureTime;
        int mLogicTime;

        bool mDestroyed;
        bool mStopFollow;
        bool mHasPlaySmoke;

        #region INatureAnimation implementation
        public bool complete { get; set; }
        #endregion

        public DeadGoBackItem(Player _player)
        {
            mPlayer = _player;

            Singleton<ResourceManager>.instance.GetResourceForPrefab("UI/Relive/Tomb", OnGetPrefab);
        }

        /// <summary>
        /// A load that finishes after Destroy is ignored, so no image is built that nothing would
        /// remove. The image starts hidden and shows on the next nature frame. Its sprite is
        /// swapped only when the player's suit of type 3 names an item that has a config; otherwise
        /// the prefab's own image stays.
        /// </summary>
        void OnGetPrefab(ResourceProxy _proxy)
        {
            if(mDestroyed)
            {
                return;
            }
            GameObject obj = _proxy.GetGameObject();

            mFrameImg = obj.GetComponent<Image>();
            mSprite = new UISpriteItem(mFrameImg);
            Singleton<LayerManager>.instance.AddItemToLayer(mFrameImg.gameObject, Layer.ItemOnPlayer, true);
            mFrameImg.gameObject.SetActive(false);

            PlayerData pData = Singleton<PlayerDataManager>.instance.GetOrAddPlayer(mPlayer.id);
            int tombId = pData.GetSuitByType(3);
            if(tombId > 0)
            {
                ItemConfig config = Singleton<ConfigManager>.instance.GetConfigByKey<ItemConfig>(ConfigIndex.Item, tombId);
                if(config != null)
                {
                    mSprite.SetSprite(config.image);
                }
            }
        }

        public void OnNatureFrame(int _deltaTime)
        {
            mNatureTime += _deltaTime;
            if(mNatureTime < 0)
            {
                return;
            }

            // WaiteTime is 0, so the animation starts on the first nature frame.
            float time = mNatureTime - WaiteTime;
            if(mFrameImg != null)
            {
                mFrameImg.gameObject.SetActive(true);
                if(time < FrameAppearTime)
                {
                    // Alpha rises linearly: at time 30 it is 30 / 60 = 0.5.
                    mFrameImg.color = new Color(1, 1, 1, time / FrameAppearTime);
                }
                else
                {
                    mFrameImg.color = Color.white;
                }
                float scale = 1;
                if(time < DropTime)
                {
                    // At time 200 the scale is 5 - 4 * 200 / 400 = 3; from 400 on it stays 1.
                    scale = StartScale - (StartScale - EndScale) * time / DropTime;
                }

                // While it is still shrinking, the tomb sits at z = -20 instead of the player's z;
                // once it lands it takes the player's full position.
                if(scale <= 1)
                {
                    mFrameImg.gameObject.transform.localPosition = mPlayer.position;
                }
                else
                {
                    mFrameImg.gameObject.transform.localPosition = new Vector3(mPlayer.position.x, mPlayer.position.y, -20);
                }
                mFrameImg.gameObject.transform.localScale = new Vector3(scale, scale, 1);
            }

            // The flag keeps the smoke to one effect, even though this check runs on every nature
            // frame after the drop.
            if(time > DropTime && !mHasPlaySmoke)
            {
                mHasPlaySmoke = true;
                Singleton<EffectManager>.instance.AddEffect("Bullets/smoke", mPlayer.position, 0, 1);
            }
        }

        public void OnLogicFrame(int _deltaTime)
        {
            mLogicTime += _deltaTime;
            // Setting complete here lets the manager remove the item in the same logic frame, so
            // under the manager the enemy is created once.
            if(mLogicTime >= 500)
            {
                mStopFollow = true;
                mPlayer.Hide();

                // Enemy define 15 is used unless the suit item's param resolves through
                // MonsterDefine to a positive value; a missing config or a non-positive lookup
                // falls back to 15.
                int tombId = 15;
                PlayerData pData = Singleton<PlayerDataManager>.instance.GetOrAddPlayer(mPlayer.id);
                int suit = pData.GetSuitByType(3);
                if(suit > 0)
                {
                    ItemConfig config = Singleton<ConfigManager>.instance.GetConfigByKey<ItemConfig>(ConfigIndex.Item, suit);
                    if(config != null)
                    {
                        tombId = MonsterDefine.GetDefineByName(config.param);
                    }
                    Debug.LogError("玩家的Tomb:" + (config != null ? config.param : "") + " ID:" + tombId);
                }
                if(tombId <= 0)
                {
                    tombId = 15;
                }

                Singleton<EnemyManager>.instance.CreateOneEnemy(tombId, mPlayer.position);

                complete = true;
            }

            if(mLogicTime > 600)
            {
                complete = true;
            }
        }

        public void OnDisplayFrame(int _deltaTime)
        {
        }

        public void OnDisplayFrameEnd()
        {
        }

        public void Destroy()
        {
            // Repeat calls do nothing, and setting mDestroyed also makes a later OnGetPrefab
            // return without building the image.
            if(mDestroyed)
                return;
            mDestroyed = true;
            if(mFrameImg != null)
            {
                GameObject.Destroy(mFrameImg.gameObject);
                mFrameImg = null;
            }
        }
    }
}

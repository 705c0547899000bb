/*
 * Manages one repairable tower spot on the map. At creation it starts loading a view prefab,
 * spawns an enemy role with zero HP to act as the tower, and registers a BulletCanPass block at
 * its position. SetOpen makes the tower good by restoring its config HP and giving it an owner.
 * When that HP later drops to zero, OnLogicFrame turns the point back to broken. While broken, the
 * point shows the build-tower panel when the main player comes within range and hides it when they
 * leave. Destroy removes the block, the role, the view and any open panel.
 */
using lib.exportConfig;
using UnityEngine;
using lib.config;
using lib.resource;
using lib.view;
using lib.callback;
using lib.utils;
using lib.Manager;
using lib.sprite;
using com.msg;
using WELDAREX.UI.Component.Data;

namespace Assets.Lib.Fight.Manager.Map
{
    public class TowerPoint : ILogicItem
    {
        /// <summary>
        /// Position of this point in MapManager's tower list, set from the list count at insertion
        /// and passed to ShowBuildTower along with the position.
        /// </summary>
        public int index
        {
            get;
            set;
        }
        /// <summary>
        /// Enemy role standing in for the tower; OnLogicFrame reads its Hp every frame, so it has
        /// to exist until Destroy.
        /// </summary>
        private global::Lib.Role.Enemy mTower;
        private int mBlockId;
        public bool mIsGood;
        public Vector3 mPosition;
        /// <summary>
        /// True while this point has the build-tower panel shown; it keeps show and hide from being
        /// sent again every frame.
        /// </summary>
        public bool mHasOpen;
        private UISpriteItem mTowerImg;
        private bool mDestroyed;

        public TowerPoint(Vector3 _pos,int _index)
        {
            this.mPosition = _pos;
            this.index = _index;

            CheckPointView();
        }

        private UnityEngine.GameObject mPointView;

        void CheckPointView()
        {
            UIConfig _config = lib.singleton.Singleton<ConfigManager>.instance.GetConfigByKey<UIConfig>(ConfigIndex.UI, 16);
            ResourceManager.instance.GetResourceForPrefab(_config.prefab, OnLoadPrefabSuccess);

            // The role starts at Hp 0 with mIsGood false, so the point begins broken and stays so
            // until SetOpen restores HP.
            mTower = EnemyManager.instance.CreateOneEnemy(101, mPosition, 90);
            mTower.Hp = 0;
            mBlockId = mTower.id;

            // The block reuses the role's id, so Destroy can remove it with the same key.
            Assets.Scripts.Scene.MapDataMgr.instance.AddBlock(mBlockId,this.mPosition.x,this.mPosition.y,2,2,0,Assets.Scripts.Scene.BlockType.BulletCanPass);
        }

        void OnLoadPrefabSuccess(ResourceProxy _proxy)
        {
            // Destroy may run before the asynchronous load finishes; in that case the late object
            // is not placed.
            if (mDestroyed)
            {
                return;
            }

            mPointView = _proxy.GetGameObject();
            LayerManager.instance.AddItemToLayer(mPointView, Layer.MapItem, true);
            mPointView.transform.localPosition = this.mPosition;
            mPointView.transform.SetSiblingIndex(2);
            mTowerImg = new UISpriteItem(mPointView.GetComponent<UnityEngine.UI.Image>());
            // SetOpen may have run before the image existed, so the sprite is applied here from
            // the current mIsGood.
            SetCurImg();
        }

        public void Destroy()
        {
            mDestroyed = true;
            if (mHasOpen) Assets.Scripts.UI.Exchange.ExchangePanelDataManager.instance.HideBuildTower();
            Assets.Scripts.Scene.MapDataMgr.instance.RemoveBlock(mBlockId);
            if (mTower != null)
            {
                mTower.Destroy();
                mTower = null;
            }
            if (mPointView != null)
            {
                GameObject.Destroy(mPointView);
                mPointView = null;
            }
        }

        public void SetOpen(int _openPlayerId)
        {
            mIsGood = true;
            SetCurImg();

            mTower.Hp = (mTower.data as lib.Data.EnemyData).cfg.HP;
            global::Lib.Role.Player _player = PlayerManager.instance.GetPlayer(_openPlayerId);
            mTower.SetOwner(_player);
        }

        public void SetCurImg()
        {
            if (mTowerImg == null)
            {
                return;
            }
            if (mIsGood)
            {
                mTowerImg.SetSprite("Tower/Idle_02.png");
            }
            else
            {
                mTowerImg.SetSprite("Tower/Dead_02.png");
            }
        }

        public void OnLogicFrame(int _deltaTime)
        {
            // This good-to-broken switch happens once: with mIsGood false the branch is skipped
            // until SetOpen runs again.
            if (mTower.Hp<=0 && mIsGood)
            {
                mIsGood = false;           //改为修复状态
                SetCurImg();               

            }
            //坏了
            if (!mIsGood)
            {
                if (PlayerManager.instance.m_mainPlayer != null && PlayerManager.instance.m_mainPlayer.GetData().viewType != Assets.Lib.Fight.Data.PlayerViewType.Crown)
                {
                    //距离内
                    if (UnityEngine.Vector3.Distance(PlayerManager.instance.m_mainPlayer.position, this.mPosition) < 6)
                    {
                        if (!mHasOpen)
                        {
                            mHasOpen = true;
                            Debug.Log("打开修复界面！！");

                            
                            Assets.Scripts.UI.Exchange.ExchangePanelDataManager.instance.ShowBuildTower(this.mPosition, this.index);

                        }
                    }
                    else
                    {
                        if (mHasOpen)
                        {
                            mHasOpen = false;
                            Assets.Scripts.UI.Exchange.ExchangePanelDataManager.instance.HideBuildTower();
                        }
                    }
                }
            }
            //没坏的情况下
            else
            {
                if (mHasOpen)
                {
                    mHasOpen = false;
                    Assets.Scripts.UI.Exchange.ExchangePanelDataManager.instance.HideBuildTower();
                }
            }
        }
    }
}

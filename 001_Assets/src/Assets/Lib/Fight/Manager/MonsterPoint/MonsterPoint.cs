/*
 * Spawns enemies at a fixed map point on a countdown. The first spawn waits FirstRefresh, and each
 * later one waits RefreshTime, counted only while no living enemy from this point exists. Each
 * spawn picks a random id from the config's monsterList. A RefreshTime of zero or less makes the
 * point spawn just once. Only a config with id 1 also loads a visible prefab at the point.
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

namespace Assets.Lib.Fight.Manager.MonsterPoint
{
    public class MonsterPoint:ILogicItem
    {
        private global::Lib.Role.Enemy mEnemy;

        private Vector2 mPos;
        private float mDirect;
        private MonsterPointConfig mConfig;
        private int mRefreshTime;
        /// <summary>
        /// Set after the first spawn; when RefreshTime is zero or less, it ends all further work
        /// for this point.
        /// </summary>
        private bool hasCreate;

        //npc皮肤
        private UnityEngine.GameObject mPointView;
        private bool mDestroyed;


        public MonsterPoint(Vector2 _Pos, MonsterPointConfig _cfg)
        {
            mPos = _Pos;
            mDirect = 0;
            mConfig = _cfg;
            mRefreshTime = mConfig.FirstRefresh;

            CheckPointView();
        }

        public MonsterPoint(Vector2 _Pos, int _pointDefine)
        {
            mPos = _Pos;
            mDirect = 0;
            mConfig = ConfigManager.instance.GetConfigByKey<MonsterPointConfig>(ConfigIndex.MonsterPoint, _pointDefine);
            mRefreshTime = mConfig.FirstRefresh;

            CheckPointView();
        }

        void CheckPointView()
        {
            if (mConfig.id == 1)
            {
                UIConfig _config = lib.singleton.Singleton<ConfigManager>.instance.GetConfigByKey<UIConfig>(ConfigIndex.UI, 11);
                ResourceManager.instance.GetResourceForPrefab(_config.prefab, OnLoadPrefabSuccess);
            }
        }

        void OnLoadPrefabSuccess(ResourceProxy _proxy)
        {
            // Skips placing the view if Destroy already ran while the prefab was loading.
            if (mDestroyed)
            {
                return;
            }
            mPointView = _proxy.GetGameObject();
            LayerManager.instance.AddItemToLayer(mPointView, Layer.MapItem, true);
            mPointView.transform.localPosition = this.mPos;
            mPointView.transform.SetSiblingIndex(2);
        }

        public void OnLogicFrame(int _deltaTime)
        {
            // One-shot points stop here after their first spawn.
            if (mConfig.RefreshTime <= 0 && hasCreate)
            {
                return;
            }
            // The timer runs only while the last enemy is missing or dead; e.g. with RefreshTime
            // 5000 and frames of 1000, the respawn comes on the fifth frame after the enemy dies.
            if (mEnemy == null || mEnemy.Hp <= 0)
            {
                mRefreshTime -= _deltaTime;
                if (mRefreshTime <= 0)
                {
                    mRefreshTime = mConfig.RefreshTime;
                    int _id = RandomOneEnemy();
                    mEnemy = EnemyManager.instance.CreateOneEnemy(_id, mPos, mDirect);
                    hasCreate = true;
                }
            }
        }

        int RandomOneEnemy()
        {
            return mConfig.monsterList[lib.utils.RandomUtils.Range(0, mConfig.monsterList.Count)];
        }

        public void Destroy()
        {
            mDestroyed = true;
            if (mPointView != null)
            {
                UnityEngine.Object.Destroy(mPointView);
                mPointView = null;
            }
        }
    }
}

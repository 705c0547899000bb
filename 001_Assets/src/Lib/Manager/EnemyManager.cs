/*
 * Owns a match's enemies: the list that gets logic, nature and display ticks, the MonsterPoint
 * objects built from map data, and the timed game events that set monster limits, experience scale
 * and special events. Init must run first, since it creates the list, factory and sorted configs
 * before calling Reset. Each logic frame updates the event state, ticks every enemy and inserts
 * the survivors into the quad tree that HitTestEnemy searches. GetEnemy and GetEnemyArr read
 * caches that AddEnemy, RemoveEnemy and Reset invalidate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Lib.Fight.Factory;
using lib.singleton;
using Lib.Define;
using Lib.Fight.Manager;
using Lib.Role;
using UnityEngine;
using lib.Manager;

using WELDAREX.UI.Component.Data;
using lib.utils;
using lib.exportConfig;
using lib.view;
using Assets.Scripts.UI.Game;
using Assets.Scripts.Scene;
using Assets.Lib.Event;
using lib.resource;
using Assets.Scripts.UI.Game.PlayerPoint;
using NetworkModule;
using Lib.DebugUtils;
using lib.config;
using Assets.Scripts.UI.Exchange;
using Assets.Lib.Fight.Effect;
using Lib.Fight.Data;
using Assets.Lib.Fight.Manager.MonsterPoint;
using Assets.Lib.Fight.Manager.Event;

namespace lib.Manager
{
    public class EnemyManager : Singleton<EnemyManager>, ITick, INatureAnimation, ILogicItem, IDisplayItem
    {
        public Dictionary <int, Lib.Role.Enemy> mEnemyDic = new Dictionary<int, Lib.Role.Enemy>();
        EnemyTreeManager mTreeManager;
        List<Enemy> mEnemyList;
        int mAddEnemyCheck;
        Assets.Lib.Fight.Factory.IMonsterFactory monsterFactory;

        List<int> weightList;
        int mMaxMonster = 0;
        int mMinMonster = 0;
        List<int> weightCount;
        int minMonster;
        int totalWeight;
        /// <summary>
        /// Orders configs by ascending key, an order CheckChangeEvent depends on.
        /// </summary>
        private static int SortConfig( IConfig _cfg1, IConfig _cfg2 )
        {
            return _cfg1.GetKey( ) - _cfg2.GetKey( );
        }
        public void Init()
        {
            mEnemyList = new List<Enemy>();
            mTreeManager = Singleton<EnemyTreeManager>.instance;
            monsterFactory = new MonsterFactory();
            InitEventConfig( );
            InitMonsterTeamConfig( );
            Reset( );
        }

        private void InitEventConfig( )
        {
            mEventConfig = new List<GameEventConfig>( );
            var dic = Singleton<ConfigManager>.instance.GetConfigDic<GameEventConfig>( ConfigIndex.GameEvent );

            foreach ( var item in dic )
            {
                mEventConfig.Add( item.Value as GameEventConfig );
            }
            mEventConfig.Sort( SortConfig );
        }
        private void InitMonsterTeamConfig( )
        {
            mTeamConfig = new List<MonsterTeamConfig>( );
            var dic = Singleton<ConfigManager>.instance.GetConfigDic<MonsterTeamConfig>( ConfigIndex.MonsterTeam );

            foreach ( var item in dic )
            {
                mTeamConfig.Add( item.Value as MonsterTeamConfig );
            }
            mTeamConfig.Sort( SortConfig );
        }
        public void AddEnemy( Enemy _enemy )
        {
            mEnemyList.Add( _enemy );
            ClearCache( );
        }
        public void OnLogicFrame( int _deltaTime )
        {
            // Points are built on the first logic frame, so map data must be loaded by then; they
            // tick only while GlobalDefine.AddEnemy is true.
            InitMonsterPoint( );
            if ( GlobalDefine.AddEnemy )
            {
                foreach ( var item in mPointList )
                {
                    item.OnLogicFrame( _deltaTime );
                }
            }
            {
                FightLog.StartPath( "EnemyLogic" );
                ChangeState( );
                // A dead boss or a mine destroys itself here and leaves the list: walk a copy.
                foreach ( Enemy enemy in mEnemyList.ToArray( ) )
                {
                    enemy.OnLogicFrame( _deltaTime );
                    // Only an enemy still listed after its own frame goes into the tree.
                    if ( mEnemyList.Contains( enemy ) ) mTreeManager.AddEnemy( enemy );
                }
                FightLog.EndPath( );
            }
        }

        List<MonsterPoint> mPointList;
        private void InitMonsterPoint( )
        {
            if ( mPointList == null )
            {
                mPointList = new List<MonsterPoint>( );
                var tempList = Singleton<MapDataMgr>.instance.mapData.listHpPoint;
                foreach ( var item in tempList )
                {
                    mPointList.Add( new MonsterPoint( new Vector2( item.posX, item.posY ), 1 ) );
                }
            }
        }

        List<GameEventConfig> mEventConfig;
        List<MonsterTeamConfig> mTeamConfig;

        int mCurState = 0;

        private void ChangeState( )
        {
            CheckChangeEvent( );
        }

        /// <summary>
        /// Takes the last config whose start time has passed and stops at the first that has not,
        /// so keys must follow time order. A negative time counts back from
        /// 60*60*100/GlobalDefine.TIME_SCALE; for example -500 starts 500 units before that limit.
        /// </summary>
        private void CheckChangeEvent( )
        {
            GameEventConfig eventConfig = null;
            int time;
            foreach ( var item in mEventConfig )
            {
                time = item.time;
                if ( item.time < 0 )
                {
                    time = (int)( 60 * 60 * 100 / GlobalDefine.TIME_SCALE ) + item.time;
                }
                if ( DateTimeUtils.logicTime < time )
                {
                    break;
                }
                eventConfig = item;
            }
            SetCurState( eventConfig );
        }

        /// <summary>
        /// Null or the current id returns at once, so the effects below run once per change of
        /// state.
        /// </summary>
        private void SetCurState( GameEventConfig _cfg )
        {
            if ( _cfg == null )
            {
                return;
            }
            if ( _cfg.id == mCurState )
            {
                return;
            }
            mCurState = _cfg.id;
            weightList = _cfg.appearWeight;
            GlobalDefine.PlayerExpScale = _cfg.killScore;
            mMinMonster = _cfg.monMin;
            mMaxMonster = _cfg.monMax;
            weightCount = null;
            // A killScore above 1 also dispatches the revenge-time event.
            if ( _cfg.killScore > 1 )
            {
                Singleton<GlobalDispatcher>.instance.Dispatch( "GameEvent.RecordRevengeTime" );
            }
            switch ( _cfg.Mark )
            {
                case 1:
                    Singleton<GameDataManager>.instance.ShowSpecialEvent( SpecialEventType.Meat, 2f );
                    break;
                case 2:
                    CreateCrownBoss( );
                    break;
            }


        }

        private void CreateCrownBoss( )
        {
        }

        public void OnDisplayFrameEnd( )
        {
        }
        public void OnNatureFrame( int _deltaTime )
        {
            for ( int i = 0; i < mEnemyList.Count; i++ )
            {
                mEnemyList[i].OnNatureFrame( _deltaTime );
            }
        }
        /// <summary>
        /// Gives the new enemy a random direction between -180 and 180.
        /// </summary>
        public Enemy CreateOneEnemy( int _id, Vector3 _position )
        {
            return monsterFactory.CreateMonster( _id, _position, RandomUtils.Range( -180f, 180f ) );
        }

        /// <summary>
        /// Memoizes lookups by id; a miss stores null, which stays until ClearCache.
        /// </summary>
        public Enemy GetEnemy( int _id )
        {
            if ( !mEnemyDic.ContainsKey( _id ) )
            {
                mEnemyDic.Add( _id, mEnemyList.FirstOrDefault( enemy => { return enemy.id == _id; } ) );
            }
            return mEnemyDic[_id];
        }

        public Enemy CreateOneEnemy( int _id, Vector3 _position, float _direct )
        {
            return monsterFactory.CreateMonster( _id, _position, _direct );
        }
        public Lib.Fight.Data.CollisionData HitTestEnemy( int _shootId, List<HitResult> _hitResults, Vector3 _startPos, Vector3 _endPos, float _bR, int _hitType )
        {
            return mTreeManager.CheckHit( _shootId, _hitResults, _startPos, _endPos, _bR, _hitType );
        }

        public void RemoveEnemy( Enemy item )
        {
            mEnemyList.Remove( item );
            ClearCache( );
        }

        public void OnDisplayFrame( int _deltaTime )
        {
            for ( int i = 0; i < mEnemyList.Count; i++ )
            {
                mEnemyList[i].OnDisplayFrame( _deltaTime );
            }
        }

        #region 怪物缓存
        /// <summary>
        /// Snapshot of mEnemyList built on demand; AddEnemy and RemoveEnemy null it so the next
        /// call rebuilds it.
        /// </summary>
        public Lib.Role.IRole[] mEnemyCache;

        public Lib.Role.IRole[] GetEnemyArr( )
        {
            if ( mEnemyCache == null )
            {
                mEnemyCache = mEnemyList.Cast<Lib.Role.IRole>( ).ToArray( );
            }
            return mEnemyCache;
        }
        /// <summary>
        /// 清空缓存
        /// </summary>
        public void ClearCache( )
        {
            mEnemyCache = null;
            mEnemyDic.Clear( );
        }
        #endregion
        /// <summary>
        /// Restores limits of 80 to 100 monsters and an experience scale of 1, destroys enemies
        /// through the snapshot array rather than the live list, destroys the points and drops them
        /// so the next logic frame rebuilds them, then clears the crown event.
        /// </summary>
        public void Reset( )
        {
            mEnemyDic.Clear( );
            mAddEnemyCheck = 2000;
            mCurState = 0;
            GlobalDefine.PlayerExpScale = 1f;
            mMinMonster = 80;
            mMaxMonster = 100;
            weightCount = null;
            IRole[] rolesArray = GetEnemyArr( );
            foreach ( IRole var in rolesArray )
            {
                var.Destroy( );
            }
            if ( mPointList != null )
            {
                foreach ( var item in mPointList )
                {
                    item.Destroy( );
                }
                mPointList = null;
            }
            ClearCache( );
            Singleton<CrownBossEventManager>.instance.Clear( );
        }
    }
}

/*
 * Runs a two-stage escort event along one of two fixed routes. Start chooses the route, creates an
 * enemy of type 1 at the route's end and one of type 2 at its start, and passes the type 2 enemy
 * to ShowCrownPoint. SendSuccess or SendFail then destroys both and creates type 3 or type 4 at
 * the route's end, so either call must come after Start while posList and both enemies are set.
 * GetCrownBoss and GetCrownPosition let other code find the current target and the crown. Clear
 * resets all state but destroys no enemy.
 */
using lib.exportConfig;
using lib.Manager;
using lib.resource;
using lib.singleton;
using lib.utils;
using Lib.DebugUtils;
using Assets.Lib.Fight.Effect;
using Lib.Role;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Lib.Fight.Manager.Event
{
    public class CrownBossEventManager : Singleton<CrownBossEventManager>
    {
        /// <summary>
        /// Set by Start and nulled by SendSuccess, SendFail and Clear; GetCrownBoss checks it and
        /// mCrownBoss by their Hp.
        /// </summary>
        private Enemy mCrownNormal;
        private Enemy mCrownFollow;
        private Enemy mCrownBoss;

        public int PositionType;
        public List<Vector3> posList;

        /// <summary>
        /// Each SetCrownItem overload clears the other holder, so at most one of mCrownRole and
        /// mCrownItem is set at a time.
        /// </summary>
        public void SetCrownItem( IRole _role )
        {
            mCrownRole = _role;
            mCrownItem = null;
        }
        public void SetCrownItem( DropItem _item )
        {
            mCrownItem = _item;
            mCrownRole = null;
        }
        /// <summary>
        /// Checks the role first, then the item, and falls back to the origin when neither is set.
        /// </summary>
        public Vector3 GetCrownPosition( )
        {
            if ( mCrownRole != null )
            {
                return mCrownRole.position;
            }
            if ( mCrownItem != null )
            {
                return mCrownItem.position;
            }
            return Vector3.zero;
        }

        IRole mCrownRole;
        DropItem mCrownItem;

        public bool started
        {
            get;
            set;
        }
        public void Start( )
        {
            started = true;
            PositionType = RandomUtils.Range( 0, 2 );
            // Each case fills posList with one route, and both routes end at (-6, 46), where the
            // later enemies appear; the Vector2 entries become Vector3 with z 0 through Unity's
            // implicit conversion.
            switch ( PositionType )
            {
                case 0:
                    posList = new List<UnityEngine.Vector3>{
                    new Vector2( 50, -5 ),
                    new Vector2( 40, -3 ),
                    new Vector2( 40, 14 ),
                    new Vector2( 33, 21 ),
                    new Vector2( 33, 31 ),
                    new Vector2( 27, 35 ),
                    new Vector2( 4, 35 ),
                    new Vector2( -6, 46 )
                };
                    break;
                case 1:
                    posList = new List<UnityEngine.Vector3>{
                new Vector2(-50,-32),
                new Vector2(-45,-17),
                new Vector2(-34,-17),
                new Vector2(-34,0),
                new Vector2(-45,6),
                new Vector2(-45,31),
                new Vector2(-19,31),
                new Vector2(-12,45),
                new Vector2(-6,46)
                };
                    break;
            }
            // posList[posList.Count - 1] is the route's last point; the third argument is the
            // direction handed to the monster factory.
            mCrownNormal = Singleton<lib.Manager.EnemyManager>.instance.CreateOneEnemy( 1, posList[posList.Count - 1], 270 );
            mCrownFollow = Singleton<lib.Manager.EnemyManager>.instance.CreateOneEnemy( 2, posList[0], 180 );
            Singleton<Assets.Scripts.UI.Game.PlayerPoint.PlayerPointManager>.instance.ShowCrownPoint( mCrownFollow );
            Singleton<Assets.Scripts.UI.Game.GameDataManager>.instance.ShowSpecialEvent( SpecialEventType.Pumpkin, 2f );
        }

        public Enemy GetCrownBoss( )
        {
            // An enemy still referenced but with Hp at or below zero is skipped, and the type 1
            // enemy wins over the one created by SendSuccess or SendFail.
            if ( mCrownNormal != null && mCrownNormal.Hp > 0 )
            {
                return mCrownNormal;
            }
            if ( mCrownBoss != null && mCrownBoss.Hp > 0 )
            {
                return mCrownBoss;
            }
            return null;
        }
        /// <summary>
        /// 护送成功
        /// </summary>
        public void SendSuccess( )
        {
            UnityEngine.Debug.LogError( "护送成功" );
            // Both enemies must still be referenced here; each is destroyed before its reference
            // is dropped.
            mCrownNormal.Destroy( );
            mCrownFollow.Destroy( );
            mCrownNormal = null;
            mCrownFollow = null;
            mCrownBoss = Singleton<lib.Manager.EnemyManager>.instance.CreateOneEnemy( 3, posList[posList.Count - 1],270 );
            Singleton<Assets.Scripts.UI.Game.GameDataManager>.instance.ShowSpecialEvent( SpecialEventType.CrownBoss, 2f );
            Singleton<Assets.Scripts.UI.Game.PlayerPoint.PlayerPointManager>.instance.ShowCrownPoint(  mCrownBoss );
        }
        public void SendFail( )
        {
            mCrownNormal.Destroy( );
            mCrownFollow.Destroy( );
            mCrownNormal = null;
            mCrownFollow = null;
            mCrownBoss = Singleton<lib.Manager.EnemyManager>.instance.CreateOneEnemy( 4, posList[posList.Count - 1],270 );
        }
        

        /// <summary>
        /// Only drops references; EnemyManager.Reset calls this after it has destroyed all its
        /// enemies.
        /// </summary>
        public void Clear( )
        {
            started = false;
            mCrownNormal = null;
            mCrownBoss = null;
            mCrownFollow = null;
            mCrownRole = null;
            mCrownItem = null;
            posList = null;
        }
    }
}

/*
 * Keeps enemies in a quad tree over GlobalDefine.WalkRange and sweeps shot segments through it.
 * Init must run first: it builds the root and two levels of quadrants, and both AddEnemy and
 * CheckHit use mRoot. Enemies go in with a fixed radius of 0.5. CheckHit fills a single shared
 * CollisionData and returns it, so each call overwrites the previous result.
 */
using System.Collections.Generic;
using UnityEngine;
using lib.singleton;
using Lib.Role;
using Lib.Define;
using lib.utils;
using Lib.Fight.Data;

namespace Lib.Fight.Manager
{
    /// <summary>
    /// 怪物四叉树
    /// </summary>
    public class EnemyTreeManager : Singleton<EnemyTreeManager>
    {



        private QuadTree mRoot;

        //存储勇士的碰撞数据
        private CollisionData mCollisionData = new CollisionData();

        //怪物默认半径
        private float mEnemySize = 0.5f;

        /// <summary>
        /// An enemy whose 0.5-radius area fails the root's InBounds check is skipped and does not
        /// enter the tree.
        /// </summary>
        public void AddEnemy( AbsRole _enemy )
        {
            Vector3 _vector = _enemy.position;
            float _x = _vector.x;
            float _y = _vector.y;
            if ( mRoot.InBounds( _x, _y, mEnemySize ) )
            {
                mRoot.AddEnemy( _enemy, _x, _y, mEnemySize );
            }
        }
        public void ClearQuadTree( )
        {
            mRoot.Clear( );

        }

        //新打击判断
        public CollisionData CheckHit( int _shootId, List<HitResult> _hitResults, Vector3 _startPos, Vector3 _endPos, float _bR, int _hitType )
        {
            // Pads the segment by _bR at both ends and derives what HitTest needs. Example: start
            // (0,0,0), end (4,0,0) and _bR 1 give startPos (-1,0,0), endPos (5,0,0), centerPos
            // (2,0,0), halfMove 2, halfWidth 1, halfX 2, halfY 0 and crossVector (0,1,0). When
            // start equals end, Unity's normalized yields a zero vector, so there is no padding
            // and crossVector is zero.
            Vector3 moveVector = _endPos - _startPos;
            Vector3 speedVector = moveVector.normalized;


            //子弹碰撞数据初始化
            mCollisionData.myId = _shootId;
            mCollisionData.startPos = _startPos - speedVector * _bR;
            mCollisionData.endPos = _endPos + speedVector * _bR;
            mCollisionData.mHitTargetList = _hitResults;
            mCollisionData.moveVector = moveVector;
            mCollisionData.speedVector = moveVector.normalized;
            // Rotates the direction 90 degrees in the x-y plane to give the sideways axis used
            // with halfWidth.
            mCollisionData.crossVector = new Vector3( -speedVector.y, speedVector.x, speedVector.z );
            mCollisionData.centerPos = ( _startPos + _endPos ) / 2;
            mCollisionData.halfMove = moveVector.magnitude / 2;
            mCollisionData.halfWidth = _bR;
            mCollisionData.halfX = Mathf.Abs( moveVector.x / 2 );
            mCollisionData.halfY = Mathf.Abs( moveVector.y / 2 );
            mCollisionData.hitTestType = _hitType;

            //开始碰撞检测
            mRoot.HitTest( mCollisionData );

            // Hits land in the caller's _hitResults through mHitTargetList; the returned object is
            // the shared instance.
            return mCollisionData;
        }

        /// <summary>
        /// Bounds are read as (minX, minY, maxX, maxY). The root's center stays at (0,0,0), so its
        /// four quadrants meet at the origin whatever the walk range is; each child then splits at
        /// its own midpoint.
        /// </summary>
        public void Init( )
        {
            Vector4 _bigBounds = GlobalDefine.WalkRange;
            mRoot = new QuadTree( );


            mRoot.x = 0;
            mRoot.y = 0;
            mRoot.z = 0;
            mRoot.bounds = new Vector4( _bigBounds.x, _bigBounds.y, _bigBounds.z, _bigBounds.w );
            mRoot.halfX = ( _bigBounds.z - _bigBounds.x ) / 2;
            mRoot.halfY = ( _bigBounds.w - _bigBounds.y ) / 2;
            mRoot.halfVector = new Vector2( mRoot.halfX, mRoot.halfY );
            CreateSubNode( mRoot );
            //创建孩子节点
            for ( int i = 0; i < 4 ; i++ )
			{
				CreateSubNode( mRoot.nodes[ i ] );
			}
        }

        /// <summary>
        /// Splits _root at its (x, y) into nodes stored as lower-left, lower-right, upper-left,
        /// upper-right, each child taking its center and half sizes from its own bounds. Example:
        /// bounds (-10,-10,10,10) with center (0,0) give nodes[0] bounds (-10,-10,0,0), center
        /// (-5,-5) and halfX 5.
        /// </summary>
        private void CreateSubNode( QuadTree _root )
        {
            Vector4 tempBounds = _root.bounds;
            _root.nodes = new QuadTree[ 4 ];
            int level;

            QuadTree node;


            // Children take the parent's level as it was before the increment.
            level = _root.level++;

            //创建左下区域
            node = new QuadTree( );

            node.bounds = new Vector4( tempBounds.x, tempBounds.y, _root.x, _root.y );
            node.x = ( node.bounds.x + node.bounds.z ) / 2;
            node.y = ( node.bounds.y + node.bounds.w ) / 2;
            node.halfX = ( node.bounds.z - node.bounds.x ) / 2;
            node.halfY = ( node.bounds.w - node.bounds.y ) / 2;
            node.halfVector = new Vector2( mRoot.halfX, mRoot.halfY );
            node.level = level;
            _root.nodes[ 0 ] = node;

            //创建右下区域
            node = new QuadTree( );
            node.bounds = new Vector4( _root.x, tempBounds.y, tempBounds.z, _root.y );
            node.x = ( node.bounds.x + node.bounds.z ) / 2;
            node.y = ( node.bounds.y + node.bounds.w ) / 2;
            node.halfX = ( node.bounds.z - node.bounds.x ) / 2;
            node.halfY = ( node.bounds.w - node.bounds.y ) / 2;
            node.halfVector = new Vector2( mRoot.halfX, mRoot.halfY );
            node.level = level;
            _root.nodes[ 1 ] = node;

            //创建左上区域
            node = new QuadTree( );
            node.bounds = new Vector4( tempBounds.x, _root.y, _root.x, tempBounds.w );
            node.x = ( node.bounds.x + node.bounds.z ) / 2;
            node.y = ( node.bounds.y + node.bounds.w ) / 2;
            node.halfX = ( node.bounds.z - node.bounds.x ) / 2;
            node.halfY = ( node.bounds.w - node.bounds.y ) / 2;
            node.halfVector = new Vector2( mRoot.halfX, mRoot.halfY );
            node.level = level;
            _root.nodes[ 2 ] = node;

            //创建右上区域
            node = new QuadTree( );
            node.bounds = new Vector4( _root.x, _root.y, tempBounds.z, tempBounds.w );
            node.x = ( node.bounds.x + node.bounds.z ) / 2;
            node.y = ( node.bounds.y + node.bounds.w ) / 2;
            node.halfX = ( node.bounds.z - node.bounds.x ) / 2;
            node.halfY = ( node.bounds.w - node.bounds.y ) / 2;
            node.halfVector = new Vector2( mRoot.halfX, mRoot.halfY );
            node.level = level;
            _root.nodes[ 3 ] = node;
        }

        public QuadTree GetRoot( )
        {
            return mRoot;
        }
    }
}

/*
 * Models one pooled experience point that bursts out in a random direction and then homes in on a
 * player. The prefab is requested asynchronously in the constructor, so the position is kept in
 * mItemPos and applied once the GameObject arrives. SetData starts a flight, and OnNatureFrame,
 * driven by ExpPointManager with times in milliseconds, moves and steers the point. Destroy hands
 * it back to the manager and ObjectPool, while Reset and Clear show and hide the reused object.
 */
using Lib.Define;
using Lib.Role;
using lib.singleton;
using lib.Manager;
using UnityEngine;
using Lib.Fight.Data;
using Lib.Fight.Manager;
using WELDAREX.UI.Component.Data;
using lib.resource;
using lib.utils;
using lib.callback;
using lib.view;
using Assets.Lib.Fight.Effect;
using Assets.Lib.Fight.Manager;
using Assets.Scripts.UI.RoleData;

namespace Assets.Scripts.Map.Point
{
    /// <summary>
    /// 单个经验点.
    /// </summary>
    public class ExpPointItem :  INatureAnimation, IPool
    {

        /// <summary>
        /// Speeds are in units per second and acceleration in units per second squared; frame
        /// deltas are in milliseconds and are divided by 1000.
        /// </summary>
        private const float StartSpeed = 5f;
        private const float Accerate = 35f;
        private const float MaxSpeed = 30f;

        private GameObject mItem;
        private SpriteMesh mSpriteMesh;
        private int mTarget;

        private Vector3 mCurSpeed = Vector3.zero;
        private Vector3 mItemPos;


        /// <summary>
        /// Countdowns in milliseconds: flyTime must run out before homing can start, and endTime
        /// before the point can be absorbed.
        /// </summary>
        private int flyTime = 800;
        private int endTime = 40;

        public ExpPointItem()
        {
            Singleton<ResourceManager>.instance.GetResourceForPrefab("ExpPoint/ExpPoint", OnGetGameObject);
        }

        private void OnGetGameObject(ResourceProxy _resourceProxy)
        {
            mItem = _resourceProxy.GetGameObject();
            // Applies any position that was set before the prefab arrived.
            SetItemPosition(mItemPos);
            Singleton<LayerManager>.instance.AddItemToLayer(mItem, Layer.Container3D, true);

            mSpriteMesh = new SpriteMesh();
            mSpriteMesh.InitMeshByGameObject( mItem );
            mSpriteMesh.SetSize( 0.6f );
        }

        private void SetItemPosition(Vector3 _pos)
        {
            mItemPos = _pos;
            if (mItem != null)
            {
                mItem.transform.localPosition = mItemPos;
            }
        }

        private void SetItemDirect(Vector3 _direct)
        {
            if (mItem != null)
            {
                // Converts the velocity into a Z rotation in degrees; for example, direction (0,
                // 1) gives 90.
                float _angle = Mathf.Atan2(_direct.y, _direct.x) / Mathf.PI * 180;
                mItem.transform.eulerAngles = new Vector3(0, 0, _angle);
            }
        }

        public void SetData( Vector3 _origionPos , int _target )
        {
            mTarget = _target;
            Player _player = Singleton<PlayerManager>.instance.GetPlayer( _target );
            var _degree = RandomUtils.Range( 0 , (float)( 2 * System.Math.PI ) );
            // More than 5 units from the player, the point starts at speed 5 and may be absorbed
            // after 20 ms; closer in, it spreads wider on x (15) and waits 100 ms.
            if ( Vector3.Distance(_player.position , _origionPos) > 5f )
            {
                mCurSpeed = new Vector3(StartSpeed*Mathf.Cos(_degree), StartSpeed*Mathf.Sin(_degree), 0);
                endTime = 20;
            }
            else
            {
                mCurSpeed = new Vector3(15f * Mathf.Cos(_degree), StartSpeed * Mathf.Sin(_degree), 0);
                endTime = 100;
            }
            SetItemPosition( _origionPos );
        }

        public void OnNatureFrame( int _deltaTime )
        {
            flyTime -=_deltaTime;
            endTime -= _deltaTime;
            Player hostPlayer = Singleton<PlayerManager>.instance.GetPlayer(mTarget);
            // If the player no longer exists, the flight ends at once.
            if( hostPlayer == null ) {
                Destroy();
                return;
            }
            Vector3 _target = hostPlayer.position;

            Vector3 _distance = mItemPos;

            // Within 10 units and after flyTime has run out, the velocity is turned straight at
            // the player while keeping its speed.
            if (Vector3.Distance(_target, _distance) < 10f &&  flyTime <= 0)
            {
                mCurSpeed = mCurSpeed.magnitude * (_target - _distance).normalized;
            }

            float _testDis = mCurSpeed.magnitude * _deltaTime / 1000f;
            // The point is absorbed when this frame's step would pass the player and endTime has
            // run out; otherwise it moves.
            if ( _testDis > ( _target - _distance ).magnitude && endTime <= 0 )
            {
                Destroy();
            }
            else
            {
                Vector3 _newPoint = _distance + mCurSpeed * _deltaTime/1000f;
                SetItemPosition(_newPoint);
                SetItemDirect(mCurSpeed);
            }


            // Acceleration toward the player uses the position from before this frame's move.
            // Example: a 16 ms frame adds 16 * 35 / 1000 = 0.56 to the velocity, and the total
            // speed is then capped at 30.
            mCurSpeed += ( _target - _distance ).normalized * _deltaTime * Accerate/1000f;

            if (mCurSpeed.magnitude > MaxSpeed)
            {
                mCurSpeed = mCurSpeed.normalized*MaxSpeed;
            }
        }

   
        public void Destroy()
        {
            Singleton<ExpPointManager>.instance.RemoveItem(this);
            ObjectPool.Recycle(this);
        }

        public void Reset()
        {
            // Reused points get 500 ms before homing instead of the 800 of a new one; endTime is
            // set again by SetData.
            flyTime = 500;
            if (mItem != null)
            {
               mItem.SetActive(true); 
            }
        }

        public void Clear()
        {
            if (mItem != null)
            {
                mItem.SetActive(false);
            }
        }
    }
}

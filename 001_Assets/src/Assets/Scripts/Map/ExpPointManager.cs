/*
 * Manages the flying experience points. Requests are queued with a spawn chance; on each nature
 * frame, ticked through TickManager, they are rolled, turned into pooled ExpPointItem objects and
 * advanced. Items remove themselves through RemoveItem when they reach their player or lose it.
 * The logic and display frame hooks do nothing.
 */
using Lib.List;
using lib.singleton;
using lib.view;
using Lib.Define;
using Lib.Role;
using lib.Manager;
using lib.utils;
using Lib.Fight.Manager;
using UnityEngine;
using Lib.Fight.Data;
using WELDAREX.UI.Component.Data;
using System.Collections.Generic;
using Assets.Lib.Fight.Manager;
using Assets.Scripts.Map.Point;
using Assets.Scripts.UI.RoleData;

namespace Assets.Scripts.Map
{
    /// <summary>
    /// 经验点管理器.
    /// </summary>
    public class ExpPointManager : Singleton<ExpPointManager>,ITick,INatureAnimation, ILogicItem, IDisplayItem
    {
        /// <summary>
        /// Live points; items also change this list by calling RemoveItem while it is being
        /// iterated.
        /// </summary>
        private ListForUpdate<ExpPointItem> mPointList = new ListForUpdate<ExpPointItem>();
        private List<PointItem> mPointItem = new List<PointItem>(); 

        public ExpPointManager()
        {
            Singleton<TickManager>.instance.AddTick(this);
        }

        public void AddExpPoint(Vector3 _startPoint, int _target)
        {
            AddExpPoint(_startPoint, _target, 1);
        }

        /// <summary>
        /// _random is the chance that the point spawns, rolled on the next nature frame; the
        /// two-argument overload passes 1.
        /// </summary>
        public void AddExpPoint(Vector3 _startPoint, int _target, float _random)
        {
            mPointItem.Add(new PointItem()
            {
                startPoint = _startPoint,
                target = _target,
                percent = _random
            });
        }

        public void AddExpPointOnNatureTime( Vector3 _startPoint , int _target )
        {
            // Cap on live points: at a count of 300 one more is still added, so the count can
            // reach 301.
            if( mPointList.list.Count > 300 ) {
                return;
            }
            ExpPointItem _item = ObjectPool.GetObject<ExpPointItem>();
            _item.SetData( _startPoint , _target );
            mPointList.Add( _item );
        }

        public void RemoveItem(ExpPointItem _item)
        {
            mPointList.Remove(_item);
        }

        public void OnNatureFrame(int _deltaTime)
        {
            // Every queued request is rolled once and then dropped, whether or not it spawned.
            if (mPointItem.Count > 0)
            {
                foreach (var pointItem in mPointItem)
                {
                    if (RandomUtils.value < pointItem.percent)
                    {
                        AddExpPointOnNatureTime(pointItem.startPoint, pointItem.target);
                    }
                }
                mPointItem.Clear();
            }
            // isUpdate is raised while iterating because an item's OnNatureFrame may call Destroy,
            // which removes that item from this list.
            mPointList.isUpdate = true;
            foreach (ExpPointItem pointItem in mPointList.list)
            {
                pointItem.OnNatureFrame(_deltaTime);
            }
            mPointList.isUpdate = false;
        }

        public void RemoveAll()
        {
            mPointList.isUpdate = true;
            foreach (ExpPointItem pointItem in mPointList.list)
            {
                // Destroy removes and recycles each item, so this loop is guarded by the same
                // flag.
                pointItem.Destroy();
            }
            mPointList.isUpdate = false;
        }

        public void OnLogicFrame(int _deltaTime)
        {
        }

        public void OnDisplayFrame(int _deltaTime)
        {
        }

        public void OnDisplayFrameEnd()
        {
        }
    }

    public class PointItem
    {
        public Vector3 startPoint;
        public int target;
        /// <summary>
        /// Spawn chance, compared against RandomUtils.value.
        /// </summary>
        public float percent;
    }
}

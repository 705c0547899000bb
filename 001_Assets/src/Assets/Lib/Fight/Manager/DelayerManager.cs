/*
 * Runs timed callbacks on its own clock, which adds up Time.deltaTime. AddDelayer schedules an
 * item. Update fires each item that is due and drops the finished ones. RemoveDelayer cancels an
 * item. While Update is looping, adds and removes go into side lists and are applied after the
 * pass, so callbacks can schedule or cancel items without changing the list being iterated.
 */
using System.Collections.Generic;
using lib;
using lib.callback;
using lib.singleton;
using UnityEngine;

namespace Assets.Lib.Fight.Manager
{
    public class DelayerManager : Singleton< DelayerManager>
    {
        private List<DelayItem> mItemList = new List<DelayItem>();
        private List<DelayItem> mTobeAdd = new List<DelayItem>();
        private List<DelayItem> mTobeRemove = new List<DelayItem>();
        /// <summary>
        /// Manager clock in seconds. It only advances inside Update, so every fire time is measured
        /// on this clock.
        /// </summary>
        private float mCurTime;
        /// <summary>
        /// True only while the firing loop runs. AddDelayer and RemoveDelayer check it and defer
        /// their changes while it is set.
        /// </summary>
        private bool mIsUpdate;
        public void Update()
        {
            mIsUpdate = true;
            float deltaTime = Time.deltaTime;
            mCurTime += deltaTime;
            List<DelayItem> removeList = new List<DelayItem>();
            foreach (DelayItem item in mItemList)
            {
                // A due item fires at most once per Update, even if several periods have passed,
                // because Fire moves nextFireTime forward by only one period.
                if (item.nextFireTime <= mCurTime)
                {
                    item.Fire();
                    if (item.complete)
                    {
                        removeList.Add(item);
                    }
                }
            }
            foreach (var item in removeList)
            {
               mItemList.Remove(item);
            }
            removeList.Clear();
            mIsUpdate = false;
            // Pending adds are applied before pending removes, so an item that is added and then
            // cancelled during the same pass ends up removed.
            foreach (var item in mTobeAdd)
            {
                if (mItemList.Contains(item))
                {
                    Debug.LogError("重复添加Callback");
                    continue;
                }
                mItemList.Add(item);
            }
            mTobeAdd.Clear();
            foreach (var item in mTobeRemove)
            {
                // mIsUpdate is false by now, so this call removes the item directly instead of
                // queueing it again.
                RemoveDelayer(item);
            }
            mTobeRemove.Clear();
        }

        public DelayItem AddDelayer(float _time, Callback  _callback ,int _repeatTime=1)
        {
            DelayItem item = null;
            if (mIsUpdate)
            {
                // Example: _time 0.5 at mCurTime 2 gives a first fire at 2.5, then 3.0, and so on
                // until the repeat count runs out.
                item = new DelayItem { time = _time, nextFireTime = mCurTime + _time, callback = _callback,repeatTime = _repeatTime};
                mTobeAdd.Add(item);
            }
            else
            {
                item = new DelayItem { time = _time, nextFireTime = mCurTime + _time, callback = _callback,repeatTime = _repeatTime};
                mItemList.Add(item);
            }
            return item;
        }

        public void RemoveDelayer(DelayItem _item)
        {
            if (_item == null)
            {
                Debug.LogError("想要移除空的Item");
                return;
            }
            if (mIsUpdate)
            {
                mTobeRemove.Add(_item);
                return;
            }
            if (mItemList.Contains(_item))
            {
                mItemList.Remove(_item);
                return;
            }
            Debug.LogError("想要removeCallback " + _item.callback.Method + " 但是Dic中并没有");
        }
    }

    public class DelayItem
    {
        public float nextFireTime;
        public float time;
        public Callback callback;
        public int repeatTime;

        public void Fire()
        {
            if(callback != null)
                callback();
            nextFireTime += time;
            if (repeatTime > 0)
            {
                repeatTime--;
            }
        }

        /// <summary>
        /// Finished once repeatTime has counted down to 0. A start value of 0 finishes after one
        /// fire. A negative count never reaches 0, so it fires every period. An item with a null
        /// callback never reports finished.
        /// </summary>
        public bool complete
        {
            get
            {
                return repeatTime == 0 && callback != null;
            }
        }
    }
}

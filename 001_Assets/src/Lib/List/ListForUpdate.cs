/*
 * Defers changes to a list while callers walk it. While isUpdate is true, Add and Remove are
 * queued instead of applied, and setting isUpdate to false flushes the queues into list. Iteration
 * over list is meant to sit between setting isUpdate true and setting it false.
 */
using System.Collections.Generic;
using System;

namespace Lib.List
{
    public class ListForUpdate<T>
    {
        private List<T> mList = new List<T>();
        private List<T> mTobeAdd = new List<T>();
        private List<T> mTobeRemove = new List<T>();
        private bool mIsUpdate;
        public void Add(T item) 
        {
            if (mIsUpdate)
            {
                // Queued adds skip items already queued, but nothing checks list itself, and
                // outside an update Add always appends.
                if (!mTobeAdd.Contains(item))
                {
                    mTobeAdd.Add(item);
                }
            }
            else
            {
                mList.Add(item);
            }
        }

        public void Remove(T item)
        {
            if (mIsUpdate)
                mTobeRemove.Add(item);
            else 
                mList.Remove(item);
        }

        public List<T> list
        {
            get { return mList; }
        }

        public bool isUpdate
        {
            set 
            {
                mIsUpdate = value;
                if (!mIsUpdate)
                {
                    // Adds are applied before removes, so an item both added and removed during
                    // one update ends up absent. Each queued removal drops only the first match,
                    // and removals are not deduplicated.
                    mList.AddRange(mTobeAdd);
                    mTobeAdd.Clear();
                    foreach (T t in mTobeRemove)
                    {
                        mList.Remove(t);
                    }
                    mTobeRemove.Clear();
                }
            }
            get { return mIsUpdate; }
        }
    }
}

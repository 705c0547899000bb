/*
 * Buckets drop items into a square-cell grid so that a point lookup returns the ids stored in that
 * cell. The constructor sizes the cell array to cover GlobalDefine.WalkRange plus a margin.
 * AddDropItem registers an id in the cells under four corners around the item, creating cells
 * lazily, and records their indices in mCeilIndexMap so RemoveDropItem can undo exactly those
 * cells. GetCeilPos writes its result into mCeilX/mCeilY, which GetBlockCeil and AddDropItem read
 * right after, so another conversion must not come in between.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.Lib.Fight.Effect;
using Lib.Define;
using Assets.Scripts.Scene.Vo;

namespace Assets.Scripts.Scene
{
    public class DropItemCeilMap
    {
        private Int32 mSize;
        /// <summary>
        /// Half-size of the square whose corners are registered; with mSize 5 the corners lie 4
        /// apart, so an item spans at most two cells per axis.
        /// </summary>
        private const Int32 mDropItemSize = 2;
        private float mHalfSize;
        private DropItemCeil[,] mMap;
        private DropItemCeil mCeil;
        private Int32 mMapSizeX;
        private Int32 mMapSizeY;
        private Int32 mHalfMapSizeX;
        private Int32 mHalfMapSizeY;
        private Int32 mCeilX;
        private Int32 mCeilY;
        private Int32 mMaxCeilX;
        private Int32 mMaxCeilY;

        private Dictionary<Int32, List<CeilIndex>> mCeilIndexMap = new Dictionary<Int32, List<CeilIndex>>();
        private List<Vector2> mPosList = new List<Vector2>()
        {
            new Vector2(-mDropItemSize, mDropItemSize),
            new Vector2(-mDropItemSize, -mDropItemSize),
            new Vector2(mDropItemSize, mDropItemSize),
            new Vector2(mDropItemSize, -mDropItemSize)
        };


        public DropItemCeilMap(Int32 _size = 5)
        {
            mSize = _size;
            mHalfSize = mSize * 0.5f;
            // WalkRange is read as min x, min y, max x, max y and widened by eight cells; a
            // 100-unit width with mSize 5 gives 140, half 70, 28 columns.
            mMapSizeX = (Int32)(GlobalDefine.WalkRange.z - GlobalDefine.WalkRange.x) + mSize * 8;
            mMapSizeY = (Int32)(GlobalDefine.WalkRange.w - GlobalDefine.WalkRange.y) + mSize * 8;
            mHalfMapSizeX = Mathf.CeilToInt(mMapSizeX * 0.5f);
            mHalfMapSizeY = Mathf.CeilToInt(mMapSizeY * 0.5f);

            // Halving rounded up and doubling keeps each size even, so the origin sits exactly
            // half a map from the edge.
            mMapSizeX = mHalfMapSizeX * 2;
            mMapSizeY = mHalfMapSizeY * 2;

            mMaxCeilX = Mathf.CeilToInt((float)mMapSizeX / (float)mSize);
            mMaxCeilY = Mathf.CeilToInt((float)mMapSizeY / (float)mSize);
            mMap = new DropItemCeil[mMaxCeilX, mMaxCeilY];
        }

        public void AddDropItem(DropItem _dropItem)
        {
            float _posX = _dropItem.position.x;
            float _posY = _dropItem.position.y;
            Int32 _id = _dropItem.id;

            Vector2 _pos;
            for (int i = 0, iMax = mPosList.Count; i < iMax; i++)
            {
                _pos = mPosList[i];
                Vector2 _newPos;
                _newPos.x = _pos.x + _posX;
                _newPos.y = _pos.y + _posY;

                // Besides the cell, GetBlockCeil leaves its indices in mCeilX/mCeilY for the lines
                // below.
                mCeil = GetBlockCeil(_newPos.x, _newPos.y);
                if (mCeil == null)
                {
                    mCeil = new DropItemCeil();
                    mMap[mCeilX, mCeilY] = mCeil;
                }

                // Skipping an id already present avoids duplicates when two corners share a cell,
                // keeping one index entry per cell.
                if (!mCeil.dropItem.Contains(_id))
                {
                    mCeil.dropItem.Add(_id);
                    if (!mCeilIndexMap.ContainsKey(_id))
                    {
                        mCeilIndexMap.Add(_id, new List<CeilIndex>());
                    }
                    List<CeilIndex> _ceil = mCeilIndexMap[_id];
                    _ceil.Add(new CeilIndex(mCeilX, mCeilY));
                }
            }
        }

        public void RemoveDropItem(DropItem _dropItem)
        {
            Int32 _id = _dropItem.id;
            if (!mCeilIndexMap.ContainsKey(_id))
            {
                return;
            }
            List<CeilIndex> _list = mCeilIndexMap[_id];
            if (_list == null || _list.Count <= 0)
            {
                return;
            }
            // Removes the id from each recorded cell; emptied cells stay allocated.
            for (int i = 0; i < _list.Count; i++)
            {
                CeilIndex _ceilIndex = _list[i];
                mCeil = mMap[_ceilIndex.x, _ceilIndex.y];
                if (mCeil != null)
                {
                    mCeil.dropItem.Remove(_id);
                }
            }

            mCeilIndexMap.Remove(_id);
        }

        private DropItemCeil GetBlockCeil(float _x, float _y)
        {
            GetCeilPos(_x, _y);
            if (mCeilX < 0 || mCeilX >= mMaxCeilX)
            {
                return null;
            }
            if (mCeilY < 0 || mCeilY >= mMaxCeilY)
            {
                return null;
            }
            mCeil = mMap[mCeilX, mCeilY];
            return mCeil;
        }

        public List<Int32> GetDropItemList(float _x, float _y)
        {
            mCeil = GetBlockCeil(_x, _y);
            if (mCeil == null || mCeil.dropItem.Count == 0)
            {
                return null;
            }
            // This is the cell's own list, not a copy; an empty or missing cell gives null.
            return mCeil.dropItem;
        }

        public void GetCeilPos(float _x, float _y)
        {
            // Shifts by the half map so the world origin maps to the middle index, then rounds;
            // with half 70 and mSize 5, x = 3 gives 73/5 + 0.5 = 15.1, index 15.
            mCeilX = (Int32)((_x + mHalfMapSizeX) / mSize + 0.5f);
            mCeilY = (Int32)((_y + mHalfMapSizeY) / mSize + 0.5f);
        }
    }
}

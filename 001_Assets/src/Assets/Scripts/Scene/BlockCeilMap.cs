/*
 * Buckets rectangular blocks into a grid of square cells so collision queries only test blocks
 * registered near the path. AddBlock samples each rotated block at half-cell steps, files it in
 * every cell it touches and records those cells on the block for RemoveBlock. The line and circle
 * checks walk the movement in cell-sized steps and hand each non-empty cell's block list to
 * CollisionCheckTool or to MapDataMgr.CheckBlockWithCircle3. GetCeilPos returns nothing; it leaves
 * its result in mCeilX/mCeilY for the caller to read straight away.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Scene.Vo;
using Lib.Define;

namespace Assets.Scripts.Scene
{
    /// <summary>
    /// 障碍物分布地图.
    /// 用于检测两点 线段 或者 圆 是否和障碍物碰触.
    /// </summary>

    public class BlockCeilMap
    {
        int mSize = 0;
        float mHalfSize = 0;

        BlockCeil[,] mMap = null;//障碍物分布图.


        BlockCeil mCeil = null;//临时变量.

        int mMapSizeX;//地图x方向长度.
        int mMapSizeY;//地图y方向长度.
        int mHalfMapSizeX;//一半.
        int mHalfMapSizeY;

        /// <summary>
        /// Written by GetCeilPos and read by its caller right after; they mean nothing between
        /// calls.
        /// </summary>
        int mCeilX;//临时变量.
        int mCeilY;
        int mMaxCeilX;//最大x方向int数
        int mMaxCeilY;//最大y方向int数

        //size:方块大小.越小检索越精确.检索速度越快.占据内存越多.
        public BlockCeilMap(int _size = 5)
        {
            mSize = _size;
            mHalfSize = mSize * 0.5f;
            mMapSizeX = (int)(GlobalDefine.WalkRange.z - GlobalDefine.WalkRange.x) + mSize * 8;//减少特殊情况.增加8个方块.
            mMapSizeY = (int)(GlobalDefine.WalkRange.w - GlobalDefine.WalkRange.y) + mSize * 8;
            // The lengths are forced even so the grid reaches the same whole number of units
            // either side of the origin, which GetCeilPos adds as an offset. E.g. a 100-unit walk
            // range with size 5: 100 + 40 = 140, halves 70, 28 cells per axis.
            mHalfMapSizeX = Mathf.CeilToInt(mMapSizeX * 0.5f);
            mHalfMapSizeY = Mathf.CeilToInt(mMapSizeY * 0.5f);
            mMapSizeX = mHalfMapSizeX * 2;
            mMapSizeY = mHalfMapSizeY * 2;
            mMaxCeilX = Mathf.CeilToInt((float)mMapSizeX / (float)mSize);
            mMaxCeilY = Mathf.CeilToInt((float)mMapSizeY / (float)mSize);
            mMap = new BlockCeil[mMaxCeilX, mMaxCeilY];
        }
        /// <summary>
        /// 检查 _startPos 到 _endPos 是否和障碍物碰撞.
        /// </summary>
        /// <param name="_startPos"></param>
        /// <param name="_endPos"></param>
        /// <returns>true:有障碍物. false:无碰撞</returns>
        public bool CheckBlockWithLine(Vector2 _startPos, Vector2 _endPos, List<int> _blocks = null)
        {     
            Vector2 delta = _endPos - _startPos;
            float distance = delta.magnitude;
            // A null or empty start cell returns false without calling CollisionCheckTool.
            if (distance <= mSize)//移动范围比小于size  只检查一格.
            {
                mCeil = GetBlockCeil(_startPos.x, _startPos.y);
                if (mCeil == null || mCeil.blocks.Count == 0)//该点周围不存在障碍物.
                {
                    return false;
                }
                return CollisionCheckTool.CheckBlockWithLine(_startPos, _endPos,_blocks, mCeil.blocks);
            }            
            Vector2 normal = delta.normalized;
            Vector2 nextPos = _startPos;
            Vector2 tempPos;
            // Longer move: walk in mSize steps, testing each step's sub-segment against the blocks
            // of the cell its start lies in. E.g. distance 12, size 5: steps end at 5, 10 and 15;
            // the third passes 12, so its segment runs to _endPos and its result is final.
            int count = Mathf.CeilToInt(distance / (float)mSize);
            float preDistance = 0;
            for (int i = 0; i < count; ++i)
            {
                preDistance += mSize;
                mCeil = GetBlockCeil(nextPos.x, nextPos.y);
                if (mCeil != null && mCeil.blocks.Count != 0)//该点周围存在障碍物.
                {
                    if (preDistance >= distance)//最后一格 直接判断.
                    {
                        return CollisionCheckTool.CheckBlockWithLine(nextPos, _endPos, _blocks, mCeil.blocks);
                    }
                    else
                    {
                        tempPos = _startPos + normal * preDistance;
                        if (CollisionCheckTool.CheckBlockWithLine(nextPos, tempPos, _blocks, mCeil.blocks))//有和障碍物碰撞.
                        {
                            return true;
                        }
                        else
                        {
                            nextPos = tempPos;
                        }
                    }
                }
                else
                {
                    // Empty cell: advance without testing; if the last step's cell is empty the
                    // loop ends and the result is false.
                    nextPos = _startPos + normal * preDistance;
                }
            }
            return false;
        }

        /// <summary>
        /// 检查 _prePos 的下一点_endPos 是否和障碍物碰撞.
        /// </summary>
        /// <param name="_prePos"></param>
        /// <param name="_endPos"></param>
        /// <param name="_size"></param>
        /// <returns>碰撞结果.</returns>
        public BlockData CheckBlockWithCircle(Vector2 _prePos, Vector2 _endPos, float _size,List<int> _blocks = null,int _lastBlockId = -1)
        {            
            Vector2 delta = _endPos - _prePos;
            Vector2 normal = delta.normalized;
            Vector2 nextPos = _prePos;
            float distance = delta.magnitude;
            // A zero-length move gives count 0, skips the loop and returns the no-hit result
            // below.
            int count = Mathf.CeilToInt(distance / (float)mSize);
            float preDistance = 0;
            BlockData result = null;
            for (int i = 0; i < count; ++i)
            {
                preDistance += mSize;
                // Looked up before nextPos advances, so each step uses the cell where that step
                // starts.
                mCeil = GetBlockCeil(nextPos.x, nextPos.y);
                nextPos = _prePos + normal * preDistance;
                // Each non-empty cell is tested against the whole _prePos to _endPos move; the
                // cell only narrows the candidate blocks. The loop stops at the first blocking
                // result or at the last step, and later cells overwrite non-blocking results.
                if (mCeil != null && mCeil.blocks.Count != 0)//该点周围存在障碍物.
                {
                    if (preDistance >= distance)//最后一格 直接判断.
                    {
                        result = lib.singleton.Singleton<MapDataMgr>.instance.CheckBlockWithCircle3(_prePos, _endPos, _size, _blocks, _lastBlockId, mCeil.blocks);
                        break;
                    }
                    else
                    {
                        result = lib.singleton.Singleton<MapDataMgr>.instance.CheckBlockWithCircle3(_prePos, _endPos, _size, _blocks, _lastBlockId, mCeil.blocks);
                        if (result.isBlock)//有障碍物
                        {
                            break;
                        }
                    }
                }
            }
            if(result == null)
            {
                result = new BlockData();
                result.isBlock = false;//无碰撞.
            }            
            return result;
        }

        /// <summary>
        /// 添加方块障碍物
        /// </summary>
        /// <param name="_blockVo"></param>
        public void AddBlock(BlockVo _blockVo)
        {
            // Half extents are grown by half a cell and sampled every half cell along the block's
            // own axes, so no cell between two samples is skipped. E.g. size 5, sizeX 10: 7.5 /
            // 2.5 gives _counX 3, offsets -7.5 to 7.5.
            float _halfX = _blockVo.sizeX * 0.5f + mHalfSize;
            float _halfY = _blockVo.sizeY * 0.5f + mHalfSize;
            int _counX = Mathf.CeilToInt(_halfX / mHalfSize);
            int _counY = Mathf.CeilToInt(_halfY / mHalfSize);

            Vector2 tempPos;
            List<int> mAddCeils = new List<int>();
            int _prcIdx;
            for (int i = -_counX; i <= _counX; ++i)
            {
                for (int j = -_counY; j <= _counY; ++j)
                {
                    tempPos = i * mHalfSize * _blockVo.x_axis + j * mHalfSize * _blockVo.y_axis;
                    tempPos.x += _blockVo.posX;
                    tempPos.y += _blockVo.posY;
                    GetCeilPos(tempPos.x, tempPos.y);
                    if (mCeilX >= 0 && mCeilX < mMaxCeilX && mCeilY >= 0 && mCeilY < mMaxCeilY)
                    {
                        // Packs the cell pair into one key for this call's duplicate check; mCeilY
                        // must fit in 16 bits.
                        _prcIdx = (mCeilX << 16) | mCeilY;
                        if (mAddCeils.Contains(_prcIdx))
                        {
                            continue;//该点已经添加过.
                        }
                        mAddCeils.Add(_prcIdx);
                        mCeil = mMap[mCeilX, mCeilY];
                        if (mCeil == null)
                        {
                            mCeil = new BlockCeil();
                            mMap[mCeilX, mCeilY] = mCeil;
                        }
                        // Only cells the block newly joins go into _blockVo.ceils, the list
                        // RemoveBlock walks.
                        if (!mCeil.blocks.Contains(_blockVo))
                        {
                            mCeil.blocks.Add(_blockVo);
                            _blockVo.ceils.Add(new CeilIndex(mCeilX, mCeilY));
                        }
              
                    }
                }
            }            
        }

        /// <summary>
        /// Null for positions off the grid and for cells no block has reached; callers treat both
        /// as empty.
        /// </summary>
        BlockCeil GetBlockCeil(float _x, float _y)
        {
            GetCeilPos(_x, _y);
            if (mCeilX < 0 || mCeilX >= mMaxCeilX) return null;
            if (mCeilY < 0 || mCeilY >= mMaxCeilY) return null;
            mCeil = mMap[mCeilX, mCeilY];
            return mCeil;
        }
        /// <summary>
        /// 移除障碍物.
        /// </summary>
        /// <param name="_blockVo"></param>
        public void RemoveBlock(BlockVo _blockVo)
        {
            for (int i = 0; i < _blockVo.ceils.Count; ++i)
            {
                CeilIndex _vo = _blockVo.ceils[i];
                mCeil = mMap[_vo.x, _vo.y];
                if (mCeil != null)
                {
                    mCeil.blocks.Remove(_blockVo);
                }
            }
            // A fresh list makes a repeated RemoveBlock a no-op and lets a later AddBlock record
            // its cells anew.
            _blockVo.ceils = new List<CeilIndex>();
        }

        public void GetCeilPos(float _x, float _y)
        {
            // Adds 0.5 before truncating so positions round to the nearest cell: with halves 70
            // and size 5, x = 0 gives 14.5, cell 14, while x = 70 gives cell 28, off a 28-cell
            // grid.
            mCeilX = (int)((_x + mHalfMapSizeX) / mSize + 0.5f);
            mCeilY = (int)((_y + mHalfMapSizeY) / mSize + 0.5f);
        }
    }
}

/*
 * Ticks the map's shop and tower points. On the first logic frame with GlobalDefine.DropMaterial
 * on, it builds both lists from the current map data; while the flag is off, nothing is built or
 * updated. Clear destroys every point and drops both lists, so the next eligible logic frame
 * rebuilds them from map data.
 */
using UnityEngine;
using System.Collections.Generic;
using WELDAREX.UI.Component.Data;
using lib.singleton;
using lib.Data;

namespace lib.Manager
{
    public class MapManager : Singleton<MapManager>, ITick
    {
        private List<Assets.Lib.Fight.Manager.Map.ShopPoint> mShopPoint;
        private List<Assets.Lib.Fight.Manager.Map.TowerPoint> mTowerPoint;

        public void OnNatureFrame(int _deltaTime)
        {
        }

        public void OnLogicFrame(int _deltaTime)
        {
            if (Lib.Define.GlobalDefine.DropMaterial == false)
                return;
            //商店点
            if (mShopPoint == null)
            {
                mShopPoint = new List<Assets.Lib.Fight.Manager.Map.ShopPoint>();
                foreach (var _point in Assets.Scripts.Scene.MapDataMgr.instance.mapData.listShopPoint)
                {
                    mShopPoint.Add(new Assets.Lib.Fight.Manager.Map.ShopPoint(new Vector3(_point.posX, _point.posY)));
                }
            }

            //兑换建筑物点
            if (mTowerPoint == null)
            {
                mTowerPoint = new List<Assets.Lib.Fight.Manager.Map.TowerPoint>();
                foreach (var _point in Assets.Scripts.Scene.MapDataMgr.instance.mapData.listBatteryPoint)
                {
                    // Each tower's index is the list count before it is added, so it equals the
                    // tower's position in the list and GetTowerPoint(index) returns that tower.
                    mTowerPoint.Add(new Assets.Lib.Fight.Manager.Map.TowerPoint(new Vector3(_point.posX, _point.posY),mTowerPoint.Count));
                }
            }

            foreach (var _item in mShopPoint)
            {
                _item.OnLogicFrame(_deltaTime);
            }

            foreach (var _item in mTowerPoint)
            {
                _item.OnLogicFrame(_deltaTime);
            }
        }

        /// <summary>
        /// Valid only after the first eligible logic frame has built the list, and not after Clear.
        /// </summary>
        public Assets.Lib.Fight.Manager.Map.TowerPoint GetTowerPoint(int _index)
        {
            return mTowerPoint[_index];
        }
        
        public void OnDisplayFrame(int _deltaTime)
        {

        }

        public void OnDisplayFrameEnd()
        {
        }

        /// <summary>
        /// Destroying tower points also hides a build-tower panel that one of them had open.
        /// </summary>
        public void Clear()
        {
            if (mShopPoint != null)
            {
                foreach (var _item in mShopPoint)
                {
                    _item.Destroy();
                }
                mShopPoint = null;
            }

            if (mTowerPoint != null)
            {
                foreach (var _item in mTowerPoint)
                {
                    _item.Destroy();
                }
                mTowerPoint = null;
            }
        }
    }
}

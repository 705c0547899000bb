/*
 * Keeps the drop items lying on the battlefield and rolls new ones. AddDropItem gives each item an
 * id and stores it in three places that add and remove update together: an update list ticked
 * every frame, an id dictionary, and a cell map for nearby lookups. MapGridMgr is told as well.
 * RoleGetDetDropItem uses the cell map and distance checks to hand items to a player. The manager
 * registers itself with TickManager when its instance is built.
 */
using Assets.Lib.Fight.Data;
using Assets.Lib.Fight.Effect;
using Assets.Scripts.Scene;
using Assets.Scripts.UI.RoleData;
using lib.config;
using lib.exportConfig;
using lib.Manager;
using lib.singleton;
using lib.utils;
using Lib.Define;
using Lib.Fight.Data;
using Lib.List;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using WELDAREX.UI.Component.Data;

namespace lib.Manager
{
    public class DropItemManager : Singleton<DropItemManager>, ITick
    {
        private DropItemCeilMap mCeilMap = new DropItemCeilMap(5);
        //动态Item
        private Dictionary<int, DropItem> mItemMap = new Dictionary<int, DropItem>();
        private ListForUpdate<DropItem> mList = new ListForUpdate<DropItem>();
        /// <summary>
        /// Snapshot of the item list returned by GetDropItemList. Every add or remove sets it to
        /// null, so the next call makes a fresh copy.
        /// </summary>
        private List<DropItem> mListCache = new List<DropItem>();
        private int mDropItemId;
        public DropItemManager()
        {
            TickManager.instance.AddTick(this);
        }
        public DropItem RandomOneDropItem(float _posibility,List<int> _buffArr)
        {
            // One roll decides whether anything drops at all. If it does, the buff is then picked
            // by weight.
            if (RandomUtils.value < _posibility)
            {
                var temp = new List<int>();
                var exportConfig = new List<BuffConfig>();
                int totalValue = 0;
                // Builds a cumulative weight table and skips ids that have no config. For example,
                // weights 3, 5 and 2 give temp 3, 8, 10 and totalValue 10.
                foreach (var buff in _buffArr)
                {
                    var buffConfig =ConfigManager.instance.GetConfigByKey<BuffConfig>(ConfigIndex.Buff,buff);
                    if (buffConfig != null)
                    {
                        totalValue += buffConfig.weight;
                        temp.Add(totalValue);
                        exportConfig.Add(buffConfig);
                    }
                }
                if (exportConfig.Count <= 0)
                {
                    Debug.LogError("并没有buff表");
                    return null;
                }

                int config = RandomUtils.Range(0, totalValue);
                int type = 0;
                // Takes the first entry whose cumulative weight is above the roll; with the table
                // above, a roll of 4 picks index 1. If no entry is above the roll, index 0 stays
                // chosen.
                for (int j = 0; j < temp.Count;j++)
                {
                    if (config < temp[j])
                    {
                        type = j;
                        break;
                    }
                }

                DropItem item = null;
                // A buff type outside the four BuffType values leaves item null.
                switch (exportConfig[type].type)
                {
                    case BuffType.BuffWeapon:
                        item = new DropItem(new DropItemWeapon(exportConfig[type]));
                        break;
                    case BuffType.BuffSecureBag:
                        item = new DropItem(new DropItemSecureBag(exportConfig[type]));
                        break;
                    case BuffType.BuffUpGrade:
                        item = new DropItem(new DropItemUpgrade(exportConfig[type]));
                        break;
                    case BuffType.BuffCrown:
                        item = new DropItem(new DropItemCrown(exportConfig[type]));
                        break;
                }
                return item;
            }
            return null;
        }
        public List<DropItem> RandomDropItemMaterial(List<int> _rewardArr,List<int> rewardNumArr)
        {
            if (!GlobalDefine.DropMaterial)
                return null;
            if (_rewardArr == null || _rewardArr.Count <= 0)
            {
                return null;
            }

            List<DropItem> totalList = new List<DropItem>();
            // rewardNumArr must hold at least two entries, which bound the number of items.
            int num = RandomUtils.Range(rewardNumArr[0],rewardNumArr[1]);
            int rewardId = _rewardArr[RandomUtils.Range(0, _rewardArr.Count - 1)];
            // One material id is picked for the whole batch, so every item made here is the same
            // material.
            for (int j = 0; j < num; j++)
            {
                var config = ConfigManager.instance.GetConfigByKey<MaterialConfig>(ConfigIndex.Material, rewardId);
                var item = new DropItem(new Lib.Fight.Data.DropItemMaterial(config));
                totalList.Add(item);
            }
            return totalList;
        }
        public void RemoveDropItem(DropItem _item)
        {
            mCeilMap.RemoveDropItem(_item);
            mItemMap.Remove(_item.id);
            mList.Remove(_item);
            ClearCache();
            MapGridMgr.instance.RemoveDropItem(_item);
        }

        public void AddDropItem(DropItem _item)
        {
            if (_item == null)
            {
                return;
            }
            // Ids start at 1 and are never handed out twice by this manager.
            mDropItemId++;
            _item.id = mDropItemId;
            mList.Add(_item);
            mCeilMap.AddDropItem(_item);
            mItemMap.Add(_item.id,_item);
            ClearCache();
            MapGridMgr.instance.AddDropItem(_item);
        }

        public DropItem GetDropItemById(int _id)
        {
            // The dictionary indexer throws KeyNotFoundException for an id that is not present.
            return mItemMap[_id];
        }

        public List<DropItem> GetDropItemList()
        {
            if (mListCache == null)
            {
                mListCache = mList.list.ToList();
            }
            return mListCache;
        }

        public void RoleGetDetDropItem(BattlePlayerData _battlePlayerData)
        {
            // Client mode 1 widens the pickup radius from 1 to 3. Material drops ignore this and
            // use a fixed distance of 10.
            int playerGradeType = PlayerDataManager.instance.GetClientMode(_battlePlayerData.id);
            float radius = 1.0f;
            if (playerGradeType == 1)
            {
                //5星玩家
                radius = 3f;
            }
            Vector3 position = _battlePlayerData.logicMoveData.position;
            // Only items the cell map holds near the player's position are checked, not every
            // item.
            List<int> ceilArr=mCeilMap.GetDropItemList(position.x, position.y);
            if (ceilArr == null)
                return;
            for (int i = 0; i < ceilArr.Count; i++)
            {
                DropItem dropItem = mItemMap[ceilArr[i]];
                if (dropItem.CanGetByPlayer(_battlePlayerData.id))
                {
                    var distance = Vector3.Distance(dropItem.position, position);
                    if (dropItem.data  is DropItemMaterial)
                    {
                        if (distance<10)
                            dropItem.AddToPlayer(_battlePlayerData);
                    }
                    else
                    {
                        if (distance < radius)
                            dropItem.AddToPlayer(_battlePlayerData);
                    }
                }
            }
        }
        
        public void ClearDropItem()
        {
            // Loops over the snapshot copy, so changes Destroy makes to the live list do not
            // disturb this loop.
            var list=GetDropItemList();
            foreach (var dropItem in list)
            {
                dropItem.Destroy();
            }
            ClearCache();
        }

        private void ClearCache()
        {
            mListCache = null;
        }
        public void OnNatureFrame(int _deltaTime)
        {
            // Unlike OnLogicFrame, this pass does not raise isUpdate.
            foreach (var dropItem in mList.list)
            {
                dropItem.OnNatureFrame(_deltaTime);
            }
        }
        public void OnLogicFrame(int _deltaTime)
        {
            Lib.DebugUtils.FightLog.StartPath("DropItemLogic");
            mList.isUpdate = true;
            foreach (var dropItem in mList.list)
            {
                dropItem.OnLogicFrame(_deltaTime);
            }
            mList.isUpdate = false;
            Lib.DebugUtils.FightLog.EndPath();
        }

        public void OnDisplayFrame(int _deltaTime)
        {
        }

        public void OnDisplayFrameEnd()
        {
        }

    }


    /// <summary>
    /// Values of BuffConfig.type that RandomOneDropItem maps to drop item kinds.
    /// </summary>
    public class BuffType
    {
        public const int BuffWeapon = 1;
        public const int BuffSecureBag = 2;
        public const int BuffUpGrade = 3;
        public const int BuffCrown = 4;
    }
}

/*
 * Picks outfits for AI players from the shop configuration. Callers register AI ids with AddAI
 * (Clear empties the list). StartRandomSuit then sorts the ids by experience, highest first, and
 * dresses at most the first two. Each dressing gets a coin budget from GetMaxCoin that grows with
 * time past a fixed moment, buys shop items greedily in dictionary order, and refreshes that
 * player's view.
 */
using Assets.Scripts.Data;
using Assets.Scripts.UI.RoleData;
using lib.config;
using lib.Manager;
using lib.singleton;
using lib.utils;
using System;
using System.Collections.Generic;

/// <summary>
/// AI的数据，目前只有外观
/// </summary>
namespace AIPlayerData
{
    public class AIPlayerDataManager : Singleton<AIPlayerDataManager> {
        /// <summary>
        /// Ids of AI players; StartRandomSuit reorders this list in place.
        /// </summary>
        public List<int> mAIList = new List<int>();

        public void Clear() {
            mAIList.Clear();
        }

        public void AddAI(int _id) {
            mAIList.Add(_id); 
        }
        public void StartRandomSuit() {
            mAIList.Sort(CompareByExp);

            for (int i = 0; i < 2 && i < mAIList.Count; ++i) {
                RandomOneAiSuit(mAIList[i]);
            }
        }

        /// <summary>
        /// Comparison for List.Sort that puts higher Exp first: it returns 1 when the first id has
        /// less Exp, so ids with Exp 50 and 80 sort as 80, 50.
        /// </summary>
        private int CompareByExp(int _id1,int _id2) {
            PlayerData _data1 = PlayerDataManager.instance.GetOrAddPlayer(_id1);
            PlayerData _data2 = PlayerDataManager.instance.GetOrAddPlayer(_id2);

            if (_data1.Exp < _data2.Exp) {
                return 1;
            } else if (_data1.Exp > _data2.Exp) {
                return -1;
            } else {
                return 0;
            }
        }

        public void RandomOneAiSuit(int _aiId) {
            int _randomCoin = GetMaxCoin();

            int _saveCoin = _randomCoin;
            PlayerData _data = PlayerDataManager.instance.GetOrAddPlayer(_aiId);

            Dictionary<int, IConfig> _configDict = ConfigManager.instance.GetConfigDic<lib.exportConfig.ShopConfig>(ConfigIndex.Shop);

            foreach (KeyValuePair<int, lib.config.IConfig> _configAsset in _configDict) {
                lib.exportConfig.ShopConfig _shopData = _configAsset.Value as lib.exportConfig.ShopConfig;

                int _itemPrice = _shopData.price[0][1];

                // A budget of 40 with prices 30, 20, 10 in enumeration order buys the 30 item,
                // skips the 20 and then buys the 10.
                if (_saveCoin >= _itemPrice) {
                    _saveCoin -= _itemPrice;
                    _data.UpdateDress(_shopData.item_list[0][0]);
                }
            }

           PlayerManager.instance.UpdatePlayerView(_aiId);
        }

        public int GetMaxCoin() {
            int _unxtime = DateTimeUtils.GetUnixTimestamp();
            int _utcDay = DateTimeUtils.DateTimeToUnixTimestamp(new DateTime(2016, 6, 28, 23, 59, 59));

            int _randomCoin = 15;

            // At or before the reference moment the budget is 15. Afterwards it is 15 coins per
            // elapsed day of 86400 seconds, never below 15, so three days later gives 45 and half
            // a day gives 7, which is raised to 15.
            if (_unxtime <= _utcDay) {
                return 15;
            } else {
                _randomCoin = (int)((_unxtime - _utcDay) * 15f / 86400f);

                if (_randomCoin < 15) {
                    _randomCoin = 15;
                }
            }

            return _randomCoin;
        }
    }
}

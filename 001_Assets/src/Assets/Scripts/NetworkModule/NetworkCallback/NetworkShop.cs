/*
 * Handles the shop's game-server traffic: buying an item, asking for share rewards, and receiving
 * the share-reward reply. Init registers the share-reward handler, which turns the reward counts
 * into coin totals and stores them in ShopDataManager. A purchase goes through SendRequest, so
 * RequestBuyCallback runs once the reply is complete and checks whether the bought item now
 * appears in the player's items. Init must run before share-reward replies arrive, or they are not
 * handled here.
 */
using com.msg;
using UnityEngine;
using Assets.Scripts.UI.Login;
using NetworkModule;
using lib.callback;
using Assets.Scripts.UI.Shop;
using lib.config;
using lib.exportConfig;
using Assets.Scripts.Data;
using Assets.Scripts.UI.RoleData;
using lib.singleton;

namespace Assets.Scripts.NetworkModule.NetworkCallback
{
    public class NetworkShop
    {
        public static void Init()
        {
            MsgCallback.RegisterMsg<MsgShareReward_SC>(OnShareReward);
        }

        static private void OnShareReward(object objMsg, int idServer)
        {
            MsgShareReward_SC msg = (MsgShareReward_SC)objMsg;
            Debug.Log("获得ShareReward的数据：" + msg.download_reward + "," + msg.url_reward + "," + msg.download_reward_all + "," + msg.url_reward_all);
            // Each download reward is worth two coins and each url reward one. For example,
            // download_reward 3 and url_reward 5 give 3*2+5 = 11; the all-time totals use the same
            // formula.
            ShopDataManager.instance.SetCoinData(msg.download_reward * 2 + msg.url_reward, msg.download_reward_all * 2 + msg.url_reward_all);
        }

        static public void RequestBuyItem(int _shopId)
        {
            MsgBuyItem_CS msg = new MsgBuyItem_CS();
            msg.shop_id = _shopId;
            // RequestBuyCallback gets this sent message back as its first argument, which is how
            // it learns the shop_id.
            NetworkSystem.instance.SendRequest(NetworkDefine.GAME_SERVER, msg, null, RequestBuyCallback);
        }

        static void RequestBuyCallback(ProtoBuf.IMessage _msg, object _obj, MsgRecvList _list)
        {
            MsgBuyItem_CS msgResult = (MsgBuyItem_CS)_msg;
            // An unknown shop_id gives a null config, and then no hint is shown at all.
            ShopConfig config = ConfigManager.instance.GetConfigByKey<ShopConfig>(ConfigIndex.Shop, msgResult.shop_id);
            if (config != null)
            {
                // Only the first id in the first entry of item_list is checked; if the player has
                // it, the purchase counts as done and no hint is shown.
                int itemId = config.item_list[0][0];
                if (PlayerDataManager.instance.selfData.CheckHasSingleItem(itemId))
                {
                    return;
                }
                HintManager.instance.ShowHint("购买失败！", HintStyle.OK);
            }
        }

        static public void RequestShareReward()
        {
            MsgShareReward_CS msg = new MsgShareReward_CS();
            // The player id comes from the stored login data.
            msg.player_id = LoginDataManager.instance.playerId;
            NetworkSystem.instance.SendMsg(NetworkDefine.GAME_SERVER, msg);
        }
    }

}

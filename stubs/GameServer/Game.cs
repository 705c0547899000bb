// Stand-in for the game's servers: the game server's side (after the login): entering the game, the
// player's exp, name, match search, shop, dress and GM edits, from the stored player.
using System.Collections.Generic;
using com.msg;
using lib.config;
using lib.exportConfig;
using ProtoBuf;

namespace GameServer
{
    public partial class Server
    {
        void Enter(Session session, MsgPlayerEnter msg)
        {
            if (!CheckCode(msg.player_id, msg.login_code, "MsgPlayerEnter")) return;
            Online(session, msg.player_id);
            PlayerRecord p = mStore.Players[msg.player_id];
            PlayerInfo info = new PlayerInfo
            {
                player_id = p.Id, account_name = "", self_card = Card(p), coin = p.Coins, bind_phone = "", wx_image_url = "",
                wx_nick_name = "", event_id = p.EventId, only_name = "", test_flag = 0
            };
            info.single_item.AddRange(p.Items);
            foreach (KeyValuePair<int, int> d in p.Dress)
            {
                if (d.Value != 0) info.dress_list.Add(new DressInfo { dress_part = d.Key, dress_id = d.Value });
            }
            Program.Log("player " + p.Id + " \"" + p.Name + "\" entered the game (coins " + p.Coins + ", exp " + p.Exp + ")");
            session.Send(info);
            if (mSettings.closeGameAfter > 0 && !mClosedOnce)
            {
                mClosedOnce = true;
                Later(mSettings.closeGameAfter, () =>
                {
                    Program.Log("closing the game connection of player " + p.Id + " (--close-game-after)");
                    session.Close();
                });
            }
        }

        void EnterAgain(Session session, MsgPlayerEnterAgain msg)
        {
            if (!CheckCode(msg.player_id, msg.login_code, "MsgPlayerEnterAgain")) return;
            Online(session, msg.player_id);
            Program.Log("player " + msg.player_id + " entered again");
            session.Send(new MsgPlayerOnline { player_id = msg.player_id });
        }

        bool CheckCode(int playerId, string code, string what)
        {
            string known;
            if (mLoginCodes.TryGetValue(playerId, out known) && known == code && mStore.Players.ContainsKey(playerId)) return true;
            Program.Log(what + " refused: wrong login code for player " + playerId);
            return false;
        }

        void Online(Session session, int playerId)
        {
            session.playerId = playerId;
            mOnline[playerId] = session;
        }

        static RoleBase Card(PlayerRecord p)
        {
            return new RoleBase { player_id = p.Id, player_name = p.Name, player_exp = p.Exp };
        }

        static MsgSelfCombatExp_SC SelfExp(PlayerRecord p)
        {
            MsgSelfCombatExp_SC exp = new MsgSelfCombatExp_SC { player_id = p.Id, self_card = Card(p) };
            foreach (KeyValuePair<int, int> w in p.WeaponExp) exp.weapon_use.Add(new WeaponExpInfo { weapon_id = w.Key, weapon_exp = w.Value });
            return exp;
        }

        void HandleGame(Session session, PlayerRecord p, IMessage msg, List<IMessage> replies)
        {
            if (msg is MsgGetSelfCombatExp_CS) session.Send(SelfExp(p));
            else if (msg is MsgShareReward_CS) session.Send(new MsgShareReward_SC());
            else if (msg is MsgPlayerEvent_CS)
            {
                p.EventId = ((MsgPlayerEvent_CS)msg).event_id;
                mStore.Save();
            }
            else if (msg is EditSelfCard_CS)
            {
                p.Name = ((EditSelfCard_CS)msg).self_card.player_name;
                mStore.Save();
                Program.Log("player " + p.Id + " renamed to \"" + p.Name + "\"");
            }
            else if (msg is MsgSearchCombat_CS) Search(p, (MsgSearchCombat_CS)msg);
            else if (msg is MsgStopSearchCombat_CS)
            {
                mSearching.Remove(p.Id);
                Program.Log("player " + p.Id + " stopped searching");
                replies.Add(new MsgStopSearchCombat_SC { player_id = p.Id });
            }
            else if (msg is MsgBuyItem_CS) Buy(p, ((MsgBuyItem_CS)msg).shop_id, replies);
            else if (msg is MsgChangeDress_CS) ChangeDress(session, p, ((MsgChangeDress_CS)msg).dress);
            else if (msg is MsgEditByClient) Edit(p, (MsgEditByClient)msg, replies);
            else Program.Log("not served: " + msg.GetType().Name);
        }

        // The match is found after --match-delay seconds, unless the search stops first.
        void Search(PlayerRecord p, MsgSearchCombat_CS msg)
        {
            mSearching.Add(p.Id);
            Program.Log("player " + p.Id + " searches a match (rank_star " + msg.rank_star + ")");
            Later(mSettings.matchDelay, () =>
            {
                if (!mSearching.Remove(p.Id)) return;
                Session session;
                if (!mOnline.TryGetValue(p.Id, out session)) return;
                Combat combat = mMatch.NewCombat(p, msg.client_mode, msg.rank_star);
                Program.Log("match found for player " + p.Id + ": combat " + combat.id + " on UDP " + mMatch.port);
                session.Send(new MsgSearchCombat_SC
                {
                    player_id = p.Id, combat_id = combat.id, join_code = combat.joinCode, address = "127.0.0.1", port = mMatch.port
                });
            });
        }

        // The price and the goods come from the shop table; refused without enough coins.
        void Buy(PlayerRecord p, int shopId, List<IMessage> replies)
        {
            IConfig row;
            ShopConfig shop = mSettings.Shop().TryGetValue(shopId, out row) ? (ShopConfig)row : null;
            if (shop == null || shop.price.Length == 0 || p.Coins < shop.price[0][1])
            {
                Program.Log("player " + p.Id + " buys " + shopId + ": refused (coins " + p.Coins + ")");
                return;
            }
            p.Coins -= shop.price[0][1];
            MsgAddSingleItem_SC added = new MsgAddSingleItem_SC();
            foreach (int[] item in shop.item_list)
            {
                if (!p.Items.Contains(item[0])) p.Items.Add(item[0]);
                added.single_item.Add(item[0]);
            }
            mStore.Save();
            Program.Log("player " + p.Id + " bought " + shopId + " for " + shop.price[0][1] + " coins (coins " + p.Coins + ")");
            replies.Add(new MsgUpdateByServer { key = "coin", value = p.Coins.ToString() });
            replies.Add(added);
        }

        // Wearing needs the item; dress_id 0 takes the part off.
        void ChangeDress(Session session, PlayerRecord p, DressInfo dress)
        {
            if (dress == null || (dress.dress_id != 0 && !p.Items.Contains(dress.dress_id)))
            {
                Program.Log("player " + p.Id + " change dress refused");
                return;
            }
            p.Dress[dress.dress_part] = dress.dress_id;
            mStore.Save();
            Program.Log("player " + p.Id + " dress part " + dress.dress_part + " = " + dress.dress_id);
            MsgUpdateDress_SC update = new MsgUpdateDress_SC();
            update.dress_list.Add(dress);
            session.Send(update);
        }

        // GM edits set the new total of coins or exp.
        void Edit(PlayerRecord p, MsgEditByClient msg, List<IMessage> replies)
        {
            int value;
            if (!int.TryParse(msg.value, out value)) return;
            if (msg.key == "coin")
            {
                p.Coins = value;
                replies.Add(new MsgUpdateByServer { key = "coin", value = p.Coins.ToString() });
            }
            else if (msg.key == "exp")
            {
                p.Exp = value;
                replies.Add(SelfExp(p));
            }
            else return;
            mStore.Save();
            Program.Log("GM: player " + p.Id + " " + msg.key + " = " + value);
        }
    }
}

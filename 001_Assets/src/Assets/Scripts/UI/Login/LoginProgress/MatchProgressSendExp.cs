/*
 * Uploads experience gained in the match to the match server. This is the first step of the result
 * upload, and a reply leads on to MatchProgressSendCount. Excute walks PlayerDataManager's player
 * list and adds each player's curScore as that player's experience. For the local player it also
 * adds one WeaponExpInfo per entry of GetAddedWeaponSkill. The message goes to the match server,
 * and the step then waits 5 seconds for "GameEvent.ReceiveExpInfo". The timeout gives up and
 * disconnects when isSendRankOverTime is set; otherwise a new instance of this step resends.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Lib.netProgress;
using Assets.Lib.overtimeItem;
using Assets.Scripts.UI.Match;
using Assets.Scripts.UI.RoleData;
using Assets.Scripts.Data;
using NetworkModule;
using lib.singleton;

namespace Assets.Scripts.UI.Login.LoginProgress
{
    public class MatchProgressSendExp : AbsNetProgress
    {
        public override void Excute()
        {
            mOverTimeItem = new OvertimeItemEvent(5f, "GameEvent.ReceiveExpInfo", OnReceiveExp, OnTimeOut);
            com.msg.MsgCombatExp_CS msg = new com.msg.MsgCombatExp_CS();

            List<PlayerData> lsData = Singleton<PlayerDataManager>.instance.GetPlayerList();
            string str = "";
            foreach (PlayerData item in lsData)
            {
                // Players whose id is 0 or negative get no player_exp entry. For example, ids 5, 0
                // and 7 produce two entries.
                if (item.id > 0)
                {
                    msg.player_exp.Add(new com.msg.CombatPlayerExp() { player_id = item.id, player_exp = item.curScore });
                    str += "玩家：" + item.name + "  经验值：" + item.curScore + "\n";
                }

                // This check does not depend on the one above, so the local player's weapon
                // entries are added even if the id test there fails.
                if (item.id == Singleton<LoginDataManager>.instance.playerId)
                {
                    // Each key becomes a weapon_id and its value the weapon_exp. For example,
                    // {101: 30} adds one entry for weapon 101 with 30 experience.
                    Dictionary<int, int> dicWeaponData = item.GetAddedWeaponSkill();
                    foreach (KeyValuePair<int, int> itemSkill in dicWeaponData)
                    {
                        msg.weapon_use.Add(new com.msg.WeaponExpInfo() { weapon_id = itemSkill.Key, weapon_exp = itemSkill.Value });
                        str += "枪械：" + itemSkill.Key + "  经验值：" + itemSkill.Value + "\n";
                    }
                }
            }

            Debug.LogError("发送经验值和枪支经验值信息\n" + str);
            Singleton<NetworkSystem>.instance.SendMsg(NetworkDefine.MATCH_SERVER, msg);
        }

        void OnReceiveExp()
        {
            Singleton<MatchDataManager>.instance.StartProgress(new MatchProgressSendCount());
            Debug.LogError("成功接收到经验值信息");
        }

        public override void OnTimeOut()
        {
            if (Singleton<MatchDataManager>.instance.isSendRankOverTime)
            {
                Debug.LogError("超时了，发送经验值失败");
                Singleton<MatchDataManager>.instance.StartProgress(null);
                Singleton<NetworkSystem>.instance.DisconnectServer(NetworkDefine.MATCH_SERVER);
            }
            else
            {
                Debug.LogError("超时了，重新发送经验值");
                Singleton<MatchDataManager>.instance.StartProgress(new MatchProgressSendExp());
            }
        }
    }
}

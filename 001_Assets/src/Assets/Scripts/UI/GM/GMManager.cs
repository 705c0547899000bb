using Assets.Scripts.UI.RoleData;
using com.msg;
using lib.singleton;
using NetworkModule;

namespace Assets.Scripts.UI.GM
{
    /// <summary>
    /// GM工具（内网）：打开GM界面，给自己加经验、加金币。
    /// Additions go to the game server as MsgEditByClient (the client sets the new value under a
    /// key); the server answers with the updated data and prints the result as GMPrint.
    /// </summary>
    public class GMManager : Singleton<GMManager>
    {
        private const int AddExpCount = 100;
        private const int AddMoneyCount = 1000;

        public void ShowGM()
        {
            UIManager.instance.AddNormalUI(UIDefine.GM);
        }

        /// <summary>
        /// 加经验：当前经验 + AddExpCount
        /// </summary>
        public void AddExp()
        {
            EditByClient("exp", PlayerDataManager.instance.selfData.Exp + AddExpCount);
        }

        /// <summary>
        /// 加金币：当前金币 + AddMoneyCount
        /// </summary>
        public void AddMoney()
        {
            EditByClient("coin", PlayerDataManager.instance.selfData.info.coin + AddMoneyCount);
        }

        private void EditByClient(string _key, int _value)
        {
            MsgEditByClient msg = new MsgEditByClient();
            msg.key = _key;
            msg.value = _value.ToString();
            NetworkSystem.instance.SendRequest(NetworkDefine.GAME_SERVER, msg, null, null);
        }
    }
}

/*
 * Advances a player's recorded progress step. Five GlobalDispatcher events each map to two
 * candidate steps, one from the first pass 1–5 and one from the second pass 6–10. A step is sent
 * to the server only when it directly follows the step stored in PlayerDataManager.myRecordEvent.
 * Init must run before these events fire for them to be tracked.
 */
using lib.singleton;
using System.Collections.Generic;
using Assets.Lib.Event;
using Assets.Scripts.UI.RoleData;

namespace Assets.Scripts.Data.Record
{
    /// <summary>
    /// 记录数据
    /// </summary>
    public class RecordEventManager : Singleton<RecordEventManager>
    {
        //匹配完成1
        public const int Match1 = 1;//按钮1
        //进入游戏2
        public const int EnterGame1 = 2;//匹配成功取到按钮1
        //复仇时间3
        public const int RevengeTime1 = 3;
        //得分结算界面4
        public const int GameEnd1 = 4;//得分界面退出按钮
        //准备界面5
        public const int BackToMain1 = 5;//得分界面按钮点击

        //匹配完成1
        public const int Match2 = 6;//按钮1
        //进入游戏2
        public const int EnterGame2 = 7;//匹配成功取到按钮1
        //复仇时间3
        public const int RevengeTime2 = 8;
        //得分结算界面4
        public const int GameEnd2 = 9;//回放界面分享按钮
        //准备界面5
        public const int BackToMain2 = 10;//回放界面取消按钮


        //记录步骤检测表
        //发送记录步骤消息条件
        private static Dictionary<string, List<int>> mStepCheckDic = new Dictionary<string, List<int>>()
        {
            {"GameEvent.RecordStartMatch", new List<int>(){Match1,Match2}},
            {"GameEvent.RecordMatchSuccess", new List<int>(){EnterGame1,EnterGame2}},
            {"GameEvent.RecordRevengeTime", new List<int>(){RevengeTime1,RevengeTime2}},
            {"GameEvent.RecordGameEnd", new List<int>(){GameEnd1,GameEnd2}},
            {"GameEvent.RecordBackToLogin", new List<int>(){BackToMain1,BackToMain2}},
        };
        /// <summary>
        /// 注册事件监听事件
        /// </summary>
        public void Init()
        {//事件系统，
            // Each listener only forwards its own event name, which must be a key of
            // mStepCheckDic.
            GlobalDispatcher.instance.AddEventListener("GameEvent.RecordStartMatch", () =>
            {
                CheckStep("GameEvent.RecordStartMatch");//监测按钮1想发送按钮1还是按钮2
            });

            GlobalDispatcher.instance.AddEventListener("GameEvent.RecordBackToLogin", () =>
            {
                CheckStep("GameEvent.RecordBackToLogin");
            });
            GlobalDispatcher.instance.AddEventListener("GameEvent.RecordGameEnd", () =>
            {
                CheckStep("GameEvent.RecordGameEnd");
            });
            GlobalDispatcher.instance.AddEventListener("GameEvent.RecordMatchSuccess", () =>
            {
                CheckStep("GameEvent.RecordMatchSuccess");
            });
            GlobalDispatcher.instance.AddEventListener("GameEvent.RecordRevengeTime", () =>
            {
                CheckStep("GameEvent.RecordRevengeTime");
            });
        }
        private void CheckSendStep(int _step)
        {
            //取得服务器当前玩家的步骤是否是Step－1（表示该发送第二步）
            if (PlayerDataManager.instance.myRecordEvent == _step - 1)
            {//如果是
                UnityEngine.Debug.Log("发送玩家进度步骤：" + _step);
                global::NetworkModule.NetworkPlayerInfo.SendPlayerEvent(_step);//发送玩家步骤
                PlayerDataManager.instance.myRecordEvent = _step;//把Step赋值给玩家进度步骤
            }
        }

        private void CheckStep(string _type)
        {
            // Candidates are tried in list order, and at most one of them can match: after step n
            // is sent the stored value is n, while its partner n+5 needs n+4. Example: with 5
            // stored, RecordStartMatch tries 1 (needs 0, no) and then 6 (needs 5, yes), so 6 is
            // sent and stored.
            for (int i = 0; i < mStepCheckDic[_type].Count; i++)
            {
                CheckSendStep(mStepCheckDic[_type][i]);
            }
        }
    }
}

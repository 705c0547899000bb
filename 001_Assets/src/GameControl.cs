/*
 * Singleton that switches the game between running and stopped states and keeps a lost-focus hint
 * in step with them. OnGameStart starts combat, shows the fight view and enables input. EndGame
 * stops combat, disables input, saves the fight log and dispatches a record-end event. ClearAll
 * resets the map, player, bullet, enemy, drop and statistics managers. Both isGameStart and
 * hasFocus feed CheckFocus, which shows the hint only while a game runs without focus.
 */
using Assets.Scripts.Data.Record;
using Assets.Lib.Event;
using Assets.Scripts.Data;
using Assets.Scripts.UI;
using Lib.Fight.Data;
using Lib.Fight.Manager;
using lib.Manager;
using lib.singleton;
using lib.utils;
using lib.view;
using Lib.DebugUtils;
using UnityEngine;
using Assets.Scripts.UI.Game;
using Assets.Scripts.UI.Match;
using Assets.Scripts.Map;
using Assets.Scripts.Scene;
using Assets.Scripts.UI.Game.AimPoint;
using Assets.Scripts.UI.Game.PlayerPoint;
using Assets.Scripts.UI.Dead;
using Assets.Scripts.UI.RoleData;
using Assets.Scripts.UI.Login.LoginProgress;

public class GameControl : Singleton<GameControl>
{
    private bool mHasFocus = true;
    private bool mIsGameStart;
    public bool hitPlayer { get; set; }

    /// <summary>
    /// 结束游戏
    /// </summary>
    public void EndGame()
    {
        // Match-side work begins, with the current time recorded as the start and a
        // MatchProgressSendExp step started, before local combat is stopped.
        MatchDataManager.instance.startTime = Time.time;
        //发送消息给matchServer
        MatchDataManager.instance.StartProgress(new MatchProgressSendExp());
        GameLogic.instance.StopCombat();
        MatchDataManager.instance.isMatching = false;
        isGameStart = false;
        GameInputManager.instance.SetInputEnable(false);

        //清空UI数据
        GameDataManager.instance.Clear();
        ActionMsgControl.instance.Init();
        CheckNetWorkManager.instance.Clear();
        FightLog.SaveLog();
        GameRecordData.OnGameEnd();
        UIManager.instance.RemoveNormalUI(UIID.RecordUI);
        GlobalDispatcher.instance.Dispatch("GameEvent.RecordGameEnd");
    }

    /// <summary>
    /// Every assignment, even of the same value, reruns CheckFocus; hasFocus below instead ignores
    /// unchanged values.
    /// </summary>
    public bool isGameStart
    {
        get { return mIsGameStart; }
        set
        {
            mIsGameStart = value;
            CheckFocus();
        }
    }

    public bool hasFocus
    {
        get { return mHasFocus; }
        set
        {
            if (mHasFocus == value)
            {
                return;
            }
            mHasFocus = value;
            CheckFocus();
        }
    }

    /// <summary>
    /// Example: while a game runs, losing focus adds the LostFocus hint; regaining focus or ending
    /// the game removes it.
    /// </summary>
    public void CheckFocus()
    {
        if (isGameStart && !hasFocus)
        {
            Debug.Log("AddLostFocusView");
            UIManager.instance.AddHintUI(UIID.LostFocus);
        }
        else
        {
            Debug.Log("RemoveLostFocusView");
            UIManager.instance.RemoveHintUI(UIID.LostFocus);
        }
    }

    /// <summary>
    /// 清除创造的东西与队伍关系
    /// </summary>
    public void ClearAll()
    {
        PlayerPointManager.instance.Clear();
        EnemyManager.instance.Reset();
        MapManager.instance.Clear();
        PlayerManager.instance.ClearAllPlayer();
        BulletManager.instance.ClearBullets();
        DropItemManager.instance.ClearDropItem();
        ExpPointManager.instance.RemoveAll();
        PlayerDataManager.instance.Reset();
        
        TickManager.instance.Clear();
        
        DateTimeUtils.logicTime = 0;

        AimPointManager.instance.HideAimPoint();
        StatisticManager.instance.ClearAll();
        ActionMsgControl.instance.Init();
        CheckNetWorkManager.instance.Clear();
        DeadUIDataManager.instance.Clear(); 

        // If the match progress is still the rank-sending step, startTime is moved 20 seconds into
        // the past.
        if (MatchDataManager.instance.curProgress is MatchProgressSendRank)
        {
            Debug.LogError("关闭MATCH_SERVER的时候还在发送Rank");
            MatchDataManager.instance.startTime = Time.time - 20;
        }
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void OnGameStart()
    {
        // The steps between StartPath and EndPath are grouped in FightLog under GameStart.
        FightLog.StartPath("GameStart");
        Debug.Log("OnGameStart");

        hitPlayer = true;
        GameLogic.instance.InitCombat();
        // Setting isGameStart also runs CheckFocus, so the lost-focus hint appears at once if the
        // window is unfocused when the game starts.
        isGameStart = true;
        UIManager.instance.ShowMainUI(UIID.FightView);
        AimPointManager.instance.ShowAimPoint();
        GameInputManager.instance.SetInputEnable(true);
        TickManager.instance.Clear();
        ActionMsgControl.instance.Init();
        CheckNetWorkManager.instance.Clear();
        DeadUIDataManager.instance.OpenSelectUI();
        FightLog.EndPath();
    }

    /// <summary>
    /// Only clears the map grid manager.
    /// </summary>
    public void OnGameInit()
    {
        MapGridMgr.instance.Clear();
    }
}

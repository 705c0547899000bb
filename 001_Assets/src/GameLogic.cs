/*
 * Drives a lockstep battle clock counted in milliseconds. Server packets enter through
 * PushFrameAction, which drops old or duplicate send_ids, parks out-of-order ones and releases
 * them in sequence to PushFrame. Each released packet is queued, recorded and used to nudge the
 * local clock toward the server's frame. Update turns wall time into a current frame and runs
 * every queued packet whose frame_id has been reached through RunLogicFrame (fixed logic ticks,
 * then the packet's player actions through FireAction). It then fills the gap up to the current
 * frame with display ticks. Init must run before InitCombat, which anchors the clock to now and
 * starts the battle.
 */
using System.Collections.Generic;
using Lib.Fight.Data;
using Lib.Fight.Manager;
using lib.singleton;
using lib.utils;
using lib.Manager;
using UnityEngine;
using Lib.DebugUtils;
using Lib.Define;
using Lib.Role;
using Assets.Lib.Fight.Data;
using Assets.Lib.Fight.Manager.Map;
using Assets.Scripts;
using com.msg;
using Assets.Lib.config;

//逻辑帧间隔
public class GameLogic : Singleton<GameLogic>
{
    //服务器为快的时候能切换逻辑帧数
    const int SERVER_FAST_FRAME = 20;
    //客户端为快的时候能切换逻辑帧数
    const int CLIENT_FAST_FRAME = -20;
    //差距过大时每帧都修正
    const int SERVER_TOO_FAST = 200;
    /// <summary>
    /// The ±20 limits are checked when a packet arrives and the ±200 limits on every Update; each
    /// breach shifts the clock anchor by FRAME_FIX milliseconds.
    /// </summary>
    const int CLIENT_TOO_FAST = -200;
    //每次切换帧数调整容错时间
    const int FRAME_FIX = 5;
    const int KEY_FRAME_BASE = 100;

    public int m_idPlayer;   //玩家ID

    int m_teamIndex;           //玩家队伍

    bool m_bStart;			//战斗开始了

    //影响逻辑帧
    int m_iBeginFrame;		//开始战斗的帧
    /// <summary>
    /// Wall-clock anchor in milliseconds. The current frame is (now - m_tmBeginFrame) +
    /// m_iBeginFrame, so lowering it makes the local clock run ahead and raising it holds the clock
    /// back.
    /// </summary>
    long m_tmBeginFrame;   //开始战斗的时间
    /// <summary>
    /// Frame reached by the last fixed logic tick; display ticks cover only the span beyond it.
    /// </summary>
    int m_iLastLogicFrame;  //当前已经执行到的逻辑帧数
    /// <summary>
    /// Server frame minus local frame from the latest alignment, positive when the server is ahead.
    /// </summary>
    int m_iDifferentFrame = 0;
    public float pingTime { get; set; }  //ping值

    /// <summary>
    /// After InitCombat sets it to 0, it stays the smallest multiple of 100 above every frame_id
    /// pushed so far.
    /// </summary>
    int m_iNextKeyFrame;
    /// <summary>
    /// Reset to 0 whenever a packet is pushed.
    /// </summary>
    int m_tmWaitFrame;
    int KEY_FRAME_WAIT = 100;


    //渲染
    float m_frameCount; //逻辑上的累积时间
    /// <summary>
    /// Whole milliseconds handed to the nature tick in RunNatureFame, zeroed after each call.
    /// </summary>
    int m_natureFrame; //两个Unit之间的差异时间

    /// <summary>
    /// Highest send_id for which it and every earlier id have been pushed; the next in-order packet
    /// must carry this plus one.
    /// </summary>
    int m_iRecvID;  //已处理到的包ID

    /// <summary>
    /// Every accepted packet keyed by send_id, from arrival until RunLogicFrame runs it; a second
    /// copy of a cached send_id is dropped.
    /// </summary>
    Dictionary<int, CombatFrameInfo> m_dicFrameAct = new Dictionary<int, CombatFrameInfo>(); //动作缓存
    /// <summary>
    /// Packets released in send_id order, waiting for the clock to reach their frame_id.
    /// </summary>
    List<CombatFrameInfo> m_listFrameID = new List<CombatFrameInfo>(); //待处理到的逻辑帧队列
    /// <summary>
    /// Packets that arrived after a gap, keyed by send_id until the missing ones come in.
    /// </summary>
    Dictionary<int, CombatFrameInfo> m_dicWaitList = new Dictionary<int, CombatFrameInfo>(); //动作缓存


    FightServer m_fightServer;
    PlayerManager m_playerManager;
    TickManager m_tickManager;
    FrameMsgManager m_frameManager;

    /// <summary>
    /// Largest send_id accepted so far, even if earlier ones are still missing.
    /// </summary>
    int mLastReceiveId;  //收到的最大包ID

    // ---------------------------------
    // Initialize / Shutdown
    // ---------------------------------
    public void Init()
    {
        // Leaves the battle stopped with m_iBeginFrame at -1, so SendAction ignores input until
        // InitCombat runs. It also caches the singletons that InitCombat relies on, so it must be
        // called first.
        DateTimeUtils.Update();
        m_idPlayer = 0;
        m_bStart = false;
        m_iBeginFrame = -1;
        m_tmBeginFrame = 0;
        m_iLastLogicFrame = -1;
        m_iDifferentFrame = 0;
        m_iNextKeyFrame = -1;
        m_tmWaitFrame = 0;
        m_iRecvID = 0;
        m_dicFrameAct = new Dictionary<int, CombatFrameInfo>();
        m_listFrameID = new List<CombatFrameInfo>();
        m_dicWaitList = new Dictionary<int, CombatFrameInfo>();

        m_fightServer = Singleton<FightServer>.instance;
        m_playerManager = Singleton<PlayerManager>.instance;
        m_tickManager = Singleton<TickManager>.instance;
        m_frameManager = Singleton<FrameMsgManager>.instance;
        m_frameManager.Clear();

        mLastReceiveId = 0;
        DateTimeUtils.logicTime = 0;
        RandomUtils.SetRandomSeed();
    }


    // Update is called once per frame
    public void Update()
    {
        long _curServerTime = DateTimeUtils.unix_s;

        // Nothing advances before InitCombat or after StopCombat.
        if (!m_bStart)
            return;

        int _iFrame;

        long _curTime = DateTimeUtils.unix_ms;

        
        //计算时间差 修正帧数
        if (!GameRecordData.IsPlayRecord)
        {
            // Drifts beyond ±200 ms are corrected by 5 ms on every Update, not only when packets
            // arrive: a difference of 230 drops to 225, then 220, until it is back within 200.
            // Replays skip this.
            if (m_iDifferentFrame > SERVER_TOO_FAST)
            {
                m_tmBeginFrame -= FRAME_FIX;
                m_iDifferentFrame -= FRAME_FIX;
            }
            else if (m_iDifferentFrame < CLIENT_TOO_FAST)
            {
                m_tmBeginFrame += FRAME_FIX;
                m_iDifferentFrame += FRAME_FIX;
            }
        }

        // The local frame is elapsed milliseconds since the anchor plus the start frame. In replay
        // it is scaled, so 1000 ms elapsed at Speed 2 gives frame 2000.
        _iFrame = (int)(_curTime - m_tmBeginFrame) + m_iBeginFrame;
        if (GameRecordData.IsPlayRecord)
        {
            _iFrame = (int)((_iFrame) * GameRecordData.Speed);
        }
        // The frame manager receives the frame before the 800 ms cap below is applied.
        m_frameManager.Update(_iFrame);

        //防止服务器卡住 处理速度太慢
        if (_iFrame > m_iLastLogicFrame + 800)
        {
            // Caps how far past the last logic tick one Update can go. With m_iLastLogicFrame at
            // 1000 and a computed frame of 2500, packets up to frame 1800 run now and the rest
            // wait for later updates.
            _iFrame = m_iLastLogicFrame + 800;
        }

        // Packets run strictly in queue order, and a packet whose frame_id is still ahead stops
        // the loop, so later packets never overtake it.
        if (_iFrame >= m_iLastLogicFrame)
        {
            //集中执行逻辑帧
            while (m_listFrameID.Count > 0)
            {
                if (_iFrame < m_listFrameID[0].frame_id)
                    break;

                RunLogicFrame(m_listFrameID[0]);
               
                m_listFrameID.RemoveAt(0);
            }
          
        }
        // Display ticks run on every started Update, even when no packet was executed.
        RunShowFrame(_iFrame);
 
    }

    //服务器快捷键
    private void KeyDownFromServer(int _playerId, int _keycode)
    {
        m_playerManager.OnKeyDown(_playerId, _keycode);
    }

    private void KeyUpFromServer(int _playerId, int _keycode)
    {
        m_playerManager.OnKeyUp(_playerId, _keycode);
    }

    private void MouseDownFromServer(int _playerId, float _x, float _y)
    {
        m_playerManager.OnMouseDown(_playerId, _x, _y);
    }

    private void SetShooting(int _playerId, bool _isShooting)
    {
        m_playerManager.SetShooting(_playerId, _isShooting);
    }

    //服务器摇杆方向
    private void SetMoveDirFromServer(int _playerId, float _x, float _y)
    {
        m_playerManager.SetMoveDir(_playerId, _x, _y);
    }

    /// <summary>
    /// Only 0 and 1 map to off and on; any other value changes nothing.
    /// </summary>
    private void SetProtectShieldFromServer(int _playerId,int _data)
    {
        //将int 映射成float 给服务器传数据用的
        if (_data == 0)
        {
            m_playerManager.SetProtectShield(_playerId,  false);
        } else if (_data == 1)
        {
            m_playerManager.SetProtectShield(_playerId,  true);
        }
    }

    //服务器设置移动目标坐标
    private void SetMoveToFromServer(int _playerId, float _x, float _y)
    {
        m_playerManager.SetMoveTo(_playerId, _x, _y);
    }

    //设置表情
    private void SetPlayerEmotion(int _playerId, int _emotion)
    {
        m_playerManager.SetEmotion(_playerId, _emotion);
    }

    //设置聊天
    private void SetPlayerTalk(int _playerId, int _talk)
    {
        m_playerManager.SetTalk(_playerId, _talk);
    }

    //直接用技能
    private void UseSkillFromServer(int _playerId, int _skill)
    {
        m_playerManager.UseSkill(_playerId, _skill);
    }

    // ---------------------------------
    // Initialize / Shutdown
    // ---------------------------------
    public void InitCombat()
    {
        // Needs Init first, because m_frameManager is assigned only there and is cleared below.
        m_idPlayer = 0;  //玩家ID
        m_bStart = false;
        m_tmBeginFrame = 0;
        m_iLastLogicFrame = -1;
        m_iDifferentFrame = 0;
        m_iNextKeyFrame = -1;
        m_tmWaitFrame = 0;
        m_teamIndex = 0;
        m_iRecvID = 0;
        m_dicFrameAct = new Dictionary<int, CombatFrameInfo>();
        m_listFrameID = new List<CombatFrameInfo>();
        m_dicWaitList = new Dictionary<int, CombatFrameInfo>();
        m_frameManager.Clear();

        DateTimeUtils.Update();
        // Frame 0 is tied to this instant, so Update's frame equals milliseconds since combat
        // began until alignment shifts the anchor.
        m_tmBeginFrame = DateTimeUtils.unix_ms;
        m_iBeginFrame = 0;
        m_iLastLogicFrame = 0;
        m_iNextKeyFrame = 0;
        m_iRecvID = 0;
        m_bStart = true;
        mLastReceiveId = 0;
        DateTimeUtils.logicTime = 0;
        RandomUtils.SetRandomSeed();

        Debug.Log("InitCombat");
    }

    //强行停止游戏逻辑执行
    public void StopCombat()
    {
        // Only halts Update and packet intake; the buffers and m_iBeginFrame keep their values, so
        // SendAction still forwards input.
        m_bStart = false;
    }

    //推入帧动作
    public void PushFrameAction(CombatFrameInfo kFrameAct)
    {
        // The expected send_id is one past the last contiguous id; a smaller id, or any packet
        // while stopped, is logged and dropped.
        int _preReqId = m_iRecvID + 1;
        if (!m_bStart || _preReqId > kFrameAct.send_id)
        {
            Debug.LogError("有个旧包 send_id:" + kFrameAct.send_id + " frame_id:"+kFrameAct.frame_id);
            return;
        }

        int _recvId = kFrameAct.send_id;
        // Duplicates of a packet that is still cached are ignored without logging.
        if (m_dicFrameAct.ContainsKey(_recvId))
            return;

        m_dicFrameAct.Add(_recvId, kFrameAct);

        if (mLastReceiveId < _recvId)
        {
            mLastReceiveId = _recvId;
        }

        // A gap means earlier packets are missing, so this one is parked in the wait list and
        // nothing is pushed yet.
        if (kFrameAct.send_id != _preReqId)
        {
            Debug.LogError("乱序或丢包!! send_id:" + kFrameAct.send_id + " next_recv:"+ _preReqId);
            m_dicWaitList[kFrameAct.send_id] = kFrameAct;
            return;
        }

        PushFrame(kFrameAct);
        _preReqId++;

        // Drains parked packets that now follow on. For example, with m_iRecvID at 4, packet 6 is
        // parked; when 5 arrives it is pushed, then 6 comes from the wait list, and m_iRecvID
        // becomes 6.
        while (m_dicWaitList.ContainsKey(_preReqId))
        {
            PushFrame(m_dicWaitList[_preReqId]);
            m_dicWaitList.Remove(_preReqId);
            _preReqId++;
        }

        m_iRecvID = _preReqId - 1;
    }

    private void PushFrame(CombatFrameInfo _frameInfo)
    {
        ActionMsgControl.instance.OnReceiveFrame(_frameInfo);
        GameRecordData.PushFrame(_frameInfo);

        // The queue stays in send_id order because PushFrameAction calls this only in sequence.
        m_listFrameID.Add(_frameInfo);
        AlineFrame(_frameInfo.frame_id);

        m_tmWaitFrame = 0;

        // With m_iNextKeyFrame at 0 and frame_id 250, it steps to 100, then 200, and stops at 300.
        while (_frameInfo.frame_id >= m_iNextKeyFrame)
        {
            m_iNextKeyFrame += KEY_FRAME_BASE;
        }
    }
    //校正时间
    private void AlineFrame(int iServerFrame)
    {
        // Measures how far the server's frame is from the local one right now; a positive value
        // means the server is ahead.
        int _iFrame = (int)(DateTimeUtils.unix_ms - m_tmBeginFrame) + m_iBeginFrame;
        m_iDifferentFrame = iServerFrame - _iFrame;

        //计算时间差 修正帧数
        if (!GameRecordData.IsPlayRecord)
        {
            // Outside replay, a gap over 20 ms either way shifts the anchor by 5 ms per packet. A
            // server frame of 1050 against a local 1020 gives 30, so the anchor moves back 5,
            // local time gains 5 ms and the difference becomes 25.
            if (m_iDifferentFrame > SERVER_FAST_FRAME)
            {
                m_tmBeginFrame -= FRAME_FIX;
                m_iDifferentFrame -= FRAME_FIX;
            }
            else if (m_iDifferentFrame < CLIENT_FAST_FRAME)
            {
                m_tmBeginFrame += FRAME_FIX;
                m_iDifferentFrame += FRAME_FIX;
            }
        } else
        {
            bool isAlign = false;
            if (isAlign)
            {
                if (m_iDifferentFrame > SERVER_FAST_FRAME)
                {
                    m_tmBeginFrame -= FRAME_FIX;
                    m_iDifferentFrame -= FRAME_FIX;
                }
                else if (m_iDifferentFrame < CLIENT_FAST_FRAME)
                {
                    m_tmBeginFrame += FRAME_FIX;
                    m_iDifferentFrame += FRAME_FIX;
                }
            }
        }
    }


    //固定逻辑帧更新
    private void RunLogicFrame(CombatFrameInfo _info)
    {
        FightLog.StartPath("GameLogic");
        // Only packets still in the cache run, and the entry is removed once its actions fire.
        if (!m_dicFrameAct.ContainsKey(_info.send_id))
            return;

        int _endFrame = _info.frame_id;
        // Ticks advance in fixed FRAME_MSECOND steps from the last logic frame up to the packet's
        // frame_id. With a step of 50, a last frame of 100 and a frame_id of 230, ticks run at 150
        // and 200, leaving m_iLastLogicFrame at 200 and the remaining 30 to display ticks.
        int _curFrame = m_iLastLogicFrame + FrameDefine.FRAME_MSECOND;

        while (_curFrame <= _endFrame)
        {
            FightLog.LogFrame(_info.send_id, _info.frame_id, DateTimeUtils.logicTime + FrameDefine.FRAME_MSECOND);
            m_tickManager.OnLogicFrame(FrameDefine.FRAME_MSECOND);
            m_iLastLogicFrame = _curFrame;

            _curFrame += FrameDefine.FRAME_MSECOND;

            FightLog.EndPath();
        }
        FightLog.LogFireAction(_info.send_id, _info.frame_id);
        // Actions fire only after all ticks up to this packet's frame, with the random seed reset
        // immediately before them.
        RandomUtils.SetRandomSeed();
        FireAction(_info);
        m_dicFrameAct.Remove(_info.send_id);

        FightLog.EndPath();

        FightLog.EndPath();
    }

    private void RunShowFrame(int iFrame)
    {
        // Display covers only the time past the last logic tick; display data is reset even when
        // there is no gap to tick.
        int _dif = iFrame - m_iLastLogicFrame;
        m_tickManager.ResetDisplayData();
        if (_dif <= 0)
            return;
        //将显示帧同步
        int _pos = _dif / 50;
        // The gap is fed in 50 ms slices plus a remainder, so 130 gives 50, 50 and 30.
        for (int i = 0; i < _pos; i++)
        {
            m_tickManager.OnDisplayFrame(50);
        }

        _dif -= _pos * 50;
        if (_dif > 0)
        {
            m_tickManager.OnDisplayFrame(_dif);
        }
        
    }

    //镜头自然帧更新
    public void RunNatureFame()
    {
        // ------------------- OnRender --------
        m_frameCount += Time.deltaTime*1000;
        // Passes whole milliseconds and carries the fraction: frames of 16.7 ms pass 16 and then
        // 17, carrying 0.7 and then 0.4.
        m_natureFrame = Mathf.FloorToInt(m_frameCount);
        m_frameCount -= m_natureFrame;

        m_tickManager.OnNatureFrame(m_natureFrame);
        
        m_natureFrame = 0;
    }

    //与服务器交互开始======================
    private void FireAction(CombatFrameInfo kFrameAct)
    {
        // Actions are dispatched in list order by action_id; ids that match no case are skipped.
        foreach (CombatActionInfo _actionInfo in kFrameAct.action_list)
        {
            switch (_actionInfo.action_id)
            {
                //交互按键
                case InputActionDefine.KeyDown: //方向键DOWN
                    KeyDownFromServer(_actionInfo.player_id, _actionInfo.action_data);
                    break;

                case InputActionDefine.KeyUp: //方向键UP
                    KeyUpFromServer(_actionInfo.player_id, _actionInfo.action_data);
                    break;

                case InputActionDefine.MouseDown: //鼠标左键DOWN
                    MouseDownFromServer(_actionInfo.player_id, _actionInfo.x_pos, _actionInfo.y_pos);
                    // A nonzero action_data turns continuous shooting on and zero turns it off;
                    // SetShootDir below does the same.
                    SetShooting(_actionInfo.player_id, _actionInfo.action_data != 0);
                    break;

                case InputActionDefine.SetMoveDir: //方向键摇杆方向更换
                    SetMoveDirFromServer(_actionInfo.player_id, _actionInfo.x_pos, _actionInfo.y_pos);
                    break;

                case InputActionDefine.SetShootDir: //移动端左交互
                    MouseDownFromServer(_actionInfo.player_id, _actionInfo.x_pos, _actionInfo.y_pos);
                    SetShooting(_actionInfo.player_id, _actionInfo.action_data != 0);
                    break;
                case InputActionDefine.SetMoveTo: //键盘右键设置目标坐标
                    SetMoveToFromServer(_actionInfo.player_id, _actionInfo.x_pos, _actionInfo.y_pos);
                    break;

                case InputActionDefine.AddEmotion: //表情
                    SetPlayerEmotion(_actionInfo.player_id, _actionInfo.action_data);
                    break;

                case InputActionDefine.AddTalk: //聊天
                    SetPlayerTalk(_actionInfo.player_id, _actionInfo.action_data);
                    break;

                case InputActionDefine.UseSkill: //用技能
                    UseSkillFromServer(_actionInfo.player_id, _actionInfo.action_data);
                    break;

                case InputActionDefine.RepairTower: //修塔
                    RepairTowerByServer(_actionInfo.player_id, _actionInfo.action_data);
                    break;
                case InputActionDefine.BuySkill: //购买扣钱或技能
                    PlayerBuySkill(_actionInfo.player_id, _actionInfo.action_data);
                    break;
                case InputActionDefine.ReloadBullet: //换弹
                    PlayerReloadBullet( _actionInfo.player_id);
                    break;
                case InputActionDefine.ShootOnce: //单次射击
                    // Aims first, forces continuous shooting off, then fires a single shot.
                    MouseDownFromServer(_actionInfo.player_id, _actionInfo.x_pos, _actionInfo.y_pos);
                    SetShooting(_actionInfo.player_id,  false);
                    PlayerShootOnce(_actionInfo.player_id);
                    break;
                case InputActionDefine.Relive: //原地复活
                    PlayerRelive(_actionInfo.player_id);
                    break;
                case InputActionDefine.ChangeWeapon: //换武器
                    PlayerChangeWeapon(_actionInfo.player_id,_actionInfo.action_data);
                    break;
            }
        }
    }

    public void SendAction(int _actionId, int _actionData,float _x = 0,float _y = 0)
    {
        // Input is dropped while m_iBeginFrame is below 0: Init sets it to -1 and InitCombat sets
        // it to 0.
        if (m_iBeginFrame < 0)
            return;
        ActionMsgControl.instance.SendAction(_actionId, _actionData, _x, _y);
    }

    //服务器返回维修结果
    public void RepairTowerByServer(int _playerId, int _actionData)
    {
        TowerPoint _steelPoint = Singleton<MapManager>.instance.GetTowerPoint(_actionData);
        // Only a point whose mIsGood is false is repaired, and only by an existing player whose
        // view type is not Crown. The point opens for that player when ShopByMaterial returns
        // true; otherwise the attempt is only logged.
        if (!_steelPoint.mIsGood)
        {
            Player _player = Singleton<PlayerManager>.instance.GetPlayer(_playerId);
            if (_player != null && _player.GetData().viewType != PlayerViewType.Crown)
            {
                //花钱
                if (_player.ShopByMaterial(2, 5))
                {
                    _steelPoint.SetOpen(_playerId);
                }
                else
                {
                    Debug.LogError("玩家想要修塔但是材料不足");
                }
            }
        }
    }

    
    //玩家购买技能
    public void PlayerBuySkill(int _playerId,int _actionData)
    {
        Player _player = Singleton<PlayerManager>.instance.GetPlayer(_playerId);
        // A player id with no player does nothing, here and in the handlers below.
        if (_player != null)
        {
            BattlePlayerData _playerData = _player.GetData();
            _playerData.ExchangeItem(_actionData);
        }
    }

    //玩家换弹
    public void PlayerReloadBullet(int _playerId)
    {
        Player _player = Singleton<PlayerManager>.instance.GetPlayer(_playerId);
        if (_player != null)
        {
            _player.Reload();
        }
    }

    //玩家按住换武器
    public void PlayerChangeWeapon(int _playerId,int _param)
    {
        Player _player = Singleton<PlayerManager>.instance.GetPlayer(_playerId);
        if (_player != null)
        {
            _player.GetData().curWeapon = _param;
            _player.GetData().ResetWeapon();
        }
    }

    //玩家射一枪
    public void PlayerShootOnce(int _playerId)
    {
        Player _player = Singleton<PlayerManager>.instance.GetPlayer(_playerId);
        if (_player != null)
        {
            _player.ShootOnce();
        }
    }

    //玩家重生
    public void PlayerRelive(int  _playerId)
    {
        Player _player = Singleton<PlayerManager>.instance.GetPlayer(_playerId);
        if (_player != null)
        {
            _player.RandomPositionAndRelive();
        }

    }

    //与服务器交互结束======================
}

/*
 * Simulates a frame server locally. Update cuts the wall-clock time since Init into 20 ms steps,
 * closes the open frame at each step and queues it. It then hands queued frames to
 * GameLogic.instance.PushFrameAction once their sendTime (frameTime plus m_delayTime) has been
 * reached. SendAction adds actions to the frame still open, so they go out with the next frame
 * closed. Init must run first, because it sets the start time and creates the first open frame.
 */
using lib.Data;
using lib.singleton;
using lib.utils;
using System.Collections.Generic;
using com.msg;
/// <summary>
/// 模拟服务器处理。
/// 20帧生成一帧协议（毫秒级），之后将此数据发给Client。客户端进行20帧的插值；
/// </summary>
namespace Assets.Scripts
{
    public class FightServer : Singleton<FightServer>
    {
        //暂存操作频道
        List<ServerFrameInfoData> m_combatFrames = new List<ServerFrameInfoData>();
        ServerFrameInfoData m_serverFrameData;
        //服务器创建帧时间
        int m_serverFramePerSecond = 20;
        //延迟处理
        int m_delayTime = 20;
        //逻辑帧时间
        int m_frameTime;
        int m_frameIndex = 0;
        long m_tmBeginFrame;

        public void Init()
        {
            DateTimeUtils.Update();

            m_frameTime = 0;
            m_tmBeginFrame = DateTimeUtils.unix_ms;
            m_serverFrameData = new ServerFrameInfoData();
            m_serverFrameData.content = new CombatFrameInfo();
            m_serverFrameData.content.frame_id = m_frameTime;
            m_serverFrameData.frameTime = 0;
            m_serverFrameData.sendTime = m_serverFrameData.frameTime + m_delayTime;
        }

        public void Update()
        {
            long unix_time = DateTimeUtils.unix_ms;
            // Elapsed milliseconds, floored to a multiple of 20: 57 ms elapsed gives 57 / 20 = 2,
            // times 20 = 40.
            int run_time = (int)((unix_time - m_tmBeginFrame) / m_serverFramePerSecond) * m_serverFramePerSecond;
            // With run_time 40 and m_frameTime 0, this loop closes the frames for 0 and 20 and
            // leaves the frame for 40 open.
            while (run_time > m_frameTime)
            {
                m_combatFrames.Add(m_serverFrameData);

                m_frameTime += 20;
                m_serverFrameData = new ServerFrameInfoData();

                //帧测试
                m_frameIndex++;
                m_serverFrameData.content = new CombatFrameInfo();
                m_serverFrameData.content.frame_id = m_frameTime;
                m_serverFrameData.content.send_id = m_frameIndex;

                m_serverFrameData.frameTime = m_frameTime;
                m_serverFrameData.sendTime = m_serverFrameData.frameTime + m_delayTime;
            }

            // Frames are queued in sendTime order, so stopping at the first unsent one is enough.
            // At run_time 40, frame 0 (sendTime 20) and frame 20 (sendTime 40) both go out.
            while (m_combatFrames.Count > 0)
            {
                ServerFrameInfoData serverFrame = m_combatFrames[0];
                if (serverFrame.sendTime > run_time)
                {
                    break;
                }
                GameLogic.instance.PushFrameAction(serverFrame.content);
                m_combatFrames.RemoveAt(0);            
            }
        }

        public void SendAction(CombatActionInfo _action)
        {
            m_serverFrameData.content.action_list.Add(_action);
        }
    }
}

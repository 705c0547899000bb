/*
 * Buffers lockstep frames from the match server by send id, releases them through GetActiveFrame
 * only once every earlier id has arrived, and asks for overdue frames again. Frames are expected
 * 50 ms apart on a millisecond clock that starts at Clear, so Clear must run before use.
 * PushFrameAction stores arrivals and tunes a timeout kept between 100 and 200 ms according to how
 * late frames come. Update adds placeholders for frames that should exist by now, re-estimates
 * their expected times and requests up to nine overdue ones per call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lib.singleton;
using UnityEngine;
using com.msg;
using lib.Manager;

using NetworkModule;
using Lib.DebugUtils;
using Assets.Scripts.Scene;
using Lib.Define;
using Assets.Scripts.UI.Game;
using Assets.Lib.Fight.Effect;
namespace Lib.Fight.Manager
{
    /// <summary>
    /// 帧消息处理
    /// </summary>
    public class FrameMsgManager : Singleton<FrameMsgManager>
    {
        /// <summary>
        /// Indexed by send id; an entry may be a placeholder with no frame yet.
        /// </summary>
        List<LogicFrameCache> mAllFramInfo = new List<LogicFrameCache>();
        List<int> mOverTimeFrames = new List<int>();

        /// <summary>
        /// Caps both how far past the last received id a frame may be requested and how many are
        /// requested per Update.
        /// </summary>
        const int mMaxRequireFrame = 9;

        /// <summary>
        /// 允许接收一次超时时间
        /// </summary>
        int mOverTime = 100;

        //最后接收到的帧ID
        int mLastReceiveSendId = 0;
        //最后执行的帧id
        int mLastActiveSendId = 0;

        /// <summary>
        /// Anchor for time estimates: the receive time of the last frame that arrived without a
        /// resend request, and its id. mExpectTimeIndex is -1 after Clear, which Update treats as
        /// no anchor.
        /// </summary>
        int mReceiveExpectTime = 0;
        int mExpectTimeIndex;

        public void Clear()
        {
            mAllFramInfo.Clear();
            mOverTimeFrames.Clear();
            mLastReceiveSendId = 0;
            mLastActiveSendId = 0;
            mReceiveExpectTime = 0;
            mExpectTimeIndex = -1;
            mStartTime = DateTime.Now.Ticks;
        }

        long mStartTime;

        /// <summary>
        /// DateTime ticks are 100 ns, so dividing by 10000 yields milliseconds.
        /// </summary>
        public int GetTime()
        {
            return (int)((DateTime.Now.Ticks - mStartTime) / 10000.0f);
        }

        /// <summary>
        /// 获取已激活的帧
        /// </summary>
        /// <param name="_id"></param>
        /// <returns></returns>
        public CombatFrameInfo GetActiveFrame( int _id )
        {
            // Ids past mLastActiveSendId return null even when received, so readers never step
            // over a gap.
            if ( _id < 0 || mLastActiveSendId < _id )
            {
                return null;
            }
            if ( mAllFramInfo.Count > _id )
            {
                return mAllFramInfo[_id].mFrameInfo;
            }

            return null;
        }

        /// <summary>
        /// 接收远程的Action
        /// </summary>
        /// <param name="kFrameAct"></param>
        public void PushFrameAction( CombatFrameInfo kFrameAct )
        {
            if ( kFrameAct == null || kFrameAct.send_id < 0 )
            {
                return;
            }

            if ( kFrameAct.send_id > mLastReceiveSendId )
            {
                mLastReceiveSendId = kFrameAct.send_id;
            }
            if ( mAllFramInfo.Count <= kFrameAct.send_id )
            {
                for ( int i = mAllFramInfo.Count; i <= kFrameAct.send_id; i++ )
                {
                    mAllFramInfo.Add( new LogicFrameCache( ) );
                }
            }
            LogicFrameCache cache = mAllFramInfo[kFrameAct.send_id];
            // A duplicate, or a resent copy of a frame already stored, only reruns the contiguity
            // scan below.
            if ( cache.mFrameInfo == null )
            {
                cache.mFrameInfo = kFrameAct;
                cache.mReceiveTime = GetTime();
                if ( cache.mExpectTime == 0 )
                {
                    cache.mExpectTime = cache.mReceiveTime;
                }
                if ( !cache.mResend )
                {
                    // Lateness is receive time minus expected time. Example: with mOverTime 150, a
                    // frame 30 ms late gives 30 < 140 and mOverTime becomes 140; one 170 ms late
                    // gives 170 > 160 and it becomes 160.
                    if ( cache.mReceiveTime - cache.mExpectTime < mOverTime - 10 )
                    {
                        mOverTime -= 10;
                    }
                    if ( cache.mReceiveTime - cache.mExpectTime > mOverTime + 10 )
                    {
                        mOverTime += 10;
                        UnityEngine.Debug.Log( cache.mReceiveTime + "  " + cache.mExpectTime + "  " + ( cache.mReceiveTime - cache.mExpectTime ) );
                        UnityEngine.Debug.Log( "+10" );
                    }
                    mReceiveExpectTime = cache.mReceiveTime;
                    mExpectTimeIndex = kFrameAct.send_id;
                }
                else
                {
                    // A requested frame arriving more than five ids past the anchor widens the
                    // timeout by 20 ms.
                    if ( kFrameAct.send_id - mExpectTimeIndex > 5 )
                    {
                        mOverTime += 20;
                    }
                }
                if ( mOverTime < 100 )
                {
                    mOverTime = 100;
                }
                // On hitting the 200 ms cap the anchor moves to this frame's expected time.
                if ( mOverTime > 200 )
                {
                    mOverTime = 200;
                    mReceiveExpectTime = cache.mExpectTime;
                    mExpectTimeIndex = kFrameAct.send_id;
                    UnityEngine.Debug.Log( "重置ExpectTime！" );
                }
            }
            //保证ackid连续
            for ( int i = mLastActiveSendId; i < mAllFramInfo.Count; i++ )
            {
                // The scan starts at the current active id, skips id 0 and stops at the first
                // missing frame. Example: active id 0 with frames 1, 2 and 4 stored gives
                // mLastActiveSendId 2.
                if ( i == 0 )
                {
                    continue;
                }
                if ( mAllFramInfo[i].mFrameInfo == null )
                {
                    break;
                }
                mLastActiveSendId = i;
            }
        }

        /// <summary>
        /// The argument is replaced by GetTime, so only the internal clock counts; nothing happens
        /// until at least two entries exist.
        /// </summary>
        public void Update( int _nowTime )
        {
            if ( mAllFramInfo.Count <= 1 )
            {
                return;
            }
            //生成预留帧
            _nowTime = GetTime();
            LogicFrameCache tempCache = mAllFramInfo[mAllFramInfo.Count-1];
            int expectTime = tempCache.mExpectTime;
            // Appends placeholders 50 ms after the last entry's expected time while that time has
            // passed, at most 20 per call. Example: last expected 1000 and now 1120 adds entries
            // at 1050 and 1100.
            for ( int i = 0; i < 20; i++ )
            {
                expectTime += 50;
                if ( expectTime > _nowTime )
                {
                    break;
                }
                mAllFramInfo.Add( new LogicFrameCache( ) { mExpectTime = expectTime } );
            }
            //预估时间
            tempCache = mAllFramInfo[mLastActiveSendId];
            // Projects from the anchor: mReceiveExpectTime plus 50 ms for each id since
            // mExpectTimeIndex.
            if ( mExpectTimeIndex > 0 )
            {
                expectTime = ( mLastActiveSendId - mExpectTimeIndex ) * 50 + mReceiveExpectTime;
            }
            else
            {
                expectTime = tempCache.mReceiveTime;
            }
            // Steps forward 50 ms per id. A frame received without a resend request re-bases the
            // estimate on its receive time, a missing frame not yet requested takes the estimate,
            // and a requested frame keeps the time set when it was requested.
            for ( int i = mLastActiveSendId + 1; i < mAllFramInfo.Count; i++ )
            {
                expectTime += 50;
                tempCache = mAllFramInfo[i];
                if ( tempCache.mFrameInfo != null && !tempCache.mResend )
                {
                    expectTime = tempCache.mReceiveTime;
                }
                else
                {
                    if ( !tempCache.mResend )
                    {
                        tempCache.mExpectTime = expectTime;
                    }
                }
            }

            //超时重发
            mOverTimeFrames.Clear();
            for ( int i = mLastActiveSendId + 1; i < mAllFramInfo.Count; i++ )
            {
                tempCache = mAllFramInfo[i];
                // Goes no further than nine ids beyond the last received id.
                if ( i - mLastReceiveSendId > mMaxRequireFrame )
                {
                    break;
                }
                if ( tempCache.mExpectTime + mOverTime < _nowTime )
                {
                    mOverTimeFrames.Add( i );
                    UnityEngine.Debug.Log( "包超时,申请重发:" + i );
                    // Moving the expected time ahead by the ping keeps the frame from being
                    // requested again on the next Update unless the timeout passes again.
                    tempCache.mResend = true;
                    tempCache.mExpectTime = _nowTime + ActionMsgControl.GetPingTime( );
                }
                if ( mOverTimeFrames.Count >= mMaxRequireFrame )
                {
                    break;
                }
            }

            if ( mOverTimeFrames.Count > 0 )
            {
                MsgGetOldFrame_CS _msg = new MsgGetOldFrame_CS();
                int count = 0;
                for ( int i = 0; i < mOverTimeFrames.Count; i++ )
                {
                    count++;
                    // Packs at most nine ids per MsgGetOldFrame_CS; a tenth id sends the current
                    // message and starts a new one.
                    if ( count < 10 )
                    {
                        _msg.send_id.Add( mOverTimeFrames[i] );
                    }
                    else
                    {
                        count = 1;
                        Singleton<NetworkSystem>.instance.SendMsg( NetworkDefine.MATCH_SERVER, _msg );
                        _msg = new MsgGetOldFrame_CS( );
                        _msg.send_id.Add( mOverTimeFrames[i] );
                    }
                }
                if ( ( _msg != null ) && ( _msg.send_id.Count > 0 ) )
                {
                    Singleton<NetworkSystem>.instance.SendMsg( NetworkDefine.MATCH_SERVER, _msg );
                }
            }
        }
    }
    /// <summary>
    /// mExpectTime 0 means no estimate yet, and PushFrameAction then uses the receive time instead.
    /// </summary>
    class LogicFrameCache
    {
        public int mExpectTime;
        public bool mResend;
        public CombatFrameInfo mFrameInfo;
        public int mReceiveTime;
    }
}

/*
 * Singleton that owns the match flow's current progress step and matching state. StartProgress is
 * the switch point: it destroys the old step, stores and runs the new one (null means idle), then
 * asks UIManager to update the Login UI, which is how the login screen follows each step.
 * isTimeOut and isSendRankOverTime compare Time.time with startTime, which is set elsewhere,
 * against 20 and 15 seconds. StopMatch clears the matching state and asks the game server to stop
 * searching.
 */
using Assets.Lib.netProgress;
using Assets.Scripts.UI.Login.LoginProgress;
using com.msg;
using lib.callback;
using lib.singleton;
using MatchModule;
using NetworkModule;
using UnityEngine;

namespace Assets.Scripts.UI.Match
{
    public class MatchDataManager : Singleton<MatchDataManager>
    {
        bool mIsMatching=false;

        float m_matchingTime=0;

        public bool isMatching
        {
            get { return mIsMatching; }
            // Only a real change resets the matching time, so assigning the same value again keeps
            // the counter running.
            set
            {
                if (mIsMatching == value)
                    return;
                mIsMatching = value;
                m_matchingTime = 0;
            }
        }

        public float MatchingTime
        {
            get { return m_matchingTime; }
            set { m_matchingTime = value; }
        }

        public bool isTimeOut
        {
            get
            {
                return Time.time - startTime > 20;
            }
        }

        public bool isSendRankOverTime
        {
            get
            {
                return Time.time - startTime > 15;
            }
        }

        public float startTime
        {
            get;
            set;
        }

        AbsNetProgress mCurProgress = null;

        public AbsNetProgress curProgress
        {
            get { return mCurProgress; }
        }

        public void StartProgress(AbsNetProgress _progress)
        {
            
            if(mCurProgress != null)
            {
                mCurProgress.Destroy();
            }
            Debug.Log("MatchDataManager开始状态：" + _progress);
            mCurProgress = _progress;
            if (mCurProgress != null)
            {
                // Excute runs before the UI update, so the view already sees the new step when it
                // is redrawn.
                mCurProgress.Excute();
            }
            Singleton<UIManager>.instance.UpdateUI(UIDefine.Login);
        }

        public void StopMatch()
        {
            m_matchingTime = 0;
            isMatching = false;
            MsgStopSearchCombat_CS msg = new MsgStopSearchCombat_CS();
            Debug.Log("发送停止匹配");
            Singleton<NetworkSystem>.instance.SendRequest(NetworkDefine.GAME_SERVER, msg, null, new Callback<ProtoBuf.IMessage, object, MsgRecvList >(OnStopMatchSuccess));
        }

        void OnStopMatchSuccess(ProtoBuf.IExtensible _msg, object _obj, MsgRecvList _list)
        {
            // The reply resets the flow only while MatchProgressWaiteMatch is current; in any
            // other step it is ignored.
            if(mCurProgress is MatchProgressWaiteMatch)
            {
                
                isMatching = false;
                StartProgress(null);
            }
        }
    }
}

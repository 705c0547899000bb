/*
 * Owns the client connections, keyed by server id, and their message pump. ConnectServer puts a
 * TCP or UDP client into m_dicReady; OnConnect, which may be called off the main thread, queues
 * the id under a lock, and RunLoop later moves it to m_dicClient and runs its connect callback.
 * DisconnectServer only queues a close that RunLoop carries out, and OnDisconnect forgets the
 * client. RunLoop also drains each client's received list into the response tracker and
 * MsgCallback, while SendMsg frames outgoing protobuf messages; ResponseCheck times out re-sent
 * requests and starts the reconnect states.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using System;
using lib.singleton;
using lib.callback;
using com.msg;
using ProtoBuf;
using Assets.Lib.Event;
using Assets.Lib.Fight.Manager;
using Assets.Scripts.UI.Login;
using LogicModule;

namespace NetworkModule
{
    class NetworkSystem : Singleton<NetworkSystem>
    {
        public NetworkSystem()
        {
            // Only the login and game servers get a response tracker, so SendRequest,
            // ResendRequest and Begin/EndResponse do nothing for other ids.
            m_mapResponse[NetworkDefine.LOGIN_SERVER] = new NetworkResponse();
            m_mapResponse[NetworkDefine.GAME_SERVER] = new NetworkResponse();
        }

        public void ConnectServer(int idServer, string strAddr, int iPort, bool bUdpClient=false)
        {
            // A server id already connected or still connecting is refused with a log line; the id
            // alone identifies a connection, whatever the address.
            if (m_dicClient.ContainsKey(idServer))
            {
                UnityEngine.Debug.Log("重复连接服务器:"+idServer+"_"+strAddr+"_"+iPort);
                return;
            }
            if (m_dicReady.ContainsKey(idServer))
            {
                UnityEngine.Debug.Log("正在建立连接,请稍后再试:"+idServer+"_"+strAddr+"_"+iPort);
                return;
            }

            BaseClient newClient = null;
            if (!bUdpClient)
            {
                newClient = new AxTcpClient(idServer, strAddr, iPort);
            }
            else
            {
                newClient = new AxUdpClient(idServer, strAddr, iPort);
            }
            // Registered as ready before Connect, so a connect notification that comes at once
            // still finds the client in RunLoop.
            m_dicReady.Add(idServer, newClient);
            newClient.Connect();
            UnityEngine.Debug.Log("开始链接服务器:"+idServer+"_"+strAddr+"_"+iPort);
        }

        public void DisconnectServer(int idServer)
        {
            // Only queued; the client is closed in the next RunLoop. Repeat requests collapse into
            // one, and RunLoop reads only the key.
            if (!m_dicClose.ContainsKey(idServer))
            {
                m_dicClose.Add(idServer, (int)ECloseType.normal);
            }
        }

        public void OnConnect(int idServer)
        {
            // Locked because RunLoop copies and clears this list under the same lock.
            lock (m_listConnect)
            {
                m_listConnect.Add(idServer);
            }
        }

        public void OnDisconnect(int idServer)
        {
            // Raises the matching disconnect event, then forgets the client in either state so
            // ConnectServer accepts the id again.
            if (idServer == NetworkDefine.LOGIN_SERVER)
            {
                GlobalDispatcher.instance.Dispatch("GameEvent.DisconnectLoginServer");
            }
            if (idServer == NetworkDefine.GAME_SERVER)
            {
                GlobalDispatcher.instance.Dispatch("GameEvent.DisconnectGameServer");
            }
            if (idServer == NetworkDefine.MATCH_SERVER)
            {
                GlobalDispatcher.instance.Dispatch("GameEvent.DisconnectMatchServer");
            }
            if(m_dicReady.ContainsKey(idServer))
                m_dicReady.Remove(idServer);
            if(m_dicClient.ContainsKey(idServer))
                m_dicClient.Remove(idServer);
        }

        public void RemoveReady(int idServer)
        {
            if (m_dicReady.ContainsKey(idServer))
            {
                m_dicReady.Remove(idServer);
            }
        }

        void ReconnectBegin(int idServer)
        {

        }

        public void CloseSystem()
        {
            // Closes every connected and connecting client at once, bypassing the close queue;
            // queued closes and response trackers are left as they are.
            foreach (BaseClient _client in m_dicClient.Values)
            {
                _client.DisConnect(1);
            }
            m_dicClient.Clear();
            foreach (BaseClient _client in m_dicReady.Values)
            {
                _client.DisConnect(1);
            }
            m_dicReady.Clear();
        }

        public void RunLoop()
        {
            List<int> listConnect;
            lock (m_listConnect)
            {
                // Copied and cleared under the lock so the connect callbacks below run without
                // holding it.
                listConnect = new List<int>(m_listConnect);
                m_listConnect.Clear();
            }
            foreach(int idServer in listConnect)
            {
                // An id dropped from m_dicReady meanwhile, by RemoveReady or OnDisconnect, is
                // ignored. Promotion comes before the callback so the callback can already
                // SendMsg.
                if (m_dicReady.ContainsKey(idServer))
                {
                    BaseClient _client = m_dicReady[idServer];
                    UnityEngine.Debug.Log("服务器连接成功:"+idServer);
                    m_dicReady.Remove(idServer);
                    m_dicClient.Add(idServer, _client);
                    if (m_mapConnectFun.ContainsKey(idServer))
                    {
                        // Registered callbacks are never removed, so this runs again on every
                        // later connect of the same id.
                        m_mapConnectFun[idServer].Invoke();
                    }
                }
            }
            foreach (int idServer in m_dicClose.Keys)
            {
                if (m_dicClient.ContainsKey(idServer))
                {
                    m_dicClient[idServer].DisConnect(0);
                }
                else if (m_dicReady.ContainsKey(idServer))
                {
                    m_dicReady[idServer].DisConnect(0);
                }
            }
            m_dicClose.Clear(); 
            IMessage msgRecv;
            foreach(int idServer in m_dicClient.Keys)
            {
                // Messages are dispatched one at a time in arrival order until the list is empty.
                while (m_dicClient[idServer].recv.Count > 0)
                {
                    // The socket thread adds to the list meanwhile (BaseClient.ParseMessage): take the front under its lock.
                    lock (m_dicClient[idServer].recv)
                    {
                        msgRecv = m_dicClient[idServer].recv[0];
                        m_dicClient[idServer].recv.RemoveAt(0);
                    }
                    DispatchOneMsg(msgRecv,idServer);
                }
            }
        }

        public float throwBagRate
        {
            get; set;
        }

        public void SendMsg(int idServer, IMessage msgSend)
        {
            // Messages for a server that is not connected are dropped without notice.
            if (!m_dicClient.ContainsKey(idServer))
            {
                return;
            }
            byte[] proBuf = null;
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                // Frame layout: 4 bytes MsgID, 4 bytes body length, then the protobuf body, both
                // integers in BitConverter's machine byte order; e.g. a 10-byte body makes an
                // 18-byte frame. The stream is rewound so Read copies the body from its start.
                ProtoBuf.Serializer.Serialize<IMessage>(stream, msgSend);
                stream.Position = 0;
                int messageLength = (int)stream.Length;

                int headLength = 4;    // 用于指定数据长度的头长度
                int totalLength = headLength * 2 + messageLength;
                proBuf = new byte[totalLength];

                Array.ConstrainedCopy(BitConverter.GetBytes(msgSend.MsgID), 0, proBuf, 0, headLength);
                Array.ConstrainedCopy(BitConverter.GetBytes(messageLength), 0, proBuf, headLength, headLength);
                stream.Read(proBuf, headLength * 2, messageLength);
                m_dicClient[idServer].SendMsg(proBuf);
            }
        }

        public void SendRequest(int idServer, IMessage msgSend,object objParam,Callback<IMessage,object, MsgRecvList> kCallback)
        {
            System.Type msgtype = msgSend.GetType();
            // The message needs a client_msg property, which is filled with the id WaitResponse
            // hands out so the reply can be matched to this request.
            System.Reflection.PropertyInfo proClient = msgtype.GetProperty("client_msg");
            if (proClient == null)
            {
                UnityEngine.Debug.LogError("使用SendRequest发送了不含有client_msg的消息");
                return;
            }
            if (!m_dicClient.ContainsKey(idServer) || !m_mapResponse.ContainsKey(idServer))
            {
                return;
            }
            int iClientMsgId = m_mapResponse[idServer].WaitResponse(msgSend, objParam, kCallback);
            // A None id from WaitResponse means the request is not sent.
            if (iClientMsgId == (int)ResponeType.None)
            {
                return;
            }
            proClient.SetValue(msgSend, iClientMsgId, null);
            SendMsg(idServer,msgSend);
        }

        public void ResendRequest(int idServer, int iIndex)
        {
            if (!m_dicClient.ContainsKey(idServer) || !m_mapResponse.ContainsKey(idServer))
            {
                return;
            }
            // Resends the stored message with its client_msg unchanged and gives it a fresh
            // deadline in ResponseCheck.
            IMsgRequest kRequest = m_mapResponse[idServer].GetRequest(iIndex);
            if (kRequest == null)
                return;
            SendMsg(idServer, kRequest.msgSend);
            ResponseCheck.instance.SendMsg(iIndex);
        }

        void DispatchOneMsg(IMessage msgRecv, int idServer)
        {
            if (m_mapResponse.ContainsKey(idServer))
            {
                m_mapResponse[idServer].AddResponse(msgRecv);
            }
            m_kCallback.DispatchMsg(msgRecv,idServer);
        }

        public void BeginResponse(int idServer,int iClientMsg)
        {
            if (m_mapResponse.ContainsKey(idServer))
            {
                m_mapResponse[idServer].BeginResponse(iClientMsg);
            }
        }

        public void EndResponse(int idServer, int iClientMsg)
        {
            if (m_mapResponse.ContainsKey(idServer))
            {
                m_mapResponse[idServer].EndResponse(iClientMsg);
            }
        }

        public void RegisterConnectFun(int idServe,Callback kCallback)
        {
            // One callback per id; a later registration replaces the earlier one.
            m_mapConnectFun[idServe] = kCallback;
        }

        public bool CheckConnect(int idServer)
        {
            if (!m_dicClient.ContainsKey(idServer))
                return false;
            return m_dicClient[idServer].IsConnect();
        }

        /// <summary>
        /// True while a client exists in either state, i.e. when DisconnectServer has something to
        /// close.
        /// </summary>
        public bool NeedDisconnect(int idServer)
        {
            if(m_dicClient.ContainsKey(idServer))
            {
                return true;
            }
            if(m_dicReady.ContainsKey(idServer))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// m_dicClient holds connected clients and m_dicReady those still connecting; an id is in
        /// at most one of them.
        /// </summary>
        Dictionary<int, BaseClient> m_dicClient = new Dictionary<int, BaseClient>();
        Dictionary<int, BaseClient> m_dicReady = new Dictionary<int, BaseClient>();
        /// <summary>
        /// Server ids whose close RunLoop still has to carry out.
        /// </summary>
        Dictionary<int, int> m_dicClose = new Dictionary<int, int>();
        List<int> m_listConnect = new List<int>();
        MsgCallback m_kCallback = new MsgCallback();
        Dictionary<int, Callback> m_mapConnectFun = new Dictionary<int, Callback>();
        Dictionary<int, NetworkResponse> m_mapResponse = new Dictionary<int, NetworkResponse>(); 
    }
    //验证消息返回.
    class ResponseCheck : Singleton<ResponseCheck>
    {
        /// <summary>
        /// Request index to deadline, in mCurTime seconds; mCurTime is the sum of Time.deltaTime
        /// over Update calls.
        /// </summary>
        Dictionary<int, float> mMsgCheckTime = new Dictionary<int, float>();
        /// <summary>
        /// Time of the next deadline scan.
        /// </summary>
        float mNextTime;
        float mCurTime;
        /// <summary>
        /// Cleared on a timeout so scanning stops until ResendAllMsg turns it back on.
        /// </summary>
        bool mNeedCheck = true;
        bool mNeedReconnect = false;
        //当前状态.
        Assets.Lib.netProgress.AbsNetProgress mCurState;
        public void SendMsg(int _msgId)
        {
            if (!LoginDataManager.instance.isLogin) return;
            UnityEngine.Debug.LogWarning("添加验证消息："+_msgId);
            // Deadline two seconds ahead; Dictionary.Add throws if the index is already tracked.
            // The scan time moves forward if this deadline is sooner.
            mMsgCheckTime.Add(_msgId, mCurTime+2);
            if(mCurTime+2<mNextTime)
                mNextTime = mCurTime + 2;
        }
        public void ReceiveMsg(int _msgId)
        {
            UnityEngine.Debug.LogWarning("受到验证消息返回：" + _msgId);
            if (mMsgCheckTime.ContainsKey(_msgId))
            {
                mMsgCheckTime.Remove(_msgId);
            }
        }
        //开始状态机
        public void StartState(Assets.Lib.netProgress.AbsNetProgress _state)
        {
            if(mCurState!=null)
            {
                UnityEngine.Debug.Log("PreCheckState:" + mCurState);
                mCurState.Destroy();
            }
            // Set before Excute, so a state that calls StartState from its own Excute is destroyed
            // and replaced by that nested call; null stops the machine.
            mCurState = _state;
            if(mCurState!=null)
            {
                UnityEngine.Debug.Log("CurCheckState:" + mCurState);
                mCurState.Excute();
            }
        }

        //重新连接成功
        public void ResendAllMsg()
        {
            UnityEngine.Debug.LogError("重新连接成功");
            mNeedCheck = true;
            mNeedReconnect = false;
            // Postpones the scan; each resend below brings it forward again through SendMsg.
            mNextTime = mCurTime + 1000;
            //丢失消息
            DelayerManager.instance.AddDelayer(0.1f, ResendMsg);
        }
        //重新发送所有未返回的消息
        void ResendMsg()
        {
            List<int> msgList = new List<int>();
            foreach(var _msg in mMsgCheckTime)
            {
                msgList.Add(_msg.Key);
            }
            // Cleared before resending because ResendRequest adds each index back through SendMsg,
            // which would otherwise modify the table during enumeration and meet a duplicate key.
            mMsgCheckTime.Clear();
            foreach (int _msgTypeId in msgList)
            {
                UnityEngine.Debug.LogWarning("重新发送验证消息："+_msgTypeId);
                NetworkSystem.instance.ResendRequest(NetworkDefine.GAME_SERVER, _msgTypeId);
            }
        }

        public void Update()
        {
            mCurTime += UnityEngine.Time.deltaTime;
            // E.g. at mCurTime 10 with deadlines 9.5 and 11: the next scan time becomes 9.5, and
            // 9.5 has passed, so checking stops and the disconnect state starts. Timed-out entries
            // stay in the table for ResendMsg. With no entries the next scan is 1000 seconds away.
            if (mNeedCheck && LoginDataManager.instance.isLogin && mNextTime < mCurTime)
            {
                bool isTimeOut = false;
                float _newTime = mCurTime + 1000;
                foreach (var _msg in mMsgCheckTime)
                {
                    if (_newTime > _msg.Value)
                    {
                        _newTime = _msg.Value;
                    }
                    if (_msg.Value < mCurTime)//超时了
                    {
                        mNeedCheck = false;
                        isTimeOut = true;
                        UnityEngine.Debug.LogError("消息超时：" + _msg.Key);
                    }
                }
                mNextTime = _newTime;
                if (isTimeOut)//需要重新连接
                {
                    UnityEngine.Debug.LogError("消息返回时间超时，重新连接");
                    StartState(new CheckStateDisconnect());
                }
            }
        }
    }
}

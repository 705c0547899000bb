/*
 * Tracks requests that await a reply and gathers the messages each reply brings. WaitResponse puts
 * a request in one of ten numbered slots and returns its index. BeginResponse marks that index as
 * being answered, AddResponse collects incoming messages into one shared MsgRecvList, and
 * EndResponse gives the callback the sent message, its value and the collected messages, then
 * frees the slot. Replies are taken in slot order, and index 0 means no reply is in progress.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;
using lib.singleton;
using lib.callback;

namespace NetworkModule
{
    /// <summary>
    /// Gathers the messages of one reply, grouped by MsgID, keeping arrival order within each type.
    /// </summary>
    class MsgRecvList
    {
        private List<IMessage> m_listRecv;
        private Dictionary<uint, List<IMessage>> m_mapRecv;

        public MsgRecvList()
        {
            m_listRecv = new List<IMessage>();
            m_mapRecv = new Dictionary<uint, List<IMessage>>();
        }
        public void Clear()
        {
            m_listRecv.Clear();
            m_mapRecv.Clear();
        }

        public List<IMessage> GetMsgType(uint idMsg)
        {
            // Returns null when no message of that type arrived, otherwise the stored list itself.
            if (!m_mapRecv.ContainsKey(idMsg))
            {
                return null;
            }
            return m_mapRecv[idMsg];
        }

        public IMessage GetOneMsg(uint idMsg, int iIndex)
        {
            // Returns null for an unknown type or an index outside the list, so callers must check
            // for null.
            if (!m_mapRecv.ContainsKey(idMsg))
            {
                return null;
            }
            List<IMessage> listMsg = m_mapRecv[idMsg];
            if (iIndex < 0 || iIndex >= listMsg.Count)
            {
                return null;
            }
            return listMsg[iIndex];
        }

        public void AddRecv(IMessage msgRecv)
        {
            uint idMsg = msgRecv.MsgID;
            if (!m_mapRecv.ContainsKey(idMsg))
            {
                m_mapRecv[idMsg] = new List<IMessage>();
            }
            m_mapRecv[idMsg].Add(msgRecv);
        }
    }

    class NetworkResponse
    {
        //包索引与请求的映射
        private Dictionary<int, IMsgRequest> m_mapSend;

        //获得的数据集
        private MsgRecvList m_kRecvList;

        //包索引
        private int m_iPoint;

        //下一个处理的包索引
        private int m_iNextWait;

        //处理中的包索引
        private int m_iRecving;

        public NetworkResponse()
        {
            m_iPoint = 0;
            m_iRecving = 0;
            m_iNextWait = 0;
            m_kRecvList = new MsgRecvList();
            m_mapSend = new Dictionary<int, IMsgRequest>();
        }

        /// <summary>
        /// 发送了消息要求返回
        /// </summary>
		public int WaitResponse(IMessage msgSend, object objParam, Callback<IMessage, object, MsgRecvList> kCallback)
        {
            // The next index cycles through 1 to 10: m_iPoint 0 gives 1, 9 gives 10 and 10 gives
            // 1. If that slot is still waiting, the call returns -1 and m_iPoint does not move.
            int iIndex = m_iPoint % NetworkDefine.MAX_RESPONSE_WAIT + 1;
            if (m_mapSend.ContainsKey(iIndex))
            {
                return -1;
            }
            IMsgRequest request = new IMsgRequest();
            request.msgSend = msgSend;
            request.objParam = objParam;
            request.kCallback = kCallback;
            m_iPoint = iIndex;
            m_mapSend[m_iPoint] = request;
            // ResponseCheck is told the index here and told again in EndResponse when the reply is
            // complete.
            ResponseCheck.instance.SendMsg(m_iPoint);
            return m_iPoint;
        }

        /// <summary>
        /// 开始发送回复
        /// </summary>
        public bool BeginResponse(int iIndex)
        {
            if (!m_mapSend.ContainsKey(iIndex))//没找到关于这个消息的信息
            {
                return false;
            }
            // m_iNextWait starts at 0, so the first begin is accepted for any index. Otherwise,
            // skipped slots are dropped: with m_iNextWait 2 and iIndex 4, slots 2 and 3 are
            // removed and their callbacks never run.
            if (m_iNextWait != 0 && m_iNextWait != iIndex)//没有轮到这个发送并且有其他的发送正在处理
            {
                while (m_iNextWait != iIndex)
                {
                    if (m_mapSend.ContainsKey(m_iNextWait))
                    {
                        m_mapSend.Remove(m_iNextWait);
                    }
                    m_iNextWait = m_iNextWait % NetworkDefine.MAX_RESPONSE_WAIT + 1;
                }
            }
            // From here on AddResponse stores incoming messages for this index.
            m_iRecving = iIndex;

            return true;
        }

        /// <summary>
        /// 完成回复
        /// </summary>
        public void EndResponse(int iIndex)
        {
            // An end for any index other than the one being received is ignored.
            if (m_iRecving != iIndex)
            {
                return;
            }
            //写入包到达核实
            ResponseCheck.instance.ReceiveMsg(iIndex);

            IMsgRequest request = m_mapSend[iIndex];

            if (request.kCallback != null)
            {
                // The callback gets the shared MsgRecvList, which is cleared right after it
                // returns, so it must read what it needs during the call.
                request.kCallback(request.msgSend, request.objParam, m_kRecvList);
            }

            m_mapSend.Remove(iIndex);

            m_kRecvList.Clear();

            // Moves to the next slot in order: 0 or 10 becomes 1, and 3 becomes 4.
            m_iNextWait = m_iNextWait % NetworkDefine.MAX_RESPONSE_WAIT + 1;
            m_iRecving = 0;
        }

        public void AddResponse(IMessage msgRecv)
        {
            // Messages that arrive outside a begin/end pair are not kept.
            if (m_iRecving == 0)
            {
                return;
            }
            m_kRecvList.AddRecv(msgRecv);
        }
        public IMsgRequest GetRequest(int iIndex)
        {
            if (!m_mapSend.ContainsKey(iIndex))
            {
                return null;
            }
            return m_mapSend[iIndex];
        }
    }
}

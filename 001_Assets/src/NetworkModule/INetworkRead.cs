/*
 * Read state for one incoming packet: an 8-byte header buffer (MSG_HEAD_LENGTH), a body buffer,
 * its length, the read stage and the offset.
 */
using UnityEngine;
using System;

namespace NetworkModule
{
    class INetworkRead
    {
        public byte[] m_byteHead;

        public byte[] m_byteMsg;
        public Int32 m_iMsgLength;

        //0开始接受新的包，1接受到了包长，2接受到了全包
        public EReadState m_iState;

        //接受到的数据偏移量
        public Int32 m_iOffSet;

        public INetworkRead()
        {
            m_byteHead = new byte[NetworkDefine.MSG_HEAD_LENGTH];
        }
    }
}

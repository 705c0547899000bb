using System.Collections.Generic;
using System.IO;
using lib.singleton;
using lib.utils;
using ProtoBuf;
using UnityEngine;

namespace NetworkModule
{
	public class BaseClient
	{
		protected const int PING_RARE = 8;

		protected int m_tmLastPing;

		protected int m_idServer;

		protected string m_strAddr;

		protected int m_iPort;

		protected List<IMessage> m_listRecv;

		/// <summary>
		/// Returns the live list that the receive callback fills from another thread, so readers
		/// must lock on it as ParseMessage does.
		/// </summary>
		public List<IMessage> recv
		{
			get
			{
				return m_listRecv;
			}
		}

		public virtual bool IsConnect()
		{
			return false;
		}

		public virtual void Connect()
		{
		}

		public virtual void DisConnect(int iCloseSystem)
		{
		}

		/// <summary>
		/// Records the send time in Unix seconds; subclasses call this before framing.
		/// </summary>
		public virtual void SendMsg(byte[] byteSend)
		{
			m_tmLastPing = DateTimeUtils.unix_s;
		}

		/// <summary>
		/// Messages whose id has no registered type are discarded. Known ones are deserialized
		/// through ProtoUtils and queued under a lock.
		/// </summary>
		protected void ParseMessage(uint idMsg, byte[] byteMsg)
		{
			if (MessageType.GetMsgType(idMsg) == null)
			{
				return;
			}
			object obj = null;
			using (MemoryStream memoryStream = new MemoryStream(byteMsg))
			{
				obj = ProtoUtils.Deserialize(MessageType.GetMsgType(idMsg), memoryStream);
			}
			lock (m_listRecv)
			{
				m_listRecv.Add(obj as IMessage);
			}
		}
	}
}

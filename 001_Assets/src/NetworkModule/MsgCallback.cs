/*
 * Routes decoded server messages to handlers through one static table keyed by message id. The
 * constructor creates the callback classes, whose own constructors or Init calls register
 * handlers, and DispatchMsg looks up each received message by its MsgID.
 */
using Assets.Scripts.NetworkModule.NetworkCallback;
using lib.callback;
using System.Collections.Generic;
using ProtoBuf;

namespace NetworkModule
{
	public class MsgCallback
	{
		private static Dictionary<uint, Callback<object, int>> m_mapCallback = new Dictionary<uint, Callback<object, int>>();
		
		public MsgCallback()
		{
			new GameCallback();
			new LoginCallback();
			new ChatCallback();
			new NetMsgCallback();
			new NetworkRoom();
			NetworkPlayerInfo.Init();
			NetworkShop.Init();
		}

		/// <summary>
		/// Builds a throwaway T only to read its MsgID. A second registration for the same id is
		/// logged and ignored, so the first handler stays.
		/// </summary>
		public static void RegisterMsg<T>(Callback<object, int> kFun) where T : IMessage, new()
		{
			T msg = new T();
			if (m_mapCallback.ContainsKey(msg.MsgID))
			{
				UnityEngine.Debug.Log("Can't register same message twice!! msg id:" + msg.MsgID);
			}
			else
			{
				m_mapCallback[msg.MsgID] = kFun;
			}
		}

		public void DispatchMsg(IMessage msgRecv, int idServer)
		{
			// Null messages and ids without a handler are skipped silently.
			if (msgRecv != null && m_mapCallback.ContainsKey(msgRecv.MsgID))
			{
				m_mapCallback[msgRecv.MsgID](msgRecv, idServer);
			}
		}
	}
}

/*
 * Runs a game connection over UDP with a 4-byte type header on every datagram. Connect sends a
 * type-2 handshake, and the connection counts as up only after the server answers with a type-2
 * packet carrying its host id. Incoming type-0 packets carry a message id, a length and a protobuf
 * payload that BaseClient.ParseMessage queues into the shared receive list. Errors while sending
 * or arming a receive hand the server id to NetworkSystem and ReconnectManager through CloseSelf.
 */
using System;
using System.Net;
using System.Net.Sockets;
using lib.singleton;
using UnityEngine;

namespace NetworkModule
{
	internal class AxUdpClient : BaseClient
	{
		private UdpClient m_kUdpClient;

		private bool m_bConnect;

		private uint m_idServerHost;

		private IPEndPoint m_IPESock;

		/// <summary>
		/// Only server ids present in NetworkDefine.m_dicPort get an endpoint, receive list and
		/// socket; for any other id the constructor stops here with those fields unset.
		/// </summary>
		public AxUdpClient(int idServer, string strAddr, int iPort)
		{
			if (!NetworkDefine.m_dicPort.ContainsKey(idServer))
			{
				return;
			}
			m_idServer = idServer;
			m_strAddr = strAddr;
			m_iPort = iPort;
			m_IPESock = new IPEndPoint(IPAddress.Parse(m_strAddr), m_iPort);
			m_listRecv = new System.Collections.Generic.List<ProtoBuf.IMessage>();
			m_kUdpClient = new UdpClient();
			m_bConnect = false;
			m_idServerHost = 0u;
		}

		public override void Connect()
		{
			if (!m_bConnect)
			{
				m_kUdpClient.Connect(m_strAddr, m_iPort);
				StartRead();
				int num = 4;
				byte[] array = new byte[num];
				// The handshake is the lone integer 2, written in the machine's byte order.
				Array.ConstrainedCopy(BitConverter.GetBytes(2), 0, array, 0, 4);
				try
				{
					Debug.Log("Connect server begin. " + m_strAddr + ":" + m_iPort);
					m_kUdpClient.Send(array, num);
				}
				catch (Exception ex)
				{
					Debug.LogError("Connect server error!! " + ex.ToString());
					CloseSelf();
				}
			}
		}

		public override void DisConnect(int iCloseSystem)
		{
			m_kUdpClient.Close();
			m_listRecv.Clear();
			// Passing 1 skips NetworkSystem.OnDisconnect.
			if (iCloseSystem != 1)
			{
				Singleton<NetworkSystem>.instance.OnDisconnect(m_idServer);
			}
		}

		public override void SendMsg(byte[] byteSend)
		{
			// Before the handshake reply sets m_bConnect, outgoing messages are dropped without
			// error.
			if (m_bConnect)
			{
				base.SendMsg(byteSend);
				// Frame layout: type 0 in 4 bytes, then the payload unchanged; a 10-byte payload
				// becomes a 14-byte datagram.
				int num = 4 + byteSend.Length;
				byte[] array = new byte[num];
				int num2 = 0;
				Array.ConstrainedCopy(BitConverter.GetBytes(0), 0, array, num2, 4);
				num2 += 4;
				Array.ConstrainedCopy(byteSend, 0, array, num2, byteSend.Length);
				try
				{
					m_kUdpClient.Send(array, num);
				}
				catch (Exception ex)
				{
					Debug.LogError("Send msg error!! " + ex.ToString());
					CloseSelf();
				}
			}
		}

		public override bool IsConnect()
		{
			return m_bConnect;
		}

		private void CloseSelf()
		{
			Singleton<NetworkSystem>.instance.RemoveReady(m_idServer);
			Singleton<Assets.Scripts.UI.ReconnectNet.ReconnectManager>.instance.StartReconnect(m_idServer);
		}

		private uint IPAddressToUint(IPAddress kAddr)
		{
			byte[] addressBytes = kAddr.GetAddressBytes();
			uint num = (uint)addressBytes[0];
			num = (uint)(num + (((uint)addressBytes[1] << 8) & 0xFF00));
			num = (uint)(num + (((uint)addressBytes[2] << 16) & 0xFF0000));
			return (uint)(num + (((uint)addressBytes[3] << 24) & 0xFF000000));
		}

		private void StartRead()
		{
			try
			{
				m_kUdpClient.BeginReceive(ReadCallback, null);
			}
			catch (Exception ex)
			{
				Debug.LogError("Read msg error!! " + ex.ToString());
				CloseSelf();
			}
		}

		/// <summary>
		/// Runs as the BeginReceive callback on a thread-pool thread. It re-arms itself after every
		/// handled datagram, so the loop continues until the socket closes.
		/// </summary>
		private void ReadCallback(IAsyncResult ar)
		{
			IPEndPoint remoteEP = null;
			byte[] recData;
			try
			{
				recData = m_kUdpClient.EndReceive(ar, ref remoteEP);
			}
			catch (Exception)
			{
				// DisConnect closed the socket under the pending receive: reading ends here
				return;
			}
			// Only the sender's address is compared, not its port; datagrams of 4 bytes or fewer
			// are ignored.
			uint num = IPAddressToUint(m_IPESock.Address);
			uint num2 = IPAddressToUint(remoteEP.Address);
			if (recData.Length > 4 && num == num2)
			{
				byte[] array = new byte[4];
				int num3 = 0;
				int num4 = 0;
				Array.ConstrainedCopy(recData, num3, array, 0, 4);
				num4 = BitConverter.ToInt32(array, 0);
				num3 += 4;
				switch (num4)
				{
				// Type 1 clears the connected flag only when its 4-byte body matches the host id
				// received in the handshake.
				case 1:
				{
					if (recData.Length != 8)
					{
						break;
					}
					Array.ConstrainedCopy(recData, num3, array, 0, 4);
					uint num5 = BitConverter.ToUInt32(array, 0);
					if (m_idServerHost != num5)
					{
						break;
					}
					m_bConnect = false;
					break;
				}
				case 2:
					// Only the first handshake reply is accepted, because later ones find
					// m_idServerHost already set.
					if (recData.Length == 8 && m_idServerHost == 0)
					{
						Array.ConstrainedCopy(recData, num3, array, 0, 4);
						m_idServerHost = BitConverter.ToUInt32(array, 0);
						m_bConnect = true;
						Singleton<NetworkSystem>.instance.OnConnect(m_idServer);
					}
					break;
				case 0:
				{
					// 12 bytes are type, message id and payload length; a declared length longer
					// than the remaining bytes drops the packet.
					int num6 = 12;
					if (recData.Length < num6)
					{
						break;
					}
					byte[] array2 = null;
					Array.ConstrainedCopy(recData, num3, array, 0, 4);
					uint idMsg = BitConverter.ToUInt32(array, 0);
					num3 += 4;
					Array.ConstrainedCopy(recData, num3, array, 0, 4);
					uint num7 = BitConverter.ToUInt32(array, 0);
					num3 += 4;
					if (num7 > (uint)(recData.Length - num6))
					{
						break;
					}
					num6 += (int)num7;
					array2 = new byte[num7];
					Array.ConstrainedCopy(recData, num3, array2, 0, (int)num7);
					ParseMessage(idMsg, array2);
					break;
				}
				}
			}
			try
			{
				m_kUdpClient.BeginReceive(ReadCallback, null);
			}
			catch (Exception ex)
			{
				lib.utils.DebugUtils.LogError("Read msg error!! " + ex.ToString());
				CloseSelf();
			}
		}
	}
}

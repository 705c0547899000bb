/*
 * Connects to one server over TCP and splits the incoming byte stream into frames. Each frame has
 * an 8-byte head, a 4-byte message id then a 4-byte body length, both read with BitConverter in
 * machine byte order, followed by the body. Connect starts an asynchronous connect; its callback
 * starts the read loop and reports to NetworkSystem. Failures go through CloseSelf, which calls
 * NetworkSystem.RemoveReady and asks ReconnectManager to reconnect. A single INetworkRead object
 * carries the read state through every ReadCallback and is reset between frames, so one read is
 * pending at a time.
 */
using System;
using System.Net.Sockets;
using lib.singleton;
using UnityEngine;

namespace NetworkModule
{
	public class AxTcpClient : BaseClient
	{
		private TcpClient m_tcpClient;

		public AxTcpClient(int idServer, string strAddr, int iPort)
		{
			m_idServer = idServer;
			m_strAddr = strAddr;
			m_iPort = iPort;
			// The TcpClient is created only here; DisConnect closes it and this class never makes
			// a new one.
			m_tcpClient = new TcpClient();
			m_listRecv = new System.Collections.Generic.List<ProtoBuf.IMessage>();
		}

		public override void Connect()
		{
			if (m_tcpClient == null)
			{
				return;
			}
			// An already connected client is left as is, so a repeated call does not start a
			// second connect.
			if (m_tcpClient.Connected)
			{
				return;
			}
			try
			{
				Debug.Log("Begin connect to " + m_strAddr + ":" + m_iPort);
				m_tcpClient.BeginConnect(m_strAddr, m_iPort, ConnectCB, m_tcpClient);
			}
			catch (Exception ex)
			{
				Debug.LogError(ex.Message + " Connect to" + Environment.NewLine);
			}
		}

		public override void DisConnect(int iCloseSystem)
		{
			if (m_tcpClient != null && m_tcpClient.Connected)
			{
				m_tcpClient.GetStream().Close();
				m_tcpClient.Close();
			}
			m_listRecv.Clear();
			// A value of 1 closes without notifying NetworkSystem; any other value reports the
			// disconnect.
			if (iCloseSystem != 1)
			{
				Singleton<NetworkSystem>.instance.OnDisconnect(m_idServer);
			}
		}

		public override void SendMsg(byte[] byteSend)
		{
			if (m_tcpClient != null && m_tcpClient.GetStream().CanWrite && byteSend != null)
			{
				// The base class sees the bytes before the write, even when the write then fails.
				base.SendMsg(byteSend);
				try
				{
					// The write is synchronous, and a failure is only logged; the connection is
					// not closed here.
					m_tcpClient.GetStream().Write(byteSend, 0, byteSend.Length);
				}
				catch (Exception)
				{
					Debug.LogError("Send msg error!! server id:" + m_idServer);
				}
			}
		}

		public override bool IsConnect()
		{
			return m_tcpClient != null && m_tcpClient.Connected && m_tcpClient.GetStream().CanWrite && m_tcpClient.GetStream().CanRead;
		}

		private void ConnectCB(IAsyncResult kResult)
		{
			TcpClient tcpClient = (TcpClient)kResult.AsyncState;
			try
			{
				if (tcpClient.Connected)
				{
					Debug.Log("Connect success!! " + m_strAddr + ":" + m_iPort);
					// EndConnect completes the operation in both branches; on failure it throws
					// the connect error, which the catch below handles with CloseSelf.
					tcpClient.EndConnect(kResult);
					// Success is reported only once the first head read has been issued; if it
					// cannot be, the client closes itself instead.
					if (StartRead())
					{
						Singleton<NetworkSystem>.instance.OnConnect(m_idServer);
					}
					else
					{
						CloseSelf();
					}
				}
				else
				{
					Debug.LogError("Connect fail!!");
					tcpClient.EndConnect(kResult);
					CloseSelf();
				}
			}
			catch (SocketException ex)
			{
				Debug.LogError("Something wrongs happened when connect!!" + ex.Message);
				CloseSelf();
			}
		}

		private void CloseSelf()
		{
			Singleton<NetworkSystem>.instance.RemoveReady(m_idServer);
			Singleton<Assets.Scripts.UI.ReconnectNet.ReconnectManager>.instance.StartReconnect(m_idServer);
		}

		private bool StartRead()
		{
			if (m_tcpClient.GetStream().CanRead)
			{
				try
				{
					INetworkRead iNetworkRead = new INetworkRead();
					iNetworkRead.m_iState = EReadState.READ_STATE_HEAD;
					iNetworkRead.m_iOffSet = 0;
					m_tcpClient.GetStream().BeginRead(iNetworkRead.m_byteHead, iNetworkRead.m_iOffSet, 8, ReadCallback, iNetworkRead);
					return true;
				}
				catch (Exception ex)
				{
					Debug.LogError("Read msg head error!! " + ex.ToString());
				}
			}
			return false;
		}

		private void ReadCallback(IAsyncResult ar)
		{
			INetworkRead iNetworkRead = (INetworkRead)ar.AsyncState;
			if (m_tcpClient == null || !m_tcpClient.Connected)
			{
				return;
			}
			int iRead;
			try
			{
				iRead = m_tcpClient.GetStream().EndRead(ar);
				iNetworkRead.m_iOffSet += iRead;
			}
			catch (Exception)
			{
				// DisConnect closed the stream under the pending read (after the check above): reading ends here
				return;
			}
			// A read of 0 bytes means the peer closed the stream; this closes the client unless
			// the state is the message state with a zero length.
			if (iRead <= 0 && (iNetworkRead.m_iState != EReadState.READ_STATE_MSG || iNetworkRead.m_iMsgLength != 0))
			{
				Debug.LogError("Read msg length error!! " + m_strAddr + ":" + m_iPort);
				CloseSelf();
			}
			else
			{
				switch (iNetworkRead.m_iState)
				{
				case EReadState.READ_STATE_HEAD:
				{
					if (iNetworkRead.m_iOffSet != 8)
					{
						// A head split over several segments is read on until its 8 bytes are in.
						m_tcpClient.GetStream().BeginRead(iNetworkRead.m_byteHead, iNetworkRead.m_iOffSet, 8 - iNetworkRead.m_iOffSet, ReadCallback, iNetworkRead);
						break;
					}
					byte[] array = new byte[4];
					// Bytes 4 to 7 of the head hold the body length; bytes 0 to 3 hold the id used
					// when parsing.
					Array.ConstrainedCopy(iNetworkRead.m_byteHead, 4, array, 0, 4);
					if (m_tcpClient.GetStream().CanRead)
					{
						iNetworkRead.m_iMsgLength = BitConverter.ToInt32(array, 0);
						if (iNetworkRead.m_iMsgLength < 0)
						{
							Debug.LogError("Read head error!! server:" + m_idServer + " msg size:" + iNetworkRead.m_iMsgLength);
							CloseSelf();
							break;
						}
						iNetworkRead.m_byteMsg = new byte[iNetworkRead.m_iMsgLength];
						iNetworkRead.m_iState = EReadState.READ_STATE_MSG;
						iNetworkRead.m_iOffSet = 0;
						// A zero-length message is parsed at once with an empty array, and no body
						// read is issued.
						if (iNetworkRead.m_iMsgLength == 0)
						{
							uint idMsg = BitConverter.ToUInt32(iNetworkRead.m_byteHead, 0);
							ParseMessage(idMsg, iNetworkRead.m_byteMsg);
							ReadAgain(iNetworkRead);
						}
						else
						{
							try
							{
								m_tcpClient.GetStream().BeginRead(iNetworkRead.m_byteMsg, iNetworkRead.m_iOffSet, iNetworkRead.m_iMsgLength, ReadCallback, iNetworkRead);
							}
							catch (Exception ex)
							{
								Debug.LogError("Read msg error!! " + ex.ToString());
								CloseSelf();
							}
						}
					}
					break;
				}
				case EReadState.READ_STATE_MSG:
					// The offset counts body bytes received; for a length of 100 and a first read
					// of 60, the else branch reads the remaining 40 into offset 60.
					if (iNetworkRead.m_iOffSet >= iNetworkRead.m_iMsgLength)
					{
						// Receiving more bytes than the stated length is treated as an error.
						if (iNetworkRead.m_iOffSet > iNetworkRead.m_iMsgLength)
						{
							Debug.LogError("Read msg error!! server:" + m_idServer + " read size:" + iNetworkRead.m_iOffSet + " msg size:" + iNetworkRead.m_iMsgLength);
							CloseSelf();
						}
						else
						{
							uint idMsg = BitConverter.ToUInt32(iNetworkRead.m_byteHead, 0);
							ParseMessage(idMsg, iNetworkRead.m_byteMsg);
							// ReadAgain resets this state object and starts the next head read.
							ReadAgain(iNetworkRead);
						}
					}
					else
					{
						m_tcpClient.GetStream().BeginRead(iNetworkRead.m_byteMsg, iNetworkRead.m_iOffSet, iNetworkRead.m_iMsgLength - iNetworkRead.m_iOffSet, ReadCallback, iNetworkRead);
					}
					break;
				}
			}
		}

		private void ReadAgain(INetworkRead kRead)
		{
			// If the stream cannot read, no new read is issued and the loop stops without
			// CloseSelf.
			if (m_tcpClient.GetStream().CanRead)
			{
				try
				{
					// The fields are reset so the next callback starts in the head state with
					// offset 0.
					kRead.m_byteMsg = null;
					kRead.m_iMsgLength = 0;
					kRead.m_iState = EReadState.READ_STATE_HEAD;
					kRead.m_iOffSet = 0;
					m_tcpClient.GetStream().BeginRead(kRead.m_byteHead, kRead.m_iOffSet, 8, ReadCallback, kRead);
				}
				catch (Exception ex)
				{
					Debug.LogError("Read msg head error!! " + ex.ToString());
					CloseSelf();
				}
			}
		}
	}
}

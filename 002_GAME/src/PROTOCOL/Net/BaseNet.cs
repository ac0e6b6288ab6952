using System;
using System.Net.Sockets;
using PROTOCOL.BASE;

namespace PROTOCOL
{
	/// <summary>
	/// One TCP connection to a server. NetUpdate, registered with NrUpdateProcessor while connected,
	/// reads what has arrived and hands every complete packet to ReceiveBuffer; a partly received
	/// packet stays in the buffer for the next update.
	/// </summary>
	public abstract class BaseNet
	{
		protected const int HEADER_SIZE = SendPacket.HEADER_SIZE;

		private Socket m_kSocket = null;
		private string m_strIP = string.Empty;
		private int m_nPort = 0;
		private byte[] m_btRecvBuffer = new byte[64 * 1024];
		private int m_nRecvSize = 0;

		protected bool Connect(string ip, int port)
		{
			Quit();
			Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			socket.NoDelay = true;
			try
			{
				socket.Connect(ip, port);
			}
			catch (SocketException e)
			{
				UnityEngine.Debug.LogWarning("Connect " + ip + ":" + port + " failed: " + e.Message);
				socket.Close();
				return false;
			}
			m_kSocket = socket;
			m_strIP = ip;
			m_nPort = port;
			m_nRecvSize = 0;
			SetSendSocket(socket);
			AddUpdateFunc();
			return true;
		}

		public void Quit()
		{
			if (m_kSocket == null)
			{
				return;
			}
			DellUpdateFunc();
			Socket socket = m_kSocket;
			m_kSocket = null;
			m_nRecvSize = 0;
			try
			{
				socket.Shutdown(SocketShutdown.Both);
			}
			catch (SocketException)
			{
			}
			socket.Close();
		}

		public bool IsSocketConnected()
		{
			return m_kSocket != null && m_kSocket.Connected;
		}

		public bool IsConnectedTo(string ip, int port)
		{
			return IsSocketConnected() && m_strIP == ip && m_nPort == port;
		}

		public void NetUpdate()
		{
			Socket socket = m_kSocket;
			if (socket == null)
			{
				return;
			}
			bool bClosed = false;
			try
			{
				while (socket.Poll(0, SelectMode.SelectRead))
				{
					if (m_nRecvSize == m_btRecvBuffer.Length)
					{
						Array.Resize(ref m_btRecvBuffer, m_btRecvBuffer.Length * 2);
					}
					int read = socket.Receive(m_btRecvBuffer, m_nRecvSize, m_btRecvBuffer.Length - m_nRecvSize, SocketFlags.None);
					if (read == 0)
					{
						bClosed = true;
						break;
					}
					m_nRecvSize += read;
				}
			}
			catch (SocketException e)
			{
				UnityEngine.Debug.LogWarning("Connection lost: " + e.Message);
				bClosed = true;
			}

			// What arrived before the server closed is still handled.
			if (m_nRecvSize >= HEADER_SIZE)
			{
				byte[] buffer = m_btRecvBuffer;
				int total = m_nRecvSize;
				int used = ReceiveBuffer(buffer, 0, total);
				// A handler may have closed or reopened the connection meanwhile.
				if (socket != m_kSocket)
				{
					return;
				}
				Buffer.BlockCopy(buffer, used, buffer, 0, total - used);
				m_nRecvSize = total - used;
			}
			if (bClosed)
			{
				UnityEngine.Debug.LogWarning("Connection closed by the server");
				Quit();
			}
		}

		protected virtual void AddUpdateFunc()
		{
			NrTSingleton<NrUpdateProcessor>.Instance.AddUpdate(NetUpdate);
		}

		protected virtual void DellUpdateFunc()
		{
			NrTSingleton<NrUpdateProcessor>.Instance.DellUpdate(NetUpdate);
		}

		protected virtual void SetSendSocket(Socket socket)
		{
			SendPacket.GetInstance().SetSocket(socket);
		}

		/// <summary>
		/// Hands each complete packet from index on to NrReceiveGame and returns the first byte not
		/// consumed. The header's size decides where the next packet starts, also when the handler read
		/// another count or threw.
		/// </summary>
		protected virtual int ReceiveBuffer(byte[] btBuffer, int index, int totalSize)
		{
			while (totalSize - index >= HEADER_SIZE)
			{
				int headerSize = 0;
				PacketHeader header = (PacketHeader)ReceivePakcet.DeserializePacket(btBuffer, index, ref headerSize, typeof(PacketHeader));
				if (header.size < 0 || index + headerSize + header.size > totalSize)
				{
					break;
				}
				index += headerSize;
				try
				{
					int readSize = NrReceiveGame.Receive_GamePacket(btBuffer, index, header);
					if (readSize != header.size)
					{
						UnityEngine.Debug.LogWarning("Err :Receive_GamePacket Not Match  : " + header.type + " Detail-SizeInfo:" + header.size + " != " + readSize);
					}
				}
				catch (Exception e)
				{
					UnityEngine.Debug.LogError("Packet " + header.type + " failed");
					UnityEngine.Debug.LogException(e);
				}
				index += header.size;
			}
			return index;
		}
	}
}

using System;
using System.Buffers.Binary;
using System.Net.Sockets;
using PROTOCOL.GAME.ID;

namespace PROTOCOL
{
	/// <summary>
	/// Frames packets (PacketHeader, then the body) and writes them to the socket it was given.
	/// GetInstance() is the client's sender: the login or game connection, whichever connected last.
	/// </summary>
	public class SendPacket
	{
		public const int HEADER_SIZE = 8;

		private static SendPacket s_kInstance = null;

		private Socket m_kSocket = null;

		public static SendPacket GetInstance()
		{
			if (s_kInstance == null)
			{
				s_kInstance = new SendPacket();
			}
			return s_kInstance;
		}

		public void SetSocket(Socket socket)
		{
			m_kSocket = socket;
		}

		/// <summary>
		/// The keys the server hands out: the wire format carries bodies plain, so they are not used.
		/// </summary>
		public void SetEncryptKey(byte ui8Key1, byte ui8Key2, bool bEncrypt)
		{
		}

		public void SendObject<T>(eGAME_PACKET_ID eType, T kPacket)
		{
			SendObject((int)eType, kPacket);
		}

		public void SendObject<T>(int nType, T kPacket)
		{
			Send(MakePacket(nType, kPacket), nType);
		}

		/// <summary>
		/// A request that is only its id: a header with size 0.
		/// </summary>
		public void SendIDType(int nType)
		{
			Send(MakePacket(nType, null), nType);
		}

		public static byte[] MakePacket(int nType, object kPacket)
		{
			byte[] body = (kPacket == null) ? new byte[0] : PacketSerializer.Serialize(kPacket);
			byte[] packet = new byte[HEADER_SIZE + body.Length];
			BinaryPrimitives.WriteInt32LittleEndian(new Span<byte>(packet, 0, 4), body.Length);
			BinaryPrimitives.WriteInt32LittleEndian(new Span<byte>(packet, 4, 4), nType);
			Buffer.BlockCopy(body, 0, packet, HEADER_SIZE, body.Length);
			return packet;
		}

		private void Send(byte[] packet, int nType)
		{
			if (m_kSocket == null || !m_kSocket.Connected)
			{
				UnityEngine.Debug.LogWarning("SendPacket: not connected, packet " + nType + " dropped");
				return;
			}
			try
			{
				m_kSocket.Send(packet);
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogWarning("SendPacket: packet " + nType + " not sent: " + e.Message);
			}
		}
	}
}

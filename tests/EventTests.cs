using System;
using System.Collections.Generic;
using GAME;
using PROTOCOL;
using PROTOCOL.BASE;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityForms;
using Xunit;

public class EventTests
{
	private static FormsManager Forms
	{
		get { return NrTSingleton<FormsManager>.Instance; }
	}

	private static void Receive(eGAME_PACKET_ID eID, object kPacket, params object[] arRecord)
	{
		if (NrReceiveGame.m_kDicReceivePacketFunction == null)
		{
			NrReceiveGame.RegisterReceivePacketFunction();
		}
		List<byte> kBytes = new List<byte>(SendPacket.MakePacket((int)eID, kPacket));
		foreach (object kRecord in arRecord)
		{
			kBytes.AddRange(PacketSerializer.Serialize(kRecord));
		}
		byte[] btBuffer = kBytes.ToArray();
		BitConverter.GetBytes(btBuffer.Length - SendPacket.HEADER_SIZE).CopyTo(btBuffer, 0);
		int nHeaderSize = 0;
		PacketHeader header = (PacketHeader)ReceivePakcet.DeserializePacket(btBuffer, 0, ref nHeaderSize, typeof(PacketHeader));
		Assert.Equal(header.size, NrReceiveGame.Receive_GamePacket(btBuffer, nHeaderSize, header));
	}

	[Fact]
	public void Debug()
	{
		GAME.USER_FRIEND_INFO u = new GAME.USER_FRIEND_INFO();
		throw new Exception("sizes " + PacketSerializer.GetSize(typeof(GAME.USER_FRIEND_INFO)) + " ser " + PacketSerializer.Serialize(u).Length + " gacha " + PacketSerializer.GetSize(typeof(GS_GACHA_INFO_ACK)) + " ser " + PacketSerializer.Serialize(new GS_GACHA_INFO_ACK()).Length + " set " + PacketSerializer.GetSize(typeof(GS_RECOMMAND_FRIEND_SET_ACK)));
	}
}

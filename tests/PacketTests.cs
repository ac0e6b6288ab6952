/*
 * Checks that the recommended-friend handler reads a whole packet of three friend records and
 * stores each one in the own character's friend info, where it is found again by helper soldier
 * ID.
 */
using System;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using Xunit;

public class PacketTests
{
	[Fact]
	public void RecommandFriendSetAckReadsItsThreeFriendRecords()
	{
		GS_RECOMMAND_FRIEND_SET_ACK kAck = new GS_RECOMMAND_FRIEND_SET_ACK();
		kAck.arrFriendList = new USER_FRIEND_INFO[3];
		for (int i = 0; i < 3; i++)
		{
			USER_FRIEND_INFO kInfo = new USER_FRIEND_INFO();
			// Every field depends on i, so a swapped record fails; for example, friend 1 has
			// person 9101, level 31, helper 9501 and kind 71.
			kInfo.nPersonID = 9100 + i;
			kInfo.i16Level = (short)(30 + i);
			TKString.StringChar("Friend" + i, ref kInfo.szName);
			kInfo.FriendHelpSolInfo.i64HelpSolID = 9500 + i;
			kInfo.FriendHelpSolInfo.i32SolKind = 70 + i;
			kAck.arrFriendList[i] = kInfo;
		}
		byte[] btPacket = SendPacket.MakePacket((int)eGAME_PACKET_ID.GS_RECOMMAND_FRIEND_SET_ACK, kAck);

		// MakePacket adds the header, so the reader starts at HEADER_SIZE and the handler reads
		// only the body.
		NkDeserializePacket kReader = new NkDeserializePacket(btPacket, SendPacket.HEADER_SIZE);
		NrReceiveGame.GS_RECOMMAND_FRIEND_SET_ACK(kReader);

		// The handler read the whole body: three records, each with its name and helper soldier inline.
		Assert.Equal(btPacket.Length - SendPacket.HEADER_SIZE, kReader.TotalReadByte);
		NkFriendInfo kFriends = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_kFriendInfo;
		for (int i = 0; i < 3; i++)
		{
			USER_FRIEND_INFO kRead = kFriends.Get_RecommandFriendInfoBySolID(9500 + i);
			Assert.NotNull(kRead);
			Assert.Equal("Friend" + i, TKString.NEWString(kRead.szName));
			Assert.Equal(9100 + i, kRead.nPersonID);
			Assert.Equal(30 + i, kRead.i16Level);
			Assert.Equal(70 + i, kRead.FriendHelpSolInfo.i32SolKind);
		}
	}
}

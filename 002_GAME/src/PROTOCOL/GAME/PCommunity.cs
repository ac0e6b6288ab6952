/*
 * Community message layouts. A general ack holds a message type, receiver type, a long and an int
 * parameter and a 21-char name, and there is one struct per message kind, five of them empty.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct GS_COMMUNITY_MESSAGE_ACK
	{
		public byte byMessageType;
		public byte byReceibeUerType;
		public long i64Param;
		public int i32Param;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
	}

	public struct GS_COMMUNITY_MESSAGE_BABELTOWER_START
	{
	}

	public struct GS_COMMUNITY_MESSAGE_BATTLE_RESULT
	{
	}

	public struct GS_COMMUNITY_MESSAGE_ELEMENTSOL_GET
	{
		public int i32CharKind;
		public int nGrade;
	}

	public struct GS_COMMUNITY_MESSAGE_GENERAL_RECRUIT
	{
		public int i32CharKind;
		public int i32ItemUnique;
		public int nGrade;
	}

	public struct GS_COMMUNITY_MESSAGE_GUILD
	{
		public int i32SubMessageType;
		public int i32Param1;
	}

	public struct GS_COMMUNITY_MESSAGE_ITEMGET
	{
	}

	public struct GS_COMMUNITY_MESSAGE_ITEM_SKILL_GET
	{
	}

	public struct GS_COMMUNITY_MESSAGE_LevelUP
	{
	}

	public struct GS_COMMUNITY_MESSAGE_QUESTCOMPLETE
	{
		public int i32QuestUniqe;
	}
}

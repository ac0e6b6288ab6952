/*
 * Holds recommended-friend messages: apply requests and replies naming friends, friend-list set
 * replies, and usage updates. Every name and friend array here is fixed at three entries.
 */
using System.Runtime.InteropServices;
using GAME;

namespace PROTOCOL.GAME
{
	public struct GS_RECOMMAND_BATTLEUSE_FRIENDLIST_NFY
	{
		public byte i8Count;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public long[] i64FriendSolID;
	}

	public struct GS_RECOMMAND_FRIEND_ALL_APPLY_ACK
	{
		public int i32Result;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public CHAR_NAME[] szRecommandFriendName;
	}

	public struct GS_RECOMMAND_FRIEND_ALL_APPLY_REQ
	{
		public int i32BattleRoomType;
		public byte i8ApplyCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public CHAR_NAME[] szRecommandFriendName;

		/// <summary>
		/// Runs only for an explicit new call; default values leave the name array null. The three
		/// CHAR_NAME slots themselves are left at their default values.
		/// </summary>
		public GS_RECOMMAND_FRIEND_ALL_APPLY_REQ()
		{
			szRecommandFriendName = new CHAR_NAME[3];
		}
	}

	public struct GS_RECOMMAND_FRIEND_INIT_NFY
	{
		public byte i8Clear;
	}

	public struct GS_RECOMMAND_FRIEND_SET_ACK
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public USER_FRIEND_INFO[] arrFriendList;
	}

	public struct GS_RECOMMAND_FRIEND_USE_UPDATE_NFY
	{
		public long i64FriendPersonID;
		public long i64FriendSolID;
		public byte i8UseCount;
	}
}

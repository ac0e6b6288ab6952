/*
 * Declares the new bounty hunt records for accepting a hunt, starting one at once, reading its
 * state and receiving rewards. The info ack and the info push share the page, kind, accept time,
 * setup time and two three-element arrays. They differ only in their first field.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct GS_NEWBOUNTYHUNT_ACCEPT_ACK
	{
		public int i32Result;
		public int BountyHuntKind;
		public short BountyHuntPage;
		public long i64AcceptTime;
	}

	public struct GS_NEWBOUNTYHUNT_ACCEPT_REQ
	{
		public short i16BountyHuntPage;
		public int i32BountyHuntKind;
	}

	public struct GS_NEWBOUNTYHUNT_IMMEDIATE_START_REQ
	{
		public long nPersonID;
		public short i16BountyHuntpage;
		public short i16MySolCount;
		public int i32BountyHuntKind;
		public int nCombinationUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public int[] nBattlePos;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public long[] nSolID;

		/// <summary>
		/// Sizes both 20-element arrays, so one index reaches a battle position and a soldier id
		/// together; a default or array-element instance skips this and leaves them null.
		/// </summary>
		public GS_NEWBOUNTYHUNT_IMMEDIATE_START_REQ()
		{
			nBattlePos = new int[20];
			nSolID = new long[20];
		}
	}

	// The bounty state the info push (GS_NEWBOUNTYHUNT_INFO_NFY) carries, asked for by the bounty screen.
	public struct GS_NEWBOUNTYHUNT_INFO_GET_ACK
	{
		public int i32Result;
		public short i16BountyHuntPage;
		public int i32BountyHuntKind;
		public long i64AcceptTime;
		public long i64BossKindListSetUpDate;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public int[] i32RandomBountyHuntKind;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public int[] i32RandomKind;
	}

	public struct GS_NEWBOUNTYHUNT_INFO_GET_REQ
	{
	}

	public struct GS_NEWBOUNTYHUNT_INFO_NFY
	{
		/// <summary>
		/// Same fields and order as GS_NEWBOUNTYHUNT_INFO_GET_ACK except the first, where ClearCnt
		/// replaces i32Result; neither array is allocated here.
		/// </summary>
		public int ClearCnt;
		public short i16BountyHuntPage;
		public int i32BountyHuntKind;
		public long i64AcceptTime;
		public long i64BossKindListSetUpDate;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public int[] i32RandomBountyHuntKind;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public int[] i32RandomKind;
	}

	public struct GS_NEWBOUNTYHUNT_REWARD_NFY
	{
		public int i32Result;
		public long i64OwnerPersonID;
		public int i32ClearBountyKind;
		public byte i8ClearRank;
		/// <summary>
		/// Six shorts inline, null until assigned.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public short[] i16ClearBountyHuntPage;
	}
}

/*
 * Holds plunder messages: batching soldiers into battle positions, matching a target player,
 * protection, ranks and records. GS_PLUNDER_BATCH_REQ and its ack use parallel twelve-slot arrays,
 * and the match-info reply embeds fifteen PLUNDER_TARGETSOL_INFO entries inline.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct PLUNDER_TARGETSOL_INFO
	{
		public int nCharKind;
		public short nStartPos;
		public short nBattlePos;
	}

	public struct GS_PLUNDER_AGREE_ACK
	{
		public int nResult;
	}

	public struct GS_PLUNDER_BATCH_ACK
	{
		public int i32Result;
		/// <summary>
		/// The five arrays are parallel, each with SizeConst 12. Marshal.PtrToStructure creates
		/// them at that length when reading, but a value built by hand starts with them null.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
		public long[] i64SolID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
		public int[] i32BattlePos;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
		public byte[] i8MilitaryUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
		public byte[] i8SolPosIndex;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
		public byte[] i8SolPosType;
	}

	public struct GS_PLUNDER_BATCH_REQ
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
		public int[] i32BattlePos;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
		public long[] i64SolID;

		/// <summary>
		/// Runs only for new GS_PLUNDER_BATCH_REQ(); default(GS_PLUNDER_BATCH_REQ) and array
		/// elements keep both arrays null.
		/// </summary>
		public GS_PLUNDER_BATCH_REQ()
		{
			i32BattlePos = new int[12];
			i64SolID = new long[12];
		}
	}

	public struct GS_PLUNDER_CHARACTER_HISTORY_NFY
	{
		public int i32PlunderCount;
		public long i64PlunderCurMoney;
		public long i64PlunderSellMoney;
		public long i64PlunderSupportMoney;
	}

	public struct GS_PLUNDER_FRIENDRANKINFO_GET_ACK
	{
		public int count;
	}

	public struct GS_PLUNDER_MATCH_PLAYER_ACK
	{
		public int i32Result;
	}

	public struct GS_PLUNDER_MATCH_PLAYER_INFO_ACK
	{
		public int m_nTargetLeaderLevel;
		public long m_nMoney;
		public long m_nSellMoney;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] m_szTargetLeaderName;
		/// <summary>
		/// An inline array of fifteen target records, each holding an int and two shorts.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
		public PLUNDER_TARGETSOL_INFO[] stTagetSolInfo;
	}

	public struct GS_PLUNDER_OBJECT_BATCH_ACK
	{
	}

	public struct GS_PLUNDER_PROTECT_ACK
	{
		public int nResult;
		public int m_nMode;
	}

	public struct GS_PLUNDER_RANKINFO_GET_ACK
	{
		public int i32Result;
		public byte byRank_GetType;
		public int count;
	}

	public struct GS_PLUNDER_RECORD_LIST_GET_ACK
	{
		public int i32RecordCount;
	}
}

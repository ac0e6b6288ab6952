/*
 * Declares InfiBattle messages for matching an opponent, practice and real starts, end results,
 * rank lookups, records and rewards. GS_INFIBATTLE_MATCH_ACK bundles the opponent's name with up
 * to 15 PLUNDER_TARGETSOL_INFO entries. INFIBATTLE_TOPRANK is reused as the MyRankData row inside
 * GS_INFIBATTLE_REWARDINFO_ACK.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct GS_INFIBATTLE_BATCH_RESET_ACK
	{
		public int i32Result;
	}

	public struct GS_INFIBATTLE_END_ACK
	{
		public int i32BattleWin;
		public int i32BattleTotal;
		public int i32OldRank;
		public int i32Rank;
		public int i32StraightWin;
	}

	public struct GS_INFIBATTLE_GETREWARD_ACK
	{
		public int i32Result;
		public int i32RewardNum;
		public int i32RewardUnique;
		public int i32OldRank;
		public int i32itempos;
	}

	public struct GS_INFIBATTLE_GET_REWARDINFO_ACK
	{
		public int i32RewardItemUnique;
		public int i32RewardItemNum;
	}

	public class GS_INFIBATTLE_MATCH_ACK
	{
		public int i32Result;
		public bool bTargetShow;
		public short i16CharLevel;
		public int i32Rank;
		public int i32StraightWin;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] strDefenseName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
		public PLUNDER_TARGETSOL_INFO[] DefenseSolInfo;

		/// <summary>
		/// Allocates both fixed arrays at their declared lengths, 21 chars and 15 entries, so a new
		/// instance already matches its marshaled size.
		/// </summary>
		public GS_INFIBATTLE_MATCH_ACK()
		{
			strDefenseName = new char[21];
			DefenseSolInfo = new PLUNDER_TARGETSOL_INFO[15];
		}
	}

	public struct GS_INFIBATTLE_PRACTICE_START_ACK
	{
		public int i32Result;
	}

	public struct GS_INFIBATTLE_RANK_ACK
	{
		public int i32SubDataCount;
	}

	/// <summary>
	/// Old and current rank travel together in one reply, for example old 12 and current 9, along
	/// with the win streak, the total count and the win count.
	/// </summary>
	public struct GS_INFIBATTLE_RANK_GET_ACK
	{
		public int i32Result;
		public int i32InfinityBattle_OldRank;
		public int i32InfinityBattle_Rank;
		public byte i8GetReward;
		public int i32InfiBattleStraightWin;
		public int i32InfinityBattle_TotalCount;
		public int i32InfinityBattle_WinCount;
	}

	public struct GS_INFIBATTLE_RANK_GET_REQ
	{
		public long i64PersonID;
	}

	public struct GS_INFIBATTLE_RECORD_ACK
	{
		public int i32RecordCount;
	}

	public struct GS_INFIBATTLE_RESULT_ACK
	{
		public byte i8NumSoldiers;
		public byte i8WinAlly;
	}

	public struct GS_INFIBATTLE_REWARDINFO_ACK
	{
		public byte i8SubDataCount;
		public INFIBATTLE_TOPRANK MyRankData;
	}

	public class GS_INFIBATTLE_START_ACK
	{
		public int i32Result;
	}

	public struct INFIBATTLE_TOPRANK
	{
		public int i32BattleCnt;
		public int i32CharLevel;
		public int i32TopRank;
		public int i32WinCnt;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
	}
}

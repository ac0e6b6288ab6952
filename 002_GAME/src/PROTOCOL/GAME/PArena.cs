/*
 * Arena message layouts and the records they carry: match targets with their defense soldiers,
 * rank rows, top ranks, saved soldier line-ups and per-person grades. Arrays marked ByValArray are
 * laid out inline with exactly SizeConst elements, and the constructors shown allocate each array
 * at that same length. A struct's parameterless constructor runs only on an explicit new; a
 * default value, or a struct held as an array element, keeps null arrays until something assigns
 * them. Class types run their constructor on every new.
 */
using System.Runtime.InteropServices;
using GAME;

namespace PROTOCOL.GAME
{
	public struct ARENA_MATCH_LOG
	{
		/// <summary>
		/// ByValArray lays the log out inline as exactly 129 chars.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
		public char[] szLog;

		/// <summary>
		/// Returns the stored szLog array itself, not a copy, so writing through the result changes
		/// this log.
		/// </summary>
		public static implicit operator char[](ARENA_MATCH_LOG kLog)
		{
			return kLog.szLog;
		}
	}

	/// <summary>
	/// A class, so its constructor runs on every new and Name, WorldName and all ten defense slots
	/// exist from the start.
	/// </summary>
	public class ARENA_MATCH_TARGET_INFO
	{
		public long PersonID;
		public short AttackBuff;
		public int BattleCount;
		public int fightPower;
		public int Grade;
		public int LosePoint;
		public int Point;
		public int WinPoint;
		public int BattleWinCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] Name;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] WorldName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public ARENA_TARGETSOL_INFO[] DefenseSolInfo;

		public ARENA_MATCH_TARGET_INFO()
		{
			Name = new char[21];
			WorldName = new char[21];
			DefenseSolInfo = new ARENA_TARGETSOL_INFO[10];
			// Each of the ten slots gets its own new ARENA_TARGETSOL_INFO, so no slot is left at
			// the element default.
			for (int i = 0; i < 10; i++)
				DefenseSolInfo[i] = new ARENA_TARGETSOL_INFO();
		}
	}

	/// <summary>
	/// A ranking row: rank, grade, points and battle counts of one person, the face char kind and
	/// costume, and four fixed-length text fields.
	/// </summary>
	public class ARENA_RANK_INFO
	{
		public long i64PersonID;
		public int i32BattleTotalCount;
		public int i32Grade;
		public int i32Rank;
		public int i32BattleWinCount;
		public int i32GradeLastRank;
		public int i32Point;
		public int i32FaceCharKind;
		public int i32FaceCostumeUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] strName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szWorldName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szGuildName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
		public char[] szWorldType;

		public ARENA_RANK_INFO()
		{
			strName = new char[21];
			szWorldName = new char[21];
			szGuildName = new char[21];
			// szWorldType is 33 chars, longer than the 21 of the name fields, and the same length
			// as in GS_ARENA_PRACTICE_START_REQ.
			szWorldType = new char[33];
		}
	}

	public class ARENA_TOPRANK
	{
		public int i32BattleCnt;
		public int i32Grade;
		public int i32GradeRank;
		public int i32Point;
		public int i32WinCnt;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;

		public ARENA_TOPRANK()
		{
			szCharName = new char[21];
		}
	}

	public class ARENA_USER_RANK_DATA
	{
		public int RANK;
		public int LASTRANK;
		public int GRADE;
		public int POINT;
	}

	public struct GS_ARENA_CAN_MATCH_ACK
	{
		public int i32Result;
	}

	public struct GS_ARENA_CAN_MATCH_REQ
	{
	}

	public struct GS_ARENA_END_ACK
	{
		public int i32BattleWin;
		public int i32BattleTotal;
		public int i32ArenaPoint;
	}

	/// <summary>
	/// Both arrays hold two entries and this struct does not allocate them, so they stay null until
	/// assigned.
	/// </summary>
	public struct GS_ARENA_GETREWARD_ACK
	{
		public int i32Result;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public int[] i32ItemNum;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public int[] i32ItemUnique;
	}

	public struct GS_ARENA_GETREWARD_REQ
	{
		public long i64PersonID;
	}

	public struct GS_ARENA_GET_REWARDINFO_ACK
	{
		public int count;
		public int param;
	}

	public struct GS_ARENA_GET_REWARDINFO_REQ
	{
		public long i64PersonID;
		public byte param;
	}

	public class GS_ARENA_MATCH_ACK
	{
		public int i32Result;
		public int i32CurrentGrade;
		public byte i8BattleMode;
		// The opponents to pick from (as many as GS_ARENA_PERSON_GRADE_GET_REQ asks grades for).
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public ARENA_MATCH_TARGET_INFO[] TARGET_INFO;

		public GS_ARENA_MATCH_ACK()
		{
			TARGET_INFO = new ARENA_MATCH_TARGET_INFO[3];
			// Three entries, each built through ARENA_MATCH_TARGET_INFO's constructor, which in
			// turn allocates its two names and ten defense slots.
			for (int i = 0; i < 3; i++)
				TARGET_INFO[i] = new ARENA_MATCH_TARGET_INFO();
		}
	}

	/// <summary>
	/// Ten target IDs beside ten 129-char logs; each ARENA_MATCH_LOG converts implicitly to its
	/// char array.
	/// </summary>
	public struct GS_ARENA_MATCH_LOG_GET_ACK
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public long[] i64TargetID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public ARENA_MATCH_LOG[] szMatchLog;
	}

	public struct GS_ARENA_MATCH_LOG_GET_REQ
	{
	}

	public struct GS_ARENA_MATCH_REQ
	{
		public byte i8Mode;
	}

	/// <summary>
	/// The arena grades of the persons asked for by GS_ARENA_PERSON_GRADE_GET_REQ, slot by slot (person 0: empty slot).
	/// </summary>
	public struct GS_ARENA_PERSON_GRADE_GET_ACK
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public long[] i64PersonIDs;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public int[] i32Grades;

		/// <summary>
		/// Runs only on an explicit new; it sizes both arrays to three to match their SizeConst
		/// values, and every ID and grade starts at zero.
		/// </summary>
		public GS_ARENA_PERSON_GRADE_GET_ACK()
		{
			i64PersonIDs = new long[3];
			i32Grades = new int[3];
		}
	}

	public struct GS_ARENA_PERSON_GRADE_GET_REQ
	{
		public bool lastweek;
		public int param;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public long[] i32TagetPersonIDs;

		/// <summary>
		/// Allocates the three ID slots, all zero until filled; a value made with default has a
		/// null array instead.
		/// </summary>
		public GS_ARENA_PERSON_GRADE_GET_REQ()
		{
			i32TagetPersonIDs = new long[3];
		}
	}

	public struct GS_ARENA_PRACTICE_START_ACK
	{
		public int i32Result;
	}

	public struct GS_ARENA_PRACTICE_START_REQ
	{
		public long i64TargetPersonID;
		public int i32Rank;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
		public char[] szWorldType;

		public GS_ARENA_PRACTICE_START_REQ()
		{
			// Same 33-char length as ARENA_RANK_INFO.szWorldType, so a world type fits across
			// unchanged.
			szWorldType = new char[33];
		}
	}

	public struct GS_ARENA_RANK_ACK
	{
		public int result;
		public byte ui8Type;
		public int i32LastIDX;
		public int i32StartRank;
		public int i32SubDataCount;
		/// <summary>
		/// ARENA_RANK_INFO is a class, so copying this struct makes both copies share one
		/// myRankInfo object.
		/// </summary>
		public ARENA_RANK_INFO myRankInfo;
	}

	public struct GS_ARENA_RANK_GET_ACK
	{
		public int i32Result;
		public int i32ArenaTicketNum;
		public bool bExistTargets;
		public int i32Arena_Point;
		public int i32Arena_TotalCount;
		public int i32Arena_WinCount;
		public int i32timeLeftToChargeTicket;
		public int i32timeLeftToFinishArena;
		public int i32timeLeftToOpenArena;
		public byte i8GetReward;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] WorldName;
		/// <summary>
		/// ARENA_USER_RANK_DATA is a class: both rank fields are null until assigned and are shared
		/// by any copy of this struct.
		/// </summary>
		public ARENA_USER_RANK_DATA LASTWEEK_RANK_DATA;
		public ARENA_USER_RANK_DATA LAST_RANK_DATA;
	}

	public struct GS_ARENA_RANK_GET_REQ
	{
		public long i64PersonID;
	}

	public struct GS_ARENA_RANK_REQ
	{
		public int i32RankCount;
		public int i32StartRank;
		public byte i8Type;
	}

	public struct GS_ARENA_RECORD_ACK
	{
		public int i32RecordCount;
	}

	public class GS_ARENA_RESULT_ACK
	{
		public byte i8WinAlly;
		public int i32BonusPoint;
		public int i32StraightWinCount;
		public int i32WinPoint;
		public byte i8NumSoldiers;
		public float fBattleTime;
		public int i32Point;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] strAttackName;

		public GS_ARENA_RESULT_ACK()
		{
			// Sized to 21 chars like the other name fields of the arena messages.
			strAttackName = new char[21];
		}
	}

	// Last week's top ranks: the player's own, then i32TopRankCount ARENA_TOPRANK records.
	public struct GS_ARENA_REWARDINFO_ACK
	{
		/// <summary>
		/// A class reference that this struct does not create, so it stays null until assigned.
		/// </summary>
		public ARENA_TOPRANK MyTopRank;
		public int i32TopRankCount;
	}

	public struct GS_ARENA_REWARDINFO_REQ
	{
		public long i64PersonID;
	}

	// The four saved line-ups, by batch index.
	public struct GS_ARENA_SOLDIER_BATCH_GET_ACK
	{
		public int i32Result;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public ARENA_SOL_BATCH_DATA[] BATCH_DATA;

		public GS_ARENA_SOLDIER_BATCH_GET_ACK()
		{
			// Sizes the array to four slots, batch index 0 to 3; the elements keep their default
			// value until set.
			BATCH_DATA = new ARENA_SOL_BATCH_DATA[4];
		}
	}

	public struct GS_ARENA_SOLDIER_BATCH_GET_REQ
	{
	}

	public struct GS_ARENA_SOLDIER_BATCH_SET_ACK
	{
		public int i32Result;
		/// <summary>
		/// Picks one of the four slots of GS_ARENA_SOLDIER_BATCH_GET_ACK's BATCH_DATA, so it ranges
		/// 0 to 3.
		/// </summary>
		public byte ui8BatchIndex;
		public ARENA_SOL_BATCH_DATA BATCH_DATA;
	}

	public struct GS_ARENA_SOLDIER_BATCH_SET_REQ
	{
		public byte ui8BatchIndex;
		public ARENA_SOL_BATCH_DATA BATCH_DATA;

		public GS_ARENA_SOLDIER_BATCH_SET_REQ()
		{
			// Creates BATCH_DATA only on an explicit new; a default value leaves it unset.
			BATCH_DATA = new ARENA_SOL_BATCH_DATA();
		}
	}

	public class GS_ARENA_START_ACK
	{
		public int i32Result;
	}

	public struct GS_ARENA_START_REQ
	{
		public long i64DefensePersonID;
		public byte i8BatchIndex;
		public byte i8PracticeBattleMode;
	}
}

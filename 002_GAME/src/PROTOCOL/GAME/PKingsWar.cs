/*
 * Declares the kings-war messages for castle challenges, relay battle rooms, battle result reports
 * and reward pickup, guild status pages, king rewards, respect and rank appointment.
 * KINGSWAR_CASTLE_STATE is shared by the single-castle and all-castle replies. Its
 * GetMyGuildCastleState classifies the local guild's role from the defending and attacking
 * GUILD_NAME_INFO. The relay room reply holds nine KINGSWAR_BATTLERELAYROOM_MILITARYINFO slots per
 * side. Several types use fixed arrays of 2, 10, 20 or 21 elements, and where constructors exist
 * they allocate exactly those lengths.
 */
using System.Runtime.InteropServices;
using GAME;

namespace PROTOCOL.GAME
{
	public struct GS_KINGSWAR_BATTLERELAYROOM_CLOSE_REQ
	{
		public short i16CastleID;
	}

	public class GS_KINGSWAR_BATTLERELAYROOM_INFO_NFY
	{
		public byte MilitaryIndex;
		public int MilitaryState;
		public int MilitaryType;
		public long NowFightPower;
		public int BattleRealyRoomState;
	}

	public class GS_KINGSWAR_BATTLERELAYROOM_OPEN_ACK
	{
		public long NowAttackSolFightPower;
		public long NowDefSolFightPower;
		/// <summary>
		/// The count 9 appears in each SizeConst, each allocation and each loop bound of the
		/// constructor, so all of them must change together.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
		public KINGSWAR_BATTLERELAYROOM_MILITARYINFO[] AttackRelayRoomMilitaryInfo;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
		public KINGSWAR_BATTLERELAYROOM_MILITARYINFO[] DefenceRelayRoomMilitaryInfo;

		/// <summary>
		/// Fills every slot with a new instance because the element type is a class, and a new
		/// array of a class holds nulls. Each new instance in turn allocates its own 21-char name.
		/// </summary>
		public GS_KINGSWAR_BATTLERELAYROOM_OPEN_ACK()
		{
			AttackRelayRoomMilitaryInfo = new KINGSWAR_BATTLERELAYROOM_MILITARYINFO[9];
			for (int i = 0; i < 9; i++)
				AttackRelayRoomMilitaryInfo[i] = new KINGSWAR_BATTLERELAYROOM_MILITARYINFO();
			DefenceRelayRoomMilitaryInfo = new KINGSWAR_BATTLERELAYROOM_MILITARYINFO[9];
			for (int i = 0; i < 9; i++)
				DefenceRelayRoomMilitaryInfo[i] = new KINGSWAR_BATTLERELAYROOM_MILITARYINFO();
		}
	}

	public struct GS_KINGSWAR_BATTLERELAYROOM_OPEN_REQ
	{
		public short i16CastleID;
	}

	/// <summary>
	/// Carries only the page and the record count; the result entries themselves are not fields
	/// here.
	/// </summary>
	public struct GS_KINGSWAR_BATTLE_RESULT_LIST_ACK
	{
		public short i16Page;
		public byte ui8Count;
	}

	public struct GS_KINGSWAR_BATTLE_RESULT_LIST_REQ
	{
		public long i64FirstMilitaryResultID;
		public long i64LastMilitaryResultID;
		public bool bGiveComplete;
		public bool bNextRequest;
		public short i16Page;
	}

	public struct GS_KINGSWAR_BATTLE_RESULT_REPORT_ACK
	{
		public long i64LegionActionID;
		public long i64WinGuildID;
		public bool bGiveComplete;
		public bool bIsWin;
		public int i32ConRankUserInfoCount;
		public int i32SolCount;
		public byte ui8MilitaryUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public int[] i32MilitaryItemUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public int[] i32MilitaryItemNum;
	}

	public struct GS_KINGSWAR_BATTLE_RESULT_REPORT_REQ
	{
		public long i64LegionActionID;
		public byte ui8MilitaryUnique;
	}

	public struct GS_KINGSWAR_BATTLE_RESULT_TAKE_ACK
	{
		public int i32Result;
		public bool bRefresh;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public int[] i32ItemNum;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public int[] i32ItemUnique;
	}

	public struct GS_KINGSWAR_BATTLE_RESULT_TAKE_ALL_ACK
	{
		public int i32Result;
	}

	/// <summary>
	/// Takes up to ten results in one request. Entry i of i64LegionActionID sits beside entry i of
	/// ui8MilitaryUnique, the same two keys that GS_KINGSWAR_BATTLE_RESULT_TAKE_REQ carries singly.
	/// </summary>
	public struct GS_KINGSWAR_BATTLE_RESULT_TAKE_ALL_REQ
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public long[] i64LegionActionID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public byte[] ui8MilitaryUnique;

		public GS_KINGSWAR_BATTLE_RESULT_TAKE_ALL_REQ()
		{
			i64LegionActionID = new long[10];
			ui8MilitaryUnique = new byte[10];
		}
	}

	public struct GS_KINGSWAR_BATTLE_RESULT_TAKE_REQ
	{
		public long i64LegionActionID;
		public byte bMilitaryUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public int[] i32ItemNum;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public int[] i32ItemUnique;

		/// <summary>
		/// Allocates both two-element arrays, so a new request already matches its fixed marshaled
		/// length.
		/// </summary>
		public GS_KINGSWAR_BATTLE_RESULT_TAKE_REQ()
		{
			i32ItemNum = new int[2];
			i32ItemUnique = new int[2];
		}
	}

	public struct GS_KINGSWAR_BATTLE_WAIT_LIST_ACK
	{
		public short i16WaitiListCount;
	}

	public struct GS_KINGSWAR_BATTLE_WAIT_LIST_REQ
	{
		public short i16CastleID;
	}

	public struct GS_KINGSWAR_CASTLE_STATE_INFO_ACK
	{
		public KINGSWAR_CASTLE_STATE CastleInfo;
	}

	public struct GS_KINGSWAR_CASTLE_STATE_INFO_ALL_ACK
	{
		public long i64KingGuildID;
		public short i16BattleLogCount;
		public long i64RewardLeftTime;
		public long i64WarEndLeftTime;
		public byte ui8TimeState;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szKingdomGuildName;
		/// <summary>
		/// Embeds up to 20 castle states. With no constructor, this array and the guild name buffer
		/// are null in a default value until they are allocated.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public KINGSWAR_CASTLE_STATE[] CastleInfoList;
	}

	public struct GS_KINGSWAR_CASTLE_STATE_INFO_ALL_REQ
	{
		public int i32LastBattleLogIndex;
	}

	public struct GS_KINGSWAR_CASTLE_STATE_INFO_REQ
	{
		public short i16CastleDataID;
	}

	public class GS_KINGSWAR_CHALLENGE_ACK
	{
		public int i32Result;
		public short i16CastleDataID;
		public byte i8GoMilitaryType;
	}

	public struct GS_KINGSWAR_CHALLENGE_REQ
	{
		public short i16CastleDataID;
		public byte i8GoMilitaryType;
	}

	public struct GS_KINGSWAR_GUILD_CURRENTSTATUS_INFO_GET_ACK
	{
		public int i32Page;
		public int i32InfoCount;
		public int i32TotalCount;
	}

	public struct GS_KINGSWAR_GUILD_CURRENTSTATUS_INFO_GET_REQ
	{
		public long i64GuildID;
		public int i32Page;
		public int i32PagePerCount;
	}

	public struct GS_KINGSWAR_MESSAGE_BATTLE_NFY
	{
		public int i32Result;
		public short i16CastleID;
		public byte i8NfyEnum;
	}

	public struct GS_KINGSWAR_MESSAGE_NFY
	{
		public int i32Result;
		public byte i8NfyEnum;
	}

	public struct GS_KINGSWAR_MESSAGE_WAREND_NFY
	{
		public long i64KingGuildID;
		public bool bStart;
		public int i32AppointRankCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szKingGuildName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szKingName;
	}

	public struct GS_KINGSWAR_MILITARY_SOLINFO_ACK
	{
		public short i16CastleID;
		public long i64GuildID;
		public long i64LegionID;
		public byte bShowMode;
		public int i32UserListCount;
		public bool IsAttack;
		public int i32SolListCount;
		public byte ui8LegionState;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szGuildName;
	}

	public struct GS_KINGSWAR_MILITARY_SOLINFO_REQ
	{
		public short i16CastleID;
		public byte bShowMode;
	}

	public struct GS_KINGSWAR_REWARD_APPOINT_LIST_GET_ACK
	{
		public bool bStart;
		public int i32Count;
	}

	public struct GS_KINGSWAR_REWARD_APPOINT_LIST_GET_REQ
	{
	}

	public struct GS_KINGSWAR_REWARD_APPOINT_RANK_SET_ACK
	{
		public int i32Result;
		public int i32RankID;
	}

	public struct GS_KINGSWAR_REWARD_APPOINT_RANK_SET_REQ
	{
		public int i32RankID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szTargetName;

		/// <summary>
		/// Allocates the target name at 21 chars, so a new request matches its fixed marshaled
		/// length.
		/// </summary>
		public GS_KINGSWAR_REWARD_APPOINT_RANK_SET_REQ()
		{
			szTargetName = new char[21];
		}
	}

	public struct GS_KINGSWAR_REWARD_APPOINT_USER_ENTER_NFY
	{
		public int i32RankID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szUserName;
	}

	public struct GS_KINGSWAR_REWARD_AWARD_LIST_GET_ACK
	{
		public byte i8Count;
	}

	public struct GS_KINGSWAR_REWARD_AWARD_LIST_GET_REQ
	{
	}

	public struct GS_KINGSWAR_REWARD_AWARD_SET_ACK
	{
		public int i32Result;
		public byte i8AwardIndex;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public long[] i64MemberPersonID;
	}

	public struct GS_KINGSWAR_REWARD_AWARD_SET_REQ
	{
		public byte i8AwardIndex;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public long[] i64MemberPersonID;

		/// <summary>
		/// Allocates all 20 member ID slots; in a fresh request each slot is zero.
		/// </summary>
		public GS_KINGSWAR_REWARD_AWARD_SET_REQ()
		{
			i64MemberPersonID = new long[20];
		}
	}

	public struct GS_KINGSWAR_REWARD_KING_INFO_GET_NFY
	{
		public long i64WinGuildID;
		public int i32RespectInfoCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szKingGuildName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szKingName;
	}

	public struct GS_KINGSWAR_REWARD_RESPECT_GET_ACK
	{
		public int i32Result;
	}

	public struct GS_KINGSWAR_REWARD_RESPECT_GET_REQ
	{
		public byte i8Type;
	}

	public struct GS_KINGSWAR_REWARD_RESPECT_INIT_NFY
	{
		public int i32Result;
	}

	public struct GS_KINGSWAR_REWARD_RESPECT_SET_ACK
	{
		public int i32Result;
		public long i64StartTime;
		public byte i8Type;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szKingName;
	}

	/// <summary>
	/// One relay room slot: the state, the first soldier's kind, costume and grade, the combined
	/// fight power of all soldiers and a 21-char name.
	/// </summary>
	public class KINGSWAR_BATTLERELAYROOM_MILITARYINFO
	{
		public int MilitaryState;
		public int FirstSol_Charkind;
		public int FirstSol_CostumeUnique;
		public int FirstSol_Grade;
		public long AllSolFightPower;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;

		public KINGSWAR_BATTLERELAYROOM_MILITARYINFO()
		{
			szCharName = new char[21];
		}
	}

	/// <summary>
	/// The constructor gives both guild infos a value before GetMyGuildCastleState reads their IDs
	/// and validity.
	/// </summary>
	public class KINGSWAR_CASTLE_STATE
	{
		public short i16CastleDataID;
		public long i64AttackLeftTime;
		public bool bIsMyGuildAttack;
		public bool bIsMyGuildExist;
		public byte i8AttackLegionState;
		public GUILD_NAME_INFO DefenceGuildInfo;
		public GUILD_NAME_INFO AttackGuildInfo;

		public KINGSWAR_CASTLE_STATE()
		{
			DefenceGuildInfo = new GUILD_NAME_INFO();
			AttackGuildInfo = new GUILD_NAME_INFO();
		}

		/// <summary>
		/// Runs its checks in a fixed order, and the first match wins: the defending guild, then
		/// the attack flag or attacking guild ID, then whether the defender is valid. For example,
		/// with my guild 7, defender 3 and attacker 7, the first test fails and the second returns
		/// ATTACK. With defender 7 it returns DEFENCE even when bIsMyGuildAttack is set. If neither
		/// side matches, a defender whose IsValid reports true gives JUST; otherwise the result is
		/// OPENER.
		/// </summary>
		public eKINGSWAR_MYGUILD_CASTLE_STATE GetMyGuildCastleState(long i64MyGuildID)
		{
			if (DefenceGuildInfo.i64GuildID == i64MyGuildID)
				return eKINGSWAR_MYGUILD_CASTLE_STATE.eKINGSWAR_MYGUILD_CASTLE_STATE_DEFENCE;
			// bIsMyGuildAttack alone is enough here, even when AttackGuildInfo holds another
			// guild's ID.
			if (bIsMyGuildAttack || AttackGuildInfo.i64GuildID == i64MyGuildID)
				return eKINGSWAR_MYGUILD_CASTLE_STATE.eKINGSWAR_MYGUILD_CASTLE_STATE_ATTACK;
			if (DefenceGuildInfo.IsValid())
				return eKINGSWAR_MYGUILD_CASTLE_STATE.eKINGSWAR_MYGUILD_CASTLE_STATE_JUST;
			return eKINGSWAR_MYGUILD_CASTLE_STATE.eKINGSWAR_MYGUILD_CASTLE_STATE_OPENER;
		}
	}
}

/*
 * MYTHRAID records: battle position and slot changes, char and open info, rewards, guardian
 * choice, the friend invite and its answer, leaving, party search, rank and ready states, and
 * damage-rank entries. Fixed-length names are 21 chars by MarshalAs. The two classes that hold
 * such arrays size them in their constructors, while GS_MYTHRAID_LEAVE_ACK is a struct with no
 * constructor.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL
{
	public struct GS_MYTHRAID_BATTLEPOS_REFLASH_ACK
	{
		public int nSolCount;
	}

	public struct GS_MYTHRAID_CHANGE_SLOTTYPE_ACK
	{
		public int pos;
		public byte change_type;
	}

	public struct GS_MYTHRAID_CHARINFO_ACK
	{
		public int nRaidOpenType;
		public byte type;
		public int i32ClearRound;
		public int i32Rank;
		public bool bCanGetReward;
	}

	public struct GS_MYTHRAID_GETREWARD_ACK
	{
		public int i32Result;
		public byte i8AskType;
		public int i32RewardInfo;
		public int i32RewardNum;
		public int i32RewardUnique;
		public byte i8RaidType;
		/// <summary>
		/// MarshalAs fixes i32itempos at 7 ints.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
		public int[] i32itempos;
	}

	public struct GS_MYTHRAID_GUARDIANSELECT_ACK
	{
		public long i64PersonID;
		public short i16SelectedGuardianUnique;
	}

	/// <summary>
	/// As a class, its constructor runs on each new, so both name arrays start at 21 chars.
	/// </summary>
	public class GS_MYTHRAID_INVITE_FRIEND_ACK
	{
		public int Result;
		public long ReqPersonID;
		public long InvitePersonID;
		public int nReqPersonWorldID;
		public int ReqPersonCHID;
		public int raidType;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] InvitePersonName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] ReqPersonName;

		public GS_MYTHRAID_INVITE_FRIEND_ACK()
		{
			InvitePersonName = new char[21];
			ReqPersonName = new char[21];
		}
	}

	public struct GS_MYTHRAID_INVITE_FRIEND_AGREE_REQ
	{
		public int ChannelID;
		public long PersonID;
		public int WorldID;
		public bool bAccept;
		public bool bMoveWorld;
		/// <summary>
		/// The answer carries two flags, accept and move world, next to the nInvite int.
		/// </summary>
		public int nInvite;
	}

	public struct GS_MYTHRAID_LEAVE_ACK
	{
		public long nLeavePersonID;
		public int nSolCount;
		public int mode;
		/// <summary>
		/// This name array has no constructor to allocate it, so whoever builds the struct must do
		/// so.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
	}

	public struct GS_MYTHRAID_OPENINFO_GET_ACK
	{
		public int nRaidOpenType;
	}

	public struct GS_MYTHRAID_PARTYSEARCH_ACK
	{
		public byte i8Result;
		public byte i8MatchType;
	}

	public struct GS_MYTHRAID_RANKINFO_ACK
	{
		public short i16DataCount;
		public short i16PageIndex;
		public byte ui8Type;
	}

	public struct GS_MYTHRAID_READY_ACK
	{
		public long nPersonID;
		public bool bReady;
	}

	public struct GS_MYTHRAID_TEST_ACK
	{
		public int Result;
	}

	public struct GS_MYTHRAID_UPDAMAGEOFRANK_GET_ACK
	{
		public int i32RecordCount;
	}

	public class MYTHRAID_RANK_INFO
	{
		public int i32Rank;
		public int i32RepCharKind;
		public int i32RepCostumeUnique;
		public long i64Damage;
		/// <summary>
		/// strName is a 21-char ByValTStr string and strGuildName a 21-char array the constructor
		/// allocates, the same pairing as INFIBATTLE_RANK_INFO.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string strName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] strGuildName;

		public MYTHRAID_RANK_INFO()
		{
			strGuildName = new char[21];
		}
	}

	public struct MYTHRAID_UPDAMAGEOFRANK_SUB
	{
		/// <summary>
		/// Both fields are longs: the rank as well as the total boss damage.
		/// </summary>
		public long i64Rank;
		public long i64TotalMythRaidBossDamage;
	}
}

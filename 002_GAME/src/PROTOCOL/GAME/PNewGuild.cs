/*
 * Declares the new guild records for creation, naming, notices, membership, invites, funds,
 * storage items and logs, the agit with its NPCs and golden egg, and guild boss rooms. Several
 * acks carry only a count, and separate _SUB or info types describe one entry each. The invite
 * list entry and NEWGUILD_MEMBER_INFO are classes that allocate their name buffers when built. The
 * only method, GS_NEWGUILD_INVITE_LIST_ACK_SUB.CopyTo, gives a target its own copy of an entry.
 */
using System.Runtime.InteropServices;
using GAME;

namespace PROTOCOL.GAME
{
	/// <summary>
	/// Has no fields; GS_NEWGUILD_MEMBER_APPLY_ACK embeds it as ApplicantInfo, which therefore adds
	/// no data.
	/// </summary>
	public struct NEWGUILD_APPLICANT_INFO
	{
	}

	public struct GS_NEWGUILD_AGIT_ADD_NPC_ACK
	{
		public int i32Result;
		public byte ui8NPCType;
	}

	public struct GS_NEWGUILD_AGIT_COLLECTION_RESET_ACK
	{
		public int i32Result;
		public byte i32AgitCollectionCount;
		public byte i32AgitCollectionResetCount;
	}

	public struct GS_NEWGUILD_AGIT_COLLECTION_RESET_REQ
	{
	}

	public struct GS_NEWGUILD_AGIT_COLLECT_FINISH_ACK
	{
		public int i32Result;
		public byte i32AgitCollectionCount;
		public int i32CharUnique;
		public int itemnum;
		public int itemunique;
	}

	public struct GS_NEWGUILD_AGIT_CREATE_ACK
	{
		public int i32Result;
		public short i16AgitLevel;
		public long i64AfterGuildFund;
		public long i64AgitExp;
	}

	public struct GS_NEWGUILD_AGIT_DEL_NPC_ACK
	{
		public int i32Result;
		public byte ui8NPCType;
	}

	public struct GS_NEWGUILD_AGIT_GOLDENEGG_GET_ACK
	{
		public int i32Result;
		public byte i8GoldenEggType;
		public int kItem;
	}

	public struct GS_NEWGUILD_AGIT_GOLDENEGG_INFO_ACK
	{
		public int i32GoldenEggGetCount;
		public int bCanGetReward;
		public short i16Count;
		public int i32GoldenEggPoint;
	}

	public struct GS_NEWGUILD_AGIT_GOLDENEGG_REWARD_NFY
	{
		public bool bCanGet;
	}

	public struct GS_NEWGUILD_AGIT_LEVEL_ACK
	{
		public int i32Result;
		public short i16AfterAgitLevel;
		public long i64AfterAgitExp;
		public long i64AfterGuildFund;
	}

	public struct GS_NEWGUILD_AGIT_MERCHANT_INFO_ACK
	{
		public short i16Count;
	}

	public struct GS_NEWGUILD_AGIT_NPC_SUB_INFO_ACK
	{
		public short i16Count;
	}

	public struct GS_NEWGUILD_AGIT_NPC_USE_ACK
	{
		public int i32Result;
		public int i32SubdataType;
		public long i64AfterMoney;
		public long i64PriceGold;
		public long i64SubdataValue;
	}

	public struct GS_NEWGUILD_BOSS_GETREWARD_ACK
	{
		public int i32Result;
		public short i16Floor;
		public int i32MailType;
		public long i64AddMoney;
		public long i64AfterMoney;
	}

	public struct GS_NEWGUILD_BOSS_JOININFO_NFY
	{
		public int i32Result;
		/// <summary>
		/// i16Floor and i64PersonContribute share the length 17, so one index pairs a floor with a
		/// contribution; both are null until assigned.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
		public short[] i16Floor;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
		public long[] i64PersonContribute;
	}

	public struct GS_NEWGUILD_BOSS_MY_ROOMINFO_ACK
	{
		public short i16Floor;
		public short i16NumMyGuildBossInfo;
	}

	public struct GS_NEWGUILD_BOSS_OPENROOM_ACK
	{
		public int i32Result;
	}

	public struct GS_NEWGUILD_BOSS_ROOMCHECK_ACK
	{
		public int i32Result;
		public long i64CurPlayPersonID;
		public short i16Floor;
		public long i64BossHP;
	}

	public struct GS_NEWGUILD_BOSS_ROOMINFO_ACK
	{
		public int i32Result;
		public long i64ClearPersonID;
		public byte byReward;
		public byte byRoomState;
		public short i16Floor;
		public int i32Count;
		public long i64BossHP;
	}

	public struct GS_NEWGUILD_BOSS_STARTBATTLE_ACK
	{
		public int i32Result;
		public long i64PersonID;
		public short i16Floor;
	}

	public struct GS_NEWGUILD_BOSS_STARTBATTLE_REQ
	{
		public short i16Floor;
		public int nCombinationUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
		public SOL_BATCH_POS_INFO[] clSolBatchPosInfo;

		/// <summary>
		/// Allocates nine SOL_BATCH_POS_INFO slots, each starting at its type's default;
		/// default(...) skips this and leaves the array null.
		/// </summary>
		public GS_NEWGUILD_BOSS_STARTBATTLE_REQ()
		{
			clSolBatchPosInfo = new SOL_BATCH_POS_INFO[9];
		}
	}

	public struct GS_NEWGUILD_CHANGE_GUILD_CONTRIBUTE_LEVEL_ACK
	{
		public byte i8ContributeLevel;
	}

	public struct GS_NEWGUILD_CHANGE_LEVEL_ACK
	{
		public short i16Level;
	}

	public struct GS_NEWGUILD_CHANGE_NAME_ACK
	{
		public int i32Result;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] strGuildName;
	}

	public struct GS_NEWGUILD_CREATE_ACK
	{
		public int i32Result;
		public long i64AfterCharMoney;
		/// <summary>
		/// GuildNameInfo is nested whole, so its layout follows i64AfterCharMoney directly.
		/// </summary>
		public GUILD_NAME_INFO GuildNameInfo;
	}

	public struct GS_NEWGUILD_DELETE_ACK
	{
		public int i32Result;
	}

	public struct GS_NEWGUILD_DETAILINFO_REQ
	{
		public long i64GuildID;
	}

	public struct GS_NEWGUILD_DONATION_FUND_ACK
	{
		public int i32Result;
		public long i64PersonID;
		public int i32ItemNum;
		public int i32ItemUnique;
		public long i64AddGuildFund;
		public long i64AfterCharMoney;
		public long i64AfterGuildFund;
		public byte i8GetGuildCountByFund;
	}

	public struct GS_NEWGUILD_FUND_USE_HISTORY_GET_ACK
	{
		public short i16Count;
	}

	public struct GS_NEWGUILD_GUILD_CONTRIBUTE_REWARD_ACK
	{
		public int i32Result;
		public bool bIsGuildItemLog;
		public byte i8ContributeRewardLevel;
	}

	public struct GS_NEWGUILD_INVEN_OPEN_ACK
	{
		public short i16ItemCount;
	}

	public struct GS_NEWGUILD_INVEN_OPEN_ACK_SUB
	{
		public ITEM item;
	}

	public struct GS_NEWGUILD_INVITE_ACK
	{
		public int i32Result;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] strCharName;

		/// <summary>
		/// Sizes strCharName at 21; without this, as with default(...), the name is null.
		/// </summary>
		public GS_NEWGUILD_INVITE_ACK()
		{
			strCharName = new char[21];
		}
	}

	/// <summary>
	/// Followed by i16Count GS_NEWGUILD_INVITE_LIST_ACK_SUB records.
	/// </summary>
	public struct GS_NEWGUILD_INVITE_LIST_ACK
	{
		public short i16Count;
	}

	public class GS_NEWGUILD_INVITE_LIST_ACK_SUB
	{
		public int i32FaceCharCostumeUnique;
		public int i32FaceCharKind;
		public long i64FightPower;
		public byte i8AchievementLevel;
		public int tmLastConnect;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;

		public GS_NEWGUILD_INVITE_LIST_ACK_SUB()
		{
			szCharName = new char[21];
		}

		/// <summary>
		/// Copies the five scalar fields and gives kTarget a clone of szCharName, so editing either
		/// name array afterwards leaves the other unchanged. kTarget must not be null. If
		/// szCharName is null, the five scalars are already written when Clone throws.
		/// </summary>
		public void CopyTo(GS_NEWGUILD_INVITE_LIST_ACK_SUB kTarget)
		{
			kTarget.i32FaceCharCostumeUnique = i32FaceCharCostumeUnique;
			kTarget.i32FaceCharKind = i32FaceCharKind;
			kTarget.i64FightPower = i64FightPower;
			kTarget.i8AchievementLevel = i8AchievementLevel;
			kTarget.tmLastConnect = tmLastConnect;
			// Clone makes a new array, so the two entries never share one name buffer.
			kTarget.szCharName = (char[])szCharName.Clone();
		}
	}

	public struct GS_NEWGUILD_INVITE_LIST_REQ
	{
	}

	public struct GS_NEWGUILD_INVITE_REQ
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] strCharName;

		public GS_NEWGUILD_INVITE_REQ()
		{
			strCharName = new char[21];
		}
	}

	public struct GS_NEWGUILD_ITEM_ADD_NFY
	{
		public int i32Result;
	}

	public struct GS_NEWGUILD_ITEM_DETAIL_LOG_ACK
	{
		public byte i8Count;
	}

	public struct GS_NEWGUILD_ITEM_DETAIL_LOG_ACK_SUB
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
	}

	public struct GS_NEWGUILD_ITEM_GIVE_ACK
	{
		public int i32Result;
	}

	public struct GS_NEWGUILD_ITEM_GIVE_REQ
	{
		public int i32ItemNum;
		public int i32ItemUnique;
		/// <summary>
		/// 30 longs inline, 240 bytes; slots the caller leaves unset stay zero after the
		/// constructor runs.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
		public long[] i64MemberPersonID;

		/// <summary>
		/// Sizes the array at 30; default(...) and array elements skip this constructor and leave
		/// it null.
		/// </summary>
		public GS_NEWGUILD_ITEM_GIVE_REQ()
		{
			i64MemberPersonID = new long[30];
		}
	}

	public struct GS_NEWGUILD_ITEM_LOG_ACK
	{
		public bool bIsReset;
		public byte i8Count;
	}

	/// <summary>
	/// A storage log entry: when, the item and count, and who.
	/// </summary>
	public struct GS_NEWGUILD_ITEM_LOG_ACK_SUB
	{
		public long i64Time;
		public int i32ItemUnique;
		public int i32ItemNum;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
	}

	public struct GS_NEWGUILD_ITEM_NOTI_NFY
	{
		public int i32Result;
	}

	public struct GS_NEWGUILD_ITEM_SET_ACK
	{
		public int i32SetType;
		public ITEM kItem;
	}

	public struct GS_NEWGUILD_JOINCONDITION_SET_ACK
	{
		public int i32Result;
		public bool bIsAutoJoin;
		public long i64JoinLimitPower;
	}

	public struct GS_NEWGUILD_JOINCONDITION_SET_REQ
	{
		public bool bIsAutoJoin;
		public long i64JoinLimitPower;
	}

	public struct GS_NEWGUILD_MARK_RESET_NFY
	{
		public long i64GuildID;
	}

	public struct GS_NEWGUILD_MEMBER_APPLY_ACK
	{
		public int i32Result;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] strGuildName;
		/// <summary>
		/// An empty struct, so this field carries no data after strGuildName.
		/// </summary>
		public NEWGUILD_APPLICANT_INFO ApplicantInfo;
	}

	public struct GS_NEWGUILD_MEMBER_APPLY_CANCEL_ACK
	{
	}

	public struct GS_NEWGUILD_MEMBER_DAILYRESET_INFO_SET_NFY
	{
		/// <summary>
		/// MEMBER_DAILYRESET_INFO is a class, so this struct holds only a reference, which is null
		/// in a default instance.
		/// </summary>
		public MEMBER_DAILYRESET_INFO info;
	}

	/// <summary>
	/// The guild's members: followed by i16Count NEWGUILD_MEMBER_INFO records.
	/// </summary>
	public struct GS_NEWGUILD_MEMBER_LOG_ACK
	{
		public short i16Count;
	}

	public struct GS_NEWGUILD_MEMBER_LOG_REQ
	{
		public short i16ChannelID;
		public int i32MapUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] strMapName;

		/// <summary>
		/// Sizes strMapName at 21; the two numeric fields start at zero.
		/// </summary>
		public GS_NEWGUILD_MEMBER_LOG_REQ()
		{
			strMapName = new char[21];
		}
	}

	public struct GS_NEWGUILD_NAME_NFY
	{
		public long PersonID;
		public GUILD_NAME_INFO GuildNameInfo;
	}

	public struct GS_NEWGUILD_NOTICE_SET_ACK
	{
		public int i32Result;
		/// <summary>
		/// 129 chars inline, null until assigned, as in GS_NEWGUILD_UPDATE_ACK.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
		public char[] strGuildNotice;
	}

	public struct GS_NEWGUILD_RURRY_RECOMMEND_GUILD_FOR_USER_ACK
	{
		public GUILD_NAME_INFO GuildName;
	}

	public struct GS_NEWGUILD_UPDATE_ACK
	{
		public int i32Result;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
		public char[] strGuildMessage;
	}

	public struct NEWGUILD_BOSS_PLAYER_INFO
	{
	}

	/// <summary>
	/// A guild member as NewGuildMember keeps it.
	/// </summary>
	public class NEWGUILD_MEMBER_INFO
	{
		public long i64PersonID;
		public byte ui8Rank;
		public short i16Level;
		public long i64Contribute;
		public int i32FaceCharKind;
		public int i32CostumeUnique;
		/// <summary>
		/// bConnected has no MarshalAs, so it marshals as a four-byte BOOL.
		/// </summary>
		public bool bConnected;
		public short i16ChannelID;
		public int i32MapUnique;
		public long i64LogOffTime;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName = new char[21];
	}

	/// <summary>
	/// A fund use history entry: when, the fund used and who.
	/// </summary>
	public struct NEWGUILD_FUND_USE_INFO
	{
		public long i64Time;
		public long i64UseFund;
		/// <summary>
		/// No constructor, so szCharName is null in every new entry until assigned.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
	}

	/// <summary>
	/// A class with two fields, shared by reference when assigned.
	/// </summary>
	public class NEWGUILD_MY_BOSS_ROOMINFO
	{
		public short i16Floor;
		public byte ui8PlayState;
	}

	public struct GS_NEWGUILD_INFO_REQ
	{
		public int i32Type;
	}

	public struct GS_NEWGUILD_AGIT_MERCHANT_INFO_REQ
	{
	}

	public struct GS_NEWGUILD_DONATION_FUND_REQ
	{
		/// <summary>
		/// A long, so the requested amount can go beyond the int range.
		/// </summary>
		public long i64Fund;
	}

	public struct GS_NEWGUILD_INVEN_OPEN_REQ
	{
	}

	public struct GS_NEWGUILD_ITEM_LOG_REQ
	{
	}

	public struct GS_NEWGUILD_FUND_USE_HISTORY_GET_REQ
	{
	}

	/// <summary>
	/// A purchase from the agit merchant: the goods' item.
	/// </summary>
	public struct GS_NEWGUILD_AGIT_NPC_USE_REQ
	{
		public int i32ItemUnique;
	}

	/// <summary>
	/// The contribution reward of the level the guild reached this week.
	/// </summary>
	public struct GS_NEWGUILD_GUILD_CONTRIBUTE_REWARD_REQ
	{
		public byte i8ContributeRewardLevel;
	}
}

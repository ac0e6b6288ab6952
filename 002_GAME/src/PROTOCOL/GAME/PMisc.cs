/*
 * Declares the item, box, class-change, quest, invite, knight and login records. Structs get
 * sequential layout, so they marshal in declared field order, while the classes default to auto
 * layout. Every type here with a constructor allocates each of its arrays at that array's
 * SizeConst length. Array fields in the other types stay null until a caller assigns them. Shared
 * game types such as ITEM, POS3D, CHAR_SHAPE_INFO and GUILD_NAME_INFO are nested as fields.
 * KNIGHTS_INFO is the only type with methods: a reset to zero and a field-by-field copy.
 */
using System.Runtime.InteropServices;
using GAME;

namespace PROTOCOL.GAME
{
	public struct BABEL_RNDINVITE_PERSON
	{
	}

	/// <summary>
	/// A class, so the compiler gives it auto layout rather than sequential; the constructor sizes
	/// szCharName to the 21 elements its MarshalAs declares.
	/// </summary>
	public class BOXGACHAWIN_INFO
	{
		public byte i8RewardIndex;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;

		public BOXGACHAWIN_INFO()
		{
			szCharName = new char[21];
		}
	}

	/// <summary>
	/// Has no fields; Marshal.SizeOf still reports one byte for an empty struct.
	/// </summary>
	public struct CLOSE_SESSION_ACK
	{
	}

	public struct GS_ACTIVESKILL_REINFORCE_ACK
	{
		/// <summary>
		/// With default sequential layout, the int at offset 8 is followed by four padding bytes,
		/// so LeftMoney starts at 16 and the struct marshals to 24 bytes.
		/// </summary>
		public long i64BaseItemID;
		public int RessultType;
		public long LeftMoney;
	}

	public struct GS_ADVENTUREEVENT_CLEARINFOALL_GET_ACK
	{
	}

	/// <summary>
	/// All four arrays start null here. Three of them share the length twelve, so one index
	/// addresses the same position in m_nGetItemNum, m_nGetItemUnique and m_caAddItem.
	/// </summary>
	public struct GS_BOX_USE_ACK
	{
		public int m_nResult;
		public int m_lUnique;
		public int m_nItemNum;
		public byte m_byPosType;
		public int m_shPosItem;
		public byte m_byAllOpen;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
		public int[] m_nGetItemNum;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
		public int[] m_nGetItemUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
		public ITEM[] m_caAddItem;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public int[] m_naAddItemNum;
	}

	public struct GS_CHANGE_CLASS_ACK
	{
		public int i32Result;
		public long i64SolID;
		public int i32CharKind;
		public long i64Money;
		/// <summary>
		/// Both skill arrays share the length six, so one index walks both; neither is allocated by
		/// default.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public short[] i16SkillLevel;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public int[] i32SkillUnique;
	}

	public struct GS_CHARPART_INFO_NFY
	{
		public short CharUnique;
		public int i32CharKind;
		public CHAR_SHAPE_INFO kShapeInfo;
	}

	public struct GS_CHATCHANNEL_CHANGE_REQ
	{
		public int i32Change_ChatChannel;
	}

	public struct GS_COLOCSSEUM_MYGRADE_USERINFO_NFY
	{
		public int i32InfoCount;
	}

	public struct GS_COMMONCONSTANT_ACK
	{
		/// <summary>
		/// 259 ints laid out inline, 1036 bytes when marshaled; nothing allocates the array, so it
		/// is null until assigned.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 259)]
		public int[] i32Constant;
	}

	public struct GS_CONTENTSLIMIT_ACK
	{
		public short i16Count;
		public byte i8Reload;
	}

	public struct GS_COUNTRY_CODE_RECORD_REQ
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
		public char[] CountryCode;

		/// <summary>
		/// Runs only for an explicit new GS_COUNTRY_CODE_RECORD_REQ().
		/// default(GS_COUNTRY_CODE_RECORD_REQ) and the elements of a new array skip it and leave
		/// CountryCode null.
		/// </summary>
		public GS_COUNTRY_CODE_RECORD_REQ()
		{
			CountryCode = new char[65];
		}
	}

	public struct GS_COUPON_USE_ACK
	{
		public int i32Result;
	}

	public struct GS_DELETEMANY_CHAR_NFY
	{
		public int m_shNumberChar;
	}

	public struct GS_DISASSEMBLEITEM_ACK
	{
		public int Result;
		public int DestItemUnique;
		public int DestItemNum;
		public int DisAssembleType;
	}

	/// <summary>
	/// Begins with the same i64ItemID, i32PosType and i32ItemPos fields as GS_ITEM_LOCK_REQ,
	/// GS_ITEM_DELETE_REQ and GS_SELLITEM_REQ. All four therefore share their first sixteen bytes
	/// of layout: 8 for the long plus 4 for each int.
	/// </summary>
	public struct GS_DISASSEMBLEITEM_REQ
	{
		public long i64ItemID;
		public int i32PosType;
		public int i32ItemPos;
	}

	public struct GS_ITEM_LOCK_REQ
	{
		public long i64ItemID;
		public int i32PosType;
		public int i32ItemPos;
		public int i32Lock;
	}

	public struct GS_ITEM_DELETE_REQ
	{
		public long i64ItemID;
		public int i32PosType;
		public int i32ItemPos;
	}

	public struct GS_EXPLORATION_ACK
	{
		public int m_nResult;
		public long m_nAddMoney;
		public int m_nIndex;
		public int m_nTableIndex;
		public ITEM m_kRewardItem;
	}

	public struct GS_EXTRACT_IMMORTAL_ACK
	{
		public int i32Result;
		public long i64ExtractSolID;
		/// <summary>
		/// bIsGreat has no MarshalAs, so the marshaler writes it as a four-byte Win32 BOOL.
		/// </summary>
		public bool bIsGreat;
		public int i32ExtractItemNum;
		public int i32ExtractItemUnique;
	}

	public struct GS_FOLLOWCHAR_ACK
	{
		public short i16Result;
		public short i16DunID;
		/// <summary>
		/// The two shorts fill offsets 0 to 3, then four padding bytes put i64CID at offset 8.
		/// </summary>
		public long i64CID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] Name;
		public POS3D pos;
	}

	public struct GS_FRIENDS_BABELTOWER_CLEARINFO_ACK
	{
		public short i16FriendCount;
	}

	public struct GS_GMMAILBOX_SEND_ACK
	{
		public int i32GMCount;
	}

	public struct GS_GUIDE_INVITE_FRIEND_NFY
	{
		public int nResult;
		public long nPersonID;
		public byte ui8ReqType;
		public int nFaceCharKind;
		public int nInvitePerson_FriendCount;
		public int nLevel;
		public byte ui8Invite_type;
		/// <summary>
		/// Neither text array is allocated here; both stay null until assigned.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
		public char[] InviteIntroMsg;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] InviteName;
	}

	public struct GS_INQUIRE_ANSWER_COUNT_REQ
	{
	}

	public struct GS_ITEMEVOLUTION_ACK
	{
		public int Result;
		public long LeftMoney;
	}

	/// <summary>
	/// Same two fields as GS_ITEMEVOLUTION_ACK, but a class: assignment shares one instance instead
	/// of copying the values.
	/// </summary>
	public class GS_ITEMEXCHANGE_ACK
	{
		public int Result;
		public long LeftMoney;
	}

	public class GS_ITEMJEWELRYBREAK_ACK
	{
		public int i32Result;
		public int takeItemUnique;
		public int takeItemNum;
	}

	public struct GS_ITEMSHOP_ITEMPOPUP_INFO_REQ
	{
		public long i64PersonID;
		public int i32ATB;
		public long i64Idx;
	}

	public struct GS_MAKEMANY_CHAR_NFY
	{
		public int m_shNumberChar;
	}

	public struct GS_MAKE_CHAR_NFY
	{
		public NEW_MAKECHAR_INFO MakeCharInfo;
	}

	public struct GS_MYTH_EVOLUTION_SOL_ACK
	{
		public int i32Result;
		public long i64SolID;
		public byte i8Grade;
		public long i64KnightMainSolD;
		/// <summary>
		/// Three arrays of two entries each, so one index reads the skill index, level and unique
		/// together; all three start null.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public int[] i32BattleSkillIndex;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public int[] i32BattleSkillLevel;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public int[] i32BattleSkillUnique;
	}

	/// <summary>Myth evolution of the soldier picked in the myth evolution window.</summary>
	public struct GS_MYTH_EVOLUTION_SOL_REQ
	{
		public long i64SolID;
	}

	public struct GS_NEWEVENTINFO_NFY
	{
		public short i16Count;
	}

	public struct GS_NEWSTORYCOMMENT_ACK
	{
		public long nNewLastStoryCommentID;
	}

	public struct GS_OTHER_FRIEND_LIST_PAGE_NFY
	{
		public byte ui8FriendCount;
		public byte ui8FriendMaxCount;
	}

	public class GS_PLAYERACHIEVEMENTPOINT_SET_ACK
	{
		public int i32Result;
		public long i64AchievementPoint;
		public byte i8PlayerTotalPoint;
		public byte i8PlayerUsablePoint;
	}

	public class GS_POPUP_EVENT_INFO_GET_ACK
	{
		public int i32SubCount;
		public long i64RegDate;
	}

	public struct GS_RELOAD_NDT_ACK
	{
		public int i32Result;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
		public char[] strNDT;
	}

	public struct GS_REPAIRITEM_ACK
	{
		public int Result;
	}

	public struct GS_RINGSLOT_OPEN_ACK
	{
		public int i32Result;
		public long i64SolID;
		public int i32SolSubDataType;
		public long i64CurMoney;
		public long i64SolSubDataValue;
		/// <summary>
		/// useMoney marshals as a four-byte BOOL by default, as does every bool field without
		/// MarshalAs.
		/// </summary>
		public bool useMoney;
	}

	public struct GS_SELLITEM_ACK
	{
		public int Result;
		public long m_lMoney;
		public int m_SellItemUnique;
	}

	public struct GS_SELLITEM_REQ
	{
		public long i64ItemID;
		public int i32PosType;
		public int i32ItemPos;
		public int i32ItemNum;
	}

	public struct GS_SET_LEADER_MYTH_BATTLESKILL_LEVELUP_REQ
	{
		public long nSolID;
		public int nBattleSkillUnique;
	}

	/// <summary>
	/// Repeats the request's nSolID and nBattleSkillUnique, and adds the level, index, nReult and a
	/// display flag.
	/// </summary>
	public struct GS_SET_LEADER_MYTH_BATTLESKILL_LEVELUP_ACK
	{
		public long nSolID;
		public int nBattleSkillLevel;
		public int nBattleSkillUnique;
		public int nReult;
		public bool bBattleSkillMessageShow;
		public int nBattleSkillIndex;
	}

	public class GS_SKIPQUEST_ACK
	{
		public int Result;
		public long i64CurrentMoney;
		public byte i8Chapter;
		public short i16CharUnique;
		public byte m_ui8IsRemoveSubCharacter;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
		public char[] strQuestUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
		public int[] I32CompleteGroupUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
		public byte[] byComplete;

		/// <summary>
		/// Allocates all three arrays at their SizeConst lengths: 33 chars and two eight-entry
		/// arrays whose indexes line up.
		/// </summary>
		public GS_SKIPQUEST_ACK()
		{
			strQuestUnique = new char[33];
			I32CompleteGroupUnique = new int[8];
			byComplete = new byte[8];
		}
	}

	public class GS_SOLCOMBINATIONLIMIT_INFO_ACK
	{
		public short i16Count;
	}

	public class GS_SOLCOMBINATION_SYNC_ACK
	{
		public int i32SolCombinationUnique;
	}

	public struct GS_SOLSUBDATA_COMMONFLAG_ACK
	{
		public int i32Result;
		public long i64SolID;
		public long i64SubDataValue;
	}

	public struct GS_STATISTICS_FIGHTPOWER_MYGET_ACK
	{
		public long i64FightPower;
	}

	public class GS_SWEEPBATTLE_REWARD_DATA
	{
		public int i32RewardItemUnique;
		public int i32RewardItemNum;
		public long i64RewardGold;
	}

	public struct GS_TALK_NUMBER_ACK
	{
		public short i16TextNumber;
		public short i16CharUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] Name;
	}

	/// <summary>
	/// A class with auto layout, so the runtime is free to place its many mixed-size fields in an
	/// order other than the declared one.
	/// </summary>
	public class GS_TRANSCENDENCS_ACK
	{
		public int i32Result;
		public long i64BaseSolID;
		public long i64KnightMainSolID;
		public long i64MaterialSolID;
		public byte i8UpgradeGrade;
		public int i32BaseSolKind;
		public int i32CostumeUnique;
		public int i32ItemNum;
		public int i32SubSolKind;
		public byte i8BaseGrade;
		public byte i8SubGrade;
		public short i16UpgradeLevel;
		public int i32ArtifactBonus;
		public int i32ArtifactsUnique;
		public int i32ItemUnique;
		public long i64ArtifactsEXP;
		public long i64CurrentMoney;
		public long i64UpgradeExp;
		public byte i8ArtifactLevel;
		public byte i8ArtifactsParam;
		public byte i8UpgradeSolPosType;
		public byte i8UpgradeSolStatus;
	}

	public struct GS_USERCHAR_INFO_ACK
	{
		public int WorldID;
		public short CharUnique;
		public byte i8SubCharCount;
		public int iArenaGrade;
		public short iColosseumGrade;
		public CHAR_SHAPE_INFO kShapeInfo;
		public GUILD_NAME_INFO GuildInfo;
	}

	public struct GS_USER_PORTRAIT_NFY
	{
		public int i32Result;
		public long i64PersonID;
		public bool bLogInTime;
	}

	public struct GS_VIP_ALLDATA_NFY
	{
		public byte i8VipInfoCount;
	}

	/// <summary>
	/// Under default marshaling each bool takes four bytes. The two longs fill offsets 0 to 15, the
	/// five flags 16 to 35, i32UseCount 36 to 39 and i64Exp 40 to 47, giving 48 bytes in all.
	/// </summary>
	public struct HELPSOL_EXPINFO
	{
		public long i64FriendPersonID;
		public long i64SolID;
		public bool bFriendSendReward;
		public bool bISendReward;
		public bool bIsFriendGetReward;
		public bool bIsGetReward;
		public bool bUsedMySol;
		public int i32UseCount;
		public long i64Exp;
	}

	public struct ITEMMALLBUYCOUNT_INFO
	{
		public long i64ItemMallID;
		public int i32BuyCount;
	}

	public class KNIGHTS_INFO
	{
		public long KnightSolID;
		public byte Grade;
		public int CharKind;
		public short Level;
		public byte i8LimitBreakLevel;
		public long LevelExp;
		public int EvolutionExp;

		/// <summary>
		/// Sets all seven fields back to zero in place, so every reference to this object sees the
		/// cleared values.
		/// </summary>
		public void Init()
		{
			KnightSolID = 0;
			Grade = 0;
			CharKind = 0;
			Level = 0;
			i8LimitBreakLevel = 0;
			LevelExp = 0;
			EvolutionExp = 0;
		}

		/// <summary>
		/// Copies each of the seven fields from kInfo, which must not be null. The method only
		/// reads kInfo, so the ref leaves the caller's variable unchanged. Afterwards the two
		/// objects hold equal values but stay separate objects.
		/// </summary>
		public void Set(ref KNIGHTS_INFO kInfo)
		{
			KnightSolID = kInfo.KnightSolID;
			Grade = kInfo.Grade;
			CharKind = kInfo.CharKind;
			Level = kInfo.Level;
			i8LimitBreakLevel = kInfo.i8LimitBreakLevel;
			LevelExp = kInfo.LevelExp;
			EvolutionExp = kInfo.EvolutionExp;
		}
	}

	public class MEMBER_DAILYRESET_INFO
	{
		public byte i32AgitCollectionCount;
		public byte i32AgitCollectionResetCount;
		public byte ui8GetTodayGuildCoin;
	}

	public struct POPUPSHOP_DATA
	{
		public long i64Idx;
		public bool bBuy;
	}

	public class VOUCHER_DATA
	{
		public long i64ItemMallID;
		public byte ui8VoucherType;
		public long i64RefreshTime;
	}

	public struct WS_CHARLIST_REQ
	{
	}

	public struct WS_ENCRYPTKEY_NFY
	{
		public byte ui8Key1_send;
		public byte ui8Key2_send;
	}

	public struct WS_PLAYLOCK_REWAED_REQ
	{
		public int QuestKey;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
		public char[] DeviceID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
		public char[] RequestKey;

		/// <summary>
		/// Allocates both 65-element arrays; default(WS_PLAYLOCK_REWAED_REQ) skips this constructor
		/// and leaves them null.
		/// </summary>
		public WS_PLAYLOCK_REWAED_REQ()
		{
			DeviceID = new char[65];
			RequestKey = new char[65];
		}
	}

	public struct WS_USER_HEARTBEAT_ACK
	{
		public long TickCount;
	}

	public struct WS_USER_LOGIN_ACK
	{
		public int Result;
		public int UID;
		public int SessionKey;
		public short i16ChannelID_LoggedIn;
		public short i16WorldID_LoggedIn;
		public long i64AccountWorldInfoKey;
		public long i64Person_RegDate;
		public int nConfirmCheck;
		public int nGetConfirmItem;
		public int nMasterLevel;
		public int tUnblockDate;
		/// <summary>
		/// szNewAuthKey is the only array in this struct, and nothing here allocates it.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
		public char[] szNewAuthKey;
	}

	public struct GS_SWEEPBATTLE_BABELTOWER_ACK
	{
		public byte i8Result;
		public byte i8SolCount;
		public byte i8RewardCount;
	}
}

/*
 * Item attribute bit masks and small game records: VIP tables, a guild name, an item gacha entry
 * and a new character's spawn data with POS3D points. The classes allocate their fixed arrays in
 * constructors at the MarshalAs sizes; SUBCHAR_INFO, a struct, does not.
 */
using System.Runtime.InteropServices;
using PROTOCOL.GAME;

namespace GAME
{
	// Item attribute bits tested by IsItemATB.
	public static class ITEM_ATB
	{
		/// <summary>
		/// These are bits 0, 1 and 2, so the masks can be combined with | and tested one at a time.
		/// </summary>
		public const long USABLE_SELECT = 1L << 0;
		public const long USE_TICKET_RANDOM = 1L << 1;
		public const long USABLE_RANDOM_JOB = 1L << 2;
	}

	public static class ITEM_ATTR
	{
		/// <summary>
		/// Bit 3, clear of the three ITEM_ATB bits.
		/// </summary>
		public const long UNIQUE_ITEM = 1L << 3;
	}

	public class CHINA_VIP_INFODATA
	{
		public short i16FastBattle;
		public byte i8Battle_Repeat_Add;
		public byte i8FriendSupportNum;
		public byte i8VipLevel;
		public long i64ChinaVipPackageIDX;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public int[] i32ChinaVipPackageItemNum;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public int[] i32ChinaVipPackageItemUnique;

		/// <summary>
		/// Both package arrays get 3 entries, matching their SizeConst.
		/// </summary>
		public CHINA_VIP_INFODATA()
		{
			i32ChinaVipPackageItemNum = new int[3];
			i32ChinaVipPackageItemUnique = new int[3];
		}
	}

	public struct COLOSSEUM_MYGRADE_USERINFO
	{
		public int i32GradePoint;
	}

	public struct FACEBOOK_FRIEND_GAMEINFO
	{
	}

	public class GUILD_NAME_INFO
	{
		public long i64GuildID;
		public bool bIsGuildWar;
		public bool bIsNewbieGuild;
		public bool bIsSetImg;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szGuildName;

		public GUILD_NAME_INFO()
		{
			szGuildName = new char[21];
		}

		public bool IsValid()
		{
			// A zero or negative id means no guild.
			return i64GuildID > 0;
		}
	}

	public class ITEMGACHAINFO
	{
		public byte i8GachaType;
		public int i32ItemUnique;
		public int i32ItemNum;
		public byte i8MileType;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] strBundleName;

		public ITEMGACHAINFO()
		{
			strBundleName = new char[21];
		}
	}

	public class NEW_MAKECHAR_INFO
	{
		public long PersonID;
		public int CharKind;
		public float Speed;
		public short CharUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] CharName;
		public POS3D CharPos;
		public POS3D Direction;

		public NEW_MAKECHAR_INFO()
		{
			CharName = new char[21];
		}
	}

	public struct POS3D
	{
		public float x;
		public float y;
		public float z;
	}

	public struct SUBCHAR_INFO
	{
		/// <summary>
		/// A default SUBCHAR_INFO has this array null, so whoever fills one must allocate its 3
		/// entries first.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public int[] i32SubCharKind;
	}

	public struct TREASURE_MAPDATA
	{
		public int i32MapIndex;
	}

	/// <summary>
	/// A VIP level record: the exp the level needs and its reset, refresh and repeat limits.
	/// </summary>
	public struct VIP_INFODATA
	{
		public byte i8VipLevel;
		public long i64NeedExp;
		public byte i8BountyRefreshCount;
		public byte i8AdventureHardResetCount;
		public byte i8AgitCollectResetCount;
		public byte i8DailyDungeonResetCount;
		public short i16LuckyBoxReceiveLimit;
		public byte i8TimeShopCount;
		public short i16BattleRepeatAdd;
	}
}

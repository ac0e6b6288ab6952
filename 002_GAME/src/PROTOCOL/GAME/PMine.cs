/*
 * Request (REQ), reply (ACK) and notice (NFY) layouts for mine and troop messages, with element
 * structs for mine, status and troop entries. MarshalAs ByValArray fixes arrays inline at set
 * lengths, 9 for position slots, 21 chars for names and 5 for soldier entries, so each struct
 * keeps a set size when marshalled.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	internal struct GS_MILITARY_REMOVE_ACK
	{
		public byte SolPosType;

		public byte MilitaryUnique;
	}
	internal struct GS_MILITARY_REMOVE_REQ
	{
		public byte MilitaryUnique;
	}

	public struct GS_MILITARY_BACKMOVE_ACK
	{
		public int m_nResult;
		public short m_nMineID;
		public int m_nMode;
	}

	public struct GS_MILITARY_BACKMOVE_REQ
	{
		public long i64MineID;
		public sbyte i8MilitaryUnique;
		public byte i8Mode;
	}

	public struct GS_MILITARY_CHANGE_POS_ACK
	{
		public int i32Result;
		public byte i8Mode;
	}

	public struct GS_MILITARY_CHANGE_POS_REQ
	{
		public long i64MineID;
		public byte i8Mode;
		/// <summary>
		/// All three arrays share the fixed length 9, and marshalling rejects an embedded array
		/// whose length differs from SizeConst, so each must hold exactly 9 entries.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
		public long[] i64MilitaryPesonID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
		public byte[] i8BatchIndex;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
		public byte[] ui8MilitaryUnique;

		/// <summary>
		/// This constructor runs only on new GS_MILITARY_CHANGE_POS_REQ();
		/// default(GS_MILITARY_CHANGE_POS_REQ) or an array element leaves all three arrays null.
		/// </summary>
		public GS_MILITARY_CHANGE_POS_REQ()
		{
			i64MilitaryPesonID = new long[9];
			i8BatchIndex = new byte[9];
			ui8MilitaryUnique = new byte[9];
		}
	}

	public struct GS_MINE_GUILD_CURRENTSTATUS_INFO_GET_ACK
	{
		public byte bType;
		public int i32InfoCount;
		public int i32Page;
		public int i32TotalCount;
		public long i64RemainderCounGiveTime;
	}

	/// <summary>
	/// Declared as a class, so assigning it copies a reference and both names see the same fields.
	/// </summary>
	public class GS_MINE_MILITARY_GET_ACK
	{
		public long i64MineID;
		public byte m_nMineGrade;
		public int i32MilitaryCount;
		public byte i8GoMilitaryType;
	}

	public struct GS_MINE_OCCUPIE_USER_ITEM_GET_ACK
	{
		public int i32Result;
	}

	public struct GS_MINE_RURRYNOTIFY_NFY
	{
		public byte byMode;
		public byte i8Count;
	}

	public struct GS_MINE_SEARCH_ACK
	{
		public int i32Result;
		public long i64GuildID;
		public int i32SolListCount;
		public int i32MineInfoCount;
		public long i64TotalMoney;
		public int m_nMode;
		/// <summary>
		/// A name travels as a fixed 21-char buffer inline in the struct.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szGuildName;
	}

	/// <summary>
	/// A mine of the status list: which mine, its troops on each side, the time left and the guilds
	/// attacking and holding it.
	/// </summary>
	public struct MINE_GUILD_CURRENTSTATUS_INFO
	{
		public long i64MineID;
		public short i16MineDataID;
		public byte ui8MineGrade;
		public byte byAttackMilitaryCount;
		public byte byDefenceMilitaryCount;
		public long i64LeftTime;
		/// <summary>
		/// Both guild names use the same 21-char fixed buffer as other name fields.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szAttackGuildName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szDefenceGuildName;
	}

	/// <summary>
	/// The mine a search found.
	/// </summary>
	public struct MINE_INFO
	{
		public long i64MineID;
		public short i16MineDataID;
		public byte ui8MineGrade;
	}

	/// <summary>
	/// A troop at a mine: its user and the soldiers it lines up.
	/// </summary>
	public struct MINE_MILITARY_USER_SOLINFO
	{
		public long i64PersonID;
		public byte ui8MilitaryUnique;
		public short i16CharLevel;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
		/// <summary>
		/// Marshalling needs exactly 5 MINE_BATCH_SOLINFO entries here, so fewer soldiers still
		/// fill five.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public MINE_BATCH_SOLINFO[] SolInfo;
	}

	public class MINE_RURRYNOTIFY_NFY_SUB
	{
		public int i32ItemUnique;
	}

	public struct GS_MINE_GUILD_CURRENTSTATUS_INFO_GET_REQ
	{
		public byte i8SearchMode;
		public byte i8Page;
		public long i64GuildID;
	}
}

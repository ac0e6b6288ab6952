/*
 * Friend layouts: friend add, delete, apply, detail, list, login, logout and update, plus
 * lent-soldier set, unset, exp and reward messages. CHAR_NAME wraps a 21-char name with implicit
 * conversions to and from char[]. The reward acks report item, VIP item and money values together
 * with a total. The give-to-all ack has a byte count, and a separate sub struct holds one friend
 * id.
 */
using System;
using System.Runtime.InteropServices;
using GAME;

namespace PROTOCOL.GAME
{
	public struct CHAR_NAME
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szName;

		/// <summary>
		/// Returns the stored array itself, not a copy, so edits through the result change this
		/// name; a default CHAR_NAME yields null.
		/// </summary>
		public static implicit operator char[](CHAR_NAME kName)
		{
			return kName.szName;
		}

		/// <summary>
		/// Always allocates a fresh 21-char array and copies at most 21 chars into it. A 25-char
		/// input keeps its first 21; a 5-char input fills slots 0 to 4 and leaves 16 '\0' chars;
		/// null gives 21 '\0' chars.
		/// </summary>
		public static implicit operator CHAR_NAME(char[] szName)
		{
			CHAR_NAME kName = new CHAR_NAME();
			kName.szName = new char[21];
			if (szName != null)
				Array.Copy(szName, kName.szName, Math.Min(szName.Length, 21));
			return kName;
		}
	}

	/// <summary>
	/// Empty; it has no fields.
	/// </summary>
	public struct FRIEND_BABEL_CLEARINFO
	{
	}

	public struct GS_ADD_FRIEND_ACK
	{
		public int Result;
		public USER_FRIEND_INFO pFriend;
	}

	public struct GS_DEL_FRIEND_ACK
	{
		public int Result;
		public long i64FriendPersonID;
		public long i64HelpSolID;
	}

	public struct GS_FRIEND_APPLY_ACK
	{
		public int Result;
		/// <summary>
		/// Not allocated here; assign a 21-char array, for example through the CHAR_NAME
		/// conversion.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] Name;
	}

	/// <summary>
	/// A friend's soldiers: i16SoldierCnt GAME.SOLDIER_INFO records follow.
	/// </summary>
	public struct GS_FRIEND_DETAILINFO_ACK
	{
		public short i16SoldierCnt;
	}

	public struct GS_FRIEND_HELPSOLINFO_ACK
	{
		public byte type;
		public byte ui8HelpSol_ExpCount;
	}

	/// <summary>Asks for the friends' lent-character info; the ack carries the type back.</summary>
	public struct GS_FRIEND_HELPSOLINFO_REQ
	{
		public byte type;
	}

	public struct GS_FRIEND_HELPSOLINFO_UPDATE_NFY
	{
		public long i64FriendPersonID;
		public FRIEND_HELPSOL_INFO FriendHelpSolInfo;
	}

	public struct GS_FRIEND_HELPSOL_ADDEXP_UPDATE_NFY
	{
		public long i64FriendPersonID;
		public long i64SolID;
		public long i64AddExp;
	}

	public struct GS_FRIEND_HELPSOL_REWARD_GET_ACK
	{
		public int i32Result;
		public long i64FriendPersonID;
		public long i64SolID;
		public int i32VipItemNum;
		public int i32ItemUnique;
		public int i32VipItemUnique;
		public long i64GiveMoney;
		public byte byRewardType;
		public int i32ItemNum;
		public long i64CharDetailCount_HelpSolGiveItem;
		public long i64TotalMoney;
	}

	/// <summary>Takes the reward a friend sent; GS_FRIEND_HELPSOL_REWARD_GET_ACK answers.</summary>
	public struct GS_FRIEND_HELPSOL_REWARD_GET_REQ
	{
		public long i64FriendPersonID;
	}

	/// <summary>Takes every reward the friends sent; GS_FRIEND_HELPSOL_REWARD_GET_ALL_ACK answers.</summary>
	public struct GS_FRIEND_HELPSOL_REWARD_GET_ALL_REQ
	{
	}

	public struct GS_FRIEND_HELPSOL_REWARD_GET_ALL_ACK
	{
		public int i32Result;
		public int i32ItemUnique;
		public int i32ItemNum;
		public int i32VipItemNum;
		public int i32VipItemUnique;
		public long i64GiveMoney;
		public long i64TotalMoney;
		public long i64CharDetailCount_HelpSolGiveItem;
		/// <summary>
		/// Declared with 30 slots each for friend ids and soldier ids, but not allocated here.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
		public long[] i64FriendPersonID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
		public long[] i64SolID;
	}

	/// <summary>Gives a friend a reward; GS_FRIEND_HELPSOL_REWARD_GIVE_TO_FRIEND_ACK answers.</summary>
	public struct GS_FRIEND_HELPSOL_REWARD_GIVE_TO_FRIEND_REQ
	{
		public long i64FriendPersonID;
	}

	public struct GS_FRIEND_HELPSOL_REWARD_GIVE_TO_FRIEND_ACK
	{
		public long i64FriendPersonID;
	}

	public struct GS_FRIEND_HELPSOL_REWARD_GIVE_TO_FRIEND_ALL_ACK
	{
		public int i32Result;
		/// <summary>
		/// Count as one byte, 0 to 255; the struct has no field for the entries.
		/// </summary>
		public byte i8Count;
	}

	public struct GS_FRIEND_HELPSOL_REWARD_GIVE_TO_FRIEND_ALL_ACK_SUB
	{
		public long i64FriendPersonID;
	}

	public struct GS_FRIEND_HELPSOL_REWARD_INFO_UPDATE_NFY
	{
		public long i64FriendPersonID;
	}

	public struct GS_FRIEND_HELPSOL_SET_ACK
	{
		public int i32Result;
		public long i64FriendPersonID;
		public long i64SolID;
	}

	/// <summary>
	/// Has the same fields as GS_FRIEND_HELPSOL_REWARD_GET_ACK but in a different order, so the two
	/// layouts are not interchangeable when marshaled sequentially.
	/// </summary>
	public struct GS_FRIEND_HELPSOL_UNSET_ACK
	{
		public int i32Result;
		public long i64SolID;
		public long i64FriendPersonID;
		public int i32VipItemNum;
		public int i32ItemUnique;
		public int i32VipItemUnique;
		public int i32ItemNum;
		public byte byRewardType;
		public long i64CharDetailCount_HelpSolGiveItem;
		public long i64GiveMoney;
		public long i64TotalMoney;
	}

	public struct GS_FRIEND_HELPSOL_USE_NFY
	{
		public long i64FriendPersonID;
		public byte ui8HelpSolUse;
	}

	public struct GS_FRIEND_LIST_NFY
	{
		/// <summary>
		/// Byte count of friends, 0 to 255; the friend records are not fields here.
		/// </summary>
		public byte byFriendInfoCount;
	}

	public struct GS_FRIEND_LOGIN_NFY
	{
		public USER_FRIEND_INFO FriendInfo;
	}

	public struct GS_FRIEND_LOGOUT_NFY
	{
		public USER_FRIEND_INFO FriendInfo;
	}

	public struct GS_FRIEND_UPDATE_NFY
	{
		public USER_FRIEND_INFO FriendInfo;
	}
}

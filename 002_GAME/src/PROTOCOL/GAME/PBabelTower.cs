/*
 * Babel tower party message layouts: opening or entering a room, readying, leaving or being
 * kicked, setting battle positions, changing slot types and level limits, inviting friends and
 * reading clear info. Rooms are addressed by nBabelRoomIndex, and person and soldier IDs are
 * longs. Mode and result fields travel as a byte or int and are read through the nested MODE or
 * RESULT enums by cast. Structs use the default sequential layout, so declaration order is the
 * marshaled field order.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	/// <summary>
	/// A member slot of a room; held in an array its szCharName stays null until assigned, since
	/// struct array elements are zeroed without running any constructor.
	/// </summary>
	public struct BABELTOWER_PERSON_INFO
	{
		public long nPartyPersonID;
		public int nCharKind;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
		public short nLevel;
		public bool bReady;
		public byte nSlotType;
	}

	public struct GS_BABELTOWER_BATTLEPOS_REFLASH_ACK
	{
		public int nSolCount;
	}

	/// <summary>
	/// Fields come in pairs, a plain one and a Move-prefixed one of the same type, so one answer
	/// carries the values of two soldiers.
	/// </summary>
	public struct GS_BABELTOWER_BATTLEPOS_SET_ACK
	{
		public long nSolID;
		public long nMovePersonID;
		public long nPersonID;
		public long nMoveSolID;
		public bool bCostumeOn;
		public bool bMoveCostumeOn;
		public long i64DemiGodFightPower;
		public long i64MoveDemiGodFightPower;
		public int nBattlePos;
		public int nCharKind;
		public int nCostumeUnique;
		public long nFightPower;
		public int nFlyCharLevel;
		public int nMoveBattlePos;
		public int nMoveCharKind;
		public int nMoveCostumeUnique;
		public long nMoveFightPower;
		public int nMoveFlyCharLevel;
		public byte nType;
	}

	public struct GS_BABELTOWER_BATTLEPOS_SET_REQ
	{
		public long nLeaderPersonID;
		public long nFriendPersonID;
		public long nSolID;
		public int nBabelRoomIndex;
		public byte nType;
		public bool bRecommandFriend;
		public byte nBattlePos;
		public int nCharKind;
	}

	/// <summary>
	/// Level limits as shorts; with sequential layout, keeping nMaxLevel before nMinLevel keeps the
	/// marshaled order.
	/// </summary>
	public struct GS_BABELTOWER_CHANGE_CHECKLEVEL_ACK
	{
		public short nMaxLevel;
		public short nMinLevel;
	}

	public struct GS_BABELTOWER_CHANGE_SLOTTYPE_ACK
	{
		public int pos;
		public byte change_type;
	}

	public struct GS_BABELTOWER_CHANGE_SLOTTYPE_REQ
	{
		public byte change_type;
		public int nBabelRoomIndex;
		public int pos;
	}

	public struct GS_BABELTOWER_CLEARINFO_GET_ACK
	{
		public int count;
		public int rankinfo_count;
	}

	public struct GS_BABELTOWER_CLEARINFO_SET_ACK
	{
		public short floor;
		public short floortype;
		public bool bTreasure;
		public int clearinfo;
		public short column;
		public byte rank;
		public byte subfloor;
	}

	public class GS_BABELTOWER_GOLOBBY_ACK
	{
		public int result;
		public long nLeaderPersonID;
		public long nEnterPersonID;
		public short babel_floor;
		public short i16babel_floortype;
		public short babel_subfloor;
		public short i16BountyHuntUnique;
		public int i32BountyHuntKind;
		public short i16BountyHuntPage;
		public short nBabelRoomIndex;
		public short nMaxLevel;
		public short nMinLevel;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public BABELTOWER_PERSON_INFO[] stBabelPersonInfo;

		public GS_BABELTOWER_GOLOBBY_ACK()
		{
			// Four member slots; as struct elements they are zeroed, not constructed, so their
			// names need assigning.
			stBabelPersonInfo = new BABELTOWER_PERSON_INFO[4];
		}

		/// <summary>
		/// Values run 0 to 7 in declaration order and the int result is compared against them by
		/// cast, so adding one in the middle would renumber the rest.
		/// </summary>
		public enum RESULT
		{
			SUCCESS,
			BABELTOWER_ENTER_NOROOM,
			BABELTOWER_ENTER_NOPLACE,
			BABELTOWER_ENTER_TOWERMAX,
			BABELTOWER_NOT_ENOUGH_STAMINA,
			BABELTOWER_OPEN_ALREADY_OPENED,
			BABELTOWER_OPEN_NOMONEY,
			BABELTOWER_ALTER_ALREADY_CHANGED_SLOT
		}
	}

	public struct GS_BABELTOWER_GOLOBBY_REQ
	{
		public long nPersonID;
		public int babel_floor;
		public int babel_subfloor;
		public short i16BountyHuntPage;
		public int i32BountyHuntKind;
		/// <summary>
		/// A byte holding a MODE value: OPEN is 0 and ENTER is 1.
		/// </summary>
		public byte mode;
		public int Babel_FloorType;
		public short i16BountyHuntUnique;

		/// <summary>Open a room of the stage (nPersonID 0), or enter the open room of nPersonID.</summary>
		public enum MODE
		{
			OPEN,
			ENTER
		}
	}

	public class GS_BABELTOWER_INVITE_FRIEND_ACK
	{
		public int Result;
		public long ReqPersonID;
		public long InvitePersonID;
		public int nReqPersonWorldID;
		public int ReqPersonCHID;
		public short floor;
		public short floortype;
		public short i16BountyHuntUnique;
		public short sub_floor;
		public short i16NewBountyPage;
		public int i32NewBountyKind;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] ReqPersonName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] InvitePersonName;

		public GS_BABELTOWER_INVITE_FRIEND_ACK()
		{
			// Both names are sized to 21 chars, the name length used across these messages.
			ReqPersonName = new char[21];
			InvitePersonName = new char[21];
		}
	}

	public struct GS_BABELTOWER_INVITE_FRIEND_AGREE_ACK
	{
		public int Result;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szname;
	}

	public struct GS_BABELTOWER_INVITE_FRIEND_AGREE_REQ
	{
		public int ChannelID;
		public long PersonID;
		public int WorldID;
		public bool bAccept;
		public bool bMoveWorld;
		public int nInvite;
	}

	public struct GS_BABELTOWER_INVITE_RNDUSERLIST_NFY
	{
		public int invite_count;
	}

	public struct GS_BABELTOWER_LEAVE_ACK
	{
		public long nLeavePersonID;
		public int nSolCount;
		public int mode;

		/// <summary>
		/// LEAVE is 0 and KICK is 1; the answer carries this as an int and the request as a byte,
		/// so both need a cast.
		/// </summary>
		public enum MODE
		{
			LEAVE,
			KICK
		}
	}

	public struct GS_BABELTOWER_LEAVE_REQ
	{
		public long nLeavePersonID;
		public byte mode;
		public int nBabelRoomIndex;
	}

	public struct GS_BABELTOWER_OPENROOMLIST_GET_ACK
	{
		public int count;
	}

	public struct GS_BABELTOWER_OPENROOMLIST_GET_REQ
	{
		public short i16FloorType;
	}

	public struct GS_BABELTOWER_READY_ACK
	{
		public long nPersonID;
		public bool bReady;
	}

	public struct GS_BABELTOWER_READY_REQ
	{
		public long nPersonID;
		public bool bReady;
		public int nBabelRoomIndex;
	}

	public struct GS_BABELTOWER_START_REQ
	{
		public long nPersonID;
		public int nBabelRoomIndex;
		public int nCombinationUnique;
	}
}

/*
 * Declares the myth raid records for entering the lobby, its slot and battle-position changes,
 * readiness, leaving and starting. GS_MYTHRAID_GOLOBBY_ACK holds the party as a fixed list of four
 * MYTHRAID_PERSON_INFO entries, which it allocates in its constructor. The battle-position, slot,
 * leave, ready and start requests each carry nMythRaidRoomIndex to name the room they act on.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	/// <summary>
	/// bReady marshals as a four-byte BOOL. With no constructor, szCharName stays null in every new
	/// instance, including the four that GS_MYTHRAID_GOLOBBY_ACK allocates.
	/// </summary>
	public struct MYTHRAID_PERSON_INFO
	{
		public long nPartyPersonID;
		public int nCharKind;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
		public short nLevel;
		public bool bReady;
		public byte nSlotType;
		public short i16GuardianAngel;
	}

	/// <summary>
	/// Each own-side field has an nMove or i64Move counterpart of the same type, so the ack holds
	/// two matching sets of soldier fields.
	/// </summary>
	public struct GS_MYTHRAID_BATTLEPOS_SET_ACK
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
		public int nFlyLevel;
		public int nMoveBattlePos;
		public int nMoveCharKind;
		public int nMoveCostumeUnique;
		public long nMoveFightPower;
		public int nMoveFlyLevel;
		public byte nType;
	}

	public struct GS_MYTHRAID_BATTLEPOS_SET_REQ
	{
		public long nLeaderPersonID;
		public long nSolID;
		public int nMythRaidRoomIndex;
		public byte nType;
		public byte nBattlePos;
		public int nCharKind;
	}

	public struct GS_MYTHRAID_CHANGE_SLOTTYPE_REQ
	{
		public byte change_type;
		public int nMythRaidRoomIndex;
		public int pos;
	}

	public struct GS_MYTHRAID_CHARINFO_REQ
	{
		public bool isResult;
		public long nPersonID;
		public bool isParty;
		public int type;
	}

	public class GS_MYTHRAID_GOLOBBY_ACK
	{
		public int result;
		public long nLeaderPersonID;
		public long nEnterPersonID;
		public int enumDifficulty;
		public int nBabelRoomIndex;
		public byte i8DemiGodSeason;
		public byte i8DemiGod_BanUnique;
		public byte i8OpenRaidType;
		public byte i8Season;
		public short nMaxLevel;
		public short nMinLevel;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public MYTHRAID_PERSON_INFO[] stMythRaidPersonInfo;

		/// <summary>
		/// Creates four default entries. As structs they exist at once rather than being null, but
		/// each entry's szCharName still needs assigning.
		/// </summary>
		public GS_MYTHRAID_GOLOBBY_ACK()
		{
			stMythRaidPersonInfo = new MYTHRAID_PERSON_INFO[4];
		}
	}

	public struct GS_MYTHRAID_GOLOBBY_REQ
	{
		public int enumDifficulty;
	}

	public struct GS_MYTHRAID_OPENINFO_GET_REQ
	{
	}

	public struct GS_MYTHRAID_GUARDIANSELECT_REQ
	{
		public short i16SelectedGuardianUnique;
	}

	public struct GS_MYTHRAID_LEAVE_REQ
	{
		public long nLeavePersonID;
		public byte mode;
		public int nMythRaidRoomIndex;
	}

	public struct GS_MYTHRAID_READY_REQ
	{
		public long nPersonID;
		public bool bReady;
		public int nMythRaidRoomIndex;
	}

	public struct GS_MYTHRAID_START_REQ
	{
		public long nPersonID;
		public int nCombinationUnique;
		public int nMythRaidRoomIndex;
	}
}

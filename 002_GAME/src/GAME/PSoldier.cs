/*
 * Soldier records. SOLDIER_INFO keeps one soldier's identity, position, level and exp, with Init
 * to clear it and Set to copy it, while the other types carry a sub-data pair, a demigod-knight
 * link and an update with four knight slots.
 */
using System.Runtime.InteropServices;
using PROTOCOL.GAME;

namespace GAME
{
	public class SOLDIER_DEMIGOD_KNIGHT
	{
		public long i64DemigodKnightSolID;
		public long i64SolID;
	}

	public class SOLDIER_INFO
	{
		public long SolID;
		public long nFriendPersonID;
		public byte Grade;
		public int CharKind;
		/// <summary>
		/// A byte position type: 0 ready, 1 battle, 5 warehouse, as eSOL_POSTYPE numbers them.
		/// </summary>
		public byte SolPosType;
		public byte SolPosIndex;
		public byte MilitaryUnique;
		public short Level;
		public int BattlePos;
		public long Exp;
		public int nInitiativeValue;
		public int SolStatus;

		public void Init()
		{
			SolID = 0;
			nFriendPersonID = 0;
			Grade = 0;
			CharKind = 0;
			SolPosType = 0;
			SolPosIndex = 0;
			MilitaryUnique = 0;
			Level = 0;
			BattlePos = 0;
			Exp = 0;
			nInitiativeValue = 0;
			SolStatus = 0;
		}

		/// <summary>
		/// Copies all twelve fields, so later changes to kInfo don't reach this object; ref passes
		/// only the reference.
		/// </summary>
		public void Set(ref SOLDIER_INFO kInfo)
		{
			SolID = kInfo.SolID;
			nFriendPersonID = kInfo.nFriendPersonID;
			Grade = kInfo.Grade;
			CharKind = kInfo.CharKind;
			SolPosType = kInfo.SolPosType;
			SolPosIndex = kInfo.SolPosIndex;
			MilitaryUnique = kInfo.MilitaryUnique;
			Level = kInfo.Level;
			BattlePos = kInfo.BattlePos;
			Exp = kInfo.Exp;
			nInitiativeValue = kInfo.nInitiativeValue;
			SolStatus = kInfo.SolStatus;
		}
	}

	public class SOLDIER_SUBDATA
	{
		public long nSolID;
		public int nSubDataType;
		public int nSubDataValue;
	}

	public struct SOLDIER_UPDATE_INFO
	{
		public long nSolID;
		public int nUpdateData;
		public long nUpdateData2;
		public int nUpdateType;
		/// <summary>
		/// The three knight arrays are null in a default struct, so fill them with 4 entries each.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public short[] i16KnightLevel;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public long[] i64KnightExp;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public long[] i64KnightSolID;
	}
}

/*
 * Time-dungeon messages. The start request sends the chosen combination, level and dungeon, plus
 * six battle positions and six soldier IDs, 102 bytes in all.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public class GS_TIMEDUNGEON_INFO_ACK
	{
		public byte i8TimeDungeonInfoCount;
		public byte i8TimeDungeonplayCount;
	}

	public struct GS_TIMEDUNGEON_INFO_REQ
	{
	}

	public class GS_TIMEDUNGEON_START_ACK
	{
		public int i32Result;
	}

	public struct GS_TIMEDUNGEON_START_REQ
	{
		public int i32CombinationUnique;
		public byte i8TimeDungeonLevel;
		public byte i8TimeDungeonUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] arri64BattlePos;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] arri64SolID;

		/// <summary>
		/// The constructor gives a new request six zeroed slots in each array; MarshalAs SizeConst,
		/// not this allocation, fixes the wire length.
		/// </summary>
		public GS_TIMEDUNGEON_START_REQ()
		{
			arri64BattlePos = new long[6];
			arri64SolID = new long[6];
		}
	}
}

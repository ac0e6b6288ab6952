/*
 * Initiative settings per soldier. A sub entry holds a soldier id, a value and a skill-only byte,
 * and the two set acks carry either a sub count or four 16-slot arrays.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct CONTENTS_INITIATIVE_INFO_NEWEXPLORATION_SET_SUB
	{
		public long i64SolID;
		public int i32InitiativeValue;
		public byte i8OnlySkill;
	}

	public struct GS_CONTENTS_INITIATIVE_INFO_NEWEXPLORATION_SET_ACK
	{
		public int i32Result;
		public int i32SubCount;
	}

	public struct GS_CONTENTS_INITIATIVE_INFO_SET_ACK
	{
		public int i32Result;
		/// <summary>
		/// All four arrays are declared with 16 slots, but nothing here allocates them.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
		public int[] i32BattleRoomType;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
		public long[] i64SolID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
		public int[] i32InitiativeValue;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
		public byte[] ui8OnlySkill;
	}
}

/*
 * Holds replies about another character: a soldier base-info load result with counts, and an
 * info-permit reply carrying a fixed-length name and intro text.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct GS_LOAD_OTHERCHAR_SOLDIER_BASEINFO_ACK
	{
		public int Result;
		public int NumSolSubData;
		public short i16SoldierCnt;
	}

	public struct GS_OTHERCHAR_INFO_PERMIT_ACK
	{
		public int Result;
		public long i64TargetPersonID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] Name;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
		public char[] szIntroMsg;
	}
}

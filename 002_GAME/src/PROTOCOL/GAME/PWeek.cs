/*
 * Weekly soldier-combination messages. Each info record is 12 bytes, and the list notification
 * always sends five of them, 60 bytes, zero-filled where the array is shorter or null.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct WEEK_SOLCOMBINATION_INFO
	{
		public int i32CombinationUnique;
		public long i64RefreshTime;
	}

	public struct GS_WEEK_SOLCOMBINATION_LIST_NFY
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public WEEK_SOLCOMBINATION_INFO[] sSolCombinationInfo;
	}

	public struct GS_WEEK_SOLCOMBINATION_REFRESH_TIME_SET_NFY
	{
		public WEEK_SOLCOMBINATION_INFO sSolCombinationInfo;
	}
}

/*
 * Holds soldier awakening replies: a try-info count, a reset result with one sub-data type and
 * value, and a stat result with four stats and three type/value pairs.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct GS_SOLAWAKENING_ACK
	{
	}

	public struct GS_SOLAWAKENING_INFO_ACK
	{
		public int i32TryInfoCount;	// AWAKENING_TRY_INFO records that follow
	}

	public struct GS_SOLAWAKENING_RESET_ACK
	{
		public int i32Result;
		public long i64SolID;
		public int i32SolSubDataType;
		public long i64SolSubDataValue;

		public enum eRESULT
		{
			/// <summary>
			/// SUCCESS is implicitly 0, the only value this enum defines.
			/// </summary>
			SUCCESS
		}
	}

	public struct GS_SOLAWAKENING_STAT_ACK
	{
		public int i32Result;
		public long i64SolID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public int[] i32AwakeningStat;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public int[] i32SolSubDataType;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public long[] i64SolSubDataValue;

		/// <summary>
		/// Sizes each array to its SizeConst (4, 3, 3); only an explicit new runs this constructor.
		/// </summary>
		public GS_SOLAWAKENING_STAT_ACK()
		{
			i32AwakeningStat = new int[4];
			i32SolSubDataType = new int[3];
			i64SolSubDataValue = new long[3];
		}

		public enum eRESULT
		{
			SUCCESS
		}
	}
}

using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct GS_BABELABYSS_CLEAR_REWARD_NFY
	{
		public int i32Result;
		public long i64ClearGold;
		public long i64TotalGold;
		public short i16Floor;
	}

	public struct GS_BABELABYSS_DAILYREWARD_GET_REQ
	{
	}

	public class GS_BABELABYSS_GOLOBBY_ACK
	{
		public short i16Floor;
		public int i32RoomIndex;
	}

	public struct GS_BABELABYSS_GOLOBBY_REQ
	{
		public short i16Floor;
	}

	public struct GS_BABELABYSS_LOBBYLEAVE_REQ
	{
		public long i64PersonID;
	}

	public struct GS_BABELABYSS_RESULT_NFY
	{
		public short i16NumItems;
		public byte i8NumSoldiers;
	}

	public struct GS_BABELABYSS_START_REQ
	{
		public int i32CombinationUnique;
		public short i16Floor;
		public int i32RoomIndex;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public long[] i64SolID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public byte[] i8BattlePos;

		public GS_BABELABYSS_START_REQ()
		{
			i64SolID = new long[5];
			i8BattlePos = new byte[5];
		}
	}
}

/*
 * Colosseum layouts: soldier counts and kinds for batches and support soldiers, grade points, a
 * paged rank list, a record count, and a start result with a mode byte.
 */
namespace PROTOCOL.GAME
{
	public struct COLOSSEUM_SUPPORTSOLDIER
	{
		public int i32CharKind;
	}

	public struct GS_COLOSSEUM_BATCH_SOLDIERLIST_ACK
	{
		/// <summary>
		/// A short count only; the struct has no field for the soldiers.
		/// </summary>
		public short i16SolCount;
	}

	public struct GS_COLOSSEUM_BATCH_SOLDIERLIST_KIND
	{
		public int i32SolKind;
	}

	public struct GS_COLOSSEUM_MY_GRADEPOINT_NFY
	{
		public int i32ColosseumGradePoint;
		public int i32ColosseumWinCount;
	}

	public struct GS_COLOSSEUM_RANKINFO_GET_ACK
	{
		public int i32Result;
		public int TopGuildRank;
		public byte byRank_GetType;
		public int count;
		public int i32Page;
	}

	public struct GS_COLOSSEUM_RECORD_LIST_GET_ACK
	{
		public int Recordcount;
	}

	public struct GS_COLOSSEUM_START_ACK
	{
		public int i32Result;
		public byte byMode;
	}

	public struct GS_COLOSSEUM_SUPPORTSOL_INFO_ACK
	{
		public short i16SolCount;
		public byte i8Ally;
	}
}

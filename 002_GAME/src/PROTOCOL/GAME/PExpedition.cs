/*
 * Expedition layouts: military checks, current status, detail, back-move, occupy item, search and
 * start acks. Several carry only a result code. The start ack and the check notice hold 15-slot
 * soldier arrays that no code here allocates.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	/// <summary>
	/// Empty; it has no fields.
	/// </summary>
	public struct EXPEDITION_CURRENT_STATE_INFO
	{
	}

	public struct GS_EXPEDITION_CHAR_MILITARY_CHECK_NFY
	{
		public byte byExpeditionMilitaryUniq;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
		public long[] i64SolID;
	}

	public struct GS_EXPEDITION_CURRENTSTATUS_INFO_GET_ACK
	{
		public int i32InfoCount;
	}

	public struct GS_EXPEDITION_CURRENTSTATUS_INFO_GET_REQ
	{
	}

	public class GS_EXPEDITION_DETAILINFO_ACK
	{
		public int i32Result;
	}

	public struct GS_EXPEDITION_MILITARY_BACKMOVE_ACK
	{
		public int i32Result;
	}

	public struct GS_EXPEDITION_OCCUPY_ITEM_GET_ACK
	{
		public int i32Result;
	}

	public struct GS_EXPEDITION_RERRY_NOTIFY_NFY
	{
		public short i16ExpeditionCreateDataID;
		public int i32ItemNum;
		public byte ui8ExpeditionMilitaryUniq;
	}

	public struct GS_EXPEDITION_SERACH_ACK
	{
		public int i32Result;
		public short i16ExpeditionCreateDataID;
		public short i16MonLevel;
		public int i32MineNum;
		public int i32MonPlunderItemNum;
		public byte ui8ExpeditionGrade;
	}

	public struct GS_EXPEDITION_START_ACK
	{
		public int i32Result;
		public byte ui8ExpeditionMilitaryUniq;
		/// <summary>
		/// A 64-bit running total kept alongside the result.
		/// </summary>
		public long i64TotalCount_ExpeditionDayjoin;
		/// <summary>
		/// Three arrays with 15 slots each, the same size as i64SolID in the military check notice.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
		public long[] i64SolID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
		public short[] i16BattlePos;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
		public byte[] i8SolPosIndex;
	}
}

/*
 * Batch buff line-ups: a slot ID with twelve soldier IDs, sent in a set request and returned in
 * its answer.
 */
using System;
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public class BATCH_BUFF_INFO
	{
		public byte i8SlotID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
		public long[] i64BatchSolID;

		public BATCH_BUFF_INFO()
		{
			i64BatchSolID = new long[12];
		}

		public void Set(BATCH_BUFF_INFO kInfo)
		{
			i8SlotID = kInfo.i8SlotID;
			// Copies the slot ID and all twelve IDs by value, so later changes to kInfo leave this
			// one alone; kInfo's array must hold at least twelve entries or Array.Copy throws.
			Array.Copy(kInfo.i64BatchSolID, i64BatchSolID, i64BatchSolID.Length);
		}
	}

	public struct GS_BATCH_BUFF_GET_ACK
	{
		public int i32SubCount;
	}

	public struct GS_BATCH_BUFF_GET_REQ
	{
		public byte i8Type;
	}

	public class GS_BATCH_BUFF_SET_ACK
	{
		public int i32Result;
		public BATCH_BUFF_INFO BatchBuffInfo;

		public GS_BATCH_BUFF_SET_ACK()
		{
			BatchBuffInfo = new BATCH_BUFF_INFO();
		}
	}

	public struct GS_BATCH_BUFF_SET_REQ
	{
		public BATCH_BUFF_INFO BatchBuffInfo;

		public GS_BATCH_BUFF_SET_REQ()
		{
			// Runs only on an explicit new; a default value leaves BatchBuffInfo null.
			BatchBuffInfo = new BATCH_BUFF_INFO();
		}
	}
}

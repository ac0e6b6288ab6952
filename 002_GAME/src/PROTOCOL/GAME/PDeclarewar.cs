/*
 * Guild war declaration messages: list, set-target and cancel requests with their acks. The set
 * and cancel acks share one layout: a result, a guild id, declare and start times split into day,
 * hour and minute, and a 21-char enemy guild name.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct GS_DECLAREWAR_CANCEL_ACK
	{
		public int i32Result;
		public long i64GuildID;
		public int bDaclareDay;
		/// <summary>
		/// Hour and minute are bytes, while the day is an int.
		/// </summary>
		public byte bDaclareHour;
		public byte bDaclareMin;
		public int bDeclareWarStartDay;
		public byte bDeclareWarStartHour;
		public byte bDeclareWarStartMin;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] strEnemyGuildName;
	}

	public struct GS_DECLAREWAR_LIST_ACK
	{
		public short i16Count;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] strTargetGuildName;
	}

	public struct GS_DECLAREWAR_SET_TARGET_ACK
	{
		public int i32Result;
		public long i64GuildID;
		public int bDaclareDay;
		public byte bDaclareHour;
		public byte bDaclareMin;
		public int bDeclareWarStartDay;
		public byte bDeclareWarStartHour;
		public byte bDeclareWarStartMin;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] strEnemyGuildName;
	}

	public struct GS_DECLAREWAR_LIST_REQ
	{
	}

	/// <summary>
	/// War declared on the guild picked in the list.
	/// </summary>
	public struct GS_DECLAREWAR_SET_TARGET_REQ
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] strEnemyGuildName;

		/// <summary>
		/// Only new GS_DECLAREWAR_SET_TARGET_REQ() runs this; default(...) leaves the name null.
		/// </summary>
		public GS_DECLAREWAR_SET_TARGET_REQ()
		{
			strEnemyGuildName = new char[21];
		}
	}

	public struct GS_DECLAREWAR_CANCEL_REQ
	{
	}
}

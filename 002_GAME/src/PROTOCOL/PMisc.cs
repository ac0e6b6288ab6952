/*
 * Assorted records: event info pages and data, the login result and result codes, costume and
 * challenge state, an arena record request, a legion comment reply and a SOLGUIDE entry.
 */
using System.Runtime.InteropServices;
using GAME;
using PROTOCOL.GAME;

namespace PROTOCOL
{
	public struct NEW_EVENTINFO_PAGE
	{
		public byte i8PageOnOff;
		public int i32TextKey;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
		public char[] szTexturekey;
	}

	public enum LOGIN_USER_ACK_RESULT
	{
		/// <summary>
		/// Enum order sets the values: success is 0 and invalid user id is 1.
		/// </summary>
		LOGIN_USER_ACK_SUCCESS,
		LOGIN_USER_ACK_INVALID_USERID
	}

	public enum RESULT_CODE
	{
		RESULT_SUCCESS_00 = 0
	}

	public class COSTUME_INFO
	{
		public byte bCostumeOn;
	}

	public class Challenge_Data
	{
		public short i16ChallengeValue;
		public byte ui8GetReward;
		public short i16ChallengeUnique;

		/// <summary>
		/// Set takes unique, value and reward, an order that differs from the fields' declaration
		/// order.
		/// </summary>
		public void Set(short i16Unique, short i16Value, byte ui8Reward)
		{
			i16ChallengeUnique = i16Unique;
			i16ChallengeValue = i16Value;
			ui8GetReward = ui8Reward;
		}
	}

	public struct GS_ARENA_RECORD_REQ
	{
		public long i64PersonID;
	}

	public struct GS_LEGION_COMMENT_SET_ACK
	{
		public int i32Result;
		public short i16DataID;
		public byte i8LegionMode;
	}

	public class NEW_EVENTINFO_DATA
	{
		public byte i8ShowType;
		public short i16EventUnique;
		public byte i8Sort;
		public int i32TitleTextKey;
		public byte i8ListOnOff;
		/// <summary>
		/// Each event has 10 page slots, and the constructor allocates all 10. Each slot is a
		/// NEW_EVENTINFO_PAGE struct whose szTexturekey stays null until it is set.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public NEW_EVENTINFO_PAGE[] arrPageInfo;

		public NEW_EVENTINFO_DATA()
		{
			arrPageInfo = new NEW_EVENTINFO_PAGE[10];
		}
	}

	public class SOLGUIDE_DATA
	{
		public int i32CharKind;
	}
}

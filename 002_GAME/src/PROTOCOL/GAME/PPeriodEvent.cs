/*
 * Lays out period-event messages made only of scalar fields; several carry counts, event types,
 * and init or reward types, but none holds an array.
 */
namespace PROTOCOL.GAME
{
	public struct GS_PERIOD_EVENT_ADD_NFY
	{
	}

	public struct GS_PERIOD_EVENT_CURRENT_NFY
	{
		public byte i8Count;
	}

	public struct GS_PERIOD_EVENT_DAILY_USER_DATA_GET_NFY
	{
		/// <summary>
		/// Only the two counts travel in this struct; any reward or user records they count are not
		/// fields here.
		/// </summary>
		public int i32RewardDataCount;
		public int i32UserDataCount;
	}

	public struct GS_PERIOD_EVENT_DAU_GET_ACK
	{
		public int i32Dau;
		public byte i8EventType;
	}

	public struct GS_PERIOD_EVENT_DAU_GET_REQ
	{
		public byte i8EventType;
	}

	public struct GS_PERIOD_EVENT_DEL_NFY
	{
		public byte i8Type;
	}

	public struct GS_PERIOD_EVENT_DETAIL_UPDATE_NFY
	{
		public long i64PersonID;
		public byte i8EventType;
	}

	/// <summary>
	/// Has the same two int fields in the same order as GS_PERIOD_EVENT_DAILY_USER_DATA_GET_NFY.
	/// </summary>
	public struct GS_PERIOD_EVENT_PERIOD_USER_DATA_GET_NFY
	{
		public int i32RewardDataCount;
		public int i32UserDataCount;
	}

	public struct GS_PERIOD_EVENT_USER_DATA_DAILY_INIT_NFY
	{
	}

	public struct GS_PERIOD_EVENT_USER_DATA_DELETE_NFY
	{
		public byte i8Schedule;
		public byte i8Type;
	}

	public struct GS_PERIOD_EVENT_USER_DATA_SET_NFY
	{
		public int i32EventType;
		public int i32InitType;
		public int i32ParamType;
		public int i32ParamValue;
	}

	public struct GS_PERIOD_EVENT_USER_REWARD_DATA_SET_ACK
	{
		public int i32EventType;
		public int i32InitType;
		public int i32RewardType;
	}

	/// <summary>
	/// Has the same three int fields, in the same order, as
	/// GS_PERIOD_EVENT_USER_REWARD_DATA_SET_ACK.
	/// </summary>
	public struct GS_PERIOD_EVENT_USER_REWARD_DATA_SET_REQ
	{
		public int i32EventType;
		public int i32InitType;
		public int i32RewardType;
	}
}

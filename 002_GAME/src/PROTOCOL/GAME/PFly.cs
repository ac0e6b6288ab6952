/*
 * Fly experience messages. An info class holding an int exp is wrapped by the info notice and the
 * level-up ack, and an exp-up request carries a count.
 */
namespace PROTOCOL.GAME
{
	public class CHAR_FLY_INFO
	{
		public int i32Exp;
	}

	public class GS_FLY_EXP_UP_ACK
	{
		public int i32Result;
		public int i32ResultFlyExp;
	}

	public struct GS_FLY_EXP_UP_REQ
	{
		public int i32ExpUpCount;
	}

	public class GS_FLY_INFO_NFY
	{
		public CHAR_FLY_INFO FlyInfo;
	}

	public class GS_FLY_LEVEL_UP_ACK
	{
		public int i32Result;
		public CHAR_FLY_INFO flyInfo;
	}

	public struct GS_FLY_LEVEL_UP_REQ
	{
	}
}

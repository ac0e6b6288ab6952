/*
 * Declares the request and reply for reinforcing an item skill. Both carry RepairType and
 * i8AutoMode; the reply adds the base item, the result type, the skill level and the money left.
 */
namespace PROTOCOL.GAME
{
	public struct GS_ITEMSKILL_REINFORCE_ACK
	{
		public long i64BaseItemID;
		public int RessultType;
		public long LeftMoney;
		public int RepairType;
		public int SkillLevel;
		public byte i8AutoMode;
	}

	public struct GS_ITEMSKILL_REINFORCE_REQ
	{
		public long SolID;
		public byte i8UseProtectitem;
		public int RepairType;
		public int SrcItemPos;
		public int SrcItemUnique;
		public int SrcPosType;
		public byte i8AgitNpc;
		public byte i8AutoMode;
	}
}

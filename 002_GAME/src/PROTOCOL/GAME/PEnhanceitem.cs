/*
 * Enhance-item results: one returns leftover money and the upgrade type, the other a source
 * position.
 */
namespace PROTOCOL.GAME
{
	public struct GS_ENHANCEITEM_ACK
	{
		public int Result;
		public long LeftMoney;
		public int UpgradeType;
	}

	public struct GS_ENHANCEITEM_EXTRA_ACK
	{
		public int Result;
		public int SrcPosType;
		public int SrcItemPos;
	}
}

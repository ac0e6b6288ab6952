/*
 * Message layouts for the BF group. Most hold one to three int fields, such as counts, a turn
 * power number or a char unique, and five have no fields at all.
 */
namespace PROTOCOL.GAME
{
	public struct GS_BF_ANGELANGERLYPOINT_NFY
	{
		public int nNowAngerAngerlyPoint;
	}

	public struct GS_BF_CHARINFO_LIST_NFY
	{
		/// <summary>
		/// Carries only the count; the struct has no field for the entries themselves.
		/// </summary>
		public int iNumCharInfo;
	}

	public struct GS_BF_CHARINFO_NFY
	{
	}

	public struct GS_BF_MOVE_POS_LIST_NFY
	{
		/// <summary>
		/// Count of move positions only; the positions are not fields of this struct.
		/// </summary>
		public int iMovePosCount;
		public int iBFOrderType;
		public int iFromBFCharUnique;
	}

	public struct GS_BF_NEWCOLOSSEUM_ACTIONTURN_NFY
	{
	}

	public struct GS_BF_NEW_CHARINFO_LIST_NFY
	{
		public int iNumCharInfo;
	}

	public struct GS_BF_NEW_CHARINFO_NFY
	{
		public int iBFCharUnique;
		public int iCharInfoType;
	}

	public struct GS_BF_ORDER_ACK
	{
	}

	public struct GS_BF_TURNINFO_NFY
	{
		public int m_nTurnActivePowerNum;
	}

	public struct GS_BF_TURN_ACTIVE_POWER
	{
	}

	public struct GS_BF_TURN_STATE_NFY
	{
	}
}

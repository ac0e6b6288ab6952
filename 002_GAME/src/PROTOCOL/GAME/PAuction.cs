namespace PROTOCOL.GAME
{
	/// <summary>
	/// Asks for the auction house's list again.
	/// </summary>
	public struct GS_AUCTION_LIST_REQ
	{
	}
}

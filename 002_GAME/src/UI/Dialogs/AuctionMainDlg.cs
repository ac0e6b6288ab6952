using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The auction house's list; refreshing empties it and asks the server for the list again.
/// </summary>
public class AuctionMainDlg : Form
{
	private NewListBox m_nlbAuction;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Auction/DLG_AuctionMain", G_ID.AUCTION_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbAuction = base.GetControl("NLB_Auction") as NewListBox;
		(base.GetControl("BT_Refresh") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.ClickRefresh));
		base.SetScreenCenter();
	}

	public void ClickRefresh(IUIObject obj)
	{
		this.m_nlbAuction.Clear();
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_AUCTION_LIST_REQ, new GS_AUCTION_LIST_REQ());
	}
}

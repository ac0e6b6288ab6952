using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The guild hideout's merchant: the goods it offers (one row each) and the gold the player has.
/// </summary>
public class Agit_MerchantDlg : Form
{
	private NewListBox m_nlbMerchantItem;

	private Label m_lbMoney;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewGuild/Agit/DLG_Agit_Merchant", G_ID.AGIT_MERCHANT_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbMerchantItem = base.GetControl("NLB_MerchantItem") as NewListBox;
		this.m_lbMoney = base.GetControl("LB_Money") as Label;
		base.SetScreenCenter();
	}

	public void ClearMerchantItem()
	{
		this.m_nlbMerchantItem.Clear();
	}

	public void AddMerchantItem(AGIT_MERCHANT_SUB_INFO kItem)
	{
		NewListItem item = new NewListItem(this.m_nlbMerchantItem.ColumnNum, true, string.Empty);
		item.SetListItemData(0, (this.m_nlbMerchantItem.Count + 1).ToString());
		item.Data = kItem;
		this.m_nlbMerchantItem.Add(item);
	}

	public void RefreshInfo()
	{
		this.m_nlbMerchantItem.RepositionItems();
		this.m_lbMoney.SetText(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money.ToString());
	}
}

using GAME;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// Uses a stack of tickets or boxes one after another: the item and how many are left, and a
/// button that uses the next one.
/// </summary>
public class ItemBoxContinue_Dlg : Form
{
	public enum SHOW_TYPE
	{
		ITEM_TICKET,
		ITEM_INSTANTEXCHANGE,
		ITEM_ITEMGACHA,
		ITEM_LEGEND
	}

	private Label m_lbItemName;

	private Label m_lbItemNum;

	private ITEM m_kItem;

	private ItemBoxContinue_Dlg.SHOW_TYPE m_eShowType;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Item/DLG_ItemBoxContinue", G_ID.ITEMBOXCONTINUE_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbItemName = base.GetControl("LB_ItemName") as Label;
		this.m_lbItemNum = base.GetControl("LB_ItemNum") as Label;
		(base.GetControl("BT_Use") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickUse));
		base.SetScreenCenter();
	}

	public void SetItemData(ITEM kItem, ItemBoxContinue_Dlg.SHOW_TYPE eShowType)
	{
		this.m_kItem = kItem;
		this.m_eShowType = eShowType;
		this.ShowItem();
	}

	/// <summary>
	/// A box was opened: the count left is the reply's; with none left the window closes.
	/// </summary>
	public void RefreshData(GS_BOX_USE_ACK kAck)
	{
		this.m_kItem.m_nItemNum = kAck.m_nItemNum;
		if (this.m_kItem.m_nItemNum <= 0)
		{
			this.Close();
			return;
		}
		this.ShowItem();
	}

	private void ShowItem()
	{
		this.m_lbItemName.SetText(NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(this.m_kItem.m_nItemUnique));
		this.m_lbItemNum.SetText(this.m_kItem.m_nItemNum.ToString());
	}

	/// <summary>
	/// A recruit ticket that is not a random one recruits through the recruit window, as a single
	/// ticket does there; anything else is used as an item.
	/// </summary>
	private void OnClickUse(IUIObject obj)
	{
		ITEMINFO kInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(this.m_kItem.m_nItemUnique);
		bool bTicket = this.m_eShowType == ItemBoxContinue_Dlg.SHOW_TYPE.ITEM_TICKET || this.m_eShowType == ItemBoxContinue_Dlg.SHOW_TYPE.ITEM_LEGEND;
		if (bTicket && kInfo != null && !kInfo.IsItemATB(ITEM_ATB.USE_TICKET_RANDOM) && !kInfo.IsItemATB(ITEM_ATB.USABLE_RANDOM_JOB))
		{
			SpecialRecruitDlg kRecruitDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.INITHIRE_DLG) as SpecialRecruitDlg;
			if (kRecruitDlg != null)
			{
				kRecruitDlg.ExcuteTicket(this.m_kItem.m_nItemUnique, kInfo.m_nRecruitType, kInfo.m_nParam[1], false);
			}
			return;
		}
		Protocol_Item.Item_Use(this.m_kItem);
	}
}

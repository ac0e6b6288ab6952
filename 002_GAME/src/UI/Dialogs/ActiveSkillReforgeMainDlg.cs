using GAME;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// Active skill reinforcement: the item last reinforced (in the inventory or worn by a soldier,
/// whose id the result window asks for) and the gold left.
/// </summary>
public class ActiveSkillReforgeMainDlg : Form
{
	private Label m_lbItem;

	private Label m_lbMoney;

	private long m_i64ItemID;

	private long m_i64ItemSelectSolID;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Item/itemskill/DLG_ActiveSkillReforge", G_ID.ACTIVESKILL_REINFORCE, false);
	}

	public override void SetComponent()
	{
		this.m_lbItem = base.GetControl("LB_Item") as Label;
		this.m_lbMoney = base.GetControl("LB_Money") as Label;
		base.SetScreenCenter();
		this.RefreshData();
	}

	/// <summary>
	/// The soldier wearing the selected item, 0 when it lies in the inventory.
	/// </summary>
	public long GetItemSelectSolID()
	{
		return this.m_i64ItemSelectSolID;
	}

	/// <summary>
	/// Keeps the reinforced item and finds the soldier wearing it when it is not in the inventory.
	/// </summary>
	public void UpdateData(GS_ACTIVESKILL_REINFORCE_ACK kAck)
	{
		this.m_i64ItemID = kAck.i64BaseItemID;
		this.m_i64ItemSelectSolID = 0L;
		if (NkUserInventory.GetInstance().GetItemFromItemID(this.m_i64ItemID) == null)
		{
			// The soldier (in battle or waiting) that wears it.
			NkSoldierInfo kSol = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSolList().Find(x => x.GetEquipItemInfo().GetItemFromItemID(this.m_i64ItemID) != null);
			if (kSol != null)
			{
				this.m_i64ItemSelectSolID = kSol.GetSolID();
			}
		}
		this.RefreshData();
	}

	public void RefreshData()
	{
		ITEM kItem = this.GetSelectItem();
		this.m_lbItem.SetText((kItem != null) ? NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kItem.m_nItemUnique) : string.Empty);
		this.m_lbMoney.SetText(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money.ToString());
	}

	private ITEM GetSelectItem()
	{
		if (this.m_i64ItemID == 0L)
		{
			return null;
		}
		if (this.m_i64ItemSelectSolID == 0L)
		{
			return NkUserInventory.GetInstance().GetItemFromItemID(this.m_i64ItemID);
		}
		NkSoldierInfo kSol = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(this.m_i64ItemSelectSolID);
		return (kSol != null) ? kSol.GetEquipItemInfo().GetItemFromItemID(this.m_i64ItemID) : null;
	}

}

using GAME;
using UnityForms;

/// <summary>
/// The end of an exploration: which exploration it was and the money and item it brought.
/// </summary>
public class ExplorationPlayDlg : Form
{
	private Label m_lbExploration;

	private Label m_lbMoney;

	private Label m_lbItem;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Exploration/DLG_ExplorationPlay", G_ID.EXPLORATION_PLAY_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbExploration = (base.GetControl("LB_Exploration") as Label);
		this.m_lbMoney = (base.GetControl("LB_Money") as Label);
		this.m_lbItem = (base.GetControl("LB_Item") as Label);
		base.SetScreenCenter();
	}

	/// <summary>
	/// nTableIndex is the exploration's table row and nIndex its slot; an empty reward item shows no item line.
	/// </summary>
	public void PlayEnd(int nTableIndex, int nIndex, long i64AddMoney, ITEM kRewardItem)
	{
		this.m_lbExploration.Text = string.Format("{0} {1}", nTableIndex, nIndex);
		this.m_lbMoney.Text = i64AddMoney.ToString();
		this.m_lbItem.Text = (kRewardItem != null && kRewardItem.IsValid()) ? string.Format("{0} {1}", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kRewardItem), kRewardItem.m_nItemNum) : string.Empty;
	}
}

/*
 * The report is filled piece by piece: ClearData resets the counter and both lists, then
 * AddItemData, SetMailID, SetBasicData, AddSolData and AddContributionRankInfo each update one
 * part. List rows are appended, not replaced, so without ClearData between reports the rows of the
 * previous one stay. The dialog centers itself when its controls are bound.
 */
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// A mine battle's result report (from its mail): the item won with its bonus, the soldiers with
/// the exp they gained and the guild members' contribution ranks.
/// </summary>
public class Battle_ResultMineDlg : Form
{
	private Label m_lbItem;

	private Label m_lbItemNum;

	private Label m_lbBonusItemNum;

	private Label m_lbMineResultCount;

	private Label m_lbMailID;

	private NewListBox m_nlbSoldier;

	private NewListBox m_nlbContributionRank;

	private int m_nMineResultCount;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Battle/RESULT/DLG_Battle_ResultMine", G_ID.BATTLE_RESULT_MINE_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbItem = base.GetControl("LB_Item") as Label;
		this.m_lbItemNum = base.GetControl("LB_ItemNum") as Label;
		this.m_lbBonusItemNum = base.GetControl("LB_BonusItemNum") as Label;
		this.m_lbMineResultCount = base.GetControl("LB_MineResultCount") as Label;
		this.m_lbMailID = base.GetControl("LB_MailID") as Label;
		this.m_nlbSoldier = base.GetControl("NLB_Soldier") as NewListBox;
		this.m_nlbContributionRank = base.GetControl("NLB_ContributionRank") as NewListBox;
		base.SetScreenCenter();
	}

	public void ClearData()
	{
		// Counter and label are reset together so the shown count starts from zero.
		this.m_nMineResultCount = 0;
		this.m_lbMineResultCount.SetText("0");
		this.m_nlbSoldier.Clear();
		this.m_nlbContributionRank.Clear();
	}

	public void AddItemData(int nItemUnique, int nItemNum, int nBonusItemNum)
	{
		// A unique of zero or less means no item, so the name is blank while both counts are still
		// shown.
		this.m_lbItem.SetText((nItemUnique > 0) ? NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(nItemUnique) : string.Empty);
		this.m_lbItemNum.SetText(nItemNum.ToString());
		this.m_lbBonusItemNum.SetText(nBonusItemNum.ToString());
	}

	public void SetMailID(long i64MailID)
	{
		this.m_lbMailID.SetText(i64MailID.ToString());
	}

	/// <summary>
	/// Counts the mine results the report holds.
	/// </summary>
	public void SetBasicData(GS_BATTLE_RESULT_MINE kMineInfo)
	{
		// Each call adds one whatever its argument; three mine results after ClearData show 3.
		this.m_nMineResultCount++;
		this.m_lbMineResultCount.SetText(this.m_nMineResultCount.ToString());
	}

	public void AddSolData(GS_BATTLE_RESULT_SOLDIER kSolData)
	{
		this.m_nlbSoldier.Add(Battle_NewResultDlg_Content.MakeSolExpItem(this.m_nlbSoldier.ColumnNum, kSolData.CharKind, kSolData.i16Level, kSolData.i32AddExp));
		// Repositioned after every row, since rows arrive one at a time.
		this.m_nlbSoldier.RepositionItems();
	}

	public void AddContributionRankInfo(MINE_REPORT_CONTRANK_USER_INFO kRankInfo)
	{
		NewListItem item = new NewListItem(this.m_nlbContributionRank.ColumnNum, true, string.Empty);
		item.SetListItemData(0, kRankInfo.ContributionRank.ToString());
		item.SetListItemData(1, TKString.NEWString(kRankInfo.szCharName));
		this.m_nlbContributionRank.Add(item);
		this.m_nlbContributionRank.RepositionItems();
	}
}

using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The guild's mine status list: a row per mine of the page the server sent (the mine, its grade,
/// the attacking and the holding guild with their troop counts, the time left), the page, the
/// player's mine join count and the time of the next join count given.
/// </summary>
public class MineGuildCurrentStatusInfoDlg : Form
{
	private NewListBox m_nlbMine;

	private Label m_lbPage;

	private Label m_lbJoinCount;

	private Label m_lbCountGiveTime;

	private List<MINE_GUILD_CURRENTSTATUS_INFO> m_kInfoList = new List<MINE_GUILD_CURRENTSTATUS_INFO>();

	private long m_i64RemainderCountGiveTime;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Mine/DLG_MineGuildCurrentStatusInfo", G_ID.MINE_GUILD_CURRENT_STATUS_INFO_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbMine = base.GetControl("NLB_Mine") as NewListBox;
		this.m_lbPage = base.GetControl("LB_Page") as Label;
		this.m_lbJoinCount = base.GetControl("LB_JoinCount") as Label;
		this.m_lbCountGiveTime = base.GetControl("LB_CountGiveTime") as Label;
		(base.GetControl("BT_Refresh") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickRefresh));
		base.SetScreenCenter();
	}

	public void Clear()
	{
		this.m_kInfoList.Clear();
		this.m_nlbMine.Clear();
	}

	public void SetRemainderCountGiveTime(long i64RemainderCountGiveTime)
	{
		this.m_i64RemainderCountGiveTime = i64RemainderCountGiveTime;
	}

	public void AddInfo(MINE_GUILD_CURRENTSTATUS_INFO[] kInfo, byte i8SearchType)
	{
		this.m_kInfoList.AddRange(kInfo);
	}

	/// <summary>
	/// Shows the page (of the total) with the mines added since Clear.
	/// </summary>
	public void Show(int i32Page, int i32TotalCount)
	{
		this.m_lbPage.SetText(string.Format("{0}/{1}", i32Page, i32TotalCount));
		this.m_nlbMine.Clear();
		foreach (MINE_GUILD_CURRENTSTATUS_INFO kInfo in this.m_kInfoList)
		{
			NewListItem item = new NewListItem(this.m_nlbMine.ColumnNum, true, string.Empty);
			item.SetListItemData(0, BASE_MINE_DATA.GetMineName(kInfo.ui8MineGrade, kInfo.i16MineDataID));
			item.SetListItemData(1, kInfo.ui8MineGrade.ToString());
			item.SetListItemData(2, TKString.NEWString(kInfo.szAttackGuildName));
			item.SetListItemData(3, kInfo.byAttackMilitaryCount.ToString());
			item.SetListItemData(4, TKString.NEWString(kInfo.szDefenceGuildName));
			item.SetListItemData(5, kInfo.byDefenceMilitaryCount.ToString());
			item.SetListItemData(6, PublicMethod.ConvertTime(kInfo.i64LeftTime));
			item.Data = kInfo;
			this.m_nlbMine.Add(item);
		}
		this.m_nlbMine.RepositionItems();
		this.SetJointCount();
	}

	/// <summary>
	/// The join count is the character's detail 8, which the server keeps up to date.
	/// </summary>
	public void SetJointCount()
	{
		this.m_lbJoinCount.SetText(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharDetail(8).ToString());
		this.m_lbCountGiveTime.SetText(this.m_i64RemainderCountGiveTime.ToString());
	}

	/// <summary>
	/// Asks again for the status list as last searched.
	/// </summary>
	public void RefreshList()
	{
		NrTSingleton<MineManager>.Instance.MineStateRefresh();
	}

	private void OnClickRefresh(IUIObject obj)
	{
		this.RefreshList();
	}
}

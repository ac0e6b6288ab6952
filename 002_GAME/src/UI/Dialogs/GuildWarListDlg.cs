using System.Collections.Generic;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The guild war's match list: one row per match of the page the server sent, the page and the
/// war's time state.
/// </summary>
public class GuildWarListDlg : Form
{
	private NewListBox m_nlbMatch;

	private Label m_lbPage;

	private Label m_lbTimeState;

	private List<GUILDWAR_MATCH_INFO> m_kMatchList = new List<GUILDWAR_MATCH_INFO>();

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "GuildWar/DLG_GuildWar_List", G_ID.NEW_GUILDWAR_LIST_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbMatch = base.GetControl("NLB_Match") as NewListBox;
		this.m_lbPage = base.GetControl("LB_Page") as Label;
		this.m_lbTimeState = base.GetControl("LB_TimeState") as Label;
		base.SetScreenCenter();
	}

	public void ClaerList()
	{
		this.m_kMatchList.Clear();
		this.m_nlbMatch.Clear();
	}

	public void SetPageText(short i16CurPage, short i16MaxPage)
	{
		this.m_lbPage.SetText(string.Format("{0}/{1}", i16CurPage, i16MaxPage));
	}

	public void SetTimeSate(byte i8TimeState)
	{
		this.m_lbTimeState.SetText(i8TimeState.ToString());
	}

	public void AddInfo(GUILDWAR_MATCH_INFO kInfo)
	{
		this.m_kMatchList.Add(kInfo);
	}

	/// <summary>
	/// Builds the rows from the matches added since the list was cleared.
	/// </summary>
	public void SetList()
	{
		this.m_nlbMatch.Clear();
		for (int i = 0; i < this.m_kMatchList.Count; i++)
		{
			NewListItem item = new NewListItem(this.m_nlbMatch.ColumnNum, true, string.Empty);
			item.SetListItemData(0, (i + 1).ToString());
			item.Data = this.m_kMatchList[i];
			this.m_nlbMatch.Add(item);
		}
		this.m_nlbMatch.RepositionItems();
	}
}

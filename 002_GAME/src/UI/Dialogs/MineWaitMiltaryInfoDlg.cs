using System.Collections.Generic;
using UnityForms;

/// <summary>
/// The guilds whose troops wait for a mine, a row per guild in the order the server sent them.
/// </summary>
public class MineWaitMiltaryInfoDlg : Form
{
	private NewListBox m_nlbWaitGuild;

	private List<int> m_kWaitGuildInfo = new List<int>();

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Mine/DLG_MineWaitMilitaryInfo", G_ID.MINE_WAIT_MILITARY_INFO_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbWaitGuild = base.GetControl("NLB_WaitGuild") as NewListBox;
		base.SetScreenCenter();
	}

	public void SetWaitGuildInfo(int i32WaitGuildInfo)
	{
		this.m_kWaitGuildInfo.Add(i32WaitGuildInfo);
	}

	/// <summary>
	/// Builds the rows once every entry was given.
	/// </summary>
	public void GuildImageSetting()
	{
		this.m_nlbWaitGuild.Clear();
		for (int i = 0; i < this.m_kWaitGuildInfo.Count; i++)
		{
			NewListItem item = new NewListItem(this.m_nlbWaitGuild.ColumnNum, true, string.Empty);
			item.SetListItemData(0, this.m_kWaitGuildInfo[i].ToString());
			this.m_nlbWaitGuild.Add(item);
		}
		this.m_nlbWaitGuild.RepositionItems();
	}
}

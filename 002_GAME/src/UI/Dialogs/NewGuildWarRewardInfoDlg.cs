/*
 * Keeps one page of guild war rank data in a buffer and draws it only on request. Callers clear
 * the buffer with ClearGuildData, add the page's entries with AddGuildData, and then call
 * RefreshRankInfo to rebuild the list; SetPage sets the page label on its own. The reward button
 * starts disabled and becomes usable only through SetRewardButtonEnable, and clicking it sends the
 * reward request.
 */
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The guild war ranking page with its page number, and the button that takes the guild war reward.
/// </summary>
public class NewGuildWarRewardInfoDlg : Form
{
	private NewListBox m_nlbRank;

	private Label m_lbPage;

	private Button m_btReward;

	/// <summary>
	/// RefreshRankInfo does not empty this buffer, so entries stay until ClearGuildData is called.
	/// </summary>
	private List<GUILDWAR_RANK_DATA> m_GuildData = new List<GUILDWAR_RANK_DATA>();

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewGuild/DLG_NewGuildWar_RewardInfo", G_ID.NEWGUILDWAR_INFO_REWARD_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbRank = (base.GetControl("NLB_Rank") as NewListBox);
		this.m_lbPage = (base.GetControl("LB_Page") as Label);
		this.m_btReward = (base.GetControl("BT_Reward") as Button);
		this.m_btReward.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickReward));
		this.m_btReward.SetEnabled(false);
		base.SetScreenCenter();
	}

	public void SetRewardButtonEnable(bool bEnable)
	{
		this.m_btReward.SetEnabled(bEnable);
	}

	public void AddGuildData(GUILDWAR_RANK_DATA kData)
	{
		this.m_GuildData.Add(kData);
	}

	public void ClearGuildData()
	{
		this.m_GuildData.Clear();
	}

	/// <summary>
	/// One row per guild of the page, in rank order.
	/// </summary>
	public void RefreshRankInfo()
	{
		this.m_nlbRank.Clear();
		for (int i = 0; i < this.m_GuildData.Count; i++)
		{
			NewListItem item = new NewListItem(1, true, string.Empty);
			item.Data = this.m_GuildData[i];
			// The rank shown is the entry's position in the buffer plus one, so the third entry
			// shows "3" on every page.
			item.SetListItemData(0, (i + 1).ToString());
			this.m_nlbRank.Add(item);
		}
		this.m_nlbRank.RepositionItems();
	}

	public void SetPage(short i16CurPage, short i16MaxPage)
	{
		// Example: page 2 of 5 shows "2/5".
		this.m_lbPage.Text = string.Format("{0}/{1}", i16CurPage, i16MaxPage);
	}

	private void OnClickReward(IUIObject obj)
	{
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_GUILDWAR_REWARD_REQ, new GS_GUILDWAR_REWARD_REQ());
	}
}

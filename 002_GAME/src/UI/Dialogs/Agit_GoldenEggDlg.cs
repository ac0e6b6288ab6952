/*
 * Fills the golden egg window from two sources. SetComponent sets the reward label from the guild
 * manager's state, and SetInfo later overwrites that label with its own flag, writes the points
 * and rebuilds the rewarded members list.
 */
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The guild hideout's golden egg: its points, whether a reward can be taken and the members
/// who already got one this round.
/// </summary>
public class Agit_GoldenEggDlg : Form
{
	private Label m_lbPoint;

	private Label m_lbCanGetReward;

	private NewListBox m_nlbRewardPerson;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewGuild/Agit/DLG_Agit_GoldenEgg", G_ID.AGIT_GOLDEN_EGG_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbPoint = base.GetControl("LB_Point") as Label;
		this.m_lbCanGetReward = base.GetControl("LB_CanGetReward") as Label;
		this.m_nlbRewardPerson = base.GetControl("NLB_RewardPerson") as NewListBox;
		// This visibility holds only until SetInfo replaces it with the value it is given.
		this.m_lbCanGetReward.Visible = NrTSingleton<NewGuildManager>.Instance.IsCanGoldenEggReward();
		base.SetScreenCenter();
	}

	public void SetInfo(int nGoldenEggPoint, int nCanGetReward)
	{
		this.m_lbPoint.SetText(nGoldenEggPoint.ToString());
		// Any nonzero value shows the label, and 0 hides it.
		this.m_lbCanGetReward.Visible = nCanGetReward != 0;
		// The list is cleared first, so calling SetInfo again does not stack rows.
		this.m_nlbRewardPerson.Clear();
		foreach (AGIT_GOLDENEGG_INFO_SUB_DATA kPerson in NrTSingleton<NewGuildManager>.Instance.GetRewardPersonInfoList())
		{
			NewGuildMember kMember = NrTSingleton<NewGuildManager>.Instance.GetMemberInfoFromPersonID(kPerson.i64PersonID);
			NewListItem item = new NewListItem(this.m_nlbRewardPerson.ColumnNum, true, string.Empty);
			// A person not found among the guild members is shown by their person id instead of a
			// name.
			item.SetListItemData(0, (kMember != null) ? kMember.m_strCharName : kPerson.i64PersonID.ToString());
			this.m_nlbRewardPerson.Add(item);
		}
		this.m_nlbRewardPerson.RepositionItems();
	}
}

using System.Collections.Generic;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The colosseum tournament's overview: whether it has started, the own player state, and the
/// matches of the last match list, one row each.
/// </summary>
public class TournamentMasterDlg : Form
{
	private Label m_lbStart;

	private Label m_lbPlayerState;

	private NewListBox m_nlbMatch;

	private List<GS_TOURNAMENT_MATCHLIST_INFO> m_MatchList = new List<GS_TOURNAMENT_MATCHLIST_INFO>();

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewColosseum/DLG_TournamentMaster", G_ID.COLOSSEUM_TOURNAMENT_MASTER_DLG, false);
		base.SetScreenCenter();
	}

	public override void SetComponent()
	{
		this.m_lbStart = base.GetControl("LB_Start") as Label;
		this.m_lbPlayerState = base.GetControl("LB_PlayerState") as Label;
		this.m_nlbMatch = base.GetControl("NLB_Match") as NewListBox;
	}

	public void SetStart(bool bStart)
	{
		this.m_lbStart.Visible = bStart;
	}

	public void ChangePlayerState(GS_TOURNAMENT_PLAYER_STATE_NFY nfy)
	{
		this.m_lbPlayerState.Text = nfy.nPlayerState.ToString();
	}

	/// <summary>
	/// Collects one match of a reply; SetShowList draws them.
	/// </summary>
	public void SetMatchList(GS_TOURNAMENT_MATCHLIST_INFO match)
	{
		this.m_MatchList.Add(match);
	}

	/// <summary>
	/// Draws the matches collected since the last list, which the next reply then replaces.
	/// </summary>
	public void SetShowList()
	{
		this.m_nlbMatch.Clear();
		for (int i = 0; i < this.m_MatchList.Count; i++)
		{
			NewListItem item = new NewListItem(this.m_nlbMatch.ColumnNum, true);
			item.SetListItemData(0, (i + 1).ToString());
			this.m_nlbMatch.Add(item);
		}
		this.m_nlbMatch.RepositionItems();
		this.m_MatchList.Clear();
	}
}

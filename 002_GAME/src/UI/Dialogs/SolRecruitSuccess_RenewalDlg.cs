/*
 * Fills the result list from recruited soldier data, building every row with
 * SolRecruitSuccessDlg.MakeSolRow so it matches the other recruit result windows. Both SetList
 * forms clear the list first and reposition items after adding.
 */
using UnityForms;

/// <summary>
/// The heroes a hearts recruit brought: a row each with name, grade and level; a single hero also
/// shows its recruit type.
/// </summary>
public class SolRecruitSuccess_RenewalDlg : Form
{
	private Label m_lbRecruitType;

	private NewListBox m_nlbSol;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/DLG_SolRecruitSuccess_Renewal", G_ID.SOLRECRUIT_SUCCESS_RENEWAL_DLG, false);
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}

	public override void SetComponent()
	{
		this.m_lbRecruitType = base.GetControl("LB_RecruitType") as Label;
		this.m_nlbSol = base.GetControl("NLB_Sol") as NewListBox;
	}

	public void SetList(GAME.SOLDIER_INFO[] solInfos)
	{
		// The array form carries no recruit type, so a label left by an earlier single-hero call
		// is blanked.
		this.m_lbRecruitType.Text = string.Empty;
		this.m_nlbSol.Clear();
		for (int i = 0; i < solInfos.Length; i++)
		{
			if (solInfos[i] != null)
			{
				// Null entries are skipped, so there can be fewer rows than array slots.
				this.m_nlbSol.Add(SolRecruitSuccessDlg.MakeSolRow(this.m_nlbSol, solInfos[i]));
			}
		}
		this.m_nlbSol.RepositionItems();
	}

	public void SetList(GAME.SOLDIER_INFO solInfo, int recruitType)
	{
		// The recruit type is shown as its raw number, not a name.
		this.m_lbRecruitType.Text = recruitType.ToString();
		this.m_nlbSol.Clear();
		this.m_nlbSol.Add(SolRecruitSuccessDlg.MakeSolRow(this.m_nlbSol, solInfo));
		this.m_nlbSol.RepositionItems();
	}
}

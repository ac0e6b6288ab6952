using System.Collections.Generic;
using PROTOCOL;
using UnityForms;

/// <summary>
/// The myth evolution window: the own soldiers of the kinds the hero guide lists for the chosen view
/// (legend, evolution or immortality), and the soldier picked as the base, whose evolution the
/// evolve button asks to confirm.
/// </summary>
public class Myth_Evolution_Main_DLG : Form
{
	private enum eVIEW
	{
		LEGEND,
		EVOLUTION,
		IMMORTALITY
	}

	protected Label m_lbTitle;

	protected NewListBox m_nlbSolList;

	protected Label m_lbBaseSol;

	protected Button m_btEvolution;

	protected NkSoldierInfo m_BaseSol;

	private eVIEW m_eView;

	private List<int> m_MythSolKinds = new List<int>();

	private List<NkSoldierInfo> m_SolList = new List<NkSoldierInfo>();

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/Evolution/DLG_MythEvolutionMain", G_ID.MYTH_EVOLUTION_MAIN_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbTitle = (base.GetControl("LB_Title") as Label);
		this.m_nlbSolList = (base.GetControl("NLB_SolList") as NewListBox);
		this.m_lbBaseSol = (base.GetControl("LB_BaseSol") as Label);
		this.m_btEvolution = (base.GetControl("BT_Evolution") as Button);
		this.m_btEvolution.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickEvolution));
		base.SetScreenCenter();
	}

	public void AddMythSolInfo(SOLGUIDE_DATA mythSolInfo)
	{
		this.m_MythSolKinds.Add(mythSolInfo.i32CharKind);
	}

	public void ClearMythSolInfo()
	{
		this.m_MythSolKinds.Clear();
	}

	public void SetLegend()
	{
		this.SetView(eVIEW.LEGEND);
	}

	public void SetEvolution()
	{
		this.SetView(eVIEW.EVOLUTION);
	}

	public void SetIMMORTALITY()
	{
		this.SetView(eVIEW.IMMORTALITY);
	}

	/// <summary>
	/// A soldier of the list the window shows, or null.
	/// </summary>
	public NkSoldierInfo GetSoldierInfo(long i64SolID)
	{
		return this.m_SolList.Find((NkSoldierInfo x) => x.GetSolID() == i64SolID);
	}

	public void SetBaseSol(NkSoldierInfo baseSol)
	{
		this.m_BaseSol = baseSol;
		this.m_lbBaseSol.Text = ((baseSol == null) ? string.Empty : baseSol.GetName());
	}

	private void SetView(eVIEW eView)
	{
		this.m_eView = eView;
		this.m_lbTitle.Text = eView.ToString();
		this.m_SolList.Clear();
		this.m_nlbSolList.Clear();
		foreach (NkSoldierInfo kSolInfo in NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetAllSolList())
		{
			if (!this.CanEvolve(kSolInfo, eView))
			{
				continue;
			}
			this.m_SolList.Add(kSolInfo);
			NewListItem item = new NewListItem(3, true, string.Empty, new EZValueChangedDelegate(this.OnClickSol));
			item.Data = kSolInfo;
			item.SetListItemData(0, kSolInfo.GetName());
			item.SetListItemData(1, kSolInfo.GetLevel().ToString());
			item.SetListItemData(2, (kSolInfo.GetGrade() + 1).ToString());
			this.m_nlbSolList.Add(item);
		}
		this.m_nlbSolList.RepositionItems();
	}

	/// <summary>
	/// A soldier of a kind the hero guide lists for the view that can still take the step: myth
	/// evolution needs a cost row for its next season, immortality a soldier not yet immortal.
	/// </summary>
	private bool CanEvolve(NkSoldierInfo kSolInfo, eVIEW eView)
	{
		if (!this.m_MythSolKinds.Contains(kSolInfo.GetCharKind()))
		{
			return false;
		}
		if (eView == eVIEW.EVOLUTION)
		{
			return NrTSingleton<NrTableMyth_EvolutionManager>.Instance.GetMyth_EvolutionSeason((byte)(kSolInfo.GetSeason() + 1)) != null;
		}
		return eView != eVIEW.IMMORTALITY || !kSolInfo.IsImmortal();
	}

	private void OnClickSol(IUIObject obj)
	{
		this.SetBaseSol(obj.Data as NkSoldierInfo);
	}

	/// <summary>The check for the picked soldier's myth evolution, or in the immortality view its immortal evolution.</summary>
	private void OnClickEvolution(IUIObject obj)
	{
		if (this.m_BaseSol == null)
		{
			return;
		}
		if (this.m_eView == eVIEW.IMMORTALITY)
		{
			CharInitDlg.OpenImmortalCheck(this.m_BaseSol);
			return;
		}
		Myth_Evolution_Check_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MYTH_EVOLUTION_CHECK_DLG) as Myth_Evolution_Check_DLG;
		if (dlg != null)
		{
			dlg.SetMythEvolutionCheck(this.m_BaseSol);
		}
	}
}

using System.Collections.Generic;
using UnityForms;

/// <summary>
/// The soldier window of the lobby's soldier button: the own soldiers, and for the one picked the
/// soldier screens that take a soldier (trait upgrade, knights, the hero's myth skills, immortal
/// evolution, the demigod skill).
/// </summary>
public class CharInitDlg : Form
{
	private NewListBox m_nlbSolList;

	private Label m_lbSolName;

	private NkSoldierInfo m_SelectedSol;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/DLG_CharInit", G_ID.CHAR_INIT_DLG, false);
		base.SetScreenCenter();
	}

	public override void SetComponent()
	{
		this.m_nlbSolList = base.GetControl("NLB_SolList") as NewListBox;
		this.m_lbSolName = base.GetControl("LB_SolName") as Label;
		(base.GetControl("BT_Nature") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickNature));
		(base.GetControl("BT_Knights") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickKnights));
		(base.GetControl("BT_MythSkill") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickMythSkill));
		(base.GetControl("BT_Immortal") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickImmortal));
		(base.GetControl("BT_DemigodSkill") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickDemigodSkill));
		this.SetSolList();
	}

	/// <summary>
	/// The own soldiers (battle slots, then the ready ones); the first is picked.
	/// </summary>
	public void SetSolList()
	{
		List<NkSoldierInfo> kList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSolList();
		this.m_nlbSolList.Clear();
		for (int i = 0; i < kList.Count; i++)
		{
			NewListItem item = new NewListItem(this.m_nlbSolList.ColumnNum, true, string.Empty, new EZValueChangedDelegate(this.OnClickSol));
			item.Data = kList[i];
			item.SetListItemData(0, kList[i].GetName());
			item.SetListItemData(1, kList[i].GetLevel().ToString());
			this.m_nlbSolList.Add(item);
		}
		this.m_nlbSolList.RepositionItems();
		this.SetSelectedSol((kList.Count > 0) ? kList[0] : null);
	}

	public NkSoldierInfo GetSelectedSol()
	{
		return this.m_SelectedSol;
	}

	private void SetSelectedSol(NkSoldierInfo kSolInfo)
	{
		this.m_SelectedSol = kSolInfo;
		this.m_lbSolName.Text = (kSolInfo == null) ? string.Empty : kSolInfo.GetName();
	}

	private void OnClickSol(IUIObject obj)
	{
		this.SetSelectedSol(obj.Data as NkSoldierInfo);
	}

	private void OnClickNature(IUIObject obj)
	{
		if (this.m_SelectedSol == null)
		{
			return;
		}
		SolNatureUpdateMainDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NATURE_UPDATE_MAIN_DLG) as SolNatureUpdateMainDlg;
		if (dlg != null)
		{
			dlg.SetData(this.m_SelectedSol);
		}
	}

	/// <summary>The knights of the picked soldier; the window closes itself for a soldier that may have none.</summary>
	private void OnClickKnights(IUIObject obj)
	{
		if (this.m_SelectedSol == null)
		{
			return;
		}
		KnightMain_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.KNIGHTSMAIN_DLG) as KnightMain_DLG;
		if (dlg != null)
		{
			dlg.Set_MainSoldier(this.m_SelectedSol.GetSolID());
		}
	}

	/// <summary>The hero's (leader's) myth skills.</summary>
	private void OnClickMythSkill(IUIObject obj)
	{
		HeroMythskilllist_Dlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.HEROMYTHSKILLLIST_DLG) as HeroMythskilllist_Dlg;
		if (dlg != null)
		{
			dlg.SetHeroMythSkillList();
		}
	}

	private void OnClickImmortal(IUIObject obj)
	{
		if (this.m_SelectedSol == null)
		{
			return;
		}
		CharInitDlg.OpenImmortalCheck(this.m_SelectedSol);
	}

	/// <summary>
	/// The soldier becomes immortal with another own soldier of its kind as the material;
	/// the check window closes itself when there is none.
	/// </summary>
	public static void OpenImmortalCheck(NkSoldierInfo kBaseSol)
	{
		NkSoldierInfo kMaterial = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSolList().Find((NkSoldierInfo s) => s.GetCharKind() == kBaseSol.GetCharKind() && s.GetSolID() != kBaseSol.GetSolID());
		ImmortalEvolutionCheck_Dlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOL_EVOLUTION_CHECK_IMMORTAL_DLG) as ImmortalEvolutionCheck_Dlg;
		if (dlg != null)
		{
			dlg.Set(kBaseSol.GetSolID(), (kMaterial == null) ? 0L : kMaterial.GetSolID());
		}
	}

	/// <summary>The picked soldier's demigod skill (its kind's myth skill).</summary>
	private void OnClickDemigodSkill(IUIObject obj)
	{
		if (this.m_SelectedSol == null)
		{
			return;
		}
		DemigodSkillExplain_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.DLG_SOLDIER_DEMIGODSKILLUPDATE) as DemigodSkillExplain_DLG;
		if (dlg != null)
		{
			dlg.Set_SkillExplain(this.m_SelectedSol, NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindbyMythSkillUnique(this.m_SelectedSol.GetCharKind(), 0));
		}
	}
}

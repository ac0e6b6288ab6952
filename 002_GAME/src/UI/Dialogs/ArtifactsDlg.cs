/*
 * Shows the artifact of the soldier given to SetSol and routes the buttons to the level-up,
 * exp-up, upgrade and material dialogs. SetSol has to come before Init, since Init and every
 * button read m_kSol. The chosen material lives in m_kUpGradeItem: SetUPGradeAddPercent stores it,
 * Init(true) and OnUPGrade drop it, and the upgrade button hands it on. The two wait flags are
 * public; OnLevelUp, OnUPGrade and OnUpGradeFailed clear them, and while either is true CanRequest
 * turns every button away.
 */
using GAME;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// A soldier's artifact: its level, exp and grade, the material chosen to raise the upgrade
/// chance, and the buttons that open level-up, exp-up, upgrade and material choice. The buttons
/// wait while a level-up or upgrade reply is pending.
/// </summary>
public class ArtifactsDlg : Form
{
	private Label m_lbSolName;

	private Label m_lbLevel;

	private Label m_lbExp;

	private Label m_lbGrade;

	private Label m_lbUpGradeItem;

	private DrawTexture m_dtSolChar;

	private DrawTexture m_dtWeaponEffect;

	private NkSoldierInfo m_kSol;

	private ITEM m_kUpGradeItem;

	public bool bWaitLevelUP;

	public bool bWaitUPGrade;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Artifacts/DLG_Artifacts", G_ID.ARTIFACTS_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbSolName = base.GetControl("LB_SolName") as Label;
		this.m_lbLevel = base.GetControl("LB_Level") as Label;
		this.m_lbExp = base.GetControl("LB_Exp") as Label;
		this.m_lbGrade = base.GetControl("LB_Grade") as Label;
		this.m_lbUpGradeItem = base.GetControl("LB_UpGradeItem") as Label;
		this.m_dtSolChar = base.GetControl("DT_SolChar") as DrawTexture;
		this.m_dtWeaponEffect = base.GetControl("DT_WeaponEffect") as DrawTexture;
		(base.GetControl("BT_LevelUp") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickLevelUp));
		(base.GetControl("BT_ExpUp") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickExpUp));
		(base.GetControl("BT_UpGrade") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickUpGrade));
		(base.GetControl("BT_Select") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSelect));
	}

	public void SetSol(NkSoldierInfo kSol)
	{
		this.m_kSol = kSol;
	}

	/// <summary>
	/// Draws the soldier's artifact; on first opening no upgrade material is chosen yet.
	/// </summary>
	public void Init(bool bFirst)
	{
		if (bFirst)
		{
			this.m_kUpGradeItem = null;
		}
		// With no soldier, or a soldier without artifact info, every label is left empty instead
		// of failing.
		SOL_ARTIFACTSINFO kInfo = (this.m_kSol != null) ? this.m_kSol.GetArtifactInfo() : null;
		this.m_lbSolName.SetText((this.m_kSol != null) ? this.m_kSol.GetName() : string.Empty);
		this.m_lbLevel.SetText((kInfo != null) ? kInfo.i8ArtifactsLevel.ToString() : string.Empty);
		this.m_lbExp.SetText((kInfo != null) ? kInfo.i64ArtifactsEXP.ToString() : string.Empty);
		// The grade is looked up from both the artifact unique and its level, so a level-up can
		// change it.
		this.m_lbGrade.SetText((kInfo != null) ? NrTSingleton<ArtifactsManager>.Instance.GetArtifactGrade(kInfo.i32ArtifactsUnique, kInfo.i8ArtifactsLevel).ToString() : string.Empty);
		// This reapplies the kept material so its label survives a redraw; after Init(true) it is
		// null and the label empties.
		this.SetUPGradeAddPercent(this.m_kUpGradeItem);
	}

	public void SetUPGradeAddPercent(ITEM kItem)
	{
		this.m_kUpGradeItem = kItem;
		// Passing null clears the material name.
		this.m_lbUpGradeItem.SetText((kItem != null) ? NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kItem.m_nItemUnique) : string.Empty);
	}

	public void ShowSolWeaponEffect()
	{
		this.m_dtWeaponEffect.Visible = true;
	}

	public void HideSolWeaponEffect()
	{
		this.m_dtWeaponEffect.Visible = false;
	}

	public void ShowHideChar(bool bShow)
	{
		this.m_dtSolChar.Visible = bShow;
	}

	public void OnLevelUp()
	{
		this.bWaitLevelUP = false;
		// Init(false) keeps the chosen material across a level-up.
		this.Init(false);
	}

	/// <summary>
	/// The upgrade took: the material is used up and the upgrade box shows the result.
	/// </summary>
	public void OnUPGrade()
	{
		this.bWaitUPGrade = false;
		// The material is dropped before Init so the redraw shows no material name.
		this.m_kUpGradeItem = null;
		this.Init(false);
		ArtifactsUpGradeDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARTIFACTS_UPGRADEBOX_DLG) as ArtifactsUpGradeDlg;
		// The result box is filled only when a soldier is set; otherwise it is still loaded but
		// left as it was.
		if (kDlg != null && this.m_kSol != null)
		{
			kDlg.InitLevelUpAfter(this.m_kSol);
		}
	}

	public void OnUpGradeFailed()
	{
		// Only the wait flag is cleared: the labels are not redrawn and the chosen material stays.
		this.bWaitUPGrade = false;
	}

	private bool CanRequest()
	{
		// Every button needs a soldier that has artifact info and neither reply pending.
		return this.m_kSol != null && this.m_kSol.GetArtifactInfo() != null && !this.bWaitLevelUP && !this.bWaitUPGrade;
	}

	private void OnClickLevelUp(IUIObject obj)
	{
		if (!this.CanRequest())
		{
			return;
		}
		ArtifactsLevelUpDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARTIFACTS_LVUP_DLG) as ArtifactsLevelUpDlg;
		if (kDlg != null)
		{
			kDlg.InitLevelUpBefore(this.m_kSol);
		}
	}

	private void OnClickExpUp(IUIObject obj)
	{
		if (!this.CanRequest())
		{
			return;
		}
		ArtifactsExpUpDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARTIFACTSEXP_DLG) as ArtifactsExpUpDlg;
		if (kDlg != null)
		{
			kDlg.Init(this.m_kSol);
		}
	}

	private void OnClickUpGrade(IUIObject obj)
	{
		if (!this.CanRequest())
		{
			return;
		}
		ArtifactsUpGradeDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARTIFACTS_UPGRADEBOX_DLG) as ArtifactsUpGradeDlg;
		if (kDlg != null)
		{
			// m_kUpGradeItem is null when no material was chosen.
			kDlg.InitLevelUpBefore(this.m_kSol, this.m_kUpGradeItem);
		}
	}

	/// <summary>
	/// Opens the list of materials for this artifact, with the artifact's skill.
	/// </summary>
	private void OnClickSelect(IUIObject obj)
	{
		if (!this.CanRequest())
		{
			return;
		}
		// CanRequest has already checked that this info is not null.
		SOL_ARTIFACTSINFO kInfo = this.m_kSol.GetArtifactInfo();
		ARTIFACT_BASE kBase = NrTSingleton<ArtifactsManager>.Instance.GetArtifactBaseData(kInfo.i32ArtifactsUnique, kInfo.i8ArtifactsLevel);
		ArtifactsSelectDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARTIFACTSSELECT_DLG) as ArtifactsSelectDlg;
		if (kDlg != null)
		{
			// Without base data for the artifact's unique and level, skill unique 0 is passed.
			kDlg.Init(kInfo.i32ArtifactsUnique, (kBase != null) ? kBase.i32ArtifactSkillUnique : 0, false);
		}
	}
}

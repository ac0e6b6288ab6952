using System.Collections.Generic;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The own soldiers: a list of them (battle soldiers marked) and the picked soldier's level,
/// fight power, skills, equipment and artifact, with the leader and the warehouse count.
/// </summary>
public class SolMilitaryGroupRenew_DLG : Form
{
	private NewListBox m_nlbSolList;

	private Label m_lbSolName;

	private Label m_lbSolLevel;

	private Label m_lbFightPower;

	private Label m_lbSkill;

	private Label m_lbEquip;

	private Label m_lbArtifact;

	private Label m_lbLeader;

	private Label m_lbWarehouse;

	private Label m_lbSkillUpNum;

	private Button m_btCostume;

	private Button m_btReincarnation;

	private Button m_btRingSlot;

	private List<NkSoldierInfo> m_SolList = new List<NkSoldierInfo>();

	private NkSoldierInfo m_SelectedSol;

	private float m_fBackupScrollPos = -1f;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/DLG_SolMilitaryGroupRenew", G_ID.SOL_MILITARY_GROUP_RENEW_DLG, false);
		base.SetScreenCenter();
	}

	public override void SetComponent()
	{
		this.m_nlbSolList = base.GetControl("NLB_SolList") as NewListBox;
		this.m_lbSolName = base.GetControl("LB_SolName") as Label;
		this.m_lbSolLevel = base.GetControl("LB_SolLevel") as Label;
		this.m_lbFightPower = base.GetControl("LB_FightPower") as Label;
		this.m_lbSkill = base.GetControl("LB_Skill") as Label;
		this.m_lbEquip = base.GetControl("LB_Equip") as Label;
		this.m_lbArtifact = base.GetControl("LB_Artifact") as Label;
		this.m_lbLeader = base.GetControl("LB_Leader") as Label;
		this.m_lbWarehouse = base.GetControl("LB_Warehouse") as Label;
		this.m_lbSkillUpNum = base.GetControl("LB_SkillUpNum") as Label;
		this.m_btCostume = base.GetControl("BT_Costume") as Button;
		this.m_btReincarnation = base.GetControl("BT_Reincarnation") as Button;
		this.m_btRingSlot = base.GetControl("BT_RingSlot") as Button;
		(base.GetControl("BT_Artifact") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickArtifact));
		this.MakeSolListAndSort();
		this.CheckSelectedSol();
		this.CheckSkillUpSolNum();
		this.RefreshSolWarehouse();
		this.ReCheckRingOpen();
		NkSoldierInfo leader = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.LEADER_SOLID));
		if (leader != null)
		{
			this.SetLaderChangeInfo(leader.GetCharKind());
		}
	}

	/// <summary>
	/// Rebuilds the list from the own soldiers: the leader first, then by level and grade.
	/// </summary>
	public void MakeSolListAndSort()
	{
		this.m_SolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSolList();
		this.m_SolList.Sort(delegate(NkSoldierInfo a, NkSoldierInfo b)
		{
			if (a.IsLeader() != b.IsLeader())
			{
				return a.IsLeader() ? -1 : 1;
			}
			if (a.GetLevel() != b.GetLevel())
			{
				return b.GetLevel().CompareTo(a.GetLevel());
			}
			return b.GetGrade().CompareTo(a.GetGrade());
		});
		this.ShowSolList();
	}

	/// <summary>
	/// Keeps the list's order: soldiers gone are dropped, new ones are added at the end.
	/// </summary>
	public void RefreshSolList()
	{
		List<NkSoldierInfo> owned = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSolList();
		List<NkSoldierInfo> list = new List<NkSoldierInfo>();
		for (int i = 0; i < this.m_SolList.Count; i++)
		{
			NkSoldierInfo solInfo = owned.Find((NkSoldierInfo s) => s.GetSolID() == this.m_SolList[i].GetSolID());
			if (solInfo != null)
			{
				list.Add(solInfo);
				owned.Remove(solInfo);
			}
		}
		list.AddRange(owned);
		this.m_SolList = list;
		this.ShowSolList();
	}

	/// <summary>
	/// The battle positions changed: the rows are drawn again with their marks.
	/// </summary>
	public void RefreshBattleSolList()
	{
		this.ShowSolList();
	}

	/// <summary>
	/// Keeps the list's scroll position so the next rebuild returns to it.
	/// </summary>
	public void BackupReadySolListScrollData()
	{
		this.m_fBackupScrollPos = this.m_nlbSolList.ScrollPosition;
	}

	public NkSoldierInfo GetSelectedSolinfo()
	{
		return this.m_SelectedSol;
	}

	public void ChangeShowSoldier(NkSoldierInfo solInfo)
	{
		this.m_SelectedSol = solInfo;
		this.ShowSelectedSol();
	}

	/// <summary>
	/// The picked soldier's panel is drawn again when the changed soldier is the picked one.
	/// </summary>
	public void RefereshSelectSolInfo(NkSoldierInfo solInfo)
	{
		if (this.IsSelected(solInfo))
		{
			this.ChangeShowSoldier(solInfo);
		}
	}

	/// <summary>
	/// A soldier's data changed: its row, and the panel when it is the picked one.
	/// </summary>
	public void RefreshSolInfo(NkSoldierInfo solInfo)
	{
		this.UpdateSolRow(solInfo);
		this.RefereshSelectSolInfo(solInfo);
	}

	/// <summary>
	/// A soldier's stats changed: its row, and the picked soldier's fight power.
	/// </summary>
	public void SetSoldierUpdate(NkSoldierInfo solInfo)
	{
		this.UpdateSolRow(solInfo);
		if (this.IsSelected(solInfo))
		{
			this.m_SelectedSol = solInfo;
			this.SetSeletSolFightPower();
		}
	}

	public void RefreshSkillInfo(NkSoldierInfo solInfo)
	{
		if (this.IsSelected(solInfo))
		{
			this.m_SelectedSol = solInfo;
			this.ShowSkill();
		}
	}

	public void RefreshEquipItem(NkSoldierInfo solInfo)
	{
		if (this.IsSelected(solInfo))
		{
			this.m_SelectedSol = solInfo;
			this.ShowEquip();
		}
	}

	/// <summary>
	/// Reads the picked soldier again from the own soldiers.
	/// </summary>
	public void RefreshSelectedSoldier()
	{
		if (this.m_SelectedSol != null)
		{
			this.ChangeShowSoldier(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(this.m_SelectedSol.GetSolID()));
		}
	}

	/// <summary>
	/// A picked soldier no longer in the list gives way to the first one.
	/// </summary>
	public void CheckSelectedSol()
	{
		if (this.m_SelectedSol != null && this.m_SolList.Exists((NkSoldierInfo s) => s.GetSolID() == this.m_SelectedSol.GetSolID()))
		{
			return;
		}
		this.ChangeShowSoldier((this.m_SolList.Count > 0) ? this.m_SolList[0] : null);
	}

	public void SetSeletSolFightPower()
	{
		this.m_lbFightPower.Text = (this.m_SelectedSol == null) ? string.Empty : this.m_SelectedSol.GetFightPower().ToString();
	}

	/// <summary>
	/// Counts the soldiers with a skill below their level, which can still be raised.
	/// </summary>
	public void CheckSkillUpSolNum()
	{
		int count = 0;
		List<NkSoldierInfo> owned = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSolList();
		for (int i = 0; i < owned.Count; i++)
		{
			if (!owned[i].GetMaxSkillLevel())
			{
				count++;
			}
		}
		this.m_lbSkillUpNum.Visible = (count > 0);
		this.m_lbSkillUpNum.Text = count.ToString();
	}

	public void SetLaderChangeInfo(int charKind)
	{
		this.m_lbLeader.Text = NrTSingleton<NrCharKindInfoManager>.Instance.GetName(charKind);
	}

	public void RefreshSolWarehouse()
	{
		this.m_lbWarehouse.Text = string.Format("{0} / {1}", NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSolWarehouseList().Count, COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.eCC_MAX_HERO_WAREHOUSE));
	}

	public void RefreshSolWarehouseAdd()
	{
		this.RefreshSolWarehouse();
	}

	/// <summary>
	/// The ring slot button shows only while ring slots can be opened.
	/// </summary>
	public void ReCheckRingOpen()
	{
		this.m_btRingSlot.Visible = NrTSingleton<ContentsLimitManager>.Instance.IsLimitRingSlotOpenLimit();
	}

	/// <summary>
	/// The costume data arrived: the costume button is on when the picked soldier has costumes.
	/// </summary>
	public void SetCostumeButton()
	{
		this.m_btCostume.SetEnabled(this.m_SelectedSol != null && NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeDataList(this.m_SelectedSol.GetCharCode()) != null);
	}

	public void SetShowReincarnation(bool bShow)
	{
		this.m_btReincarnation.Visible = bShow;
	}

	/// <summary>
	/// The artifact picked for the shown soldier: asks the server to attach it.
	/// </summary>
	public void SetArtifactAttach(GAME.ITEM item)
	{
		if (this.m_SelectedSol == null || item == null)
		{
			return;
		}
		GS_ARTIFACT_INFO_SET_REQ req = new GS_ARTIFACT_INFO_SET_REQ();
		req.i64SolID = this.m_SelectedSol.GetSolID();
		req.m_nItemID = item.m_nItemID;
		NrTSingleton<ArtifactsManager>.Instance.Send_GS_ARTIFACT_INFO_SET_REQ(req);
	}

	/// <summary>
	/// The shown soldier's artifact window, or, without one, the held artifacts of its kind to equip
	/// (the pick comes back to SetArtifactAttach).
	/// </summary>
	private void OnClickArtifact(IUIObject obj)
	{
		if (this.m_SelectedSol == null)
		{
			return;
		}
		if (this.m_SelectedSol.IsArtifact())
		{
			ArtifactsDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARTIFACTS_DLG) as ArtifactsDlg;
			if (kDlg != null)
			{
				kDlg.SetSol(this.m_SelectedSol);
				kDlg.Init(true);
			}
			return;
		}
		ARTIFACT_BASE kBase = NrTSingleton<ArtifactsManager>.Instance.GetArtifactBaseData_Lv1_ByCharKind(this.m_SelectedSol.GetCharKind());
		if (kBase == null)
		{
			return;
		}
		ArtifactsSelectDlg kSelectDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARTIFACTSSELECT_DLG) as ArtifactsSelectDlg;
		if (kSelectDlg != null)
		{
			kSelectDlg.Init(kBase.i32ArtifactUnique, kBase.i32ArtifactSkillUnique, true);
		}
	}

	private bool IsSelected(NkSoldierInfo solInfo)
	{
		return solInfo != null && this.m_SelectedSol != null && solInfo.GetSolID() == this.m_SelectedSol.GetSolID();
	}

	private void ShowSolList()
	{
		this.m_nlbSolList.Clear();
		for (int i = 0; i < this.m_SolList.Count; i++)
		{
			this.m_nlbSolList.Add(this.MakeSolRow(this.m_SolList[i]));
		}
		this.m_nlbSolList.RepositionItems();
		if (this.m_fBackupScrollPos >= 0f)
		{
			this.m_nlbSolList.ScrollListTo(this.m_fBackupScrollPos);
			this.m_fBackupScrollPos = -1f;
		}
	}

	private void UpdateSolRow(NkSoldierInfo solInfo)
	{
		int index = (solInfo == null) ? -1 : this.m_SolList.FindIndex((NkSoldierInfo s) => s.GetSolID() == solInfo.GetSolID());
		if (index >= 0)
		{
			this.m_SolList[index] = solInfo;
			this.m_nlbSolList.UpdateContents(index, this.MakeSolRow(solInfo));
		}
	}

	private NewListItem MakeSolRow(NkSoldierInfo solInfo)
	{
		NewListItem item = new NewListItem(this.m_nlbSolList.ColumnNum, true, string.Empty, new EZValueChangedDelegate(this.OnClickSol));
		item.Data = solInfo;
		item.SetListItemData(0, solInfo.GetName());
		item.SetListItemData(1, solInfo.GetLevel().ToString());
		item.SetListItemData(2, solInfo.IsMilitarySolPosType() ? "B" : string.Empty);
		return item;
	}

	private void ShowSelectedSol()
	{
		bool bSol = this.m_SelectedSol != null;
		this.m_lbSolName.Text = bSol ? this.m_SelectedSol.GetName() : string.Empty;
		this.m_lbSolLevel.Text = bSol ? this.m_SelectedSol.GetLevel().ToString() : string.Empty;
		this.SetSeletSolFightPower();
		this.ShowSkill();
		this.ShowEquip();
		this.m_lbArtifact.Text = (bSol && this.m_SelectedSol.IsArtifact()) ? string.Format("{0} Lv.{1}", this.m_SelectedSol.GetArtifactInfo().i32ArtifactsUnique, this.m_SelectedSol.GetArtifactInfo().i8ArtifactsLevel) : string.Empty;
		this.SetCostumeButton();
	}

	private void ShowSkill()
	{
		List<string> skills = new List<string>();
		for (int i = 0; this.m_SelectedSol != null && i < NkSoldierInfo.MAX_BATTLESKILL; i++)
		{
			BATTLESKILL_BASE skillBase = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(this.m_SelectedSol.GetBattleSkillUnique(i));
			if (skillBase != null)
			{
				skills.Add(string.Format("{0} Lv.{1}", NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(skillBase.m_strTextKey), this.m_SelectedSol.GetBattleSkillLevelByIndex(i)));
			}
		}
		this.m_lbSkill.Text = string.Join(", ", skills.ToArray());
	}

	private void ShowEquip()
	{
		List<string> items = new List<string>();
		for (int i = 0; this.m_SelectedSol != null && i < NkEquipItemInfo.MAX_EQUIP; i++)
		{
			GAME.ITEM item = this.m_SelectedSol.GetEquipItem(i);
			if (item != null && item.IsValid())
			{
				items.Add(NrTSingleton<ItemManager>.Instance.GetName(item));
			}
		}
		this.m_lbEquip.Text = string.Join(", ", items.ToArray());
	}

	private void OnClickSol(IUIObject obj)
	{
		this.ChangeShowSoldier(obj.Data as NkSoldierInfo);
	}
}

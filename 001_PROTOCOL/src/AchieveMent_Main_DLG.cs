/*
 * Drives a three-tab player achievement dialog. The first tab is a profile with portrait,
 * achievement level, experience bar, unused skill points, play times and several rank lines. The
 * second is a skill tree showing one of three nine-slot skill groups, and the third is a
 * skill-effect list that shows owned skills and King's War appointment buffs two per row.
 * SetComponent binds every named control and wires the handlers; InitComponent then loads
 * backgrounds, shows layer 1 and sends server requests, and SetPlayerAchieveMent fills the
 * profile. The selected group in m_eSkillType is shared by the tab handlers, the per-frame button
 * highlighting in Update, the slot filling and the skill detail dialog.
 */
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityForms;

public class AchieveMent_Main_DLG : Form
{
	/// <summary>
	/// Tracks which half of the current two-column list row SetUseSkillEffect fills next. NONE
	/// means a new row must be created, ONE means the left cells, TWO means the right cells, and
	/// MAX means the row is full and must be added to the list.
	/// </summary>
	private enum SKILLEFFECTCOLUMN
	{
		NONE,
		ONE,
		TWO,
		MAX
	}

	/// <summary>
	/// Total skill slots across the three groups, nine each. The control arrays and loops below use
	/// the literal 27 rather than this constant, so changing one without the other breaks the slot
	/// mapping.
	/// </summary>
	private const int MAX_SKILLNUM = 27;

	/// <summary>
	/// Full width of the experience bar as laid out, captured once in SetComponent so the bar can
	/// be resized to a fraction of it without losing the original size.
	/// </summary>
	private float EXPWIDTH;

	/// <summary>
	/// Currently shown skill group. It is NONE on the profile and effect tabs, which also makes
	/// SetActiveSkillGroup return at once each frame.
	/// </summary>
	private ePLAYERSKILL_GROUPTYPE m_eSkillType;

	private Toolbar m_ToolBar_01;

	private DrawTexture m_DT_PlayerImage;

	private DrawTexture m_DT_EXPProgress2;

	private Label m_LB_UserName;

	private Label m_LB_PlayerLevel;

	private Label m_LB_PlayerExp;

	private Label m_LB_PlayerSkillPoint;

	private Label m_LB_UserPlayTime;

	private Label m_LB_UserPlayTime2;

	private Label m_LB_MythRaidRank_Solo;

	private Label m_LB_MythRaidRank_Party;

	private Label m_LB_InfiBattleText;

	private Label m_LB_InfiBattleRank;

	private Label m_LB_BabelTower;

	private Button m_BTN_Help1;

	private Button m_BTN_SkillTree_Growth;

	private Button m_BTN_SkillTree_Battle;

	private Button m_BTN_SkillTree_Adventure;

	private Button m_BTN_Leader;

	private Label m_LB_Growth;

	private Label m_LB_Battle;

	private Label m_LB_Adventure;

	private DrawTexture m_DT_GSBG;

	private DrawTexture m_DT_BSBG;

	private DrawTexture m_DT_ASBG;

	/// <summary>
	/// Per-slot controls indexed 0 to 26, that is slot number minus one. The four lock arrays stay
	/// null at indices 0, 3, 6, 9, 18, 19 and 20, because SetComponent looks those lock controls up
	/// only for the other slots.
	/// </summary>
	private DrawTexture[] m_DT_SkillIcon;

	private DrawTexture[] m_DT_SkillLock;

	private DrawTexture[] m_DT_LockBG;

	private DrawTexture[] m_DT_Lock;

	private Label[] m_LB_SkillName;

	private Label[] m_LB_SkillLv;

	private Label[] m_LB_Lock;

	private Label m_LB_Reset;

	private Button[] m_Btn_Skill;

	private Button m_Btn_Reset;

	private DrawTexture m_DT_PlayerSkillBG3;

	private NewListBox m_NLB_PlayerSkill;

	private Label m_LB_FightPower;

	/// <summary>
	/// Notice marker, shown only while the player has unused skill points.
	/// </summary>
	private DrawTexture m_boxNotice02;

	public AchieveMent_Main_DLG()
	{
	}

	/// <summary>
	/// Builds the form's controls from the named layout file and registers the form under its
	/// dialog ID. SetComponent then finds those controls by name, so it depends on this having run
	/// first.
	/// </summary>
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "AchieveMent/DLG_Achievement_Main", G_ID.ACHIEVE_MAIN_DLG, false);
	}

	/// <summary>
	/// Runs after the layout is loaded. It looks up every control by its layout name, sets tab
	/// captions and handlers, then centers the form, dims the background and fills the first tab. A
	/// name missing from the layout leaves a null field, and the fields whose members are used
	/// right away here would throw.
	/// </summary>
	public override void SetComponent()
	{
		// Tab order is fixed: tab 0 opens the profile, tab 1 the skill tree and tab 2 the skill
		// effects.
		this.m_ToolBar_01 = base.GetControl("ToolBar_01") as Toolbar;
		((UIRadioBtn)this.m_ToolBar_01.Control_Tab[0]).Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3782");
		((UIRadioBtn)this.m_ToolBar_01.Control_Tab[1]).Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3787");
		((UIRadioBtn)this.m_ToolBar_01.Control_Tab[2]).Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3788");
		UIPanelTab expr_C3 = this.m_ToolBar_01.Control_Tab[0];
		// Delegate.Combine appends this handler, so any handler already on the tab still runs as
		// well.
		expr_C3.ButtonClick = (EZValueChangedDelegate)Delegate.Combine(expr_C3.ButtonClick, new EZValueChangedDelegate(this.OnButtonPlayerAchieveMent));
		UIPanelTab expr_109 = this.m_ToolBar_01.Control_Tab[1];
		expr_109.ButtonClick = (EZValueChangedDelegate)Delegate.Combine(expr_109.ButtonClick, new EZValueChangedDelegate(this.OnButtonPlayerSkill));
		UIPanelTab expr_14F = this.m_ToolBar_01.Control_Tab[2];
		expr_14F.ButtonClick = (EZValueChangedDelegate)Delegate.Combine(expr_14F.ButtonClick, new EZValueChangedDelegate(this.OnButtonPlayerSkillEffect));
		this.m_DT_PlayerImage = (base.GetControl("DT_PlayerImage") as DrawTexture);
		this.m_DT_EXPProgress2 = (base.GetControl("DT_EXPProgress2") as DrawTexture);
		this.EXPWIDTH = this.m_DT_EXPProgress2.width;
		this.m_LB_UserName = (base.GetControl("LB_UserName") as Label);
		this.m_LB_PlayerLevel = (base.GetControl("LB_PlayerLevel") as Label);
		this.m_LB_PlayerExp = (base.GetControl("LB_PlayerExp") as Label);
		this.m_LB_PlayerSkillPoint = (base.GetControl("LB_PlayerSkillPoint") as Label);
		this.m_LB_UserPlayTime = (base.GetControl("LB_UserPlayTime") as Label);
		this.m_LB_UserPlayTime2 = (base.GetControl("LB_UserPlayTime2") as Label);
		this.m_LB_MythRaidRank_Solo = (base.GetControl("LB_MythRaidRank_Solo") as Label);
		this.m_LB_MythRaidRank_Party = (base.GetControl("LB_MythRaidRank_Party") as Label);
		this.m_LB_InfiBattleText = (base.GetControl("LB_InfiBattleRank_Text") as Label);
		this.m_LB_InfiBattleRank = (base.GetControl("LB_InfiBattleRank") as Label);
		this.m_LB_BabelTower = (base.GetControl("LB_BabelTower") as Label);
		this.m_BTN_Help1 = (base.GetControl("BTN_Help1") as Button);
		this.m_BTN_Help1.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnButtonPlayerHelp));
		this.m_LB_FightPower = (base.GetControl("LB_FightPower") as Label);
		this.m_BTN_Leader = (base.GetControl("BTN_Leader") as Button);
		this.m_BTN_Leader.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnButtonLeader));
		this.m_BTN_SkillTree_Growth = (base.GetControl("BTN_SkillTree_Growth") as Button);
		// The group type is stored in Data so that the one shared handler, OnPlayerSkillButton,
		// can tell which button was pressed.
		this.m_BTN_SkillTree_Growth.Data = ePLAYERSKILL_GROUPTYPE.GROWTH;
		this.m_BTN_SkillTree_Growth.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnPlayerSkillButton));
		this.m_BTN_SkillTree_Battle = (base.GetControl("BTN_SkillTree_Battle") as Button);
		this.m_BTN_SkillTree_Battle.Data = ePLAYERSKILL_GROUPTYPE.BATTLE;
		this.m_BTN_SkillTree_Battle.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnPlayerSkillButton));
		this.m_BTN_SkillTree_Adventure = (base.GetControl("BTN_SkillTree_Adventure") as Button);
		this.m_BTN_SkillTree_Adventure.Data = ePLAYERSKILL_GROUPTYPE.ADVENTURE;
		this.m_BTN_SkillTree_Adventure.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnPlayerSkillButton));
		this.m_LB_Growth = (base.GetControl("LB_Growth") as Label);
		this.m_LB_Battle = (base.GetControl("LB_Battle") as Label);
		this.m_LB_Adventure = (base.GetControl("LB_Adventure") as Label);
		this.m_DT_GSBG = (base.GetControl("DT_GSBG") as DrawTexture);
		this.m_DT_BSBG = (base.GetControl("DT_BSBG") as DrawTexture);
		this.m_DT_ASBG = (base.GetControl("DT_ASBG") as DrawTexture);
		this.m_DT_SkillIcon = new DrawTexture[27];
		this.m_DT_SkillLock = new DrawTexture[27];
		this.m_DT_LockBG = new DrawTexture[27];
		this.m_DT_Lock = new DrawTexture[27];
		this.m_LB_SkillName = new Label[27];
		this.m_LB_SkillLv = new Label[27];
		this.m_LB_Lock = new Label[27];
		this.m_Btn_Skill = new Button[27];
		// Control names are 1-based and two-digit, so i = 0 looks up names ending in 01 and i = 26
		// looks up names ending in 27.
		for (int i = 0; i < 27; i++)
		{
			// Every handler on the slot buttons is the same; which skill a button opens comes from
			// the Data that SetPlayerSkillInfo sets later.
			int num = i + 1;
			string text = string.Empty;
			text = string.Format("DT_SkillIcon{0:D2}", num);
			this.m_DT_SkillIcon[i] = (base.GetControl(text) as DrawTexture);
			text = string.Empty;
			text = string.Format("LB_SkillName{0:D2}", num);
			this.m_LB_SkillName[i] = (base.GetControl(text) as Label);
			text = string.Empty;
			text = string.Format("LB_SkillLv{0:D2}", num);
			this.m_LB_SkillLv[i] = (base.GetControl(text) as Label);
			text = string.Empty;
			text = string.Format("Btn_Skill{0:D2}", num);
			this.m_Btn_Skill[i] = (base.GetControl(text) as Button);
			this.m_Btn_Skill[i].AddValueChangedDelegate(new EZValueChangedDelegate(this.OnPlayerSkillDetailButton));
			// Slots 1, 4, 7, 10, 19, 20 and 21 get no lock controls, so their lock entries stay
			// null. SetPlayerSkillInfo null-checks these entries before hiding locks.
			if (num != 1 && num != 4 && num != 7 && num != 10 && num != 19 && num != 20 && num != 21)
			{
				text = string.Empty;
				text = string.Format("DT_SkillLock{0:D2}", num);
				this.m_DT_SkillLock[i] = (base.GetControl(text) as DrawTexture);
				text = string.Empty;
				text = string.Format("DT_LockBG_{0:D2}", num);
				this.m_DT_LockBG[i] = (base.GetControl(text) as DrawTexture);
				text = string.Empty;
				text = string.Format("DT_Lock{0:D2}", num);
				this.m_DT_Lock[i] = (base.GetControl(text) as DrawTexture);
				text = string.Empty;
				text = string.Format("LB_Lock{0:D2}", num);
				this.m_LB_Lock[i] = (base.GetControl(text) as Label);
			}
		}
		this.m_LB_Reset = (base.GetControl("LB_Reset") as Label);
		this.m_Btn_Reset = (base.GetControl("Btn_Reset") as Button);
		this.m_Btn_Reset.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickReset));
		this.m_DT_PlayerSkillBG3 = (base.GetControl("DT_PlayerSkillBG3") as DrawTexture);
		this.m_NLB_PlayerSkill = (base.GetControl("NLB_PlayerSkill") as NewListBox);
		this.m_boxNotice02 = (base.GetControl("Box_Notice02") as DrawTexture);
		// Hidden until SetPlayerAchieveMent finds unused skill points.
		this.m_boxNotice02.Visible = false;
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
		// InitComponent shows layer 1 and clears the group; SetPlayerAchieveMent then fills that
		// layer from local data.
		this.InitComponent();
		this.SetPlayerAchieveMent();
	}

	public override void Update()
	{
		// Reapplies the group button highlight every frame; see SetActiveSkillGroup.
		this.SetActiveSkillGroup();
	}

	/// <summary>
	/// Loads the group background textures, shows layer 1, clears the group and sends the requests
	/// for server data. The character-info request asks for time data only. Nothing here waits for
	/// a reply; the public setters further down write values into the labels.
	/// </summary>
	private void InitComponent()
	{
		this.m_DT_GSBG.SetTextureFromBundle("UI/AchieveMent/UserGrowBG");
		this.m_DT_BSBG.SetTextureFromBundle("UI/AchieveMent/UserBattleBG");
		this.m_DT_ASBG.SetTextureFromBundle("UI/AchieveMent/UserAdventureBG");
		this.m_DT_PlayerSkillBG3.SetTextureFromBundle("UI/AchieveMent/UserSkillBG");
		this.ShowLayerType(1);
		this.m_eSkillType = ePLAYERSKILL_GROUPTYPE.NONE;
		GS_SERVER_CHARINFO_REQ gS_SERVER_CHARINFO_REQ = new GS_SERVER_CHARINFO_REQ();
		// Character index 1 is also the one whose person info SetPlayerAchieveMent reads for the
		// leader portrait.
		gS_SERVER_CHARINFO_REQ.siCharUnique = NrTSingleton<NkCharManager>.Instance.GetChar(1).GetCharUnique();
		gS_SERVER_CHARINFO_REQ.bTimeOnly = true;
		SendPacket.GetInstance().SendObject(705, gS_SERVER_CHARINFO_REQ);
		GS_MYTHRAID_CHARINFO_REQ gS_MYTHRAID_CHARINFO_REQ = new GS_MYTHRAID_CHARINFO_REQ();
		gS_MYTHRAID_CHARINFO_REQ.type = 2;
		gS_MYTHRAID_CHARINFO_REQ.nPersonID = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_PersonID;
		gS_MYTHRAID_CHARINFO_REQ.isResult = false;
		gS_MYTHRAID_CHARINFO_REQ.isParty = NrTSingleton<MythRaidManager>.Instance.IsParty;
		SendPacket.GetInstance().SendObject(2437, gS_MYTHRAID_CHARINFO_REQ);
		// The infinity battle and colosseum requests are skipped when those contents are limited.
		// SetPlayerAchieveMent checks the same limits before drawing those ranks.
		if (!NrTSingleton<ContentsLimitManager>.Instance.IsLimitInfiBattle())
		{
			GS_INFIBATTLE_RANK_GET_REQ gS_INFIBATTLE_RANK_GET_REQ = new GS_INFIBATTLE_RANK_GET_REQ();
			gS_INFIBATTLE_RANK_GET_REQ.i64PersonID = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID;
			SendPacket.GetInstance().SendObject(2017, gS_INFIBATTLE_RANK_GET_REQ);
		}
		if (!NrTSingleton<ContentsLimitManager>.Instance.IsLimitNewColosseum())
		{
			GS_NEWCOLOSSEUM_RANK_GET_REQ obj = new GS_NEWCOLOSSEUM_RANK_GET_REQ();
			SendPacket.GetInstance().SendObject(2915, obj);
		}
	}

	/// <summary>
	/// Profile tab. Clearing the group makes SetActiveSkillGroup skip its per-frame work.
	/// </summary>
	private void OnButtonPlayerAchieveMent(IUIObject obj)
	{
		this.m_eSkillType = ePLAYERSKILL_GROUPTYPE.NONE;
		this.ShowLayerType(1);
	}

	/// <summary>
	/// Skill-tree tab. If a UI guide is attached, the guide is hidden and a button-click event is
	/// raised with this window's ID name and the clicked control's object name. The tab then always
	/// opens on the GROWTH group: it arranges the group buttons, shows layer 4 and fills slots 1 to
	/// 9.
	/// </summary>
	private void OnButtonPlayerSkill(IUIObject obj)
	{
		if (this.m_UIGuideProcessor != null)
		{
			this.m_UIGuideProcessor.HideUIGuide();
			NrTSingleton<EventConditionHandler>.Instance.ButtonClick.Value.Set(((G_ID)base.WindowID).ToString(), obj.gameObject.name);
			NrTSingleton<EventConditionHandler>.Instance.ButtonClick.OnTrigger();
		}
		this.m_eSkillType = ePLAYERSKILL_GROUPTYPE.GROWTH;
		this.ShowLayerType(2);
		this.SetPlayerSkillTreeButton();
		this.ShowPlayerSkillInfo(this.m_eSkillType);
		this.SetPlayerSkillInfo(this.m_eSkillType);
	}

	/// <summary>
	/// Skill-effect tab. It rebuilds the effect list from current skill levels and appointment
	/// buffs each time it is opened.
	/// </summary>
	private void OnButtonPlayerSkillEffect(IUIObject obj)
	{
		this.m_eSkillType = ePLAYERSKILL_GROUPTYPE.NONE;
		this.ShowLayerType(3);
		this.ShowSkillEffect();
	}

	/// <summary>
	/// Reuses the info dialog if it is already open, otherwise loads it, then shows it.
	/// </summary>
	private void OnButtonPlayerHelp(IUIObject obj)
	{
		AchieveMent_PlayerInfo_DLG achieveMent_PlayerInfo_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ACHIEVEMENT_PLAYERINFO_DLG) as AchieveMent_PlayerInfo_DLG;
		if (achieveMent_PlayerInfo_DLG == null)
		{
			achieveMent_PlayerInfo_DLG = (NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ACHIEVEMENT_PLAYERINFO_DLG) as AchieveMent_PlayerInfo_DLG);
		}
		achieveMent_PlayerInfo_DLG.Show();
	}

	/// <summary>
	/// Opens the leader selection dialog positioned relative to this form, in leader-change mode
	/// with sort type 2, and builds its list. Nothing happens if the load returns null.
	/// </summary>
	private void OnButtonLeader(IUIObject obj)
	{
		SolMilitarySelectDlg solMilitarySelectDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOL_MILITARY_SELECT_DLG) as SolMilitarySelectDlg;
		if (solMilitarySelectDlg != null)
		{
			solMilitarySelectDlg.SetLoadType(SolMilitarySelectDlg.LoadType.SOLMILITARYGROUP_LEADERCHANGE);
			solMilitarySelectDlg.SetLocationByForm(this);
			solMilitarySelectDlg.SetFocus();
			solMilitarySelectDlg.SolSortType = 2;
			solMilitarySelectDlg.SetSortList();
		}
	}

	/// <summary>
	/// Hides layers 1 to 6 and shows only the given one. The group layers 4 to 6 are hidden too,
	/// which is why the skill tab calls ShowPlayerSkillInfo afterwards to reveal one of them.
	/// </summary>
	private void ShowLayerType(int layerIndex)
	{
		base.SetShowLayer(1, false);
		base.SetShowLayer(2, false);
		base.SetShowLayer(3, false);
		base.SetShowLayer(4, false);
		base.SetShowLayer(5, false);
		base.SetShowLayer(6, false);
		base.SetShowLayer(layerIndex, true);
	}

	/// <summary>
	/// Fills the profile tab from local character and achievement data. It returns without touching
	/// any label when the character info is missing, or, in the leader branch, when the person info
	/// is missing. Otherwise it sets the portrait, name and level, achievement level out of max,
	/// experience text and bar, unused points and notice, rank lines, tower progress and combat
	/// power.
	/// </summary>
	private void SetPlayerAchieveMent()
	{
		string text = string.Empty;
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if (myCharInfo == null)
		{
			return;
		}
		int faceCharKind = myCharInfo.GetFaceCharKind();
		NkListSolInfo nkListSolInfo = new NkListSolInfo();
		// A positive face character kind overrides the leader, and its costume portrait is used
		// only when the face costume flag is on. Otherwise the leader soldier's kind is shown,
		// with its battle-skill costume portrait unless attribute flag 32 is set. Grade is -1 in
		// both cases.
		if (faceCharKind > 0)
		{
			nkListSolInfo.SolCharKind = myCharInfo.GetFaceCharKind();
			nkListSolInfo.SolGrade = -1;
			if (myCharInfo.GetFaceCostumeOn())
			{
				nkListSolInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(myCharInfo.GetFaceCostumeUnique());
			}
		}
		else
		{
			NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
			if (charPersonInfo == null)
			{
				return;
			}
			NkSoldierInfo leaderSoldierInfo = charPersonInfo.GetLeaderSoldierInfo();
			nkListSolInfo.SolCharKind = leaderSoldierInfo.GetCharKind();
			nkListSolInfo.SolGrade = -1;
			if (!leaderSoldierInfo.IsAtbCommonFlag(32L))
			{
				nkListSolInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(leaderSoldierInfo.GetCostumeBattleSkillUnique());
			}
		}
		this.m_DT_PlayerImage.SetTexture(eCharImageType.PORTRAIT, nkListSolInfo.SolCharKind, nkListSolInfo.SolGrade, nkListSolInfo.SolCostumePortraitPath);
		text = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("471"),
			"targetname",
			NrTSingleton<NkCharManager>.Instance.GetCharName(),
			"count",
			myCharInfo.GetLevel()
		});
		this.m_LB_UserName.SetText(text);
		text = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3734"),
			"count1",
			NrTSingleton<PlayerAchievement_Manager>.Instance.GetPlayerAchieveLevel(),
			"count2",
			NrTSingleton<PlayerAchievement_Manager>.Instance.GetMaxAchieveLevel()
		});
		this.m_LB_PlayerLevel.SetText(text);
		text = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3815"),
			"count1",
			NrTSingleton<PlayerAchievement_Manager>.Instance.GetAchieveExp(),
			"count2",
			NrTSingleton<PlayerAchievement_Manager>.Instance.GetNeedAchieveExp()
		});
		this.m_LB_PlayerExp.SetText(text);
		// The bar width is the stored full width times the gauge value. For example, a width of
		// 200 and a gauge of 0.25 make the bar 50 wide, with its height unchanged.
		this.m_DT_EXPProgress2.SetSize(this.EXPWIDTH * NrTSingleton<PlayerAchievement_Manager>.Instance.GetPlayerAchieveGauge(), this.m_DT_EXPProgress2.height);
		text = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3816"),
			"count",
			NrTSingleton<PlayerAchievement_Manager>.Instance.GetNotUsedSkillPoint()
		});
		this.m_LB_PlayerSkillPoint.SetText(text);
		// Zero or negative points hide the notice, and any positive count shows it.
		if (NrTSingleton<PlayerAchievement_Manager>.Instance.GetNotUsedSkillPoint() <= 0)
		{
			this.m_boxNotice02.Visible = false;
		}
		else
		{
			this.m_boxNotice02.Visible = true;
		}
		// The infinity battle label first gets the default text. When both rank sections are
		// enabled, SetNewColosseumRank runs last and overwrites this same label and its caption,
		// so the colosseum rank is what stays shown.
		this.m_LB_InfiBattleRank.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2225");
		if (!NrTSingleton<ContentsLimitManager>.Instance.IsLimitInfiBattle())
		{
			this.SetInfiBattleRank();
		}
		if (!NrTSingleton<ContentsLimitManager>.Instance.IsLimitNewColosseum())
		{
			this.SetNewColosseumRank();
		}
		this.SetBableTowerData();
		this.SetMyFightPower();
	}

	/// <summary>
	/// Shows the ready combat power after passing it through ANNUALIZED.Convert.
	/// </summary>
	private void SetMyFightPower()
	{
		string text = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1437"),
			"battlepower",
			ANNUALIZED.Convert(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetBattle_ReadyCombatPower())
		});
		this.m_LB_FightPower.SetText(text);
	}

	public void RefreshFightPower()
	{
	}

	/// <summary>
	/// Recomputes the profile, the skill slots for the current group and the effect list, whatever
	/// tab is shown. It then asks the character info dialog to refresh its achievement data when
	/// that dialog is open. With the group NONE, SetPlayerSkillInfo uses slot offset 0 and whatever
	/// count the manager returns for NONE.
	/// </summary>
	public void RefreshData()
	{
		this.SetPlayerAchieveMent();
		this.SetPlayerSkillInfo();
		this.SetUseSkillEffect();
		MyCharInfoDlg myCharInfoDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MYCHARINFO_DLG) as MyCharInfoDlg;
		if (myCharInfoDlg != null)
		{
			myCharInfoDlg.SetAchieveMentData();
		}
	}

	/// <summary>
	/// Writes the real play time to the first play-time label and the total play time to the
	/// second. Each value is split into year, month, day, hour and minute parts, and the text
	/// template is chosen by which leading parts are zero, compared in their string forms.
	/// </summary>
	public void SetTimeData(long TotalPlayTime, long RealPlayTime)
	{
		string text = PublicMethod.GetYearFromSec(RealPlayTime).ToString();
		string text2 = PublicMethod.GetMonthFromSec(RealPlayTime).ToString();
		string text3 = PublicMethod.GetDayFromSec(RealPlayTime).ToString();
		string text4 = PublicMethod.GetHourFromSec(RealPlayTime).ToString();
		string text5 = PublicMethod.GetMinuteFromSec(RealPlayTime).ToString();
		string text6 = string.Empty;
		// A zero year with a nonzero month uses the month-day-hour-minute template. Year and month
		// both zero use the day-hour-minute template. Any nonzero year takes the full template, so
		// a year of 1 with a month of 0 still shows both.
		if (text.Equals("0") && !text2.Equals("0"))
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text6, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2322"),
				"month",
				text2,
				"day",
				text3,
				"hour",
				text4,
				"min",
				text5
			});
		}
		else if ("0" == text2 && text.Equals("0"))
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text6, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1626"),
				"day",
				text3,
				"hour",
				text4,
				"min",
				text5
			});
		}
		else
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text6, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4109"),
				"year",
				text,
				"month",
				text2,
				"day",
				text3,
				"hour",
				text4,
				"min",
				text5
			});
		}
		this.m_LB_UserPlayTime.SetText(text6);
		// Same template choice as above, applied to the total play time.
		string text7 = PublicMethod.GetYearFromSec(TotalPlayTime).ToString();
		string text8 = PublicMethod.GetMonthFromSec(TotalPlayTime).ToString();
		string text9 = PublicMethod.GetDayFromSec(TotalPlayTime).ToString();
		string text10 = PublicMethod.GetHourFromSec(TotalPlayTime).ToString();
		string text11 = PublicMethod.GetMinuteFromSec(TotalPlayTime).ToString();
		string text12 = string.Empty;
		if (text7.Equals("0") && !text8.Equals("0"))
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text12, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2322"),
				"month",
				text8,
				"day",
				text9,
				"hour",
				text10,
				"min",
				text11
			});
		}
		else if ("0" == text8 && text7.Equals("0"))
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text12, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1626"),
				"day",
				text9,
				"hour",
				text10,
				"min",
				text11
			});
		}
		else
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text12, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4109"),
				"year",
				text7,
				"month",
				text8,
				"day",
				text9,
				"hour",
				text10,
				"min",
				text11
			});
		}
		this.m_LB_UserPlayTime2.SetText(text12);
	}

	/// <summary>
	/// Ranks of zero or below are shown as a dash. For example, SoloRank 12 and PartyRank 0 give 12
	/// on the solo line and - on the party line.
	/// </summary>
	public void SetMyRaidRank(int SoloRank, int PartyRank)
	{
		string text = string.Empty;
		string str = "-";
		string str2 = "-";
		if (SoloRank > 0)
		{
			str = SoloRank.ToString();
		}
		if (PartyRank > 0)
		{
			str2 = PartyRank.ToString();
		}
		text = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3812"),
			"count",
			str
		});
		this.m_LB_MythRaidRank_Solo.SetText(text);
		text = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3813"),
			"count",
			str2
		});
		this.m_LB_MythRaidRank_Party.SetText(text);
	}

	/// <summary>
	/// Same dash rule, applied to the infinity battle rank stored in the character info.
	/// </summary>
	public void SetInfiBattleRank()
	{
		string text = string.Empty;
		string str = "-";
		if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.InfinityBattle_Rank > 0)
		{
			str = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.InfinityBattle_Rank.ToString();
		}
		text = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1186"),
			"count",
			str
		});
		this.m_LB_InfiBattleRank.SetText(text);
	}

	public void SetArenaRank()
	{
	}

	/// <summary>
	/// Shows the last played tower floor from local player preferences, not from the server. The
	/// hard floor, when positive, replaces the normal one because it is checked second. The stored
	/// subfloor is shown plus one, so floor 5 with stored subfloor 2 appears as floor 5, subfloor
	/// 3. With neither floor positive, the type stays a dash and floor and subfloor are 0.
	/// </summary>
	public void SetBableTowerData()
	{
		string text = string.Empty;
		string str = "-";
		string str2 = "-";
		int num = 0;
		int num2 = 0;
		if (PlayerPrefs.GetInt(NrPrefsKey.LASTPLAY_BABELFLOOR, 0) > 0)
		{
			num = PlayerPrefs.GetInt(NrPrefsKey.LASTPLAY_BABELFLOOR, 0);
			num2 = PlayerPrefs.GetInt(NrPrefsKey.LASTPLAY_BABELSUBFLOOR, 0);
			num2++;
			str = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("450");
		}
		if (PlayerPrefs.GetInt(NrPrefsKey.LASTPLAY_BABELFLOOR_HARD, 0) > 0)
		{
			num = PlayerPrefs.GetInt(NrPrefsKey.LASTPLAY_BABELFLOOR_HARD, 0);
			num2 = PlayerPrefs.GetInt(NrPrefsKey.LASTPLAY_BABELSUBFLOOR_HARD, 0);
			num2++;
			str = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2784");
		}
		// The floor text built here is inserted into the outer template as its floor parameter.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str2, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("858"),
			"floor",
			num,
			"subfloor",
			num2
		});
		text = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3814"),
			"type",
			str,
			"floor",
			str2
		});
		this.m_LB_BabelTower.SetText(text);
	}

	/// <summary>
	/// Overwrites the caption and rank label it shares with the infinity battle rank, showing the
	/// colosseum rank plus a top-percent figure. A rank of 0 shows the default text instead, and
	/// missing character info leaves both labels untouched.
	/// </summary>
	public void SetNewColosseumRank()
	{
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (myCharInfo == null)
		{
			return;
		}
		string text = string.Empty;
		// The caption above the shared rank label is replaced by two interface texts joined with a
		// space.
		text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("436") + " " + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("586");
		this.m_LB_InfiBattleText.Text = text;
		if (myCharInfo.NewColosseumRank != 0)
		{
			// The percent is rank over total times 10000, truncated, then times 0.01, so two
			// decimals are kept without rounding. For example, rank 37 of 1200 gives 308.33, which
			// truncates to 308 and is shown as 3.08. A total of 0 gives 0 instead of dividing by
			// zero.
			double num = (myCharInfo.NewColosseumTotalUserCount == 0) ? 0.0 : ((double)myCharInfo.NewColosseumRank / (double)myCharInfo.NewColosseumTotalUserCount * 10000.0);
			num = Math.Truncate(num);
			num *= 0.01;
			string text2 = string.Empty;
			string text3 = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text2, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1186"),
				"count",
				myCharInfo.NewColosseumRank
			});
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text3, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3553"),
				"Count",
				num
			});
			this.m_LB_InfiBattleRank.SetText(text2 + text3);
		}
		else
		{
			this.m_LB_InfiBattleRank.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2225");
		}
	}

	private void ShowSkillEffect()
	{
		this.SetUseSkillEffect();
	}

	/// <summary>
	/// Rebuilds the effect list from scratch, two entries per row. Each of the 27 icon indices
	/// gives an entry only if the player owns that skill at level 1 or above, or else if a King's
	/// War appointment buff is still available. Any other index is skipped without advancing the
	/// column state.
	/// </summary>
	private void SetUseSkillEffect()
	{
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (myCharInfo == null)
		{
			return;
		}
		// Clearing first means repeated calls, such as from RefreshData, do not append duplicate
		// rows.
		this.m_NLB_PlayerSkill.Clear();
		AchieveMent_Main_DLG.SKILLEFFECTCOLUMN sKILLEFFECTCOLUMN = AchieveMent_Main_DLG.SKILLEFFECTCOLUMN.NONE;
		NewListItem newListItem = null;
		int num = 0;
		string text = string.Empty;
		int num2 = 0;
		for (int i = 0; i < 27; i++)
		{
			num = i + 1;
			// flag true means an owned skill; false means this index may carry an appointment buff
			// instead.
			bool flag = true;
			PlayerAchievement_SkillInfo playerSkillGroupDataByIconIndex = NrTSingleton<PlayerAchievement_Manager>.Instance.GetPlayerSkillGroupDataByIconIndex(num);
			if (playerSkillGroupDataByIconIndex == null)
			{
				flag = false;
			}
			if (flag && 0 >= NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillLevel(playerSkillGroupDataByIconIndex.mPlayerSkillUnique))
			{
				flag = false;
			}
			// Reset on every iteration, so buff data found for an earlier index never carries over
			// into a later skill entry.
			KingsWar_Appoint_Rank_Data kingsWar_Appoint_Rank_Data = null;
			KINGSWAR_BUFF_DATA kINGSWAR_BUFF_DATA = null;
			// The buff path needs five things: an appointment for this person with a nonzero
			// person ID, a rank entry whose index matches, a buff counter under 3, a nonzero buff
			// unique at that position, and known buff data. A failure at any step skips this
			// index.
			if (!flag)
			{
				PROTOCOL.KINGSWAR_REWARD_APPOINT_RANK_INFO appointRankInfoByPersonID = NrTSingleton<KingsWarManager>.Instance.GetAppointRankInfoByPersonID(myCharInfo.m_PersonID);
				if (appointRankInfoByPersonID == null)
				{
					continue;
				}
				if (appointRankInfoByPersonID.i64PersonID == 0L)
				{
					continue;
				}
				List<KingsWar_Appoint_Rank_Data> appointRankList = NrTSingleton<KingsWarManager>.Instance.GetAppointRankList();
				for (int j = 0; j < appointRankList.Count; j++)
				{
					if (!(appointRankList[j] == null))
					{
						if (appointRankInfoByPersonID.i32RankID == appointRankList[j].m_i32Idx)
						{
							kingsWar_Appoint_Rank_Data = appointRankList[j];
							break;
						}
					}
				}
				if (kingsWar_Appoint_Rank_Data == null)
				{
					continue;
				}
				// num2 counts the buffs already listed, taken in order from the rank's buff array,
				// at most three. It advances only when a buff is actually placed, so a zero unique
				// at the current position stops all further buffs.
				if (3 <= num2)
				{
					continue;
				}
				if (kingsWar_Appoint_Rank_Data.i32BuffSkillUnique[num2] == 0)
				{
					continue;
				}
				int buffUnique = kingsWar_Appoint_Rank_Data.i32BuffSkillUnique[num2];
				kINGSWAR_BUFF_DATA = NrTSingleton<KingsWarManager>.Instance.GetBuffData(buffUnique);
				if (kINGSWAR_BUFF_DATA == null)
				{
					continue;
				}
			}
			// Starting a row hides the right-column cells 6 to 11 and the right info button 13, so
			// a row left with one entry shows only its left half.
			if (sKILLEFFECTCOLUMN == AchieveMent_Main_DLG.SKILLEFFECTCOLUMN.NONE)
			{
				newListItem = new NewListItem(this.m_NLB_PlayerSkill.ColumnNum, true, string.Empty);
				newListItem.BackImgKey = "Com_I_Transparent";
				sKILLEFFECTCOLUMN = AchieveMent_Main_DLG.SKILLEFFECTCOLUMN.ONE;
				newListItem.SetListItemData(6, false);
				newListItem.SetListItemData(7, false);
				newListItem.SetListItemData(8, false);
				newListItem.SetListItemData(9, false);
				newListItem.SetListItemData(10, false);
				newListItem.SetListItemData(11, false);
				newListItem.SetListItemData(13, false);
			}
			// The left half uses cells 2 to 5 and info button 12; the right half below uses cells
			// 8 to 11 and info button 13.
			if (sKILLEFFECTCOLUMN == AchieveMent_Main_DLG.SKILLEFFECTCOLUMN.ONE)
			{
				// Skill entry: the level text goes in cell 5, the icon in cell 2 when its texture
				// exists, the name in cell 3, and in cell 4 the tooltip filled with that level's
				// detail data. The info button is hidden for skills.
				if (flag)
				{
					text = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
					{
						NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1469"),
						"count",
						NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillLevel(playerSkillGroupDataByIconIndex.mPlayerSkillUnique)
					});
					newListItem.SetListItemData(5, text, null, null, null, true, SpriteText.Font_Effect.NONE);
					int playerSkillIcon = NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillIcon(playerSkillGroupDataByIconIndex.mPlayerSkillUnique);
					UIBaseInfoLoader battleSkillBuffIconTexture = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBuffIconTexture(playerSkillIcon);
					if (battleSkillBuffIconTexture != null)
					{
						newListItem.SetListItemData(2, battleSkillBuffIconTexture, null, null, null);
					}
					text = string.Empty;
					text = NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillName(playerSkillGroupDataByIconIndex.mPlayerSkillUnique);
					newListItem.SetListItemData(3, text, null, null, null, true, SpriteText.Font_Effect.NONE);
					text = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplacePlayerSkillParam(ref text, NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillTooltip(playerSkillGroupDataByIconIndex.mPlayerSkillUnique, NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillLevel(playerSkillGroupDataByIconIndex.mPlayerSkillUnique)), NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillDetailData(playerSkillGroupDataByIconIndex.mPlayerSkillUnique, NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillLevel(playerSkillGroupDataByIconIndex.mPlayerSkillUnique)));
					newListItem.SetListItemData(4, text, null, null, null, true, SpriteText.Font_Effect.NONE);
					newListItem.SetListItemData(12, false);
				}
				else
				{
					// Buff entry: the icon comes from the buff data, the level cell is hidden, the
					// title is fixed text, and the description's count is the buff value divided
					// by 100 with integer division, so 1550 becomes 15.
					UIBaseInfoLoader battleSkillBuffIconTexture2 = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBuffIconTexture(kINGSWAR_BUFF_DATA.i32IconKey);
					if (battleSkillBuffIconTexture2 != null)
					{
						newListItem.SetListItemData(2, battleSkillBuffIconTexture2, null, null, null);
					}
					newListItem.SetListItemData(5, false);
					newListItem.SetListItemData(3, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5216"), null, null, null, true, SpriteText.Font_Effect.NONE);
					string text2 = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text2, new object[]
					{
						NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(kINGSWAR_BUFF_DATA.strInformationKey),
						"count",
						kingsWar_Appoint_Rank_Data.i32BuffSkillValue[num2] / 100
					});
					newListItem.SetListItemData(4, text2, null, null, null, true, SpriteText.Font_Effect.NONE);
					if (kINGSWAR_BUFF_DATA.eBuffType != eKINGSWAR_POSITION_BUFF_TYPE.eKINGSWAR_POSITION_BUFF_TYPE_BUFF)
					{
						newListItem.SetListItemData(12, false);
					}
					else
					{
						// Only buffs of the BUFF type get the info button, which opens the King's
						// War buff information; other types hide it.
						newListItem.SetListItemData(12, true);
						newListItem.SetListItemData(12, string.Empty, null, new EZValueChangedDelegate(this.OnClickKingsWarInformation), null, true, SpriteText.Font_Effect.NONE);
					}
					// Moves on to the rank's next buff position only after one has been listed.
					num2++;
				}
				// Even when the row is now half full, the same iteration does not fill the right
				// half. Because of the else-if, the right half waits for the next qualifying
				// index.
				sKILLEFFECTCOLUMN = AchieveMent_Main_DLG.SKILLEFFECTCOLUMN.TWO;
			}
			else if (sKILLEFFECTCOLUMN == AchieveMent_Main_DLG.SKILLEFFECTCOLUMN.TWO)
			{
				// Right half: reveals the cells that were hidden when the row was created, then
				// fills them the same way as the left half.
				newListItem.SetListItemData(6, true);
				newListItem.SetListItemData(7, true);
				newListItem.SetListItemData(8, true);
				newListItem.SetListItemData(9, true);
				newListItem.SetListItemData(10, true);
				newListItem.SetListItemData(11, true);
				if (flag)
				{
					text = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
					{
						NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1469"),
						"count",
						NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillLevel(playerSkillGroupDataByIconIndex.mPlayerSkillUnique)
					});
					newListItem.SetListItemData(11, text, null, null, null, true, SpriteText.Font_Effect.NONE);
					int playerSkillIcon2 = NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillIcon(playerSkillGroupDataByIconIndex.mPlayerSkillUnique);
					UIBaseInfoLoader battleSkillBuffIconTexture3 = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBuffIconTexture(playerSkillIcon2);
					if (battleSkillBuffIconTexture3 != null)
					{
						newListItem.SetListItemData(8, battleSkillBuffIconTexture3, null, null, null);
					}
					text = string.Empty;
					text = NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillName(playerSkillGroupDataByIconIndex.mPlayerSkillUnique);
					newListItem.SetListItemData(9, text, null, null, null, true, SpriteText.Font_Effect.NONE);
					text = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplacePlayerSkillParam(ref text, NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillTooltip(playerSkillGroupDataByIconIndex.mPlayerSkillUnique, NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillLevel(playerSkillGroupDataByIconIndex.mPlayerSkillUnique)), NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillDetailData(playerSkillGroupDataByIconIndex.mPlayerSkillUnique, NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillLevel(playerSkillGroupDataByIconIndex.mPlayerSkillUnique)));
					newListItem.SetListItemData(10, text, null, null, null, true, SpriteText.Font_Effect.NONE);
					newListItem.SetListItemData(13, false);
				}
				else
				{
					UIBaseInfoLoader battleSkillBuffIconTexture4 = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBuffIconTexture(kINGSWAR_BUFF_DATA.i32IconKey);
					if (battleSkillBuffIconTexture4 != null)
					{
						newListItem.SetListItemData(8, battleSkillBuffIconTexture4, null, null, null);
					}
					newListItem.SetListItemData(11, false);
					newListItem.SetListItemData(9, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5216"), null, null, null, true, SpriteText.Font_Effect.NONE);
					string text3 = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text3, new object[]
					{
						NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(kINGSWAR_BUFF_DATA.strInformationKey),
						"count",
						kingsWar_Appoint_Rank_Data.i32BuffSkillValue[num2] / 100
					});
					newListItem.SetListItemData(10, text3, null, null, null, true, SpriteText.Font_Effect.NONE);
					if (kINGSWAR_BUFF_DATA.eBuffType != eKINGSWAR_POSITION_BUFF_TYPE.eKINGSWAR_POSITION_BUFF_TYPE_BUFF)
					{
						newListItem.SetListItemData(13, false);
					}
					else
					{
						newListItem.SetListItemData(13, true);
						newListItem.SetListItemData(13, string.Empty, null, new EZValueChangedDelegate(this.OnClickKingsWarInformation), null, true, SpriteText.Font_Effect.NONE);
					}
					num2++;
				}
				sKILLEFFECTCOLUMN = AchieveMent_Main_DLG.SKILLEFFECTCOLUMN.MAX;
			}
			// A full row is added and the state reset, so the next qualifying index starts a new
			// row. For example, with owned skills only at indices 1, 2 and 3, indices 1 and 2 form
			// the first row, and index 3 starts a second row that is still open when the loop
			// ends.
			if (sKILLEFFECTCOLUMN == AchieveMent_Main_DLG.SKILLEFFECTCOLUMN.MAX)
			{
				sKILLEFFECTCOLUMN = AchieveMent_Main_DLG.SKILLEFFECTCOLUMN.NONE;
				this.m_NLB_PlayerSkill.Add(newListItem);
				newListItem = null;
			}
		}
		// Adds the last row if it holds only a left entry; its right cells stay hidden.
		if (newListItem != null)
		{
			this.m_NLB_PlayerSkill.Add(newListItem);
			newListItem = null;
		}
	}

	/// <summary>
	/// Opens the King's War appointment information dialog from a buff's info button.
	/// </summary>
	private void OnClickKingsWarInformation(IUIObject _Obj)
	{
		NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ACHIEVEMENT_KINGSWAR_DLG);
	}

	/// <summary>
	/// Hides all three group buttons and labels, then shows the enabled ones again, packed into the
	/// leftmost positions. Positions are read in the order Growth, Adventure, Battle but assigned
	/// in the order Growth, Battle, Adventure. With Growth disabled, Battle moves to Growth's spot
	/// and Adventure keeps the second spot. With all three enabled, Battle and Adventure swap
	/// places.
	/// </summary>
	private void SetPlayerSkillTreeButton()
	{
		this.m_BTN_SkillTree_Growth.Visible = false;
		this.m_BTN_SkillTree_Adventure.Visible = false;
		this.m_BTN_SkillTree_Battle.Visible = false;
		this.m_LB_Growth.Visible = false;
		this.m_LB_Battle.Visible = false;
		this.m_LB_Adventure.Visible = false;
		float[] array = new float[3];
		float[] array2 = new float[3];
		int num = 0;
		array[0] = this.m_BTN_SkillTree_Growth.GetLocationX();
		array[1] = this.m_BTN_SkillTree_Adventure.GetLocationX();
		array[2] = this.m_BTN_SkillTree_Battle.GetLocationX();
		array2[0] = this.m_LB_Growth.GetLocationX();
		array2[1] = this.m_LB_Adventure.GetLocationX();
		array2[2] = this.m_LB_Battle.GetLocationX();
		if (NrTSingleton<ContentsLimitManager>.Instance.IsAchievement_PlayerSkill_Growth())
		{
			this.m_BTN_SkillTree_Growth.Visible = true;
			this.m_BTN_SkillTree_Growth.SetLocationX(array[num]);
			this.m_LB_Growth.Visible = true;
			this.m_LB_Growth.SetLocationX(array2[num]);
			num++;
		}
		if (NrTSingleton<ContentsLimitManager>.Instance.IsAchievement_PlayerSkill_Battle())
		{
			this.m_BTN_SkillTree_Battle.Visible = true;
			this.m_BTN_SkillTree_Battle.SetLocationX(array[num]);
			this.m_LB_Battle.Visible = true;
			this.m_LB_Battle.SetLocationX(array2[num]);
			num++;
		}
		if (NrTSingleton<ContentsLimitManager>.Instance.IsAchievement_PlayerSkill_Adventure())
		{
			this.m_BTN_SkillTree_Adventure.Visible = true;
			this.m_BTN_SkillTree_Adventure.SetLocationX(array[num]);
			this.m_LB_Adventure.Visible = true;
			this.m_LB_Adventure.SetLocationX(array2[num]);
			num++;
		}
	}

	/// <summary>
	/// Sets the reset label to the reset item count taken from the common constants.
	/// </summary>
	private void InitPlayerSkillInfo()
	{
		string text = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4044"),
			"count",
			COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.PLAYER_SKILL_RESET_ITEM_COUNT)
		});
		this.m_LB_Reset.SetText(text);
	}

	/// <summary>
	/// Refreshes the reset text, then shows one group layer: 4 for GROWTH, 5 for BATTLE and 6 for
	/// ADVENTURE. Any other type leaves all three hidden.
	/// </summary>
	private void ShowPlayerSkillInfo(ePLAYERSKILL_GROUPTYPE SkillType)
	{
		this.InitPlayerSkillInfo();
		base.SetShowLayer(4, false);
		base.SetShowLayer(5, false);
		base.SetShowLayer(6, false);
		if (SkillType == ePLAYERSKILL_GROUPTYPE.GROWTH)
		{
			base.SetShowLayer(4, true);
		}
		if (SkillType == ePLAYERSKILL_GROUPTYPE.BATTLE)
		{
			base.SetShowLayer(5, true);
		}
		if (SkillType == ePLAYERSKILL_GROUPTYPE.ADVENTURE)
		{
			base.SetShowLayer(6, true);
		}
	}

	/// <summary>
	/// Per-frame highlight: stops any button animation, sets all three buttons to NORMAL and the
	/// selected one to ACTIVE. It does nothing while no group is selected, so the buttons keep the
	/// states they had when the skill tab was left.
	/// </summary>
	private void SetActiveSkillGroup()
	{
		if (this.m_eSkillType == ePLAYERSKILL_GROUPTYPE.NONE)
		{
			return;
		}
		this.m_BTN_SkillTree_Growth.StopAnim();
		this.m_BTN_SkillTree_Battle.StopAnim();
		this.m_BTN_SkillTree_Adventure.StopAnim();
		this.m_BTN_SkillTree_Growth.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		this.m_BTN_SkillTree_Battle.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		this.m_BTN_SkillTree_Adventure.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		if (this.m_eSkillType == ePLAYERSKILL_GROUPTYPE.GROWTH)
		{
			this.m_BTN_SkillTree_Growth.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		}
		if (this.m_eSkillType == ePLAYERSKILL_GROUPTYPE.BATTLE)
		{
			this.m_BTN_SkillTree_Battle.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		}
		if (this.m_eSkillType == ePLAYERSKILL_GROUPTYPE.ADVENTURE)
		{
			this.m_BTN_SkillTree_Adventure.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		}
	}

	/// <summary>
	/// Reads the group from the Data set on the button in SetComponent. A disabled group shows a
	/// notify message and leaves the current selection and slots unchanged. Otherwise the selection
	/// switches and the group layer and slots are refreshed.
	/// </summary>
	private void OnPlayerSkillButton(IUIObject obj)
	{
		ePLAYERSKILL_GROUPTYPE ePLAYERSKILL_GROUPTYPE = (ePLAYERSKILL_GROUPTYPE)((int)((IEZDragDrop)obj).Data);
		if (ePLAYERSKILL_GROUPTYPE == ePLAYERSKILL_GROUPTYPE.GROWTH && !NrTSingleton<ContentsLimitManager>.Instance.IsAchievement_PlayerSkill_Growth())
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("727"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
			return;
		}
		if (ePLAYERSKILL_GROUPTYPE == ePLAYERSKILL_GROUPTYPE.BATTLE && !NrTSingleton<ContentsLimitManager>.Instance.IsAchievement_PlayerSkill_Battle())
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("727"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
			return;
		}
		if (ePLAYERSKILL_GROUPTYPE == ePLAYERSKILL_GROUPTYPE.ADVENTURE && !NrTSingleton<ContentsLimitManager>.Instance.IsAchievement_PlayerSkill_Adventure())
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("727"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
			return;
		}
		this.m_eSkillType = ePLAYERSKILL_GROUPTYPE;
		this.ShowPlayerSkillInfo(this.m_eSkillType);
		this.SetPlayerSkillInfo(this.m_eSkillType);
	}

	/// <summary>
	/// Overload for callers without a group argument; it uses the current selection.
	/// </summary>
	private void SetPlayerSkillInfo()
	{
		this.SetPlayerSkillInfo(this.m_eSkillType);
	}

	/// <summary>
	/// Fills the slots of one group. Each group owns nine consecutive slots: offset 0 for GROWTH, 9
	/// for BATTLE and 18 for ADVENTURE. So BATTLE with i = 0 fills array index 9 and asks for icon
	/// index 10. The loop count and the lookups use m_eSkillType while the offset uses the
	/// argument; every caller here passes the current selection or sets it just before.
	/// </summary>
	private void SetPlayerSkillInfo(ePLAYERSKILL_GROUPTYPE SkillType)
	{
		string text = string.Empty;
		int num = 0;
		if (SkillType == ePLAYERSKILL_GROUPTYPE.BATTLE)
		{
			num = 9;
		}
		if (SkillType == ePLAYERSKILL_GROUPTYPE.ADVENTURE)
		{
			num = 18;
		}
		for (int i = 0; i < NrTSingleton<PlayerAchievement_Manager>.Instance.GetPlayerSkillGroupNum(this.m_eSkillType); i++)
		{
			PlayerAchievement_SkillInfo playerSkillGroupDataByIconIndex = NrTSingleton<PlayerAchievement_Manager>.Instance.GetPlayerSkillGroupDataByIconIndex(this.m_eSkillType, i + num + 1);
			// Slots with no data for their index are left as they were, including their texture
			// and lock state.
			if (playerSkillGroupDataByIconIndex != null)
			{
				int playerSkillIcon = NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillIcon(playerSkillGroupDataByIconIndex.mPlayerSkillUnique);
				UIBaseInfoLoader battleSkillBuffIconTexture = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBuffIconTexture(playerSkillIcon);
				this.m_DT_SkillIcon[i + num].SetTexture(battleSkillBuffIconTexture);
				this.m_LB_SkillName[i + num].SetText(NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillName(playerSkillGroupDataByIconIndex.mPlayerSkillUnique));
				this.m_LB_SkillName[i + num].SetFontSize(18);
				// The skill unique is stored on the slot button so that OnPlayerSkillDetailButton
				// can open the right skill.
				this.m_Btn_Skill[i + num].Data = playerSkillGroupDataByIconIndex.mPlayerSkillUnique;
				// A usable skill hides whichever lock controls the slot has and shows its level
				// out of max level. A locked skill shows the lock and the first required level,
				// and hides the level label.
				if (NrTSingleton<PlayerAchievement_Manager>.Instance.IsCanPlayerSkill(this.m_eSkillType, playerSkillGroupDataByIconIndex.mPlayerSkillUnique))
				{
					if (this.m_DT_SkillLock[i + num] != null)
					{
						this.m_DT_SkillLock[i + num].Visible = false;
					}
					if (this.m_DT_LockBG[i + num] != null)
					{
						this.m_DT_LockBG[i + num].Visible = false;
					}
					if (this.m_DT_Lock[i + num] != null)
					{
						this.m_DT_Lock[i + num].Visible = false;
					}
					if (this.m_LB_Lock[i + num] != null)
					{
						this.m_LB_Lock[i + num].Visible = false;
					}
					text = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
					{
						NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("167"),
						"count1",
						NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillLevel(playerSkillGroupDataByIconIndex.mPlayerSkillUnique),
						"count2",
						NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillMaxLevel(playerSkillGroupDataByIconIndex.mPlayerSkillUnique)
					});
					this.m_LB_SkillLv[i + num].SetText(text);
					this.m_LB_SkillLv[i + num].Visible = true;
				}
				else
				{
					this.m_DT_SkillLock[i + num].Visible = true;
					this.m_DT_LockBG[i + num].Visible = true;
					this.m_DT_Lock[i + num].Visible = true;
					text = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
					{
						NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4046"),
						"count",
						playerSkillGroupDataByIconIndex.mRequiredPlayerSkillLevel[0]
					});
					this.m_LB_Lock[i + num].SetText(text);
					this.m_LB_Lock[i + num].Visible = true;
					this.m_LB_SkillLv[i + num].Visible = false;
				}
			}
		}
	}

	private void OnPlayerSkillDetailButton(IUIObject obj)
	{
		// Data holds the skill unique set by SetPlayerSkillInfo. The update dialog is reused if it
		// is open, and it is given that unique together with the current group.
		int skillUnique = (int)((IEZDragDrop)obj).Data;
		AchieveMent_PlayerSkillUpdate_DLG achieveMent_PlayerSkillUpdate_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ACHIEVEMENT_SKILLUPDATE_DLG) as AchieveMent_PlayerSkillUpdate_DLG;
		if (achieveMent_PlayerSkillUpdate_DLG == null)
		{
			achieveMent_PlayerSkillUpdate_DLG = (NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ACHIEVEMENT_SKILLUPDATE_DLG) as AchieveMent_PlayerSkillUpdate_DLG);
		}
		achieveMent_PlayerSkillUpdate_DLG.SetPlayerSkillUnique(this.m_eSkillType, skillUnique);
	}

	/// <summary>
	/// Asks for confirmation before a skill reset, naming the reset item and its required count
	/// from the common constants. Only the OK path continues, in MsgBoxOKEvent; the dialog is
	/// skipped entirely if it fails to load.
	/// </summary>
	private void OnClickReset(IUIObject obj)
	{
		MsgBoxUI msgBoxUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		if (msgBoxUI == null)
		{
			return;
		}
		int @int = PlayerPrefs.GetInt(NrPrefsKey.KINGSWAR_IMMEDIATLY_ATTACK);
		msgBoxUI.SetCheckBoxState(@int == 1);
		string text = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("396"),
			"targetname",
			NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.PLAYER_SKILL_RESET_ITEM_UNIQUE)),
			"count",
			COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.PLAYER_SKILL_RESET_ITEM_COUNT)
		});
		msgBoxUI.SetMsg(new YesDelegate(this.MsgBoxOKEvent), msgBoxUI, null, null, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4079"), text, eMsgType.MB_OK_CANCEL);
		msgBoxUI.Show();
	}

	/// <summary>
	/// Checks two things before sending the reset. GetUseSkillPoint must report true, otherwise
	/// notify text 1029 is shown. The inventory must hold at least the required count of the reset
	/// item, otherwise notify text 1028 is shown. Only then is the reset request sent with that
	/// item and count; the result is not handled here.
	/// </summary>
	private void MsgBoxOKEvent(object EventObject)
	{
		if (!NrTSingleton<PlayerAchievement_Manager>.Instance.GetUseSkillPoint())
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1029"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
			return;
		}
		int itemCnt = NkUserInventory.GetInstance().GetItemCnt(COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.PLAYER_SKILL_RESET_ITEM_UNIQUE));
		if (COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.PLAYER_SKILL_RESET_ITEM_COUNT) > itemCnt)
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1028"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
			return;
		}
		GS_SET_CHAR_PLAYERSKILL_RESET_REQ gS_SET_CHAR_PLAYERSKILL_RESET_REQ = new GS_SET_CHAR_PLAYERSKILL_RESET_REQ();
		gS_SET_CHAR_PLAYERSKILL_RESET_REQ.i32ItemUnique = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.PLAYER_SKILL_RESET_ITEM_UNIQUE);
		gS_SET_CHAR_PLAYERSKILL_RESET_REQ.i16ItemNum = (short)COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.PLAYER_SKILL_RESET_ITEM_COUNT);
		SendPacket.GetInstance().SendObject(1209, gS_SET_CHAR_PLAYERSKILL_RESET_REQ);
	}
}

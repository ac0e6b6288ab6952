/*
 * Sets up and drives the pre-battle dialog where the player places soldiers on a grid for one of
 * many content modes, including solo modes and party modes whose member list and grid positions
 * come from server acks. InitializeComponent loads the layout, and SetComponent fills the per-mode
 * grid sizes and binds every control to its handler. One of the InitData/SetData entry points then
 * sets the title and m_BatchExData.objKey and calls Initialize with the chosen mode. Each frame,
 * Update resolves drag-and-drop drops and refreshes slots and party loading. The party methods
 * keep m_PartyInfoData in step with joins, leaves, slot changes and ready flags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

public partial class SoldierBatchDlg : Form
{
	private NewListBox m_nlbSoldierList;

	/// <summary>
	/// Ten save-slot buttons; SetComponent binds them all to OnClickSlot and stores each one's
	/// zero-based index in Data.
	/// </summary>
	private Button[] m_arrSlot = new Button[10];

	private DropDownList m_ddlCombination;

	private Label m_lbTitle;

	private Label m_lbUserSoldierNum;

	private Label m_lbFriendSoldierNum;

	private Box m_bxChatNotify;

	private Label m_lbBatchHelp;

	private Label m_lbBatchSolName;

	private Label m_lbBatchSolType;

	private Label m_lbBatchSolSkill;

	private Label m_lbFightPower;

	private Label m_lbChat;

	private Label m_lbInvite;

	private Label m_lbAutoBatch;

	private Label m_lbAutoBattle;

	private Label m_lbInitiative;

	private Label m_lbBatchReset;

	private Button m_btnSave;

	private Button m_btnStart;

	private Button m_btnCombination;

	private Button m_btnChat;

	private Button m_btnInvite;

	private Button m_btnAutoBatch;

	private Button m_btnAutoBattle;

	private Button m_btnInitiative;

	private Button m_btnBatchReset;

	private DrawTexture m_dtClickSoldier;

	private GameObject m_objGridRoot;

	private GridControl m_OriginGridControl;

	private List<Conditaion> m_lstBatchCondition = new List<Conditaion>();

	private List<Conditaion> m_lstUserListCondition = new List<Conditaion>();

	private List<BatchSolData> m_lstBatchSolData = new List<BatchSolData>();

	/// <summary>
	/// Holding list used by DeletePartyUser to keep the placement while ClearBatchData resets the
	/// live list, after which it is copied back.
	/// </summary>
	private List<BatchSolData> m_lstCopyBatchSolData = new List<BatchSolData>();

	private List<KeyValuePair<int, NkSoldierInfo>> m_lstDiffernetBatchSoldier = new List<KeyValuePair<int, NkSoldierInfo>>();

	private Dictionary<int, GridControl> m_dicGridControl = new Dictionary<int, GridControl>();

	/// <summary>
	/// Grid columns and rows per mode, filled once in SetComponent; a mode with no entry (such as
	/// MODE_NONE) has no size here.
	/// </summary>
	private Dictionary<eSOLDIER_BATCH_MODE, KeyValuePair<int, int>> m_dicGridSize = new Dictionary<eSOLDIER_BATCH_MODE, KeyValuePair<int, int>>();

	private PartyInfoData m_PartyInfoData = new PartyInfoData();

	private MonsterInfoData m_MonsterInfoData = new MonsterInfoData();

	private BatchExtentionData m_BatchExData = new BatchExtentionData();

	private SoldierBatch_SmartMilitary m_SoldierBatchSmart = new SoldierBatch_SmartMilitary();

	private eBATCH_SOL_TYPE m_eCurSolType = eBATCH_SOL_TYPE.eBATCH_SOL_TYPE_USER;

	private eSOLDIER_BATCH_MODE m_eCurBatchMode = eSOLDIER_BATCH_MODE.MODE_NONE;

	/// <summary>
	/// Starts at -1; ReflashPartyInfo passes the same -1 to SetReflashState after a full position
	/// refresh.
	/// </summary>
	private int m_i32ReflashIDX = -1;

	private int m_i32CurSlotIDX;

	private int m_i32CurSlot_CombinationUnqiue;

	private int m_i32UserFriendSolCount;

	/// <summary>
	/// Mirrors the local player's own ready flag when ReceivePartyUserReady reports it, and can
	/// also be set from outside through IsInBattle.
	/// </summary>
	private bool m_bIsInBattle;

	private UIButton _Touch;

	private float _ButtonZ;

	private int m_nWinID;

	private List<int> guideWinIDList = new List<int>();

	public bool IsInBattle
	{
		get
		{
			return m_bIsInBattle;
		}
		set
		{
			m_bIsInBattle = value;
		}
	}

	/// <summary>
	/// Scale is switched on before the layout file is loaded under SOLDIER_BATCH_DLG; the dialog
	/// then gets a 50% dark backdrop and is centred on screen.
	/// </summary>
	public override void InitializeComponent()
	{
		UIBaseFileManager instance = NrTSingleton<UIBaseFileManager>.Instance;
		Form form = this;
		base.Scale = true;
		instance.LoadFileAll(ref form, "Soldier/DLG_SolGridSave", G_ID.SOLDIER_BATCH_DLG, false, true);
		ShowBlackBG(0.5f);
		SetScreenCenter();
	}

	public override void SetComponent()
	{
		// Three shared size pairs: 3x3 for eight modes, 4x4 for babel tower, bounty hunting and
		// guild boss, and 4x5 for both myth raid modes. Dictionary.Add throws on a repeated key,
		// so this method must run only once per dialog instance.
		KeyValuePair<int, int> value = new KeyValuePair<int, int>(3, 3);
		m_dicGridSize.Add(eSOLDIER_BATCH_MODE.MODE_PLUNDER, value);
		m_dicGridSize.Add(eSOLDIER_BATCH_MODE.MODE_BABELABYSS, value);
		m_dicGridSize.Add(eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP, value);
		m_dicGridSize.Add(eSOLDIER_BATCH_MODE.MODE_MONSTERWAR, value);
		m_dicGridSize.Add(eSOLDIER_BATCH_MODE.MODE_DAILYDUNGEON, value);
		m_dicGridSize.Add(eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION, value);
		m_dicGridSize.Add(eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP, value);
		m_dicGridSize.Add(eSOLDIER_BATCH_MODE.MODE_TIMEDUNGEON, value);
		KeyValuePair<int, int> value2 = new KeyValuePair<int, int>(4, 4);
		m_dicGridSize.Add(eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER, value2);
		m_dicGridSize.Add(eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING, value2);
		m_dicGridSize.Add(eSOLDIER_BATCH_MODE.MODE_GUILDBOSS_MAKEUP, value2);
		KeyValuePair<int, int> value3 = new KeyValuePair<int, int>(4, 5);
		m_dicGridSize.Add(eSOLDIER_BATCH_MODE.MODE_MYTHRAID, value3);
		m_dicGridSize.Add(eSOLDIER_BATCH_MODE.MODE_MYTHRAID_DEMIGOD, value3);
		// A GridControl built from the label and textures of one cell of the 5x4 layout and hidden
		// at once.
		m_OriginGridControl = new GridControl();
		m_OriginGridControl.lbFightPower = GetControl("LB_5x4SolPower17") as Label;
		m_OriginGridControl.dtBackground = GetControl("DT_5x4GridBG_17") as DrawTexture;
		m_OriginGridControl.dtFightPower = GetControl("DT_5x4PowerBG17") as DrawTexture;
		m_OriginGridControl.dtFrame = GetControl("DT_5x4BoxFrame_17") as DrawTexture;
		m_OriginGridControl.dtFace = GetControl("DT_5x4SolFace_17") as DrawTexture;
		m_OriginGridControl.SetVisible(false);
		m_nlbSoldierList = (GetControl("listbox_pvp_sollist") as NewListBox);
		m_lbTitle = (GetControl("Label_title1") as Label);
		m_lbUserSoldierNum = (GetControl("Label_solnum") as Label);
		m_lbFriendSoldierNum = (GetControl("Label_solnum01") as Label);
		m_lbBatchHelp = (GetControl("Label_Help") as Label);
		m_lbBatchSolName = (GetControl("Label_Charname") as Label);
		m_lbBatchSolType = (GetControl("Label_Chartype") as Label);
		m_lbBatchSolSkill = (GetControl("Label_Skill") as Label);
		m_lbFightPower = (GetControl("LB_FightPower") as Label);
		// The dialog opens with the help text shown and the soldier name, type and skill labels
		// hidden.
		m_lbBatchHelp.Visible = true;
		m_lbBatchSolName.Visible = false;
		m_lbBatchSolType.Visible = false;
		m_lbBatchSolSkill.Visible = false;
		m_nlbSoldierList.SetMakeCompleteDelegate(MakeCompleteUserSolList);
		// Control names are one-based while Data is zero-based: when i is 0, "Btn_SolSave1" gets
		// Data 0.
		for (int i = 0; i < m_arrSlot.Length; i++)
		{
			m_arrSlot[i] = (GetControl($"Btn_SolSave{i + 1}") as Button);
			m_arrSlot[i].AddValueChangedDelegate(OnClickSlot);
			m_arrSlot[i].Data = i;
		}
		m_btnSave = (GetControl("Btn_Save") as Button);
		m_btnSave.AddValueChangedDelegate(OnClickSave);
		// Saving starts disabled.
		m_btnSave.controlIsEnabled = false;
		m_btnStart = (GetControl("Button_Base_Start") as Button);
		m_btnStart.AddValueChangedDelegate(OnClickBattleStart);
		m_btnCombination = (GetControl("BT_combination") as Button);
		m_btnCombination.AddValueChangedDelegate(OnClickCombination);
		m_ddlCombination = (GetControl("DropDownList_1") as DropDownList);
		m_ddlCombination.AddValueChangedDelegate(OnClickChangeCombination);
		m_lbChat = (GetControl("Label_Chat") as Label);
		m_lbInvite = (GetControl("Label_InviteAlly") as Label);
		m_lbAutoBatch = (GetControl("Label_AutoBatch") as Label);
		m_lbAutoBattle = (GetControl("Label_AutoBattle") as Label);
		m_lbInitiative = (GetControl("Label_Initiative") as Label);
		m_lbBatchReset = (GetControl("Label_RESET") as Label);
		m_btnChat = (GetControl("BT_Chat") as Button);
		m_btnInvite = (GetControl("BT_InviteAlly") as Button);
		m_btnAutoBatch = (GetControl("BT_AUTO_BATCH") as Button);
		m_btnAutoBattle = (GetControl("BT_AUTO") as Button);
		m_btnInitiative = (GetControl("BT_Initiative") as Button);
		m_btnBatchReset = (GetControl("BT_RESET") as Button);
		m_btnChat.AddValueChangedDelegate(OnClickChat);
		m_btnInvite.AddValueChangedDelegate(OnClickInvite);
		m_btnAutoBatch.AddValueChangedDelegate(OnClickAutoBatch);
		m_btnAutoBattle.AddValueChangedDelegate(OnClickAutoBattle);
		m_btnInitiative.AddValueChangedDelegate(OnClickInitiative);
		m_btnBatchReset.AddValueChangedDelegate(OnClickBatchReset);
		// The auto-battle button opens in the state stored on the local character, on only when it
		// equals E_BF_AUTO_TYPE.AUTO.
		bool isAutoBattle = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().GetAutoBattle() == E_BF_AUTO_TYPE.AUTO;
		SetAutoBattle(isAutoBattle);
		m_bxChatNotify = (GetControl("Box_New") as Box);
		((AutoSpriteControlBase)m_bxChatNotify).Visible = false;
		Button button = GetControl("Button_FriendSol") as Button;
		button.AddValueChangedDelegate(OnClickChangeSolList);
		DrawTexture drawTexture = GetControl("DrawTexture_BG") as DrawTexture;
		drawTexture.SetTextureFromBundle("UI/Etc/SolGridSaveBG");
		Label label = GetControl("Label_VS") as Label;
		Label label2 = GetControl("LB_FightPower_user") as Label;
		Label label3 = GetControl("LB_FightPower_enemy") as Label;
		// The versus label and both side fight-power labels start hidden, as do layers 4, 5 and 6
		// below.
		label.Visible = false;
		label2.Visible = false;
		label3.Visible = false;
		SetShowLayer(5, bVisible: false);
		SetShowLayer(4, bVisible: false);
		SetShowLayer(6, bVisible: false);
	}

	/// <summary>
	/// When a guardian-select dialog is already open, it is shown again together with this one.
	/// </summary>
	public override void Show()
	{
		base.Show();
		m_nlbSoldierList.Visible = true;
		MythRaid_GuardianSelect_DLG mythRaid_GuardianSelect_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MYTHRAID_GUARDIANSELECT_DLG) as MythRaid_GuardianSelect_DLG;
		if (mythRaid_GuardianSelect_DLG != null)
		{
			mythRaid_GuardianSelect_DLG.Show();
		}
	}

	/// <summary>
	/// The drop is only handled on the frame when UpdateClickTexturePos returns true and mouse
	/// button 0 is released. Modes without party info place the soldier locally and refresh the
	/// extra displays only when the placement changed. Party modes hand the drop to the server path
	/// instead.
	/// </summary>
	public override void Update()
	{
		base.Update();
		if (UpdateClickTexturePos())
		{
			bool mouseButtonUp = NkInputManager.GetMouseButtonUp(0);
			if (mouseButtonUp)
			{
				NkSoldierInfo nkSoldierInfo = GetClickSolInfo();
				if (nkSoldierInfo != null)
				{
					if (!IsUsePartyInfo(m_eCurBatchMode))
					{
						if (UpdateClickTextureFromClient(nkSoldierInfo))
						{
							UpdateBatchSolderETC();
						}
					}
					else
					{
						UpdateClickTextureFromServer(nkSoldierInfo);
					}
				}
				// The dragged texture is destroyed on every release, even when no soldier was
				// under the pointer.
				DestroyClickTexture();
			}
		}
		// Slot controls and party loading are refreshed every frame, whether or not a drag is
		// active.
		UpdateSlotControl();
		UpdatePartyLoading();
	}

	/// <summary>
	/// Hides the touch hint, fires the close-UI event, then tears down the batch and any dragged
	/// texture. If the adventure dialog exists, its title is made visible again.
	/// </summary>
	public override void OnClose()
	{
		base.OnClose();
		HideTouch(true);
		NrTSingleton<EventConditionHandler>.Instance.CloseUI.OnTrigger();
		CloseBatch();
		DestroyClickTexture();
		AdventureDlg adventureDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ADVENTURE_DLG) as AdventureDlg;
		if (adventureDlg != null)
		{
			adventureDlg.SetVisibleTitle(visible: true);
		}
	}

	/// <summary>
	/// The lowest soldier level allowed comes from the mine grade and is narrowed to short before
	/// Initialize reads the extension data.
	/// </summary>
	public void InitDataFromMine(PROTOCOL.GAME.GS_MINE_MILITARY_GET_ACK _Ack)
	{
		m_lbTitle.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1307");
		m_btnStart.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3958");
		m_BatchExData.objKey = _Ack;
		m_BatchExData.i16LimitSolLevel = (short)BASE_MINE_DATA.GetMineMoneyFromSolPossibleLevel(_Ack.m_nMineGrade);
		Initialize(eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP);
	}

	public void InitDataFromKingsWar(PROTOCOL.GAME.GS_KINGSWAR_CHALLENGE_ACK _Ack)
	{
		m_lbTitle.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3768");
		m_btnStart.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3958");
		m_BatchExData.objKey = _Ack;
		Initialize(eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP);
	}

	/// <summary>
	/// Returns before setting anything when the floor has no abyss info. If the boss code resolves
	/// to no character kind, the title and objKey are already set, but Initialize is not called.
	/// The boss starts at full HP, so current HP equals max HP.
	/// </summary>
	public void InitDataFromBabelAbyss(PROTOCOL.GAME.GS_BABELABYSS_GOLOBBY_ACK _Ack)
	{
		BabelAbyss_Info babelAbyssInfo = NrTSingleton<BabelAbyssManager>.Instance.GetBabelAbyssInfo(_Ack.i16Floor);
		if (babelAbyssInfo == null)
		{
			return;
		}
		string empty = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4694"), "floor", _Ack.i16Floor);
		m_lbTitle.Text = empty;
		m_BatchExData.objKey = _Ack;
		m_BatchExData.i32LimitSolWeaponType = (int)babelAbyssInfo.m_eWeaponType;
		NrCharKindInfo charKindInfoFromCode = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfoFromCode(babelAbyssInfo.m_strBossCharCode);
		if (charKindInfoFromCode == null)
		{
			return;
		}
		m_MonsterInfoData.i32CharKind = charKindInfoFromCode.GetCharKind();
		m_MonsterInfoData.i64MaxHP = babelAbyssInfo.m_nBossMaxHp;
		m_MonsterInfoData.i64CurHP = babelAbyssInfo.m_nBossMaxHp;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref m_MonsterInfoData.strTip, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(babelAbyssInfo.m_nExplain.ToString()), "targetname", charKindInfoFromCode.GetName());
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref m_MonsterInfoData.strPostScript, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4498"), "item", NrTSingleton<ItemManager>.Instance.GetWeaponTypeName(babelAbyssInfo.m_eWeaponType));
		Initialize(eSOLDIER_BATCH_MODE.MODE_BABELABYSS);
	}

	/// <summary>
	/// Unlike most modes, objKey here is the floor number rather than the ack. Current HP comes
	/// from the ack, so a boss already damaged by others shows its remaining HP. Initialize runs
	/// only when the boss kind resolves to a character.
	/// </summary>
	public void InitDataFromGuildBoss(PROTOCOL.GAME.GS_NEWGUILD_BOSS_ROOMCHECK_ACK _Ack)
	{
		BABEL_GUILDBOSS babelGuildBossinfo = NrTSingleton<BabelTowerManager>.Instance.GetBabelGuildBossinfo(_Ack.i16Floor);
		if (babelGuildBossinfo == null)
		{
			return;
		}
		m_lbTitle.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1965");
		m_BatchExData.objKey = _Ack.i16Floor;
		NrCharKindInfo charKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(babelGuildBossinfo.m_nBossKind);
		if (charKindInfo != null)
		{
			m_MonsterInfoData.i32CharKind = babelGuildBossinfo.m_nBossKind;
			m_MonsterInfoData.i64MaxHP = babelGuildBossinfo.m_nBossMaxHP;
			m_MonsterInfoData.i64CurHP = _Ack.i64BossHP;
			m_MonsterInfoData.strPostScript = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref m_MonsterInfoData.strTip, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(babelGuildBossinfo.m_strTextExplain), "targetname", charKindInfo.GetName());
			Initialize(eSOLDIER_BATCH_MODE.MODE_GUILDBOSS_MAKEUP);
		}
	}

	/// <summary>
	/// objKey holds the difficulty as a boxed int.
	/// </summary>
	public void InitDataFromDailyDungeon(int _i32Difficult)
	{
		m_lbTitle.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1966");
		m_BatchExData.objKey = _i32Difficult;
		Initialize(eSOLDIER_BATCH_MODE.MODE_DAILYDUNGEON);
	}

	public void InitDataFromNewExlploration(PROTOCOL.GAME.GS_NEWEXPLORATION_STAGE_CHALLENGE_ACK _Ack)
	{
		m_lbTitle.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("768");
		Initialize(eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION);
	}

	/// <summary>
	/// Normal, hero and nightmare all use MODE_MYTHRAID and differ only in title, while demigod
	/// uses its own mode. Any other difficulty leaves MODE_NONE, which has no grid size entry.
	/// Party members are inserted before Initialize, and the guardian angel request is sent after
	/// it.
	/// </summary>
	public void InitDataFromRaid(PROTOCOL.GAME.GS_MYTHRAID_GOLOBBY_ACK _Ack)
	{
		m_BatchExData.objKey = _Ack;
		eSOLDIER_BATCH_MODE batchMode = eSOLDIER_BATCH_MODE.MODE_NONE;
		switch ((GAME.eMYTHRAID_DIFFICULTY)_Ack.enumDifficulty)
		{
		case GAME.eMYTHRAID_DIFFICULTY.eMYTHRAID_DIFFICULTY_NORMAL:
			m_lbTitle.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3243");
			batchMode = eSOLDIER_BATCH_MODE.MODE_MYTHRAID;
			break;
		case GAME.eMYTHRAID_DIFFICULTY.eMYTHRAID_DIFFICULTY_HERO:
			m_lbTitle.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5235");
			batchMode = eSOLDIER_BATCH_MODE.MODE_MYTHRAID;
			break;
		case GAME.eMYTHRAID_DIFFICULTY.eMYTHRAID_DIFFICULTY_NIGHTMARE:
			m_lbTitle.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3245");
			batchMode = eSOLDIER_BATCH_MODE.MODE_MYTHRAID;
			break;
		case GAME.eMYTHRAID_DIFFICULTY.eMYTHRAID_DIFFICULTY_DEMIGOD:
			m_lbTitle.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5236");
			batchMode = eSOLDIER_BATCH_MODE.MODE_MYTHRAID_DEMIGOD;
			break;
		}
		InsertPartyUser(_Ack);
		Initialize(batchMode);
		RequestGuardianAngel(-1);
	}

	/// <summary>
	/// A positive bounty unique picks the weekly title table. Zero or below falls back to the newer
	/// table keyed by hunt kind and page. If either lookup finds nothing, the title is left as it
	/// was.
	/// </summary>
	public void InitDataFromBountyHunt(PROTOCOL.GAME.GS_BABELTOWER_GOLOBBY_ACK _Ack)
	{
		if (0 < _Ack.i16BountyHuntUnique)
		{
			BountyInfoData bountyInfoDataFromUnique = NrTSingleton<BountyHuntManager>.Instance.GetBountyInfoDataFromUnique(_Ack.i16BountyHuntUnique);
			if (bountyInfoDataFromUnique != null)
			{
				m_lbTitle.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(bountyInfoDataFromUnique.i32WeekTitleKey.ToString());
			}
		}
		else
		{
			TABLE_NEWBOUNTY_INFO_DATA newBountyInfoData = NrTSingleton<NewBountyManager>.Instance.GetNewBountyInfoData(_Ack.i32BountyHuntKind, _Ack.i16BountyHuntPage);
			if (newBountyInfoData != null)
			{
				m_lbTitle.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(newBountyInfoData.i32Title.ToString());
			}
		}
		InsertPartyUser(_Ack);
		Initialize(eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING);
	}

	/// <summary>
	/// Only floor type 3 gets a prefix, followed by a trailing space. Text is therefore non-empty
	/// only for type 3, which then uses message-box template 381 with both "type" and "floor".
	/// Every other floor type uses interface template 833 with "floor" alone.
	/// </summary>
	public void InitDataFromBabelTower(PROTOCOL.GAME.GS_BABELTOWER_GOLOBBY_ACK _Ack)
	{
		string text = string.Empty;
		if (_Ack.i16babel_floortype == 3)
		{
			text = $"{NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4495")} ";
		}
		string empty = string.Empty;
		if (string.Empty == text)
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("833"), "floor", _Ack.babel_floor);
		}
		else
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("381"), "type", text, "floor", _Ack.babel_floor);
		}
		m_lbTitle.Text = empty;
		m_BatchExData.objKey = _Ack;
		InsertPartyUser(_Ack);
		Initialize(eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER);
	}

	public void SetDataFromTimeDungeon(TIMEDUNGEON_ENTERINFO f_cTimeDungeonEnterInfo)
	{
		m_lbTitle.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5759");
		m_BatchExData.objKey = f_cTimeDungeonEnterInfo;
		Initialize(eSOLDIER_BATCH_MODE.MODE_TIMEDUNGEON);
	}

	/// <summary>
	/// Refreshes the party controls first, then the soldier list items, then the other batch
	/// displays.
	/// </summary>
	public void UpdatePartyInfo()
	{
		UpdatePartyUserControl();
		UpdatetUserSoldierListItem();
		UpdateBatchSolderETC();
	}

	/// <summary>
	/// Replaces the whole raid placement: every cell from 0 to the mode's maximum is emptied first,
	/// then each server position is applied, so an empty array leaves the grid empty. The soldier
	/// list is rebuilt afterwards so it matches the new placement.
	/// </summary>
	public void ReflashPartyInfo(PROTOCOL.GAME.GS_MYTHRAID_BATTLEPOS_SET_ACK[] _arrData)
	{
		int maxGridCount = GetMaxGridCount(m_eCurBatchMode);
		for (int i = 0; i < maxGridCount; i++)
		{
			SetBatchByEmpty(i);
		}
		for (int j = 0; j < _arrData.Length; j++)
		{
			ReceiveBatchSolInfoFromRaid(_arrData[j]);
		}
		SetUserSoldierList(m_eCurBatchMode, m_eCurSolType);
		SetReflashState(-1);
		UpdatePartyUserControl();
		UpdateBatchSolderETC();
	}

	/// <summary>
	/// Same full replacement as the raid overload, using babel tower position records.
	/// </summary>
	public void ReflashPartyInfo(PROTOCOL.GAME.GS_BABELTOWER_BATTLEPOS_SET_ACK[] _arrData)
	{
		int maxGridCount = GetMaxGridCount(m_eCurBatchMode);
		for (int i = 0; i < maxGridCount; i++)
		{
			SetBatchByEmpty(i);
		}
		for (int j = 0; j < _arrData.Length; j++)
		{
			ReceiveBatchSolInfoFromBabelTower(_arrData[j]);
		}
		SetUserSoldierList(m_eCurBatchMode, m_eCurSolType);
		SetReflashState(-1);
		UpdatePartyUserControl();
		UpdateBatchSolderETC();
	}

	/// <summary>
	/// If the leaving member is the leader, the whole dialog closes. Otherwise the member's entry
	/// is reset and their placed soldiers are removed.
	/// </summary>
	public void DeletePartyUser(long _i64PersonID)
	{
		if (m_PartyInfoData.i64LeaderPersonID == _i64PersonID)
		{
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.SOLDIER_BATCH_DLG);
			return;
		}
		PartyUserData dataByPersonID = m_PartyInfoData.GetDataByPersonID(_i64PersonID);
		if (dataByPersonID != null)
		{
			dataByPersonID.Init();
		}
		// For example, with two members and one leaving, the count drops to 1 and bIsOnlyLeader
		// becomes true.
		m_PartyInfoData.bIsOnlyLeader = 2 > GetPartyCount(m_eCurBatchMode);
		for (int i = 0; i < m_lstBatchSolData.Count; i++)
		{
			// Soldiers are matched to the leaving member through the party person ID on their
			// batch dummy, and each matching grid cell is emptied.
			if (_i64PersonID == m_lstBatchSolData[i].SolInfo.BatchDummy.i64PartyPID)
			{
				SetBatchByEmpty(m_lstBatchSolData[i].i32GridIDX);
			}
		}
		if (m_PartyInfoData.bIsOnlyLeader)
		{
			// The surviving placement is copied aside, the batch data for the mode is cleared, and
			// the placement is copied back. The grid is then reset only when ChangeGridSize
			// reports a size change.
			CopyBatchData(m_lstCopyBatchSolData, m_lstBatchSolData);
			ClearBatchData(m_eCurBatchMode);
			CopyBatchData(m_lstBatchSolData, m_lstCopyBatchSolData);
			if (ChangeGridSize(m_eCurBatchMode))
			{
				ResetGrid(m_eCurBatchMode);
			}
		}
	}

	/// <summary>
	/// Records the room and leader, then fills member slots in ack order. Entries beyond
	/// GetMaxCount are ignored, and slots past the ack's length keep their old data. Each filled
	/// slot is reset with Init first, so fields the ack does not carry are cleared. The entering
	/// person is then passed to CheckPartyReflashState.
	/// </summary>
	public void InsertPartyUser(PROTOCOL.GAME.GS_BABELTOWER_GOLOBBY_ACK _Ack)
	{
		m_PartyInfoData.i32RoomIndex = _Ack.nBabelRoomIndex;
		m_PartyInfoData.i64LeaderPersonID = _Ack.nLeaderPersonID;
		for (int i = 0; i < _Ack.stBabelPersonInfo.Length; i++)
		{
			if (i < m_PartyInfoData.GetMaxCount())
			{
				m_PartyInfoData.arrUserData[i].Init();
				m_PartyInfoData.arrUserData[i].i64PersonID = _Ack.stBabelPersonInfo[i].nPartyPersonID;
				m_PartyInfoData.arrUserData[i].i32CharKind = _Ack.stBabelPersonInfo[i].nCharKind;
				m_PartyInfoData.arrUserData[i].arrCharName = _Ack.stBabelPersonInfo[i].szCharName;
				m_PartyInfoData.arrUserData[i].i32Level = _Ack.stBabelPersonInfo[i].nLevel;
				m_PartyInfoData.arrUserData[i].bIsReady = _Ack.stBabelPersonInfo[i].bReady;
				m_PartyInfoData.arrUserData[i].i8SlotType = (sbyte)_Ack.stBabelPersonInfo[i].nSlotType;
			}
		}
		CheckPartyReflashState(_Ack.nEnterPersonID);
	}

	public void InsertPartyUser(PROTOCOL.GAME.GS_MYTHRAID_GOLOBBY_ACK _Ack)
	{
		m_PartyInfoData.i32RoomIndex = _Ack.nBabelRoomIndex;
		m_PartyInfoData.i64LeaderPersonID = _Ack.nLeaderPersonID;
		for (int i = 0; i < _Ack.stMythRaidPersonInfo.Length; i++)
		{
			if (i < m_PartyInfoData.GetMaxCount())
			{
				m_PartyInfoData.arrUserData[i].Init();
				m_PartyInfoData.arrUserData[i].i64PersonID = _Ack.stMythRaidPersonInfo[i].nPartyPersonID;
				m_PartyInfoData.arrUserData[i].i32CharKind = _Ack.stMythRaidPersonInfo[i].nCharKind;
				m_PartyInfoData.arrUserData[i].arrCharName = _Ack.stMythRaidPersonInfo[i].szCharName;
				m_PartyInfoData.arrUserData[i].i32Level = _Ack.stMythRaidPersonInfo[i].nLevel;
				m_PartyInfoData.arrUserData[i].bIsReady = _Ack.stMythRaidPersonInfo[i].bReady;
				m_PartyInfoData.arrUserData[i].i8SlotType = (sbyte)_Ack.stMythRaidPersonInfo[i].nSlotType;
				// The raid ack also carries each member's guardian angel, stored in the first
				// extra field.
				m_PartyInfoData.arrUserData[i].arrETC[0] = _Ack.stMythRaidPersonInfo[i].i16GuardianAngel;
			}
		}
		CheckPartyReflashState(_Ack.nEnterPersonID);
	}

	/// <summary>
	/// An index that resolves to no member is ignored. Otherwise the byte slot type is cast to
	/// sbyte and the party controls are redrawn.
	/// </summary>
	public void ChangePartyUserSlot(int _i32Index, byte ui8Type)
	{
		PartyUserData data = m_PartyInfoData.GetData(_i32Index);
		if (data != null)
		{
			data.i8SlotType = (sbyte)ui8Type;
			UpdatePartyUserControl();
		}
	}

	/// <summary>
	/// Ready flags for unknown members are dropped. When the flag belongs to the local character,
	/// it is also copied into m_bIsInBattle.
	/// </summary>
	public void ReceivePartyUserReady(long _i64PersonID, bool _bIsReady)
	{
		PartyUserData dataByPersonID = m_PartyInfoData.GetDataByPersonID(_i64PersonID);
		if (dataByPersonID == null)
		{
			return;
		}
		if (_i64PersonID == NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_PersonID)
		{
			m_bIsInBattle = _bIsReady;
		}
		dataByPersonID.bIsReady = _bIsReady;
		UpdatePartyUserControl();
	}
}

/*
 * Lets the player raise the skill level stored on an equipment item by paying materials and gold.
 * SetComponent binds controls and fills either an inventory list of raisable items or a soldier
 * list whose six equipped slots appear as image views. Picking an item runs SendReinforceSet,
 * which reads the reinforce table row for the item's quality group and level to show costs,
 * success rate, a next-level preview and the auto range. Confirming rechecks costs and may ask
 * first; then ReinforceEffect, SetActionItemSkill and Update play an effect and send
 * GS_ITEMSKILL_REINFORCE_REQ a second later. m_SelectItem and m_SelectItemSol carry the choice
 * through these steps.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using UnityForms;
using GAME;
using Protocol = PROTOCOL;
using PROTOCOL;
using PROTOCOL.GAME;

/// <summary>
/// Derives from UnityForms.Form and overrides its InitializeComponent, SetComponent, Update and
/// OnClose hooks; the per-slot arrays below are sized by SLOTNUM or NEEDSLOTNUM.
/// </summary>
public class RuneEvolution_Dlg : UnityForms.Form
{
	/// <summary>
	/// Number of soldier equipment slots; sizes every per-slot control array and bounds the slot
	/// loops.
	/// </summary>
	readonly int SLOTNUM = 6;
	/// <summary>
	/// Number of shortage markers, indexed as CheckReinforceNeedItem uses them: 0 for the first
	/// table material, 1 for gold, 2 for the second table material.
	/// </summary>
	readonly int NEEDSLOTNUM = 3;
	/// <summary>
	/// Level boundary for the auto-range walks: below it the walk runs up to DOWN_SKILLLEVEL
	/// inclusive, from it upward the walk runs up to a limit that is exclusive.
	/// </summary>
	readonly int NO_RUN_MAX = 10;
	/// <summary>
	/// Shown by m_IT_RuneStone and used to name the item in OnReinforceConfirm's first shortage
	/// message; the actual check uses the table's nNeedItem_Unique[0].
	/// </summary>
	readonly int MATERIAL_UNIQUE_1 = 50304; //뽀얀 가루
	/// <summary>
	/// Shown by m_IT_Powder and named in the second shortage message; the check itself uses the
	/// table's nNeedItem_Unique[1].
	/// </summary>
	readonly int MATERIAL_UNIQUE_2 = 50314; //검은 가루
	/// <summary>
	/// Counted for the bottom counter and named in the protection shortage message; the check uses
	/// the table's nProtectitem_Unique.
	/// </summary>
	readonly int MATERIAL_UNIQUE_3 = 50309; //추출의 구슬
	
	/// <summary>
	/// Values match the tab panel index, which OnClickTab casts straight into this enum; SOLITEM
	/// has no tab and shares the inventory-list path in OnItemClick.
	/// </summary>
	private enum SHOWTYPE
	{
		ITEM = 0,
		SOLDER,
		SOLITEM,
	}

	/// <summary>
	/// Chosen in SendReinforceSet, cast to a byte and sent as i8AgitNpc in the request.
	/// </summary>
	private enum REINFORCETYPE
	{
		NORMAL = 0,
		ACCUMULATE,
	}


	private DrawTexture		m_DT_Back;
	private ItemTexture		m_IT_RewardItemIcon;
	private ItemTexture		m_IT_RuneStone;
	private ItemTexture		m_IT_Powder;

	private DrawTexture		m_DT_GoldIcon;
	private DrawTexture		m_DT_Powder;
	
	private DrawTexture[]	m_DT_CheckBG;
	private DrawTexture[]	m_DT_Check;
	private DrawTexture[]	m_DT_Impossible;

	private DrawTexture[]	m_DT_NopeBG;
	private DrawTexture		m_DrawTexture_subbg3;
	private DrawTexture[]	m_DrawTexture_slot;
	private DrawTexture		m_DrawTexture_ringslotlock;
	private DrawTexture		m_DT_RuneExtract;
	private DrawTexture		m_DT_RuneExtractBox;
	private DrawTexture		m_DT_RuneExtract2;
	private DrawTexture		m_DT_DropDownBox;
	private DrawTexture		m_DT_PlusSymbol;
	
	private Label			m_LB_RuneStoneName;
	private Label			m_LB_Powder;
	private Label			m_LB_PowderNum;
	private Label			m_LB_RuneStone;
	private Label			m_LB_Gold;
	private Label			m_LB_ItemName;
	private Label			m_LB_ItemSkillName;

	private Label			m_LB_RuneExtract;
	
	protected Label			m_LB_Notice;
	private Label			m_LB_GoldNum;
	
	private Label			m_LB_ItemBattlePoint1;
	private Label			m_LB_ItemBattlePoint2;

	private Label			m_LB_CompletePercent;
	private Label			m_LB_Percent;
	private Label			m_LB_CompletePercent_1;
	private Label			m_LB_Percent_1;
	private Label			m_LB_Percent_2;
	private Label			m_LB_AddPercent;
	
	private Label			m_LB_SkillInfo;
	private Label			m_LB_Num1;
	private Label			m_LB_Num2;
	private Label[]			m_LB_Nope;
	private Label			m_LB_RuneExtractNum;
	private Label			m_LB_RuneExtractNumNotice;	

	protected NewListBox	m_NLB_RuneInvenList;
	protected NewListBox	m_NLB_RuneSolList;

	protected Button		m_Button_confirm;
	private Button			m_Btn_Info;
	private Button			m_btnHelp;
	
	private Button			m_ItemOpenValue_Minus;
	private Button			m_ItemOpenValue_Plus;

	private CheckBox        m_CB_01;

	private ImageView[]		m_ImageView_slot;

	protected Toolbar			m_ToolBar_tab;
	protected ListBox			m_ListBox_DropDownList1;
	protected DropDownList		m_DropDownList_DropDownList1;
	public	HorizontalSlider	m_HSliderScroll;

	/// <summary>
	/// Item whose next level is being previewed; SendReinforceSet, the confirm path and the send
	/// all read it, and RefreshData replaces it with the latest inventory copy or null.
	/// </summary>
	private GAME.ITEM 		m_SelectItem = null;
	/// <summary>
	/// Copy of m_SelectItem taken right after each request is sent, readable through SendItem.
	/// </summary>
	private GAME.ITEM 		m_SendItem = null;
	private SHOWTYPE		m_showtype = SHOWTYPE.ITEM;

	/// <summary>
	/// Which soldiers the soldier tab lists; seeded from an int enum value, then overwritten from
	/// PlayerPrefs and from the drop-down choice.
	/// </summary>
	private byte				m_nSearch_SolPosType = (int)GAME.eSOLSORT_TYPE.SOLSORT_TYPE_MYOWNER;
	/// <summary>
	/// Sort order passed to SolListTool.Sort; under the MYOWNER filter the SOLSORT_BATTLE value
	/// also narrows the list to battle positions.
	/// </summary>
	private eSOL_LIST_SORT		m_eSolSortType = eSOL_LIST_SORT.SOLSORT_FIGHTINGPOWER_UP;
	private List<NkSoldierInfo> m_SolSortList = new List<NkSoldierInfo>();
	protected List<GAME.ITEM> m_InvenItemLIst = new List<GAME.ITEM>();
	/// <summary>
	/// Soldier whose equipment is currently on screen; SetInvItemData resets it to 0, so inventory
	/// selections record owner 0.
	/// </summary>
	long	m_SolID = 0;
	/// <summary>
	/// Owner recorded when an item is chosen; sent as SolID and used by RefreshData to find an
	/// equipped item again.
	/// </summary>
	long	m_SelectItemSol = 0;
	/// <summary>
	/// Remembers the protection checkbox between selections; SendReinforceSet restores the toggle
	/// from it each time the option is shown.
	/// </summary>
	private bool			isRuneExtractCheck = true;
	private Label       	m_lbAutoRunEvolution;
	private Label           m_lbAutoRunEvolutionInfo;

	/// <summary>
	/// Last refresh time of the material counters in Update, on the real-time clock so time scale
	/// does not affect the half-second interval.
	/// </summary>
	float	m_TimeCheck = 0f;

	/// <summary>
	/// While true, Update ignores slider movement and SendReinforceSet and On_CheckBox_Change keep
	/// the current auto range.
	/// </summary>
	private bool	m_bAutoMode = false;
	/// <summary>
	/// Number of levels the player wants to raise in one series, from 0 up to m_MaxAutoCount.
	/// </summary>
	private int		m_AutoCount = 0;
	/// <summary>
	/// Slider value already applied; Update recomputes the count only when the slider moves away
	/// from it.
	/// </summary>
	private float	m_OldAutoCount = 0f;
	/// <summary>
	/// Levels that materials and gold cover from the current level, cut to 1 in some protection
	/// cases; 0 or less disables the range.
	/// </summary>
	private int		m_MaxAutoCount = 0;
	private int		m_CurrentSkillLevel = 0;
	/// <summary>
	/// Target level, m_CurrentSkillLevel plus m_AutoCount: level 5 with a count of 2 gives 7.
	/// </summary>
	private int		m_WishMaxSkill = 0;
	private int		m_nGroupUnique = 0;
	private int		m_nSkillLevel = 0;
	/// <summary>
	/// After CheckReinforceNeedItem, the unique of the last shortage it found, or 0 for gold;
	/// SendReinforceSet resets it to -1 first.
	/// </summary>
	private int		m_nNeedItemUnique = 0;
	/// <summary>
	/// Set by SendReinforceSet from a constant: the level from which the protection option appears
	/// and confirm prompts start.
	/// </summary>
	private int		m_DOWN_SKILLLEVEL = 0;
	/// <summary>
	/// Set by SendReinforceSet: 30 for EPIC or HERO items, otherwise the normal level cap constant.
	/// </summary>
	private int		m_MAX_SKILLLEVEL = 0;

	public GAME.ITEM SendItem
	{
		get
		{
			return m_SendItem;
		}
	}

	public bool AutoMode
	{
		get
		{
			return m_bAutoMode;
		}
		set
		{
			m_bAutoMode = value;
		}
	}

	public int NeedItemUnique
	{
		get
		{
			return m_nNeedItemUnique;
		}
		set
		{
			m_nNeedItemUnique = value;
		}
	}

	public int WishMaxSkill
	{
		get
		{
			return m_WishMaxSkill;
		}
		set
		{
			m_WishMaxSkill = value;
		}
	}

	public int DOWN_SKILLLEVEL
	{
		get
		{
			return m_DOWN_SKILLLEVEL;
		}
		set
		{
			m_DOWN_SKILLLEVEL = value;
		}
	}

	public int MAX_SKILLLEVEL
	{
		get
		{
			return m_MAX_SKILLLEVEL;
		}
		set
		{
			m_MAX_SKILLLEVEL = value;
		}
	}

	/// <summary>
	/// Loads the dialog layout under its form ID and marks the form TopMost before SetComponent
	/// binds the controls.
	/// </summary>
	public override void InitializeComponent()
	{
		UIBaseFileManager fileManager = NrTSingleton<UIBaseFileManager>.Instance;
		UnityForms.Form form = this;
		form.TopMost = true;
		fileManager.LoadFileAll(ref form, "Item/itemskill/dlg_RuneEvolution", G_ID.RUNEEVOLUTION_DLG, true);
	}

	/// <summary>
	/// Binds controls and handlers, restores the saved soldier filter and shows the inventory tab.
	/// The closing order matters: ComponentInit hides limited content, DataInit resets the mode to
	/// ITEM and fills the counters, and ShowTypeBG then fills the list.
	/// </summary>
	public override void SetComponent()
	{
		//요원 컨텐츠나 개방되지 않을시 UI를 띄우지 않는다.
		if (!NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents((ePLAYERACHIEVEMENT_CONTENTTYPE.eACHIEVEMENT_CONTENTTYPE_RUNEEVOLUTION)))
		{
			// Builds the notice with the unlock level for this content and closes the form before
			// any control is bound, so nothing below runs.
			string strMsg = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strMsg, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "996" ),
				"level", NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.eACHIEVEMENT_CONTENTTYPE_RUNEEVOLUTION));
			Main_UI_SystemMessage.ADDMessage( strMsg , SYSTEM_MESSAGE_TYPE.NAGATIVE_MESSAGE);
			this.Close();
			return;
		}

		m_DT_Back = GetControl( "DT_Back" ) as DrawTexture;
		m_IT_RewardItemIcon = GetControl( "IT_RewardItemIcon" ) as ItemTexture;

		m_IT_RuneStone		= GetControl( "IT_RuneStone" ) as ItemTexture;
		m_IT_Powder			= GetControl( "IT_Powder" ) as ItemTexture;
		
		m_DT_GoldIcon		= GetControl( "DT_GoldIcon" ) as DrawTexture;
		m_DT_Powder			= GetControl( "DT_Powder" ) as DrawTexture;
		m_DT_CheckBG = new DrawTexture[SLOTNUM];
		m_DT_CheckBG[0] = GetControl("DT_CheckBG1") as DrawTexture;
		m_DT_CheckBG[1] = GetControl("DT_CheckBG2") as DrawTexture;
		m_DT_CheckBG[2] = GetControl("DT_CheckBG3") as DrawTexture;
		m_DT_CheckBG[3] = GetControl("DT_CheckBG4") as DrawTexture;
		m_DT_CheckBG[4] = GetControl("DT_CheckBG5") as DrawTexture;
		m_DT_CheckBG[5] = GetControl("DT_CheckBG6") as DrawTexture;

		m_DT_Check = new DrawTexture[SLOTNUM];
		m_DT_Check[0] = GetControl( "DT_Check1" ) as DrawTexture;
		m_DT_Check[1] = GetControl( "DT_Check2" ) as DrawTexture;
		m_DT_Check[2] = GetControl( "DT_Check3" ) as DrawTexture;
		m_DT_Check[3] = GetControl( "DT_Check4" ) as DrawTexture;
		m_DT_Check[4] = GetControl( "DT_Check5" ) as DrawTexture;
		m_DT_Check[5] = GetControl( "DT_Check6" ) as DrawTexture;

		m_DT_Impossible = new DrawTexture[SLOTNUM];
		m_DT_Impossible[0] = GetControl( "DT_Impossible01" ) as DrawTexture;
		m_DT_Impossible[1] = GetControl( "DT_Impossible02" ) as DrawTexture;
		m_DT_Impossible[2] = GetControl( "DT_Impossible03" ) as DrawTexture;
		m_DT_Impossible[3] = GetControl( "DT_Impossible04" ) as DrawTexture;
		m_DT_Impossible[4] = GetControl( "DT_Impossible05" ) as DrawTexture;
		m_DT_Impossible[5] = GetControl("DT_Impossible06") as DrawTexture;
		
		m_DT_NopeBG = new DrawTexture[NEEDSLOTNUM];
		m_DT_NopeBG[0] = GetControl( "DT_Nope1BG" ) as DrawTexture;
		m_DT_NopeBG[1] = GetControl( "DT_Nope2BG" ) as DrawTexture;
		m_DT_NopeBG[2] = GetControl( "DT_Nope3BG" ) as DrawTexture;
		
		m_DrawTexture_slot = new DrawTexture[SLOTNUM];
		m_DrawTexture_slot[0] = GetControl( "DrawTexture_slot1" ) as DrawTexture;
		m_DrawTexture_slot[1] = GetControl( "DrawTexture_slot2" ) as DrawTexture;
		m_DrawTexture_slot[2] = GetControl( "DrawTexture_slot3" ) as DrawTexture;
		m_DrawTexture_slot[3] = GetControl( "DrawTexture_slot4" ) as DrawTexture;
		m_DrawTexture_slot[4] = GetControl( "DrawTexture_slot5" ) as DrawTexture;
		m_DrawTexture_slot[5] = GetControl( "DrawTexture_slot6" ) as DrawTexture;
				
		m_DrawTexture_ringslotlock = GetControl("DrawTexture_ringslotlock") as DrawTexture;
		// Gives the ring-slot lock a z offset of -1, the same kind of negative-z adjustment used
		// later for the impossible and check marks.
		m_DrawTexture_ringslotlock.SetLocationZ(-1f);
		m_DrawTexture_subbg3 = GetControl( "DrawTexture_subbg3" ) as DrawTexture;

		m_DT_RuneExtract	= GetControl( "DT_RuneExtract" ) as DrawTexture;
		m_DT_RuneExtract2	= GetControl("DT_RuneExtract2") as DrawTexture;
		m_DT_RuneExtractBox	= GetControl( "DT_RuneExtractBox" ) as DrawTexture;		
		m_DT_DropDownBox	= GetControl( "DT_DropDownBox" ) as DrawTexture;
		m_DT_PlusSymbol		= GetControl( "DT_PlusSymbol" ) as DrawTexture;

		m_LB_RuneStoneName		= GetControl( "LB_RuneStoneName" ) as Label;
		m_LB_Powder				= GetControl( "LB_Powder" ) as Label;
		m_LB_PowderNum			= GetControl( "LB_PowderNum" ) as Label;
		m_LB_RuneStone			= GetControl( "LB_RuneStone" ) as Label;
		m_LB_Gold				= GetControl( "LB_Gold" ) as Label;
		m_LB_ItemName			= GetControl( "LB_ItemName" ) as Label;		
		m_LB_ItemSkillName		= GetControl( "LB_ItemSkillName" ) as Label;

		m_LB_RuneExtract		= GetControl( "LB_RuneExtract" ) as Label;
		
		m_LB_Notice				= GetControl( "LB_Notice" ) as Label;
		m_LB_GoldNum			= GetControl( "LB_GoldNum" ) as Label;
		m_LB_RuneExtractNum		= GetControl( "LB_RuneExtractNum" ) as Label;
		m_LB_RuneExtractNumNotice = GetControl("LB_RuneExtractNumNotice") as Label;
				
		m_LB_ItemBattlePoint1	= GetControl( "LB_ItemBattlePoint1" ) as Label;
		m_LB_ItemBattlePoint2	= GetControl( "LB_ItemBattlePoint2" ) as Label;

		m_LB_CompletePercent	= GetControl( "LB_CompletePercent" ) as Label;
		m_LB_Percent			= GetControl( "LB_Percent" ) as Label;
		m_LB_CompletePercent_1	= GetControl( "LB_CompletePercent_1" ) as Label;
		m_LB_Percent_1			= GetControl( "LB_Percent_1" ) as Label;
		m_LB_Percent_2			= GetControl( "LB_Percent_2" ) as Label;
		m_LB_AddPercent			= GetControl( "LB_AddPercent" ) as Label;
		
		m_LB_SkillInfo			= GetControl( "LB_SkillInfo" ) as Label;
		m_LB_Num1				= GetControl( "LB_Num1" ) as Label;
		m_LB_Num2				= GetControl( "LB_Num2" ) as Label;

		m_LB_Nope = new Label[NEEDSLOTNUM];
		m_LB_Nope[0]			= GetControl( "LB_Nope1" ) as Label;
		m_LB_Nope[1]			= GetControl( "LB_Nope2" ) as Label;
		m_LB_Nope[2]			= GetControl( "LB_Nope3" ) as Label;

		m_CB_01 = GetControl( "CB_01" ) as CheckBox;
		// Toggling protection recomputes the auto range through On_CheckBox_Change.
		m_CB_01.SetValueChangedDelegate( On_CheckBox_Change );

		m_Btn_Info			= GetControl( "Btn_Info" ) as Button;
		m_Btn_Info.AddValueChangedDelegate( OnItemInfo );
		
		
		m_Button_confirm	= GetControl( "Button_confirm" ) as Button;
		// Confirm stays disabled until SendReinforceSet finds the costs covered or the form runs
		// under the challenge-quest window ID.
		m_Button_confirm.AddValueChangedDelegate(OnReinforceConfirm);
		
		m_Btn_Info			= GetControl( "Btn_Info" ) as Button;

		m_btnHelp	= GetControl("Help_Button") as Button;
		m_btnHelp.AddValueChangedDelegate( ClickHelp );
		
		m_NLB_RuneInvenList = GetControl( "NLB_RuneInvenList" ) as NewListBox;
		// Each list raises its own handler: OnItemClick reads the inventory selection and
		// OnSolClick the soldier selection.
		m_NLB_RuneInvenList.AddValueChangedDelegate(this.OnItemClick);
		
		m_NLB_RuneInvenList.RemoveValueChangedDelegate(this.OnSolClick);
		m_NLB_RuneSolList = GetControl( "NLB_RuneSolList" ) as NewListBox;
		m_NLB_RuneSolList.AddValueChangedDelegate(this.OnSolClick);

		m_NLB_RuneSolList.RemoveValueChangedDelegate(this.OnItemClick);

		
		m_ImageView_slot = new ImageView[SLOTNUM];
		for( int i = 0 ; i < SLOTNUM ; ++i )
		{
			m_ImageView_slot[i] = GetControl("ImageView_slot"+(i+1)) as ImageView;
			// Each slot view holds a single 70 by 70 image cell; scrolling and dragging are
			// switched off below so it behaves as a fixed clickable slot.
			m_ImageView_slot[i].SetImageView( 1, 1, 70, 70, 1, 1, (int)m_ImageView_slot[i].GetSize().y );
			m_ImageView_slot[i].spacingAtEnds = false;
			m_ImageView_slot[i].touchScroll = false;
			m_ImageView_slot[i].clipContents = false;
			m_ImageView_slot[i].ListDrag = false;
			m_ImageView_slot[i].isDragging = false;
		}

		m_ToolBar_tab = GetControl( "ToolBar_tab" ) as Toolbar;
		(m_ToolBar_tab.Control_Tab[0] as UIRadioBtn).Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("204");
		(m_ToolBar_tab.Control_Tab[1] as UIRadioBtn).Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1490");

		// Both tabs share OnClickTab, which reads the clicked panel's index to choose the mode.
		m_ToolBar_tab.Control_Tab[0].ButtonClick += this.OnClickTab;
		m_ToolBar_tab.Control_Tab[1].ButtonClick += this.OnClickTab;

		// Restores the filter that OnChangeSortSolList last saved, defaulting to MYOWNER.
		m_nSearch_SolPosType = (byte)PlayerPrefs.GetInt(NrPrefsKey.RUNEEVOLUTION_SORT, (int)GAME.eSOLSORT_TYPE.SOLSORT_TYPE_MYOWNER);

		// Both fields are fetched from the same control name, once as ListBox and once as
		// DropDownList.
		m_ListBox_DropDownList1 = GetControl( "DropDownList_DropDownList1" ) as ListBox;
		m_DropDownList_DropDownList1 = GetControl("DropDownList_DropDownList1" ) as DropDownList;
		m_DropDownList_DropDownList1.AddValueChangedDelegate( OnChangeSortSolList );
		// Each entry stores its filter value as a byte key that OnChangeSortSolList reads back;
		// the order of these adds is the index order GetSortIndex returns.
		m_DropDownList_DropDownList1.AddItem( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("120"), (object)((byte)GAME.eSOLSORT_TYPE.SOLSORT_TYPE_MYOWNER));
		m_DropDownList_DropDownList1.AddItem(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("121"), (object)((byte)GAME.eSOLSORT_TYPE.SOLSORT_TYPE_LEADER));
		m_DropDownList_DropDownList1.AddItem(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("123"), (object)((byte)GAME.eSOLSORT_TYPE.SOLSORT_TYPE_RESERVE));
		m_DropDownList_DropDownList1.SetViewArea( m_DropDownList_DropDownList1.Count );
		// Selects the entry that matches the restored filter.
		m_DropDownList_DropDownList1.SetIndex(GetSortIndex());
		m_DropDownList_DropDownList1.RepositionItems();

		m_HSliderScroll = GetControl("HSlider_Confirm") as HorizontalSlider;
		m_ItemOpenValue_Minus	= GetControl( "btn_MINUS" ) as Button;
		// Minus and plus step the auto count through OnValueMinus and OnValueAdd.
		m_ItemOpenValue_Minus.AddValueChangedDelegate( OnValueMinus );
		m_ItemOpenValue_Plus	= GetControl( "btn_PLUS" ) as Button;
		m_ItemOpenValue_Plus.AddValueChangedDelegate( OnValueAdd );

		m_lbAutoRunEvolution = GetControl("LB_Confirm_Num") as Label;
		m_lbAutoRunEvolutionInfo = GetControl("LB_Info_Num") as Label;
		// Hidden until SetAutoModeLabel first writes the range text.
		m_lbAutoRunEvolutionInfo.Visible = false;

		SetScreenCenter();
		ShowBlackBG(0.5f);

		ComponentInit();

		DataInit();
		ShowTypeBG();
	}

	float fStartTime = 0f;
	bool bLoadReinforceEffect = false;
	GameObject rootGameObject = null;
	private	REINFORCETYPE			m_reinforcetype = REINFORCETYPE.NORMAL;

	/// <summary>
	/// Runs three per-frame jobs: finishes the upgrade effect one second after SetActionItemSkill
	/// armed it, refreshes the material and gold counters every half second while visible, and
	/// turns slider movement into an auto count and target level.
	/// </summary>
	public override void Update()
	{
		// fStartTime is taken from Time.time, so this one-second delay follows scaled game time.
		if ( bLoadReinforceEffect && UnityEngine.Time.time - fStartTime > 1f )
		{
			// The effect is removed and the flag cleared, so this block runs once per confirmed
			// upgrade.
			Object.DestroyImmediate( rootGameObject );
			bLoadReinforceEffect = false;

			// When the challenge-quest dialog exists it handles the result itself and no packet is
			// sent from here.
			RuneEvolution_Dlg_ChallengeQuest form = NrTSingleton< UnityForms.FormsManager >.Instance.GetForm( G_ID.RUNEEVOLUTION_CHALLENGEQUEST_DLG ) as RuneEvolution_Dlg_ChallengeQuest;
			if( form != null )
			{
				form.SetRunEvolutionResult();
			}
			else
			{
                // The auto flag is 1 while more than one level remains: current 5 with target 7
                // sends 1 since 6 < 7, target 6 sends 0.
                SendReinforceDataToServer((byte)(m_CurrentSkillLevel + 1 < m_WishMaxSkill ? 1 : 0));
			}

			// Undoes the audio muting and input lock applied in SetActionItemSkill.
			TsAudio.RestoreMuteAllAudio();
			TsAudio.RefreshAllMuteAudio();
			NkInputManager.IsInputMode = true;
		}

		if( this.Visible && Time.realtimeSinceStartup - m_TimeCheck > 0.5f )
		{
			m_TimeCheck = Time.realtimeSinceStartup;

			// Counts are re-read from the inventory each time, so the labels follow pickups and
			// spending without any event.
			int num1 = NkUserInventory.GetInstance().GetItemCnt( MATERIAL_UNIQUE_1 );
			int num2 = NkUserInventory.GetInstance().GetItemCnt( MATERIAL_UNIQUE_2 );
			int num3 = NkUserInventory.GetInstance().GetItemCnt( MATERIAL_UNIQUE_3 );

			SetBottomMaterial( num1, num2, num3 );
		}

		// Converts the slider value into a count: the expression equals Value times
		// m_MaxAutoCount, truncated, plus one, then clamped. With a maximum of 4, Value 0.5 gives
		// 50 / 25 = 2, so a count of 3; Value 1.0 gives 5, clamped to 4.
		if (m_OldAutoCount != m_HSliderScroll.Value)
		{
			// Skipped while auto mode runs, leaving m_WishMaxSkill as it is.
			if (m_bAutoMode)
				return;

			int nAutoNum = 0;
			if (m_MaxAutoCount != 0)
				nAutoNum = (int)((m_HSliderScroll.Value * 100f) / (100f / m_MaxAutoCount));

			m_AutoCount = nAutoNum + 1;

			if (m_AutoCount >= m_MaxAutoCount)
				m_AutoCount = m_MaxAutoCount;

			// A maximum of zero or less forces the count to 0, which makes the target equal the
			// current level.
			if (m_MaxAutoCount <= 0)
				m_AutoCount = 0;

			m_WishMaxSkill = m_AutoCount + m_CurrentSkillLevel;
			m_OldAutoCount = m_HSliderScroll.Value;
			SetAutoModeLabel();
		}
	}


	/// <summary>
	/// Restores input in case the form closes while the effect has it disabled.
	/// </summary>
	public override void OnClose()
	{
		NkInputManager.IsInputMode = true;

		base.OnClose();
	}

	/// <summary>
	/// Sets the fixed background and material icons, then hides the second-material and protection
	/// controls when their content is limited; SelectInit and SendReinforceSet test the same limits
	/// again before showing them.
	/// </summary>
	public void ComponentInit()
	{
		m_DT_Back.SetTextureFromBundle("UI/EquipmentEvolution/RuneEvolution_Back");
		m_IT_RuneStone.SetItemTexture( MATERIAL_UNIQUE_1 );
		m_IT_Powder.SetItemTexture( MATERIAL_UNIQUE_2 );

		if (NrTSingleton<ContentsLimitManager>.Instance.IsItemBreakLimit()) //정련 재료 (검은 가루)
		{
			m_IT_Powder.Visible = false;
			m_LB_PowderNum.Visible = false;
			m_LB_Powder.Visible = false;
			m_DT_Powder.Visible = false;
		}

		if (NrTSingleton<ContentsLimitManager>.Instance.IsRuneEssenceLimit()) //룬 추출 재료 (추출의 구슬)
		{
			m_DT_RuneExtract.Visible = false;
			m_DT_RuneExtract2.Visible = false;
			m_DT_RuneExtractBox.Visible = false;
			m_LB_RuneExtract.Visible = false;
			m_LB_RuneExtractNum.Visible = false;
			m_CB_01.Visible = false;
			m_LB_RuneExtractNumNotice.Visible = false;
		}
	}

	/// <summary>
	/// Returns to the inventory mode, fills the bottom counters and clears the cost panel.
	/// </summary>
	public void DataInit()
	{		

		m_showtype = SHOWTYPE.ITEM;

		int num1 = NkUserInventory.GetInstance().GetItemCnt( MATERIAL_UNIQUE_1 );
		int num2 = NkUserInventory.GetInstance().GetItemCnt( MATERIAL_UNIQUE_2 );
		int num3 = NkUserInventory.GetInstance().GetItemCnt( MATERIAL_UNIQUE_3 );

		SetBottomMaterial( num1, num2, num3 );

		SelectInit();
	}

	/// <summary>
	/// Hides every cost, rate, preview and shortage control and disables confirm, returning the
	/// panel to its no-selection look; m_SelectItem is left untouched.
	/// </summary>
	public void SelectInit()
	{		
		m_LB_Notice.Visible = false;
		m_Button_confirm.SetEnabled( false );

		for(int i = 0 ; i < NEEDSLOTNUM ; ++i)
		{
			m_DT_NopeBG[i].Visible = false;
			m_LB_Nope[i].Visible = false;
		}

		m_LB_RuneStoneName.Visible			= false;
		m_LB_Powder.Visible					= false;
		m_LB_Num1.Visible					= false;
		m_LB_Num2.Visible					= false;
		m_LB_GoldNum.Visible				= false;
		m_DT_GoldIcon.Visible				= false;
		m_IT_Powder.Visible					= false;
		m_IT_RuneStone.Visible				= false;
		m_IT_RewardItemIcon.Visible			= false;
		
		m_CB_01.Visible						= false;

		m_LB_RuneExtractNum.Visible			= false;
		m_LB_RuneExtractNumNotice.Visible	= false;
		m_DT_RuneExtract.Visible			= false;
		m_DT_RuneExtractBox.Visible			= false;
		
		m_LB_Percent.Visible				= false;
		m_LB_Percent_1.Visible				= false;
		m_LB_Percent_2.Visible				= false;
		
		m_LB_CompletePercent.Visible		= false;
		m_LB_CompletePercent_1.Visible		= false;
		m_LB_AddPercent.Visible				= false;

		m_DT_PlusSymbol.Visible				= false;
		m_LB_ItemName.Visible				= false;
		m_LB_SkillInfo.Visible				= false;
		m_LB_ItemSkillName.Visible			= false;
		m_IT_RewardItemIcon.Visible			= false;
		m_LB_ItemBattlePoint1.Visible		= false;
		m_LB_ItemBattlePoint2.Visible		= false;

		// On the soldier tab the slot frames, check and impossible marks are left as they are.
		if ( m_showtype == SHOWTYPE.ITEM )
		{
			for(int i = 0 ; i < SLOTNUM ; ++i)
			{
				m_DT_Check[i].Visible = false;
				m_DT_CheckBG[i].Visible = false;
				m_DT_Impossible[i].Visible = false;
				m_DrawTexture_slot[i].Visible = false;
			}

			
			m_DrawTexture_subbg3.Visible = false;

			m_DT_DropDownBox.Visible = false;
			m_DrawTexture_ringslotlock.Visible = false;
		}


		// The drop-down backdrop ends visible whichever tab is active.
		m_DT_DropDownBox.Visible	= true;
	}
	
	/// <summary>
	/// Shows the inventory list and hides the soldier list and both filter controls.
	/// </summary>
	private void initInvenShow()
	{
		m_NLB_RuneInvenList.Visible = true;
		m_NLB_RuneSolList.Visible = false;
		m_ListBox_DropDownList1.Visible = false;
		m_DropDownList_DropDownList1.Visible = false;

	}

	/// <summary>
	/// Switches to the soldier list, empties all six slot views and shows the ring lock;
	/// SolEquipItem later fills the slots for the chosen soldier.
	/// </summary>
	private void initSolShow()
	{
		m_NLB_RuneInvenList.Visible = false;
		m_NLB_RuneSolList.Visible = true;
		m_ListBox_DropDownList1.Visible = true;
		m_DropDownList_DropDownList1.Visible = false;

		for ( int i = 0 ; i < SLOTNUM ; ++i )
		{
			if( m_ImageView_slot[i] == null )
				continue;

			m_ImageView_slot[i].Clear();
		}
		
		m_DrawTexture_ringslotlock.Visible = true;
	}
	/// <summary>
	/// Writes the owned counts of the three materials with one shared count template and the
	/// current gold with another; gold shows 0 when the character info is missing. Called at start
	/// and every half second from Update.
	/// </summary>
	public void SetBottomMaterial( int num1, int num2, int num3 )
	{
		string strCount = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strCount, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "571" ), "Count", ANNUALIZED.Convert( num1 ) );
		m_LB_RuneStone.SetText( strCount );
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strCount, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "571" ), "Count", ANNUALIZED.Convert( num2 ) );
		m_LB_PowderNum.SetText( strCount );
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strCount, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "571" ), "Count", ANNUALIZED.Convert( num3 ) );
		m_LB_RuneExtract.SetText( strCount );
		
		NrMyCharInfo myCharInfo = NrTSingleton< NkCharManager >.Instance.m_kMyCharInfo;
		string	szCount = string.Empty;
		if( myCharInfo != null )
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref szCount, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "1721" ), "gold", ANNUALIZED.Convert( myCharInfo.m_Money ) );
		}
		else
		{
			szCount = "0";
		}
		m_LB_Gold.SetText( szCount );
	}
	
	/// <summary>
	/// Resets the panel, then shows slot frames and the soldier list for SOLDER, or hides them and
	/// fills the inventory list for ITEM; SOLITEM matches neither branch and only gets the reset.
	/// </summary>
	private void ShowTypeBG()
	{
		SelectInit();

		if ( m_showtype == SHOWTYPE.ITEM )
		{
			m_DrawTexture_subbg3.Visible = false;
			
			for(int i = 0 ; i < SLOTNUM ; ++i)
			{	
				m_ImageView_slot[i].Visible = false;
				m_DrawTexture_slot[i].Visible = false;
			}

			initInvenShow();
			SetInvItemData();

		}
		else if ( m_showtype == SHOWTYPE.SOLDER )
		{
			m_DrawTexture_subbg3.Visible = true;
			
			for(int i = 0 ; i < SLOTNUM ; ++i)
			{
				m_ImageView_slot[i].Visible = true;
				m_DrawTexture_slot[i].Visible = true;
			}

			initSolShow();
			SetSolData();
		}
	}
	/// <summary>
	/// Reloads the list for the current mode without changing visibility; SOLITEM loads nothing.
	/// </summary>
	public void SetData()
	{
		switch ( m_showtype )
		{
		case SHOWTYPE.ITEM:
			SetInvItemData();
			break;
		case SHOWTYPE.SOLDER:
			SetSolData();
			break;			
		}
	}

	/// <summary>
	/// Rebuilds the inventory list with items whose skill can still be raised; m_SolID is cleared
	/// first so a selection from here records owner 0.
	/// </summary>
	protected void SetInvItemData()
	{
		m_SolID					= 0;

		GAME.ITEM ItemInfo		= null;
		ITEMINFO BaseInfo		= null;
		int nReinforceLevel		= 0;
		int nMaxReinforceLevel	= 0;

		m_NLB_RuneInvenList.Clear();
		m_InvenItemLIst.Clear();
		// Scans every position type from ITEM_POSTYPE_BAG through ITEM_POSTYPE_BANK_2 inclusive,
		// and each slot in each.
		for ( byte i = (byte)GAME.eITEM_POSTYPE.ITEM_POSTYPE_BAG ; i <= (int)GAME.eITEM_POSTYPE.ITEM_POSTYPE_BANK_2 ; ++i )
		{
			int nitemcount = NkUserInventory.GetInstance().GetInventorySlotCount( i );
			for ( short j = 0 ; j < nitemcount ; ++j )
			{
				bool bHeroItem = false;
				ItemInfo = NkUserInventory.GetInstance().GetItem( i, j );
				if ( ItemInfo == null ) continue;

				// Broken items with durability 0 are left out.
				if( ItemInfo.m_nDurability == 0 ) continue;

				BaseInfo = NrTSingleton< ItemManager >.Instance.GetItemInfo( ItemInfo.m_nItemUnique );
				if( BaseInfo == null ) continue;

				// Event hero soldier items and transcendence items are never listed here.
				if( BaseInfo.IsItemATB(((long)iTEM_ATTRIBUTE.EVENT_HERO_SOLDIER_ITEM)) ) continue;
				if( BaseInfo.IsItemATB(((long)iTEM_ATTRIBUTE.TRANCENDENCE_ITEM)) ) continue;

				// EPIC and HERO items keep their skill in the second option pair and cap at 30;
				// other items use the first pair and a shared constant cap.
				if ( BaseInfo.IsItemATB(((long)GAME.iTEM_ATTRIBUTE.EPIC_ITEM)) || BaseInfo.IsItemATB(((long)GAME.iTEM_ATTRIBUTE.HERO_ITEM)) )
					bHeroItem = true;

				if ( bHeroItem )
				{
					nReinforceLevel		= ItemInfo.m_nOption[(int)eITEMOPTION.OPTION_SKILL_LEVEL_2];
					nMaxReinforceLevel = 30;
				}
				else
				{
					nReinforceLevel		= ItemInfo.m_nOption[(int)eITEMOPTION.OPTION_SKILL_LEVEL];	
					nMaxReinforceLevel = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.ITEM_SKILLLEARN_NORMAL_MAX);
				}
				// A level of 0 means the item has no skill to raise, and an item already at its
				// cap has nothing left.
				if( nReinforceLevel == 0 ) continue;

				if( nReinforceLevel >= nMaxReinforceLevel ) continue;
					
				m_InvenItemLIst.Add( ItemInfo );
			}
		}

		// 인벤토리에 장비 아이템이 없을때는 공지사항 띄워준다
		if ( m_InvenItemLIst.Count > 0 )
		{
			// Sorted before the rows are built, so row i matches m_InvenItemLIst[i].
			m_InvenItemLIst.Sort(this.CompareItemLevel);
			for ( int i = 0 ; i < m_InvenItemLIst.Count ; ++i )
			{
				UnityForms.NewListItem item		= new UnityForms.NewListItem( m_NLB_RuneInvenList.ColumnNum, true );
				SetItemColum( m_InvenItemLIst[i], i, ref item );
				m_NLB_RuneInvenList.Add(item);
			}
		}
		else
		{
			// The notice replaces an empty list; nothing else is shown.
			m_LB_Notice.SetText( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3514") );
			m_LB_Notice.Visible = true;
		}
	}

	protected bool bSortTypeHero = false;
	protected bool bSortSliverItem = false;
	/// <summary>
	/// Rebuilds the soldier list from scratch after re-sorting; null or invalid soldiers get no
	/// row, so row numbers can differ from m_SolSortList indices.
	/// </summary>
	private void SetSolData()
	{
		MakeSolListAndSort();

		m_NLB_RuneSolList.Clear();

		for ( int i = 0 ; i < (int)m_SolSortList.Count ; ++i )
		{
			if( m_SolSortList[i] == null || m_SolSortList[i].IsValid() == false )
				continue;

			UnityForms.NewListItem item		= new UnityForms.NewListItem( m_NLB_RuneSolList.ColumnNum, true );
			SetSolColum( i, ref item );
			m_NLB_RuneSolList.Add(item);
		}
		m_NLB_RuneSolList.RepositionItems();
		m_LB_Notice.Visible = false;
	}

	/// <summary>
	/// Updates existing rows in place instead of clearing, writing row i from m_SolSortList[i]; it
	/// expects the list to keep the order and length of the last SetSolData, and a skipped entry
	/// leaves its row as it was.
	/// </summary>
	public void UpdateSolData()
	{
		MakeSolListAndSort();

		for ( int i = 0 ; i < (int)m_SolSortList.Count ; ++i )
		{
			if( m_SolSortList[i] == null || m_SolSortList[i].IsValid() == false )
				continue;

			UnityForms.NewListItem item		= new UnityForms.NewListItem( m_NLB_RuneSolList.ColumnNum, true );
			SetSolColum( i, ref item );
			m_NLB_RuneSolList.UpdateContents( i, item );
		}
		m_LB_Notice.Visible = false;
	}
	/// <summary>
	/// Re-reads the current tab's data and the selected item after inventory or equipment changes,
	/// then redraws the cost panel through SendReinforceSet.
	/// </summary>
	public void RefreshData()
	{
		SelectInit();

		// 아이템이나 요원의 렌탈기간이 지나면서 삭제되었으면 정보 초기화 시켜준다
		// SelectInit() 에서 m_SelectItemInfo를 null로 하지 않는 이유는
		// 아이템이나 요원 리스트를 갱신하기 위해서! 
		// m_SelectItemInfo를 null로 하면 OnItemClick()에서
		// null을 Data로 셋팅하게 된다.
		if ( m_showtype == SHOWTYPE.SOLDER )
		{
			SolEquipItem();
		}
		else
		// 아이템 갱신해준다
		{
			SetInvItemData();
		}

		//아이템을 정련 중에 사라졌건, state가 바뀌었건 ,user Inventory를 이용해서 다시 세팅해준다.
		if ( m_SelectItem == null )
		{
			SendReinforceSet( null );
			return ;
		}

		//갱신된 아이템 데이터.
		GAME.ITEM item_Back = NkUserInventory.GetInstance().GetItem(m_SelectItem.m_nPosType, m_SelectItem.m_nItemPos);
		
		
		//요원이 가지고 있는 아이템별로 따로 취급해준다.
		if(item_Back == null)
		{
			NrCharUser pChar = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
			if ( pChar == null )
			{
				// Without the user character the method stops here, and the cost panel stays
				// hidden by SelectInit.
				return;
			}
			NkSoldierInfo pTransSolInfo = pChar.GetPersonInfo().GetSoldierInfoFromSolID( m_SelectItemSol );
			if( pTransSolInfo != null )
			{
				item_Back = pTransSolInfo.GetEquipItemInfo().GetItem( m_SelectItem.m_nItemPos );
			}
		}
		
		//내구도 0일시 널로 세팅.

		if( item_Back != null && item_Back.m_nDurability > 0 )
		{
			m_SelectItem = item_Back;
		}
		else
		{
			m_SelectItem = null;
		}
		
		// A null selection returns at once inside SendReinforceSet, leaving the panel empty.
		SendReinforceSet( m_SelectItem );
	}

	/// <summary>
	/// Handles a new drop-down choice: switches to the soldier tab if needed, reads the byte key of
	/// the chosen entry, saves it to PlayerPrefs and reloads the list.
	/// </summary>
	public void OnChangeSortSolList( IUIObject obj )
	{

		SelectInit();

		if ( m_showtype != SHOWTYPE.SOLDER )
		{
			m_showtype = SHOWTYPE.SOLDER;
			m_ToolBar_tab.SetSelectTabIndex(1);
			ShowTypeBG();
		}

		// LEADER is the fallback when the drop-down has no selection or the entry holds no
		// ListItem; that fallback is not saved.
		m_nSearch_SolPosType = (int)GAME.eSOLSORT_TYPE.SOLSORT_TYPE_LEADER;
		if(m_DropDownList_DropDownList1.Count > 0 && m_DropDownList_DropDownList1.SelectedItem != null )
		{
			UnityForms.ListItem pListItem = ((UnityForms.ListBoxItem)m_DropDownList_DropDownList1.SelectedItem).Data as UnityForms.ListItem;
			if ( pListItem != null ) 
			{
				m_nSearch_SolPosType = (byte)pListItem.Key;
			PlayerPrefs.SetInt(NrPrefsKey.RUNEEVOLUTION_SORT, (int)m_nSearch_SolPosType);
		}
		}

		initSolShow();

		SetData( );
	}

	/// <summary>
	/// Redraws the six equipment slots of soldier m_SolID: each slot gets its image, a check mark
	/// when it holds the selected item, and a click handler that matches whether the item can be
	/// raised.
	/// </summary>
	private void SolEquipItem()
	{
		NrPersonInfoUser kPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		if ( null != kPersonInfo )
		{
	        NkSoldierInfo pkSoldierInfo = kPersonInfo.GetSoldierInfoFromSolID( m_SolID );
	        if ( null != pkSoldierInfo )
			{
				// Loops over slots 0 to 5, the same count as SLOTNUM.
				for ( int i = 0 ; i < 6 ; ++i )
				{
					if( m_ImageView_slot[i] == null )
						continue;
					
					m_ImageView_slot[i].Clear();
					
					UnityForms.ImageSlot slot = new UnityForms.ImageSlot();

					GAME.ITEM item = pkSoldierInfo.GetEquipItem(i);
					
					//차후 보강이 가능한 장비를 추려낸다.
					bool bRunOk = true;
					bool bHeroItem = false;
					bool bbroken = false;
					ITEMINFO pItemInfo = null;
					int nReinforceLevel = 0;
					int nMaxReinforceLevel = 0;

					if(item != null)
					{
						pItemInfo = NrTSingleton< ItemManager >.Instance.GetItemInfo( item.m_nItemUnique );
						if(pItemInfo != null)
						{
							// A broken item is marked so its slot later gets the repair notice
							// instead of the maximum notice.
							if( item.m_nDurability == 0 ) //내구도가 0이면 수리의뢰.
							{
								bRunOk = false;
								bbroken = true;
							}
						
							pItemInfo = NrTSingleton< ItemManager >.Instance.GetItemInfo( item.m_nItemUnique );
							if( pItemInfo == null ) bRunOk = false;

							if( pItemInfo.IsItemATB(((long)iTEM_ATTRIBUTE.EVENT_HERO_SOLDIER_ITEM)) ) bRunOk = false;
							// Transcendence items skip the rest of this slot's setup, so no image
							// or handler is assigned for that slot in this pass.
							if( pItemInfo.IsItemATB(((long)iTEM_ATTRIBUTE.TRANCENDENCE_ITEM)) ) continue;

							if( pItemInfo.IsItemATB(((long)GAME.iTEM_ATTRIBUTE.EPIC_ITEM)) || pItemInfo.IsItemATB(((long)GAME.iTEM_ATTRIBUTE.HERO_ITEM)) )
								bHeroItem = true;

							if ( bHeroItem )
							{
								nReinforceLevel		= item.m_nOption[(int)eITEMOPTION.OPTION_SKILL_LEVEL_2];
								nMaxReinforceLevel = 30;
							}
							else
							{
								nReinforceLevel		= item.m_nOption[(int)eITEMOPTION.OPTION_SKILL_LEVEL];	
								nMaxReinforceLevel = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.ITEM_SKILLLEARN_NORMAL_MAX);
							}

							// Same rule as the inventory scan: no skill, or a skill already at the
							// cap, cannot be raised.
							if( nReinforceLevel == 0 ) bRunOk = false;
							if( nReinforceLevel >= nMaxReinforceLevel ) bRunOk = false;
						}
					}
					
					// All handlers are removed before the right ones are added, so repeated
					// refreshes do not stack delegates on the same slot.
					m_ImageView_slot[i].RemoveValueChangedDelegate(On_NoItemList_MaxNotification);
					m_ImageView_slot[i].RemoveValueChangedDelegate(On_NoItemList_BrokenNotification);
					m_ImageView_slot[i].RemoveValueChangedDelegate(On_EquipMouse_Click);
					m_ImageView_slot[i].RemoveMouseOutDelegate(On_EquipMouse_Out);
					m_DT_Check[i].Visible = false;

					if(bRunOk)	//보강이 가능한경우.
					{
						m_ImageView_slot[i].AddValueChangedDelegate(On_EquipMouse_Click);
						m_ImageView_slot[i].AddMouseOutDelegate(On_EquipMouse_Out);
						m_DT_Impossible[i].Visible = false;

						//이전에 선택된 아이템이면 체크표시를 한다.
						if(m_SelectItem != null && m_SelectItem.m_nItemID == item.m_nItemID)
						{
							m_DT_Check[i].Visible = true;
						}
					}
					else
					{
						m_ImageView_slot[i].RemoveValueChangedDelegate(On_EquipMouse_Click);
						m_ImageView_slot[i].RemoveMouseOutDelegate(On_EquipMouse_Out);
						m_DT_Impossible[i].Visible = true;
						// Only the z of the impossible mark changes, to -0.3; x and y keep their
						// layout values.
						m_DT_Impossible[i].transform.localPosition = new Vector3(m_DT_Impossible[i].transform.localPosition.x, m_DT_Impossible[i].transform.localPosition.y, -0.3f);
						if(bbroken)
						{
							m_ImageView_slot[i].AddValueChangedDelegate(On_NoItemList_BrokenNotification);
						}
						else
						{
							m_ImageView_slot[i].AddValueChangedDelegate(On_NoItemList_MaxNotification);
						}
					}

					// An empty slot shows no impossible mark even though it was given the maximum
					// notice handler above.
					if ( item == null )
					{						
						m_DT_Impossible[i].Visible = false;
					}
					
					// An item ID of 0 is drawn like an empty slot.
					if (item != null && item.m_nItemID != 0)
					{
						slot.c_oItem		= item;
						slot.c_bEnable		= false;							
						slot.Index			= i;
						slot.itemunique		= item.m_nItemUnique;
						slot._solID			= pkSoldierInfo.GetSolID();
						slot.WindowID		= this.WindowID;
						if(item.m_nItemNum > 1)
							slot.SlotInfo._visibleNum = true;
						
						slot.SlotInfo._visibleRank	= true;
						// The rank shows on the slot as a plus sign and the number.
						slot.SlotInfo.Set( "", "+ " + item.m_nRank );
					}
					else
					{
						slot.c_oItem				= null;
						slot.Index					= i;
						slot._solID					= pkSoldierInfo.GetSolID();
						slot.WindowID				= this.WindowID;
						slot.SlotInfo.Set( "", "" );
					}
					
					m_ImageView_slot[i].SetImageSlot( 0, slot, null , null , null , null );

					m_ImageView_slot[i].RepositionItems();

					// The lock is cleared on every pass and set only on slot 5, so its final state
					// comes from the last slot processed: shown when the soldier lacks common flag
					// 2.
					m_DrawTexture_ringslotlock.Visible = false;
					if ( i == 5 && pkSoldierInfo.IsAtbCommonFlag(2) == false )
						m_DrawTexture_ringslotlock.Visible = true;
				}
			}
		}
	}

	/// <summary>
	/// Selects srcItem and fills the cost panel for its next level: gold and material amounts
	/// scaled by the event proportion, success rate, next-level preview, battle point change and
	/// the protection option. It also decides whether confirm is enabled and, outside auto mode,
	/// sets the auto range. Any early return leaves the controls hidden by the preceding
	/// SelectInit.
	/// </summary>
	public virtual void SendReinforceSet( GAME.ITEM srcItem )
	{
		m_SelectItem = srcItem;

		if ( srcItem == null ) return;
		if ( m_SelectItem == null ) return ;
		bool bHeroItem = false;
		int skillID = 0;
		m_nGroupUnique = 0;
		m_nSkillLevel = 0;
		DOWN_SKILLLEVEL = 0;
		MAX_SKILLLEVEL = 0;
		// -1 means no shortage recorded yet; CheckReinforceNeedItem overwrites it.
		m_nNeedItemUnique = -1;

		ITEMINFO pBaseItemInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(m_SelectItem.m_nItemUnique);
		if(pBaseItemInfo == null)
		{
			return;
		}

		// The quality level is the group key of the reinforce table and is paired with the current
		// level to find the row.
		m_nGroupUnique = NrTSingleton<ItemManager>.Instance.GetItemQuailtyLevel(m_SelectItem.m_nItemUnique);

		if( pBaseItemInfo.IsItemATB(((long)GAME.iTEM_ATTRIBUTE.EPIC_ITEM)) || pBaseItemInfo.IsItemATB(((long)GAME.iTEM_ATTRIBUTE.HERO_ITEM)) )
			bHeroItem = true;

		if ( bHeroItem )
		{
			m_nSkillLevel	= m_SelectItem.m_nOption[(int)eITEMOPTION.OPTION_SKILL_LEVEL_2];
			skillID			= m_SelectItem.m_nOption[(int)eITEMOPTION.OPTION_SKILL_ID_2];
			DOWN_SKILLLEVEL		= (int)(COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.ITEM_SKILLLEARN_SPECIAL_DOWN_MIN));
			MAX_SKILLLEVEL	= 30;
		}
		else
		{
			m_nSkillLevel	= m_SelectItem.m_nOption[(int)eITEMOPTION.OPTION_SKILL_LEVEL];
			skillID			= m_SelectItem.m_nOption[(int)eITEMOPTION.OPTION_SKILL_ID];
			DOWN_SKILLLEVEL		= (int)(COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.ITEM_SKILLLEARN_NORMAL_DOWN_MIN));
			MAX_SKILLLEVEL	= (int)COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.ITEM_SKILLLEARN_NORMAL_MAX);
		}

		// An item at the cap has no next level, so nothing is shown.
		if(m_nSkillLevel >= MAX_SKILLLEVEL) 
		{
			return ;
		}

		ITEMSKILLREINFORCE reinforceInfo = NrTSingleton<ITEMSKILLREINFORCE_Manager>.Instance.GetItemskillReinforceData(m_nGroupUnique, m_nSkillLevel);
		if (reinforceInfo == null )
		{
			return;
		}

		string strText = string.Empty;

		//아이템 보강정보
		strText = string.Empty;

		// The event proportion is a percent: 80 becomes 0.8, so a gold cost of 1000 shows as 800.
		// Zero or less means no event and the factor is 1.
		float nProportion = NrTSingleton<EventLimitManager>.Instance.GetEventPlayeTimeProportion(eEVENTLIMIT.EVENTLIMIT_ITEM_REINFORCE);
		if( nProportion > 0.0f )
		{
			nProportion *= 0.01f;
		}
		else
		{
			nProportion = 1.0f;
		}
		
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "1721" ), "gold", Mathf.Round( reinforceInfo.nNeedGold * nProportion ) );
		m_LB_GoldNum.SetText( strText );
		m_LB_GoldNum.Visible = true;
		m_DT_GoldIcon.Visible = true;
		// Only the first material is shown for normal items; EPIC and HERO items also get the
		// second one below.
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "571" ), "Count", Mathf.Round(  reinforceInfo.nNeedItem_num[0] * nProportion ) );
		m_LB_Num1.SetText( strText );
		m_LB_Num1.Visible = true;
		m_IT_RuneStone.Visible = true;
		m_LB_RuneStoneName.Visible = true;
		
		if ( bHeroItem )
		{
			// 영웅급 아이템 정련일때는 두번째 재료가 필요하다
			strText = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "571" ), "Count", Mathf.Round(  reinforceInfo.nNeedItem_num[1] * nProportion ) );
			m_LB_Num2.SetText( strText );
			m_LB_Num2.Visible = true;
							
			if ( !NrTSingleton<ContentsLimitManager>.Instance.IsItemBreakLimit() ) //정련 재료 (검은 가루)
			{
				m_IT_Powder.Visible = true;
				m_LB_Powder.Visible = true;
			}
		}
		
		// A base p_nCharKind of 395 selects the accumulate layout; the choice is also sent as
		// i8AgitNpc.
		if(base.p_nCharKind == 395)
		{
			m_reinforcetype = REINFORCETYPE.ACCUMULATE;
		}
		else
		{
			m_reinforcetype = REINFORCETYPE.NORMAL;
		}
		
		float nProportion2 = NrTSingleton<EventLimitManager>.Instance.GetEventPlayeTimeProportion(eEVENTLIMIT.EVENTLIMIT_ITEM_REINFORCE_SUCCESS_RATE);
		if( nProportion2 > 0.0f )
		{
			nProportion2 *= 0.01f;
		}
		else
		{
			nProportion2 = 1.0f;
		}
		//아이템 보강 성공확률
		strText = string.Empty;
		// The success rate is 100 minus the scaled fail rate: a fail rate of 30 with no event
		// shows 70.
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "672" ), "Count", 100.0f - Mathf.Round(  reinforceInfo.nFailrate * nProportion2 ) );
		if(m_reinforcetype == REINFORCETYPE.NORMAL)
		{
			m_LB_Percent.SetText( string.Format( "{0}{1}", GetTextColor(), strText ) );
			m_LB_Percent.Visible = true;
			m_LB_CompletePercent.Visible = true;
		}
		else if(m_reinforcetype == REINFORCETYPE.ACCUMULATE)
		{
			m_LB_Percent_1.SetText( string.Format( "{0}{1}", GetTextColor(), strText ) );
			m_LB_Percent_1.Visible = true;
			m_LB_CompletePercent_1.Visible = true;

			// The stored OPTION_SKILL_CP value is divided by 100 in floating point for display:
			// 250 shows 2.5.
			float addpercent = (float)m_SelectItem.m_nOption[(int)eITEMOPTION.OPTION_SKILL_CP] / 100;
			
			//아이템 보강 성공확률 증가레벨.
			strText = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "3678" ), "count2", addpercent);
			m_LB_Percent_2.SetText( string.Format( "{0}{1}", GetTextColor(), strText ) );
			m_LB_Percent_2.Visible = true;
			m_LB_AddPercent.Visible = true;
			m_DT_PlusSymbol.Visible = true;
		}


		// 아이템 아이콘 갱신
		GAME.ITEM rewardItem = new GAME.ITEM();
		rewardItem.Set(m_SelectItem);
		if ( bHeroItem )
		{
			rewardItem.m_nOption[(int)eITEMOPTION.OPTION_SKILL_LEVEL_2]++;
		}
		else
		{
			rewardItem.m_nOption[(int)eITEMOPTION.OPTION_SKILL_LEVEL]++;
		}
		m_IT_RewardItemIcon.SetItemTexture(rewardItem);
		m_IT_RewardItemIcon.Visible = true;

		strText = NrTSingleton<ItemManager>.Instance.GetName( rewardItem );
		// Names over 14 characters use a smaller font.
		if ( strText.Length > 14 )
		{
			m_LB_ItemName.SetFontSize(20);	
		}
		else
		{
			m_LB_ItemName.SetFontSize(24);	
		}
		m_LB_ItemName.SetText( strText );
		m_LB_ItemName.Visible = true;

		// 스킬명 획득
		BATTLESKILL_BASE	pNew_BaseInfo = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase( skillID );
		if( pNew_BaseInfo != null )
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "1292" ), "skillname", NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( pNew_BaseInfo.m_strTextKey ), "skilllevel", m_nSkillLevel + 1 );	// 스킬 +X
			m_LB_ItemSkillName.SetText( strText );
			m_LB_ItemSkillName.Visible = true;
		}

		// The battle point change between preview and current item picks one of three texts: gain,
		// loss or no change, each showing the preview's total.
		int nItemBattlePoint = NrTSingleton<ItemManager>.Instance.getBattlePoint(rewardItem) - NrTSingleton<ItemManager>.Instance.getBattlePoint(m_SelectItem);
		
		strText = string.Empty;
		if ( nItemBattlePoint > 0 )
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "3668" ), "count", ANNUALIZED.Convert( NrTSingleton<ItemManager>.Instance.getBattlePoint(rewardItem) ), "count2", ANNUALIZED.Convert(System.Math.Abs(nItemBattlePoint)) );
		}
		else if ( nItemBattlePoint < 0 )
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "3676" ), "count", ANNUALIZED.Convert( NrTSingleton<ItemManager>.Instance.getBattlePoint(rewardItem) ), "count2", ANNUALIZED.Convert(System.Math.Abs(nItemBattlePoint)) );
		}
		else
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "3677" ), "count", ANNUALIZED.Convert( NrTSingleton<ItemManager>.Instance.getBattlePoint(rewardItem) ) );
		}
		
		m_LB_ItemBattlePoint2.SetText( strText );
		m_LB_ItemBattlePoint2.Visible = true;
		m_LB_ItemBattlePoint1.Visible = true;
				
		if (!NrTSingleton<ContentsLimitManager>.Instance.IsRuneEssenceLimit()) //룬 추출 재료 (추출의 구슬)
		{
			// Protection is offered only from DOWN_SKILLLEVEL upward; its toggle is restored from
			// isRuneExtractCheck.
			if ( m_nSkillLevel >= DOWN_SKILLLEVEL)
			{
				m_CB_01.Visible = true;
				if (isRuneExtractCheck)
				{
					m_CB_01.SetToggleState(1);
				}
				else
				{
					m_CB_01.SetToggleState(0);
				}
				m_DT_RuneExtract.Visible = true;
				m_DT_RuneExtractBox.Visible = true;
				strText = string.Empty;
				float nResearchPropotion = NrTSingleton<EventLimitManager>.Instance.GetEventPlayeTimeProportion(eEVENTLIMIT.EVENTLIMIT_ITEM_REINFORCE);
				if (nResearchPropotion > 0.0f)
				{
					nResearchPropotion *= 0.01f;
				}
				else
				{
					nResearchPropotion = 1.0f;
				}
				// The protection count is nProtectitem_num scaled by the same event proportion as
				// the other costs.
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("571"), "Count", System.Math.Round(reinforceInfo.nProtectitem_num * nResearchPropotion));
				m_LB_RuneExtractNum.SetText(strText);
				m_LB_RuneExtractNum.Visible = true;
				m_LB_RuneExtractNumNotice.Visible = true;
			}
			else
			{
				m_CB_01.Visible = false;
				m_LB_RuneExtractNum.Visible = false;
				m_LB_RuneExtractNumNotice.Visible = false;
				m_DT_RuneExtract.Visible = false;
				m_DT_RuneExtractBox.Visible = false;
			}
		}
		//확인버튼 활성화
		m_Button_confirm.SetEnabled( false );
		//도전과제에서 열렸으면 항상 활성화
		if( base.WindowID == (int)G_ID.RUNEEVOLUTION_CHALLENGEQUEST_DLG )
		{
			m_Button_confirm.SetEnabled( true );
		}
		else
		if( CheckReinforceNeedItem( m_nGroupUnique, m_nSkillLevel ) == true )
		{
			m_Button_confirm.SetEnabled( true );
		}

		// Stored for the auto-range code, which measures the range from this level.
		m_CurrentSkillLevel = m_nSkillLevel;
		if (m_bAutoMode == false)
		{

			// 최고 스킬 레벨
			m_MaxAutoCount = CheckMaxAutoReinforceNeedItem() - m_CurrentSkillLevel;
			
			// 조건에 따라서 1회만 가능하도록 셋팅
			if( DOWN_SKILLLEVEL < (m_CurrentSkillLevel + m_MaxAutoCount) && m_CB_01.Visible && !m_CB_01.IsChecked() && m_MaxAutoCount > 0)
				m_MaxAutoCount = 1;

			// The count starts at 1 when any step is affordable, else 0.
			SetOpenItemNum( (m_MaxAutoCount > 0 ) ? 1 : 0);
		}
	}

	/// <summary>
	/// Checks one step's costs, scaled by the event proportion, against what the player holds; it
	/// shows a marker for each shortage and returns whether all are met. With RuneStonCheck, a
	/// checked protection option whose items are short returns false at once and records the
	/// protection unique.
	/// </summary>
	public bool CheckReinforceNeedItem( int GroupUnique, int SkillLevel ,bool RuneStonCheck = false)
	{
		bool bOK = true;
		int nItemCount = 0;
		int nNeedItemCount = 0;
		long nMoney = 0;

		//요구되는 아이템 수를 파악
		ITEMSKILLREINFORCE reinforceInfo = NrTSingleton<ITEMSKILLREINFORCE_Manager>.Instance.GetItemskillReinforceData(GroupUnique, SkillLevel);

		for(int i = 0 ; i < NEEDSLOTNUM ; ++i)
		{
			m_LB_Nope[i].Visible = false;
			m_DT_NopeBG[i].Visible = false;
		}

		//아이템 보강정보
		float nProportion = NrTSingleton<EventLimitManager>.Instance.GetEventPlayeTimeProportion(eEVENTLIMIT.EVENTLIMIT_ITEM_REINFORCE);
		if( nProportion > 0.0f )
		{
			nProportion *= 0.01f;
		}
		else
		{
			nProportion = 1.0f;
		}

		// Marker 0 is the first material, marker 1 gold, marker 2 the second material.
		// m_nNeedItemUnique keeps the last shortage in that order: lacking both gold and the
		// second material leaves the second material's unique.
		nItemCount = NkUserInventory.GetInstance().GetItemCnt( reinforceInfo.nNeedItem_Unique[0] );
		nNeedItemCount = reinforceInfo.nNeedItem_num[0];
		if ( Mathf.Round(nNeedItemCount * nProportion) > nItemCount )
		{
			m_LB_Nope[0].Visible = true;
			m_DT_NopeBG[0].Visible = true;
			bOK = false;

			m_nNeedItemUnique = reinforceInfo.nNeedItem_Unique[0];
		}

		nMoney = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money;
		nNeedItemCount = reinforceInfo.nNeedGold;
		if ( System.Math.Round( nNeedItemCount * nProportion ) > nMoney )
		{
			m_LB_Nope[1].Visible = true;
			m_DT_NopeBG[1].Visible = true;
			bOK = false;

			m_nNeedItemUnique = 0; //gold
		}										

		nItemCount = NkUserInventory.GetInstance().GetItemCnt( reinforceInfo.nNeedItem_Unique[1] );
		nNeedItemCount = reinforceInfo.nNeedItem_num[1];
		if ( Mathf.Round(nNeedItemCount * nProportion) > nItemCount )
		{
			m_LB_Nope[2].Visible = true;
			m_DT_NopeBG[2].Visible = true;
			bOK = false;

			m_nNeedItemUnique = reinforceInfo.nNeedItem_Unique[1];
		}

		if (RuneStonCheck)
		{
			//추가 정련석 1개가 있지만 체크를 하지 않았을 경우, 
			nItemCount = NkUserInventory.GetInstance().GetItemCnt(reinforceInfo.nProtectitem_Unique);
			nNeedItemCount = reinforceInfo.nProtectitem_num;
			// A table count of 0 means no protection item is needed, so that case cannot fail
			// here.
			if (m_CB_01.Visible && m_CB_01.IsChecked() && reinforceInfo.nProtectitem_num != 0 && Mathf.Round(nNeedItemCount * nProportion) > nItemCount)
			{
				m_nNeedItemUnique = reinforceInfo.nProtectitem_Unique;
				return false;
			}
		}

		return bOK;
	}

	/// <summary>
	/// Adds one step's costs to running totals passed by ref and checks each total against current
	/// holdings, so calling it for successive levels tests whether the whole series is affordable.
	/// It returns false at the first short total, before later totals are added. Table amounts are
	/// used as they are.
	/// </summary>
	private bool CheckAutoReinforceNeedItem(int skillLevel, ref int NeedItem1, ref int NeedItem2, ref long NeedGold, ref int NeedRunStone)
	{
		int nItemCount = 0;
		long nMoney = 0;
		ITEMSKILLREINFORCE reinforceInfo = NrTSingleton<ITEMSKILLREINFORCE_Manager>.Instance.GetItemskillReinforceData(m_nGroupUnique, skillLevel);
		// No table row for this level ends the series.
		if (reinforceInfo == null)
			return false;

		nItemCount = NkUserInventory.GetInstance().GetItemCnt(reinforceInfo.nNeedItem_Unique[0]);
		NeedItem1 = NeedItem1 + reinforceInfo.nNeedItem_num[0];
		if (NeedItem1 > nItemCount)
			return false;

		nMoney = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money;
		NeedGold = NeedGold + reinforceInfo.nNeedGold;
		if (NeedGold > nMoney)
			return false;

		nItemCount = NkUserInventory.GetInstance().GetItemCnt(reinforceInfo.nNeedItem_Unique[1]);
		NeedItem2 = NeedItem2 + reinforceInfo.nNeedItem_num[1];
		if (NeedItem2 > nItemCount)
			return false;

		// Protection items count only while the checkbox is visible and checked.
		if (m_CB_01.Visible && m_CB_01.IsChecked())
		{
			nItemCount = NkUserInventory.GetInstance().GetItemCnt(reinforceInfo.nProtectitem_Unique);
			NeedRunStone = NeedRunStone + reinforceInfo.nProtectitem_num;
			if (reinforceInfo.nProtectitem_num != 0 && NeedRunStone > nItemCount)
				return false;
		}

		return true;
	}

	/// <summary>
	/// Returns the highest level reachable in one series, using running totals. Below NO_RUN_MAX
	/// the walk stops at DOWN_SKILLLEVEL inclusive and a failure at level i returns i - 1; from
	/// NO_RUN_MAX it runs toward MAX_SKILLLEVEL and a failure at i returns i. Callers subtract the
	/// current level to get m_MaxAutoCount.
	/// </summary>
	public int CheckMaxAutoReinforceNeedItem()
	{	
		int nitemCount = 0;
		int nitemCount2 = 0;
		int nRunStoneCount = 0;
		long nMoney = 0;

		if(m_nSkillLevel < NO_RUN_MAX)
		{
			// Example: level 7, DOWN 9, affordable through 8 but not 9 returns 8, a range of 1;
			// failing at 7 returns 6, a range of -1 that callers treat as none.
			for (int i = m_nSkillLevel ; i <= DOWN_SKILLLEVEL ; ++i)
			{
				if (CheckAutoReinforceNeedItem(i, ref nitemCount, ref nitemCount2, ref nMoney, ref nRunStoneCount) == false)
				{
					return i - 1;
				}
			}
			return DOWN_SKILLLEVEL;
		}
		else
		{
			// Example: level 12, cap 15, failing on level 14 returns 14, a range of 2; with no
			// failure it returns 15.
			for (int i = m_nSkillLevel; i < MAX_SKILLLEVEL; ++i)
			{
				if (CheckAutoReinforceNeedItem(i, ref nitemCount, ref nitemCount2, ref nMoney, ref nRunStoneCount) == false)
				{
					return i;
				}
			}
			return MAX_SKILLLEVEL;
		}
	}

	/// <summary>
	/// Totals the protection items needed from the current level to m_WishMaxSkill, with the same
	/// bounds as CheckMaxAutoReinforceNeedItem, stopping at the first unaffordable step; the total
	/// holds whatever was added before the stop. OnReinforceConfirm puts this number into the
	/// confirmation text.
	/// </summary>
	public int CheckWishAutoReinfoceNeedRuneStone()
	{
		int nitemCount = 0;
		int nitemCount2 = 0;
		int nRunStoneCount = 0;
		long nMoney = 0;

		if (m_nSkillLevel < NO_RUN_MAX)
		{
			for (int i = m_nSkillLevel; i <= m_WishMaxSkill; ++i)
			{
				if (CheckAutoReinforceNeedItem(i, ref nitemCount, ref nitemCount2, ref nMoney, ref nRunStoneCount) == false)
				{
					return nRunStoneCount;
				}
			}
		}
		else
		{
			for (int i = m_nSkillLevel; i < m_WishMaxSkill; ++i)
			{
				if (CheckAutoReinforceNeedItem(i, ref nitemCount, ref nitemCount2, ref nMoney, ref nRunStoneCount) == false)
				{
					return nRunStoneCount;
				}
			}
		}
		return nRunStoneCount;
	}

	/// <summary>
	/// Handles the confirm press: defers to the challenge-quest dialog when it is open; otherwise
	/// checks every cost again, reports each shortage as a system message, then either starts the
	/// effect at once or asks first, depending on the current level.
	/// </summary>
	public void OnReinforceConfirm( IUIObject obj )
	{
		if ( m_SelectItem == null ) return ;

		// In the challenge flow that dialog handles the press, and an event trigger records which
		// button of which window was clicked.
		RuneEvolution_Dlg_ChallengeQuest form = NrTSingleton< UnityForms.FormsManager >.Instance.GetForm( G_ID.RUNEEVOLUTION_CHALLENGEQUEST_DLG ) as RuneEvolution_Dlg_ChallengeQuest;
		if( form != null )
		{
			form.OnReinforceConfirm();
			form.HideUIGuide(0);
			NrTSingleton<EventConditionHandler>.Instance.ButtonClick.Value.Set(((G_ID)this.WindowID).ToString(), obj.gameObject.name);
			NrTSingleton<EventConditionHandler>.Instance.ButtonClick.OnTrigger();
			return;
		}
		
		int nGroupUQ = NrTSingleton<ItemManager>.Instance.GetItemQuailtyLevel(m_SelectItem.m_nItemUnique);

		int nLevel = 0;
		// 영급 이상의 아이템인지 판별
		bool bHeroItem = false;
		ITEMINFO pBaseItemInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(m_SelectItem.m_nItemUnique);
		if (pBaseItemInfo.IsItemATB(((long)GAME.iTEM_ATTRIBUTE.EPIC_ITEM)) || pBaseItemInfo.IsItemATB(((long)GAME.iTEM_ATTRIBUTE.HERO_ITEM)) )
			bHeroItem = true;

		if( bHeroItem )
			nLevel = m_SelectItem.m_nOption[(int)eITEMOPTION.OPTION_SKILL_LEVEL_2];		
		else
			nLevel = m_SelectItem.m_nOption[(int)eITEMOPTION.OPTION_SKILL_LEVEL];
				
		ITEMSKILLREINFORCE reinforceInfo = NrTSingleton<ITEMSKILLREINFORCE_Manager>.Instance.GetItemskillReinforceData(nGroupUQ, nLevel);
		if ( reinforceInfo == null )
		{
			return;
		}

		//조건이 부족하면 문자열을 얻는다.
		string strText = string.Empty;
		GAME.ITEM	pItemInfo = null;
		ITEMINFO	pInfo = null;
		bool bError = true;

		//아이템 보강정보
		float nProportion = NrTSingleton<EventLimitManager>.Instance.GetEventPlayeTimeProportion(eEVENTLIMIT.EVENTLIMIT_ITEM_REINFORCE);
		if( nProportion > 0.0f )
		{
			nProportion *= 0.01f;
		}
		else
		{
			nProportion = 1.0f;
		}

		//서버아이템 확인 ( 1 )
		pItemInfo = NkUserInventory.GetInstance().GetFirstItemByUnique( reinforceInfo.nNeedItem_Unique[0] );
		// Checks the total of the material across all stacks, not only the first stack found.
		if ( pItemInfo == null || (pItemInfo != null && Mathf.Round( reinforceInfo.nNeedItem_num[0] * nProportion ) > NkUserInventory.GetInstance().GetItemCnt( reinforceInfo.nNeedItem_Unique[0] )) )
		{
			// The message names MATERIAL_UNIQUE_1, while the check above uses the table's unique.
			pInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo( this.MATERIAL_UNIQUE_1 );
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "213" ), "targetname", NrTSingleton<NrTextMgr>.Instance.GetTextFromItem( pInfo.m_strTextKey ) );	// 신비의 아이템이 부족합니다.
			Main_UI_SystemMessage.ADDMessage( strText );
			bError = false;
		}

		if( bHeroItem )
		{
			//서버아이템 확인 ( 2 )
			pItemInfo = NkUserInventory.GetInstance().GetFirstItemByUnique( reinforceInfo.nNeedItem_Unique[1] );
			if ( pItemInfo == null || (pItemInfo != null && Mathf.Round( reinforceInfo.nNeedItem_num[1] * nProportion ) > NkUserInventory.GetInstance().GetItemCnt( reinforceInfo.nNeedItem_Unique[1] )) )
			{
				// The second material is checked only for EPIC and HERO items, matching what
				// SendReinforceSet displays.
				pInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo( this.MATERIAL_UNIQUE_2 );
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "213" ), "targetname", NrTSingleton<NrTextMgr>.Instance.GetTextFromItem( pInfo.m_strTextKey ) );	// 신비의 가루가 부족합니다.
				Main_UI_SystemMessage.ADDMessage( strText );
				bError = false;
			}
		}
			

		if (m_CB_01.Visible )
		{
			if (m_CB_01.IsChecked() )
			{
				pItemInfo = NkUserInventory.GetInstance().GetFirstItemByUnique(reinforceInfo.nProtectitem_Unique);
				if (pItemInfo == null || (pItemInfo != null && Mathf.Round(reinforceInfo.nProtectitem_num * nProportion) > NkUserInventory.GetInstance().GetItemCnt(reinforceInfo.nProtectitem_Unique)))
				{
					pInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(this.MATERIAL_UNIQUE_3);
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("213"), "targetname", NrTSingleton<NrTextMgr>.Instance.GetTextFromItem(pInfo.m_strTextKey));
					Main_UI_SystemMessage.ADDMessage(strText);
					bError = false;
				}
			}
		}

		//서버돈 확인
		NrMyCharInfo pUserInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		// Gold is checked after the items; each failing check adds its own message before the
		// single return below.
		if ( Mathf.Round( reinforceInfo.nNeedGold * nProportion ) > pUserInfo.m_Money )
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "213" ), "targetname", NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "676" ) );
			Main_UI_SystemMessage.ADDMessage( strText );
			bError = false;
		}
		
		if ( !bError ) return;
		
		// Thresholds come from constants; for normal items DOWN_SAVEMAX is the normal level cap,
		// and EPIC and HERO items read their own three constants instead.
		int DOWN_MIN, DOWN_SAVEMIN, DOWN_SAVEMAX;
		DOWN_MIN = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.ITEM_SKILLLEARN_NORMAL_DOWN_MIN);
		DOWN_SAVEMIN = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.ITEM_SKILLLEARN_NORMAL_DOWN_SAVEMIN);
		DOWN_SAVEMAX = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.ITEM_SKILLLEARN_NORMAL_MAX);

		if( bHeroItem )
		{
			DOWN_MIN = (int)COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.ITEM_SKILLLEARN_SPECIAL_DOWN_MIN);
			DOWN_SAVEMIN = (int)COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.ITEM_SKILLLEARN_SPECIAL_DOWN_SAVEMIN);
			DOWN_SAVEMAX = (int)COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.ITEM_SKILLLEARN_SPECIAL_DOWN_SAVEMAX);
		}


		// Below DOWN_MIN the effect starts without a prompt.
		if (nLevel < DOWN_MIN )
		{
			ReinforceEffect(null);
		}
		else
		{
			// With protection checked, the prompt shows the protection count: the series total
			// when a target above the current level is set, else this step's table count.
			if (m_CB_01.IsChecked() )
			{
				if (m_WishMaxSkill > nLevel)
				{
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("284"), "count", CheckWishAutoReinfoceNeedRuneStone());
				}
				else
				{
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("284"), "count", reinforceInfo.nProtectitem_num);
				}
				// ReinforceEffect is passed as the message box callback, so the effect starts from
				// the box rather than here.
				NrTSingleton<UnityForms.FormsManager>.Instance.ShowMessageBox(NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("280"), strText, eMsgType.MB_OK_CANCEL, ReinforceEffect);
			}
			else if (nLevel >= DOWN_MIN && nLevel < DOWN_SAVEMIN )
			{
				// From DOWN_MIN up to below DOWN_SAVEMIN, with protection unchecked, this warning
				// is shown before starting.
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox( "281" ) );
				NrTSingleton<UnityForms.FormsManager>.Instance.ShowMessageBox( NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox( "280" ), strText, eMsgType.MB_OK_CANCEL, ReinforceEffect );
			}
			else if ( nLevel >= DOWN_SAVEMIN && nLevel < DOWN_SAVEMAX )
			{
				// From DOWN_SAVEMIN up to below DOWN_SAVEMAX a different warning is shown, and
				// normal items get an extra line; levels at or above DOWN_SAVEMAX with protection
				// unchecked match no branch and start nothing.
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox( "282" ) );
				if( !bHeroItem )
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("400"));
					
				NrTSingleton<UnityForms.FormsManager>.Instance.ShowMessageBox( NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox( "280" ), strText, eMsgType.MB_OK_CANCEL, ReinforceEffect );
			}
		}
	}
	
	/// <summary>
	/// Picks a color key from m_nSkillLevel: 10 and below, 11 to 20, and above 20. Level 15 gets
	/// the middle color, and the rate labels are prefixed with it.
	/// </summary>
	public string GetTextColor()
	{
		if(m_nSkillLevel <= 10)
		{
			return NrTSingleton<CTextParser>.Instance.GetTextColor("2002");
		}
		else if(m_nSkillLevel > 10 && m_nSkillLevel <= 20)
		{
			return NrTSingleton<CTextParser>.Instance.GetTextColor("1107");
		}
		else if(m_nSkillLevel > 20)
		{
			return NrTSingleton<CTextParser>.Instance.GetTextColor("1106");
		}
		return string.Empty;
	}

	/// <summary>
	/// Ignores a click on the panel already shown; otherwise the panel index becomes m_showtype and
	/// ShowTypeBG reloads the view.
	/// </summary>
	public void OnClickTab(IUIObject obj)
	{
		UIPanelTab tabInfo = obj as UIPanelTab;

		if (tabInfo.panel.index == tabInfo.panelManager.CurrentPanel.index)
			return;

		m_showtype = (SHOWTYPE)tabInfo.panel.index;
	
		if( m_showtype == SHOWTYPE.SOLDER )
			initSolShow();
		else
			initInvenShow();


		ShowTypeBG();
	}	

	/// <summary>
	/// Resets the panel and selects the item stored in the inventory row's Data by SetItemColum.
	/// </summary>
	public void	OnItemClick( IUIObject obj )
	{
		SelectInit();

		if ( m_showtype == SHOWTYPE.ITEM ||  m_showtype == SHOWTYPE.SOLITEM )
		{
			if( null == m_NLB_RuneInvenList.SelectedItem ) return ;
			GAME.ITEM Info = (GAME.ITEM)( (UnityForms.ListBoxItem)m_NLB_RuneInvenList.SelectedItem ).Data;
			SelectItem( Info );
		}

		// The challenge-quest dialog, when open, hides its guide and gets a click event for this
		// selection.
		RuneEvolution_Dlg_ChallengeQuest form = NrTSingleton< UnityForms.FormsManager >.Instance.GetForm( G_ID.RUNEEVOLUTION_CHALLENGEQUEST_DLG ) as RuneEvolution_Dlg_ChallengeQuest;
		if( form != null )
		{
			form.HideUIGuide(0);
			NrTSingleton<EventConditionHandler>.Instance.ButtonClick.Value.Set(((G_ID)this.WindowID).ToString(), obj.gameObject.name);
			NrTSingleton<EventConditionHandler>.Instance.ButtonClick.OnTrigger();
		}
	}

	/// <summary>
	/// Ignores null; otherwise records the current m_SolID as owner and redraws the panel for the
	/// item.
	/// </summary>
	public void SelectItem( GAME.ITEM info )
	{
		if ( info != null)
		{
			m_SelectItem = info;
			m_SelectItemSol = m_SolID;	
			SendReinforceSet( m_SelectItem );
		}
		return ;
	}

	/// <summary>
	/// Clears the selection and redraws the chosen soldier's slots through SolEquipItem.
	/// </summary>
	public void OnSolClick( IUIObject obj )
	{
		SelectInit();
		m_SelectItem = null;
		// 요원 정보
		if ( m_showtype == SHOWTYPE.SOLDER )
		{
			NkSoldierInfo Info = (NkSoldierInfo)((UnityForms.ListBoxItem)m_NLB_RuneSolList.SelectedItem).Data;
			if( Info != null )
			{
				m_SolID = Info.GetSolID();
				SolEquipItem();
			}
		}
	}

	/// <summary>
	/// Sets which soldier's equipment the slot views show; it does not redraw them.
	/// </summary>
	public void SetSolID( long solID )
	{
		m_SolID = solID;	//보강할 아이템 솔아이디.
	}

	/// <summary>
	/// Opens the help list at the REINFORCE entry.
	/// </summary>
	void ClickHelp( IUIObject obj )
	{
		GameHelpList_Dlg helpForm = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm( G_ID.GAMEHELP_LIST_DLG ) as GameHelpList_Dlg;
		if ( helpForm != null )
		{
			helpForm.SetViewType( eHELP_LIST.REINFORCE.ToString() );
		}
	}

	/// <summary>
	/// Shows the tooltip of a copy raised one level, passing the current item for comparison; if
	/// the copy is not valid the current item is shown alone.
	/// </summary>
	public void OnItemInfo( IUIObject obj )
	{
		if( m_SelectItem == null )
			return;

		bool bHeroItem = false;
		GAME.ITEM ResultItem = new GAME.ITEM();
		ResultItem.Set( m_SelectItem );
		
		ITEMINFO pItemInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(ResultItem.m_nItemUnique);

		if( pItemInfo.IsItemATB(((long)GAME.iTEM_ATTRIBUTE.EPIC_ITEM)) || pItemInfo.IsItemATB(((long)GAME.iTEM_ATTRIBUTE.HERO_ITEM)) )
			bHeroItem = true;

		if( bHeroItem )
		{
			ResultItem.m_nOption[ (int)eITEMOPTION.OPTION_SKILL_LEVEL_2 ]++;
		}
		else
		{
			ResultItem.m_nOption[ (int)eITEMOPTION.OPTION_SKILL_LEVEL ]++;
		}

		if ( ResultItem != null && ResultItem.IsValid() )
		{
			Protocol_Item.Item_ShowItemInfo( (G_ID)WindowID, ResultItem, Vector3.zero, m_SelectItem, 0);
		}
		// 아이템 정보가 없으면 셋팅된 아이템 정보만 보여준다
		else
		{
			Protocol_Item.Item_ShowItemInfo( (G_ID)WindowID, m_SelectItem );
		}
	}

	/// <summary>
	/// Disables confirm and starts loading the white-out effect bundle; SetActionItemSkill runs
	/// when it is ready and arms the timer Update uses to send the request.
	/// </summary>
	public void ReinforceEffect( object a_oObject )
	{
		m_Button_confirm.SetEnabled( false );

		string szStrType = string.Format("{0}", "effect/instant/fx_whiteout_ui" + NrTSingleton<UIDataManager>.Instance.AddFilePath );
		TsBundle.WWWItem item = TsBundle.Holder.TryGetOrCreateBundle( szStrType + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName );
		item.SetItemType( TsBundle.ItemType.ITEMTYPE_FX );		
		item.SetCallback( SetActionItemSkill);
		TsImmortal.bundleService.RequestDownloadCoroutine( item, TsBundle.DownGroup.GROUP_UI, true );
       
	}

	/* 실제로 이 아이템을 정련해 달라고 서버로 보낸다. */
	public void SendReinforceDataToServer( byte byAutoMode = 0 )
	{
		// Fields come from the selected item's position and unique and from m_SelectItemSol, which
		// is 0 for inventory items.
		PROTOCOL.GAME.GS_ITEMSKILL_REINFORCE_REQ pPacket = new PROTOCOL.GAME.GS_ITEMSKILL_REINFORCE_REQ();
		
		pPacket.RepairType		= 0;
		pPacket.SrcPosType		= m_SelectItem.m_nPosType;
		pPacket.SrcItemPos		= m_SelectItem.m_nItemPos;			
		pPacket.SrcItemUnique	= m_SelectItem.m_nItemUnique;
		pPacket.SolID			= m_SelectItemSol;
		// Protection is requested from the checkbox state at send time.
		if (m_CB_01.IsChecked())
		{
			pPacket.i8UseProtectitem = 1;
		}
		else
		{
			pPacket.i8UseProtectitem = 0;
		}

        pPacket.i8AutoMode = byAutoMode;

		// 0 for NORMAL, 1 for ACCUMULATE.
		pPacket.i8AgitNpc = (byte)m_reinforcetype;
		
		Debug.Log("dbg SendReinforceDataToServer -GS_ITEMSKILL_REINFORCE_REQ-" );
		Debug.Log("dbg pPacket.RepairType=" + pPacket.RepairType + " pPacket.SrcPosType=" + pPacket.SrcPosType + " pPacket.SrcItemPos=" + pPacket.SrcItemPos + " pPacket.SrcItemUnique=" + pPacket.SrcItemUnique + " pPacket.SolID=" + pPacket.SolID + " pPacket.i8UseProtectitem ="+pPacket.i8UseProtectitem);
		
		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ITEMSKILL_REINFORCE_REQ, pPacket);

		// The copy is made after sending, from m_SelectItem as it is now, and exposed through
		// SendItem.
		m_SendItem = null;
		m_SendItem = new GAME.ITEM();
		m_SendItem.Set( m_SelectItem );
	}
	
	/// <summary>
	/// Sets the count and target, then moves the slider to count over maximum: 1 of 4 gives 0.25.
	/// m_OldAutoCount takes the same value, so Update does not recompute the count from the slider
	/// it just set.
	/// </summary>
	private void SetOpenItemNum( int num )
	{
		this.m_AutoCount = num;
		m_WishMaxSkill = m_AutoCount + m_CurrentSkillLevel;

		float fNum = 0;
		if (m_MaxAutoCount != 0)
			fNum = (float)((float)this.m_AutoCount / 100f * (100f / (float)m_MaxAutoCount));
		m_HSliderScroll.defaultValue = fNum;
		m_HSliderScroll.Value = fNum;
		m_OldAutoCount = fNum;
		SetAutoModeLabel();
	}

	/// <summary>
	/// Blocked while protection is offered but unchecked, since the range is then held to one step;
	/// the button only lowers the count while it is above 1.
	/// </summary>
	void OnValueMinus( IUIObject obj )
	{
		if(m_CB_01.Visible && !m_CB_01.IsChecked())
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1173"));
			return;
		}

		if( this.m_AutoCount > 1 )
		{
			this.m_AutoCount--;
			SetOpenItemNum( this.m_AutoCount );
		}
	}

	/// <summary>
	/// Same block; the button only raises the count while it is below m_MaxAutoCount.
	/// </summary>
	void OnValueAdd( IUIObject obj )
	{
		if(m_CB_01.Visible && !m_CB_01.IsChecked())
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1173"));
			return;
		}

		if( this.m_AutoCount < m_MaxAutoCount )
		{
			this.m_AutoCount++;
			SetOpenItemNum( this.m_AutoCount );
		}
	}

	public long GetItemSelectSolID()
	{
		return m_SelectItemSol;
	}

	#region CompareItemLevel
	/// <summary>
	/// Orders higher quality first, then higher rank, then higher minimum use level, and items
	/// equal on all three by ascending unique. Two items of equal quality and rank with limits 40
	/// and 30 put the 40 item first.
	/// </summary>
	private int CompareItemLevel( GAME.ITEM a, GAME.ITEM b )
	{
		// gitem table
		ITEMINFO pItemA = NrTSingleton<ItemManager>.Instance.GetItemInfo( a.m_nItemUnique );
		ITEMINFO pItemB = NrTSingleton<ItemManager>.Instance.GetItemInfo( b.m_nItemUnique );

		// 1) item등급 2) item 강화도 3) 착용제한레벨 4) 유니크
		if( pItemA.m_nQualityLevel != pItemB.m_nQualityLevel )
			return -( pItemA.m_nQualityLevel.CompareTo( pItemB.m_nQualityLevel ) );
		else if( a.GetRank() != b.GetRank() )
			return -(a.GetRank().CompareTo( b.GetRank() ));

		int iItemLvLimitA = NrTSingleton<ItemManager>.Instance.GetUseMinLevel( a );
		int iItemLvLimitB = NrTSingleton<ItemManager>.Instance.GetUseMinLevel( b );

		if( iItemLvLimitA == iItemLvLimitB )
			return a.m_nItemUnique.CompareTo( b.m_nItemUnique );

		return -( iItemLvLimitA.CompareTo( iItemLvLimitB )  );
	}
	#endregion

	#region SetItemColum
	/// <summary>
	/// Fills one inventory row: column 3 the item, 4 its rank name, 6 the skill name with its level
	/// when the skill exists, 7 battle point, 8 a tooltip label, and 10 to 12 cleared. The item
	/// goes into Data, which OnItemClick reads back.
	/// </summary>
	protected void SetItemColum( GAME.ITEM itemdata, int pos, ref UnityForms.NewListItem item )
	{
		System.Text.StringBuilder		strText = new System.Text.StringBuilder();

		string							strSkillText	= string.Empty;
		bool							bHeroItem		= false;
		int 							nBaseValue		= 0;
		int                         	minL            = 0;
		int                         	maxL            = 0;
		int								skillLevel		= 0;
		int								skillID			= 0;
		int 							nMaximumLevel	= 0;
		GAME.eITEM_PART				itemPart;

		// 강화된 아이템인지 표시
		string	strRankName = NrTSingleton<ItemManager>.Instance.GetRankColorName(itemdata);
		
		ITEMINFO pItemInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(itemdata.m_nItemUnique);

		item.SetListItemData( 3, itemdata, true, null, null );
		item.SetListItemData(4, strRankName, null, null, null);

		if( pItemInfo.IsItemATB(((long)GAME.iTEM_ATTRIBUTE.EPIC_ITEM)) || pItemInfo.IsItemATB(((long)GAME.iTEM_ATTRIBUTE.HERO_ITEM)) )
			bHeroItem = true;

		if ( bHeroItem )
		{
			skillLevel		= itemdata.m_nOption[(int)eITEMOPTION.OPTION_SKILL_LEVEL_2];
			skillID			= itemdata.m_nOption[(int)eITEMOPTION.OPTION_SKILL_ID_2];
		}
		else
		{
			skillLevel		= itemdata.m_nOption[(int)eITEMOPTION.OPTION_SKILL_LEVEL];	
			skillID			= itemdata.m_nOption[(int)eITEMOPTION.OPTION_SKILL_ID];
		}

		BATTLESKILL_BASE	sBaseInfo = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase( skillID );
		if( sBaseInfo != null )
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strSkillText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "1292" ), "skillname", NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( sBaseInfo.m_strTextKey ), "skilllevel", skillLevel );	// 스킬 +X
			item.SetListItemData(6, strSkillText, null, null, null);
		}
		
		strText.Remove(0, strText.Length);
			
		itemPart = NrTSingleton<ItemManager>.Instance.GetItemPartByItemUnique( itemdata.m_nItemUnique );
	
		if( itemPart == GAME.eITEM_PART.ITEM_PART_WEAPON )
		{
			nBaseValue		= Protocol_Item.Get_Min_Damage( itemdata );
			minL			= Tooltip_Dlg.GetOptionValue( itemdata, nBaseValue, 1 );
			
			nBaseValue		= Protocol_Item.Get_Max_Damage( itemdata );
			maxL			= Tooltip_Dlg.GetOptionValue( itemdata, nBaseValue, 1 );
			
			strText.Append( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "242" ) + NrTSingleton<UIDataManager>.Instance.GetString( " ", minL.ToString(), " ~ ", maxL.ToString() ) );
			//공격력
		}
		else if( itemPart == GAME.eITEM_PART.ITEM_PART_ARMOUR )
		{
			nBaseValue		= Protocol_Item.Get_Defense( itemdata );	
			nMaximumLevel	= Tooltip_Dlg.GetOptionValue( itemdata, nBaseValue, 2 );
				
			strText.Append( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "243" ) + NrTSingleton<UIDataManager>.Instance.GetString( " ", nMaximumLevel.ToString() ));
		}

		item.SetListItemData(7, (ANNUALIZED.Convert(NrTSingleton<ItemManager>.Instance.getBattlePoint(itemdata))).ToString(), null, null, null);
		item.SetListItemData(8, NrTSingleton<NrTextMgr>.Instance.GetTextFromToolTip("10"), null, null, null);

		item.SetListItemData(10, false);
		item.SetListItemData(11, false);
		item.SetListItemData(12, false );
		item.Data = itemdata;
	}

	/// <summary>
	/// Refills m_SolSortList for the current filter and sorts it; under MYOWNER the leader is moved
	/// to the front. With no person info the previous list is kept.
	/// </summary>
	private void MakeSolListAndSort()
	{
		NrPersonInfoUser kPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		if ( null == kPersonInfo ) return;

		m_SolSortList.Clear();

		switch( m_nSearch_SolPosType ) 
		{
		case (int)eSOLSORT_TYPE.SOLSORT_TYPE_MYOWNER:
			// Under MYOWNER the SOLSORT_BATTLE sort narrows to battle positions; any other sort
			// adds GACHA positions.
			if(m_eSolSortType == eSOL_LIST_SORT.SOLSORT_BATTLE )
			{
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSolList( out m_SolSortList, new GAME.eSOL_POSTYPE[]{ GAME.eSOL_POSTYPE.SOLPOS_TYPE_BATTLE });
			}
			else
			{
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSolList( out m_SolSortList, new GAME.eSOL_POSTYPE[]{ GAME.eSOL_POSTYPE.SOLPOS_TYPE_BATTLE, GAME.eSOL_POSTYPE.SOLPOS_TYPE_GACHA });
			}
			break;
		case (int)eSOLSORT_TYPE.SOLSORT_TYPE_LEADER:
			NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSolList( out m_SolSortList, new GAME.eSOL_POSTYPE[]{ GAME.eSOL_POSTYPE.SOLPOS_TYPE_BATTLE });
			break;
		case (int)eSOLSORT_TYPE.SOLSORT_TYPE_RESERVE:
			NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSolList( out m_SolSortList, new GAME.eSOL_POSTYPE[]{ GAME.eSOL_POSTYPE.SOLPOS_TYPE_GACHA });
			break;
		}

		SolListTool.Sort( ref m_SolSortList, m_eSolSortType );
		if( m_nSearch_SolPosType == (int)eSOLSORT_TYPE.SOLSORT_TYPE_MYOWNER )
			SolListTool.SetLeaderSolFirst(ref m_SolSortList);
	}

	/// <summary>
	/// Fills a soldier row: event heroes get the event mark in column 0 instead of the frame and
	/// info in columns 3 and 4. Name, level over max level, a label and fight power follow, and the
	/// soldier goes into Data for OnSolClick.
	/// </summary>
	private void SetSolColum( int pos, ref UnityForms.NewListItem item )
	{
		if( m_SolSortList.Count <= pos ) return;

		if( m_SolSortList[pos] == null )
		{
			TsLog.Log("m_SolSortList[pos] == null");
			return;
		}

		var eventHeroData = NrTSingleton<NrTableEvnetHeroManager>.Instance.GetEventHeroCharCode(m_SolSortList[pos].GetCharKind(), m_SolSortList[pos].GetGrade());
		if (eventHeroData != null)
		{
			item.SetListItemData(0, "Win_I_EventSol");
			item.EventMark = true;
		}
		else
		{
			UIBaseInfoLoader legendFrame = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendFrame(m_SolSortList[pos]);
			if (legendFrame != null)
				item.SetListItemData(3, legendFrame);
			else
				item.SetListItemData(3, true);

			item.SetListItemData(4, m_SolSortList[pos].GetListSolInfo(false), true, null, null);
		}
		
		item.SetListItemData(2, m_SolSortList[pos].GetName());	// name
		item.Data = m_SolSortList[pos];

		string strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("167");
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, strText, "count1", m_SolSortList[pos].GetLevel(), "count2", m_SolSortList[pos].GetSolMaxLevel() );
		item.SetListItemData(7, strText);	

		// 전투사
		strText = string.Empty;		
		strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("241");
		item.SetListItemData(8, strText);
		long TotalFightPower = m_SolSortList[pos].GetTotalFightPower();
		item.SetListItemData(6, NkUtil.GetFightPowerToString(TotalFightPower, m_SolSortList[pos].OnDemiGodFightPower()));
	}

	#endregion

	/// <summary>
	/// Saves the new toggle and recomputes the auto range, holding it to one step when protection
	/// is off; outside auto mode the count resets to 1, or 0 when nothing is affordable.
	/// </summary>
	private void On_CheckBox_Change( IUIObject a_oObject )
	{
		isRuneExtractCheck = m_CB_01.IsChecked();
		m_MaxAutoCount = CheckMaxAutoReinforceNeedItem() - m_CurrentSkillLevel;
		if(!isRuneExtractCheck && m_MaxAutoCount > 0)
			m_MaxAutoCount = 1;

		if (m_bAutoMode == false)
		{
			SetOpenItemNum((m_MaxAutoCount > 0) ? 1 : 0);
		}
	}

	/// <summary>
	/// Click handler SolEquipItem gives to broken equipped items.
	/// </summary>
	private void On_NoItemList_BrokenNotification( IUIObject a_oObject )
	{
		string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "975" );	// 정련할 수 없습니다. 정련을 원할시 장착중인 아이템의 수리가 완료된것인지 확인해주세요.
		Main_UI_SystemMessage.ADDMessage( strMessage, SYSTEM_MESSAGE_TYPE.EVENT_MESSAGE );
	}

	/// <summary>
	/// Click handler SolEquipItem gives to items that cannot be raised for other reasons.
	/// </summary>
	private void On_NoItemList_MaxNotification( IUIObject a_oObject )
	{
		string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "927" );	// 정련할 수 없습니다. 정련을 원할시 장착중인 아이템은 이미 정련된 상태입니다.
		Main_UI_SystemMessage.ADDMessage( strMessage, SYSTEM_MESSAGE_TYPE.EVENT_MESSAGE );
	}

	/// <summary>
	/// Closes the mini tooltip when the pointer leaves a selectable slot.
	/// </summary>
	private void On_EquipMouse_Out( IUIObject a_oObject )
	{
		NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm( G_ID.MINITOOLTIP_DLG );
	}

	/// <summary>
	/// Selects the item in the clicked slot. Equipment-type items are accepted only when the
	/// browsed soldier has common flag 2; other item types are accepted directly. A rejection shows
	/// a notice and leaves the panel cleared.
	/// </summary>
	private void On_EquipMouse_Click( IUIObject a_oObject )
	{
		SelectInit();
		UIScrollList pScrollList = a_oObject as UIScrollList;
		if( pScrollList != null )
		{
			UIListItemContainer pContainer = pScrollList.SelectedItem;
			if( pContainer != null )
			{
				UnityForms.ImageSlot pSlot = pContainer.Data as UnityForms.ImageSlot;
				if( pSlot != null )
				{
					GAME.ITEM ItemInfo = pSlot.c_oItem as GAME.ITEM;
					if ( ItemInfo == null )
						return ;


					bool bSetSelectItem = false;
					if( ItemInfo != null && ItemInfo.IsValid() )
					{
						//장비류만 보강이 가능하다
						if ( NrTSingleton<ItemManager>.Instance.GetItemTypeByItemUnique( ItemInfo.m_nItemUnique ) == eITEM_TYPE.ITEM_TYPE_EQUIP )
						{
							NrCharUser pChar = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
							if ( pChar != null )
							{
								NkSoldierInfo pTransSolInfo = pChar.GetPersonInfo().GetSoldierInfoFromSolID( m_SolID );
								if( pTransSolInfo != null )
								{
									bSetSelectItem = pTransSolInfo.IsAtbCommonFlag( 2 );
								}
							}
						}
						else
						{
							bSetSelectItem = true;
						}
					}

					if ( bSetSelectItem )
					{
						m_SelectItem = ItemInfo;
						m_SelectItemSol = m_SolID;
						SendReinforceSet( m_SelectItem );
						
						// Only the clicked slot keeps its check mark.
						for(int i = 0; i < SLOTNUM ; ++i)
						{
							if( i == pSlot.Index )
							{
								m_DT_Check[i].Visible = true;
							}
							else
							{
								m_DT_Check[i].Visible = false;
							}
						}
						// The check mark gets local z -0.15; x and y keep their layout values.
						Vector3 vvv = this.m_DT_Check[pSlot.Index].gameObject.transform.localPosition;
						vvv.z = -0.15f;
						this.m_DT_Check[pSlot.Index].gameObject.transform.localPosition = vvv;
					}
					else
					{
						Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "557" ), SYSTEM_MESSAGE_TYPE.NAGATIVE_MESSAGE );
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Bundle callback: spawns the effect at screen center, 300 units below the form's z, puts it
	/// on the UI layer, records the start time and sets the flag Update waits on. It also mutes all
	/// audio except UI and disables input until Update restores both.
	/// </summary>
	void SetActionItemSkill( TsBundle.WWWItem _item, object _param )
	{
		Main_UI_SystemMessage.CloseUI();
		if( null != _item.GetSafeBundle() && null != _item.GetSafeBundle().mainAsset )
		{
			GameObject prefabObject = _item.GetSafeBundle().mainAsset as GameObject;
			if( null != prefabObject )
			{
				rootGameObject = Object.Instantiate( prefabObject ) as GameObject;
				Vector2		vPos = new Vector2( Screen.width / 2, Screen.height / 2 );
				Vector3		dest = GetEffectUIPos( vPos );
				dest.z = GetLocation().z - 300.0f;
				rootGameObject.transform.position = dest;		
				
				NkUtil.SetAllChildLayer( rootGameObject , GUICamera.UILayer );
				InteractivePanel.MakeChild( rootGameObject );
				fStartTime = Time.time;
				bLoadReinforceEffect = true;

				if (NrTSingleton<NrPlatform>.Instance.IsMobile && NrTSingleton<NrPlatform>.Instance.IsEditor)
					NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert(ref rootGameObject);
			}
			TsAudio.StoreMuteAllAudio();
			TsAudio.SetExceptMuteAllAudio( EAudioType.UI, true );
			TsAudio.RefreshAllMuteAudio();
			rootGameObject.AddComponent<EventTrigger_EndEffect>();
			NkInputManager.IsInputMode = false;
		}
	}

	/// <summary>
	/// Maps the stored filter byte to a drop-down index: 100 to 0, 1 to 1, 0 to 2, and any other
	/// value to 0.
	/// </summary>
	private int GetSortIndex()
	{
		switch(m_nSearch_SolPosType)
		{
			case 100:
				return 0;
			case 1:
				return 1;
			case 0:
				return 2;
			default:
				return 0;
		}
	}

	/// <summary>
	/// Shows the target level and a from-to text built from the current and target levels, such as
	/// 5 and 7.
	/// </summary>
	private void SetAutoModeLabel()
	{
		m_lbAutoRunEvolution.SetText(this.m_WishMaxSkill.ToString());

		string autoCount = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref autoCount, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5158"), "count1", m_CurrentSkillLevel, "count2", m_WishMaxSkill);
		m_lbAutoRunEvolutionInfo.SetText(autoCount);
		m_lbAutoRunEvolutionInfo.Visible = true;
	}
}

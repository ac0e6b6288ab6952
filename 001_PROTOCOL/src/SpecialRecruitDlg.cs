/*
 * Runs the recruit and gacha shop window: a four-tab form whose tabs show ranking gacha, premium
 * recruit, item gacha and normal or ticket recruit, each tab mapped to a group of layout layers.
 * SetComponent looks up and wires every control, then InitComponent fills each tab and sends
 * server requests whose replies come back through the public setters (SetBannerInfo,
 * SetTicketSellInfo, SetAllRankingInfo, SetUserRankingInfo). Update runs every frame once init has
 * finished, driving countdown labels, the periodic free-claim refresh, banner rotation, goods
 * counters, the mileage gauge and the tab notice badges. Click handlers check the inventory, the
 * ready-soldier list and the shop rules, then open a confirm box whose yes callback sends a
 * packet. The state fields m_eRecruitState, m_eItemGachaState and the free-claim states block
 * repeat requests until a timeout or an outside call such as FinishRecuitState or
 * SetItemGachaState_ActionFinish releases them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;

/// <summary>
/// Shown centred over a black backdrop; the value of m_eMode decides which layout layers are
/// visible, and the per-feature state enums below decide which buttons, prices and effects each
/// layer shows.
/// </summary>
public class SpecialRecruitDlg : Form
{
	/// <summary>
	/// The values match the toolbar tab indexes, because OnClickMode casts the clicked panel index
	/// straight to this enum: tab 0 is ranking, 1 premium, 2 item gacha and 3 normal recruit.
	/// Reordering the members would make a tab open the wrong view.
	/// </summary>
	public enum eMODE
	{
		eMODE_RANKING = 0,
		eMODE_PREMIUM,
		eMODE_ITEM,
		eMODE_NORMAL,

		eMODE_END
	}


	/// <summary>
	/// Free-claim cycle used by premium recruit, hearts recruit and the free item gacha. NONE is
	/// the start value and clicks are ignored in it; READY means a countdown is still running;
	/// ACTION means the free claim is available; RECRUIT is set once the free request is sent, and
	/// the refresh methods then keep it from going back to ACTION until the server pushes the next
	/// free time into the future.
	/// </summary>
	public enum eFREERECRUIT_STATE
	{
		eFREERECRUIT_STATE_NONE = 0,
		eFREERECRUIT_STATE_READY,
		eFREERECRUIT_STATE_ACTION,
		eFREERECRUIT_STATE_RECRUIT,
		eFREERECRUIT_STATE_END
	}

	/// <summary>
	/// Stored as the Data of each row in the normal-recruit list. UpdateHeartsRecruit reads it back
	/// to find the HEARTS rows, so a row whose Data is left null is skipped by that refresh.
	/// </summary>
	public enum eRECRUIT_TYPE
	{
		eNORMALRECRUIT_TYPE_NONE = 0,
		eNORMALRECRUIT_TYPE_PREMIUM,
		eNORMALRECRUIT_TYPE_HEARTS,
		eNORMALRECRUIT_TYPE_LEGEND,
		eNORMALRECRUIT_TYPE_FIXTICKET,
		eNORMALRECRUIT_TYPE_NORMALTICKET,
		eNORMALRECRUIT_TYPE_END
	}

	/// <summary>
	/// READY while the power gauge is below its maximum and ACTION when it is full; the countdown
	/// label and the effect toggling in Update only run in ACTION.
	/// </summary>
	public enum ePOWERRECRUIT_STATE
	{
		ePOWERRECRUIT_STATE_NONE = 0,
		ePOWERRECRUIT_STATE_READY,
		ePOWERRECRUIT_STATE_ACTION,
		ePOWERRECRUIT_STATE_END
	}


	/// <summary>
	/// READY lets the item gacha buttons open a confirm box; ACTION is set when a gacha request is
	/// confirmed and stays until SetItemGachaState_ActionFinish is called, so both the normal and
	/// the ranking gacha buttons stay locked while a result is pending.
	/// </summary>
	public enum eITEMGACHA_STATE
	{
		eITEMGACHA_STATE_NONE = 0,
		eITEMGACHA_STATE_READY,
		eITEMGACHA_STATE_ACTION,
		eITEMGACHA_STATE_END
	}


	/// <summary>
	/// The numeric values are the button data: the one-time buttons carry 1, the eleven-time
	/// buttons carry 2, and UpdateItemGacha switches the one-time item gacha button to 3 while a
	/// free pull is available.
	/// </summary>
	public enum eITEMGACHATYPE
	{
		eITEMGACHATYPE_NONE = 0,
		eITEMGACHATYPE_ONETIME,
		eITEMGACHATYPE_ELEVENTIME,
		eITEMGACHATYPE_FREETIME,
		eITEMGACHATYPE_END
	}


	/// <summary>
	/// Mirrors ePOWERRECRUIT_STATE for the special item gacha gauge: READY while it fills, ACTION
	/// when it is full.
	/// </summary>
	public enum eSPECIALITEMGACHA_STATE
	{
		eSPECIALITEMGACHA_STATE_NONE = 0,
		eSPECIALITEMGACHA_STATE_READY,
		eSPECIALITEMGACHA_STATE_ACTION,
		eSPECIALITEMGACHA_STATE_RECRUIT,
		eSPECIALITEMGACHA_STATE_END
	}


	/// <summary>
	/// Lock for premium purchases: NONE allows a new confirm box, READY means a box is being
	/// prepared or shown, ACTION means a purchase was confirmed, END means the caller reported it
	/// finished. Update returns ACTION to NONE after 5 time units and END after 2.
	/// </summary>
	public enum eRECRUIT_STATE
	{
		eRECRUIT_STATE_NONE = 0,
		eRECRUIT_STATE_READY,
		eRECRUIT_STATE_ACTION,
		eRECRUIT_STATE_END
	}

	/// <summary>
	/// Item mall indexes compared against ITEM_MALL_ITEM.m_Idx: the single premium voucher, the
	/// eleven-pull voucher shown in m_lPrice02, and the entry MsgBoxFreeEvent treats as the free
	/// hearts recruit.
	/// </summary>
	private const int SOLRECRUIT_VOUCHER_CASH1				= 9010;
	private const int SOLRECRUIT_VOUCHER_CASH11				= 9020;
	private const int SOLRECRUIT_HEARTSRECRUIT1				= 9070;

	private NewListBox nlb_Rank;
	private Label lb_MyRank_Rank;
	private Label lb_MyRank_Name;
	private Label lb_MyRank_Damage;
	private Button m_btUserRankingReward;
	private Button m_btRankingLottery1;
	private Button m_btRankingLottery2;

	protected Label lb_HelpNotice3;

	protected Button m_btTopRecruit1;
	protected Button m_btTopRecruit11;

	/// <summary>
	/// End time of the ranking event in the clock of PublicMethod.GetCurTime;
	/// Update_TimeRankingRemainTime subtracts the current time from it every frame while
	/// bRankingOpen is set. It is static, so its value is kept across instances of the form.
	/// </summary>
	public static  int i32RankingTime = 0;
	private Label m_lTimeRankingTime;

	private Label lb_Need_Item;
	private Label lb_Need_Number1;
	private Label lb_Need_Number11;

	private DrawTexture m_dtBg;

	public UnityForms.Toolbar m_tbTab;
	protected Box m_Notice;
	protected Box m_Notice2;
	protected Box m_Notice3;

	private Label m_lHeartsCount;
	private Label m_lSoulGemCount;
	private Label m_lMythEixirCount;

	private Button m_btHeartsState1;
	private Button m_btHeartsState2;
	private Button m_btSoulGemState1;
	private Button m_btSoulGemState2;
	private Button m_btMythElixirState1;
	private Button m_btMythElixirState2;

	private Button m_btShopMove;
	private Label m_LB_Shop;
	private Button m_btTimeShopMove;
	private DrawTexture m_DT_TimeShopTime;
	private Label m_lTimeShopTime;
	private Label m_LB_TimeShop;

	protected Button m_btRecruit;
	private Label m_lPrice01;
	private Label m_LB_PriceFree;
	private DrawTexture m_DT_SoulGem1;

	protected Button m_btRecruit11;
	private Label m_lPrice02;
	private DrawTexture m_dtNoticeBG01;

	protected Label m_lRecruitNotice01;
	private DrawTexture m_dtRewardIcon;
	private DrawTexture m_dtBanner;

	private DrawTexture m_dtArrow01;
	private DrawTexture m_dtArrow02;
	private Button m_btArrow01;
	private Button m_btArrow02;
	private Button[] m_btBannerNum = new Button[5];

	private DrawTexture m_dtSpecialRewardIcon;
	private DrawTexture m_dtNoticeBG02;
	private DrawTexture m_dtGage;
	private DrawTexture m_dtGageBG;
	protected Button m_btSpecialRecruit;
	private Label m_lGage;
	private Label m_lRecruitNotice02;
	private GameObject m_GOPowerRecruitEffect01;
	private GameObject m_GOPowerRecruitEffect02;
	private GameObject m_GOPowerRecruitEffect03;
	/// <summary>
	/// Recomputed by RefreshPowerRecruit from the character's gauge; Update_BoxIcon also shows the
	/// premium tab badge while this is ACTION.
	/// </summary>
	private SpecialRecruitDlg.ePOWERRECRUIT_STATE m_ePowerRecruit;

	private Button m_btHelp;

	private DrawTexture m_DT_Box;
	private DrawTexture m_DT_BoxTail;

	private DrawTexture m_dtLive2D;

	/// <summary>
	/// Starts on the premium tab; SetComponent switches it to the ranking tab when bRankingOpen is
	/// set, before InitComponent calls SetShowData.
	/// </summary>
	protected SpecialRecruitDlg.eMODE m_eMode = SpecialRecruitDlg.eMODE.eMODE_PREMIUM;
	protected NewListBox m_nlbNormalRecruit;

	protected UnityForms.NewListBox m_nlbBanner;
	/// <summary>
	/// Current premium banner position; -1 means no banner data has arrived yet, and both the
	/// automatic rotation in Update and BannerMove do nothing while it is negative.
	/// </summary>
	private int m_nCurrSolRecruitBannerIndex = -1;
	private int m_nMaxSolRecruitBannerCount = -1;
	/// <summary>
	/// Banner image numbers of the premium banners, in the order the server sent them; the current
	/// index selects which number is put into the bundle path.
	/// </summary>
	private List<int> m_ListSolRecruitBanner = new List<int>();

	/// <summary>
	/// Filled by SetTicketSellInfo from the server reply and read by SetFixTicketRecruit to build
	/// one row per sold hero.
	/// </summary>
	private List<TICKET_SELL_INFO> m_TicketSellInfoList = new List<TICKET_SELL_INFO>();

	private DrawTexture m_DT_Banner_02;
	private DrawTexture m_DT_SoulGem1_02;

	private Label m_LB_Price1_02;
	private DrawTexture m_DT_RewardIcon_02;
	private Button m_Btn_Recruit1_02;

	private Label m_LB_Price11_02;
	private Button m_Btn_Recruit11_02;

	/// <summary>
	/// The four cached counts start at -1 so that the first UpdateUserGoods call always differs
	/// from the inventory count and writes every label; after that a label is only rewritten when
	/// its count changes.
	/// </summary>
	private int m_i32UserHeartsCount = -1;
	private int m_i32UserSoulGemCount = -1;
	private int m_i32UserMythElxireCount = -1;
	private int m_i32UserRankingNeedItemCount = -1;

	private UnityForms.Button m_BT_Mileage_Help;
	private UnityForms.Button[] m_BT_Mileage_Star = new UnityForms.Button[5];
	private UnityForms.DrawTexture[] m_DT_Reward_Notice = new UnityForms.DrawTexture[5];

	private UnityForms.DrawTexture m_DT_Bonus_Bg;
	private UnityForms.DrawTexture m_DT_Bonus_Guage;

	private UnityForms.DrawTexture m_DT_Help_Tail01;
	private UnityForms.DrawTexture m_DT_Help_Bg01;
	private UnityForms.Label m_LB_Help01;

	/// <summary>
	/// Key into m_DicItemGachaBanner; -1 until SetBannerInfo has run, which then sets it to the
	/// last position or adds a default entry under key 0.
	/// </summary>
	private int m_nCurrItemGachaBannerIndex = -1;
	private int m_nMaxItemGachaBannerCount = -1;
	private Dictionary<int, string> m_DicItemGachaBanner = new Dictionary<int, string>();

	/// <summary>
	/// Leaderboard rows replaced by SetAllRankingInfo and rendered by ShowRanking; userRankingInfo
	/// holds the player's own entry shown by SetMyInfo.
	/// </summary>
	private List<GACHA_INTEGRAL_RANKING_INFO> allRankingInfo = new List<GACHA_INTEGRAL_RANKING_INFO>();
	private GACHA_INTEGRAL_RANKING_INFO userRankingInfo = new GACHA_INTEGRAL_RANKING_INFO();
	/// <summary>
	/// Ranking event settings (item uniques, costs and tab text key) fetched at the start of
	/// SetComponent; the ranking gacha and the ranking goods counter read it.
	/// </summary>
	private RANK_CONTROL_DATA RankControlData = new RANK_CONTROL_DATA();

	/// <summary>
	/// Medal image keys for ranks 1 to 3, read as IconName[rank - 1]; ranks beyond the array length
	/// get no medal.
	/// </summary>
	private string[] IconName = new string[]
	{ "Win_I_Rank011", "Win_I_Rank02", "Win_I_Rank01"};

	private DrawTexture m_DT_FreeItemGachaBG;

	private Label m_LB_FreeItemGacha;
	private Label m_LB_ItemGachaPriceFree;

	private DrawTexture m_dtSpecialItemGachaRewardIcon;
	private DrawTexture m_dtNoticeBG03;
	private DrawTexture m_dtGage01;
	private DrawTexture m_dtGageBG01;
	protected Button m_btSpecialItemGacha;
	private Label m_lGage01;
	private Label m_lRecruitNotice03;
	private GameObject m_GOSpecialItemGachaEffect01;
	private GameObject m_GOSpecialItemGachaEffect02;
	private GameObject m_GOSpecialItemGachaEffect03;
	private SpecialRecruitDlg.eSPECIALITEMGACHA_STATE m_eSpecialItemGacha;

	/// <summary>
	/// Premium and hearts free-claim states, each advanced by its own Refresh method and by
	/// MsgBoxFreeEvent.
	/// </summary>
	private SpecialRecruitDlg.eFREERECRUIT_STATE m_ePremiumRecruit;
	private SpecialRecruitDlg.eFREERECRUIT_STATE m_eHeartRecruit;
	/// <summary>
	/// Time of the last free-claim refresh; Update refreshes again once more than 20 units have
	/// passed.
	/// </summary>
	private long m_UpdateTime;
	/// <summary>
	/// Set only at the very end of InitComponent; Update returns at once until then, so no
	/// per-frame code runs against half-built controls.
	/// </summary>
	private bool m_bIsInitComponenet;
	/// <summary>
	/// Time stamp of the last premium confirm or finish, used by Update to time out
	/// m_eRecruitState.
	/// </summary>
	private long m_EffectUpdateTime;
	/// <summary>
	/// Time of the last automatic banner step; Update advances both banners once more than 5 units
	/// have passed.
	/// </summary>
	private long m_BannerUpdateTime;

	/// <summary>
	/// Special item gacha banner bundle names keyed by image index; OnClickSpecialItemGacha passes
	/// the entry under key 0 to the special gacha dialog.
	/// </summary>
	private Dictionary<int, string> m_DicSpecialItemGachaBanner = new Dictionary<int, string>();

	private SpecialRecruitDlg.eRECRUIT_STATE m_eRecruitState;
	private SpecialRecruitDlg.eITEMGACHA_STATE m_eItemGachaState;

	/// <summary>
	/// Free item gacha claim state, advanced by RefreshItemGacha; drives the item tab badge and the
	/// one-time button mode.
	/// </summary>
	private SpecialRecruitDlg.eFREERECRUIT_STATE m_eFreeItemGacha;

	/// <summary>
	/// Read as a form id when a recruit click closes the UI guide dialog; nothing in this class
	/// assigns it, so it keeps its default unless a derived class or caller sets it.
	/// </summary>
	protected int m_nWinID;

	/// <summary>
	/// Card type of the ticket being opened, set by the legend and normal ticket handlers and read
	/// back through GetNowOpenTicketCardType.
	/// </summary>
	private int m_OpenTicketCardType;

	/// <summary>
	/// Scroll position of the normal-recruit list, saved before it is rebuilt and restored
	/// afterwards so a refresh does not jump the list back to the top.
	/// </summary>
	private float localPosition;

	/// <summary>
	/// Static switch read in SetComponent and Update; it has to be set before the form is built,
	/// because SetComponent decides the tab layout and the ranking wiring from it only once.
	/// </summary>
	public static bool bRankingOpen = false;


	/// <summary>
	/// Loads the "Item/dlg_SpecialRecruit" layout into this form under the INITHIRE_DLG id; every
	/// control SetComponent looks up by name comes from this layout.
	/// </summary>
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Item/dlg_SpecialRecruit", G_ID.INITHIRE_DLG, true);
	}

	/// <summary>
	/// Looks up every control by its layout name, sets button data and click handlers, arranges the
	/// toolbar for the enabled content, hides optional widgets, centres the form and finally calls
	/// InitComponent. The order matters: InitComponent and SetShowData use fields assigned here.
	/// </summary>
	public override void SetComponent()
	{
		// Ranking event settings with key 1; the cost labels just below and the ranking gacha
		// costs all come from this record.
		this.RankControlData = NrTSingleton<PeriodEventManager>.Instance.Get_RankControlData(1);

		this.nlb_Rank = (base.GetControl("NLB_Rank") as NewListBox);
		this.lb_MyRank_Rank = (base.GetControl("LB_MyRank_Rank") as Label);
		this.lb_MyRank_Name = (base.GetControl("LB_MyRank_Name") as Label);
		this.lb_MyRank_Damage = (base.GetControl("LB_MyRank_Damage") as Label);
		this.m_btUserRankingReward = (base.GetControl("BT_Box") as Button);
		this.m_btUserRankingReward.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickUserRankingRewardInfo));

		this.lb_Need_Item = (base.GetControl("Label_SoulGem_C150") as Label);

		this.lb_Need_Number1 = (base.GetControl("LB_Price1_02_1") as Label);
		// The one-time and ten-time ranking costs come from RankControlData, not from the common
		// constant table the normal item gacha uses.
		this.lb_Need_Number1.SetText(this.RankControlData.m_i32OneNeed.ToString());
		this.lb_Need_Number11 = (base.GetControl("LB_Price11_02_1") as Label);
		this.lb_Need_Number11.SetText(this.RankControlData.m_i32TenNeed.ToString());

		this.m_lTimeRankingTime = (base.GetControl("LB_TimeRankingTime") as Label);

		// Both ranking lottery buttons open the item mall pack page through OnClickShop, the same
		// as the main shop button.
		this.m_btRankingLottery1 = (base.GetControl("Button_SoulGem2_C148") as Button);
		this.m_btRankingLottery2 = (base.GetControl("Button_SoulGemState1_C151") as Button);
		this.m_btRankingLottery1.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickShop));
		this.m_btRankingLottery2.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickShop));

		this.lb_HelpNotice3 = (base.GetControl("LB_HelpNotice3") as Label);
		this.lb_HelpNotice3.SetText( "Merry Christmas! Thank you for the whole year support! Good Luck!" );

		// With ranking open the score label gets a counting animation and the two ranking pull
		// buttons are wired; otherwise the rank list and the player's own rank row are hidden and
		// those buttons get no handler.
		if(bRankingOpen)
		{
			this.TextAniSetting(this.lb_MyRank_Damage, -1f, 0.01f, 0.5f, true, true, true);

			this.m_btTopRecruit1 = (base.GetControl("Btn_Recruit1_02_1") as Button);
			// Button data 1 and 2 are read back as eITEMGACHATYPE ONETIME and ELEVENTIME in
			// OnClickItemGachaRanking.
			this.m_btTopRecruit1.data = 1;
			this.m_btTopRecruit1.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickItemGachaRanking));

			this.m_btTopRecruit11 = (base.GetControl("Btn_Recruit11_02_1") as Button);
			this.m_btTopRecruit11.data = 2;
			this.m_btTopRecruit11.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickItemGachaRanking));
		}
		else
		{
			this.nlb_Rank.Visible = false;
			this.lb_MyRank_Rank.Visible = false;
			this.lb_MyRank_Name.Visible = false;
			this.lb_MyRank_Damage.Visible = false;
		}

		this.m_dtBg = (base.GetControl("DT_Innerbg") as DrawTexture);
		this.m_tbTab = (base.GetControl("ToolBar_ItemMall") as Toolbar);
		// Tab 0 is the ranking tab; when ranking is open it gets its text from the event's page
		// text key and the mode starts there.
		if(bRankingOpen)
		{
			m_tbTab.Control_Tab[0].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(this.RankControlData.m_i32PageTextKey.ToString());
			m_tbTab.Control_Tab[0].ButtonClick = (EZValueChangedDelegate)Delegate.Combine(m_tbTab.Control_Tab[0].ButtonClick, new EZValueChangedDelegate(OnClickMode));
			this.m_eMode = eMODE.eMODE_RANKING;
		}
		else
		{
			// Without ranking, tab 0 is hidden and tabs 3, 2 and 1 each move into the slot on
			// their left. Moving 3 first matters: each move reads the X of a tab that has not been
			// moved yet, so all three keep their original spacing.
			m_tbTab.Control_Tab[0].Visible = false;
			m_tbTab.Control_Tab[3].SetLocationX(m_tbTab.Control_Tab[2].GetLocationX());
			m_tbTab.Control_Tab[2].SetLocationX(m_tbTab.Control_Tab[1].GetLocationX());
			m_tbTab.Control_Tab[1].SetLocationX(m_tbTab.Control_Tab[0].GetLocationX());
		}

		m_tbTab.Control_Tab[1].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4206");
		m_tbTab.Control_Tab[1].ButtonClick = (EZValueChangedDelegate)Delegate.Combine(m_tbTab.Control_Tab[1].ButtonClick, new EZValueChangedDelegate(OnClickMode));

		m_tbTab.Control_Tab[3].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4318");
		m_tbTab.Control_Tab[3].ButtonClick = (EZValueChangedDelegate)Delegate.Combine(m_tbTab.Control_Tab[3].ButtonClick, new EZValueChangedDelegate(OnClickMode));

		// Tab 2 (item gacha) is only labelled and wired when item gacha is not limited; otherwise
		// it is hidden and tab 3 takes tab 1's current X, closing the gap again after the shift
		// above.
		if (!NrTSingleton<ContentsLimitManager>.Instance.IsLimitItemGacha())
		{
			m_tbTab.Control_Tab[2].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5189");
			m_tbTab.Control_Tab[2].ButtonClick = (EZValueChangedDelegate)Delegate.Combine(m_tbTab.Control_Tab[2].ButtonClick, new EZValueChangedDelegate(OnClickMode));
		}
		else
		{
			m_tbTab.Control_Tab[2].Visible = false;
			m_tbTab.Control_Tab[3].SetLocationX(m_tbTab.Control_Tab[1].GetLocationX());
		}

		// With the voucher limit on, the whole toolbar and the premium and item tabs are hidden,
		// which leaves the view in whichever mode was chosen above.
		if (NrTSingleton<ContentsLimitManager>.Instance.IsVoucherLimit())
		{
			m_tbTab.Visible = false;
			m_tbTab.Control_Tab[1].Visible = false;	//eMODE.eMODE_PREMIUM
			m_tbTab.Control_Tab[2].Visible = false;	//eMODE.eMODE_ITEM			
		}

		// The three tab badges start hidden and are placed 0.5 in front of the toolbar in Z so
		// they draw over the tab buttons; Update_BoxIcon decides their visibility every frame.
		this.m_Notice = (base.GetControl("Box_Notice") as Box);
		this.m_Notice.Visible = false;
		this.m_Notice.SetLocationZ(this.m_tbTab.GetLocation().z - 0.5f);
		this.m_Notice2 = (base.GetControl("Box_Notice2") as Box);
		this.m_Notice2.Visible = false;
		this.m_Notice2.SetLocationZ(this.m_tbTab.GetLocation().z - 0.5f);
		this.m_Notice3 = (base.GetControl("Box_Notice3") as Box);
		this.m_Notice3.Visible = false;
		this.m_Notice3.SetLocationZ(this.m_tbTab.GetLocation().z - 0.5f);

		// When the ranking tab is visible every tab sits one slot further right, so each badge is
		// pushed right by one tab width.
		if (bRankingOpen)
		{
			this.m_Notice.SetLocationX(this.m_Notice.GetLocationX() + this.m_tbTab.Control_Tab[0].width);
			this.m_Notice2.SetLocationX(this.m_Notice2.GetLocationX() + this.m_tbTab.Control_Tab[1].width);
			this.m_Notice3.SetLocationX(this.m_Notice3.GetLocationX() + this.m_tbTab.Control_Tab[2].width);
		}

		// With item gacha limited, the third badge takes the second badge's X, matching the tab
		// that moved into that slot.
		if (NrTSingleton<ContentsLimitManager>.Instance.IsLimitItemGacha())
		{
			this.m_Notice3.SetLocationX(this.m_Notice2.GetLocationX());
		}

		this.m_lHeartsCount = (base.GetControl("Label_hearts") as Label);
		this.m_lSoulGemCount = (base.GetControl("Label_SoulGem") as Label);
		this.m_lMythEixirCount = (base.GetControl("Label_MythElixir") as Label);

		this.m_btHeartsState1 = (base.GetControl("Button_heartsState1") as Button);
		this.m_btHeartsState2 = (base.GetControl("Button_heartsState2") as Button);
		this.m_btSoulGemState1 = (base.GetControl("Button_SoulGemState1") as Button);
		this.m_btSoulGemState2 = (base.GetControl("Button_SoulGem2") as Button);
		this.m_btMythElixirState1 = (base.GetControl("Button_MythElixirState1") as Button);
		this.m_btMythElixirState2 = (base.GetControl("Button_MythElixir2") as Button);

		// The data values are item ids: the counters in UpdateUserGoods read the same ids, and
		// OnClickGoods uses them to decide which shop page to request.
		this.m_btHeartsState1.Data = 70000;
		this.m_btHeartsState2.Data = 70000;
		this.m_btSoulGemState1.Data = 70002;
		this.m_btSoulGemState2.Data = 70002;
		this.m_btMythElixirState1.Data = 50311;
		this.m_btMythElixirState2.Data = 50311;
		this.m_btHeartsState1.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickGoods));
		this.m_btHeartsState2.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickGoods));
		this.m_btSoulGemState1.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickGoods));
		this.m_btSoulGemState2.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickGoods));
		this.m_btMythElixirState1.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickGoods));
		this.m_btMythElixirState2.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickGoods));

		this.m_btShopMove = (base.GetControl("Btn_Shop") as Button);
		this.m_btShopMove.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickShop));
		this.m_LB_Shop = (base.GetControl("LB_Shop") as Label);

		this.m_btTimeShopMove = (base.GetControl("Btn_TimeShop") as Button);
		this.m_btTimeShopMove.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickTimeShop)); 
		this.m_DT_TimeShopTime = (base.GetControl("DT_TimeShopTime") as DrawTexture);
		this.m_lTimeShopTime = (base.GetControl("LB_TimeShopTime") as Label);
		this.m_LB_TimeShop = (base.GetControl("LB_TimeShop") as Label);

		this.m_btRecruit = (base.GetControl("Btn_Recruit1") as Button);
		// Data 10 and 11 are cast to GAME.eSolRecruitType in OnClickPremiumRecruit and compared
		// with HEROPIECE and PREMIUM20 to pick the single or the eleven-pull voucher.
		this.m_btRecruit.data = 10;
		this.m_btRecruit.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickPremiumRecruit));

		this.m_lPrice01 = (base.GetControl("LB_Price01") as Label);
		this.m_LB_PriceFree = (base.GetControl("LB_PriceFree") as Label);
		this.m_DT_SoulGem1 = (base.GetControl("DT_SoulGem1") as DrawTexture);
		this.m_dtNoticeBG01 = (base.GetControl("DT_NoticeBG01") as DrawTexture);

		this.m_btRecruit11 = (base.GetControl("Btn_Recruit11") as Button);
		this.m_btRecruit11.data = 11;
		this.m_btRecruit11.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickPremiumRecruit));

		this.m_lPrice02 = (base.GetControl("LB_Price02") as Label);
		this.m_lRecruitNotice01 = (base.GetControl("LB_RecruitNotice01") as Label);
		this.m_dtRewardIcon = (base.GetControl("DT_RewardIcon") as DrawTexture);

		this.m_dtBanner = (base.GetControl("DT_Banner") as DrawTexture);

		this.m_dtArrow01 = (base.GetControl("DT_Arrow01") as DrawTexture);
		this.m_dtArrow02 = (base.GetControl("DT_Arrow02") as DrawTexture);
		m_btArrow01		 = (base.GetControl("Btn_Arrow01") as Button);
		// The arrows carry the step BannerMove adds to both banner indexes: -1 for back and +1 for
		// forward.
		m_btArrow01.data = -1;
		m_btArrow01.AddValueChangedDelegate( new EZValueChangedDelegate(BannerMove));
		m_btArrow02		 = (base.GetControl("Btn_Arrow02") as Button);
		m_btArrow02.data = 1;
		m_btArrow02.AddValueChangedDelegate( new EZValueChangedDelegate(BannerMove));

		// The five numbered banner buttons pass their zero-based position to BannerIndex; they
		// start hidden and nothing here shows them again.
		for( int i = 0; i < 5; ++i)
		{
			m_btBannerNum[i]		 = (base.GetControl(string.Format("Btn_BannerNum0{0}",i+1)) as Button);
			m_btBannerNum[i].data = i;
			m_btBannerNum[i].AddValueChangedDelegate( new EZValueChangedDelegate(BannerIndex));
			m_btBannerNum[i].Visible = false;
		}

		this.m_nlbBanner = (base.GetControl("Nlb_Banner") as NewListBox);

		this.m_btSpecialRecruit = (base.GetControl("Btn_Recruit3") as Button);
		this.m_btSpecialRecruit.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSpecialRecruit));
		// The same effect callback is registered on the power button and on the gauge background,
		// because each of the two power effects is attached to one of these controls.
		this.m_btSpecialRecruit.AddEffectLoadDelegate(new EZEffectLoadDelegate(this.OnPowerRecruitEffect));
		this.m_dtNoticeBG02 = (base.GetControl("DT_NoticeBG02") as DrawTexture);
		this.m_dtNoticeBG02.Visible = false;
		this.m_dtSpecialRewardIcon = (base.GetControl("DT_RewardIcon2") as DrawTexture);
		this.m_dtSpecialRewardIcon.Visible = false;
		this.m_lRecruitNotice02 = (base.GetControl("LB_RecruitNotice02") as UnityForms.Label);
		this.m_lRecruitNotice02.Visible = false;
		this.m_lGage = (base.GetControl("LB_Gage") as Label);
		this.m_dtGage = (base.GetControl("DT_Gage") as DrawTexture);
		this.m_dtGageBG = (base.GetControl("DT_GageBG") as DrawTexture);
		this.m_dtGageBG.AddEffectLoadDelegate(new EZEffectLoadDelegate(this.OnPowerRecruitEffect));

		this.m_btHelp = (base.GetControl("Help_Button") as Button);
		this.m_btHelp.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickHelp));
		this.m_btHelp.Visible = false;

		this.m_DT_Box = (base.GetControl("DT_Box") as DrawTexture);
		this.m_DT_BoxTail = (base.GetControl("DT_BoxTail") as DrawTexture);

		this.m_dtLive2D = (base.GetControl("DT_Live2D") as DrawTexture);

		this.m_nlbNormalRecruit = (base.GetControl("NLB_NormalRecruit") as NewListBox);
		this.m_nlbNormalRecruit.Reserve = false;

		m_DT_Banner_02 = (base.GetControl("DT_Banner_02") as DrawTexture);
		m_DT_SoulGem1_02 = (base.GetControl("DT_SoulGem1_02") as DrawTexture);
		m_LB_Price1_02 = (base.GetControl("LB_Price1_02") as Label);
		m_DT_RewardIcon_02 = (base.GetControl("DT_RewardIcon_02") as DrawTexture);
		m_DT_RewardIcon_02.Visible = false;
		m_Btn_Recruit1_02 = (base.GetControl("Btn_Recruit1_02") as Button);
		// Data 1 and 2 are the ONETIME and ELEVENTIME gacha types; UpdateItemGacha later switches
		// the one-time button between 1 and 3 (FREETIME).
		m_Btn_Recruit1_02.data = 1;
		m_Btn_Recruit1_02.AddValueChangedDelegate( new EZValueChangedDelegate(OnClickItemGacha));
		m_LB_Price11_02 = (base.GetControl("LB_Price11_02") as Label);
		m_Btn_Recruit11_02 = (base.GetControl("Btn_Recruit11_02") as Button);
		m_Btn_Recruit11_02.data = 2;
		m_Btn_Recruit11_02.AddValueChangedDelegate( new EZValueChangedDelegate(OnClickItemGacha));

		m_BT_Mileage_Help = (base.GetControl("BT_Mileage_Help") as Button);
		m_BT_Mileage_Help.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickMileageHelp));

		m_DT_Bonus_Bg = (base.GetControl("DT_Bonus_Bg") as DrawTexture);
		m_DT_Bonus_Guage = (base.GetControl("DT_Bonus_Guage") as DrawTexture);
		// The mileage fill starts at zero width and hidden; UpdateMileageState resizes it every
		// frame from the current mileage.
		m_DT_Bonus_Guage.SetSize( 0, m_DT_Bonus_Guage.GetSize().y );
		m_DT_Bonus_Guage.Visible = false;

		// Stars carry mileage step 1 to 5 as data, which OnClickMileageRewardInfo passes as a byte
		// to look up that step's reward; the star and notice arrays are indexed step - 1.
		for( int i = 0; i < 5; ++ i)
		{
			m_BT_Mileage_Star[i] = (base.GetControl(string.Format("BT_Mileage_Star_0{0}",i+1)) as Button);
			m_BT_Mileage_Star[i].data = i+1;
			m_BT_Mileage_Star[i].AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickMileageRewardInfo));
			m_BT_Mileage_Star[i].Visible = false;

			m_DT_Reward_Notice[i] = (base.GetControl(string.Format("DT_Reward_Notice{0}",i+1)) as DrawTexture);
			m_DT_Reward_Notice[i].Visible = false;
		}

		m_DT_Help_Tail01 = (base.GetControl("DT_Help_Tail01") as DrawTexture);
		m_DT_Help_Bg01 = (base.GetControl("DT_Help_Bg01") as DrawTexture);
		m_LB_Help01 = (base.GetControl("LB_Help01") as Label);
		m_DT_Help_Tail01.Visible = false;
		m_DT_Help_Bg01.Visible = false;
		m_LB_Help01.Visible = false;

		// Layer 8 is the mileage group; when mileage is limited it is hidden here and SetShowData
		// never turns it back on.
		if (NrTSingleton<ContentsLimitManager>.Instance.IsLimitMileage())
		{
			base.SetShowLayer(8, false);
		}

		m_DT_FreeItemGachaBG = (base.GetControl("DT_FreeItemGachaBG") as DrawTexture);
		m_LB_FreeItemGacha = (base.GetControl("LB_FreeItemGacha") as Label);
		m_LB_ItemGachaPriceFree = (base.GetControl("LB_ItemGachaPriceFree") as Label);

		m_btSpecialItemGacha = (base.GetControl("Btn_Recruit4") as Button);
		m_btSpecialItemGacha.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSpecialItemGacha));
		// Like the power recruit, the special item gacha button and its gauge background both take
		// the effect callback because each hosts one of the two attached effects.
		m_btSpecialItemGacha.AddEffectLoadDelegate(new EZEffectLoadDelegate(this.OnSpecialItemGachaEffect));

		m_dtSpecialItemGachaRewardIcon = (base.GetControl("DT_RewardIcon3") as DrawTexture);
		m_dtNoticeBG03 = (base.GetControl("DT_NoticeBG03") as DrawTexture);
		m_dtGage01 = (base.GetControl("DT_Gage01") as DrawTexture);
		m_dtGageBG01 = (base.GetControl("DT_GageBG01") as DrawTexture);
		m_dtGageBG01.AddEffectLoadDelegate(new EZEffectLoadDelegate(this.OnSpecialItemGachaEffect));
		m_lGage01 = (base.GetControl("LB_Gage01") as Label);
		m_lRecruitNotice03 = (base.GetControl("LB_RecruitNotice03") as Label);

		// 위치 셋팅
		base.SetScreenCenter();

		// 블랙 배경 셋팅
		base.ShowBlackBG(1f);

		// Called last so that every field above is assigned before the tabs are filled and the
		// first SetShowData runs.
		this.InitComponent();
	}

	/// <summary>
	/// Per-frame driver. Nothing runs until InitComponent has finished, then it updates the
	/// countdowns, refreshes the free-claim states every 20 time units, times out the premium
	/// purchase lock, refreshes goods counts, rotates banners every 5 units and updates the mileage
	/// gauge and badges.
	/// </summary>
	public override void Update()
	{
		if (!m_bIsInitComponenet)
		{
			return;
		}

		// The time shop countdown only runs when the time shop content is on and its label was
		// found.
		if (NrTSingleton<ContentsLimitManager>.Instance.IsTimeShop())
		{
			if (m_lTimeShopTime != null)
			{
				Update_TimeShopRemainTime();
			}
		}

		if (NrTSingleton<ContentsLimitManager>.Instance.IsSpecialRecruit())
		{
			// 프리미엄 파워 소환
			Update_SpecialRecruitRemainTime();
			// 파워 소환 무료 소환 이펙트 제어
			Update_PowerEffect();
		}

		// Free-claim times are checked every 20 units rather than every frame; with m_UpdateTime
		// starting at 0 the first Update after init refreshes at once.
		if (PublicMethod.GetCurTime() > m_UpdateTime + 20)
		{
			m_UpdateTime = PublicMethod.GetCurTime();
			RefreshFreeSolRecruitData();
			RefreshFreeItemGachaData();
		}

		// The purchase lock falls back to NONE 2 units after FinishRecuitState and 5 units after a
		// confirm, so a reply that never arrives cannot block the premium buttons for good.
		// Example: confirm at time 100 leaves ACTION until the first frame after 105.
		if (m_eRecruitState == eRECRUIT_STATE.eRECRUIT_STATE_END)
		{
			if (PublicMethod.GetCurTime() > m_EffectUpdateTime + 2)
			{
				m_eRecruitState = eRECRUIT_STATE.eRECRUIT_STATE_NONE;
			}
		}
		else if (m_eRecruitState == eRECRUIT_STATE.eRECRUIT_STATE_ACTION)
		{
			if (PublicMethod.GetCurTime() > m_EffectUpdateTime + 5)
			{
				m_eRecruitState = eRECRUIT_STATE.eRECRUIT_STATE_NONE;
			}
		}

		UpdateUserGoods();

		// Both banners advance together; the step only happens once premium banner data exists.
		// ShowBanner and ShowItemGachaBanner wrap the indexes back into range.
		if (PublicMethod.GetCurTime() > m_BannerUpdateTime + 5 && m_nCurrSolRecruitBannerIndex >= 0)
		{
			m_BannerUpdateTime = PublicMethod.GetCurTime();
			m_nCurrSolRecruitBannerIndex += 1;
			ShowBanner();

			m_nCurrItemGachaBannerIndex += 1;
			ShowItemGachaBanner();
		}

		// Mileage gauge and the tab badges are recomputed every frame rather than on events, so
		// they follow server-side changes without explicit refresh calls.
		UpdateMileageState();

		Update_BoxIcon();

		// Special item gacha countdown and effects only run while that content is not limited.
		if (!NrTSingleton<ContentsLimitManager>.Instance.IsLimitSpecialItemGacha())
		{
			Update_SpecialItemGachaRemainTime();
			Update_SpecialItemGachaEffect();
		}

		if (bRankingOpen)
		{
			Update_TimeRankingRemainTime();
		}
	}


	/// <summary>
	/// Fills each tab and starts the server requests for banners and ticket sale data, hides the
	/// time shop button when the achievement has not unlocked it, lays out the mileage stars,
	/// applies the current mode, and only then lets Update run.
	/// </summary>
	private void InitComponent()
	{
		this.m_dtBg.SetTextureFromBundle("ui/itemshop/itemshopbg");

		// The premium button is disabled first and only re-enabled by UpdatePremiumSolRecruit
		// while the premium tab is active.
		this.SetPremiumRecruit();
		this.SetNormalRecruit();
		this.SetPowerRecruitData();
		// Only sends the banner request; the banner state is filled in later when the reply
		// reaches SetBannerInfo(NkDeserializePacket).
		this.SetBanner();
		this.SetItemGachaInfo();
		this.InitSpecialItemGachaData();
		m_dtLive2D.SetTextureFromBundle( string.Format( "ui/itemshop/shopnpc",0)  );

		//업적으로 이용 시간 상점 오픈 컨텐츠를 닫아 놨으면 버튼을 삭제한다
		if (!NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(GAME.ePLAYERACHIEVEMENT_CONTENTTYPE.TIMESHOP_OPEN_QUEST))
		{
			m_btTimeShopMove.RemoveValueChangedDelegate(new EZValueChangedDelegate(this.OnClickTimeShop));
			m_btTimeShopMove.Visible = false;
			m_lTimeShopTime.Visible = false;
			m_DT_TimeShopTime.Visible = false;
			m_LB_TimeShop.Visible = false;

			// With the time shop hidden, the shop button and its label move into the time shop's
			// place so no gap is left.
			m_btShopMove.SetLocation(m_btTimeShopMove.GetLocationX(), m_btTimeShopMove.GetLocationY(), m_btTimeShopMove.GetLocation().z);
			m_LB_Shop.SetLocation(m_LB_TimeShop.GetLocationX(), m_LB_TimeShop.GetLocationY(), m_LB_TimeShop.GetLocation().z);
		}

		SetMileage();
		SetShowData();
		this.m_bIsInitComponenet = true;
	}


	/// <summary>
	/// Ignores a click on the tab already shown; otherwise switches m_eMode to the clicked tab's
	/// index and redraws.
	/// </summary>
	private void OnClickMode(IUIObject obj)
	{
		UIPanelTab button = obj as UIPanelTab;
		if(button.panel.index == button.panelManager.CurrentPanel.index) return;
		
		// Works because eMODE values equal the tab indexes.
		this.m_eMode = (eMODE)button.panel.index;

		this.SetShowData();
	}

	/// <summary>
	/// Shows the layer group for m_eMode, turns off every power and special gacha effect, then
	/// refreshes only the active tab so its effects and prices are rebuilt from current data. The
	/// ranking tab instead asks the server for the leaderboard.
	/// </summary>
	private void SetShowData()
	{
		// Any open mileage help bubble is closed on every tab switch.
		ShowMileageInfoHelp( false );

		// Layer numbers used: 3 premium, 4 normal recruit, 6 special item gacha, 7 item gacha, 8
		// mileage, 9 ranking. Each case hides the groups of the other tabs.
		switch (this.m_eMode)
		{
		case eMODE.eMODE_PREMIUM:
			base.SetShowLayer(3, true);
			base.SetShowLayer(4, false);
			base.SetShowLayer(6, false);
			base.SetShowLayer(7, false);
			base.SetShowLayer(9, false);

			// Mileage is shown on the premium and item tabs only when its content is not limited.
			if (!NrTSingleton<ContentsLimitManager>.Instance.IsLimitMileage())
			{
				base.SetShowLayer(8, true);
			}

			ShowbannerButton(true);

			ShowHelpBox(true);

			break;
		case eMODE.eMODE_NORMAL:
			base.SetShowLayer(3, false);
			base.SetShowLayer(4, true);
			base.SetShowLayer(6, false);
			base.SetShowLayer(7, false);
			base.SetShowLayer(8, false);
			base.SetShowLayer(9, false);

			ShowbannerButton(false);
			ShowHelpBox(false);

			break;
		case eMODE.eMODE_ITEM:
			base.SetShowLayer(3, false);
			base.SetShowLayer(4, false);
			base.SetShowLayer(7, true);
			base.SetShowLayer(9, false);
			// Layer 6 is turned on first and then off again when special item gacha is limited, so
			// the final state depends only on that limit.
			base.SetShowLayer(6, true);

			if (NrTSingleton<ContentsLimitManager>.Instance.IsLimitSpecialItemGacha())
			{
				base.SetShowLayer(6, false);
			}

			if (!NrTSingleton<ContentsLimitManager>.Instance.IsLimitMileage())
			{
				base.SetShowLayer(8, true);
			}

			ShowbannerButton(true);

			ShowHelpBox(true);

			break;
		// The ranking case leaves the banner arrows as they were; only the premium, item and
		// normal cases set them.
		case eMODE.eMODE_RANKING:
			base.SetShowLayer(3, false);
			base.SetShowLayer(4, false);
			base.SetShowLayer(6, false);
			base.SetShowLayer(7, false);
			base.SetShowLayer(8, false);
			base.SetShowLayer(9, true);

			ShowHelpBox(true);

			break;
		}

		// Effects are hidden before the refreshes below, which turn them back on when the active
		// tab's gauge is full.
		this.InitEffectObj();

		if (this.m_eMode == eMODE.eMODE_PREMIUM)
		{
			this.RefreshPremiumRecruit();
			this.RefreshPowerRecruit();
		}

		if (this.m_eMode == eMODE.eMODE_NORMAL)
		{
			this.RefreshHeartsRecruit();
		}

		if (this.m_eMode == eMODE.eMODE_ITEM)
		{
			this.RefreshItemGacha();
			this.RefreshSpecialItemGacha();
		}

		if( this.m_eMode == eMODE.eMODE_RANKING)
		{
			// The leaderboard is requested every time the ranking tab is opened; the reply arrives
			// through SetAllRankingInfo and SetUserRankingInfo.
			Send_GS_ITEM_GACHA_RANKING_DATA_REQ();
		}
	}

	/// <summary>
	/// Fills the player's own row from userRankingInfo and stores the rank on the reward box button
	/// for OnClickUserRankingRewardInfo.
	/// </summary>
	public void SetMyInfo()
	{
		lb_MyRank_Name.SetText(NrTSingleton<NkCharManager>.Instance.GetCharName());

		string sRank = userRankingInfo.i16Ranking.ToString();
		string sDamage = userRankingInfo.i64Integral.ToString();

		lb_MyRank_Rank.SetText(sRank);
		
		// Clearing the previous animation data first makes the score animate from the new value
		// instead of continuing an older sequence.
		NrTSingleton<UILabelAnimationManager>.Instance.PrevDataDelete(lb_MyRank_Damage);
		NrTSingleton<UILabelAnimationManager>.Instance.TextUpdateAndPlayAni(lb_MyRank_Damage, sDamage);

		int i32Rank = userRankingInfo.i16Ranking;
		// Ranks above 100 share one reward bracket, so they are stored as 101. Example: rank 250
		// gives button data 101, which still fits the byte cast in the click handler.
		if (100 < i32Rank)
		{
			i32Rank = 101;
		}

		m_btUserRankingReward.data = i32Rank;
	}

	/// <summary>
	/// Builds a UILabelStepByStepAniInfo from the arguments and registers it for the label; a null
	/// label is ignored.
	/// </summary>
	private void TextAniSetting(UnityForms.Label text, float loopTime, float loopInterval, float nextValueStopInterval, bool reverse, bool changePartUpdate, bool useComma)
	{
		if(text == null) return;
		UILabelStepByStepAniInfo ani = new UILabelStepByStepAniInfo();
		ani.loopTime = loopTime;
		ani.loopInterval = loopInterval;
		ani.nextValueStopInterval = nextValueStopInterval;
		ani.reverse = reverse;
		ani.changePartUpdate = changePartUpdate;
		ani.useComma = useComma;

		NrTSingleton<UILabelAnimationManager>.Instance.TextAniSetting(text, ani);
	}

	/// <summary>
	/// Keeps the caller's list by reference and redraws the leaderboard.
	/// </summary>
	public void SetAllRankingInfo( List<GACHA_INTEGRAL_RANKING_INFO> rankInfoArray)
	{
		allRankingInfo = rankInfoArray;
		ShowRanking();
	}

	/// <summary>
	/// Keeps the player's entry and redraws the player's row.
	/// </summary>
	public void SetUserRankingInfo( GACHA_INTEGRAL_RANKING_INFO userInfo )
	{
		userRankingInfo = userInfo;
		SetMyInfo();
	}

	/// <summary>
	/// Rebuilds the leaderboard with only ranks 1 to 10; other entries are skipped. Each row shows
	/// rank, name and score, a medal for ranks 1 to 3 and a reward button carrying the rank.
	/// </summary>
	private void ShowRanking()
	{
		UIBaseInfoLoader iconInfo = null;

		nlb_Rank.Clear();
		for( int i = 0; i < allRankingInfo.Count;++i)
		{
			var newItem = new NewListItem(nlb_Rank.ColumnNum, true, string.Empty);

			// The item created above is dropped for out-of-range ranks; ranks below 1 or above 10
			// never reach the list.
			if (1 > allRankingInfo[i].i16Ranking || 10 < allRankingInfo[i].i16Ranking)
			{
				continue;
			}

			newItem.SetListItemData(4, allRankingInfo[i].i16Ranking.ToString(), null, null, null, true);
			newItem.SetListItemData(1, TKString.NEWString(allRankingInfo[i].tcCharName), null, null, null, true);
			newItem.SetListItemData(2, allRankingInfo[i].i64Integral.ToString(), null, null, null, true);
			
			// Row data is the one-based position in the server list, not the rank.
			newItem.Data = i + 1;

			// IconName has three entries, so ranks 1 to 3 get a medal. Example: rank 2 loads
			// IconName[1]; rank 4 clears the medal slot.
			if (allRankingInfo[i].i16Ranking <= IconName.Length)
			{
				newItem.TestBoxTexture(9, true);
				iconInfo = NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary(IconName[allRankingInfo[i].i16Ranking - 1]);
				newItem.SetListItemData(9, iconInfo, null, null, null);
			}
			else
			{
				newItem.TestBoxTexture(9, false);	
			}

			// Always at most 10 here, since the filter above already dropped higher ranks; the
			// clamp matches the one in SetMyInfo.
			int i32Rank = allRankingInfo[i].i16Ranking;
			if (100 < i32Rank)
			{
				i32Rank = 101;
			}
			newItem.SetListItemData(8, string.Empty, i32Rank, new EZValueChangedDelegate(OnClickTopRewardInfo), null, true);


			nlb_Rank.Add(newItem);
		}

		nlb_Rank.RepositionItems();
	}

	/// <summary>
	/// Asks for the ranking data with page step and page size both 0.
	/// </summary>
	public void Send_GS_ITEM_GACHA_RANKING_DATA_REQ()
	{
		GS_ITEM_GACHA_RANKING_DATA_REQ req = new GS_ITEM_GACHA_RANKING_DATA_REQ();
		req.i16PageStep = 0; // Request 
		req.i16PageSize = 0;

		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ITEM_GACHA_RANKING_DATA_REQ, req);
	}

	/// <summary>
	/// Shows the top-ranking reward for the rank stored on the clicked row in the mileage reward
	/// dialog.
	/// </summary>
	private void OnClickTopRewardInfo(IUIObject obj)
	{
		if (null == obj) { return; }

		// The data was set from an int rank no higher than 101, so the byte cast below keeps its
		// value.
		int iRank = (int)((IEZDragDrop)obj).Data;

		RANKING_REWARD data = NrTSingleton<ItemGachaManager>.Instance.GetTopRewardData((byte)iRank);

		MileageReward_DLG _itemMall_DLG = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MILEAGE_REWARD) as MileageReward_DLG;
		if (null != _itemMall_DLG)
		{
			_itemMall_DLG.SetTopReward(data);
		}
	}

	/// <summary>
	/// Same lookup for the player's own reward box, using the rank SetMyInfo stored on it.
	/// </summary>
	private void OnClickUserRankingRewardInfo(IUIObject obj)
	{
		if (null == obj) { return; }

		int iRank = (int)((IEZDragDrop)obj).Data;

		RANKING_REWARD data = NrTSingleton<ItemGachaManager>.Instance.GetTopRewardData((byte)iRank);

		MileageReward_DLG _itemMall_DLG = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MILEAGE_REWARD) as MileageReward_DLG;
		if (null != _itemMall_DLG)
		{
			_itemMall_DLG.SetTopReward(data);
		}
	}

	/// <summary>
	/// Ranking variant of OnClickItemGacha: it checks the lock state, verifies the player holds
	/// enough of the ranking ticket from RankControlData, then opens a confirm box whose yes
	/// callback sends the ranking gacha request.
	/// </summary>
	private void OnClickItemGachaRanking(IUIObject obj)
	{
		// Only one gacha request at a time: a click while a previous pull is still pending is
		// ignored.
		if( this.m_eItemGachaState != eITEMGACHA_STATE.eITEMGACHA_STATE_READY ) return;

		SpecialRecruitDlg.eITEMGACHATYPE type = (SpecialRecruitDlg.eITEMGACHATYPE)((int)((IEZDragDrop)obj).Data);

		int iItemUnique = 0;
		int iNeedVoucher = 0;
		int iNowved = 0;

		if (eITEMGACHATYPE.eITEMGACHATYPE_ONETIME == type)
		{
			iItemUnique = RankControlData.m_i32OneItemUnique;
			iNeedVoucher = RankControlData.m_i32OneNeed;
			iNowved = NkUserInventory.GetInstance().Get_First_ItemCnt(iItemUnique);
		}

		if (eITEMGACHATYPE.eITEMGACHATYPE_ELEVENTIME == type)
		{
			iItemUnique = RankControlData.m_i32TenItemUnique;
			iNeedVoucher = RankControlData.m_i32TenNeed;
			iNowved = NkUserInventory.GetInstance().Get_First_ItemCnt(iItemUnique);
		}

		// Only paid pulls need the ticket check; a FREETIME type skips it.
		if (type != eITEMGACHATYPE.eITEMGACHATYPE_FREETIME)
		{
			// An event record without an item unique or with a zero cost silently refuses the
			// pull.
			if (0 >= iItemUnique || 0 >= iNeedVoucher)
			{
				return;
			}

			// Example: a cost of 10 with 7 tickets held posts the "not enough" notice naming the
			// ticket item and opens no confirm box.
			if (iNeedVoucher > iNowved)
			{
				string strMessage = string.Empty;
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage,
					NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("198"),									
					"targetname",
					NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(iItemUnique));

				Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.NOTICE_MSG);
				return;
			}
		}

		MsgBoxUI _msg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;

		string strtext = string.Empty;
		string name = string.Empty;

		NrCharUser pCharUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
		if (pCharUser != null)
		{
			NrPersonInfoUser pCInfo = pCharUser.GetPersonInfo() as NrPersonInfoUser ;
			if (pCInfo != null)
			{
				name = pCInfo.GetCharName();
			}
		}

		string strName = string.Empty;

		if (eITEMGACHATYPE.eITEMGACHATYPE_ONETIME == type)
		{
			strName = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5190");
		}

		if (eITEMGACHATYPE.eITEMGACHATYPE_ELEVENTIME == type)
		{
			strName = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5191");
		}

		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strtext,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("78"),
			"charname",
			name,
			"targetname",
			strName);

		// The gacha type is passed as the event object so MsgBoxOKEvent_ItemGachaRanking knows
		// which request to send.
		_msg.SetMsg(
			new YesDelegate(MsgBoxOKEvent_ItemGachaRanking),
			type,
			null,
			null,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5189"),
			strtext,
			eMsgType.OK_CANCEL);

		// The mileage reward hint is only added to paid pulls and only once mileage has reached
		// the maximum point.
		if (eITEMGACHATYPE.eITEMGACHATYPE_FREETIME != type)
		{
			long curMileage = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.MILEAGE_POINT);
			if (curMileage >= NrTSingleton<ItemGachaManager>.Instance.GetMaxGachaMileagePoint())
			{
				_msg.ShowMileageRewardNoti(true);
			}
		}
	}

	/// <summary>
	/// Confirm callback for the ranking gacha: locks the gacha state, then sends the one-time or
	/// eleven-time ranking request. Any other type only locks the state.
	/// </summary>
	private void MsgBoxOKEvent_ItemGachaRanking(object EventObject)
	{
		// The state is set before sending; only SetItemGachaState_ActionFinish returns it to
		// READY, and until then both gacha click handlers return at once.
		this.m_eItemGachaState = SpecialRecruitDlg.eITEMGACHA_STATE.eITEMGACHA_STATE_ACTION;

		SpecialRecruitDlg.eITEMGACHATYPE type = (eITEMGACHATYPE)EventObject;

		if (eITEMGACHATYPE.eITEMGACHATYPE_ONETIME== type)
		{
			NrTSingleton<ItemGachaManager>.Instance.Send_GS_ITEM_GACHA_RANKING_REQ_OneTime();
		}
		else if (eITEMGACHATYPE.eITEMGACHATYPE_ELEVENTIME == type)
		{
			NrTSingleton<ItemGachaManager>.Instance.Send_GS_ITEM_GACHA_RANKING_REQ_ElevenTime();
		}
	}

	/// <summary>
	/// Writes the ranking event countdown every frame; at or past the end time the label switches
	/// to a fixed "ended" text.
	/// </summary>
	private void Update_TimeRankingRemainTime()
	{
		string szText = string.Empty;
		long remainTime = SpecialRecruitDlg.i32RankingTime - PublicMethod.GetCurTime();

		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szText,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3302"), // {timestring} 남음
			"timestring", NrTSingleton<NrTableTimeShopManager>.Instance.GetTimeToString(remainTime));
		// The formatted time string is built first and then either replaced or prefixed, so a
		// remaining time of zero or less never shows a time.
		if (0 >= remainTime)
		{ szText = "The event has ended."; }
		else
		{ szText = "Time Remains : " + szText; }
		m_lTimeRankingTime.SetText(szText);
	}

	/// <summary>
	/// Reads four inventory counts and rewrites a label only when its count differs from the cached
	/// value, which avoids a text update every frame.
	/// </summary>
	private void UpdateUserGoods()
	{
		// 용기
		int i32UserHearts = NkUserInventory.GetInstance().Get_First_ItemCnt(70000); // 70000 //용기
		if (this.m_i32UserHeartsCount != i32UserHearts)
		{
			this.m_i32UserHeartsCount = i32UserHearts;
			this.m_lHeartsCount.SetText( ANNUALIZED.Convert( this.m_i32UserHeartsCount ));
		}

		// 소울젬
		int i32UserSoulGem = NkUserInventory.GetInstance().Get_First_ItemCnt(70002);// 70002 // 소울젬
		if (this.m_i32UserSoulGemCount != i32UserSoulGem)
		{
			this.m_i32UserSoulGemCount = i32UserSoulGem;
			this.m_lSoulGemCount.SetText( ANNUALIZED.Convert( this.m_i32UserSoulGemCount ));
		}

		// 조합석
		int i32UserMythElxire = NkUserInventory.GetInstance().Get_First_ItemCnt(50311);// 50311 // 신화의 영약
		if (this.m_i32UserMythElxireCount != i32UserMythElxire)
		{
			this.m_i32UserMythElxireCount = i32UserMythElxire;
			this.m_lMythEixirCount.SetText( ANNUALIZED.Convert( this.m_i32UserMythElxireCount ));
		}


		// The ranking ticket count follows the one-time ranking item unique of RankControlData.
		int i32UserRankingNeedItem = NkUserInventory.GetInstance().Get_First_ItemCnt(RankControlData.m_i32OneItemUnique); // 랭킹 소환권
		if (this.m_i32UserRankingNeedItemCount != i32UserRankingNeedItem)
		{
			this.m_i32UserRankingNeedItemCount = i32UserRankingNeedItem;
			this.lb_Need_Item.SetText(ANNUALIZED.Convert(this.m_i32UserRankingNeedItemCount));
		}
	}

	/// <summary>
	/// Opens the gem item mall on a sub page chosen by the clicked goods button's item id; data of
	/// any other id sends nothing.
	/// </summary>
	protected virtual void OnClickGoods(IUIObject obj)
	{
		if (obj == null)
		{
			return;
		}

		// Buttons without data are ignored before the cast, so a missing value cannot throw.
		if (((IEZDragDrop)obj).Data == null)
		{
			return;
		}

		int i32ItemID = (int)((IEZDragDrop)obj).Data;

		if (i32ItemID == 70000)
		{
			NrTSingleton<ItemMallItemManager>.Instance
				.Send_GS_ITEMMALL_INFO_REQ(GAME.eITEMMALL_TYPE.ITEMMALL_TYPE_GEM,
					true, // 하트샵,//젤바 상점으로 오픈
					1); // 무료하트 상점으로 오픈
		}

		if (i32ItemID == 70002 || i32ItemID == 50311)
		{
			NrTSingleton<ItemMallItemManager>.Instance
				.Send_GS_ITEMMALL_INFO_REQ(GAME.eITEMMALL_TYPE.ITEMMALL_TYPE_GEM, true, // 하트샵,//젤바 상점으로 오픈
					0); // 젬 상점으로 오픈
		}
	}
	/// <summary>
	/// Opens the item mall in normal mode on the pack page; several buttons share this handler.
	/// </summary>
	protected virtual void OnClickShop(IUIObject obj)
	{
		ItemMallDlg _itemMall_DLG = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEMMALL_DLG) as ItemMallDlg;
		if (null != _itemMall_DLG)
		{
			_itemMall_DLG.SetShowMode(ItemMallDlg.eMODE.eMODE_NORMAL, false);
			_itemMall_DLG.SetShowType(GAME.eITEMMALL_TYPE.ITEMMALL_TYPE_PACK);
		}
	}

	/// <summary>
	/// Opens the time shop exchange dialog only when the time shop content is on.
	/// </summary>
	protected virtual void OnClickTimeShop(IUIObject obj)
	{
		// 이용 시간 통합 기능이 OFF일 경우 예외 처리
		if (!NrTSingleton<ContentsLimitManager>.Instance.IsTimeShop())
		{
			return;
		}

		NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.TIMESHOPEXCHANGE_DLG);
	}

	/// <summary>
	/// Picks one of three help addresses by the platform flags, escapes it and asks the platform
	/// layer to open it.
	/// </summary>
	private void OnClickHelp(IUIObject _Obj)
	{
		string eventURL = "http://help.example/recruit/guide1";

		if (NrTSingleton<NrPlatform>.Instance.IsKakao)
		{
			eventURL = "http://help.example/recruit/guide2";
		}
		else if (NrTSingleton<NrPlatform>.Instance.IsIPhone)
		{
			eventURL = "http://help.example/recruit/guide3";
		}

		NrTSingleton<NrPlatform>.Instance.OpenURL(Uri.EscapeUriString(eventURL));
	}

	/// <summary>
	/// Writes time left until the character's next refresh time into the time shop label; it does
	/// nothing before the character info exists.
	/// </summary>
	private void Update_TimeShopRemainTime()
	{
		if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo == null)
		{
			return;
		}

		string szText = string.Empty;
		var remainTime = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.NextRefreshTime - PublicMethod.GetCurTime();

		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szText,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3302"), // {timestring} 남음
			"timestring", NrTSingleton<NrTableTimeShopManager>.Instance.GetTimeToString(remainTime));
		m_lTimeShopTime.SetText(szText);
	}

	/// <summary>
	/// Shows or hides the help speech box and its tail together.
	/// </summary>
	private void ShowHelpBox(bool isShow)
	{
		m_DT_Box.Visible = isShow;
		m_DT_BoxTail.Visible = isShow;
	}

	/// <summary>
	/// All three badges are hidden first and then shown from the current states, so a badge
	/// disappears on the frame its state leaves ACTION. The first badge covers free premium and
	/// full power recruit, the second the free item gacha, the third the free hearts recruit.
	/// </summary>
	private void Update_BoxIcon()
	{
		m_Notice.Visible = false;
		m_Notice2.Visible = false;
		m_Notice3.Visible = false;

		if (m_ePremiumRecruit == eFREERECRUIT_STATE.eFREERECRUIT_STATE_ACTION || 
			m_ePowerRecruit == ePOWERRECRUIT_STATE.ePOWERRECRUIT_STATE_ACTION)
		{
			m_Notice.Visible = true;
		}

		if (m_eFreeItemGacha == eFREERECRUIT_STATE.eFREERECRUIT_STATE_ACTION)
		{
			m_Notice2.Visible = true;
		}

		if (m_eHeartRecruit == eFREERECRUIT_STATE.eFREERECRUIT_STATE_ACTION)
		{
			m_Notice3.Visible = true;
		}
	}

	/// <summary>
	/// Hides the gauge and button effects of both power recruit and special item gacha; the
	/// particle child objects are left to the Update_*Effect methods.
	/// </summary>
	private void InitEffectObj()
	{
		if (m_GOPowerRecruitEffect01 != null)
		{
			m_GOPowerRecruitEffect01.SetActive(false);
		}

		if (m_GOPowerRecruitEffect02 != null)
		{
			m_GOPowerRecruitEffect02.SetActive(false);
		}

		if (m_GOSpecialItemGachaEffect01 != null)
		{
			m_GOSpecialItemGachaEffect01.SetActive(false);
		}

		if (m_GOSpecialItemGachaEffect02 != null)
		{
			m_GOSpecialItemGachaEffect02.SetActive(false);
		}
	}


	/// <summary>
	/// Only requests banner data; the reply is handled by SetBannerInfo(NkDeserializePacket).
	/// </summary>
	private void SetBanner()
	{

		SendToServerBannerInfo();

	}

	//	@brief	SetBanner 처음 열릴 때 네트워크 응답 수신확인할 수 없었다고 판단하여 변경
	public void SetBannerInfo( NkDeserializePacket kDeserializePacket )
	{
		// Reads the header first; each banner record is then read from the same deserializer in
		// sequence, so the loop below has to consume one record per counted banner.
		GS_BANNER_INFO_ACK packet = kDeserializePacket.GetPacket< GS_BANNER_INFO_ACK >();

		if( packet != null )
		{       
			// The counts and collections are reset before reading, so a repeated reply replaces
			// the old banners instead of adding to them.
			m_nMaxSolRecruitBannerCount = 0;
			m_nMaxItemGachaBannerCount = 0;

			m_ListSolRecruitBanner.Clear();                      

			m_DicItemGachaBanner.Clear();                        

			m_DicSpecialItemGachaBanner.Clear();

			// A negative image index or a bundle name of "0" drops that banner; the continue only
			// skips the rest of the current record.
			for( byte i = 0; i < packet.i8BannerCount; i++ )
			{
				BANNERINFO infoPacket = kDeserializePacket.GetPacket< BANNERINFO >();

				if( infoPacket.i8BannerType == (byte)eSERVER_BANNER_TYPE.SHOP_NEMERISSOLRECRUIT )
				{
					if( infoPacket.i16BannerImageIndex < 0 )
					{
						continue;
					}

					// The list stores the server's image number; SetBannerInfo() later puts the
					// number at the current position into the bundle path.
					m_ListSolRecruitBanner.Add( (int)infoPacket.i16BannerImageIndex );
					m_nMaxSolRecruitBannerCount++;
				}

				if( infoPacket.i8BannerType == (byte)eSERVER_BANNER_TYPE.SHOP_ITEMGACHA )
				{
					if( infoPacket.i16BannerImageIndex < 0 )
					{
						continue;
					}

					string bundlename = TKString.NEWString( infoPacket.strBundleName );
					if( bundlename.Equals( "0" ) )
					{
						continue;
					}

					// Dictionary.Add throws if two item gacha banners of one reply share an image
					// index.
					m_DicItemGachaBanner.Add( (int)infoPacket.i16BannerImageIndex, bundlename );
					m_nMaxItemGachaBannerCount++;
				}

				if( infoPacket.i8BannerType == (byte)eSERVER_BANNER_TYPE.SHOP_ITEMSPECIALGACHA )
				{
					if( infoPacket.i16BannerImageIndex < 0 )
					{
						continue;
					}

					string bundlename = TKString.NEWString( infoPacket.strBundleName );
					if( bundlename.Equals( "0" ) )
					{
						continue;
					}

					m_DicSpecialItemGachaBanner.Add( (int)infoPacket.i16BannerImageIndex, bundlename );
				}
			}
		}

		// The premium index starts from the image number held in the last list entry; ShowBanner
		// wraps it to 0 if it is not a valid position.
		if( m_nMaxSolRecruitBannerCount > 0 )
		{
			m_nCurrSolRecruitBannerIndex = m_ListSolRecruitBanner[m_nMaxSolRecruitBannerCount - 1];
		}

		// With item gacha banners the index starts at the last position; with none, a default
		// bundle is added under key 0 so the item banner always has something to show.
		if (m_nMaxItemGachaBannerCount > 0)
		{
			m_nCurrItemGachaBannerIndex = m_DicItemGachaBanner.Count - 1;
		}
		else
		{
			m_DicItemGachaBanner.Add( 0, "ui/item/itemgacha_0" );
			m_nMaxItemGachaBannerCount += 1;
		}
	}

	/// <summary>
	/// Shows or hides both banner arrows and their buttons together.
	/// </summary>
	private void ShowbannerButton( bool isShow)
	{
		m_dtArrow01.Visible = isShow;
		m_dtArrow02.Visible = isShow;
		m_btArrow01.Visible = isShow;
		m_btArrow02.Visible = isShow;
	}

	/// <summary>
	/// Jumps the premium banner to the position carried by the clicked number button, redrawing
	/// only when it differs from the current one.
	/// </summary>
	private void BannerIndex(IUIObject obj)
	{
		if( obj == null )
		{
			return;
		}

		int nIndex = (int)((IEZDragDrop)obj).Data;
		if( m_nCurrSolRecruitBannerIndex != nIndex )
		{
			m_nCurrSolRecruitBannerIndex = nIndex;
			SetBannerInfo();
		}
	}

	/// <summary>
	/// Steps both banners by the arrow's data (-1 or +1) and lets the Show methods wrap the
	/// indexes; it does nothing until both banner indexes are set.
	/// </summary>
	private void BannerMove(IUIObject obj)
	{
		if( obj == null )
		{
			return;
		}

		if( m_nCurrSolRecruitBannerIndex < 0 )
		{
			return;
		}

		if (m_nCurrItemGachaBannerIndex < 0)
		{
			return;
		}

		int nValue = (int)((IEZDragDrop)obj).Data;
		m_nCurrSolRecruitBannerIndex += nValue;
		m_nCurrItemGachaBannerIndex += nValue;

		ShowBanner();
		ShowItemGachaBanner();
	}

	/// <summary>
	/// Loads the premium banner texture for the current position, using the language-specific path
	/// when the multi-language system is on.
	/// </summary>
	private void SetBannerInfo()
	{
		if( m_nCurrSolRecruitBannerIndex == -1 )
		{
			return;
		}

		string url = string.Empty;
		int nIndex = 0;
		// With an empty list the image number stays 0.
		if (m_ListSolRecruitBanner.Count > 0)
		{
			nIndex= m_ListSolRecruitBanner[m_nCurrSolRecruitBannerIndex];
		}

		// Example: with the list [4, 7] and position 1 the bundle path ends in
		// "solrecruit_premiumad7".
		if( NrTSingleton<LanguageManager>.Instance.UseMultiLangSystem )
		{
			string pathFormat = "lang/" + NrTSingleton<LanguageManager>.Instance.LangType + "/ui/solrecruit/solrecruit_premiumad{0}";
			url = string.Format( pathFormat , nIndex  );
		}
		else
		{
			url = string.Format( "UI/SolRecruit/solrecruit_premiumad{0}" , nIndex );
		}

		m_dtBanner.SetTextureFromBundle( url );
	}


	/// <summary>
	/// Loads the item gacha banner bundle stored for the current index; the index is used as a
	/// dictionary key here.
	/// </summary>
	private void SetItemGachaBannerInfo()
	{
		if (m_nCurrItemGachaBannerIndex == -1)
		{
			return;
		}

		string url = string.Empty;
		if (m_DicItemGachaBanner.Count > 0)
		{
			url = m_DicItemGachaBanner[m_nCurrItemGachaBannerIndex];
		}
		
		m_DT_Banner_02.SetTextureFromBundle(url);
	}

	/// <summary>
	/// Wraps the premium index into the list: below 0 goes to the last position and past the end
	/// goes to 0. Example: three banners and index 3 wrap to 0; index -1 becomes 2.
	/// </summary>
	private void ShowBanner()
	{
		if (m_nCurrSolRecruitBannerIndex < 0)
		{
			m_nCurrSolRecruitBannerIndex = m_ListSolRecruitBanner.Count - 1;
		}
		else if (m_ListSolRecruitBanner.Count <= m_nCurrSolRecruitBannerIndex)
		{
			m_nCurrSolRecruitBannerIndex = 0;
		}

		SetBannerInfo();
	}

	/// <summary>
	/// Same index jump as BannerIndex, but for the item gacha banner only.
	/// </summary>
	private void SetItemGachaBannerIndex(IUIObject obj)
	{
		if (obj == null)
		{
			return;
		}

		int nIndex = (int)((IEZDragDrop)obj).Data;
		if (m_nCurrItemGachaBannerIndex != nIndex)
		{
			m_nCurrItemGachaBannerIndex = nIndex;
			SetItemGachaBannerInfo();
		}
	}

	/// <summary>
	/// Steps only the item gacha banner by the button's data and wraps it.
	/// </summary>
	private void SetItemGachaBannerMove(IUIObject obj)
	{
		if (obj == null)
		{
			return;
		}

		if (m_nCurrItemGachaBannerIndex < 0)
		{
			return;
		}

		int nValue = (int)((IEZDragDrop)obj).Data;
		m_nCurrItemGachaBannerIndex += nValue;

		ShowItemGachaBanner();
	}

	/// <summary>
	/// Same wrap rule as ShowBanner, using the count of the item gacha dictionary.
	/// </summary>
	private void ShowItemGachaBanner()
	{
		if (m_nCurrItemGachaBannerIndex < 0)
		{
			m_nCurrItemGachaBannerIndex = m_DicItemGachaBanner.Count - 1;
		}
		else if (m_DicItemGachaBanner.Count <= m_nCurrItemGachaBannerIndex)
		{
			m_nCurrItemGachaBannerIndex = 0;
		}

		SetItemGachaBannerInfo();
	}


	/// <summary>
	/// Disables the single-pull button, refreshes the free-claim state and price display, and
	/// writes the eleven-pull price. The price text is left unchanged when the eleven-pull voucher
	/// is not currently offered.
	/// </summary>
	private void SetPremiumRecruit()
	{
		m_btRecruit.SetEnabled(false);

		RefreshPremiumRecruit();

		ITEM_MALL_ITEM Item1 = GetItemVoucherData(SOLRECRUIT_VOUCHER_CASH11);
		if (Item1 != null)
		{
			float fItemPrice1 = Item1.m_fPrice;
			// Dividing by 1 and casting to int drops any fraction: a price of 29.9 shows as 29.
			int iMoney = (int)(fItemPrice1 / 1);
			m_lPrice02.SetText(iMoney.ToString());
		}
	}


	/// <summary>
	/// Handles both premium buttons. A single pull while the free claim is available goes to the
	/// free confirm box; otherwise the matching paid voucher is looked up and handed to
	/// SetMsgBoxSolRecruit. If no confirm box opens, a lock left in READY is released so the next
	/// click can try again.
	/// </summary>
	protected virtual void OnClickPremiumRecruit(IUIObject obj)
	{
		if (obj == null)
		{
			return;
		}

		if (((IEZDragDrop)obj).Data == null)
		{
			return;
		}

		GAME.eSolRecruitType eSolRecruit = (GAME.eSolRecruitType)((int)((IEZDragDrop)obj).Data);

		ITEM_MALL_ITEM Item = null;
		if (eSolRecruit == GAME.eSolRecruitType.HEROPIECE)
		{
			// NONE means the free state has not been computed yet, so the click is ignored.
			if (m_ePremiumRecruit == 0)
			{
				return;
			}

			// In the free state the button always takes the free path, even when the confirm box
			// cannot open; a paid single pull is only offered once the free claim is used.
			if (m_ePremiumRecruit == eFREERECRUIT_STATE.eFREERECRUIT_STATE_ACTION)
			{// 프리미엄 무료 소환
				Item = GetItemVoucherData(SOLRECRUIT_VOUCHER_CASH1);
				if (Item == null)
				{
					return;
				}

				if (!isFreeRecruit(Item))
				{				
					if (eRECRUIT_STATE.eRECRUIT_STATE_READY == m_eRecruitState)
					{
						m_eRecruitState = eRECRUIT_STATE.eRECRUIT_STATE_NONE;
					}
				}

				return;
			}

			// 프리미엄 1회
			Item = GetItemVoucherData(SOLRECRUIT_VOUCHER_CASH1);
		}

		// Any button data other than the two handled values leaves Item null and returns below.
		if (eSolRecruit == GAME.eSolRecruitType.PREMIUM20)
		{
			// 프리미엄 11회
			Item = GetItemVoucherData(SOLRECRUIT_VOUCHER_CASH11);
		}

		if (Item == null)
		{
			return;
		}

		if (!SetMsgBoxSolRecruit(Item))
		{
			if (eRECRUIT_STATE.eRECRUIT_STATE_READY == m_eRecruitState)
			{
				m_eRecruitState = eRECRUIT_STATE.eRECRUIT_STATE_NONE;
			}
		};
	}


	/// <summary>
	/// A voucher counts as offered when the character still holds time on it; otherwise it must be
	/// an enabled shop product that BuyItem accepts and that has not hit its purchase count limit.
	/// </summary>
	private bool isItemVoucherData(ITEM_MALL_ITEM ItemMallItem)
	{
		PROTOCOL.ITEM_VOUCHER_DATA sIVD = NrTSingleton<ItemMallItemManager>.Instance.GetItemVoucherDataFromItemID(ItemMallItem.m_Idx);
		if (sIVD != null)
		{
			GAME.eVOUCHER_TYPE eVoucherType = (GAME.eVOUCHER_TYPE)sIVD.ui8VoucherType;

			// A positive remaining time makes the entry usable at once, without the shop checks.
			long isUsableVoucher = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetVoucherRemainTime(eVoucherType, ItemMallItem.m_Idx);
			if (isUsableVoucher > 0)
			{
				return true;
			}
		}
		//반복구매가능여부 체크되었으면 미리 return 시킴....
		if (!NrTSingleton<ContentsLimitManager>.Instance.IsShopProduct(ItemMallItem.m_Idx) ||
			!NrTSingleton<ItemMallItemManager>.Instance.BuyItem(ItemMallItem.m_Idx))
		{
			return false;
		}

		// 구매 회수 제한 체크.
		if (!NrTSingleton<ItemMallItemManager>.Instance.IsBuyCountLimit(ItemMallItem))
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Runs the purchase checks for a premium voucher and, if all pass, opens the confirm box and
	/// returns true. It takes the lock by setting READY before the checks, so callers must reset
	/// READY to NONE when false is returned.
	/// </summary>
	private bool SetMsgBoxSolRecruit(ITEM_MALL_ITEM Item)
	{
		if (Item == null)
		{
			return false;
		}

		// A second purchase cannot start while another is being prepared, confirmed or finishing.
		if (eRECRUIT_STATE.eRECRUIT_STATE_NONE != m_eRecruitState)
		{
			return false;
		}

		m_eRecruitState = eRECRUIT_STATE.eRECRUIT_STATE_READY;


#region 상점다시체크
		// 구매 가능성 체크
		if (!NrTSingleton<ContentsLimitManager>.Instance.IsShopProduct(Item.m_Idx) ||
		!NrTSingleton<ItemMallItemManager>.Instance.BuyItem(Item.m_Idx))
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("658"));
			return false;
		}
#endregion

#region Cash상품구매 트래픽 유실체크
		// Cash items also need a live game socket and a non-zero serial number on the character
		// info; each failure posts its own notice.
		if (Item.m_nMoneyType == (int)GAME.eITEMMALL_MONEY_TYPE.CASH)
		{
			if (BaseNet_Game.GetInstance().IsSocketConnected() == false)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("382"));
				return false;
			}

			NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

			if (kMyCharInfo.m_SN == 0)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270"));
				return false;
			}
		}
#endregion

		// An item mall trade already in progress blocks the purchase without a message.
		if (NrTSingleton<ItemMallItemManager>.Instance.Trading)
		{
			return false;
		}

		// The item mall manager decides whether the player can pay for the item and posts its own
		// notice when not.
		if (!NrTSingleton<ItemMallItemManager>.Instance.CanBuyItemByHeartsOrGold_Notify(Item))
		{
			return false;
		}

		// Only the single voucher checks the ready-soldier list here; 100 or more waiting soldiers
		// blocks it with notice 507.
		if (Item.m_Idx == SOLRECRUIT_VOUCHER_CASH1)
		{
			NkReadySolList pReadySolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
			if (pReadySolList == null || pReadySolList.GetCount() >= 100)
			{
				string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("507");
				Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
				return false;
			}
		}

		string name = string.Empty;
		NrCharUser pCharUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
		if (pCharUser != null)
		{
			NrPersonInfoUser pCInfo = pCharUser.GetPersonInfo() as NrPersonInfoUser ;
			if (pCInfo != null)
			{
				name = pCInfo.GetCharName();
			}
		}

		MsgBoxUI _msg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		string strtext = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strtext,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("78"),
			"charname",
			name,
			"targetname",
			NrTSingleton<NrTextMgr>.Instance.GetTextFromItem(Item.m_strTextKey));

		// The item travels as the event object to MsgBoxOKEvent_PremiumRecruit; cancelling runs
		// MsgBoxOKEvent_Cancel, which releases the lock.
		_msg.SetMsg(
			new YesDelegate(MsgBoxOKEvent_PremiumRecruit),
			Item,
			new NoDelegate(MsgBoxOKEvent_Cancel),
			null,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("845"),
			strtext,
			eMsgType.OK_CANCEL);

		// Voucher cash and voucher gold items also show the item mall policy text in the box.
		if (Item.m_nGroup == (int)GAME.eITEMMALL_GROUP.VOUCHER_CASH_ITEM ||
			Item.m_nGroup == (int)GAME.eITEMMALL_GROUP.VOUCHER_GOLD_ITEM)
		{
			_msg.SetPolicy(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3328"));
			_msg.ShowItemMallPolicy(true);
		}

		// Adds the mileage reward hint once mileage has reached the maximum point.
		long MileagePoint = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.MILEAGE_POINT);
		if (MileagePoint >= NrTSingleton<ItemGachaManager>.Instance.GetMaxGachaMileagePoint())
		{
			_msg.ShowMileageRewardNoti(true);
		}

		return true;
	}

	/// <summary>
	/// Confirm callback for a paid premium pull: closes any open card result dialog, switches the
	/// lock to ACTION with a new time stamp, asks the server whether the trade may proceed, and
	/// records the item as the current trade.
	/// </summary>
	private void MsgBoxOKEvent_PremiumRecruit(object EventObject)
	{
		if (EventObject == null)
		{
			return;
		}

		// A trade already in progress ignores the confirm.
		if (NrTSingleton<ItemMallItemManager>.Instance.Trading)
		{
			return;
		}

		ITEM_MALL_ITEM pITEM = EventObject as ITEM_MALL_ITEM;
		if (pITEM == null)
		{
			return;
		}

		CardOpendlg _carOpenDLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CARDOPEN_DLG) as CardOpendlg ;
		if (_carOpenDLG != null)
		{
			_carOpenDLG.OnClose();
		}

		// The time stamp starts the 5-unit timeout in Update, which frees the lock if no finish
		// call arrives.
		m_eRecruitState = eRECRUIT_STATE.eRECRUIT_STATE_ACTION;
		m_EffectUpdateTime = PublicMethod.GetCurTime();

		// Only the can-trade check is sent from here; the purchase itself follows from the reply,
		// handled outside this class.
		SendToServerPremiumRecruit(pITEM);

		NrTSingleton<ItemMallItemManager>.Instance.SetTradeItem(pITEM, ItemMallItemManager.eItemMall_SellType.ITEMMALL);
		NrTSingleton<ItemMallItemManager>.Instance.SetLastItemMallType((GAME.eITEMMALL_MONEY_TYPE)pITEM.m_nMoneyType);
	}

	/// <summary>
	/// Cancel on the premium confirm releases the lock at once.
	/// </summary>
	private void MsgBoxOKEvent_Cancel(object EventObject)
	{
		m_eRecruitState = eRECRUIT_STATE.eRECRUIT_STATE_NONE;
	}

	/// <summary>
	/// Sets the premium free state from the time left: READY while time remains, ACTION once it is
	/// zero or less, except that RECRUIT is kept so a claim already sent is not offered again. It
	/// then redraws the premium price area.
	/// </summary>
	private void RefreshPremiumRecruit()
	{
		TimeSpan LeftTimeFreeRecruit = getLeftTimeFreeSolRecruit();
		if (0.0 >= LeftTimeFreeRecruit.TotalSeconds)
		{
			if (m_ePremiumRecruit != eFREERECRUIT_STATE.eFREERECRUIT_STATE_RECRUIT)
			{
				m_ePremiumRecruit = eFREERECRUIT_STATE.eFREERECRUIT_STATE_ACTION;
			}
		}
		else
		{
			m_ePremiumRecruit = eFREERECRUIT_STATE.eFREERECRUIT_STATE_READY;
		}

		UpdatePremiumSolRecruit();
	}

	/// <summary>
	/// Both times go through PublicMethod.GetDueDate so the difference is taken in one time base;
	/// zero or negative means the free premium pull is available.
	/// </summary>
	private TimeSpan getLeftTimeFreeSolRecruit()
	{
		long nextFreeRecruitTime = 0;
		nextFreeRecruitTime = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.FREE_SOLRECRUIT);
		DateTime CurTime = PublicMethod.GetDueDate(PublicMethod.GetCurTime());
		DateTime dueDate = PublicMethod.GetDueDate(nextFreeRecruitTime);
		TimeSpan LeftTimeFreeRecruit = dueDate - CurTime;
		return LeftTimeFreeRecruit;
	}

	/// <summary>
	/// Redraws the premium single-pull area: the free label and reward icon in ACTION, otherwise
	/// the paid price, the soul gem icon and a countdown notice. Everything is hidden first, and on
	/// another tab it returns with all of it hidden and the button left as it was.
	/// </summary>
	private void UpdatePremiumSolRecruit()
	{
		m_lRecruitNotice01.Visible = false;
		m_lPrice01.Visible = false;
		m_LB_PriceFree.Visible = false;
		m_dtNoticeBG01.Visible = false;
		m_DT_SoulGem1.Visible = false;
		m_dtRewardIcon.Visible = false;

		// Returning here also skips the SetEnabled(true) at the end, so the button disabled by
		// SetPremiumRecruit stays disabled until a refresh runs on the premium tab.
		if (m_eMode != SpecialRecruitDlg.eMODE.eMODE_PREMIUM)
		{
			return;
		}

		if (m_ePremiumRecruit == SpecialRecruitDlg.eFREERECRUIT_STATE.eFREERECRUIT_STATE_ACTION)
		{// 프리미엄 일부 무료 소환 가능
			m_btRecruit.SetButtonTextureKey("Win_B_NewBtnBlue");
			m_LB_PriceFree.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3344"));
			m_LB_PriceFree.Visible = true;
			m_dtRewardIcon.Visible = true;
		}
		else
		{
			m_btRecruit.SetButtonTextureKey("Win_B_NewBtnOrange");
			ITEM_MALL_ITEM Item1 = GetItemVoucherData(SOLRECRUIT_VOUCHER_CASH1);
			if (Item1 != null)
			{
				float fItemPrice1 = Item1.m_fPrice;
				int iMoney = (int)(fItemPrice1 / 1);
				m_lPrice01.SetText(iMoney.ToString());
				m_lPrice01.Visible = true;
			}

			TimeSpan LeftTimeFreeRecruit = getLeftTimeFreeSolRecruit();

			string szText = string.Empty;
			string arrText = string.Empty;
			string szTime = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("849");
			// 1분 이하로 남았을 때 0분으로 보일수 있는 문제 수정
			int iMinute = LeftTimeFreeRecruit.Minutes;
			// Example: 0 days, 0 hours and 40 seconds left has Minutes 0 and would read as zero
			// minutes, so it is raised to 1. Anything from one hour up shows the real minutes.
			if (LeftTimeFreeRecruit.Days == 0 && LeftTimeFreeRecruit.Hours == 0 && iMinute <= 1)
			{
				iMinute = 1;
			}

			// First fills the day, hour and minute pattern, then places that string into the
			// countdown sentence.
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref arrText,
				szTime,
				"day",
				LeftTimeFreeRecruit.Days,
				"hour",
				LeftTimeFreeRecruit.Hours,
				"min",
				iMinute);

			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szText,
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3343"),
				"timestring", arrText);

			m_lRecruitNotice01.SetText(szText);
			m_dtNoticeBG01.Visible = true;
			m_lRecruitNotice01.Visible = true;
			m_DT_SoulGem1.Visible = true;
		}

		m_btRecruit.SetEnabled(true); 
	}

	/// <summary>
	/// Only sends the ticket sale request; the list itself is built when SetTicketSellInfo receives
	/// the reply.
	/// </summary>
	protected virtual void SetNormalRecruit()
	{
		SendToServerTicketSellInfo();
	}

	/// <summary>
	/// Rebuilds the normal-recruit list in a fixed order (hearts rows, ten-pull legend row, ticket
	/// rows), then refreshes the hearts rows and scrolls back to the saved position.
	/// </summary>
	private void SetNormalRecruitList()
	{
		localPosition = m_nlbNormalRecruit.ScrollPosition;
		m_nlbNormalRecruit.Clear();
		SetHeartsRecruit();
		SetLegendTenRecruit();
		SetTicketRecruit();
		// Items are repositioned before the refresh and the scroll, so both work on the final
		// layout.
		m_nlbNormalRecruit.RepositionItems();

		RefreshHeartsRecruit();
		this.m_nlbNormalRecruit.ScrollListTo(localPosition);
	}

	/// <summary>
	/// Waits one frame and then caps the saved scroll position at 1.0.
	/// </summary>
	IEnumerator FixScrollPosCo()
	{
		yield return null;

		if (this.localPosition > 1.0f)
			this.localPosition = 1.0f;
	}

	/// <summary>
	/// Opens the item tooltip for the inventory item whose id is stored on the clicked row; an id
	/// no longer in the inventory opens nothing.
	/// </summary>
	private void ClickNormalRecruitToolTip(IUIObject obj)
	{
		long id = (long)((IEZDragDrop)obj).Data;
		GAME.ITEM kItem = NkUserInventory.instance.GetItemFromItemID(id);
		if (kItem == null)
		{
			return;
		}
		ItemTooltipDlg Showdlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
		Showdlg.Set_Tooltip((G_ID)this.WindowID, kItem);
	}

	/// <summary>
	/// Adds one row per hearts voucher in the cash voucher group. Refill vouchers get a row tagged
	/// HEARTS with no click handler yet (UpdateHeartsRecruit adds it); the hearts recruit voucher
	/// gets its handler at once and no row tag. Other voucher types add no row.
	/// </summary>
	private void SetHeartsRecruit()
	{
		NrMyCharInfo pClassCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if (pClassCharInfo == null)
		{
			return;
		}

		List<ITEM_MALL_ITEM> pITEMGroup = NrTSingleton<ItemMallItemManager>.Instance.GetGroup((int)GAME.eITEMMALL_GROUP.VOUCHER_CASH_ITEM);
		foreach (ITEM_MALL_ITEM Item in pITEMGroup)
		{
			if (Item == null)
			{
				continue;
			}

			PROTOCOL.ITEM_VOUCHER_DATA sIVD = NrTSingleton<ItemMallItemManager>.Instance.GetItemVoucherDataFromItemID(Item.m_Idx);
			if (sIVD == null)
			{
				continue;
			}

			GAME.eVOUCHER_TYPE eVoucherType = (GAME.eVOUCHER_TYPE)sIVD.ui8VoucherType;

			NewListItem newitem = null;

			// Both refill voucher types share the free hearts row layout.
			if (eVoucherType == GAME.eVOUCHER_TYPE.eVOUCHER_TYPE_HEARTREFILLTICKET ||
				eVoucherType == GAME.eVOUCHER_TYPE.eVOUCHER_TYPE_HEARTREFILL5TICKET)
			{// 하트소환 무료
				newitem = new NewListItem(m_nlbNormalRecruit.ColumnNum, true);
				newitem.SetListItemData(1, NrTSingleton<ItemManager>.Instance.GetItemTexture((int)Item.m_nItemUnique));
				string Message = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4314");
				newitem.SetListItemData(2, Message, null, null, null);
				// The button carries the mall item as data, which OnClickHeartsRecruit casts back.
				newitem.SetListItemData(3, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("573"), Item, null, null, false);
				newitem.SetListItemData(5, false);
				newitem.SetListItemData(6, false);
				newitem.SetListItemData(7, false);

				GAME.ITEM onwItem = NkUserInventory.GetInstance().GetFirstItemByUnique((int)Item.m_nItemUnique);
				if (onwItem != null)
				{
					// The tooltip slot is only wired when the player owns the item; it carries the
					// inventory item id.
					newitem.SetListItemData(4, string.Empty, onwItem.m_nItemID, new EZValueChangedDelegate(this.ClickNormalRecruitToolTip));
				}

				// This tag is what UpdateHeartsRecruit looks for to redraw the countdown and free
				// text.
				newitem.Data = eRECRUIT_TYPE.eNORMALRECRUIT_TYPE_HEARTS;
			}

			if (eVoucherType == GAME.eVOUCHER_TYPE.eVOUCHER_TYPE_HEARTRECRUTTICKET)
			{// 하트소환 1회
				newitem = new NewListItem(m_nlbNormalRecruit.ColumnNum, true);
				newitem.SetListItemData(1, NrTSingleton<ItemManager>.Instance.GetItemTexture((int)Item.m_nItemUnique));
				string Message = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4315");
				newitem.SetListItemData(2, Message, null, null, null);
				newitem.SetListItemData(3, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("573"), Item, new EZValueChangedDelegate(this.OnClickHeartsRecruit));

				GAME.ITEM onwItem = NkUserInventory.GetInstance().GetFirstItemByUnique((int)Item.m_nItemUnique);
				if (onwItem != null)
				{
					newitem.SetListItemData(4, string.Empty, onwItem.m_nItemID, new EZValueChangedDelegate(this.ClickNormalRecruitToolTip));
				}

				newitem.SetListItemData(5, false);
				newitem.SetListItemData(6, false);
				newitem.SetListItemData(7, false);
			}

			// newitem stays null for voucher types matched by neither branch, so those add
			// nothing.
			if (newitem != null)
			{
				m_nlbNormalRecruit.Add(newitem);
			}
		}
	}

	/// <summary>
	/// Same state rule as RefreshPremiumRecruit, using the free hearts time, then redraws the
	/// hearts rows.
	/// </summary>
	private void RefreshHeartsRecruit()
	{
		TimeSpan LeftTimeHeartsRecruit = getLeftTimeFreeHeartsRecruit();
		if (0.0 >= LeftTimeHeartsRecruit.TotalSeconds)
		{
			if (m_eHeartRecruit != eFREERECRUIT_STATE.eFREERECRUIT_STATE_RECRUIT)
			{
				m_eHeartRecruit = eFREERECRUIT_STATE.eFREERECRUIT_STATE_ACTION;
			}
		}
		else
		{
			m_eHeartRecruit = eFREERECRUIT_STATE.eFREERECRUIT_STATE_READY;
		}

		UpdateHeartsRecruit(LeftTimeHeartsRecruit);
	}

	/// <summary>
	/// Updates only rows tagged HEARTS: in ACTION the button reads free and element 7 is shown;
	/// otherwise the button reads recruit and elements 5 and 6 show a countdown. It does nothing
	/// outside the normal tab.
	/// </summary>
	private void UpdateHeartsRecruit(TimeSpan LeftTimeHeartsRecruit)
	{
		if (m_eMode != eMODE.eMODE_NORMAL)
		{
			return;
		}

		for (int i = 0; i < m_nlbNormalRecruit.Count; i++)
		{
			UIListItemContainer container = m_nlbNormalRecruit.GetItem(i);
			// Rows without a tag, such as the hearts recruit row, are skipped here.
			if (container == null || container.Data == null)
			{
				continue;
			}

			eRECRUIT_TYPE eType = eRECRUIT_TYPE.eNORMALRECRUIT_TYPE_NONE;
			eType = (eRECRUIT_TYPE)((int)container.Data);

			if (eType != eRECRUIT_TYPE.eNORMALRECRUIT_TYPE_HEARTS)
			{
				continue;
			}

			UIButton detail = container.GetElement(3) as UIButton;

			if (detail == null)
			{
				continue;
			}

			UnityForms.Label freeText = container.GetElement(6) as UnityForms.Label;

			if (freeText == null)
			{
				continue;
			}

			if (this.m_eHeartRecruit == eFREERECRUIT_STATE.eFREERECRUIT_STATE_ACTION)
			{
				detail.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3344"));
				freeText.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("573"));
				container.GetElement(5).Visible = false;
				container.GetElement(6).Visible = false;
				container.GetElement(7).Visible = true;
			}
			else
			{
				string szText = string.Empty;
				string arrText = string.Empty;
				string szTime = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("849");
				// 1분 이하로 남았을 때 0분으로 보일수 있는 문제 수정
				int iMinute = LeftTimeHeartsRecruit.Minutes;
				// Same one-minute floor as the premium countdown, so a free time less than a
				// minute away never reads as zero.
				if (LeftTimeHeartsRecruit.Days == 0 && LeftTimeHeartsRecruit.Hours == 0 && iMinute <= 1)
				{
					iMinute = 1;
				}

				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref arrText,
					szTime,
					"day",
					LeftTimeHeartsRecruit.Days,
					"hour",
					LeftTimeHeartsRecruit.Hours,
					"min",
					iMinute);

				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szText,
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3343"),
					"timestring", arrText);

				detail.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("573"));
				freeText.SetText(szText);
				container.GetElement(5).Visible = true;
				container.GetElement(6).Visible = true;
				container.GetElement(7).Visible = false;
			}

			// The click handler is registered on every refresh call, and the button is enabled
			// afterwards.
			detail.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickHeartsRecruit));
			detail.SetEnabled(true);
		}
	}

	/// <summary>
	/// Time left until the free hearts recruit, computed in the same base as the premium one.
	/// </summary>
	private TimeSpan getLeftTimeFreeHeartsRecruit()
	{
		long nextFreeRecruitTime = 0;
		nextFreeRecruitTime = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.FREE_HEARTSRECRUIT);
		DateTime CurTime = PublicMethod.GetDueDate(PublicMethod.GetCurTime());
		DateTime dueDate = PublicMethod.GetDueDate(nextFreeRecruitTime);
		TimeSpan LeftTimeHeartsRecruit = dueDate - CurTime;
		return LeftTimeHeartsRecruit;
	}


	/// <summary>
	/// Hearts row click: a refill voucher with the free claim available opens the free confirm box;
	/// any other case takes the paid hearts path.
	/// </summary>
	private void OnClickHeartsRecruit(IUIObject obj)
	{
		if (obj == null || ((IEZDragDrop)obj).Data == null) { return; }

		ITEM_MALL_ITEM pITEM = (ITEM_MALL_ITEM)((IEZDragDrop)obj).Data;
		if (pITEM == null) { return; }

		PROTOCOL.ITEM_VOUCHER_DATA sIVD = NrTSingleton<ItemMallItemManager>.Instance.GetItemVoucherDataFromItemID(pITEM.m_Idx);
		if (sIVD == null) { return; }

		GAME.eVOUCHER_TYPE eVoucherType = (GAME.eVOUCHER_TYPE)sIVD.ui8VoucherType;

		if (eVoucherType == GAME.eVOUCHER_TYPE.eVOUCHER_TYPE_HEARTREFILLTICKET ||
			eVoucherType == GAME.eVOUCHER_TYPE.eVOUCHER_TYPE_HEARTREFILL5TICKET)
		{
			// NONE means the hearts state has not been computed yet, so the click does nothing.
			if (m_eHeartRecruit == 0 )
			{
				return;
			}

			if( m_eHeartRecruit == eFREERECRUIT_STATE.eFREERECRUIT_STATE_ACTION )
			{
				isFreeRecruit(pITEM);

				return;
			}
		}

		if (pITEM == null) { return; }

		// Refill vouchers outside ACTION and the hearts recruit voucher both reach the paid path.
		isHeartsRecruit(pITEM);
	}

	/// <summary>
	/// Checks that a ticket may be opened now, works out the hearts cost and soldier count from the
	/// common table by voucher type, checks the ready list and the owned amount, then opens the
	/// cost confirm box. Returns true only when the box was set up.
	/// </summary>
	private bool isHeartsRecruit(ITEM_MALL_ITEM Item)
	{
		if (Item == null)
		{
			return false;
		}

		// The ticket-open flag is cleared by the recruit paths before they send, so a second
		// recruit is refused with notice 508 until something sets it again.
		if (!NrTSingleton<NkClientLogic>.Instance.GetCanOpenTicket())
		{
			string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("508");
			Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
			return false;
		}

		COMMON_CONSTANT_Manager COMMON_Instance = COMMON_CONSTANT_Manager.GetInstance();
		if (COMMON_Instance == null)
		{
			return false;
		}

		MsgBoxUI _msg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		if (_msg == null) { return false; }

		string achieve = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1699");
		string txt = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("127");

		PROTOCOL.ITEM_VOUCHER_DATA sIVD = NrTSingleton<ItemMallItemManager>.Instance.GetItemVoucherDataFromItemID(Item.m_Idx);
		if (sIVD == null)
		{
			return false;
		}

		// 소환권 가격은 임시로 COMMON 테이블에서 가져온다 : COMMON_TYPE_HEARTRECRUTTICKET 또는 COMMON_TYPE_HEARTREFILL5TICKET
		int iItemNeedNum = 0;
		// Voucher types other than the two recognised ones return false.
		if ((GAME.eVOUCHER_TYPE)sIVD.ui8VoucherType == GAME.eVOUCHER_TYPE.eVOUCHER_TYPE_HEARTREFILLTICKET)
		{
			iItemNeedNum = COMMON_Instance.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_HEARTRECRUTTICKET);
		}
		else if ((GAME.eVOUCHER_TYPE)sIVD.ui8VoucherType == GAME.eVOUCHER_TYPE.eVOUCHER_TYPE_HEARTRECRUTTICKET)
		{
			iItemNeedNum = COMMON_Instance.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_HEARTREFILL5TICKET);
		}
		else
		{
			return false;
		}

		// 소환 될 용사 수 확인
		int SolCount = 0;
		bool bMessageBoltype = false;
		int iUnique = COMMON_Instance.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_HEARTRECRUTKEY);
		// Refill vouchers add one soldier; the recruit voucher uses the count from the common
		// table and turns on bMessageBoltype.
		if ((GAME.eVOUCHER_TYPE)sIVD.ui8VoucherType == GAME.eVOUCHER_TYPE.eVOUCHER_TYPE_HEARTREFILLTICKET)
		{
			SolCount = 1;
		}
		else if ((GAME.eVOUCHER_TYPE)sIVD.ui8VoucherType == GAME.eVOUCHER_TYPE.eVOUCHER_TYPE_HEARTRECRUTTICKET)
		{
			bMessageBoltype = true;
			SolCount = COMMON_Instance.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_HEARTREFILL5TICKET_COUNT);
		}
		else
		{
			return false;
		}

		// The ready-list check only runs for the one-soldier case.
		if (bMessageBoltype == false)
		{
			NkReadySolList pReadySolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
			// Room is checked for all soldiers being added: count + SolCount - 1 must stay below
			// 100. Example: 99 waiting and 1 new gives 99, which passes; 100 waiting is refused.
			if (pReadySolList == null || pReadySolList.GetCount() + SolCount - 1 >= 100)
			{
				string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("507");
				Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);

				// 소환 종료 에러
				return false;
			}
		}

		GAME.ITEM kITEM = NkUserInventory.GetInstance().GetFirstItemByUnique(iUnique);
		// The cost is paid with the item whose unique comes from the HEARTRECRUTKEY constant;
		// missing it or holding less than the cost posts notice 273.
		if (kITEM == null || kITEM.m_nItemNum < iItemNeedNum)
		{// 하트가 모잘라요.

			string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("273");
			Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
			return false;
		}

		// Fills the count placeholder of the box text with the cost.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref txt, txt,
			"count", iItemNeedNum);

		_msg.SetMsg(
			new YesDelegate(MsgBoxOKEvent_HeartsRecruit),
			Item,
			null,
			null,
			achieve,
			txt,
			eMsgType.OK_CANCEL);
		return true;
	}

	/// <summary>
	/// Confirm callback for the paid hearts path: maps the voucher type to HEARTS1 or HEARTS5,
	/// blocks further ticket opens, puts up the front collider and sends the recruit request with
	/// the hearts key item.
	/// </summary>
	private void MsgBoxOKEvent_HeartsRecruit(object EventObject)
	{
		if (EventObject == null)
		{
			return;
		}

		COMMON_CONSTANT_Manager COMMON_Instance = COMMON_CONSTANT_Manager.GetInstance();
		if (COMMON_Instance == null)
		{
			return;
		}

		ITEM_MALL_ITEM Item = (ITEM_MALL_ITEM)EventObject;
		if (Item == null)
		{
			return;
		}

		PROTOCOL.ITEM_VOUCHER_DATA sIVD = NrTSingleton<ItemMallItemManager>.Instance.GetItemVoucherDataFromItemID(Item.m_Idx);
		if (sIVD == null)
		{
			return;
		}

		// -1 stands for "no mapping"; any voucher type other than the two handled ones ends the
		// call here.
		GAME.eSolRecruitType eType = (GAME.eSolRecruitType)(-1);
		if ((GAME.eVOUCHER_TYPE)sIVD.ui8VoucherType == GAME.eVOUCHER_TYPE.eVOUCHER_TYPE_HEARTREFILLTICKET)
		{
			eType = GAME.eSolRecruitType.HEARTS1;
		}
		if ((GAME.eVOUCHER_TYPE)sIVD.ui8VoucherType == GAME.eVOUCHER_TYPE.eVOUCHER_TYPE_HEARTRECRUTTICKET)
		{
			eType = GAME.eSolRecruitType.HEARTS5;
		}
		if ((int)eType == -1)
		{
			return;
		}

		// The ticket-open flag is cleared before sending, so isHeartsRecruit refuses new requests
		// until it is set again.
		NrTSingleton<NkClientLogic>.Instance.SetCanOpenTicket(false);
		CreateFrontBoxCollider();                                       // 정지 버튼

		int iUnique = COMMON_Instance.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_HEARTRECRUTKEY);
		SendToServerNormalRecruit(iUnique, (int)eType);
	}

	/// <summary>
	/// Builds the single story hero row: its button is enabled only when the owned key item count
	/// reaches the STORYSOULHERO cost, and the row text shows cost and soldier count. It does
	/// nothing when legend hiring is limited.
	/// </summary>
	private void SetLegendRecruit()
	{
		if (NrTSingleton<ContentsLimitManager>.Instance.IsLegendHire())
		{
			return;
		}

		COMMON_CONSTANT_Manager COMMON_Instance = COMMON_CONSTANT_Manager.GetInstance();
		if (COMMON_Instance == null) { return; }

		NewListItem newitem = new NewListItem(m_nlbNormalRecruit.ColumnNum, true);
		newitem.SetListItemData(3, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("573"), GAME.eSolRecruitType.STORYSOULHERO, new EZValueChangedDelegate(this.OnClickLegendRecruit));

		int iStoryHero = COMMON_Instance.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_STORYGACHAKEY);
		int need = GetNeedItemNum((int)GAME.eSolRecruitType.STORYSOULHERO);

		GAME.ITEM StoryHeroItem = NkUserInventory.GetInstance().GetItem(iStoryHero);
		if (StoryHeroItem != null)
		{
			newitem.SetListItemData(1, StoryHeroItem);
			if (StoryHeroItem.m_nItemNum >= need)
			{
				newitem.SetListItemEnable(3, true);
			}
			else
			{
				newitem.SetListItemEnable(3, false);
			}
		}
		else
		{
			newitem.SetListItemData(1, NrTSingleton<ItemManager>.Instance.GetItemTexture(iStoryHero));
			newitem.SetListItemEnable(3, false);
		}


		string message = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref message, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2862"),
			"targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(iStoryHero),
			"count1", need, "count2", GetSolCount((int)GAME.eSolRecruitType.STORYSOULHERO));

		newitem.SetListItemData(2, message, null, null, null);

		newitem.SetListItemData(4, false);
		newitem.SetListItemData(5, false);
		newitem.SetListItemData(6, false);
		newitem.SetListItemData(7, false);

		newitem.Data = eRECRUIT_TYPE.eNORMALRECRUIT_TYPE_LEGEND;

		m_nlbNormalRecruit.Add(newitem);
	}

	/// <summary>
	/// Builds the ten-pull story row the normal list shows. The key item and the enable rule mirror
	/// SetLegendRecruit, but the cost is the STORY10_GACHA one and the button carries the owned
	/// inventory item, which is null when none is held.
	/// </summary>
	private void SetLegendTenRecruit()
	{
		if (NrTSingleton<ContentsLimitManager>.Instance.IsLegendHire())
		{
			return;
		}

		COMMON_CONSTANT_Manager COMMON_Instance = COMMON_CONSTANT_Manager.GetInstance();
		if (COMMON_Instance == null) { return; }

		int iStoryHero = COMMON_Instance.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_STORYGACHAKEY);
		int need = GetNeedItemNum((int)GAME.eSolRecruitType.STORY10_GACHA);

		NewListItem newitem = new NewListItem(m_nlbNormalRecruit.ColumnNum, true);
		GAME.ITEM StoryHeroItem = NkUserInventory.GetInstance().GetItem(iStoryHero);
		if (StoryHeroItem != null)
		{
			newitem.SetListItemData(1, StoryHeroItem);
			// The button is enabled when the owned count reaches the cost; a player who holds none
			// gets a plain texture and a disabled button.
			if (StoryHeroItem.m_nItemNum >= need)
			{
				newitem.SetListItemEnable(3, true);
			}
			else
			{
				newitem.SetListItemEnable(3, false);
			}
		}
		else
		{
			newitem.SetListItemData(1, NrTSingleton<ItemManager>.Instance.GetItemTexture(iStoryHero));
			newitem.SetListItemEnable(3, false);
		}

		string message = string.Empty;
		// count2 is filled with the STORYSOULHERO soldier count.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref message, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2862"),
			"targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(iStoryHero),
			"count1", need, "count2", GetSolCount((int)GAME.eSolRecruitType.STORYSOULHERO));

		newitem.SetListItemData(2, message, null, null, null);
		newitem.SetListItemData(3, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("573"), StoryHeroItem, new EZValueChangedDelegate(this.OnClickLegendRecruit));
		newitem.SetListItemData(4, false);
		newitem.SetListItemData(5, false);
		newitem.SetListItemData(6, false);
		newitem.SetListItemData(7, false);

		newitem.Data = eRECRUIT_TYPE.eNORMALRECRUIT_TYPE_LEGEND;

		m_nlbNormalRecruit.Add(newitem);
	}

	/// <summary>
	/// Story hero row click: checks the unlocking achievement, closes the UI guide, checks the
	/// ready list and opens the repeat-open dialog for the held key item, remembering card type 1.
	/// </summary>
	private void OnClickLegendRecruit(IUIObject obj)
	{
		// 레벨 확인 
		if (!NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(GAME.ePLAYERACHIEVEMENT_CONTENTTYPE.UNLOCK_STORYSOULHEROGACHA))
		{
			string _szMSG = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref _szMSG,
				NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("996"),
				"level",
				NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(GAME.ePLAYERACHIEVEMENT_CONTENTTYPE.UNLOCK_STORYSOULHEROGACHA));
			Main_UI_SystemMessage.ADDMessage(_szMSG, SYSTEM_MESSAGE_TYPE.NOTICE_MSG);
			return;
		}

		// If the guide form with m_nWinID exists it is told to close itself; otherwise the guide
		// dialog is closed by id.
		UI_UIGuide _UIGuide_dlg = NrTSingleton<FormsManager>.Instance.GetForm((G_ID)m_nWinID) as UI_UIGuide;
		if (_UIGuide_dlg != null)
		{
			_UIGuide_dlg.CloseUI = true;
		}
		else
		{
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.UIGUIDE_DLG);
		}

		// The guide is closed before this null check, so even an empty click dismisses it.
		if (obj == null)
		{
			return;
		}

		GAME.ITEM kITEM = (GAME.ITEM)((IEZDragDrop)obj).Data;
		if (kITEM == null)
		{
			return;
		}

		NkReadySolList pReadySolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
		// 100 or more waiting soldiers blocks the pull with notice 507.
		if (pReadySolList == null || pReadySolList.GetCount() >= 100)
		{
			string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("507");
			Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
			return;
		}

		ITEMINFO kITEMINFO = NrTSingleton<ItemManager>.Instance.GetItemInfo(kITEM.m_nItemUnique);
		if (kITEMINFO == null)
		{
			return;
		}

		ItemBoxContinue_Dlg _dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEMBOXCONTINUE_DLG) as ItemBoxContinue_Dlg;
		if (_dlg == null)
		{
			return;
		}

		// The pull itself is started from the repeat-open dialog; this form only records the card
		// type for GetNowOpenTicketCardType.
		_dlg.SetItemData(kITEM, ItemBoxContinue_Dlg.SHOW_TYPE.ITEM_LEGEND);
		this.m_OpenTicketCardType = 1;
	}

#region 한명용사 소환 확인 메세지 박스 처리
	/// <summary>
	/// Confirm callback that turns a recruit type into its key item unique from the common table
	/// and starts the recruit through NormalRecurt.
	/// </summary>
	private void MsgBoxOKEvent_LegendRecruit(object obj)
	{
		// The event object is an int or enum value; -1 means no recruit.
		GAME.eSolRecruitType eSolRecruitType = (GAME.eSolRecruitType)((int)obj);
		if ((int)eSolRecruitType == -1)
		{
			return;
		}

		COMMON_CONSTANT_Manager COMMON_Instance = COMMON_CONSTANT_Manager.GetInstance();
		if (COMMON_Instance == null)
		{
			return;
		}

		// 소절 소환 key 알아오기
		int iSolRecruitKey = 0;
		bool isLegend = false;

		// COMMON테이블에서 알아온다.
		if (eSolRecruitType == GAME.eSolRecruitType.HEARTS1 ||
			eSolRecruitType == GAME.eSolRecruitType.HEARTS5)
		{
			iSolRecruitKey = COMMON_Instance.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_HEARTRECRUTKEY);
		}
		else if (eSolRecruitType == GAME.eSolRecruitType.STORYSOULHERO)
		{
			iSolRecruitKey = COMMON_Instance.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_STORYGACHAKEY);
		}
		else if (eSolRecruitType == GAME.eSolRecruitType.STORY10_GACHA)
		{
			iSolRecruitKey = COMMON_Instance.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_STORYGACHAKEY);
		}

		// HEARTS5 is passed as a forced recruit, which makes NormalRecurt skip its ready-list room
		// check; STORYSOULHERO and STORY10_GACHA are not forced. A type without a key leaves the
		// key 0.
		if (eSolRecruitType == GAME.eSolRecruitType.HEARTS5)
		{
			isLegend = true;
		}

		// 서버에게 보낸다.
		NormalRecurt(iSolRecruitKey, (int)eSolRecruitType, 0, isLegend);
	}
#endregion 한명용사 소환 확인 메세지 박스 처리

	/// <summary>
	/// Fixed hero tickets are added first and item tickets after them, which sets their order in
	/// the list.
	/// </summary>
	private void SetTicketRecruit()
	{
		SetFixTicketRecruit();
		SetNormalTicketRecruit();
	}

	/// <summary>
	/// Adds one row per sold hero that the content limits allow and whose kind info exists: event
	/// heroes get the event frame, others the legend frame, and the button is enabled only when the
	/// hearts item count covers the price.
	/// </summary>
	private void SetFixTicketRecruit()
	{
		foreach (TICKET_SELL_INFO sellInfo in m_TicketSellInfoList)
		{
			if (sellInfo == null)
			{
				continue;
			}

			if (!NrTSingleton<ContentsLimitManager>.Instance.IsTicketSell(sellInfo.i32CharKind))
			{
				continue;
			}

			NrCharKindInfo charKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(sellInfo.i32CharKind);
			if (charKindInfo == null)
			{
				continue;
			}

			NkSoldierInfo onlySoldierInfo = new NkSoldierInfo();
			onlySoldierInfo.SetCharKind(sellInfo.i32CharKind);
			// The soldier preview takes the grade minus one while the text below shows the server
			// grade unchanged. Example: server grade 5 previews with SetGrade(4) and reads rank 5.
			byte solGrade = sellInfo.i8Grade;
			solGrade--;
			onlySoldierInfo.SetGrade(solGrade);

			NewListItem newItem = new NewListItem(m_nlbNormalRecruit.ColumnNum, true);

			// Finding event hero data for the kind and grade selects the event frame; otherwise
			// the legend frame is used when one exists.
			GAME.EVENT_HERODATA cEventHeroData = NrTSingleton<NrTableEvnetHeroManager>.Instance.GetEventHeroCharCode(sellInfo.i32CharKind, sellInfo.i8Grade);
			if (null != cEventHeroData)
			{
				newItem.SetListItemData(0, "Win_I_EventSol");
				newItem.SetListItemData(4, true);
			}
			else
			{
				UIBaseInfoLoader iconInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendFrame(sellInfo.i32CharKind, sellInfo.i8Grade);
				if (null != iconInfo)
				{
					newItem.SetListItemData(0, iconInfo);
				}

				newItem.SetListItemData(4, false);
			}
			

			// The displayed name may be a legend variant of the kind's base name, resolved per
			// grade.
			string name = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendName(sellInfo.i32CharKind, sellInfo.i8Grade, charKindInfo.GetName());
			newItem.SetListItemData(1, onlySoldierInfo.GetListSolInfo(false));

			string szText = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szText,
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2211"), // TICKET_FIXTEXT 
				"rank", sellInfo.i8Grade,
				"solname", name,
				"count", sellInfo.i32HeartsNum
				);

			newItem.SetListItemData(2, szText);
			newItem.SetListItemData(3, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("573"), sellInfo, new EZValueChangedDelegate(this.ClickFixTicketRecruit)); // 소환 하기
			// Compared with the count of item 70000, the same item the hearts counter label shows.
			// Example: a price of 50 with 40 held leaves the button disabled.
			if (NkUserInventory.GetInstance().Get_First_ItemCnt(70000) < sellInfo.i32HeartsNum)    // 용기 보유개수가 부족하면 
			{
				newItem.SetListItemEnable(3, false);
			}
			else
			{
				newItem.SetListItemEnable(3, true);
			}
			newItem.Data = eRECRUIT_TYPE.eNORMALRECRUIT_TYPE_FIXTICKET;
			// Element 4 is finally wired to the hero detail view, replacing the flag set on it
			// above.
			newItem.SetListItemData(4, string.Empty, sellInfo, new EZValueChangedDelegate(this.ClickTicketSellInfoDetail));

			m_nlbNormalRecruit.Add(newItem);
		}
	}

	/// <summary>
	/// Fixed ticket click: checks room for one TICKET soldier, then confirms the hearts price
	/// before MsgBoxOKTicketSellInfo sends the purchase.
	/// </summary>
	private void ClickFixTicketRecruit(IUIObject obj)
	{
		TICKET_SELL_INFO sellInfo = (TICKET_SELL_INFO)((IEZDragDrop)obj).Data;
		if (sellInfo == null)
		{
			return;
		}

		int SolCount = GetSolCount((int)GAME.eSolRecruitType.TICKET);
		NkReadySolList pReadySolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
		// Same room rule as elsewhere: with one soldier the check reduces to count >= 100.
		if (pReadySolList == null || pReadySolList.GetCount() + SolCount - 1 >= 100)
		{
			string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("507");
			Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
			return;
		}

		string title = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1699");
		string message = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("127");
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref message, message,
			"count", sellInfo.i32HeartsNum);

		MsgBoxUI _msg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		if (_msg != null)
		{
			_msg.SetMsg(new YesDelegate(MsgBoxOKTicketSellInfo), sellInfo, null, null, title, message, eMsgType.OK_CANCEL);
		}
	}

	/// <summary>
	/// Sends the use request for the confirmed hero sale entry.
	/// </summary>
	private void MsgBoxOKTicketSellInfo(object obj)
	{
		TICKET_SELL_INFO sellInfo = (TICKET_SELL_INFO)obj;
		if (sellInfo == null)
		{
			return;
		}

		SendToServerTicketRecruit(sellInfo);
	}

	/// <summary>
	/// Lists the player's consumable recruit items in two passes, first those with the
	/// random-ticket attribute and then the rest, so random tickets always come first while each
	/// group keeps the inventory order.
	/// </summary>
	private void SetNormalTicketRecruit()
	{
		// Only items of the consumption kind with the RECRUIT supply function are read; the same
		// list is walked twice.
		List<GAME.ITEM> kITEMList = NkUserInventory.instance.GetFunctionItemsByInvenType((int)GAME.eITEM_KIND.eITEMKIND_CONSUMPTION, GAME.eITEM_SUPPLY_FUNCTION.RECRUIT);

		foreach (GAME.ITEM kITEM in kITEMList)
		{
			if (!NrTSingleton<ItemManager>.Instance.IsItemATB(kITEM.m_nItemUnique, GAME.ITEM_ATB.USE_TICKET_RANDOM))
			{
				continue;
			}

			NewListItem newitem = new NewListItem(m_nlbNormalRecruit.ColumnNum, true);
			string itemName = NrTSingleton<ItemManager>.Instance.GetName(kITEM);
			newitem.SetListItemData(1, kITEM);
			newitem.SetListItemData(2, itemName);
			newitem.SetListItemData(3, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("573"), kITEM, new EZValueChangedDelegate(this.OnClickNormalTicketRecruit));
			newitem.SetListItemData(4, string.Empty, kITEM.m_nItemID, new EZValueChangedDelegate(this.ClickTicketItemToolTip));
			newitem.SetListItemData(5, false);
			newitem.SetListItemData(5, false);
			newitem.SetListItemData(6, false);
			newitem.SetListItemData(7, false);

			newitem.Data = eRECRUIT_TYPE.eNORMALRECRUIT_TYPE_NORMALTICKET;

			m_nlbNormalRecruit.Add(newitem);
		}

		// Second pass: everything the first pass skipped.
		foreach (GAME.ITEM kITEM in kITEMList)
		{
			if (NrTSingleton<ItemManager>.Instance.IsItemATB(kITEM.m_nItemUnique, GAME.ITEM_ATB.USE_TICKET_RANDOM))
			{
				continue;
			}

			NewListItem newitem = new NewListItem(m_nlbNormalRecruit.ColumnNum, true);
			string itemName = NrTSingleton<ItemManager>.Instance.GetName(kITEM);
			newitem.SetListItemData(1, kITEM);
			newitem.SetListItemData(2, itemName);
			newitem.SetListItemData(3, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("573"), kITEM, new EZValueChangedDelegate(this.OnClickNormalTicketRecruit));
			newitem.SetListItemData(4, string.Empty, kITEM.m_nItemID, new EZValueChangedDelegate(this.ClickTicketItemToolTip));
			newitem.SetListItemData(5, false);
			newitem.SetListItemData(6, false);
			newitem.SetListItemData(7, false);

			newitem.Data = eRECRUIT_TYPE.eNORMALRECRUIT_TYPE_NORMALTICKET;

			m_nlbNormalRecruit.Add(newitem);
		}
	}

	/// <summary>
	/// Item ticket click: closes the guide, checks room in the ready list, then routes by item:
	/// select tickets open the select dialog, stacks of two or more open the repeat-open dialog,
	/// and a single ticket is used directly, through Item_Use for random tickets or NormalRecurt
	/// for the rest.
	/// </summary>
	private void OnClickNormalTicketRecruit(IUIObject obj)
	{
		if (obj == null)
		{
			return;
		}

		GAME.ITEM kITEM = (GAME.ITEM)((IEZDragDrop)obj).Data;
		if (kITEM == null)
		{
			return;
		}

		// The guide is closed the same way as in OnClickLegendRecruit.
		UI_UIGuide _UIGuide_dlg = NrTSingleton<FormsManager>.Instance.GetForm((G_ID)m_nWinID) as UI_UIGuide;
		if (_UIGuide_dlg != null)
		{
			_UIGuide_dlg.CloseUI = true;
		}
		else
		{
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.UIGUIDE_DLG);
		}

		NkReadySolList pReadySolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
		if (pReadySolList == null || pReadySolList.GetCount() >= 100)
		{
			string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("507");
			Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
			return;
		}

		ITEMINFO kITEMINFO = NrTSingleton<ItemManager>.Instance.GetItemInfo(kITEM.m_nItemUnique);
		if (kITEMINFO == null)
		{
			return;
		}

		// The three routes are exclusive: select tickets and stacks of two or more return before
		// the ticket-open flag is touched; only a single non-select ticket falls through.
		if (kITEMINFO.IsItemATB(GAME.ITEM_ATB.USABLE_SELECT))
		{
			SelectTicket_Dlg _dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SELECT_TICKET_DLG) as SelectTicket_Dlg;                        
			_dlg.SetData(kITEM.m_nItemUnique, true);
			return;
		}
		else if (kITEM.m_nItemNum >= 2)
		{
			ItemBoxContinue_Dlg _dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEMBOXCONTINUE_DLG) as ItemBoxContinue_Dlg;
			if (_dlg == null)
			{
				return;
			}

			_dlg.SetItemData(kITEM, ItemBoxContinue_Dlg.SHOW_TYPE.ITEM_TICKET);
			this.m_OpenTicketCardType = kITEMINFO.m_nCardType;
			return;
		}

		// Ticket opening is blocked from here until something sets the flag again.
		NrTSingleton<NkClientLogic>.Instance.SetCanOpenTicket(false);

		// Random-job and random tickets go through the generic item use and disable every recruit
		// button; other tickets recruit with their recruit type and their second parameter.
		if (kITEMINFO.IsItemATB(GAME.ITEM_ATB.USE_TICKET_RANDOM) ||
			kITEMINFO.IsItemATB(GAME.ITEM_ATB.USABLE_RANDOM_JOB))
		{
			SetRecruitButtonEnable(false);
			Protocol_Item.Item_Use(kITEM);
		}
		else
		{
			NormalRecurt(kITEM.m_nItemUnique, kITEMINFO.m_nRecruitType, kITEMINFO.m_nParam[1], false);
		}

		// Remembered for GetNowOpenTicketCardType so the result view can ask which card style to
		// show.
		m_OpenTicketCardType = kITEMINFO.m_nCardType;
	}

	/// <summary>
	/// Shows the hero detail dialog for the kind and grade of a sold hero, hiding one of its
	/// toolbar tabs.
	/// </summary>
	private void ClickTicketSellInfoDetail(IUIObject obj)
	{
		TICKET_SELL_INFO sellInfo = (TICKET_SELL_INFO)((IEZDragDrop)obj).Data;
		if (sellInfo == null)
		{
			return;
		}

		SolSlotData SSD = SolSlotData.GetSolSlotData(sellInfo.i32CharKind,
			sellInfo.i8Grade);

		SolDetail_Info_Dlg dlg = (SolDetail_Info_Dlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLDETAIL_INFO_DLG);
		if (dlg != null && SSD != null)
		{
			dlg.SetSolKind(SSD);
			dlg.SetTabButtonHide(SolDetail_Info_Dlg.eSOLTOOLBAR.eEIEMENTSOL);
		}
	}

	/// <summary>
	/// Opens the tooltip for the inventory item whose id is stored on the clicked row.
	/// </summary>
	private void ClickTicketItemToolTip(IUIObject obj)
	{
		long id = (long)((IEZDragDrop)obj).Data;
		GAME.ITEM kITEM = NkUserInventory.instance.GetItemFromItemID(id);
		if (kITEM == null)
		{
			return;
		}
		ItemTooltipDlg Showdlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
		Showdlg.Set_Tooltip((G_ID)this.WindowID, kITEM);
	}

#region 일반한명소환
	/// <summary>
	/// Checks room in the ready list (unless forced) and the key item, then blocks ticket opening,
	/// disables every recruit button, puts up the front collider and sends the recruit request.
	/// </summary>
	private void NormalRecurt(int itemunique, int recruittype, int season, bool bForceRecruit)
	{
		int SolCount = GetSolCount(recruittype);
		if (!bForceRecruit)
		{
			NkReadySolList pReadySolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
			// The room check counts all soldiers the type adds. Example: HEARTS5 with a table
			// count of 5 and 96 waiting gives 96 + 5 - 1 = 100, which is refused and also closes
			// the card result dialog.
			if (pReadySolList == null || pReadySolList.GetCount() + SolCount - 1 >= 100)
			{
				string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("507");
				Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);

				NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.CARDOPEN_DLG);
				return;
			}
		}

		GAME.ITEM kITEM = NkUserInventory.GetInstance().GetFirstItemByUnique(itemunique);

		// STORYSOULHERO needs the owned key item to reach its cost here, and then also meets the
		// presence check in the else branch below.
		if( recruittype == (int)GAME.eSolRecruitType.STORYSOULHERO )
		{
			if( kITEM == null || GetNeedItemNum(recruittype) > kITEM.m_nItemNum )
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1073"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
				return;
			}
		}

		// STORY10_GACHA needs its cost covered; every other type only needs at least one key item,
		// failing with notice 506.
		if ( recruittype == (int)GAME.eSolRecruitType.STORY10_GACHA )
		{
			if( kITEM == null || GetNeedItemNum(recruittype) > kITEM.m_nItemNum )
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1073"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
				return;
			}
		}
		else
		{
			if (kITEM == null)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("506"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
				return;
			}
		}

		// These three steps come before the send so that no second request can start while this
		// one is in flight.
		NrTSingleton<NkClientLogic>.Instance.SetCanOpenTicket(false);
		SetRecruitButtonEnable(false);
		CreateFrontBoxCollider();                                       // 정지 버튼

		SendToServerNormalRecruit(itemunique, recruittype);
	}
#endregion 일반한명소환

	/// <summary>
	/// Opens the free-claim confirm box for a mall item after checking room in the ready list;
	/// returns false when the list is full or the box cannot load.
	/// </summary>
	private bool isFreeRecruit(ITEM_MALL_ITEM freeItem)
	{
		if (freeItem == null)
		{
			return false;
		}

		NkReadySolList pReadySolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
		if (pReadySolList == null || pReadySolList.GetCount() >= 100)
		{
			string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("507");
			Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
			return false;
		}

		string name = string.Empty;
		NrCharUser pCharUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
		if (pCharUser != null)
		{
			NrPersonInfoUser pCInfo = pCharUser.GetPersonInfo() as NrPersonInfoUser ;
			if (pCInfo != null)
			{
				name = pCInfo.GetCharName();
			}
		}


		MsgBoxUI msgBox = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		if (msgBox == null)
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270"));
			return false;
		}

		string strtext = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strtext,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("78"),
			"charname",
			name,
			"targetname",
			NrTSingleton<NrTextMgr>.Instance.GetTextFromItem(freeItem.m_strTextKey));

		// The box is registered with the item mall manager, which can then refer to the open free
		// confirm.
		NrTSingleton<ItemMallItemManager>.Instance.CheckMsgBox = msgBox;
		msgBox.SetMsg(
			new YesDelegate(MsgBoxFreeEvent),
			freeItem,
			null,
			null,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("845"),
			strtext,
			eMsgType.OK_CANCEL);
		msgBox.ShowItemMallPolicy(false);
		return true;
	}

	/// <summary>
	/// Confirm callback for a free claim. A challenge quest dialog that is open takes over the
	/// confirm; otherwise the matching free state moves from ACTION to RECRUIT, the free trade
	/// request is sent and the trade flag is raised.
	/// </summary>
	private void MsgBoxFreeEvent(object EventObject)
	{
		if (EventObject == null)
		{
			return;
		}

		// A trade in progress ignores the confirm, so the free claim cannot be sent twice at once.
		if (NrTSingleton<ItemMallItemManager>.Instance.Trading)
		{
			return;
		}

		SpecialRecruit_Dlg_ChallengeQuest _dlgChallenge = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SPECIALRECRUIT_CHALLENGEQUEST_DLG) as SpecialRecruit_Dlg_ChallengeQuest;
		if (_dlgChallenge != null)
		{
			_dlgChallenge.MsgBoxOKEvent();
			return;
		}

		ITEM_MALL_ITEM pITEM = EventObject as ITEM_MALL_ITEM;
		if (pITEM == null)
		{
			return;
		}

		// A claim whose state is no longer ACTION is dropped, which stops a second confirm from
		// sending the same free pull again.
		if (pITEM.m_Idx == SOLRECRUIT_HEARTSRECRUIT1)
		{
			if (m_eHeartRecruit != eFREERECRUIT_STATE.eFREERECRUIT_STATE_ACTION)
			{
				return;
			}

			m_eHeartRecruit = eFREERECRUIT_STATE.eFREERECRUIT_STATE_RECRUIT;
		}

		// The premium single voucher goes through the same check against the premium free state.
		if (pITEM.m_Idx == SOLRECRUIT_VOUCHER_CASH1)
		{
			if (m_ePremiumRecruit != eFREERECRUIT_STATE.eFREERECRUIT_STATE_ACTION)
			{
				return;
			}

			m_ePremiumRecruit = eFREERECRUIT_STATE.eFREERECRUIT_STATE_RECRUIT;
		}


		SendToServerFreeRecruit(pITEM);

		NrTSingleton<ItemMallItemManager>.Instance.SetTradeItem(pITEM, ItemMallItemManager.eItemMall_SellType.ITEMMALL);
		NrTSingleton<ItemMallItemManager>.Instance.SetLastItemMallType((GAME.eITEMMALL_MONEY_TYPE)pITEM.m_nMoneyType);

		// Trading is raised after sending; SetMsgBoxSolRecruit and the confirm callbacks refuse
		// new trades while it is set.
		NrTSingleton<ItemMallItemManager>.Instance.Trading = true;
	}


	/// <summary>
	/// Starts the power recruit widgets hidden and disabled; RefreshPowerRecruit shows them on the
	/// premium tab when the content is on.
	/// </summary>
	private void SetPowerRecruitData()
	{
		m_btSpecialRecruit.Visible = false;
		m_btSpecialRecruit.SetEnabled(false);
		m_dtNoticeBG02.Visible = false;
		m_dtSpecialRewardIcon.Visible = false;
		m_lRecruitNotice02.Visible = false;
		m_lGage.Visible = false;
		m_dtGageBG.Visible = false;
		m_dtGage.Visible = false;
	}

	/// <summary>
	/// Reads the power gauge, clamps it to the table maximum and draws it. A full gauge sets
	/// ACTION, shows the reward icon and the timed notice (when time-limited), and starts both
	/// effects. A partial gauge sets READY, scales the bar and hides the effects. An open power
	/// recruit dialog is refreshed too.
	/// </summary>
	private void RefreshPowerRecruit()
	{
		if (!NrTSingleton<ContentsLimitManager>.Instance.IsSpecialRecruit())
		{
			return;
		}

		if (m_eMode != SpecialRecruitDlg.eMODE.eMODE_PREMIUM)
		{
			return;
		}

		NrMyCharInfo pClassCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if (pClassCharInfo == null)
		{
			return;
		}

		long iCurrentPower = pClassCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.MAX_POWERSOLRECRUIT);
		COMMON_CONSTANT_Manager COMMON_Instance = COMMON_CONSTANT_Manager.GetInstance();

		if (COMMON_Instance == null)
		{
			return;
		}

		int iMaxPower = COMMON_Instance.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_POWERSOLRECRUIT);
		// Values above the maximum are shown as the maximum, so the label never reads past 100
		// percent.
		if (iCurrentPower >= iMaxPower)
		{// 파워 100%
			iCurrentPower = iMaxPower;
		}

		string strPower = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strPower, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("603"),
			"count1", iCurrentPower,
			"count2", iMaxPower);
		m_lGage.SetText(strPower);

		if (iCurrentPower == iMaxPower)
		{// 소환 가능
			m_ePowerRecruit = ePOWERRECRUIT_STATE.ePOWERRECRUIT_STATE_ACTION;
			// A full gauge takes the whole background width.
			m_dtGage.SetSize(m_dtGageBG.width, m_dtGage.GetSize().y);
			m_dtSpecialRewardIcon.Visible = true;

			if (NrTSingleton<ContentsLimitManager>.Instance.IsSpecialRecruit_TimeLimit())
			{
				m_dtNoticeBG02.Visible = true;
				m_lRecruitNotice02.Visible = true;
			}
			else
			{
				m_dtNoticeBG02.Visible = false;
				m_lRecruitNotice02.Visible = false;
			}

			// Each effect holder is created once and parented to the form's panel; the loaded
			// effect is attached in OnPowerRecruitEffect. Later refreshes only reactivate the
			// holder and replay the sound.
			if (m_GOPowerRecruitEffect01 == null)
			{
				m_GOPowerRecruitEffect01 = new GameObject("S_PowerRecruitGaugeEffecet");
				m_GOPowerRecruitEffect01.transform.parent = InteractivePanel.transform;

				TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "PREMIUM", "GAGE", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
				NrTSingleton<FormsManager>.Instance.RequestAttachUIEffect("effect/instant/fx_premium_employ_gauge" + NrTSingleton<UIDataManager>.Instance.AddFilePath,
					m_dtGageBG, m_dtGageBG.GetSize(), null);
			}
			else
			{
				m_GOPowerRecruitEffect01.SetActive(true);
				TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "PREMIUM", "GAGE", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
			}

			if (m_GOPowerRecruitEffect02 == null)
			{
				m_GOPowerRecruitEffect02 = new GameObject("S_PowerRecruitButtonEffecet");
				m_GOPowerRecruitEffect02.transform.parent = InteractivePanel.transform;

				TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "PREMIUM", "BUTTON", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
				NrTSingleton<FormsManager>.Instance.RequestAttachUIEffect("effect/instant/fx_premium_employ_button" + NrTSingleton<UIDataManager>.Instance.AddFilePath,
					m_btSpecialRecruit, m_btSpecialRecruit.GetSize(), null);
			}
			else
			{
				m_GOPowerRecruitEffect02.SetActive(true);
				TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "PREMIUM", "BUTTON", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
			}
		}
		else
		{// 소환 불가
			m_ePowerRecruit = ePOWERRECRUIT_STATE.ePOWERRECRUIT_STATE_READY;
			// Example: 30 of 120 with a background 202 wide gives (202 - 2) * 0.25 = 50; the 2
			// subtracted keeps the bar inside the frame.
			float fRate = (float)iCurrentPower / (float)iMaxPower;
			m_dtGage.SetSize((m_dtGageBG.GetSize().x - 2.0f) * fRate, m_dtGageBG.GetSize().y);

			m_dtNoticeBG02.Visible = false;
			m_dtSpecialRewardIcon.Visible = false;
			m_lRecruitNotice02.Visible = false;

			if (m_GOPowerRecruitEffect01 != null)
			{
				m_GOPowerRecruitEffect01.SetActive(false);
			}

			if (m_GOPowerRecruitEffect02 != null)
			{
				m_GOPowerRecruitEffect02.SetActive(false);
			}
		}

		m_btSpecialRecruit.SetEnabled(true);
		m_btSpecialRecruit.Visible = true;
		m_dtGage.Visible = true;

		// Keeps an open power recruit dialog in sync with the same data.
		PowerRecruitDlg _dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.POWER_RECRUIT) as PowerRecruitDlg ;
		if (_dlg != null)
		{
			_dlg.RefreshPowerRecruitData();
		}
	}

	/// <summary>
	/// Effect load callback shared by the power button and gauge: moves the loaded effect under its
	/// holder object, sets the Z offsets, and for the gauge effect keeps its particle child so
	/// Update_PowerEffect can hide it over other dialogs.
	/// </summary>
	private void OnPowerRecruitEffect(string effectKey, IUIObject control, GameObject effect, System.Object param)
	{
		// Gage
		if (effectKey.Contains("fx_premium_employ_gauge"))
		{
			// The gauge effect goes under the gauge holder at local Z 0, and the holder sits at Z
			// 2.7.
			effect.transform.parent = m_GOPowerRecruitEffect01.transform;
			effect.transform.localPosition = new Vector3(effect.transform.localPosition.x, effect.transform.localPosition.y, 0f);
			m_GOPowerRecruitEffect01.transform.localPosition = new Vector3(m_GOPowerRecruitEffect01.transform.localPosition.x, m_GOPowerRecruitEffect01.transform.localPosition.y, 2.7f);

			GameObject goEff = null;
			goEff = effect.transform.GetChild(0).gameObject;
			if (goEff == null)
			{
				return;
			}

			// The particle object is found by its child name under the effect's first child.
			GameObject goParti = goEff.transform.FindChild("Particle System").gameObject;
			if (goParti == null)
			{
				return;
			}

			m_GOPowerRecruitEffect03 = goParti;
		}


		// Button
		if (effectKey.Contains("fx_premium_employ_button"))
		{
			// The button effect goes under the button holder, which sits at Z 2.16.
			effect.transform.parent = m_GOPowerRecruitEffect02.transform;
			effect.transform.localPosition = new Vector3(effect.transform.localPosition.x, effect.transform.localPosition.y, 0f);
			m_GOPowerRecruitEffect02.transform.localPosition = new Vector3(m_GOPowerRecruitEffect02.transform.localPosition.x, m_GOPowerRecruitEffect02.transform.localPosition.y, 2.16f);
		}
	}

	/// <summary>
	/// While the gauge is full, writes minutes and seconds left on the timed power recruit; once
	/// the time is up the gauge is read again, which can drop the state back to READY.
	/// </summary>
	private void Update_SpecialRecruitRemainTime()
	{
		if (m_ePowerRecruit != ePOWERRECRUIT_STATE.ePOWERRECRUIT_STATE_ACTION)
		{
			return;
		}

		if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo == null)
		{
			return;
		}

		long remainTime = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.INITHIRE_TIMELIMIT) - PublicMethod.GetCurTime();
		// Seconds are the remainder of 60. Example: 125 seconds left gives a seconds value of 5.
		long sMin = PublicMethod.GetMinuteFromSec(remainTime);
		long sSec = remainTime % 60;

		string szText = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szText,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4180"), // {min}분
			"min", sMin,
			"sec", sSec);
		m_lRecruitNotice02.SetText(szText);

		if (remainTime <= 0)
		{
			RefreshPowerRecruit();
		}
	}

	/// <summary>
	/// On the premium tab with a full gauge, hides the gauge effect while the power recruit dialog
	/// is open and hides the particle while any of the listed dialogs is open, so they do not draw
	/// over those dialogs.
	/// </summary>
	private void Update_PowerEffect()
	{
		if (m_eMode != SpecialRecruitDlg.eMODE.eMODE_PREMIUM)
		{
			return;
		}

		if (m_ePowerRecruit != ePOWERRECRUIT_STATE.ePOWERRECRUIT_STATE_ACTION)
		{
			return;
		}

		if (m_GOPowerRecruitEffect01 != null)
		{
			if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.POWER_RECRUIT))
			{
				m_GOPowerRecruitEffect01.SetActive(false);
			}
			else
			{
				m_GOPowerRecruitEffect01.SetActive(true);
			}
		}

		if (m_GOPowerRecruitEffect03 != null)
		{
			if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.MSGBOX_DLG) ||
			NrTSingleton<FormsManager>.Instance.IsShow(G_ID.CARDOPEN_DLG) ||
			NrTSingleton<FormsManager>.Instance.IsShow(G_ID.CARDINVENTORY_DLG) ||
			NrTSingleton<FormsManager>.Instance.IsShow(G_ID.POWER_RECRUIT) ||
			NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ITEMMALL_DLG) ||
			NrTSingleton<FormsManager>.Instance.IsShow(G_ID.TIMESHOPEXCHANGE_DLG) ||
			NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ITEMSHOP_DIAMOND_DLG))
			{
				m_GOPowerRecruitEffect03.SetActive(false);
			}
			else
			{
				m_GOPowerRecruitEffect03.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Opens the power recruit dialog when the content is on and the dialog is not already showing.
	/// </summary>
	private void OnClickSpecialRecruit(IUIObject obj)
	{
		if (!NrTSingleton<ContentsLimitManager>.Instance.IsSpecialRecruit())
		{
			return;
		}

		if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.POWER_RECRUIT))
		{
			NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.POWER_RECRUIT);
		}
	}

	/// <summary>
	/// Normal item gacha click: checks the lock, takes the paid pull's item and cost from the
	/// common table, refuses when the ticket is missing, and opens a confirm box; the FREETIME type
	/// skips the cost checks.
	/// </summary>
	private void OnClickItemGacha(IUIObject obj)
	{
		if (m_eItemGachaState != eITEMGACHA_STATE.eITEMGACHA_STATE_READY)
		{
			return;
		}

		SpecialRecruitDlg.eITEMGACHATYPE type = (SpecialRecruitDlg.eITEMGACHATYPE)((int)((IEZDragDrop)obj).Data);

		int iItemUnique = 0;
		int iNeedVoucher = 0;
		int iNowved = 0;

		// One-time and eleven-time pulls each use their own ticket item and cost constants.
		if (eITEMGACHATYPE.eITEMGACHATYPE_ONETIME == type)
		{
			iItemUnique = COMMON_CONSTANT_Manager.GetInstance()
				.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_GOOD_ITEM_UNIQUE);
			iNeedVoucher = COMMON_CONSTANT_Manager.GetInstance()
				.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_GOOD_ITEM_NEED);
			iNowved = NkUserInventory.GetInstance().Get_First_ItemCnt(iItemUnique);
		}

		if (eITEMGACHATYPE.eITEMGACHATYPE_ELEVENTIME == type)
		{
			iItemUnique = COMMON_CONSTANT_Manager.GetInstance()
				.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_GOOD_ITEM_UNIQUE_11);
			iNeedVoucher = COMMON_CONSTANT_Manager.GetInstance()
				.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_GOOD_ITEM_NEED_11);
			iNowved = NkUserInventory.GetInstance().Get_First_ItemCnt(iItemUnique);
		}

		// A missing table value makes the click do nothing; a shortage posts notice 198 naming the
		// ticket.
		if (type != eITEMGACHATYPE.eITEMGACHATYPE_FREETIME)
		{
			if (0 >= iItemUnique || 0 >= iNeedVoucher)
			{
				return;
			}

			if (iNeedVoucher > iNowved)
			{
				string strMessage = string.Empty;
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage,
					NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("198"),									
					"targetname",
					NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(iItemUnique));

				Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.NOTICE_MSG);
				return;
			}
		}

		MsgBoxUI _msg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;

		string strtext = string.Empty;
		string name = string.Empty;

		NrCharUser pCharUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
		if (pCharUser != null)
		{
			NrPersonInfoUser pCInfo = pCharUser.GetPersonInfo() as NrPersonInfoUser;
			if (pCInfo != null)
			{
				name = pCInfo.GetCharName();
			}
		}

		string strName = string.Empty;

		if (eITEMGACHATYPE.eITEMGACHATYPE_ONETIME == type)
		{
			strName = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5190");
		}

		if (eITEMGACHATYPE.eITEMGACHATYPE_ELEVENTIME == type)
		{
			strName = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5191");
		}

        // The free pull shares the one-time name text.
        if (eITEMGACHATYPE.eITEMGACHATYPE_FREETIME == type)
        {
            strName = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5190");
        }

		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strtext,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("78"),
			"charname",
			name,
			"targetname",
			strName);

		_msg.SetMsg(
			new YesDelegate(MsgBoxOKEvent_ItemGacha),
			type,
			null,
			null,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5189"),
			strtext,
			eMsgType.OK_CANCEL);

		// Paid pulls show the item mall policy text and, at full mileage, the mileage reward hint;
		// the free pull shows neither.
		if (eITEMGACHATYPE.eITEMGACHATYPE_FREETIME != type)
		{
			_msg.SetPolicy(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3328"));
			_msg.ShowItemMallPolicy(true);

			long curMileage = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.MILEAGE_POINT);
			if (curMileage >= NrTSingleton<ItemGachaManager>.Instance.GetMaxGachaMileagePoint())
			{
				_msg.ShowMileageRewardNoti(true);
			}
		}
	}

	/// <summary>
	/// Confirm callback: locks the gacha state and sends the one-time, eleven-time or free gacha
	/// request according to the event object.
	/// </summary>
	private void MsgBoxOKEvent_ItemGacha(object EventObject)
	{
		this.m_eItemGachaState = SpecialRecruitDlg.eITEMGACHA_STATE.eITEMGACHA_STATE_ACTION;

		eITEMGACHATYPE type = (eITEMGACHATYPE)EventObject;

		if (eITEMGACHATYPE.eITEMGACHATYPE_ONETIME == type)
		{
			NrTSingleton<ItemGachaManager>.Instance.Send_GS_ITEM_GACHA_REQ_OneTime();
		}
		else if (eITEMGACHATYPE.eITEMGACHATYPE_ELEVENTIME == type)
		{
			NrTSingleton<ItemGachaManager>.Instance.Send_GS_ITEM_GACHA_REQ_ElevenTime();
		}
		else if (eITEMGACHATYPE.eITEMGACHATYPE_FREETIME == type)
		{
			NrTSingleton<ItemGachaManager>.Instance.Send_GS_ITEM_GACHA_REQ_FreeTime();
		}
	}

	/// <summary>
	/// Unlocks the gacha buttons and writes both paid prices from the common table.
	/// </summary>
	private void SetItemGachaInfo()
	{
		m_eItemGachaState = SpecialRecruitDlg.eITEMGACHA_STATE.eITEMGACHA_STATE_READY;

		m_LB_Price1_02.SetText(COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_GOOD_ITEM_NEED).ToString());
		m_LB_Price11_02.SetText(COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_GOOD_ITEM_NEED_11).ToString());
	}

	/// <summary>
	/// Sets the free item gacha state from the time left: ACTION when due, unless a claim was
	/// already sent or free gacha is limited; READY while time remains. Then redraws the one-time
	/// area.
	/// </summary>
	private void RefreshItemGacha()
	{
		m_DT_RewardIcon_02.Visible = false;

		TimeSpan LeftTimeFreeItemGacha = GetLeftTimeFreeItemGacha();
		if (0.0 >= LeftTimeFreeItemGacha.TotalSeconds)
		{
			if (m_eFreeItemGacha != eFREERECRUIT_STATE.eFREERECRUIT_STATE_RECRUIT && !NrTSingleton<ContentsLimitManager>.Instance.IsLimitFreeItemGacha())
			{
				m_eFreeItemGacha = eFREERECRUIT_STATE.eFREERECRUIT_STATE_ACTION;
			}
		}
		else
		{
			m_eFreeItemGacha = eFREERECRUIT_STATE.eFREERECRUIT_STATE_READY;
		}

		UpdateItemGacha();
	}

	/// <summary>
	/// Redraws the one-time item gacha button on the item tab. The free state shows a free label, a
	/// reward icon and button data 3 (FREETIME); otherwise data 1 with price, icon and a countdown.
	/// With free gacha limited it returns after hiding the free widgets and leaves the price shown.
	/// </summary>
	private void UpdateItemGacha()
	{
		if (m_eMode != SpecialRecruitDlg.eMODE.eMODE_ITEM)
		{
			return;
		}

		m_DT_FreeItemGachaBG.Visible = false;
		m_LB_FreeItemGacha.Visible = false;
		m_LB_ItemGachaPriceFree.Visible = false;
		m_DT_RewardIcon_02.Visible = false;

		if(NrTSingleton<ContentsLimitManager>.Instance.IsLimitFreeItemGacha())
		{
			return;
		}
		
		m_LB_Price1_02.Visible = false;
		m_DT_SoulGem1_02.Visible = false;

		if (m_eFreeItemGacha == SpecialRecruitDlg.eFREERECRUIT_STATE.eFREERECRUIT_STATE_ACTION)
		{// 프리미엄 1회 무료 소환 가능
			m_Btn_Recruit1_02.SetButtonTextureKey("Win_B_NewBtnBlue");
			// Button data 3 makes OnClickItemGacha treat the next click as the free pull.
			m_Btn_Recruit1_02.data = 3;
			m_LB_ItemGachaPriceFree.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5397"));
			m_LB_ItemGachaPriceFree.Visible = true;
			m_DT_RewardIcon_02.Visible = true;
		}
		else
		{
			m_Btn_Recruit1_02.SetButtonTextureKey("Win_B_NewBtnOrange");
			m_Btn_Recruit1_02.data = 1;
			
			TimeSpan LeftTimeFreeItemGacha = GetLeftTimeFreeItemGacha();

			string szText = string.Empty;
			string arrText = string.Empty;
			string szTime = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("849");
			// 1분 이하로 남았을 때 0분으로 보일수 있는 문제 수정
			int iMinute = LeftTimeFreeItemGacha.Minutes;
			// Same one-minute floor as the other countdowns.
			if (LeftTimeFreeItemGacha.Days == 0 && LeftTimeFreeItemGacha.Hours == 0 && iMinute <= 1)
			{
				iMinute = 1;
			}
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref arrText,
				szTime,
				"day",
				LeftTimeFreeItemGacha.Days,
				"hour",
				LeftTimeFreeItemGacha.Hours,
				"min",
				iMinute);

			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szText,
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5398"),
				"timestring", arrText);

			m_LB_FreeItemGacha.SetText(szText);

			m_DT_FreeItemGachaBG.Visible = true;
			m_LB_FreeItemGacha.Visible = true;
			m_DT_SoulGem1_02.Visible = true;
			m_LB_Price1_02.Visible = true;
		}
	}

	/// <summary>
	/// Only positions the mileage stars; the gauge and badges are redrawn every frame by
	/// UpdateMileageState.
	/// </summary>
	private void SetMileage()
	{
		SetMileagePoint_Width();
	}

	/// <summary>
	/// Shows or hides the mileage help bubble, its tail and its text together.
	/// </summary>
	private void ShowMileageInfoHelp(bool isShow)
	{
		m_DT_Help_Tail01.Visible = isShow;
		m_DT_Help_Bg01.Visible = isShow;
		m_LB_Help01.Visible = isShow;
	}

	/// <summary>
	/// Toggles the bubble, using the text label's visibility as the current state.
	/// </summary>
	private void OnClickMileageHelp(IUIObject obj)
	{
		ShowMileageInfoHelp( !m_LB_Help01.Visible );
	}

	/// <summary>
	/// Opens the reward dialog for the mileage step stored on the clicked star (1 to 5).
	/// </summary>
	private void OnClickMileageRewardInfo(IUIObject obj)
	{
		if (null == obj) { return; }

		int iMileage = (int)((IEZDragDrop)obj).Data;

		GACHA_MILEAGE data = NrTSingleton<ItemGachaManager>.Instance.GetGachaMileageData((byte)iMileage);

		MileageReward_DLG _itemMall_DLG = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MILEAGE_REWARD) as MileageReward_DLG;
		if (null != _itemMall_DLG)
		{
			//보상에 대한 정보를 준비한다.
			_itemMall_DLG.SetMileageReward(data);
		}
	}

	/// <summary>
	/// Fills the mileage bar and sets the star textures from the current points and the maximum
	/// point.
	/// </summary>
	private void UpdateMileageState()
	{
		long curMileage = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.MILEAGE_POINT);
		int	maxMileage = NrTSingleton<ItemGachaManager>.Instance.GetMaxGachaMileagePoint();
		// Example: 150 of 600 points gives 0.25, and with a background 402 wide SetMileageGauge
		// makes the fill (402 - 2) * 0.25 = 100.
		float MileageRate = (float)curMileage / maxMileage;

		SetMileageGauge(MileageRate);
		SetMileageRewardButton(curMileage);
	}

	private void SetMileageGauge(float MileageRate)
	{
		m_DT_Bonus_Guage.SetSize((m_DT_Bonus_Bg.GetSize().x - 2) * MileageRate, m_DT_Bonus_Guage.GetSize().y);
	}

	/// <summary>
	/// For each mileage step: a closed box below the needed points; an opened box when the reward
	/// flag has reached that step; otherwise, if the star is visible, the "reward waiting" notice.
	/// Steps are one-based and index the arrays as step - 1.
	/// </summary>
	private void SetMileageRewardButton(long NowMileagePoint)
	{
		long rewardData = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.MILEAGE_REWARDFLAG);
		List<GACHA_MILEAGE> Datas = NrTSingleton<ItemGachaManager>.Instance.GetListGachaMileage();

		foreach (GACHA_MILEAGE Data in Datas)
		{
			if (null == Data) { continue; }

			int idx = Data.i8MileageIDX;

			m_DT_Reward_Notice[idx - 1].Visible = false;
			// Example: flag 2 and step 3 reached shows the waiting notice on the third star; step
			// 2 shows as opened.
			if (Data.i32NeedMileagePoint > NowMileagePoint)
			{
				m_BT_Mileage_Star[idx - 1].SetButtonTextureKey(string.Format("Win_I_Rw_Box_0{0}", idx));
			}
			else if (rewardData >= Data.i8MileageIDX)
			{
				m_BT_Mileage_Star[idx - 1].SetButtonTextureKey(string.Format("Win_I_Rw_Box_Op_0{0}", idx));
			}
			else if( m_BT_Mileage_Star[idx - 1].Visible )
			{
				m_DT_Reward_Notice[idx - 1].Visible = true;
			}
		}
	}

	/// <summary>
	/// Places each mileage star along the bar at need / max of its width, centred on that point,
	/// and puts its notice just right of the star's centre. Missing steps are skipped and the
	/// remaining stars fill the array from index 0.
	/// </summary>
	private void SetMileagePoint_Width()
	{
		int MAX_POINT = NrTSingleton<ItemGachaManager>.Instance.GetMaxGachaMileagePoint();
		int NowMileagePoint = 0;
		int Idx = 0;

		for (byte i = 1; i <= 5; ++i)
		{
			GACHA_MILEAGE Data = NrTSingleton<ItemGachaManager>.Instance.GetGachaMileageData(i);
			if (null == Data) { continue; }

			NowMileagePoint = Data.i32NeedMileagePoint;

			float x = (float)NowMileagePoint / (float)MAX_POINT;

			if (m_BT_Mileage_Star[Idx] != null)
			{
				// Example: bar at X 10 and 400 wide, need 300 of 600 puts the star centre at 10 +
				// 200, so its left edge is 210 minus half the star width.
				m_BT_Mileage_Star[Idx].SetLocationX(m_DT_Bonus_Bg.GetLocationX() + m_DT_Bonus_Bg.GetSize().x * x - m_BT_Mileage_Star[Idx].GetSize().x / 2);
			}

			if (m_DT_Reward_Notice[Idx] != null)
			{
				m_DT_Reward_Notice[Idx].SetLocationX(m_BT_Mileage_Star[Idx].GetLocationX() + m_BT_Mileage_Star[Idx].GetSize().x / 2);
				m_DT_Reward_Notice[Idx].SetLocationY(m_BT_Mileage_Star[Idx].GetLocationY());
			}

			Idx++;
		}
	}

	private void IsFreeItemGacha()
	{

	}

	/// <summary>
	/// Time left until the free item gacha, in the same time base as the other free timers; zero or
	/// less means it is due.
	/// </summary>
	private TimeSpan GetLeftTimeFreeItemGacha()
	{
		long lGachaTime = 0;
		lGachaTime = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.FREE_ITEM_GACHA);
		DateTime CurTime = PublicMethod.GetDueDate(PublicMethod.GetCurTime());
		DateTime dueDate = PublicMethod.GetDueDate(lGachaTime);
		TimeSpan LeftTimeFreeItemGacha = dueDate - CurTime;
		return LeftTimeFreeItemGacha;
	}


	/// <summary>
	/// Starts the special item gacha widgets hidden and disabled; RefreshSpecialItemGacha shows
	/// them on the item tab.
	/// </summary>
	private void InitSpecialItemGachaData()
	{
		m_btSpecialItemGacha.Visible = false;
		m_btSpecialItemGacha.SetEnabled(false);
		m_dtNoticeBG03.Visible = false;
		m_dtSpecialItemGachaRewardIcon.Visible = false;
		m_lRecruitNotice03.Visible = false;
		m_lGage01.Visible = false;
		m_dtGageBG01.Visible = false;
		m_dtGage01.Visible = false;
	}

	/// <summary>
	/// Special item gacha counterpart of RefreshPowerRecruit: clamps and draws the gauge, sets
	/// ACTION when full (reward icon, optional timed notice and both effects) or READY with a
	/// scaled bar, and refreshes an open special gacha dialog.
	/// </summary>
	private void RefreshSpecialItemGacha()
	{
		if (NrTSingleton<ContentsLimitManager>.Instance.IsLimitSpecialItemGacha())
		{
			return;
		}

		if (m_eMode != SpecialRecruitDlg.eMODE.eMODE_ITEM)
		{
			return;
		}

		NrMyCharInfo pClassCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if (pClassCharInfo == null)
		{
			return;
		}

		var curGaugePoint = pClassCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.MAX_SPECIAL_ITEMGACHA);
		COMMON_CONSTANT_Manager COMMON_Instance = COMMON_CONSTANT_Manager.GetInstance();
		if (COMMON_Instance == null)
		{
			return;
		}

		// The maximum comes from the common table; a current value above it is clamped below.
		var maxGaugePoint = COMMON_Instance.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_SPECIALGACHAMAXGAUGEPOINT);

		if (curGaugePoint >= maxGaugePoint)
		{// 파워 100%
			curGaugePoint = maxGaugePoint;
		}

		string strPower = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strPower, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("603"),
			"count1", curGaugePoint,
			"count2", maxGaugePoint);
		m_lGage01.SetText(strPower);

		if (curGaugePoint == maxGaugePoint)
		{// 소환 가능
			m_eSpecialItemGacha = eSPECIALITEMGACHA_STATE.eSPECIALITEMGACHA_STATE_ACTION;
			// The full bar is sized from m_dtGageBG's width.
			m_dtGage01.SetSize(m_dtGageBG.width, m_dtGage01.GetSize().y);
			m_dtSpecialItemGachaRewardIcon.Visible = true;

			if (!NrTSingleton<ContentsLimitManager>.Instance.IsLimitSpecialItemGacha_Time())
			{
				m_dtNoticeBG03.Visible = true;
				m_lRecruitNotice03.Visible = true;
			}
			else
			{
				m_dtNoticeBG03.Visible = false;
				m_lRecruitNotice03.Visible = false;
			}

			if (m_GOSpecialItemGachaEffect01 == null)
			{
				m_GOSpecialItemGachaEffect01 = new GameObject("S_SpecialItemGachaGaugeEffect");
				m_GOSpecialItemGachaEffect01.transform.parent = InteractivePanel.transform;

				TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "PREMIUM", "GAGE", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
				NrTSingleton<FormsManager>.Instance.RequestAttachUIEffect("effect/instant/fx_premium_employ_gauge" + NrTSingleton<UIDataManager>.Instance.AddFilePath,
					m_dtGageBG01, m_dtGageBG01.GetSize(), null);
			}
			else
			{
				m_GOSpecialItemGachaEffect01.SetActive(true);
				TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "PREMIUM", "GAGE", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
			}

			if (m_GOSpecialItemGachaEffect02 == null)
			{
				m_GOSpecialItemGachaEffect02 = new GameObject("S_SpecialItemGachaButtonEffect");
				m_GOSpecialItemGachaEffect02.transform.parent = InteractivePanel.transform;

				TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "PREMIUM", "BUTTON", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
				NrTSingleton<FormsManager>.Instance.RequestAttachUIEffect("effect/instant/fx_premium_employ_button" + NrTSingleton<UIDataManager>.Instance.AddFilePath,
					m_btSpecialItemGacha, m_btSpecialItemGacha.GetSize(), null);
			}
			else
			{
				m_GOSpecialItemGachaEffect02.SetActive(true);
				TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "PREMIUM", "BUTTON", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
			}
		}
		else
		{// 소환 불가
			m_eSpecialItemGacha = eSPECIALITEMGACHA_STATE.eSPECIALITEMGACHA_STATE_READY;
			// Same bar formula as the power gauge: the background width minus 2, times the fill
			// rate.
			float fRate = (float)curGaugePoint / (float)maxGaugePoint;
			m_dtGage01.SetSize((m_dtGageBG01.GetSize().x - 2.0f) * fRate, m_dtGage01.GetSize().y);

			m_dtNoticeBG03.Visible = false;
			m_dtSpecialItemGachaRewardIcon.Visible = false;
			m_lRecruitNotice03.Visible = false;

			if (m_GOSpecialItemGachaEffect01 != null)
			{
				m_GOSpecialItemGachaEffect01.SetActive(false);
			}

			if (m_GOSpecialItemGachaEffect02 != null)
			{
				m_GOSpecialItemGachaEffect02.SetActive(false);
			}
		}

		m_btSpecialItemGacha.SetEnabled(true);
		m_btSpecialItemGacha.Visible = true;
		m_dtGage01.Visible = true;

		// Keeps an open special gacha dialog in sync with the same data.
		ItemSpecialGachaDlg _dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_SPECIAL_GACHA_DLG) as ItemSpecialGachaDlg;
		if (_dlg != null)
		{
			_dlg.RefreshSpecialItemGachaData();
		}
	}

	/// <summary>
	/// Same attach logic as OnPowerRecruitEffect, storing the loaded effects under the special
	/// gacha holders and keeping the gauge's particle child for Update_SpecialItemGachaEffect.
	/// </summary>
	private void OnSpecialItemGachaEffect(string effectKey, IUIObject control, GameObject effect, System.Object param)
	{
		// Gage
		if (effectKey.Contains("fx_premium_employ_gauge"))
		{
			effect.transform.parent = m_GOSpecialItemGachaEffect01.transform;
			effect.transform.localPosition = new Vector3(effect.transform.localPosition.x, effect.transform.localPosition.y, 0f);
			m_GOSpecialItemGachaEffect01.transform.localPosition = new Vector3(m_GOSpecialItemGachaEffect01.transform.localPosition.x, m_GOSpecialItemGachaEffect01.transform.localPosition.y, 2.7f);

			GameObject goEff = null;
			goEff = effect.transform.GetChild(0).gameObject;
			if (goEff == null)
			{
				return;
			}

			GameObject goParti = goEff.transform.FindChild("Particle System").gameObject;
			if (goParti == null)
			{
				return;
			}

			m_GOSpecialItemGachaEffect03 = goParti;
		}


		// Button
		if (effectKey.Contains("fx_premium_employ_button"))
		{
			effect.transform.parent = m_GOSpecialItemGachaEffect02.transform;
			effect.transform.localPosition = new Vector3(effect.transform.localPosition.x, effect.transform.localPosition.y, 0f);
			m_GOSpecialItemGachaEffect02.transform.localPosition = new Vector3(m_GOSpecialItemGachaEffect02.transform.localPosition.x, m_GOSpecialItemGachaEffect02.transform.localPosition.y, 2.16f);
		}
	}

	/// <summary>
	/// Writes minutes and seconds left on the timed special gacha while its gauge is full; at or
	/// past the end the gauge is read again.
	/// </summary>
	private void Update_SpecialItemGachaRemainTime()
	{
		if (m_eSpecialItemGacha != eSPECIALITEMGACHA_STATE.eSPECIALITEMGACHA_STATE_ACTION)
		{
			return;
		}

		if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo == null)
		{
			return;
		}

		var remainTime = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.SPECIAL_ITEMGACHA_TIME) - PublicMethod.GetCurTime();
		var sMin = PublicMethod.GetMinuteFromSec(remainTime);
		var sSec = remainTime % 60;

		string szText = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szText,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4180"), // {min}분
			"min", sMin,
			"sec", sSec);
		m_lRecruitNotice03.SetText(szText);

		if (remainTime <= 0)
		{
			RefreshSpecialItemGacha();
		}
	}

	/// <summary>
	/// On the item tab with a full gauge, hides the gauge effect while the special gacha dialogs
	/// are open and the particle while any of the listed dialogs is open.
	/// </summary>
	private void Update_SpecialItemGachaEffect()
	{
		if (m_eMode != SpecialRecruitDlg.eMODE.eMODE_ITEM)
		{
			return;
		}

		if (m_eSpecialItemGacha != eSPECIALITEMGACHA_STATE.eSPECIALITEMGACHA_STATE_ACTION)
		{
			return;
		}

		if (m_GOSpecialItemGachaEffect01 != null)
		{
			if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ITEM_SPECIAL_GACHA_DLG) ||
			    NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ITEMSPECIALGACHA_DETAILINFO_DLG))
			{
				m_GOSpecialItemGachaEffect01.SetActive(false);
			}
			else
			{
				m_GOSpecialItemGachaEffect01.SetActive(true);
			}
		}

		if (m_GOSpecialItemGachaEffect03 != null)
		{
			if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.MSGBOX_DLG) ||
			NrTSingleton<FormsManager>.Instance.IsShow(G_ID.CARDOPEN_DLG) ||
			NrTSingleton<FormsManager>.Instance.IsShow(G_ID.CARDINVENTORY_DLG) ||
			NrTSingleton<FormsManager>.Instance.IsShow(G_ID.POWER_RECRUIT) ||
			NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ITEMMALL_DLG) ||
			NrTSingleton<FormsManager>.Instance.IsShow(G_ID.TIMESHOPEXCHANGE_DLG) ||
			NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ITEMSHOP_DIAMOND_DLG) ||
			NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ITEMSPECIALGACHA_DETAILINFO_DLG))
			{
				m_GOSpecialItemGachaEffect03.SetActive(false);
			}
			else
			{
				m_GOSpecialItemGachaEffect03.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Opens the special item gacha dialog when it is not showing and hands it the special banner
	/// stored under key 0.
	/// </summary>
	private void OnClickSpecialItemGacha(IUIObject obj)
	{
		if (NrTSingleton<ContentsLimitManager>.Instance.IsLimitSpecialItemGacha())
		{
			return;
		}

		if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ITEM_SPECIAL_GACHA_DLG))
		{
			var _dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_SPECIAL_GACHA_DLG) as ItemSpecialGachaDlg;
			if (_dlg != null)
			{
				// The bundle name is looked up by key 0 of the banners read in SetBannerInfo.
				_dlg.UpdateBannerInfo(m_DicSpecialItemGachaBanner[0]);
			}
		}
	}


	/// <summary>
	/// Returns the first cash voucher whose mall index matches and that isItemVoucherData accepts,
	/// or null when none does or the group is missing. Every caller treats null as "not offered
	/// now".
	/// </summary>
	public ITEM_MALL_ITEM GetItemVoucherData(int nItemIdx)
	{
		List<ITEM_MALL_ITEM> ITEMGroup = NrTSingleton<ItemMallItemManager>.Instance.GetGroup((int)GAME.eITEMMALL_GROUP.VOUCHER_CASH_ITEM);
		if (ITEMGroup == null)
		{
			return null;
		}

		for (int i = 0; i < ITEMGroup.Count; i++)
		{
			// Offer checks run before the index match, so a matching voucher that is not offered
			// is skipped the same as a different one.
			if (!isItemVoucherData(ITEMGroup[i]))
			{
				continue;
			}

			if (ITEMGroup[i].m_Idx == nItemIdx)
			{
				return ITEMGroup[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Starts the eleven-pull purchase again through the same confirm path, for example after a
	/// result screen.
	/// </summary>
	public void BuyItemOneMore()
	{
		ITEM_MALL_ITEM Item1 = GetItemVoucherData(SOLRECRUIT_VOUCHER_CASH11);
		if (Item1 == null)
		{
			return;
		}

		SetMsgBoxSolRecruit(Item1);
	}

	/// <summary>
	/// Opens a confirm for another ten story pulls. The type is fixed to STORY10_GACHA, so the text
	/// is message 296 with the STORY10 cost, and yes runs MsgBoxOKEvent_LegendRecruit for that
	/// type.
	/// </summary>
	public void BuyItemOneMoreESSENCE()
	{
		GAME.eSolRecruitType eSolRecruit = GAME.eSolRecruitType.STORY10_GACHA;
		string achieve = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1699");

		string txt = string.Empty;
		if (eSolRecruit == GAME.eSolRecruitType.HEROPIECE1)
		{// 정령용사 11회
			// 인자가 부족합니다.	
			txt = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("233");
		}
		else if (eSolRecruit == GAME.eSolRecruitType.STORYSOULHERO ||
				 eSolRecruit == GAME.eSolRecruitType.STORY10_GACHA)
		{// 스토리 정령용사 1회, 스토리 정령용사 10회
			// {count}개가 필요합니다.
			txt = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("296");
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref txt, txt,
				"count", GetNeedItemNum((int)eSolRecruit));
		}
		else
		{// 헤로피스 10회
			// 소환권이 {count}개가 필요합니다.
			txt = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("127");
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref txt, txt,
				"count", GetNeedItemNum((int)eSolRecruit));
		}

		MsgBoxUI _msg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		if (_msg != null)
		{
			_msg.SetMsg(new YesDelegate(MsgBoxOKEvent_LegendRecruit), eSolRecruit, null, null, achieve, txt, eMsgType.OK_CANCEL);
		}
	}

	/// <summary>
	/// Enables or disables the action button (element 3) of every row in the normal-recruit list.
	/// </summary>
	public void SetRecruitButtonEnable(bool bEnable)
	{
		UIListItemContainer listitem = null;
		UIButton beginBtn = null;

		for (int i = 0; i < m_nlbNormalRecruit.Count; ++i)
		{
			listitem = m_nlbNormalRecruit.GetItem(i);
			if (listitem != null)
			{
				beginBtn = listitem.GetElement(3) as UIButton;
				if (beginBtn != null)
				{
					beginBtn.SetEnabled(bEnable);
				}
			}
		}
	}

	/// <summary>
	/// Refreshes everything tied to premium and normal recruit: re-requests ticket sale data (the
	/// list rebuild follows its reply), recomputes the free states and redraws the power gauge.
	/// </summary>
	public void RefreshSpecialRecruitData()
	{
		SetNormalRecruit();
		RefreshFreeSolRecruitData();
		RefreshPowerRecruit();
	}

	/// <summary>
	/// Reads i16SolCount sale records one after another from the same deserializer, skipping nulls,
	/// then rebuilds the normal-recruit list from them.
	/// </summary>
	public void SetTicketSellInfo(GS_TICKET_SELL_INFO_ACK ACK, NkDeserializePacket kDeserializePacket)
	{
		m_TicketSellInfoList.Clear();

		// Each loop pass consumes one record, so the count in the header has to match the records
		// that follow.
		for (int i = 0; i < ACK.i16SolCount; ++i)
		{
			TICKET_SELL_INFO infoPacket = kDeserializePacket.GetPacket<TICKET_SELL_INFO>();

			if (infoPacket == null)
			{
				continue;
			}

			m_TicketSellInfoList.Add(infoPacket);
		}

		SetNormalRecruitList();
	}


	/// <summary>
	/// Public entry to the ticket recruit path, with the same checks as a direct click.
	/// </summary>
	public void ExcuteTicket( int itemunique
		, int recruittype
		, int season
		, bool bForceRecruit)
	{
		NormalRecurt(itemunique, recruittype, season, bForceRecruit);
	}

	/// <summary>
	/// Recomputes the premium and hearts free states and redraws their areas.
	/// </summary>
	public void RefreshFreeSolRecruitData()
	{
		RefreshPremiumRecruit();
		RefreshHeartsRecruit();
	}

	/// <summary>
	/// Marks the premium purchase as finished; Update returns the lock to NONE 2 units later.
	/// </summary>
	public void FinishRecuitState()
	{
		m_eRecruitState = eRECRUIT_STATE.eRECRUIT_STATE_END;
	}

	/// <summary>
	/// Public entry for the free item gacha refresh, also called every 20 units from Update.
	/// </summary>
	public void RefreshFreeItemGachaData()
	{
		RefreshItemGacha();
	}

	/// <summary>
	/// Public entry for the special item gacha refresh.
	/// </summary>
	public void RefreshSpeciaItemGachaData()
	{
		RefreshSpecialItemGacha();
	}

	//@brief	SetBanner 관련 함수 추가
	private void SendToServerBannerInfo()
	{
		// The banner request has no fields; the reply lands in SetBannerInfo(NkDeserializePacket).
		GS_BANNER_INFO_REQ req = new GS_BANNER_INFO_REQ();

		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BANNER_INFO_REQ, req);
	}


	/// <summary>
	/// Asks the server whether the premium voucher with this mall index can be traded.
	/// </summary>
	private void SendToServerPremiumRecruit(ITEM_MALL_ITEM Item)
	{
		GS_ITEMMALL_CHECK_CAN_TRADE_REQ req = new GS_ITEMMALL_CHECK_CAN_TRADE_REQ();
		req.MallIndex = Item.m_Idx;

		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ITEMMALL_CHECK_CAN_TRADE_REQ, req);
	}

	/// <summary>
	/// Sends the free-claim trade request for the given mall index.
	/// </summary>
	private void SendToServerFreeRecruit(ITEM_MALL_ITEM Item)
	{
		GS_ITEMMALL_FREE_TRADE_REQ req = new GS_ITEMMALL_FREE_TRADE_REQ();
		req.ItemID = Item.m_Idx;

		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ITEMMALL_FREE_TRADE_REQ, req);
	}

	/// <summary>
	/// Requests the ticket sale list with the special-recruit flag set; the reply goes to
	/// SetTicketSellInfo.
	/// </summary>
	private void SendToServerTicketSellInfo()
	{
		GS_TICKET_SELL_INFO_REQ req = new GS_TICKET_SELL_INFO_REQ();
		req.bSpecailRecruit = true;

		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_TICKET_SELL_INFO_REQ, req);
	}

	/// <summary>
	/// Sends the use request for one sold hero, identified by kind and grade.
	/// </summary>
	private void SendToServerTicketRecruit(TICKET_SELL_INFO TicketSellInfo)
	{
		PROTOCOL.GAME.GS_TICKET_SELL_INFO_USE_REQ req = new GS_TICKET_SELL_INFO_USE_REQ();
		req.i32CharKind = TicketSellInfo.i32CharKind;
		req.i8Grade = TicketSellInfo.i8Grade;

		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_TICKET_SELL_INFO_USE_REQ, req);
	}

	/// <summary>
	/// Closes any open card result dialog, then sends the recruit request with the key item,
	/// recruit type and extra data (0 unless given).
	/// </summary>
	private void SendToServerNormalRecruit(int ItemUnique, int RecruitType, int Subdata = 0)
	{
		CardOpendlg _carOpenDLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CARDOPEN_DLG) as CardOpendlg;
		if (_carOpenDLG != null)
		{
			_carOpenDLG.OnClose();
		}

		PROTOCOL.GAME.GS_SOLDIER_RECRUIT_REQ req = new PROTOCOL.GAME.GS_SOLDIER_RECRUIT_REQ();
		req.ItemUnique = ItemUnique;
		req.RecruitType = RecruitType;
		req.SubData = Subdata;

		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SOLDIER_RECRUIT_REQ, req);
	}


	/// <summary>
	/// Cost in key items per recruit type from the common table; unmapped types and a missing table
	/// give 0.
	/// </summary>
	private int GetNeedItemNum(int recruittype)
	{
		int NeedItemNum = 0;
		COMMON_CONSTANT_Manager COMMON_Instance = COMMON_CONSTANT_Manager.GetInstance();

		if (COMMON_Instance == null)
		{
			return 0;
		}

		switch (recruittype)
		{
			case (int)GAME.eSolRecruitType.HEARTS1:
				NeedItemNum = COMMON_Instance.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_HEARTRECRUTTICKET);
				break;

			case (int)GAME.eSolRecruitType.HEARTS5:
				NeedItemNum = COMMON_Instance.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_HEARTREFILL5TICKET);
				break;

			case (int)GAME.eSolRecruitType.STORYSOULHERO:
				NeedItemNum = COMMON_Instance.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_STORYGACHANEED);
				break;

			case (int)GAME.eSolRecruitType.STORY10_GACHA:
				NeedItemNum = COMMON_Instance.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_PREMIUMSOLCALLNEED);
				break;

			default:
				break;
		}
		return NeedItemNum;
	}

	/// <summary>
	/// Soldiers added per recruit type, used by the room checks. HEARTS5 and STORY10_GACHA read the
	/// five-ticket count constant; the listed single types add 1; any other type gives 0, which
	/// loosens the check to count + 0 - 1 &gt;= 100, i.e. 101 or more waiting.
	/// </summary>
	private int GetSolCount(int recruittype)
	{
		int SolCount = 0;
		COMMON_CONSTANT_Manager COMMON_Instance = COMMON_CONSTANT_Manager.GetInstance();
		if (COMMON_Instance == null)
		{
			return 0;
		}

		switch (recruittype)
		{
			case (int)GAME.eSolRecruitType.HEARTS5:
			case (int)GAME.eSolRecruitType.STORY10_GACHA:
				SolCount = COMMON_Instance.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_TYPE_HEARTREFILL5TICKET_COUNT);
				break;

			case (int)GAME.eSolRecruitType.HEARTS1:
			case 2:
			case 3:
			case 4:
			case 5:
			case (int)GAME.eSolRecruitType.TICKET:
			case (int)GAME.eSolRecruitType.STORYSOULHERO:
			case 15:
			case 16:
			case 17:
			case 18:
			case 19:
			case 27:
				SolCount = 1;
				break;
		}

		return SolCount;
	}

	/// <summary>
	/// Returns the sale entry at a position, or null for a negative or out-of-range position.
	/// </summary>
	private TICKET_SELL_INFO GetTicketSellInfo(int iIndex)
	{
		if (0 > iIndex)
		{
			return null;
		}

		if (m_TicketSellInfoList.Count <= iIndex)
		{
			return null;
		}

		return m_TicketSellInfoList[iIndex];
	}

	/// <summary>
	/// Card type remembered by the last ticket or story recruit click.
	/// </summary>
	public int GetNowOpenTicketCardType()
	{
		return m_OpenTicketCardType;
	}

	/// <summary>
	/// Unlocks the gacha buttons once a gacha result has been handled.
	/// </summary>
	public void SetItemGachaState_ActionFinish()
	{
		m_eItemGachaState = eITEMGACHA_STATE.eITEMGACHA_STATE_READY;
	}
}

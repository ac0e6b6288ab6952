/*
 * Drives a dialog where the player views one main soldier and edits the knights attached to it.
 * The knights sit in four regular slots and one demigod slot. SetComponent binds the layout's
 * controls, creates the slot wrappers and resets the knights manager. The caller then runs
 * Set_MainSoldier for an owned soldier, or Set_MainDummySoldier for challenge mode. Both check
 * eligibility, then fill the portrait and stats through the chain Set_MainSoldierData →
 * Set_MainSoldierStatInfo → Set_MainSoldierUnityInfo, and fill the slots through Set_KnightsSlot.
 * Slot clicks open a soldier selection list or a member popup, depending on lock and occupancy. A
 * tutorial pointer is shown and hidden separately.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityForms;
using GAME;
using PROTOCOL.GAME;

public class KnightMain_DLG : UnityForms.Form
{
	/// <summary>
	/// Holds the controls and data of one regular knight slot. SetComponent binds the controls and
	/// numbers the slot. m_bLock starts true, so a slot stays locked until Set_SlotLock(false)
	/// runs.
	/// </summary>
	public class KnightsInfo
	{
		public int					m_nSlotNumber;
		/// <summary>
		/// Id of the main soldier that owns the shown knight, stored by Set_KnightsInfo.
		/// </summary>
		public long					m_i64MainSolID;
		/// <summary>
		/// Knight shown in the slot. Null means the slot is empty, and Click_KnightsSlot then opens
		/// the selection list instead of the member popup.
		/// </summary>
		public KNIGHTS_INFO		m_pKnightInfo;

		/// <summary>
		/// While true, Click_KnightsSlot does nothing for this slot.
		/// </summary>
		public bool						m_bLock;
		public DrawTexture				m_dtLock;					// 슬롯 잠금 UI
		public Label					m_lbLock;					// 슬롯 잠금 UI

		public ItemTexture				m_itKnightIMG;
		public DrawTexture				m_dtKnightFrame;
		public Label					m_lbKnightName;
		public Label					m_lbKnightLV;
		public Label					m_lbStat;
		public Button					m_btnSlot;

		public KnightsInfo()
		{
			// -1 marks a wrapper that SetComponent has not yet numbered.
			m_nSlotNumber		= -1;
			m_i64MainSolID		= 0;
			m_pKnightInfo		= null;

			m_bLock				= true;
			m_dtLock			= null;
			m_lbLock			= null;
			
			m_itKnightIMG		= null;
			m_dtKnightFrame		= null;
			m_lbKnightName		= null;
			m_lbKnightLV		= null;
			m_lbStat			= null;
			m_btnSlot			= null;

		}

		/// <summary>
		/// 슬롯 오픈 설정
		/// </summary>
		/// <param name="bLock">잠금 여부</param>
		public void Set_SlotLock(bool bLock)
		{
			// The flag is stored before the null check, so slot 0 still gets unlocked even though
			// it has no lock controls.
			m_bLock = bLock;
			if ((null != m_dtLock) && (null != m_lbLock))
			{
				m_dtLock.Visible = bLock;
				m_lbLock.Visible = bLock;
			}
		}

		/// <summary>
		/// UI 슬롯에 기사 정보 설정
		/// </summary>
		/// <param name="pInfo">슬롯에 포함할 기사 정보</param>
		public void Set_KnightsInfo(long i64MainSolID, KNIGHTS_INFO pInfo)
		{
			// A null knight leaves the slot exactly as it was. Clearing a slot is done by
			// Set_EmptySlot.
			if (null == pInfo)
			{
				return;
			}

			m_i64MainSolID		= i64MainSolID;
			m_pKnightInfo		= pInfo;

			m_itKnightIMG.Visible = true;
			m_itKnightIMG.SetSolImageTexure(eCharImageType.SMALL, m_pKnightInfo.CharKind, m_pKnightInfo.Grade);
			m_itKnightIMG.SetColor(Color.white);
			m_lbKnightName.SetText(NrTSingleton<NrCharKindInfoManager>.Instance.GetName(m_pKnightInfo.CharKind));
			UIBaseInfoLoader pLegendFrameTexture = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendFrame(m_pKnightInfo.CharKind, m_pKnightInfo.Grade);
			// With no legend frame, m_dtKnightFrame keeps its previous visibility; only
			// Set_EmptySlot hides it.
			if (null != pLegendFrameTexture)
			{
				m_dtKnightFrame.Visible = true;
				m_dtKnightFrame.SetTexture(pLegendFrameTexture);
			}

			string strLV = string.Empty;
			// Builds the level text from interface text "1469", with its "count" placeholder
			// replaced by the knight's level.
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strLV, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1469"), "count", m_pKnightInfo.Level.ToString());
			m_lbKnightLV.SetText(strLV);

			// The table value is scaled by 0.01, so a table value of 250 gives a stat percent of
			// 2.5.
			float fStatPercent = (float)(NrTSingleton<NrTableCharKnightsDataManager>.Instance.GetKnightsPerData(m_pKnightInfo.Grade, m_pKnightInfo.Level) * 0.01);
			string strEffect = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3914");
			// strLV is reused as the output buffer here. The level text has already been pushed to
			// m_lbKnightLV, so overwriting it is harmless.
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strLV, strEffect, "count1", string.Format("{0:F}", fStatPercent.ToString()));
			m_lbStat.SetText(strLV);
		}

		/// <summary>
		/// 빈 슬롯 설정
		/// </summary>
		public void Set_EmptySlot(int i32CharKind)
		{
			// A slot whose controls were never bound returns before touching any label.
			if (null == m_itKnightIMG)
			{
				return;
			}

			// An open empty slot shows interface text "3899" in its level label; a locked one
			// shows nothing.
			if (false == m_bLock)
			{
				m_lbKnightLV.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3899"));
			}
			else
			{
				m_lbKnightLV.SetText(string.Empty);
			}

			// Dropping the knight reference makes the next click on this slot open the selection
			// list.
			m_pKnightInfo = null;
			m_itKnightIMG.Visible = false;
			m_lbStat.SetText(string.Empty);

			m_lbKnightName.SetText(string.Empty);
			m_dtKnightFrame.Visible = false;
		}

		/// <summary>
		/// Screen position of the slot portrait, used to place the member popup. Returns
		/// Vector3.zero when the portrait control is unbound.
		/// </summary>
		public Vector3 Get_Location()
		{
			if (null == m_itKnightIMG)
			{
				return Vector3.zero;
			}

			return m_itKnightIMG.GetLocation();
		}

	}

	/// <summary>
	/// Holds the controls and data of the single demigod slot. It also tracks a notice marker for a
	/// myth skill that can be updated.
	/// </summary>
	public class DemigodKnightsInfo
	{
		/// <summary>
		/// Demigod shown in the slot. Null means empty, which Click_DemigodSlot uses to choose
		/// between the selection list and the popup.
		/// </summary>
		public NkSoldierInfo		m_kDemigodInfo;

		public bool					m_bLock;
		public DrawTexture			m_dtLock;					// 슬롯 잠금 UI
		public Label				m_lbLock;					// 슬롯 잠금 UI

		public ItemTexture			m_itDemigodIMG;
		public DrawTexture			m_dtDemigodFrame;
		public Label				m_lbDemigodName;
		public Label				m_lbDemigodLV;
		public Button				m_btnSlot;

		public DrawTexture			m_dtDemigodOnSkill;

		public DemigodKnightsInfo()
		{
			m_kDemigodInfo		= null;

			m_bLock				= true;
			m_dtLock			= null;
			m_lbLock			= null;

			m_itDemigodIMG		= null;
			m_dtDemigodFrame	= null;
			m_lbDemigodName		= null;
			m_lbDemigodLV		= null;
			m_btnSlot			= null;

			m_dtDemigodOnSkill	= null;
		}
		/// <summary>
		/// 슬롯 오픈 설정
		/// </summary>
		/// <param name="bLock">잠금 여부</param>
		public void Set_SlotLock(bool bLock)
		{
			// Uses m_lbDemigodLV, m_dtLock, m_lbLock and m_dtDemigodOnSkill directly, so all of
			// them must be bound before this is called.
			m_bLock = bLock;
			// The level label is visible only while the slot is open.
			m_lbDemigodLV.Visible = !bLock;
			m_dtLock.Visible = bLock;
			m_lbLock.Visible = bLock;

			// Locking hides the skill notice. Unlocking leaves the notice as it is until
			// Set_DemigodKnightInfo or Set_EmptySlot sets it.
			if (bLock)
			{
				m_dtDemigodOnSkill.Visible = false;
			}
		}

		/// <summary>
		/// UI 슬롯에 데미갓 기사 정보 설정
		/// </summary>
		/// <param name="kDemigodInfo">슬롯에 포함할 기사 정보</param>
		public void Set_DemigodKnightInfo(NkSoldierInfo kDemigodInfo)
		{
			if (null == kDemigodInfo)
			{
				return;
			}

			m_kDemigodInfo = kDemigodInfo;

			m_itDemigodIMG.Visible = true;
			m_itDemigodIMG.SetSolImageTexure(eCharImageType.SMALL, m_kDemigodInfo.GetCharKind(), m_kDemigodInfo.GetGrade());
			m_lbDemigodName.SetText(NrTSingleton<NrCharKindInfoManager>.Instance.GetName(m_kDemigodInfo.GetCharKind()));
			UIBaseInfoLoader pLegendFrameTexture = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendFrame(m_kDemigodInfo);
			if (null != pLegendFrameTexture)
			{
				m_dtDemigodFrame.Visible = true;
				m_dtDemigodFrame.SetTexture(pLegendFrameTexture);
			}

			string strLV = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strLV, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1469"), "count", m_kDemigodInfo.GetLevel().ToString());
			m_lbDemigodLV.SetText(strLV);

			// Looks up the myth skill unique for the demigod's kind at index 0. The notice shows
			// only when CanMythSkillUpdate accepts that unique.
			int i32DemigodSkillUnique = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindbyMythSkillUnique(kDemigodInfo.GetCharKind(), 0);
			m_dtDemigodOnSkill.Visible = kDemigodInfo.CanMythSkillUpdate(i32DemigodSkillUnique);
		}

		/// <summary>
		/// 빈 슬롯 설정
		/// </summary>
		public void Set_EmptySlot()
		{
			if (null == m_itDemigodIMG)
			{
				return;
			}

			m_kDemigodInfo = null;

			// Same rule as the regular slot: open and empty shows text "3899", locked shows
			// nothing.
			if (false == m_bLock)
			{
				m_lbDemigodLV.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3899"));
			}
			else
			{
				m_lbDemigodLV.SetText(string.Empty);
			}

			m_itDemigodIMG.Visible = false;
			m_lbDemigodName.SetText(string.Empty);

			m_dtDemigodFrame.Visible = false;
			// The notice is always hidden for an empty slot.
			m_dtDemigodOnSkill.Visible = false;
		}

		public Vector3 Get_Location()
		{
			if (null == m_itDemigodIMG)
			{
				return Vector3.zero;
			}

			return m_itDemigodIMG.GetLocation();
		}
	}

	#region KnightMain_DLG variable

	// 배경 이미지
	const string BG_BUNDLE_NAME = "ui/soldier/KnightsBG";
	/// <summary>
	/// Pixel size of the portrait texture, used to turn pixel offsets into UV fractions in
	/// Set_MainSoldierData.
	/// </summary>
	const float TEX_SIZE = 512.0f;


	DemigodKnightsInfo					m_DemigodKnightInfo;
	/// <summary>
	/// Index equals the slot number and the button Data that Click_KnightsSlot reads back.
	/// </summary>
	KnightsInfo[]						m_arrKnightsInfo	= new KnightsInfo[4];		// 기사 슬롯
	/// <summary>
	/// Set only by Set_MainSoldier, Set_MainDummySoldier and the MainSoldierInfo setter. Nearly
	/// every setter and click handler reads it.
	/// </summary>
	private NkSoldierInfo				m_pkMainSoldierInfo;						// 기사단을 변경하려는 장군 정보
	/// <summary>
	/// Maps a unity entry's m_i32UnityIndex to the chain label row (0..2) it occupies.
	/// Set_MainSoldierUnityInfo rebuilds it on every call.
	/// </summary>
	System.Collections.Generic.Dictionary<int, int>		m_dicUnityIndex = new System.Collections.Generic.Dictionary<int, int>();

	/// <summary>
	/// Only Set_MainDummySoldier sets this to true, and nothing shown resets it. When true, slot
	/// clicks open the challenge-quest selection list.
	/// </summary>
	bool								m_bChallenge = false;						// 대련

	/// <summary>
	/// Mirrored into NrKnightsManager.SlotIndex on each valid slot click. Click_DemigodSlot also
	/// passes it on.
	/// </summary>
	int									m_nCurSelectSlotIndex = -1;					// 선택한 기사단(슬롯)

	DrawTexture							m_dtBG;										// 배경 텍스쳐

	Button								m_btnHelp;									// 도움말 버튼

	DrawTexture							m_dtMainSol_Portrait;						// 장군 초상화
	DrawTexture							m_dtMainSol_Rank;							// 세력 별 계급장
	FlashLabel							m_flbMainSol_Name;							// 장군 이름
	Label								m_lbMainSol_FightPower;						// 장군 전투력
	Label								m_lbMainSol_Damage;							// 장군 공격력
	Label								m_lbMainSol_HP;								// 장군 체력
	Label								m_lbMainSol_Defence;						// 장군 방어력
	Label								m_lbMainSol_Season;							// 장군 신병 기수
	Label								m_lbMainSol_Critical;						// 장군 크리티컬 확률
	Button								m_btnMainSol_Transcendence;					// 초월 버튼
	Label								m_lbMainSol_Transcendence;					// 초월 버튼 라벨

	Button								m_btnKnightChain;							// 기사단 연합
	/// <summary>
	/// One stat title per regular slot, filled by Set_KnightsSlot.
	/// </summary>
	Label[]								m_arrlbKnightStatTitle = new Label[4];
	Label[]								m_arrlbChainName = new Label[3];			// 기사단 연합 이름
	Label[]								m_arrlbChainUse = new Label[3];				// 기사단 연합 버프(사용중)
	Label[]								m_arrlbChainInfo = new Label[3];			// 기사단 연합 정보
	Label[]								m_arrlbStatBuff = new Label[4];				// 기사단 연합 강화 수치 정보

	DrawTexture 				m_BT_Allclose;//도움말 화면 전체 클릭
	Button 						m_BT_NewHelp; //도움말 클릭
	Label						m_lTitleGod;
	
	int							_challengeQuestUnique = -1;

	/// <summary>
	/// Window ids of the guide forms that called ShowUIGuideFix. HideTouch flags each one for
	/// closing.
	/// </summary>
	List<int>					guideWinIDList = new List<int>();
	/// <summary>
	/// Tutorial pointer button, created on first use by ShowUIGuideFix and released by
	/// HideTouch(true).
	/// </summary>
	UIButton 					_Touch = null;
	#endregion

	public NkSoldierInfo MainSoldierInfo { get { return m_pkMainSoldierInfo; } set { m_pkMainSoldierInfo = value; } }

	#region 함수

	/// <summary>
	/// Loads the dialog layout, then makes the form fixed in place, dims the background to half
	/// opacity and centers the form.
	/// </summary>
	public override void InitializeComponent ()
	{	
		// 현재 form에 UI를 추가
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref m_Form, "Soldier/DLG_Knights", G_ID.KNIGHTSMAIN_DLG);

		Draggable = false;
		ShowBlackBG( 0.5f );
		SetScreenCenter();
	}

	/// <summary>
	/// Must run before any Set_Main* call, because every setter uses the controls bound here.
	/// Set_Init runs last, so manager state is reset after binding.
	/// </summary>
	public override void SetComponent ()
	{

		m_dtBG = GetControl("DT_Back") as DrawTexture;
		m_dtBG.SetTextureFromBundle(BG_BUNDLE_NAME);

		//도움말 버튼
		m_btnHelp = GetControl("Help_Button") as Button;
		m_btnHelp.AddValueChangedDelegate(Click_HelpButton);

		// 기사 슬롯 초기화
		int i = 0;
		// Control names for a slot use the 1-based suffix i + 1. The lock controls are the
		// exception and use i itself.
		for (i = 0; i < 4; ++i)
		{
			m_arrKnightsInfo[i] = new KnightsInfo();
			m_arrKnightsInfo[i].m_nSlotNumber = i;

			// Slot 0 has no lock controls, so its Set_SlotLock only changes the flag.
			if (i != 0)
			{
				m_arrKnightsInfo[i].m_dtLock					= GetControl(string.Format("DT_Lock{0}", i)) as DrawTexture;
				m_arrKnightsInfo[i].m_lbLock					= GetControl(string.Format("LB_Lock{0}", i)) as Label;
			}

			m_arrKnightsInfo[i].m_itKnightIMG					= GetControl(string.Format("IT_{0}solFace", i + 1)) as ItemTexture;
			m_arrKnightsInfo[i].m_dtKnightFrame					= GetControl(string.Format("DT_{0}solFrame", i + 1)) as DrawTexture;
			m_arrKnightsInfo[i].m_lbKnightName					= GetControl(string.Format("LB_{0}SolName", i + 1)) as Label;
			m_arrKnightsInfo[i].m_lbKnightLV					= GetControl(string.Format("LB_{0}Lv", i + 1)) as Label;
			m_arrKnightsInfo[i].m_lbStat						= GetControl(string.Format("LB_SolStat0{0}_Num", i + 1)) as Label;
			m_arrKnightsInfo[i].m_btnSlot						= GetControl(string.Format("Btn_Member0{0}", i + 1)) as Button;
			m_arrKnightsInfo[i].m_btnSlot.AddValueChangedDelegate(Click_KnightsSlot);
			// The slot index is stored as a boxed int; Click_KnightsSlot checks the type before
			// unboxing.
			m_arrKnightsInfo[i].m_btnSlot.Data					= i;
			m_arrlbKnightStatTitle[i]							= GetControl(string.Format("LB_Title0{0}", i + 1)) as Label;
		}

		// 데미갓 기사 슬롯 초기화
		m_DemigodKnightInfo = new DemigodKnightsInfo();

		// The demigod lock reuses the index-0 lock name, which is free because regular slot 0 has
		// no lock controls.
		m_DemigodKnightInfo.m_dtLock							= GetControl("DT_Lock0") as DrawTexture;
		m_DemigodKnightInfo.m_lbLock							= GetControl("LB_GODLOCK") as Label;

		m_DemigodKnightInfo.m_itDemigodIMG						= GetControl("IT_GOD") as ItemTexture;
		m_DemigodKnightInfo.m_dtDemigodFrame					= GetControl("DT_GOD") as DrawTexture;
		m_DemigodKnightInfo.m_lbDemigodName						= GetControl("LB_GODNAME") as Label;
		m_DemigodKnightInfo.m_lbDemigodLV						= GetControl("LB_GOD") as Label;
		m_DemigodKnightInfo.m_btnSlot							= GetControl("Btn_GOD") as Button;
		// The demigod button gets no Data; Click_DemigodSlot does not read it.
		m_DemigodKnightInfo.m_btnSlot.AddValueChangedDelegate(Click_DemigodSlot);
		m_DemigodKnightInfo.m_dtDemigodOnSkill					= GetControl("DT_God_Notice") as DrawTexture;

		// 현재 국가 장군 초상화
		m_dtMainSol_Portrait									= GetControl("drawtexture_ch_img") as DrawTexture;
		m_dtMainSol_Rank										= GetControl("DrawTexture_rank01") as DrawTexture;
		m_flbMainSol_Name										= GetControl("LB_SolName") as FlashLabel;
		m_lbMainSol_FightPower									= GetControl("Label_FightPower") as Label;
		m_lbMainSol_Damage										= GetControl("Label_stats_damage2") as Label;
		m_lbMainSol_HP											= GetControl("Label_stats_HP2") as Label;
		m_lbMainSol_Defence										= GetControl("Label_stats_defence2") as Label;
		m_lbMainSol_Season										= GetControl("Label_Season") as Label;
		m_lbMainSol_Critical									= GetControl("Label_Critical2") as Label;
		m_btnMainSol_Transcendence								= GetControl("BT_ChoWal") as Button;
		m_btnMainSol_Transcendence.AddValueChangedDelegate(Click_MainTranscendence);
		m_lbMainSol_Transcendence								= GetControl("LB_ChoWal") as Label;

		// 기사단 연합 UI
		for (i = 0; i < 3; ++i)
		{
			// Chain rows start hidden. Set_MainSoldierUnityInfo shows only the rows that have
			// table data.
			m_arrlbChainName[i]									= GetControl( string.Format("LB_ChainName0{0}", i + 1)) as Label;
			m_arrlbChainName[i].Visible = false;
			m_arrlbChainUse[i]									= GetControl(string.Format("LB_Chain0{0}Use", i + 1)) as Label;
			m_arrlbChainUse[i].Visible = false;
			m_arrlbChainInfo[i]									= GetControl(string.Format("LB_ChainInfo0{0}", i + 1)) as Label;
			m_arrlbChainInfo[i].Visible = false;
		}

		// 스탯 버프 UI
		m_btnKnightChain										= GetControl( "Btn_KnightChain" ) as Button;
		m_btnKnightChain.AddValueChangedDelegate(Click_KnightChain);

		for (i = 0; i < 4; ++i)
		{
			m_arrlbStatBuff[i]									= GetControl(string.Format("LB_chaininfo0{0}", i+1)) as Label;
		}
		

		// 도움말
		m_BT_Allclose = GetControl("BT_AllClose") as DrawTexture;
		// Full-screen overlay, half transparent, that closes the new-help layer when clicked. It
		// stays hidden until OnClickHelpNew.
		m_BT_Allclose.AddValueChangedDelegate(OnClickHelpClose);
		m_BT_Allclose.SetAlpha(0.5f);
		m_BT_Allclose.Visible = false;

		m_BT_NewHelp = GetControl("BT_NewHelp") as Button;
		m_BT_NewHelp.AddValueChangedDelegate(OnClickHelpNew);
		// Layer 6 holds the new-help content and starts hidden.
		SetShowLayer(6,false);
		m_BT_NewHelp.Visible = true;

		m_lTitleGod = GetControl("LB_Title_GOD") as Label;
		// Applied here as well, so the demigod UI is hidden before any main soldier is set.
		DemigodKnight_ContentsLimitCheck();

		Set_Init();
	}

	public override void OnClose()
	{
		base.OnClose();

		HideTouch(true);
	}

	/// <summary>
	/// 초기 세팅
	/// </summary>
	private void Set_Init()
	{
		// Clears the selection and the unity map held by this form, then calls Init and
		// Clear_KnightsSoldierList on the knights manager singleton.
		m_nCurSelectSlotIndex = -1;
		m_dicUnityIndex.Clear();
		NrTSingleton<NrKnightsManager>.Instance.Init();
		NrTSingleton<NrKnightsManager>.Instance.Clear_KnightsSoldierList();
	}

	/// <summary>
	/// 메인 장군 설정
	/// </summary>
	/// <param name="i64MainSolID">메인 장군 Unique ID</param>
	public void Set_MainSoldier(long i64MainSolID)
	{
		// Looks the soldier up by id in person info 1 and closes the form if it isn't found. With
		// hero knights not limited, a leader passes and gets lock text "4980" on the demigod slot,
		// while a non-leader below grade 6 closes. With the limit on, leaders and any soldier
		// below grade 6 close. A grade 6 non-leader therefore passes either way, and a grade 5 one
		// never does.
		NrPersonInfoUser pkUserInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		// Missing user info returns without closing the form.
		if (null == pkUserInfo)
			return;

		m_pkMainSoldierInfo = pkUserInfo.GetSoldierInfoFromSolID(i64MainSolID);
		if (null == m_pkMainSoldierInfo)
		{
			Close();
			return;
		}

		if (false == NrTSingleton<ContentsLimitManager>.Instance.IsLimitHeroKinghts())
		{
			if (true == m_pkMainSoldierInfo.IsLeader())
			{
				m_DemigodKnightInfo.m_lbLock.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4980");
			}
			else if (m_pkMainSoldierInfo.GetGrade() < 6)
			{
				Close();
				return;
			}
		}
		else if (true == m_pkMainSoldierInfo.IsLeader() || m_pkMainSoldierInfo.GetGrade() < 6)
		{
			Close();
			return;
		}

		// The id is written to the manager before the slots are filled. Only this path writes it.
		NrTSingleton<NrKnightsManager>.Instance.MainSolID = i64MainSolID;
		Set_MainSoldierData();
		Set_KnightsSlot();
		DemigodKnight_ContentsLimitCheck();
	}

	/// <summary>
	/// Applies the same eligibility rules as Set_MainSoldier, but takes the soldier object directly
	/// and never writes NrKnightsManager.MainSolID. Challenge mode is switched on before the null
	/// check, so it stays on even when the form then closes.
	/// </summary>
	public void Set_MainDummySoldier(NkSoldierInfo pSoldier)
	{
		m_pkMainSoldierInfo = pSoldier;

		//챌린지 더미 데이터는 셋팅이 다르게 되야 한다.
		m_bChallenge = true;

		if (null == m_pkMainSoldierInfo)
		{
			Close();
			return;
		}

		if (false == NrTSingleton<ContentsLimitManager>.Instance.IsLimitHeroKinghts())
		{
			if (true == m_pkMainSoldierInfo.IsLeader())
			{
				m_DemigodKnightInfo.m_lbLock.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4980");
			}
			else if (m_pkMainSoldierInfo.GetGrade() < 6)
			{
				Close();
				return;
			}
		}
		else if (true == m_pkMainSoldierInfo.IsLeader() || m_pkMainSoldierInfo.GetGrade() < 6)
		{
			Close();
			return;
		}
		
		Set_MainSoldierData();
		Set_KnightsSlot();
		DemigodKnight_ContentsLimitCheck();
	}
	/// <summary>
	/// 메인 장군 정보 설정으로 이미지, 스텟 값 세팅
	/// </summary>
	void Set_MainSoldierData()
	{
		if (null == m_pkMainSoldierInfo)
			return;

		// 캐릭 UI 출력
		NrCharKindInfo pkCharKindInfo = m_pkMainSoldierInfo.GetCharKindInfo();
		if (null == pkCharKindInfo)
			return;

		int nCharKind = m_pkMainSoldierInfo.GetCharKind();
		byte byGrade = m_pkMainSoldierInfo.GetGrade();

		// The portrait is shown unless OPT_GET_IMAGE_PORTRAIT_OFF is set. When shown, the costume
		// path comes from the COSTUME_S1 sub data; otherwise an empty path is passed.
		bool bPortraitShow			= (m_pkMainSoldierInfo.IsAtbCommonFlag((long)eSOLDIER_ATB_COMMON_MASK.OPT_GET_IMAGE_PORTRAIT_OFF)) ? false : true;											//초상화 뷰 흔 설정
		string strPortrait;
		if (bPortraitShow)
		{
			strPortrait		= NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath((int)m_pkMainSoldierInfo.GetSolSubData(eSOL_SUBDATA.COSTUME_S1));
		}
		else
			strPortrait		= string.Empty;

		// Crops the 512-pixel texture. The mask starts at x 4/512 ≈ 0.0078 and y 0, with width
		// 504/512 ≈ 0.984 and height 448/512 = 0.875.
		m_dtMainSol_Portrait.SetUVMask( new Rect( 4.0f / TEX_SIZE, 0.0f / TEX_SIZE, 504.0f / TEX_SIZE, 448.0f / TEX_SIZE ) );

		m_dtMainSol_Portrait.SetTexture(eCharImageType.PORTRAIT, nCharKind, byGrade, strPortrait);

		// 접두어, 전설 이름 , 계급
		string strLegendName = string.Empty;
		// Under the season-unite limit, the label is text "1208" with "count" set to the myth
		// season text for myth heroes, or to season + 1 otherwise, so season 0 shows 1. Without
		// the limit, it shows the grade text for the legend type.
		if (NrTSingleton<ContentsLimitManager>.Instance.IsHeroSeasonUniteLimit())
		{
			int season = m_pkMainSoldierInfo.GetSeason();
			if (season == (int)eHeroSeasonTitle.eHERO_SEASON_MYTH)
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strLegendName, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1208"), "count",
					 NrTSingleton<NkCharManager>.Instance.GetMythSeasonText());
			}
			else
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strLegendName, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1208"), "count", season + 1);
			}
		}
		else
		{
			strLegendName = NrTSingleton<NrCharKindInfoManager>.Instance.GetHeroGradeTextByLegendType( m_pkMainSoldierInfo.GetCharKind(), m_pkMainSoldierInfo.GetGrade());
		}

		m_lbMainSol_Season.SetText(strLegendName);

		// 캐릭 이름
		string strName = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendName(nCharKind, byGrade, pkCharKindInfo.GetName());
		m_flbMainSol_Name.SetFlashLabel(strName);

		// Continues the chain: the stat info then builds the unity info.
		Set_MainSoldierStatInfo();
	}

	/// <summary>
	/// 스텟 정보 설정
	/// </summary>
	public void Set_MainSoldierStatInfo()
	{
		if (null == m_pkMainSoldierInfo)
			return;

		//장군 스텟 정보
		short sLegendType				= NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendType(m_pkMainSoldierInfo.GetCharKind(), m_pkMainSoldierInfo.GetGrade());
		byte byExPlusEvolutionGrade		= NrTSingleton<ExPlusEvolutionManager>.Instance.Get_ExPlusEvolutionGrade(m_pkMainSoldierInfo);
		UIBaseInfoLoader pkGradeLoader	= NrTSingleton<NrCharKindInfoManager>.Instance.GetSolLargeGradeImg_Renewal(
																													m_pkMainSoldierInfo.GetCharKind(), 
																													m_pkMainSoldierInfo.GetGrade(), 
																													byExPlusEvolutionGrade, 
																													m_pkMainSoldierInfo.IsLeader()
																											);
		// The rank image is resized to the loader's UV size only for legend types above 0.
		// pkGradeLoader is used directly, so the lookup must return a loader.
		if (0 < sLegendType)
			m_dtMainSol_Rank.SetSize( pkGradeLoader.UVs.width, pkGradeLoader.UVs.height );

		m_dtMainSol_Rank.SetTexture(pkGradeLoader);

		// 초월버튼 처리
		if (false == NrTSingleton<ContentsLimitManager>.Instance.IsTranscendence())
		{
			m_btnMainSol_Transcendence.Visible	= m_pkMainSoldierInfo.CanTranscendence();
			m_lbMainSol_Transcendence.Visible	= m_pkMainSoldierInfo.CanTranscendence();
		}
		else
		{
			m_btnMainSol_Transcendence.Visible	= false;
			m_lbMainSol_Transcendence.Visible	= false;
		}

		string strEffect = string.Empty;

		long lTempStat = (long)m_pkMainSoldierInfo.GetMaxHP();

		//Hp Text
		string strHP = ANNUALIZED.Convert(m_pkMainSoldierInfo.GetMaxHP());
		
		//Damage Text
		string strMinDamage = ANNUALIZED.Convert(m_pkMainSoldierInfo.GetMinDamage());
		string strMaxDamage = ANNUALIZED.Convert(m_pkMainSoldierInfo.GetMaxDamage());

		string strColor = NrTSingleton<CTextParser>.Instance.GetTextColor("1107");
		string strDefaultColor = NrTSingleton<CTextParser>.Instance.GetTextColor("1002");
		string strResult = string.Empty;

		// Event hero data holds percent multipliers, where 100 means no change. With i32Hp 120 and
		// max HP 1000, lTempStat becomes 1200, and the label shows 1000 followed by a colored
		// "(+200)".
		EVENT_HERODATA kData = NrTSingleton<NrTableEvnetHeroManager>.Instance.GetEventHeroCharCode(m_pkMainSoldierInfo.GetCharKind(), m_pkMainSoldierInfo.GetGrade());
		if (null != kData)
		{
			if (100 != kData.i32Hp)
			{
				lTempStat = (int)(m_pkMainSoldierInfo.GetMaxHP() * (kData.i32Hp * 0.01f));
				strResult = NrTSingleton<UIDataManager>.Instance.GetString(strColor, "(+", ANNUALIZED.Convert(lTempStat - m_pkMainSoldierInfo.GetMaxHP()), ")", strDefaultColor);

				strHP = NrTSingleton<UIDataManager>.Instance.GetString(ANNUALIZED.Convert(m_pkMainSoldierInfo.GetMaxHP()), strResult);
			}

			// Attack uses the same scheme. With min 300, max 500 and i32Attack 150, the results
			// are 450 and 750, shown as 300 "(+150)" and 500 "(+250)".
			if (100 != kData.i32Attack)
			{
				float fMinDamageResult = m_pkMainSoldierInfo.GetMinDamage() * kData.i32Attack * 0.01f;
				float fMaxDamageResult = m_pkMainSoldierInfo.GetMaxDamage() * kData.i32Attack * 0.01f;

				strResult = NrTSingleton<UIDataManager>.Instance.GetString(strColor, "(+", ANNUALIZED.Convert((int)(fMinDamageResult - m_pkMainSoldierInfo.GetMinDamage())), ")", strDefaultColor);
				strMinDamage = NrTSingleton<UIDataManager>.Instance.GetString(ANNUALIZED.Convert(m_pkMainSoldierInfo.GetMinDamage()), strResult);

				strResult = NrTSingleton<UIDataManager>.Instance.GetString(strColor, "(+", ANNUALIZED.Convert((int)(fMaxDamageResult - m_pkMainSoldierInfo.GetMaxDamage())), ")", strDefaultColor);
				strMaxDamage = NrTSingleton<UIDataManager>.Instance.GetString(ANNUALIZED.Convert(m_pkMainSoldierInfo.GetMaxDamage()), strResult);
			}
		}

		// FightPower
		long lFightPower = m_pkMainSoldierInfo.GetTotalFightPower();
		// Fight power text also depends on whether demigod fight power applies to this soldier.
		m_lbMainSol_FightPower.Text = NkUtil.GetFightPowerToString(lFightPower, m_pkMainSoldierInfo.OnDemiGodFightPower());


		//HP
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strEffect, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1879"), "maxhp", strHP);
		m_lbMainSol_HP.SetText(strEffect);

		//Damage
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strEffect, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1880"), "mindmg", strMinDamage, "maxdmg", strMaxDamage);
		m_lbMainSol_Damage.SetText(strEffect);

		//Defence
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strEffect, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1881"), "defance", ANNUALIZED.Convert(m_pkMainSoldierInfo.GetPhysicalDefense()));
		m_lbMainSol_Defence.SetText(strEffect);

		//Critical
		int nCriticalResult = 0;
		// The critical rate is divided by 100 with integer division, so 1550 shows 15. A rate of
		// zero or below shows 0.
		if (m_pkMainSoldierInfo.GetCriticalDamageRate() > 0)
			nCriticalResult = m_pkMainSoldierInfo.GetCriticalDamageRate() / 100;

		string strCritical = ANNUALIZED.Convert(nCriticalResult);
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strEffect, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3913"), "count", strCritical);
		m_lbMainSol_Critical.SetText(strEffect);

		// 기사단 연합
		Set_MainSoldierUnityInfo();
	}

	/// <summary>
	/// 메인 장군의 기사단 연합 정보
	/// </summary>
	void Set_MainSoldierUnityInfo()
	{
		// Shows layer 4 and hides layer 9 each time the unity info is rebuilt.
		SetShowLayer(4, true);
		SetShowLayer(9, false);
		// Cleared before refilling. Dictionary.Add throws on a repeated key, so the shown rows
		// must carry distinct m_i32UnityIndex values.
		m_dicUnityIndex.Clear();

		// Both inner loops rewrite indexes 0..3 for every row, so nothing carries over from one
		// row to the next.
		string[] arrName = new string[4];
		string[] arrInfo = new string[4];

		KNIGHT_UNITY_DATA pStatInfo = null;
		float fIncreaseEffect		= 0.0f;
		int	  nCharKind				= 0;
		bool  bFind					= false;

		string strEffect			= string.Empty;
		int i = 0;
		// 유니티 UI에 데이터 설정
		for (i = 0; i < 3; ++i)
		{
			pStatInfo = NrTSingleton<NrTableCharKnightsDataManager>.Instance.Get_KnightsUnityData(m_pkMainSoldierInfo.GetCharKind(), i);
			// A missing row leaves its labels as they were: hidden from SetComponent unless an
			// earlier call showed them.
			if (null != pStatInfo)
			{
				//연합 이름 설정
				m_arrlbChainName[i].Visible = true;
				m_arrlbChainName[i].SetText( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(pStatInfo.m_strTextKey));

				//연합에 속한 캐릭터 이름 표시(연합 표시중에 자신의 장군이 속해 있다면 표시를 다르게 한다)
				int j = 0;
				for (j = 0; j < 4; ++j)
				{
					if (string.IsNullOrEmpty(pStatInfo.m_strKnightCharCode[j]))
					{
						arrName[j] = string.Empty;
					}
					else
					{
						nCharKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(pStatInfo.m_strKnightCharCode[j]);
						arrName[j] = NrTSingleton<NrCharKindInfoManager>.Instance.GetName(nCharKind);

						// Each name is wrapped in text "3919" and then colored. Color "1105" means
						// the main soldier already has that kind as a knight. Color "1002" means
						// an eligible candidate of that kind exists (CheckSolKnights). Color
						// "1102" covers everything else.
						bFind = m_pkMainSoldierInfo.CheckKnightInfoByCharKind(nCharKind);
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref arrName[j], NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3919"), "charname", arrName[j]);

						if (true == bFind)
						{
							arrName[j] = string.Format("{0}{1}",
								NrTSingleton<CTextParser>.Instance.GetTextColor("1105"), arrName[j]);
						}
						else if (true == CheckSolKnights(nCharKind))
						{
							arrName[j] = string.Format("{0}{1}",
								NrTSingleton<CTextParser>.Instance.GetTextColor("1002"), arrName[j]);
						}
						else
						{
							arrName[j] = string.Format("{0}{1}",
								NrTSingleton<CTextParser>.Instance.GetTextColor("1102"), arrName[j]);
						}

					}
				}

				//스탯 증감
				for (j = 0; j < 4; ++j)
				{
					// A percent of zero or below gives empty buff text. Otherwise the percent is
					// scaled by 0.01, so 500 becomes 5.
					if (0 >= pStatInfo.m_i32IncreasePercent[j])
					{
						arrInfo[j] = string.Empty;
					}
					else
					{
						fIncreaseEffect = pStatInfo.m_i32IncreasePercent[j] * 0.01f;
						arrInfo[j] = NrTSingleton<NrTableCharKnightsDataManager>.Instance.Get_KnightsSlotEffectTextInterface((eKNIGHTS_SLOT_EFFECTTYPE)pStatInfo.m_i8SlotEffectType[j]);
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref arrInfo[j], arrInfo[j], "count", string.Format("{0:F}", fIncreaseEffect.ToString()));
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref arrInfo[j], NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3982"), "buffname", arrInfo[j]);
					}
				}


				strEffect = string.Empty;
				m_arrlbChainInfo[i].Visible = true;
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strEffect, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3920"),
					"name1", arrName[0], "name2", arrName[1], "name3", arrName[2], "name4", arrName[3],
					"buff1", arrInfo[0], "buff2", arrInfo[1], "buff3", arrInfo[2], "buff4", arrInfo[3]);
				m_arrlbChainInfo[i].SetText( strEffect);

				m_dicUnityIndex.Add(pStatInfo.m_i32UnityIndex, i);
			}
		}

        // All "in use" markers are reset before the active list re-marks them.
        for (i = 0; i < 3; i++)
		{
			m_arrlbChainUse[i].Visible = false;
		}

        // Only active unities that match a row shown above get a marker; the rest are skipped by
        // the ContainsKey check.
        List<KNIGHT_UNITY_DATA> pList = NrTSingleton<NrTableCharKnightsDataManager>.Instance.Get_KnightUnityList(m_pkMainSoldierInfo, m_pkMainSoldierInfo.GetSoldierKnightsInfo());
		if (null != pList)
		{
			int nIndex = 0;
			for (i = 0; i < pList.Count; ++i )
			{
				if (m_dicUnityIndex.ContainsKey(pList[i].m_i32UnityIndex))
				{
					nIndex = m_dicUnityIndex[pList[i].m_i32UnityIndex];
					m_arrlbChainUse[nIndex].Visible = true;
				}
			}
		}
	}

	/// <summary>
	/// Searches the person's soldier list, then the ready list, then the warehouse. It looks for a
	/// soldier of kind i32Kind that passes CheckSoldierList and returns true at the first match.
	/// The soldier whose id equals the NOW_KNIGHT_SOLID sub data is skipped in all three searches.
	/// </summary>
	bool CheckSolKnights(int i32Kind)
	{
		// Stays 0 without char info, which turns the skip off, because only positive ids are
		// compared.
		long pchBaseData = 0;
		NrMyCharInfo kMyChar = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if (null != kMyChar)
		{
			pchBaseData = kMyChar.GetCharSubData(eCHAR_SUBDATA.NOW_KNIGHT_SOLID);
		}

		NrPersonInfoUser pPerson = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		NrSoldierList pSoldierList = pPerson.GetSoldierList();
		foreach (NkSoldierInfo kSoldierInfo in pSoldierList.m_kSolInfo)
		{
			if (pchBaseData > 0 && pchBaseData == kSoldierInfo.GetSolID())
				continue;

			if (kSoldierInfo.GetCharKind() != i32Kind)
				continue;

			if (CheckSoldierList(kSoldierInfo) != false)
			{
				return true;
			}
		}

		NkReadySolList kReadyList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
		foreach (NkSoldierInfo kSoldierInfo in kReadyList.GetList().Values)
		{
			if (0 < pchBaseData && pchBaseData == kSoldierInfo.GetSolID())
				continue;

			if (kSoldierInfo.GetCharKind() != i32Kind)
				continue;

			if (CheckSoldierList(kSoldierInfo) != false)
			{
				return true;
			}
		}

		List<NkSoldierInfo> pWarehouse = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSolWarehouseList();
		foreach (NkSoldierInfo kSoldierInfo in pWarehouse)
		{
			if (0 < pchBaseData && pchBaseData == kSoldierInfo.GetSolID())
				continue;

			if (kSoldierInfo.GetCharKind() != i32Kind)
				continue;

			if (CheckSoldierList(kSoldierInfo) != false)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Filters knight candidates. It rejects the main soldier itself, leaders, grades below 5,
	/// starting soldiers, soldiers already set as knights, soldiers holding a demigod knight,
	/// favor-locked soldiers and demigods. A grade 5 non-leader with none of these flags passes.
	/// </summary>
	bool CheckSoldierList(NkSoldierInfo pSoldierInfo)
	{
		if (null == m_pkMainSoldierInfo || null == pSoldierInfo)
			return false;

		// The self-check only applies when the main soldier's id is positive.
		if (0 < m_pkMainSoldierInfo.GetSolID() && m_pkMainSoldierInfo.GetSolID() == pSoldierInfo.GetSolID())
			return false;

		if (pSoldierInfo.IsLeader())
			return false;

		if (pSoldierInfo.GetGrade() < 5)
			return false;

		if (pSoldierInfo.IsAtbCommonFlag((long)eSOLDIER_ATB_COMMON_MASK.OPT_START_SOL))
			return false;

		if (pSoldierInfo.IsSetKnightInfo())
			return false;

		if (pSoldierInfo.CheckHaveDemigodKnight())
			return false;

		if (pSoldierInfo.IsAtbCommonFlag((long)eSOLDIER_ATB_COMMON_MASK.FAVOR_LOCK))
			return false;

		if (pSoldierInfo.IsDemiGod())
			return false;

		return true;
	}

	/// <summary>
	/// 장군에 맞춰 기사단 슬롯 설정
	/// </summary>
	public void Set_KnightsSlot()
	{
		if (null == m_pkMainSoldierInfo)
			return;

		// 장군 등급
		byte byGrade = m_pkMainSoldierInfo.GetGrade();

		// 기사 정보 전체를 돌면서 잠금 상태인지 확인, 기사 슬롯 설정
		KNIGHTS_INFO pInfo = null;
		int i32EmptyCharKind = 0;
		for (int i = 0; i < 4; ++i)
		{
			// 기사단 슬롯 잠금 여부
			if (false == NrTSingleton<ContentsLimitManager>.Instance.IsLimitHeroKinghts())
			{
				if (true == m_pkMainSoldierInfo.IsLeader())
				{
					m_arrKnightsInfo[i].Set_SlotLock(false);
				}
				else if (NrTSingleton<NrKnightsManager>.Instance.Is_OpenKnightsSlot(byGrade, (byte)i) == true)
				{
					m_arrKnightsInfo[i].Set_SlotLock(false);
				}
			}
			else
			{
				if (NrTSingleton<NrKnightsManager>.Instance.Is_OpenKnightsSlot(byGrade, (byte)i) == true)
				{
					m_arrKnightsInfo[i].Set_SlotLock(false);
				}
			}

			// A null entry for slot i means no knight, so the slot is shown empty.
			pInfo = m_pkMainSoldierInfo.GetKnightsInfo(i);
			if (null != pInfo)
			{
				m_arrKnightsInfo[i].Set_KnightsInfo(m_pkMainSoldierInfo.GetSolID(), pInfo);
			}
			else
			{
				m_arrKnightsInfo[i].Set_EmptySlot(i32EmptyCharKind);
			}

			m_arrlbKnightStatTitle[i].SetText(NrTSingleton<NrTableCharKnightsDataManager>.Instance.Get_KnightsSlotEffectTitle((byte)i));
		}

		// 데미갓 기사 슬롯 설정
		if (true == NrTSingleton<ContentsLimitManager>.Instance.IsDemigodKnightLimit() ||
			byGrade < 10)
		{
			m_DemigodKnightInfo.Set_SlotLock(true);
		}
		else
		{
			m_DemigodKnightInfo.Set_SlotLock(false);

			// The demigod is looked up by the main soldier's id in the player's own char info.
			NkSoldierInfo pkDemigodInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Get_DemigodKnights_FromMainSolID(m_pkMainSoldierInfo.GetSolID());
			if (null == pkDemigodInfo)
			{
				m_DemigodKnightInfo.Set_EmptySlot();
			}
			else
			{
				m_DemigodKnightInfo.Set_DemigodKnightInfo(pkDemigodInfo);
			}		
		}

		DemigodKnight_ContentsLimitCheck();
	}
	/// <summary>
	/// 메인 장군 스탯 정보 갱신
	/// </summary>
	public void Refresh_MainSolderInfo()
	{
		if (null == m_pkMainSoldierInfo)
		{
			return;
		}
		Set_MainSoldier(m_pkMainSoldierInfo.GetSolID());
	}

	/// <summary>
	/// 기사단 정보 갱신
	/// </summary>
	public void Refresh_KnightsInfo()
	{
		Set_KnightsSlot();
		Set_MainSoldierStatInfo();

		// 편입, 제외 창은 닫아준다
		NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.KNIGHTS_PPOPUP);
	}

	/// <summary>
	/// 기사 정보에 따른 하위 메뉴 활성화
	/// </summary>
	/// <param name="pInfo">하위 메뉴에 표시할 기사 정보</param>
	void SetActive_SubMenu(KnightsInfo pInfo)
	{
		if (null == pInfo)
		{
			return;
		}

		if (null == m_pkMainSoldierInfo)
		{
			return;
		}

		KnightsMemberPopUp_DLG pkLoadDlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.KNIGHTS_PPOPUP) as KnightsMemberPopUp_DLG;
		if (null != pkLoadDlg)
		{
			pkLoadDlg.Set_KnightsInfo(pInfo.m_pKnightInfo, m_pkMainSoldierInfo);
			pkLoadDlg.Set_Location(pInfo.Get_Location());
		}
	}

	/// <summary>
	/// Demigod counterpart: passes the demigod soldier instead of a KNIGHTS_INFO.
	/// </summary>
	void SetActive_SubMenu(DemigodKnightsInfo kDemigodInfo)
	{
		if (null == kDemigodInfo)
		{
			return;
		}

		if (null == m_pkMainSoldierInfo)
		{
			return;
		}

		KnightsMemberPopUp_DLG pkLoadDlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.KNIGHTS_PPOPUP) as KnightsMemberPopUp_DLG;
		if (null != pkLoadDlg)
		{
			pkLoadDlg.Set_DemigodKnightInfo(kDemigodInfo.m_kDemigodInfo, m_pkMainSoldierInfo);
			pkLoadDlg.Set_Location(kDemigodInfo.Get_Location());
		}
	}

	/// <summary>
	/// Opens the help list filtered to the knights form view.
	/// </summary>
	void Click_HelpButton(IUIObject Obj)
	{
		GameHelpList_Dlg pkGameHelpList = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.GAMEHELP_LIST_DLG) as GameHelpList_Dlg;

		if (null != pkGameHelpList)
		{
			pkGameHelpList.SetViewType(eHELP_LIST.KNIGHTSFORM.ToString());
		}
	}


	/// <summary>
	/// 장군 초월
	/// </summary>
	void Click_MainTranscendence(IUIObject Obj)
	{
		if(m_pkMainSoldierInfo == null)
			return;

		SolComposeMainDlg pSolComposeDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLCOMPOSEMAIN_DLG) as SolComposeMainDlg;

		if (pSolComposeDlg != null)
		{
			pSolComposeDlg.SetComposeType(SOLCOMPOSE_TYPE.TRANSCENDENCE);
			pSolComposeDlg.SelectBase(m_pkMainSoldierInfo);
		}
	}


	/// <summary>
	/// 기사단 슬롯 클릭
	/// </summary>
	/// <param name="Obj">슬롯 인덱스가 있는 UI</param>
	void Click_KnightsSlot(IUIObject Obj)
	{
		if (null == Obj)
		{
			return;
		}

		if (null == (Obj as IEZDragDrop).Data ||
			(Obj as IEZDragDrop).Data.GetType() != typeof(int))
		{
			return;
		}

		int nSlotIndex = (int)(Obj as IEZDragDrop).Data;
		if (nSlotIndex < 0 || nSlotIndex >= 4)
		{
			return;
		}

		m_nCurSelectSlotIndex = nSlotIndex;
		NrTSingleton<NrKnightsManager>.Instance.SlotIndex = nSlotIndex;

		// 잠금 되어있지 않으면(버튼이 활성화이면)
		if (false == m_arrKnightsInfo[nSlotIndex].m_bLock)
		{
			// In challenge mode the dummy list is opened with argument 1024 and the tutorial
			// pointer is hidden, whether or not the slot is occupied.
			if (true == m_bChallenge)
			{
				SolMilitarySelectDlg_challengequest pSolListDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOL_MILITARYSELECT_DLG_CHAGQUEST) as SolMilitarySelectDlg_challengequest;

				if (null != pSolListDlg)
				{
					pSolListDlg.SetDummySoldierList(1024);
				}

				HideTouch(true);
				
			}
			else
			{

				// 등록된 기사가 없으면 목록 불러오는 창
				if (null == m_arrKnightsInfo[nSlotIndex].m_pKnightInfo ||
					0 >= m_arrKnightsInfo[nSlotIndex].m_pKnightInfo.KnightSolID)
				{
					// Position types 2 and 8 block assignment with notify texts "1021" and "1023";
					// a demigod main soldier is blocked as well.
					if (2 == m_pkMainSoldierInfo.GetSolPosType())
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1021"), SYSTEM_MESSAGE_TYPE.INFO_MESSAGE);
						return;
					}
					else if (8 == m_pkMainSoldierInfo.GetSolPosType())
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1023"), SYSTEM_MESSAGE_TYPE.INFO_MESSAGE);
						return;
					}

					if (true == m_pkMainSoldierInfo.IsDemiGod())
					{
						Main_UI_SystemMessage.ADDMessage(" Demigod Can't Have Knights ", SYSTEM_MESSAGE_TYPE.INFO_MESSAGE);
						return;
					}
					// Opens the selection list in knights mode, bound to the main soldier and the
					// selected slot, then sorts it with sort type 2.
					SolMilitarySelectDlg pkSolMilitarySelectDlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.SOL_MILITARY_SELECT_DLG) as SolMilitarySelectDlg;

					if (null != pkSolMilitarySelectDlg)
					{
						pkSolMilitarySelectDlg.SetLoadType(SolMilitarySelectDlg.LoadType.KNIGHTS);
						pkSolMilitarySelectDlg.SetLocationByForm(this);
						pkSolMilitarySelectDlg.SetKnightsElement(m_pkMainSoldierInfo, (byte)m_nCurSelectSlotIndex);
						pkSolMilitarySelectDlg.SetFocus();
						pkSolMilitarySelectDlg.SolSortType = 2;
						pkSolMilitarySelectDlg.SetSortList();
					}
				}
				else
				{
					// 등록된 기사가 있다면 하위 메뉴 활성화
					SetActive_SubMenu(m_arrKnightsInfo[nSlotIndex]);
				}
			}
			
		}
	}

	/// <summary>
	/// Opens the knights chain form for the main soldier's kind and id. The main soldier must
	/// already be set.
	/// </summary>
	void Click_KnightChain(IUIObject Obj)
	{
		KnightsChain_DLG pkDlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.KNIGHT_CHAIN_DLG) as KnightsChain_DLG;
		if (null != pkDlg)
		{
			pkDlg.SelectSolKind = m_pkMainSoldierInfo.GetCharKind();
			pkDlg.selectSolID = m_pkMainSoldierInfo.GetSolID();
		}
	}

	/// <summary>
	/// Shows notify text "727" when the feature is limited and does nothing while the slot is
	/// locked. An empty slot runs the same position-type checks as regular slots, without the
	/// demigod check. It passes m_nCurSelectSlotIndex, which is -1 (255 as a byte) if no regular
	/// slot was clicked. An occupied slot opens the popup.
	/// </summary>
	void Click_DemigodSlot(IUIObject Obj)
	{
		if (null == m_DemigodKnightInfo || null == m_pkMainSoldierInfo)
		{
			return;
		}

		if (true == NrTSingleton<ContentsLimitManager>.Instance.IsDemigodKnightLimit())
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("727"), SYSTEM_MESSAGE_TYPE.INFO_MESSAGE);
			return;
		}

		// 데미갓 기사가 슬롯이 없을 경우 장착
		if (false == m_DemigodKnightInfo.m_bLock)
		{
			if (null == m_DemigodKnightInfo.m_kDemigodInfo)
			{
				if (2 == m_pkMainSoldierInfo.GetSolPosType())
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1021"), SYSTEM_MESSAGE_TYPE.INFO_MESSAGE);
					return;
				}
				else if (8 == m_pkMainSoldierInfo.GetSolPosType())
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1023"), SYSTEM_MESSAGE_TYPE.INFO_MESSAGE);
					return;
				}

				SolMilitarySelectDlg pkSolMilitarySelectDlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.SOL_MILITARY_SELECT_DLG) as SolMilitarySelectDlg;

				if (null != pkSolMilitarySelectDlg)
				{
					pkSolMilitarySelectDlg.SetLoadType(SolMilitarySelectDlg.LoadType.DEMIGOD_KNIGHTS);
					pkSolMilitarySelectDlg.SetLocationByForm(this);
					pkSolMilitarySelectDlg.SetKnightsElement(m_pkMainSoldierInfo, (byte)m_nCurSelectSlotIndex);
					pkSolMilitarySelectDlg.SetFocus();
					pkSolMilitarySelectDlg.SolSortType = 2;
					pkSolMilitarySelectDlg.SetSortList();
				}
			}
			// 데미갓 기사가 장착되어 있다면 정보 표시, 해제
			else
			{
				SetActive_SubMenu(m_DemigodKnightInfo);
			}

			// Re-applied after each handled click on an open slot.
			DemigodKnight_ContentsLimitCheck();
		}
	}

	/// <summary>
	/// 새 도움말 보기
	/// </summary>
	void OnClickHelpNew(IUIObject obj)
	{
		SetShowLayer(6,true);
		m_BT_Allclose.Visible = true;
	}
	/// <summary>
	/// 새 도움말 닫기
	/// </summary>
	void OnClickHelpClose(IUIObject obj)
	{
		m_BT_Allclose.Visible = false;
		SetShowLayer(6,false);
		m_BT_NewHelp.Visible = true;
	}

	/// <summary>
	/// Only hides controls and never shows them again, so it is re-run after every step that could
	/// make demigod controls visible. m_dtLock and the demigod button are not touched here.
	/// </summary>
	void DemigodKnight_ContentsLimitCheck()
	{
		if (true == NrTSingleton<ContentsLimitManager>.Instance.IsDemigodKnightLimit())
		{
			m_lTitleGod.Visible = false;
			m_DemigodKnightInfo.m_lbLock.Visible				= false;

			m_DemigodKnightInfo.m_itDemigodIMG.Visible			= false;
			m_DemigodKnightInfo.m_dtDemigodFrame.Visible		= false;
			m_DemigodKnightInfo.m_lbDemigodName.Visible			= false;
			m_DemigodKnightInfo.m_lbDemigodLV.Visible			= false;
		}
	}

	/// <summary>
	/// 기사 제외 요청
	/// </summary>
	void Request_KnightRelease(object obj)
	{
		if (null == obj)
		{
			return;
		}

		KNIGHTS_INFO pkInfo = obj as KNIGHTS_INFO;
		if (null != pkInfo)
		{
			NrTSingleton<NrKnightsManager>.Instance.Request_KnightsRelease(pkInfo.KnightSolID);
		}
	}


	/// <summary>
	/// 기사 삭제 요청
	/// </summary>
	void Request_KnightDelete(object obj)
	{
		if (null == obj)
		{
			return;
		}

		KNIGHTS_INFO pkInfo = obj as KNIGHTS_INFO;
		if (null != pkInfo)
		{
			NrTSingleton<NrKnightsManager>.Instance.Request_KnightsDelete(pkInfo.KnightSolID);
		}
	}


	/// <summary>
	/// UI 튜토리얼
	/// </summary>
	public void ShowUIGuide(string param1, string param2, int winID)
    {
		ShowUIGuideFix( param1, param2, winID, string.Empty);
	}

	/// <summary>
	/// UI 튜토리얼(offset param3: "10,11" 가로,세로)
	/// </summary>
	public void ShowUIGuideFix( string param1, string param2, int winID, string param3)
	{
		if (string.IsNullOrEmpty(param1)) return;
		

		if (guideWinIDList != null && !guideWinIDList.Contains(winID))
		{
			guideWinIDList.Add(winID);
		}


		string[] param = param1.Split( ',');

		if (param == null || param.Length != 4) return;


		IUIObject targetControl = GetControl(param[0]);

		if (targetControl == null) return;

		if( _Touch == null )
		{
			// The pointer is created once at 196 × 154 and reused. Each call re-parents it to the
			// new target control.
			_Touch = UICreateControl.Button( "touch", "Main_I_Touch01", 196, 154 );
		}

		if ( _Touch == null ) return;
		

		// int.Parse and float.Parse throw on non-numeric parts. param3, when given, must have at
		// least two parts.
		int anchor = int.Parse(param[1]);

		_Touch.SetAnchor( (SpriteRoot.ANCHOR_METHOD)(anchor));
		_Touch.PlayAni( true );
		_Touch.gameObject.SetActive(true);
		_Touch.gameObject.transform.parent = targetControl.gameObject.transform;
		float offsetX = 0f;
		float offsetY = 0f;

		if (!string.IsNullOrEmpty(param3))	//param3은 offset
		{
			string[] offset = param3.Split(','); //Width,Height 값으로 넘어옴
			offsetX = float.Parse(offset[0]);
			offsetY = float.Parse(offset[1]);
		}

		// The offset is subtracted, so param3 "10,11" places the pointer 10 left of and 11 below
		// the target, at 3 units lower z.
		_Touch.transform.position = new Vector3(targetControl.transform.position.x - offsetX, targetControl.transform.position.y - offsetY, targetControl.transform.position.z - 3f);
		float angleX = float.Parse(param[2]);
		float angleY = float.Parse(param[3]);
		_Touch.transform.eulerAngles = new Vector3( angleX, angleY, _Touch.transform.eulerAngles.z );


		// Removes any BoxCollider from the pointer, so the pointer carries no collider over its
		// target.
		BoxCollider boxCollider = _Touch.gameObject.GetComponent< BoxCollider >();

		if ( null != boxCollider )
		{
			UnityEngine.Object.Destroy( boxCollider );
		}
	}

	/// <summary>
	/// Always deactivates the pointer. When closeUI is true, it also sets CloseUI on each
	/// registered guide form that still exists and drops the pointer reference, so the next guide
	/// call creates a new one. The id list itself is kept.
	/// </summary>
	private void HideTouch(bool closeUI)
	{
		if (_Touch != null && _Touch.gameObject != null)
		{
			_Touch.gameObject.SetActive(false);
		}

		if (!closeUI) return;

		if (guideWinIDList == null) return;

		foreach (int winID in guideWinIDList)
		{
			UI_UIGuide guideUI = NrTSingleton<FormsManager>.Instance.GetForm((G_ID)winID) as UI_UIGuide;
			if (guideUI == null) continue;

			guideUI.CloseUI = true;
		}

		_Touch = null;
	}

	#endregion
}

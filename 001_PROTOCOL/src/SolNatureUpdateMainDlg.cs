/*
 * Drives a character nature-upgrade screen. Each upgrade slot gets cloned icon controls, a line to
 * the slot it depends on, and two glow effects. A fixed row of five special slots sits beside them
 * with a fill gauge. The set-up order matters: SetData or a tab click calls Initialize, which
 * clones controls and requests effects asynchronously. Once the last effect arrives, Update runs
 * Refresh once, which sets each slot's look from its lock state and requests line textures. The
 * dialog is shown only when every line has its texture. m_ControlList, m_EffectList and m_LineList
 * are shared by all these steps and are matched on slot ID.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

using UnityForms;
using GAME;

public class SolNatureUpdateMainDlg : Form
{
	// define.
	private class ConstData
	{
		public const int	i32MaxSpecialNatureUpdateCount	= 5;
		public const int	i32Tab_Immortal = 1;
		public const int	i32Tab_DemiGod = 0;
	}

	/// <summary>
	/// Controls for one of the five special slots, found by name in Initialize using the slot's
	/// selector suffix, plus the table row that decides when the slot unlocks.
	/// </summary>
	private class tSpecialNatureUpdateSlot
	{
		public UnityForms.Button	ToolTip = null;
		public UnityForms.DrawTexture Icon = null;
		public UnityForms.DrawTexture Close = null;
		public UnityForms.DrawTexture IconBG = null;
		public UnityForms.DrawTexture IconDisable = null;
		public SOLDIER_NATUREUPDATE_SPECIAL_DATA	SpecialData = null;
	}

	/// <summary>
	/// Floating help popup: a label plus five background pieces that are parented to the label so
	/// they move with it.
	/// </summary>
	private class tInfomation
	{
		public UnityForms.DrawTexture[]	Background = new UnityForms.DrawTexture[(int)ConstData.i32MaxSpecialNatureUpdateCount];
		public UnityForms.Label	Infomation = null;
	
		public bool IsVisible()
		{
			return Infomation.Visible;
		}
		/// <summary>
		/// Must run after SetComponent has filled all five Background entries, because each entry
		/// is dereferenced here.
		/// </summary>
		public void Initialize()
		{
			for( int i = 0; i < Background.Length; ++i )
			{
				Background[i].transform.parent = Infomation.transform;
			}
		}
		public void SetVisible(bool _bIsVisible)
		{
			for( int i = 0; i < Background.Length; ++i )
			{
				Background[i].Visible = _bIsVisible;
			}

			Infomation.Visible = _bIsVisible;
		}
		/// <summary>
		/// Places the popup up and to the left of a clicked control. If the popup would drop below
		/// the panel, it flips below the control instead. Example: height 100, center y -500,
		/// fMaxPosY 600 gives y -531; then -531 - 100 = -631 &lt;= -600, so y becomes -500 + 62 =
		/// -438.
		/// </summary>
		public void SetLocation( Vector3 _posCenter, float fMaxPosY )
		{
			float controlSizePer_X = 0.89f;
			float controlSizePer_Y = 0.31f;

			Vector3	vLoc = _posCenter;
			// Offsets are fractions of the first background piece's size: 0.89 of its width to the
			// left and 0.31 of its height upward.
			vLoc.x -= Background[0].width * controlSizePer_X;
			vLoc.y -= Background[0].height * controlSizePer_Y;

			if ( vLoc.y - Background[0].height <= -fMaxPosY )
			{
				vLoc.y = _posCenter.y + (Background[0].height * (controlSizePer_Y * 2));
			}


			// Y is negated because this SetLocation takes the opposite vertical sign to the center
			// position read from the control.
			Infomation.SetLocation( vLoc.x, -vLoc.y, vLoc.z );
			// Depth is forced to a fixed -100 whatever z the center carried.
			Infomation.SetLocationZ( -100.0f );
		}
	}

	/// <summary>
	/// Kinds of slot glow; the numeric value forms the suffix of the effect key built in Initialize
	/// (MaxLevel 1, Unlock 2).
	/// </summary>
	public enum eEffectType
	{
		eEffectType_None = 0,
		eEffectType_MaxLevel,
		eEffectType_Unlock,
	}

	/// <summary>
	/// Links a nature slot ID to its cloned button, background and lock cover, so Refresh can
	/// restyle them by lock state.
	/// </summary>
	public struct tControlInfo
	{
		public int iSlotID;
		public UnityForms.Button IconButton;
		public UnityForms.DrawTexture IconBg;
		public UnityForms.DrawTexture IconClose;

		public tControlInfo( int islotid, UnityForms.Button icon, UnityForms.DrawTexture iconbg, UnityForms.DrawTexture iconclose )
		{
			iSlotID = islotid;
			IconButton = icon;
			IconBg = iconbg;
			IconClose = iconclose;
		}
	}

	/// <summary>
	/// A loaded glow effect tagged with its slot and kind, so SetEffectActive can switch it on or
	/// off.
	/// </summary>
	public struct tEffectInfo
	{
		public int iSlotID;
		public eEffectType eType;
		public GameObject EffectObj;

		public tEffectInfo( int islotid, eEffectType etype, GameObject effectobj )
		{
			iSlotID = islotid;
			eType = etype;
			EffectObj = effectobj;
		}
	}

	/// <summary>
	/// A drawn line from a slot to the slot named as its condition. The start ID is the key
	/// LineTextureComplete matches.
	/// </summary>
	public struct tLineInfo
	{
		public LineRenderer Line;
		public int iStartSlotID;
		public int iEndSlotID;

		public tLineInfo( LineRenderer renderer, int startslotid, int endslotid )
		{
			Line = renderer;
			iStartSlotID = startslotid;
			iEndSlotID = endslotid;
		}
	}

	/// <summary>
	/// Z step used to layer cloned icons and lines just in front of or behind their template.
	/// </summary>
	private const float fDepthValue = 0.01f;
	private const string MAX_LEVEL_EFFECT_PATH	= "effect/instant/fx_constellationbutton_ui_mobile";
	private const string CAN_UPDATE_EFFECT_PATH	= "effect/instant/fx_constellationbutton_ui_blue_mobile";

	private NkSoldierInfo m_SoldierInfo = null;

	private UnityForms.Button m_BT_MAINICONBUTTON = null;
	private UnityForms.DrawTexture m_DT_MAINICONTEXTURE = null;
	private UnityForms.DrawTexture m_DT_MAINICONBG = null;
	private UnityForms.DrawTexture m_DT_MAINICONCLOSE = null;

	private tInfomation	m_Infomation = new tInfomation(); 
	private UnityForms.DrawTexture	m_dtSpecialNatureUpdateGauge		= null;
	private UnityForms.Button		m_btSpecialNatureUpdateHelp			= null;
	private UnityForms.DrawTexture	m_dtSpecialNatureUpdateToggle		= null;
	private UnityForms.Label m_lbGoldNum = null;
	private UnityForms.Label m_lbItemNum = null;

	/// <summary>
	/// Entries are created in Initialize; index i pairs with selector i from
	/// m_arrSpecialNatureUpdateSelector.
	/// </summary>
	private tSpecialNatureUpdateSlot[]	m_arrSpecialNatureUpdateSlot	= new tSpecialNatureUpdateSlot[(int)ConstData.i32MaxSpecialNatureUpdateCount];
	private List<tControlInfo>	m_ControlList = new List<tControlInfo>();
	/// <summary>
	/// Filled only by MaxLevelEffectCompleteFuc as effects finish loading; its count is compared
	/// with m_iRequestEffectMaxNum.
	/// </summary>
	private List<tEffectInfo>	m_EffectList = new List<tEffectInfo>();
	private List<tLineInfo>		m_LineList = new List<tLineInfo>();

	/// <summary>
	/// Parent of every cloned icon and line; destroying it in OnClickTab removes them all in one
	/// step.
	/// </summary>
	private GameObject m_objRoot = null;

	/// <summary>
	/// Number of effect callbacks expected, two per slot; m_bEffectLoadComplete is set when
	/// m_EffectList reaches it.
	/// </summary>
	private int m_iRequestEffectMaxNum = 0;
	/// <summary>
	/// Lines that have received their texture since the last Refresh; reaching m_LineList.Count
	/// triggers Show.
	/// </summary>
	private int m_iLineCompleteNum = 0;
	/// <summary>
	/// Set once Refresh has run for the current build, so Update does not refresh every frame and
	/// tab clicks are ignored before then.
	/// </summary>
	private bool m_bInitialize = false;
	private bool m_bEffectLoadComplete = false;

	private UnityForms.Toolbar											m_tbTab = null;
	private NkSoldierInfo												m_BaseSolInfo = null; // 히든탭에서 변신체본체
	private NkSoldierInfo												m_DemiGodSolInfo = null; // 히든탭에서 가호변신체
	private enum eTAB_STATE : int { eTAB_STATE_NONE, eTAB_STATE_DEMIGOD, eTAB_STATE_IMMORTAL, eTAB_STATE_DEMIGOD_IMMORTAL }		// 변신체 영환 동시 보유시 탭 추가
	/// <summary>
	/// Stays at the default (none) when SetData sees neither a demigod nor an immortal, and then
	/// SetTab is never called.
	/// </summary>
	private eTAB_STATE													m_eTabState;

	/// <summary>
	/// Full gauge height and Y captured from the layout, so the gauge can be resized from its
	/// original size on every refresh.
	/// </summary>
	private float m_fSpecialNatureUpdateGaugeHeight = 0.0f;
	private float m_fSpecialNatureUpdateGaugePositionY = 0.0f;
	/// <summary>
	/// Control-name suffixes for the five special slots, set to A through E in SetComponent.
	/// Example: index 2 yields "DT_SPIcon_C".
	/// </summary>
	private string[]	m_arrSpecialNatureUpdateSelector	= new string[(int)ConstData.i32MaxSpecialNatureUpdateCount];

	/// <summary>
	/// Loads the layout for this form, dims the screen behind it at half opacity and centers it.
	/// </summary>
	public override void InitializeComponent()
	{
		UnityForms.Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll( ref form, "NatureUpdate/DLG_NatureUpdateMain", G_ID.NATURE_UPDATE_MAIN_DLG, true );
		
		ShowBlackBG(0.5f);
		SetScreenCenter();
	}

	/// <summary>
	/// Binds layout controls by name and hooks their handlers; it must run before SetData, because
	/// Initialize reads the controls found here.
	/// </summary>
	public override void SetComponent()
	{
		//닫기버튼
		UnityForms.Button btnClose = GetControl("BT_CLOSE") as UnityForms.Button;
		btnClose.Click += OnClickClose;

		// 스킬 메인 아이콘
		m_BT_MAINICONBUTTON = GetControl("BT_ICON") as UnityForms.Button;
		m_DT_MAINICONTEXTURE = GetControl("DT_ICON") as UnityForms.DrawTexture;
		m_DT_MAINICONBG = GetControl("DT_ICONBG") as UnityForms.DrawTexture;
		m_DT_MAINICONCLOSE = GetControl("DT_IconClose") as UnityForms.DrawTexture;

		// 정예 변신체의 경우 비hide상태.
		bool bIsSpecialNatureUpdateVisible = (false == NrTSingleton<ContentsLimitManager>.Instance.IsLimitNatureHidden());
		SetSpecialNatureUpdateControlLayer( bIsSpecialNatureUpdateVisible );

		m_btSpecialNatureUpdateHelp = GetControl("BT_SPHelp") as UnityForms.Button;
		m_btSpecialNatureUpdateHelp.AddValueChangedDelegate(OnClickSpecialNatureUpdateHelp);

		m_dtSpecialNatureUpdateToggle = GetControl("BT_Allclose") as UnityForms.DrawTexture;
		m_dtSpecialNatureUpdateToggle.AddValueChangedDelegate(OnClickSpecialNatureUpdateToggle);
		// The toggle closes the help popup when clicked. It starts at half opacity and hidden, and
		// each popup-opening click shows it.
		m_dtSpecialNatureUpdateToggle.SetAlpha(0.5f);

		m_dtSpecialNatureUpdateGauge		= GetControl("DT_natureSP_GAUGE") as UnityForms.DrawTexture;
		m_fSpecialNatureUpdateGaugeHeight	= m_dtSpecialNatureUpdateGauge.height;
		// Height and Y are stored before any refresh resizes the gauge.
		m_fSpecialNatureUpdateGaugePositionY= m_dtSpecialNatureUpdateGauge.GetLocationY();

		// Information
		m_Infomation.Background[0] = GetControl("DT_helpText_BG") as UnityForms.DrawTexture;
		m_Infomation.Background[1] = GetControl("DT_Slot_01") as UnityForms.DrawTexture;
		m_Infomation.Background[2] = GetControl("DT_Slot_02") as UnityForms.DrawTexture;
		m_Infomation.Background[3] = GetControl("DT_Slot_01_C60") as UnityForms.DrawTexture;
		m_Infomation.Background[4] = GetControl("DT_Slot_02_C59") as UnityForms.DrawTexture;
		m_Infomation.Infomation = GetControl("LB_helpText") as UnityForms.Label;

		// 히든 탭 구성
		m_tbTab = GetControl("ToolBar_01") as Toolbar;
		m_tbTab.Control_Tab[ConstData.i32Tab_DemiGod].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4704");	// 가호변신체
		m_tbTab.Control_Tab[ConstData.i32Tab_DemiGod].ButtonClick += OnClickTab;

		m_tbTab.Control_Tab[ConstData.i32Tab_Immortal].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5427");	// 변신체
		m_tbTab.Control_Tab[ConstData.i32Tab_Immortal].ButtonClick += OnClickTab;

		// Reparents the five pieces under the label before hiding them all together.
		m_Infomation.Initialize();
		m_Infomation.SetVisible(false);

		m_lbGoldNum = GetControl("LB_goldNum") as UnityForms.Label;
		m_lbItemNum = GetControl("LB_ItemNum") as UnityForms.Label;

		SetSpecialNatureUpdateSelector(0, "A");
		SetSpecialNatureUpdateSelector(1, "B");
		SetSpecialNatureUpdateSelector(2, "C");
		SetSpecialNatureUpdateSelector(3, "D");
		SetSpecialNatureUpdateSelector(4, "E");
		m_dtSpecialNatureUpdateToggle.Visible = false;
	}

	public override void InitData()
	{
	}

	/// <summary>
	/// Runs the first Refresh for a build only after every requested effect has loaded, because
	/// Refresh switches effects on and off by looking them up in m_EffectList.
	/// </summary>
	public override void Update()
	{
		if(m_bInitialize == false && m_bEffectLoadComplete == true)
		{
			m_bInitialize = true;
			Refresh(m_SoldierInfo);
		}
	}

	/// <summary>
	/// Picks which tabs appear and which character's data to show, then builds the slot tree. For
	/// an immortal that also owns a demigod knight, the demigod's info is shown first and the
	/// original is kept in m_BaseSolInfo for the other tab.
	/// </summary>
	public void SetData( NkSoldierInfo SolInfo )
	{
		m_SoldierInfo = SolInfo;

		// 히든 탭 -> 선택된 변신체의 성품 레벨업에 따라, 보여지는 탭을 달리한다.
		if (m_SoldierInfo.IsDemiGod())
		{
			m_tbTab.SetSelectTabIndex(ConstData.i32Tab_DemiGod);	// 가호 설정
			SetTab(eTAB_STATE.eTAB_STATE_DEMIGOD);
		}
		else
		if (m_SoldierInfo.IsImmortal())
		{
			// 영웅으로 진화한 가호변신체
			if (m_SoldierInfo.CheckHaveDemigodKnight() == true)
			{
				m_tbTab.SetSelectTabIndex(ConstData.i32Tab_DemiGod);					// 가호 변신체 선택
				SetTab(eTAB_STATE.eTAB_STATE_DEMIGOD_IMMORTAL);
				m_DemiGodSolInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().Get_DemigodKnights(m_SoldierInfo.GetDemigodKnight_KnightSolID());
				m_BaseSolInfo = m_SoldierInfo;
				m_SoldierInfo = m_DemiGodSolInfo;
			}
			// 본래 영웅
			else
			{
				m_tbTab.SetSelectTabIndex(ConstData.i32Tab_Immortal);					// 영웅 변신체 선택
				SetTab(eTAB_STATE.eTAB_STATE_IMMORTAL);
			}
		}
		Initialize(false);
	}

	// 탭전환시 사용한다.
	private void Initialize(bool _bIsReset)
	{
		if (m_SoldierInfo == null)
			return;

		if (m_BT_MAINICONBUTTON == null || m_DT_MAINICONBG == null || m_DT_MAINICONCLOSE == null)
			return;

		if(null == m_objRoot)
		{
			m_objRoot = new GameObject("Root");
			m_objRoot.transform.parent = this.InteractivePanel.transform;
			m_objRoot.transform.localPosition = Vector3.zero;
		}

		// Immortals look their slot table up by the immortal slot of their kind instead of their
		// own kind.
		int naturekind = m_SoldierInfo.GetCharKind();
		if(m_SoldierInfo.IsImmortal())
		{
			naturekind = m_SoldierInfo.GetCharKindInfo().GetImmortalSlot();
		}
		List<SOLDIER_NATUREUPDATE_SLOT_DATA> list = NrTSingleton<CSoldierNatureUpdateSlotData>.Instance.GetDataList(naturekind);
		// With no table the method returns before requesting effects, so Update never calls
		// Refresh for this build.
		if(null == list)
			return;

		// Two effects per slot, MaxLevel and Unlock. Example: 6 rows means 12 callbacks before
		// loading counts as complete.
		m_iRequestEffectMaxNum = list.Count * 2;

		GameObject tempButtonIcon = null;
		GameObject tempTextureIcon = null;
		GameObject tempBGIcon = null;
		GameObject tempCloseIcon = null;
		GameObject tempLine = null;
		SOLDIER_NATUREUPDATE_SLOT_DATA data = null;
		string strBackgroundTexture = string.Empty;

		// Templates are activated so the clones start from active objects, then hidden again at
		// the end so only the per-slot copies show.
		m_DT_MAINICONBG.gameObject.SetActive(true);
		m_DT_MAINICONCLOSE.gameObject.SetActive(true);
		m_BT_MAINICONBUTTON.gameObject.SetActive(true);
		m_DT_MAINICONTEXTURE.gameObject.SetActive(true);

		for(int i = 0 ; i < list.Count ; ++i)
		{
			// The first row with a non-empty sign supplies the popup background bundle used after
			// the loop.
			if(string.IsNullOrEmpty(strBackgroundTexture))
			{
				strBackgroundTexture = list[i].m_strSign;
			}

			tempButtonIcon = GameObject.Instantiate( m_BT_MAINICONBUTTON.gameObject ) as GameObject;
			tempTextureIcon = GameObject.Instantiate( m_DT_MAINICONTEXTURE.gameObject ) as GameObject;
			tempBGIcon = GameObject.Instantiate( m_DT_MAINICONBG.gameObject ) as GameObject;
			tempCloseIcon = GameObject.Instantiate( m_DT_MAINICONCLOSE.gameObject ) as GameObject;

			UnityForms.Button DT_MAINICONBUTTON = tempButtonIcon.GetComponent<UnityForms.Button>();
			DT_MAINICONBUTTON.Click += OnClickNatureUpdate;
			// The slot ID stored on the button is what OnClickNatureUpdate reads back to know
			// which slot was clicked.
			DT_MAINICONBUTTON.data = list[i].m_i32SlotID;
			DT_MAINICONBUTTON.AddEffectLoadDelegate(MaxLevelEffectCompleteFuc);

			UnityForms.DrawTexture DT_MAINICONTEXTURE = tempTextureIcon.GetComponent<UnityForms.DrawTexture>();
			DT_MAINICONTEXTURE.SetTextureKey(list[i].m_strIconTexture);
			DT_MAINICONTEXTURE.RenderEnabled = true;

			UIBaseInfoLoader BaseInfo = null;
			NrTSingleton< UnityForms.UIImageInfoManager>.Instance.FindUIImageDictionary( list[i].m_strIconBg, ref BaseInfo );

			UnityForms.DrawTexture DT_MAINICONBG = tempBGIcon.GetComponent<UnityForms.DrawTexture>();
			DT_MAINICONBG.SetTexture(BaseInfo);
			
			UnityForms.DrawTexture DT_MAINICONCLOSE = tempCloseIcon.GetComponent<UnityForms.DrawTexture>();
			// Every lock cover gets the same image, whatever the slot.
			NrTSingleton<UnityForms.UIImageInfoManager>.Instance.FindUIImageDictionary("Win_I_Star_Dark",ref BaseInfo);
			DT_MAINICONCLOSE.SetTexture(BaseInfo);

			tempButtonIcon.transform.parent = m_objRoot.transform;
			tempTextureIcon.transform.parent = tempButtonIcon.transform;
			tempBGIcon.transform.parent = tempButtonIcon.transform;
			tempCloseIcon.transform.parent = tempButtonIcon.transform;

			tempButtonIcon.name = string.Format( "BT_ICON_{0}",(i+1) );
			tempTextureIcon.name = string.Format( "DT_ICON_{0}",(i+1) );
			tempBGIcon.name = string.Format( "DT_ICONBG_{0}",(i+1) );
			tempCloseIcon.name = string.Format( "DT_IconClose_{0}",(i+1) );

			// Icon positions come straight from the table row, with z set one step in front of the
			// template button.
			tempButtonIcon.transform.localPosition = new Vector3( (float)list[i].m_i32IconX, (float)list[i].m_i32IconY, m_BT_MAINICONBUTTON.gameObject.transform.localPosition.z - fDepthValue );
			tempTextureIcon.transform.localPosition = new Vector3( 0.0f, 0.0f, tempButtonIcon.transform.localPosition.z );
			tempBGIcon.transform.localPosition = new Vector3( 0.0f, 0.0f, tempButtonIcon.transform.localPosition.z - fDepthValue );
			tempCloseIcon.transform.localPosition = new Vector3( 0.0f, 0.0f, tempButtonIcon.transform.localPosition.z - 0.02f );

			tempButtonIcon.SetActive(true);
			tempTextureIcon.SetActive(true);
			tempBGIcon.SetActive(true);
			// The lock cover starts hidden; Refresh shows it only for the step-fail state.
			tempCloseIcon.SetActive(false);

			// Slot ID 99 also gets its background enlarged inside AddControlList.
			AddControlList(new tControlInfo( list[i].m_i32SlotID, DT_MAINICONBUTTON, DT_MAINICONBG, DT_MAINICONCLOSE ) );

			// Key format is slotID_type. Example: slot 7 gives "7_1" for MaxLevel and "7_2" for
			// Unlock, parsed back in MaxLevelEffectCompleteFuc.
			string key = string.Format("{0}_{1}",list[i].m_i32SlotID,(int)eEffectType.eEffectType_MaxLevel);
			NrTSingleton<FormsManager>.Instance.RequestAttachUIEffect(MAX_LEVEL_EFFECT_PATH,DT_MAINICONBUTTON,DT_MAINICONBUTTON.GetSize(), key);

			key = string.Format("{0}_{1}",list[i].m_i32SlotID,(int)eEffectType.eEffectType_Unlock);
			NrTSingleton<FormsManager>.Instance.RequestAttachUIEffect(CAN_UPDATE_EFFECT_PATH,DT_MAINICONBUTTON,DT_MAINICONBUTTON.GetSize(), key);

			// Looks up the row for the slot named as this row's condition; when none exists, no
			// line is drawn for this slot.
			data = NrTSingleton<CSoldierNatureUpdateSlotData>.Instance.GetData(naturekind,list[i].m_i32Condition);
			if(null == data)
				continue;

			tempLine = new GameObject(string.Format( "LINE_{0}",(i+1) ));
			tempLine.transform.parent = m_objRoot.transform;
			tempLine.transform.localPosition = Vector3.zero;
			// The line must be on the GUI layer so the UI camera draws it with the icons.
			tempLine.layer = (int)TsLayer.GUI;

			LineRenderer lr = tempLine.AddComponent<LineRenderer>();
			lr.useWorldSpace = false;
			lr.SetWidth(20.0f, 20.0f);
			// Endpoints are the centers of the two icons, x plus half width and y minus half
			// height, drawn one depth step behind the button.
			lr.SetPosition( 0, new Vector3( (float)list[i].m_i32IconX + DT_MAINICONTEXTURE.GetSize().x/2.0f,(float)list[i].m_i32IconY - DT_MAINICONTEXTURE.GetSize().y/2.0f,tempButtonIcon.transform.localPosition.z + fDepthValue));
			lr.SetPosition( 1, new Vector3( (float)data.m_i32IconX + DT_MAINICONTEXTURE.GetSize().x/2.0f,(float)data.m_i32IconY - DT_MAINICONTEXTURE.GetSize().y/2.0f,tempButtonIcon.transform.localPosition.z + fDepthValue));

			// The start ID is list[i].m_i32SlotID;
			// LineTextureComplete matches it against slot IDs.
			AddLineList(new tLineInfo(lr,list[i].m_i32SlotID,list[i].m_i32Condition));
		}
		// Binds the five fixed special-slot controls; slots with no special data row keep null
		// controls and are skipped in RefreshSpecialNatureUpdateSlot.
		for (int i = 0; i < m_arrSpecialNatureUpdateSlot.Length; ++i)
		{
			m_arrSpecialNatureUpdateSlot[i] = new tSpecialNatureUpdateSlot();

			if (null == m_arrSpecialNatureUpdateSlot[i])
				continue;

			SOLDIER_NATUREUPDATE_SPECIAL_DATA pSpecialData = NrTSingleton<CSoldierNatureUpdateSpecialData>.Instance.GetSpecialData(naturekind, i);
			if (null == pSpecialData)
				continue;

			string strSelector = GetSpecialNatureUpdateSelector(i);

			m_arrSpecialNatureUpdateSlot[i].Icon		= ( GetControl("DT_SPIcon_"			+ strSelector) )	as UnityForms.DrawTexture;
			m_arrSpecialNatureUpdateSlot[i].Close		= ( GetControl("DT_close_"			+ strSelector) )	as UnityForms.DrawTexture;
			m_arrSpecialNatureUpdateSlot[i].IconBG		= ( GetControl("DT_SPIcon_BG_"		+ strSelector) )	as UnityForms.DrawTexture;
			m_arrSpecialNatureUpdateSlot[i].IconDisable	= ( GetControl("DT_SPIcon_BG_" + strSelector + "_Disabled") )	as UnityForms.DrawTexture;
			m_arrSpecialNatureUpdateSlot[i].ToolTip		= ( GetControl("BT_Skill_"			+ strSelector) )	as UnityForms.Button;
			m_arrSpecialNatureUpdateSlot[i].ToolTip.AddValueChangedDelegate(OnClickSpecialNatureUpdateSlot);
			m_arrSpecialNatureUpdateSlot[i].ToolTip.Data = pSpecialData;
			m_arrSpecialNatureUpdateSlot[i].SpecialData	= pSpecialData;

			BATTLESKILL_ICON pIcon = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillIcon(pSpecialData.i32SkillIconKey);
			if (null != pIcon)
			{
				string strIcon = pIcon.m_strSkillIconFile;
				int nIcon = pIcon.m_nSkillIconIndex;

				UIBaseInfoLoader RenderInfo = new UIBaseInfoLoader();
				RenderInfo.Tile = 0;
				RenderInfo.Material = NrTSingleton<UIDataManager>.Instance.GetString(NrTSingleton<UIDataManager>.Instance.FilePath, "Material/BattleSkill_Icon/", "" + strIcon + NrTSingleton<UIDataManager>.Instance.AddFilePath);
				// The icon atlas holds 20 icons per row in 51-pixel cells, of which 50 pixels are
				// used. Example: index 23 gives column 3 and row 1, so u 153 and v 51.
				float fu = (float)(nIcon % 20) * 51f;
				float fv = (float)(nIcon / 20) * 51f;
				RenderInfo.UVs = new Rect(fu, fv, 50f, 50f);

				m_arrSpecialNatureUpdateSlot[i].Icon.SetTexture(RenderInfo);
			}
		}

		m_BT_MAINICONBUTTON.gameObject.SetActive(false);
		m_DT_MAINICONTEXTURE.gameObject.SetActive(false);
		m_DT_MAINICONBG.gameObject.SetActive(false);
		m_DT_MAINICONCLOSE.gameObject.SetActive(false);

		UnityForms.DrawTexture Back = GetControl("DrawTexture_popup_BG") as UnityForms.DrawTexture;
		// When no row had a sign, the empty name is passed through as is.
		Back.SetTextureFromBundle(strBackgroundTexture);

		RefreshSpecialNatureUpdateSlot();
	}

	/// <summary>
	/// 구현 : Initialize와 완전히 동일하나, Effect + Spline가 재호출 되고, Effect + Spline는 비동기식사용으로 인한 고려를 받기 때문에, 내마음대로 Update에서 사용할 수 없음.
	/// </summary>
	public void Refresh(NkSoldierInfo RefreshSoldierInfo)
	{
		if (RefreshSoldierInfo == null)
			return;

		// Each control's visual state is recomputed from the lock state the character reports for
		// that slot; the line counter restarts so Show fires again once all textures arrive.
		m_SoldierInfo = RefreshSoldierInfo;
		m_iLineCompleteNum = 0;
		for(int i = 0 ; i < m_ControlList.Count ; ++i)
		{
			eSOLDIER_NATUREUPDATE_LOCKSTATE eState = m_SoldierInfo.IsNatureUpdateLock( m_ControlList[i].iSlotID );
			string strLineSelector = string.Empty;

			if( eState == eSOLDIER_NATUREUPDATE_LOCKSTATE.eSOLDIER_NATUREUPDATE_LOCKSTATE_MAXLEVEL )
			{
				strLineSelector = RefreshProcess_MaxLevel(m_ControlList[i]);
			}
			else if( eState == eSOLDIER_NATUREUPDATE_LOCKSTATE.eSOLDIER_NATUREUPDATE_LOCKSTATE_STEPFAIL )
			{
				strLineSelector = RefreshProcess_StepFail(m_ControlList[i]);
			}
			else if( eState == eSOLDIER_NATUREUPDATE_LOCKSTATE.eSOLDIER_NATUREUPDATE_LOCKSTATE_UNLOCK )
			{
				strLineSelector = RefreshProcess_Unlock(m_ControlList[i]);
			}
			else
			{
				Debug.LogError( string.Format( "### NATURE UPDATE DATE SLOT ID : {0} ERROR CODE : {1}",m_ControlList[i].iSlotID,eState ) );
			}

			// The selector chosen by the state handler names the line texture bundle. The slot ID
			// is passed along so the callback can find that slot's line.
			if(!string.IsNullOrEmpty(strLineSelector))
			{
				string strPath = string.Format("ui/Nature/{0}{1}",strLineSelector,NrTSingleton<UIDataManager>.Instance.AddFilePath);
				TsBundle.WWWItem item = TsBundle.Holder.TryGetOrCreateBundle( (strPath+TsBundle.Option.extAsset),NkBundleCallBack.UIBundleStackName);
				item.SetItemType(TsBundle.ItemType.Texture);
				item.SetCallback(LineTextureComplete, m_ControlList[i].iSlotID);
				TsImmortal.bundleService.RequestDownloadCoroutine( item, TsBundle.DownGroup.Low,true);
			}
		}

		RefreshSpecialNatureUpdateSlot();
		UpdateNeedItemInfo();
	}

	// 정예 변신체 스프라이트 갱신.
	private void RefreshSpecialNatureUpdateSlot()
	{
		bool bIsVisible = (false == NrTSingleton<ContentsLimitManager>.Instance.IsLimitNatureHidden());
		if (false == bIsVisible)
		{
			return;
		}

		int i32NatureUpdateLevelSum = 0;

		// 성품의 레벨업 레벨 합계 구하기.
		List<SOLDIER_NATUREUPDATE_INFO> pkNatureUpdateList = m_SoldierInfo.GetNatureUpdatelist();
		for (int iTemp = 0; iTemp < pkNatureUpdateList.Count; ++iTemp)
		{
			i32NatureUpdateLevelSum += pkNatureUpdateList[iTemp].i32NatureLevel;
		}

		for (int i = 0; i < m_arrSpecialNatureUpdateSlot.Length; ++i)
		{
			if (null == m_arrSpecialNatureUpdateSlot[i] || null == m_arrSpecialNatureUpdateSlot[i].SpecialData)
				continue;

			// True while the level sum is below the slot's required total, which keeps the lock
			// cover and disabled background showing. Example: condition 15 with sum 10 stays
			// covered.
			bool bIsEnable = (m_arrSpecialNatureUpdateSlot[i].SpecialData.i32Condition > i32NatureUpdateLevelSum);

			m_arrSpecialNatureUpdateSlot[i].Close.Visible		= bIsEnable;
			m_arrSpecialNatureUpdateSlot[i].IconDisable.Visible	= bIsEnable;
		}

		// 정예변신체 레벨업 게이지 갱신
		float	fCurrGaugeHeight = 0.0f;
		float	fCurrGaugeGapPer = 0.0f;
		int		i32TempCharKind = m_SoldierInfo.GetCharKind();
		if (m_SoldierInfo.IsImmortal() )
		{
			i32TempCharKind = m_SoldierInfo.GetCharKindInfo().GetImmortalSlot();
		}

		// Gauge fill is the level sum over the maximum, clamped to 0..1. Example: sum 10 of max 40
		// with height 200 gives a 50-high gauge.
		int i32MaxSpecialNatureUpdateLevel = NrTSingleton<CSoldierNatureUpdateData>.Instance.GetMaxLevel(i32TempCharKind);
		if (0 != i32MaxSpecialNatureUpdateLevel)
		{
			fCurrGaugeGapPer = (float)i32NatureUpdateLevelSum/(float)i32MaxSpecialNatureUpdateLevel;	
			fCurrGaugeGapPer = System.Math.Max(0.0f, fCurrGaugeGapPer);
			fCurrGaugeGapPer = System.Math.Min(1.0f, fCurrGaugeGapPer);

			fCurrGaugeHeight = m_fSpecialNatureUpdateGaugeHeight * fCurrGaugeGapPer;
		}

		// The Y location is offset by the unfilled part (150 in the example above), so the filled
		// part keeps one edge fixed as it grows.
		float	fPositionY = m_fSpecialNatureUpdateGaugePositionY + (m_fSpecialNatureUpdateGaugeHeight - fCurrGaugeHeight);
		// At zero fill the gauge is hidden and restored to full height, so it never gets a zero
		// size.
		if (0.0f == fCurrGaugeHeight)
		{
			m_dtSpecialNatureUpdateGauge.Visible = false;
			m_dtSpecialNatureUpdateGauge.SetSize(m_dtSpecialNatureUpdateGauge.width, m_fSpecialNatureUpdateGaugeHeight);
		}
		else
		{
			m_dtSpecialNatureUpdateGauge.Visible = true;
			m_dtSpecialNatureUpdateGauge.SetSize(m_dtSpecialNatureUpdateGauge.width, fCurrGaugeHeight);
		}
		m_dtSpecialNatureUpdateGauge.SetLocationY(fPositionY);
	}

	/// <summary>
	/// Max-level slot: MaxLevel glow on, Unlock glow off, no cover, lit line. An invalid control
	/// returns an empty selector, so no line texture is requested.
	/// </summary>
	private string RefreshProcess_MaxLevel(tControlInfo tInfo)
	{
		if (IsValidControl(tInfo) == false)
		{
			Debug.LogError( string.Format( "## NATURE UPDATE ## RefreshProcess_MaxLevel ERROR !!") );
			return string.Empty;
		}

		string strLineSelector = "Line_On";

		SetEffectActive( tInfo.iSlotID,eEffectType.eEffectType_MaxLevel,true );
		SetEffectActive( tInfo.iSlotID,eEffectType.eEffectType_Unlock,false );

		tInfo.IconClose.gameObject.SetActive(false);
		tInfo.IconButton.SetEnabled(true);

		return strLineSelector;
	}

	/// <summary>
	/// Step-fail slot: both glows off, lock cover shown, dark line; the button stays clickable.
	/// </summary>
	private string RefreshProcess_StepFail(tControlInfo tInfo)
	{
		if (IsValidControl(tInfo) == false)
		{
			Debug.LogError( string.Format( "## NATURE UPDATE ## RefreshProcess_StepFail ERROR !!") );
			return string.Empty;
		}

		string strLineSelector = "Line_Off";

		SetEffectActive( tInfo.iSlotID,eEffectType.eEffectType_MaxLevel,false );
		SetEffectActive( tInfo.iSlotID,eEffectType.eEffectType_Unlock,false );

		tInfo.IconClose.gameObject.SetActive(true);
		tInfo.IconButton.SetEnabled(true);

		return strLineSelector;
	}

	/// <summary>
	/// Upgradable slot: Unlock glow on, MaxLevel glow off, no cover, lit line.
	/// </summary>
	private string RefreshProcess_Unlock(tControlInfo tInfo)
	{
		if (IsValidControl(tInfo) == false)
		{
			Debug.LogError( string.Format( "## NATURE UPDATE ## RefreshProcess_Unlock ERROR !!") );
			return string.Empty;
		}

		string strLineSelector = "Line_On";

		SetEffectActive( tInfo.iSlotID,eEffectType.eEffectType_MaxLevel,false );
		SetEffectActive( tInfo.iSlotID,eEffectType.eEffectType_Unlock,true );

		tInfo.IconClose.gameObject.SetActive(false);
		tInfo.IconButton.SetEnabled(true);

		return strLineSelector;
	}
	
	/// <summary>
	/// A control needs all three UI pieces and a non-zero slot ID; slot 0 is treated as invalid.
	/// </summary>
	private bool IsValidControl(tControlInfo tInfo)
	{
		bool bRet = true;

		if ((null == tInfo.IconClose) ||
			(null == tInfo.IconButton) ||
			(null == tInfo.IconBg) ||
			(0 == tInfo.iSlotID))
		{
			bRet = false;
		}

		return bRet;
	}

	private void AddControlList(tControlInfo tInfo)
	{
		// Slot 99 has its background doubled in size before it is stored.
		if (tInfo.iSlotID == 99)
		{
			UpdateSpecialNatureUpdateInfoControl(tInfo);
		}
		m_ControlList.Add(tInfo);
	}

	private void AddLineList(tLineInfo tInfo)
	{
		m_LineList.Add(tInfo);
	}

	private void AddEffectList(tEffectInfo tInfo)
	{
		m_EffectList.Add(tInfo);
	}

	/// <summary>
	/// Toggles every loaded effect that matches both slot and kind; it does nothing for effects
	/// that have not loaded yet.
	/// </summary>
	private void SetEffectActive( int iSlotID, eEffectType eType, bool bActive )
	{
		for(int i = 0 ; i < m_EffectList.Count ; ++i)
		{
			if(m_EffectList[i].iSlotID == iSlotID)
			{
				if(m_EffectList[i].eType == eType)
				{
					m_EffectList[i].EffectObj.SetActive(bActive);
				}
			}
		}
	}

	//닫기 버튼(Button_Close)
	void OnClickClose( IUIObject obj )
	{
		Close();
		// Frees assets nothing references any more after the dialog closes.
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Opens the single-slot upgrade dialog for the clicked slot unless its state is impossible.
	/// Step-fail and max-level slots open the dialog with upgrading disabled.
	/// </summary>
	void OnClickNatureUpdate(IUIObject obj)
	{
		if( null == obj ) return;
		if( null == ((IEZDragDrop)obj).Data ) return;
		if( null == m_SoldierInfo ) return;

		int iSlotID = (int)((IEZDragDrop)obj).Data;

		if(m_SoldierInfo.IsNatureUpdateLock(iSlotID) == eSOLDIER_NATUREUPDATE_LOCKSTATE.eSOLDIER_NATUREUPDATE_LOCKSTATE_IMPOSSIBLE)
			return;

		SolNatureUpdateDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLNATUREUPDATE_DLG) as SolNatureUpdateDlg;

		if( null == dlg ) return;

		dlg.SetData( m_SoldierInfo, iSlotID );
		dlg.Show();

		if(m_SoldierInfo.IsNatureUpdateLock(iSlotID)== eSOLDIER_NATUREUPDATE_LOCKSTATE.eSOLDIER_NATUREUPDATE_LOCKSTATE_STEPFAIL
			|| m_SoldierInfo.IsNatureUpdateLock(iSlotID)== eSOLDIER_NATUREUPDATE_LOCKSTATE.eSOLDIER_NATUREUPDATE_LOCKSTATE_MAXLEVEL)
		{
			dlg.SetNatureUpdateEnable(false);
		}
		else
		{
			dlg.SetNatureUpdateEnable(true);
		}
	}

	/// <summary>
	/// Effect-load callback. The key is parsed back into slot and kind, the effect is centered on
	/// its button at 0.6 scale and recorded. A key that does not split into exactly two parts is
	/// logged and dropped.
	/// </summary>
	private void MaxLevelEffectCompleteFuc(string effectKey, IUIObject control, GameObject obj, object param)
	{
		if(obj != null)
		{
			string key = (string)param;
			string[] temp = key.Split('_');
			if(temp.Length != 2)
			{
				Debug.LogError( string.Format( "## NATURE UPDATE ## EFFECT DATA ERROR !! {0}",temp.Length ));
				return;
			}

			int id = 0;
			// A parse failure leaves id at 0, which matches no valid control, so the effect is not
			// recorded.
			Int32.TryParse(temp[0],out id);

			int findIdx = -1;
			for(int i = 0 ; i < m_ControlList.Count ;++i )
			{
				if(id == m_ControlList[i].iSlotID)
				{
					findIdx = i;
					break;
				}
			}

			int etype = 0;
			Int32.TryParse(temp[1],out etype);

			eEffectType type = (eEffectType)etype;

			if(findIdx >= 0 && m_ControlList.Count > findIdx)
			{
				obj.transform.localPosition = new Vector3((m_ControlList[findIdx].IconButton.GetSize().x/2.0f),-(m_ControlList[findIdx].IconButton.GetSize().y/2.0f),m_ControlList[findIdx].IconButton.gameObject.transform.localPosition.z);
				obj.transform.localScale = new Vector3(0.6f,0.6f,1.0f);
				
				AddEffectList(new tEffectInfo(id,type,obj));

				// Equality, not greater-or-equal, is checked, so the flag is set on exactly the
				// final expected callback.
				if(m_EffectList.Count == m_iRequestEffectMaxNum)
				{
					m_bEffectLoadComplete = true;
				}
			}
		}
	}

	/// <summary>
	/// Applies the loaded line texture and shader to the line that starts at the slot given in
	/// _param. The dialog is shown when the last line is done and the dialog is still hidden.
	/// </summary>
	private void LineTextureComplete(TsBundle.WWWItem _item, object _param)
	{
		// A missing bundle or asset returns silently, and that line does not count toward showing
		// the dialog.
		if( _item.GetSafeBundle() == null || _item.GetSafeBundle().mainAsset == null)
			return;

		Texture2D LineTexture = null;		
		try
		{
			LineTexture = _item.GetSafeBundle().mainAsset as Texture2D;

			int id = (int)_param;
			for(int i = 0 ; i < m_LineList.Count ; ++i)
			{
				// Lines are keyed by iStartSlotID, the slot ID from the build loop, and the
				// callback param is the slot ID; both must match for the texture to apply.
				if(m_LineList[i].iStartSlotID == id)
				{
					if(m_LineList[i].Line != null)
					{
						m_LineList[i].Line.material.mainTexture = LineTexture;
						m_LineList[i].Line.material.shader = Shader.Find( "AT2/Effect/Standard_mobile"  );
						m_iLineCompleteNum++;
						if(m_iLineCompleteNum == m_LineList.Count && this.Visible == false)
						{
							Show();
						}
					}
				}
			}
		}catch
		{
			Debug.LogError( string.Format( "LineTextureComplete Error Texture : {0} param : {1}",LineTexture,_param ));
		}
	}

	// Text Update
	private void UpdateNeedItemInfo()
	{
		if( m_SoldierInfo == null ) return;
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if( myCharInfo == null ) return;

		int SoldierKind = m_SoldierInfo.GetCharKind();
		if( m_SoldierInfo.IsImmortal() ) SoldierKind = m_SoldierInfo.GetCharKindInfo().GetImmortalSlot();

		SOLDIER_NATUREUPDATE_DATA data = NrTSingleton<CSoldierNatureUpdateData>.Instance.GetData(SoldierKind, 1,1);
		if(data == null) return;

		string strText = string.Empty;

		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4779"), "goldcount", ANNUALIZED.Convert(myCharInfo.m_Money));
		m_lbGoldNum.Text = strText;

		int iHaveCount = NkUserInventory.instance.Get_First_ItemCnt(data.m_i32NeedItem);
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4780"), "itemcount", ANNUALIZED.Convert(iHaveCount));
		m_lbItemNum.Text = strText;
	}

	/// <summary>
	/// Doubles the background size and shifts its position by half the old size on both axes.
	/// Example: a 60 by 60 background becomes 120 by 120 and moves by 30.
	/// </summary>
	private void UpdateSpecialNatureUpdateInfoControl(tControlInfo _ControlInfo)
	{
		Vector2 vSize = _ControlInfo.IconBg.GetSize();
		Vector3 vPos = _ControlInfo.IconBg.GetLocation();
		vPos.x -= (vSize.x * 0.5f);
		vPos.y += (vSize.y * 0.5f);

		vSize.x *= 2.0f;
		vSize.y *= 2.0f;

		_ControlInfo.IconBg.SetSize(vSize.x, vSize.y);
		_ControlInfo.IconBg.SetLocation(vPos.x, -vPos.y);
	}

	/// <summary>
	/// Out-of-range indexes are ignored, so only indexes 0 to 4 are stored.
	/// </summary>
	private void SetSpecialNatureUpdateSelector(int _i32Index, string _strSelector)
	{
		if (0 > _i32Index ||
			m_arrSpecialNatureUpdateSelector.Length <= _i32Index)
			return;

		m_arrSpecialNatureUpdateSelector[_i32Index] = _strSelector;
	}

	// 정예성품에 따른 Hide.
	private void SetSpecialNatureUpdateControlLayer(bool _bIsVisible)
	{
		SetShowLayer(2, _bIsVisible);
		SetShowLayer(3, _bIsVisible);
	}

	/// <summary>
	/// Returns an empty suffix for an out-of-range index.
	/// </summary>
	private string GetSpecialNatureUpdateSelector(int _i32Index)
	{
		if (0 > _i32Index ||
			m_arrSpecialNatureUpdateSelector.Length <= _i32Index)
			return string.Empty;

		return m_arrSpecialNatureUpdateSelector[_i32Index];
	}

	// UI 클릭 이벤트
	private void OnClickSpecialNatureUpdateSlot(IUIObject _Obj)
	{
		if (null == _Obj)
			return;

		UnityForms.Button pSlotButton = _Obj as UnityForms.Button;
		if (null == pSlotButton)
			return;

		SOLDIER_NATUREUPDATE_SPECIAL_DATA pSpecialData = (_Obj as IEZDragDrop).Data as SOLDIER_NATUREUPDATE_SPECIAL_DATA;
			if (null == pSpecialData)
				return;

		m_Infomation.SetVisible(true);
		m_Infomation.SetLocation(pSlotButton.GetLocation(), InteractivePanel.height);
		m_Infomation.Infomation.SetAnchorText(SpriteText.Anchor_Pos.Middle_Center);

		bool bIsPercentValue = true;
		// Listed stat kinds show the raw value; any other kind is treated as a percentage.
		switch ((eSOLDIER_NATUREUPDATE_NATUREID)pSpecialData.i32NatureID)
		{
		case eSOLDIER_NATUREUPDATE_NATUREID.ATT00:
		case eSOLDIER_NATUREUPDATE_NATUREID.DEF00:
		case eSOLDIER_NATUREUPDATE_NATUREID.HP:
		case eSOLDIER_NATUREUPDATE_NATUREID.SKILLATT:
		case eSOLDIER_NATUREUPDATE_NATUREID.NRECOVERY:
		case eSOLDIER_NATUREUPDATE_NATUREID.SUPECOVERY:
		case eSOLDIER_NATUREUPDATE_NATUREID.SP:
			{
				bIsPercentValue = false;
				break;
			}
		}

		string strText = string.Empty;
		if (bIsPercentValue)
		{
			// Integer division drops the remainder. Example: 250 displays as 2.
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( pSpecialData.strTextKey ), "value", ( pSpecialData.i32Value/ 100 ));
		}
		else
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( pSpecialData.strTextKey ), "value", ( pSpecialData.i32Value ));
		}
		m_Infomation.Infomation.SetText(strText);

		m_dtSpecialNatureUpdateToggle.Visible = true;
	}

	/// <summary>
	/// Shows general help text in the popup, anchored just left of and above the help button and
	/// aligned left.
	/// </summary>
	private void OnClickSpecialNatureUpdateHelp(IUIObject _Obj)
	{
		if (null == _Obj)
			return;

		UnityForms.Button pSlotButton = _Obj as UnityForms.Button;
		if (null == pSlotButton)
			return;

		Vector3 vPos = pSlotButton.GetLocation();
		vPos.x -= 10.0f;
		vPos.y += 5.0f;

		m_Infomation.SetVisible(true);
		m_Infomation.SetLocation(vPos, InteractivePanel.height);
		m_Infomation.Infomation.SetAnchorText(SpriteText.Anchor_Pos.Middle_Left);
		m_Infomation.Infomation.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4830"));

		m_dtSpecialNatureUpdateToggle.Visible = true;
	}

	/// <summary>
	/// Hides the popup and the toggle itself.
	/// </summary>
	private void OnClickSpecialNatureUpdateToggle(IUIObject _Obj)
	{
		m_Infomation.SetVisible(false);
		m_dtSpecialNatureUpdateToggle.Visible = false;
	}

	// 히든_탭.
	private void OnClickTab(IUIObject _Obj)
	{

		if (m_eTabState != eTAB_STATE.eTAB_STATE_DEMIGOD_IMMORTAL)
			return;

		if (false == m_bInitialize)
			return;

		if (m_tbTab.Control_Tab[ConstData.i32Tab_DemiGod].Value)
		{
			m_SoldierInfo	= m_DemiGodSolInfo;
		}
		// When both tab values read true, the base character wins because this check runs last.
		if (m_tbTab.Control_Tab[ConstData.i32Tab_Immortal].Value)
		{
			m_SoldierInfo	= m_BaseSolInfo;
		}

		// 리셋
		UnityEngine.Object.DestroyImmediate(m_objRoot);
		m_objRoot		= null;

		m_ControlList.Clear();
		m_EffectList.Clear();
		m_LineList.Clear();
		m_bInitialize = false;
		// Clearing both flags makes Update wait for the new effects before refreshing.
		m_bEffectLoadComplete = false;

		m_Infomation.SetVisible(false);
		m_dtSpecialNatureUpdateToggle.Visible = false;

		Initialize(true);
	}

	/// <summary>
	/// Sets which tabs are visible for the state and repositions the toolbar; for the none state
	/// the visibility is left unchanged.
	/// </summary>
	private	void SetTab(eTAB_STATE _eTabState)
	{
		m_eTabState = _eTabState;

		switch( m_eTabState )
		{
			// 가호변신체 단일 경우 :  가호 변신체 탭만 보여줌   "4704" : "가호변신체",	"5427" : "변신체" 

			// 영웅변신체 단일 경우 :  가호 변신체 숨김 , 영웅 변신체만 보여줌 "5427" : "변신체" 

			// 가호 + 영웅 동시 보유 : 두 탭을 모두 보여줌. 
		case eTAB_STATE.eTAB_STATE_DEMIGOD:
			m_tbTab.Control_Tab[ConstData.i32Tab_DemiGod].Visible = true;
			m_tbTab.Control_Tab[ConstData.i32Tab_Immortal].Visible = false;
			break;

		case eTAB_STATE.eTAB_STATE_IMMORTAL:
			m_tbTab.Control_Tab[ConstData.i32Tab_DemiGod].Visible = false;
			m_tbTab.Control_Tab[ConstData.i32Tab_Immortal].Visible = true;
			break;

		case eTAB_STATE.eTAB_STATE_DEMIGOD_IMMORTAL:
			m_tbTab.Control_Tab[ConstData.i32Tab_DemiGod].Visible = true;
			m_tbTab.Control_Tab[ConstData.i32Tab_Immortal].Visible = true;
			break;
		}
		m_tbTab.RePositionOnly();
	}
}

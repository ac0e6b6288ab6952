/*
 * Shows a paged attendance reward sheet for one event type, with seven reward slots per page.
 * InitializeEventInfo stores the event type, works out the starting page from the character's
 * attendance sequence, and calls SetItemDraw. SetItemDraw fills each ItemInfo slot from
 * NrEventAttendanceManager, sets the page buttons, title and check marks, and may send refresh and
 * reward packets. The page buttons change m_bCurrnetPage and redraw. Clicking an item opens a
 * tooltip built from the unique and count arrays filled during drawing. SetComponent must run
 * before any drawing, because it creates the slots and binds their controls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityForms;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;

public class EventAttendanceDlg : Form
{
	/// <summary>
	/// Holds one slot's controls together with its EventAttendance data; the dialog assigns the
	/// controls first, then calls InitializeEventAttendance and InitializeClearState.
	/// </summary>
	internal class ItemInfo
	{
		private EventAttendance m_EventAttendance;

		private DrawTexture m_ClearTexture;
		private DrawTexture m_CheckTexture;
		private DrawTexture m_ItemTexture;

		private Label m_NameLabel;

		public EventAttendance EventAttendanceObject { get { return m_EventAttendance; } }

		public DrawTexture ClearTexture
		{
			get
			{
				return this.m_ClearTexture;
			}
			set
			{
				this.m_ClearTexture = value;
			}
		}
		
		public DrawTexture CheckTexture
		{
			get
			{
				return this.m_CheckTexture;
			}
			set
			{
				this.m_CheckTexture = value;
			}
		}

		public DrawTexture ItemTexture
		{
			get
			{
				return this.m_ItemTexture;
			}
			set
			{
				this.m_ItemTexture = value;
			}
		}

		public Label NameLabel
		{
			get
			{
				return this.m_NameLabel;
			}
			set
			{
				this.m_NameLabel = value;
			}
		}

		public ItemInfo() { }

		// 객체 초기화
		public bool InitializeEventAttendance(EventAttendance Data)
		{
			// With no data, the slot is reset to the empty-item image and a blank name, and the
			// call reports failure.
			if (Data == null)
			{
				m_EventAttendance = null;
				InitializeItemTexture();
				InitializeNameLabel();
				Debug.Log("Error : EventAttendanceDlg - Initialize()");

				return false;
			}
			
			m_EventAttendance = Data;

			// Both helpers run before the result is checked, so the name label is still set even
			// when the texture setup fails.
			List<bool> resultList = new List<bool>(){ InitializeItemTexture(), InitializeNameLabel()};

			if(resultList.Contains(false))
			{
				Debug.Log("Error : EventAttendanceDlg - Initialize()");

				return false;
			}

			return true;
		}

		// 객체에 대한 체크여부 초기화
		public bool InitializeClearState(byte CurrentSequence)
		{
			bool bValue = false;

			// Both textures must be assigned; otherwise the call returns false and leaves
			// visibility unchanged.
			if(null != m_ClearTexture && null != m_CheckTexture)
			{
				if (m_EventAttendance == null)
				{
					Debug.Log("Error : EventAttendanceDlg - InitializeClearState()");

					return false;
				}

				// A slot counts as cleared when its Sequence is at or below the current step; for
				// example, step 3 checks sequences 1 to 3 and leaves 4 and later unchecked.
				if (m_EventAttendance.Sequence <= CurrentSequence)
				{
					bValue = true;
				}
			}
			else
			{
				Debug.Log("Error : EventAttendanceDlg - InitializeClearState()");

				return false;
			}

			ClearTexture.Visible = bValue;
			CheckTexture.Visible = bValue;

			return true;
		}

		// 아이템 텍스쳐 설정
		private bool InitializeItemTexture()
		{
			// With no data, the slot shows the empty-item texture and reports failure.
			if(m_EventAttendance == null)
			{
				m_ItemTexture.SetTexture("Win_T_ItemEmpty");
				return false;
			}

			if(null != m_ItemTexture)
			{
				// The image comes from the bundle path in the data, and the collider is enabled so
				// the slot can receive tooltip clicks.
				m_ItemTexture.SetTextureFromBundle(m_EventAttendance.ImageBundlePath);
				m_ItemTexture.UsedCollider(true);
				return true;
			}

			return false;
		}

		// 이름 라벨 설정하기
		private bool InitializeNameLabel()
		{
			if(m_EventAttendance == null)
			{
				m_NameLabel.Text = string.Empty;
				return false;
			}

			if(null != m_NameLabel)
			{
				string szText = string.Empty;

				// Fills the "itemname" and "count" placeholders of interface text 2544 with the
				// item's name and its reward amount.
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szText, 
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2544"), 
					"itemname",
					NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(m_EventAttendance.Unique),
					"count",
					m_EventAttendance.Number);

				m_NameLabel.Text = szText;

				return true;
			}

			return false;
		}
	}

	#region Member Veriables

	/// <summary>
	/// Seven slots per page; this sizes the slot and tooltip arrays and drives all page arithmetic.
	/// </summary>
	private const int m_ItemTotalCount = 7;
	private const string m_ClassPath = "EventAttendanceDlg : ";

	// 타이들 라벨 적용하기
	private Label m_Label_Title;
	
	private Button m_BT_Prepage;
	private Button m_BT_Nextpage;
	
	// 닫기 버튼
	private Button m_CloseButton;

	// 화면에 표시되는 데이터 
	private byte m_bCurrnetPage;

	// 현재 이벤트 타입
	private eBUNNING_EVENT m_eEventType;

	// 툴팁에 설정되는 유니크 값과 카운트 값
	private int[] m_ItemToolTipUnique = new int[m_ItemTotalCount];
	/// <summary>
	/// Parallel to the unique array; both are indexed by slot position, not by sequence.
	/// </summary>
	private int[] m_ItemToolTipCount = new int[m_ItemTotalCount];

	// 출석부에 사용될 7개의 아이템 정보 객체 콘테이너
	private ItemInfo[] m_ItemInfoArr = new ItemInfo[m_ItemTotalCount];

	#endregion

	/// <summary>
	/// Loads the layout, centres the window and dims the background at half opacity.
	/// </summary>
	public override void InitializeComponent()
	{
		UIBaseFileManager uiBaseFileManager = NrTSingleton<UIBaseFileManager>.Instance;
		Form form = this;
		base.Scale = true;
        uiBaseFileManager.LoadFileAll(ref form, "Event/DLG_Event_Attendance", G_ID.EVENT_ATTENDANCE_DLG, false, true);
        SetScreenCenter();
		ShowBlackBG(0.5f);
	}	


	/// <summary>
	/// Binds controls by name using a two-digit, one-based suffix, so i = 0 gives
	/// "Label_ItemName01".
	/// </summary>
	public override void SetComponent()
	{
		#region Initialize - Component
		m_Label_Title = GetControl("Label_Title") as Label;

		m_BT_Prepage = GetControl("BT_Prepage") as Button;
		m_BT_Prepage.AddValueChangedDelegate( OnPrePage );
		
		m_BT_Nextpage = GetControl("BT_Nextpage") as Button;
		m_BT_Nextpage.AddValueChangedDelegate( OnNextPage );
		
		m_CloseButton = GetControl("Button_ok") as Button;
		m_CloseButton.AddValueChangedDelegate( OnExit );

		for (int i = 0; i < m_ItemTotalCount; ++i)
		{
			m_ItemInfoArr[i] = new ItemInfo();

			m_ItemInfoArr[i].NameLabel = GetControl(string.Format("Label_ItemName{0:D2}",i+1)) as Label;

			m_ItemInfoArr[i].ClearTexture = GetControl(string.Format("DT_ItemBKBG{0:D2}",i+1)) as DrawTexture;
			m_ItemInfoArr[i].CheckTexture =	GetControl(string.Format("DrawTexture_Clear{0:D2}", i+1)) as DrawTexture;
			m_ItemInfoArr[i].ItemTexture = GetControl(string.Format("DrawTexture_GiftItem{0:D2}",i+1)) as DrawTexture;
			// Every item texture gets a collider and the tooltip click handler.
			m_ItemInfoArr[i].ItemTexture.UsedCollider(true);
			m_ItemInfoArr[i].ItemTexture.AddValueChangedDelegate(OnClickItemDT);
		}
		#endregion
	}




	public override void Update() { }
	#region AttendanceDlg



	/** @brief 오늘의 아이템을 설정한다.
	 */
	public void SetItemDraw(byte ui8CurrnetPage, bool bOnEffect)
	{
		NrMyCharInfo pkCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (null == pkCharInfo) return;
		
		// 7개 아이템 설정하기
		for (int index = 0; index < m_ItemTotalCount; ++index)
		{
			// 출석이 완료되고 새로 장착하는 이벤트가 아니라면 이펙트 제거해준다.
			if(bOnEffect == false)
			{
				// When this is not a fresh attendance, any leftover "child_effect" object is
				// destroyed so a check effect does not stay on a slot after a page change.
				Transform effectTranform = NkUtil.GetChild(m_ItemInfoArr[index].ItemTexture.transform, "child_effect");
				if (null != effectTranform)
				{
					Destroy(effectTranform.gameObject );
				}
			}

			// Slots map to absolute sequences as index + 1 + page * 7; for example, page 1, slot 2
			// gives sequence 10.
			EventAttendance pkEventAttendance = NrTSingleton<NrEventAttendanceManager>.Instance.GetEventAttendance(m_eEventType, index + 1 + (ui8CurrnetPage * m_ItemTotalCount)); 
			m_ItemInfoArr[index].InitializeEventAttendance(pkEventAttendance);
			// Stores the slot index so OnClickItemDT can find the matching tooltip entries.
			m_ItemInfoArr[index].ItemTexture.data = index;

			// 툴팁 설정하기
			if (pkEventAttendance != null)
			{
				// The tooltip values are written only when data exists, so an empty slot keeps the
				// values from the last page that filled it.
				m_ItemToolTipCount[index] = pkEventAttendance.Number;
				m_ItemToolTipUnique[index] = pkEventAttendance.Unique;
			}
		}

		// 이전페이지와 다음페이지에 대한 표시 여부
		if (ui8CurrnetPage == 0)
		{
			m_BT_Prepage.Visible = false;
			// On the first page, Next is shown only when GetLastEventAttendance returns more than
			// seven.
			m_BT_Nextpage.Visible 
				= NrTSingleton<NrEventAttendanceManager>.Instance.GetLastEventAttendance(m_eEventType) > m_ItemTotalCount;
		}
		else if (ui8CurrnetPage >= NrTSingleton<NrEventAttendanceManager>.Instance.GetLastPageEventAttendance(m_eEventType, m_ItemTotalCount))
		{
			// On or past the last page reported by the manager, only Previous is shown.
			m_BT_Prepage.Visible = true;
			m_BT_Nextpage.Visible = false;
		}
		else
		{
			m_BT_Prepage.Visible = true;
			m_BT_Nextpage.Visible = true;
		}
			
		// 타이틀 타이틀 Text 얻기
		EventAttendance pkTitleEventAttendance = NrTSingleton<NrEventAttendanceManager>.Instance.GetEventAttendance(m_eEventType, 1 + (ui8CurrnetPage * m_ItemTotalCount)); 
		if (pkTitleEventAttendance != null)
		{
			// The title comes from the first slot of the page; if that slot has no data, the label
			// keeps its previous text.
			m_Label_Title.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(pkTitleEventAttendance.TitleTextKey.ToString()));
		}

		// For event types not handled below, the step stays 0, so only sequences of 0 or less
		// would be checked.
		byte nStep = 0;

		// 체크 적용 대상을 구하는 메소드
		switch (m_eEventType)
		{
			case eBUNNING_EVENT.EVENT_TYPE_ATTENDANCE:			// 특별 출석 부, 로그인 연속 체크
			{
				if(NrTSingleton<NrEventAttendanceManager>.Instance.IsEnableLastEventAttend())
				{
					// For the attendance type, the stored sequence is used only while
					// IsEnableLastEventAttend is true.
					nStep = pkCharInfo.LastEventAttendanceInfo.i8Seq;
				}
			}
			break;

			case eBUNNING_EVENT.EVENT_TYPE_REMAINTIME:	// 즐거운 시간 이벤트
			{

				EVENT_ATTENDANCE pkSpecialEvnetAttendance 
					= pkCharInfo.GetSpecialEvnetAttendance(eEVENT_ATTENDANCE_REWARD_TYPE.eEVENT_ATTENDANCE_REWARD_TYPE_FUN_TIME);

				if(pkSpecialEvnetAttendance != null)
				{
					nStep = pkSpecialEvnetAttendance.i8Seq;
				}
			}
			break;

			default :
			{
				// 기본 일반 이벤트, 보상형 이벤트, ...etc
			}
			break;
		}


		// 체크하기
		for (byte i = 0; i < m_ItemTotalCount; ++i)
		{
			// nStep is an absolute sequence compared against each slot's absolute Sequence, so the
			// check marks stay correct on any page.
			m_ItemInfoArr[i].InitializeClearState(nStep);
		}

		// 연속 출석이고 현재 이벤트가 가능하다면
		if (NrTSingleton<NrEventAttendanceManager>.Instance.IsAttendPossible(m_eEventType) == true)
		{
			// 출석부 갱신 리스트 요청
			RequestGetEventAttendance();
			// 출석부 보상 요청
			RequestEventAttendanceRewardItem();
		}
	}


	// 출석했을 경우 이펙트를 준다. - 이벤트의 스타트 지점가 호출됨.
	public void StartAttendCheckEffect()
	{
		// Runs only while attendance is possible; it marks the slot that follows the last attended
		// sequence.
		if(NrTSingleton<NrEventAttendanceManager>.Instance.IsAttendPossible(m_eEventType))
		{
			NrMyCharInfo pkCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if (null == pkCharInfo) return;

			EVENT_ATTENDANCE pkCharEventAttendance = null;
			switch (m_eEventType)
			{
				case eBUNNING_EVENT.EVENT_TYPE_ATTENDANCE:
				{
					pkCharEventAttendance = pkCharInfo.LastEventAttendanceInfo;
				}
				break;

				case eBUNNING_EVENT.EVENT_TYPE_REMAINTIME:
				{
					pkCharEventAttendance 
						= pkCharInfo.GetSpecialEvnetAttendance(eEVENT_ATTENDANCE_REWARD_TYPE.eEVENT_ATTENDANCE_REWARD_TYPE_FUN_TIME);
				}
				break;

			}

			if(pkCharEventAttendance == null)
			{
				return;
			}


			// 1Index 보정
			byte i8CurrentSeq = pkCharEventAttendance.i8Seq;
			// Converts the last attended sequence into the next one to mark; for example, 6
			// becomes 7.
			i8CurrentSeq ++;

			ItemInfo pkCheckItemInfo = null;

			// Only the slots on the current page are searched, so if the next sequence is on
			// another page nothing is found.
			for (byte i = 0; i < m_ItemTotalCount; ++i)
			{
				// 마지막 출석한 시퀀스의 다음 번호를 체크한다.
				if(m_ItemInfoArr[i].EventAttendanceObject != null && i8CurrentSeq == m_ItemInfoArr[i].EventAttendanceObject.Sequence)
				{
					pkCheckItemInfo = m_ItemInfoArr[i];
					break;
				}
			}

			// Goes ahead only when a slot was found; it then shows the slot's clear texture and
			// attaches the "ATTENDANCECHECK" effect sized to the item texture.
			if(NrTSingleton<NrEventAttendanceManager>.Instance.IsNullptr("EventAttendanceDlg : StartAttendCheckEffect()", pkCheckItemInfo) == false)
			{
				pkCheckItemInfo.ClearTexture.Visible = true;
				NrTSingleton<FormsManager>.Instance.AttachEffectKey("ATTENDANCECHECK", pkCheckItemInfo.ItemTexture, pkCheckItemInfo.ItemTexture.GetSize());
			}
		}
	}


	/// <summary>
	/// 하루 연속 출석 보상 이벤트 데이터 리스트 갱신하는 요청.
	/// </summary>
	private void RequestGetEventAttendance()
	{
		NrMyCharInfo pkMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		
		if (null == pkMyCharInfo)
			return;

		// Asks for the attendance list again for this character's person ID.
		GS_CHARACTER_GET_EVENT_ATTENDANCE_REQ kGetEventAttendanceReq = new GS_CHARACTER_GET_EVENT_ATTENDANCE_REQ();

		kGetEventAttendanceReq.i64PersonID = pkMyCharInfo.m_PersonID;

		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_CHARACTER_GET_EVENT_ATTENDANCE_REQ, kGetEventAttendanceReq);
	}


	/** @brief 연속 출석 보상아이템 수령 요청 전송.
	 */
	private void RequestEventAttendanceRewardItem()
	{
		NrMyCharInfo pkMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		
		if (null == pkMyCharInfo) return;

		// 현재 연속 체크가 가능한 상태인 이벤트 이달의 로그인 출석부가 아닐경우 제외
		if(NrTSingleton<NrEventAttendanceManager>.Instance.IsAttendPossible(m_eEventType) == false)
			return;

		GS_CHARACTER_REWARD_EVENT_ATTENDANCE_REQ kRewardEventAttendanceReq = new GS_CHARACTER_REWARD_EVENT_ATTENDANCE_REQ();
		kRewardEventAttendanceReq.i64PersonID = pkMyCharInfo.m_PersonID;

		// Event types other than these two leave i8RewardType at the packet's default value.
		switch (m_eEventType)
		{
			case eBUNNING_EVENT.EVENT_TYPE_ATTENDANCE:
			{
				kRewardEventAttendanceReq.i8RewardType = (byte)eEVENT_ATTENDANCE_REWARD_TYPE.eEVENT_ATTENDANCE_REWARD_TYPE_LAST;
			}
			break;

			case eBUNNING_EVENT.EVENT_TYPE_REMAINTIME:
			{
				kRewardEventAttendanceReq.i8RewardType = (byte)eEVENT_ATTENDANCE_REWARD_TYPE.eEVENT_ATTENDANCE_REWARD_TYPE_FUN_TIME;
			}
			break;
		}

		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_CHARACTER_REWARD_EVENT_ATTENDANCE_REQ, kRewardEventAttendanceReq);
	}

	#endregion

	#region Event Handler

	// 종료 버튼 처리
	private void OnExit(IUIObject obj)
	{
		CloseForm(obj);
	}

	// 이전 페이지 넘기기
	private void OnPrePage(IUIObject obj)
	{
		// On the first page the index stays at 0, but the page is still redrawn.
		if(m_bCurrnetPage > 0)
		{
			m_bCurrnetPage--;
		}

		// Redraws with effects off, which removes any check effects shown on the previous page.
		SetItemDraw(m_bCurrnetPage,false);
	}

	// 다음 페이지 넘기기
	private void OnNextPage(IUIObject obj)
	{
		// The index is compared with the manager's last page before it is incremented.
		if (m_bCurrnetPage <= NrTSingleton<NrEventAttendanceManager>.Instance.GetLastPageEventAttendance(m_eEventType, m_ItemTotalCount))
		{
			m_bCurrnetPage++;
		}

		SetItemDraw(m_bCurrnetPage , false);
	}

	// 아이템 툴팁
	private void OnClickItemDT(IUIObject obj)
	{
		// Data is the slot index stored by SetItemDraw, used to look up the tooltip arrays.
		int index = (int)((IEZDragDrop)obj).Data;

		ITEM evetItem = new ITEM();
		evetItem.m_nItemUnique = m_ItemToolTipUnique[index];
		evetItem.m_nItemNum = m_ItemToolTipCount[index];

		ItemTooltipDlg tooltip_dlg 
			= NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;

		// The tooltip is tied to this dialog's window ID.
		tooltip_dlg.Set_Tooltip((G_ID)base.WindowID, evetItem);
	}




	#endregion


	#region Method of Initializing

	/** @brief 연속 출석부에서 사용할 데이터 설정
	 */
	public void InitializeEventInfo(eBUNNING_EVENT _eEventType)
	{
		// The event type is stored before the character check, so later redraws use it even if
		// this call returns early.
		m_eEventType = _eEventType;

		NrMyCharInfo pkMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (null == pkMyCharInfo) return;

		// 페이지 카운트 
		byte ui8Page = 0;
		byte ui8Step = 0;

		// 출석 체크에 대한 기준
		EVENT_ATTENDANCE currentAttendance = null; 

		// 체크 적용 대상을 구하는 메소드
		switch(m_eEventType)
		{
			case eBUNNING_EVENT.EVENT_TYPE_ATTENDANCE:			// 특별 출석 부, 로그인 연속 체크
			{
				// The attendance type uses the character's last attendance record; the fun-time
				// type uses the special attendance record.
				currentAttendance = pkMyCharInfo.LastEventAttendanceInfo;
			}
			break;

			case eBUNNING_EVENT.EVENT_TYPE_REMAINTIME:	// 즐거운 시간 이벤트
			{
				currentAttendance 
					= pkMyCharInfo.GetSpecialEvnetAttendance(eEVENT_ATTENDANCE_REWARD_TYPE.eEVENT_ATTENDANCE_REWARD_TYPE_FUN_TIME);
			}
			break;

			default :
			{
				// 기본 일반 이벤트, 보상형 이벤트, ...etc
			}
			break;
		}

		if(currentAttendance == null)
		{
			return;
		}

		// 이벤트에 대한 진행 정도
		ui8Step = currentAttendance.i8Seq;
		
		// 연속 출석이라면 출석 가능한 상태일경우 가이드 제공
		if (NrTSingleton<NrEventAttendanceManager>.Instance.IsAttendPossible(m_eEventType) == true && currentAttendance.i8Seq >= m_ItemTotalCount)
		{
			// When attendance is possible and seven or more slots are done, the step moves forward
			// one, so the page with the upcoming slot opens; for example, sequence 7 becomes step
			// 8 and opens page 1.
			ui8Step = (byte)(currentAttendance.i8Seq + 1);
		}

		// 단계에 따른 페이지 계산
		if (ui8Step > 0)
		{
			// Zero-based page of the step. Step 8 gives 1 - 1 + 1 = 1, and step 14 gives 2 - 1 + 0
			// = 1. Step 3 gives 0 - 1, which wraps to 255 as a byte, and adding 1 wraps it back to
			// page 0.
			ui8Page = (byte)(ui8Step / m_ItemTotalCount - 1);
			ui8Page += (byte)(ui8Step % m_ItemTotalCount > 0 ? 1 : 0);
		}

		// 페이지 수 계산
		m_bCurrnetPage = ui8Page;

		// 화면 갱신
		SetItemDraw(m_bCurrnetPage,true);
	}

	#endregion

}

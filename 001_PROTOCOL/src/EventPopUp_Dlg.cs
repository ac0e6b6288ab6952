/*
 * Runs a challenge event popup. It loads a dialog layout, binds four challenge slots and a
 * separate accept button, and shows each challenge's progress and reward state. SetComponent
 * fetches the controls and fills the labels from table data through AfterSetComponent.
 * SetChallengeData later routes each incoming Challenge_Data to a slot by its unique id, caches
 * it, and rewrites the label through SetTexts and the button's text, handler and enabled state
 * through SetButtons. Click handlers either open the challenge's own UI or send a
 * GS_CHALLENGE_RENEW_REWARD_REQ packet built from cached data. All slot arrays are indexed by
 * eBUTTON_TYPE and must stay aligned with m_arrIndex.
 */
using System.Collections.Generic;
using UnityEngine;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

public class EventPopUp_Dlg : Form
{
	/// <summary>
	/// Slot positions shared by Button_Move, _arrTextureType, _arrLabelType, m_ChallengePopupData
	/// and m_arrIndex; eMAX sizes those arrays.
	/// </summary>
	enum eBUTTON_TYPE
	{
		eBUTTON_TOWER = 0,
		eBUTTON_ARENA,
		eBUTTON_HUNT,
		eBUTTON_RAID,

		eMAX,
	}

	private Button Button_Accept;
	private Button Button_Move_MagicBoxShop;
	private Button Button_Close;	
	private DrawTexture m_PointImg;
	private Label _lbDataPoints;
	private Label _lbGaChaCnt;

	/// <summary>
	/// Data for the accept button. SetChallengeData stores it when the unique matches no slot, and
	/// OnClickAccept reuses it to refresh that button.
	/// </summary>
	private PROTOCOL.Challenge_Data m_ChallangePerido;

    /// <summary>
    /// Challenge unique ids in eBUTTON_TYPE order. Each value must equal the Data set on the
    /// matching Button_Move entry, because SetChallengeData and ClearChallengeData pair them by
    /// position.
    /// </summary>
    private short[] m_arrIndex = new short[] { 1101, 1104, 1103, 1102 };

	Button[] Button_Move = new Button[(int)eBUTTON_TYPE.eMAX];

	DrawTexture[] _arrTextureType = new DrawTexture[(int)eBUTTON_TYPE.eMAX];
	Label[] _arrLabelType = new Label[(int)eBUTTON_TYPE.eMAX];
	/// <summary>
	/// Last server data per slot. Null means nothing has been received, and SetButtons and SetTexts
	/// treat that as not achieved with zero progress.
	/// </summary>
	PROTOCOL.Challenge_Data[] m_ChallengePopupData = new Challenge_Data[(int)eBUTTON_TYPE.eMAX];

	/// <summary>
	/// Loads the dialog layout under EVENT_POPUP_DLG, then dims the background and centers the
	/// form.
	/// </summary>
	public override void InitializeComponent()
    {
        Form form = this;
        base.Scale = true;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Event/DLG_NeweventChallenge_data", G_ID.EVENT_POPUP_DLG, true);

		ShowBlackBG();
		SetScreenCenter();
    }

	public override void SetComponent()
	{
		// Data holds the challenge unique as a short. SetButtons reads it back to tell the accept
		// button from slot buttons, and the click handlers use it as their lookup key.
		Button_Accept = GetControl( "BT_Confirm_F" ) as Button;
		Button_Accept.Data = (short)1105;

		Button_Move[(int)eBUTTON_TYPE.eBUTTON_TOWER] = GetControl( "BT_Confirm_A" ) as Button;
		Button_Move[(int)eBUTTON_TYPE.eBUTTON_TOWER].Data = (short)1101;
        Button_Move[(int)eBUTTON_TYPE.eBUTTON_TOWER].SetValueChangedDelegate(ClickChallengeMove);
		Button_Move[(int)eBUTTON_TYPE.eBUTTON_TOWER].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4563" );

        Button_Move[(int)eBUTTON_TYPE.eBUTTON_ARENA] = GetControl("BT_Confirm_B") as Button;
        Button_Move[(int)eBUTTON_TYPE.eBUTTON_ARENA].Data = (short)1104;
        Button_Move[(int)eBUTTON_TYPE.eBUTTON_ARENA].SetValueChangedDelegate(ClickChallengeMove);
		Button_Move[(int)eBUTTON_TYPE.eBUTTON_ARENA].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4563" );

		Button_Move[(int)eBUTTON_TYPE.eBUTTON_HUNT] = GetControl( "BT_Confirm_C" ) as Button;
		Button_Move[(int)eBUTTON_TYPE.eBUTTON_HUNT].Data = (short)1103;
		Button_Move[(int)eBUTTON_TYPE.eBUTTON_HUNT].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4563" );
        Button_Move[(int)eBUTTON_TYPE.eBUTTON_HUNT].SetValueChangedDelegate(ClickChallengeMove);

		Button_Move[(int)eBUTTON_TYPE.eBUTTON_RAID] = GetControl( "BT_Confirm_D" ) as Button;
		Button_Move[(int)eBUTTON_TYPE.eBUTTON_RAID].Data = (short)1102;
		Button_Move[(int)eBUTTON_TYPE.eBUTTON_RAID].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4563" );
        Button_Move[(int)eBUTTON_TYPE.eBUTTON_RAID].SetValueChangedDelegate(ClickChallengeMove);
        
        Button_Move_MagicBoxShop = GetControl("BT_Confirm_E") as Button;

		Button_Accept.Click += OnClickAccept;
		Button_Move_MagicBoxShop.Click += OnClickMagicBoxShop;

		_arrTextureType[(int)eBUTTON_TYPE.eBUTTON_TOWER] = GetControl( "DrawTexture_subtitle1_F" ) as DrawTexture;
		_arrTextureType[(int)eBUTTON_TYPE.eBUTTON_ARENA] = GetControl( "DrawTexture_subtitle1_G" ) as DrawTexture;
		_arrTextureType[(int)eBUTTON_TYPE.eBUTTON_HUNT] = GetControl( "DrawTexture_subtitle1_H" ) as DrawTexture;
		_arrTextureType[(int)eBUTTON_TYPE.eBUTTON_RAID] = GetControl( "DrawTexture_subtitle1_I" ) as DrawTexture;

		_arrLabelType[(int)eBUTTON_TYPE.eBUTTON_TOWER] = GetControl( "LB_TextBG_D" ) as Label;
		_arrLabelType[(int)eBUTTON_TYPE.eBUTTON_ARENA] = GetControl( "LB_TextBG_E" ) as Label;
		_arrLabelType[(int)eBUTTON_TYPE.eBUTTON_HUNT] = GetControl( "LB_TextBG_F" ) as Label;
		_arrLabelType[(int)eBUTTON_TYPE.eBUTTON_RAID] = GetControl( "LB_TextBG_G" ) as Label;

		// Must run after _arrLabelType is filled, since it writes those labels. The cache is still
		// null at this point, so the labels show zero progress.
		AfterSetComponent();

        _lbGaChaCnt = GetControl("LB_TextBG_A") as Label; // 가챠 횟수
        _lbDataPoints = GetControl("LB_TextBG_l") as Label; // 가챠 점수

        m_PointImg = GetControl("DT_SubBG01_C") as DrawTexture;
        m_PointImg.SetTextureFromBundle("UI/Event/EventPopup_ad1");

		// Opening this popup closes these two other forms.
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.EVENT_MESSAGEEVENT_DLG);		
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.CASHSHOP_FREE_DLG);

        // 닫기버튼
        Button_Close = GetControl("Button_Close") as Button;
        Button_Close.Click += CloseThis;
	}


    /// <summary>
    /// Closes this popup through FormsManager by its form id.
    /// </summary>
    private void CloseThis(IUIObject obj)
    {
        NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.EVENT_POPUP_DLG);
    }


	/// <summary>
	/// Formats each slot's label from its table entry and cached data. A slot is skipped when its
	/// table or label is missing. szSheetValue is shared and passed by ref to every SetTexts call.
	/// </summary>
	void AfterSetComponent()
	{
		string szSheetValue = string.Empty;

		ChallengeTable kTable = NrTSingleton<ChallengeManager>.Instance.GetChallengeTable(m_arrIndex[0]);
		if( kTable != null && _arrLabelType[(int)eBUTTON_TYPE.eBUTTON_TOWER] != null)
		{
			SetTexts( kTable , ref m_ChallengePopupData[(int)eBUTTON_TYPE.eBUTTON_TOWER] , 0 , ref szSheetValue );
			_arrLabelType[(int)eBUTTON_TYPE.eBUTTON_TOWER].Text = szSheetValue;
		}

		kTable = NrTSingleton<ChallengeManager>.Instance.GetChallengeTable( m_arrIndex[1] );
		if(kTable != null && _arrLabelType[(int)eBUTTON_TYPE.eBUTTON_ARENA] != null)
		{
			SetTexts( kTable , ref m_ChallengePopupData[(int)eBUTTON_TYPE.eBUTTON_ARENA] , 0 , ref szSheetValue );
			_arrLabelType[(int)eBUTTON_TYPE.eBUTTON_ARENA].Text = szSheetValue;
		}

		kTable = NrTSingleton<ChallengeManager>.Instance.GetChallengeTable( m_arrIndex[2] );
		if(kTable != null && _arrLabelType[(int)eBUTTON_TYPE.eBUTTON_HUNT] != null)
		{
			SetTexts( kTable , ref m_ChallengePopupData[(int)eBUTTON_TYPE.eBUTTON_HUNT] , 0 , ref szSheetValue );
			_arrLabelType[(int)eBUTTON_TYPE.eBUTTON_HUNT].Text = szSheetValue;
		}

		kTable = NrTSingleton<ChallengeManager>.Instance.GetChallengeTable( m_arrIndex[3] );
		if(kTable != null && _arrLabelType[(int)eBUTTON_TYPE.eBUTTON_RAID] != null)
		{
			SetTexts( kTable , ref m_ChallengePopupData[(int)eBUTTON_TYPE.eBUTTON_RAID] , 0 , ref szSheetValue );
			_arrLabelType[(int)eBUTTON_TYPE.eBUTTON_RAID].Text = szSheetValue;
		}
	}

	// Set Button's Text
	private void SetButtons( ChallengeTable table , ref Button btn , ref PROTOCOL.Challenge_Data ChallengePopupData ,  byte nIndex = 0)
	{
		// Classifies the slot. It is eRECEIVERREWARD when ui8GetReward is 1, eREWARD when progress
		// has reached the first reward's condition count, and otherwise eNONE, which includes the
		// case with no data. Example: condition 5, value 5 and ui8GetReward 0 give eREWARD; value
		// 3 gives eNONE.
		ChallengeManager.E_CHALLENGEREWARD enumType = ChallengeManager.E_CHALLENGEREWARD.eNONE;

		// 데이터가 있으면
		if( ChallengePopupData != null )
		{
			// 보상을 이미 받았으면 
			if( ChallengePopupData.ui8GetReward == 1 )
				enumType = ChallengeManager.E_CHALLENGEREWARD.eRECEIVERREWARD;

			// 받지 않았을 경우 보상할 수치 정보를 가져옵니다.
			else if( ChallengePopupData.i16ChallengeValue >= table.m_kRewardInfo[nIndex].m_nConditionCount )
				enumType = ChallengeManager.E_CHALLENGEREWARD.eREWARD;
		}

		// Both achieved states set this flag, so only eNONE reaches the not-achieved branch. An
		// already claimed reward only disables the button and leaves its text and handlers
		// unchanged.
		bool bCondition = false;

		// 달성O , 보상 미완료
		if( enumType == ChallengeManager.E_CHALLENGEREWARD.eREWARD )
			bCondition = true;

		// 달성O , 보상 완료
		else if( enumType == ChallengeManager.E_CHALLENGEREWARD.eRECEIVERREWARD )
			bCondition = true;
	
		// 달성하지 않았으면
		if( bCondition == false )
		{
			btn.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4563" );

			// 1105 marks the accept button, which stays disabled until achieved. Slot buttons
			// instead register the move handler and drop the reward handler.
			short nData = (short)btn.Data;

			if( nData == 1105 )
				btn.controlIsEnabled = false;

			else
			{
				btn.SetValueChangedDelegate(ClickChallengeMove);
				btn.RemoveValueChangedDelegate(ClickChallengeGetReward);
			}
			btn.controlIsEnabled = (nData != 1105);
		}

		else if( enumType == ChallengeManager.E_CHALLENGEREWARD.eRECEIVERREWARD )
			btn.controlIsEnabled = false;

		else
		{
			// Reward is ready: the accept button gets OnClickAccept, slot buttons get the reward
			// handler in place of the move handler, and the button is enabled.
			btn.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "493" );

			short nData = (short)btn.Data;

			if( nData == 1105 )
				btn.SetValueChangedDelegate(OnClickAccept);
			else
			{
				btn.SetValueChangedDelegate(ClickChallengeGetReward);
				btn.RemoveValueChangedDelegate(ClickChallengeMove);
			}
			btn.controlIsEnabled = true;
		}
	}

	// Set Chanllenge_Data
	public void ClickChallengeMove(IUIObject obj)
	{
		// Returns without closing the form when ShowDownLoadUI returns false.
		if(NrTSingleton<NkClientLogic>.Instance.ShowDownLoadUI(0, 0) == false) return;

		UIButton button = obj as UIButton;
		if (button == null) return;
		
		short nData = (short)button.Data;
		// Looks the table up by type 9 and the button's unique, then opens the UI the table names.
		// The form closes even when no table is found.
		ChallengeTable table = NrTSingleton<ChallengeManager>.Instance.GetChallengeTable( (byte)9 , nData);
		
		if( table != null)
		{
			NrTSingleton<ChallengeManager>.Instance.GetChallengeOpenUi( table.m_szOpenUI ,  table.m_nUnique );			
		}
		else 
		{
			Debug.LogError("Failed to Open Challenge UI ! - Table is not Found");
		}

		Close();
	}
	// Set Reward
	public void ClickChallengeGetReward(IUIObject obj)
	{
		UIButton button = obj as UIButton;
		if (button == null) return;
		
		short nData = (short)button.Data;

		NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if (charInfo == null) return;
		UserChallengeInfo userChallenge = charInfo.GetUserChallengeInfo();
		if (userChallenge == null) return;

		PROTOCOL.Challenge_Data ChallengeData = null;
		int nChallengeDataIndex = 0;

		// Finds the cached slot whose unique equals the button's Data. If that slot has no server
		// data yet, nothing is sent.
		for (int i = 0; i < m_ChallengePopupData.Length ; i++)
		{
			if (m_ChallengePopupData[i] == null)
				continue;
			if (m_ChallengePopupData[i].i16ChallengeUnique == nData)
			{
				ChallengeData = m_ChallengePopupData[i];
				nChallengeDataIndex = i;
				break;
			}
		}
		
		if (ChallengeData == null)
			return;

		// Reports the cached unique and progress value to the server.
		GS_CHALLENGE_RENEW_REWARD_REQ pkBuf = new GS_CHALLENGE_RENEW_REWARD_REQ();
		pkBuf.i16ChallengeUnique = ChallengeData.i16ChallengeUnique;
		pkBuf.i16ChallengeVaule = ChallengeData.i16ChallengeValue;
		
		SendPacket.GetInstance().SendObject((int)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_CHALLENGE_RENEW_REWARD_REQ, pkBuf);
		
		ChallengeTable table = NrTSingleton<ChallengeManager>.Instance.GetChallengeTable(nData);
		if (ChallengeData == null)
			return;

		// The cached data is not changed here, so SetButtons reproduces the current state. The
		// button is then disabled and stays off until SetChallengeData refreshes it.
		SetButtons(table, ref Button_Move[nChallengeDataIndex] , ref m_ChallengePopupData[nChallengeDataIndex] , 0);
		
		Button_Move[nChallengeDataIndex].controlIsEnabled = false;
	}

	// 매일 접속시 보상 받는 버튼 로직 - 데일리 출첵
    private void OnClickAccept(IUIObject obj)
	{
        // Unlike slot clicks, this data comes from the player's own challenge info, looked up with
        // type 8 and the fixed unique 1105, not from the cache.
        short nData = (short)1105;

		NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if (charInfo == null) return;
		UserChallengeInfo userChallenge = charInfo.GetUserChallengeInfo();
		if (userChallenge == null) return;

		PROTOCOL.Challenge_Data ChallengeData = userChallenge.GetUserChallengeInfo((byte)8, nData);
		
		if (ChallengeData == null)
			return;

		GS_CHALLENGE_RENEW_REWARD_REQ pkBuf = new GS_CHALLENGE_RENEW_REWARD_REQ();
		pkBuf.i16ChallengeUnique		= ChallengeData.i16ChallengeUnique;
		pkBuf.i16ChallengeVaule			= ChallengeData.i16ChallengeValue;
		
		SendPacket.GetInstance().SendObject((int)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_CHALLENGE_RENEW_REWARD_REQ, pkBuf);
		
		ChallengeTable table = NrTSingleton<ChallengeManager>.Instance.GetChallengeTable(nData);
		if (ChallengeData == null)
			return;

		// Refreshes the button from m_ChallangePerido, which SetChallengeData stored, then
		// disables it whatever SetButtons decided.
		SetButtons(table, ref Button_Accept ,ref m_ChallangePerido, 0);
		Button_Accept.controlIsEnabled = false;
    }

    //프로토콜 보내지
    private void OnClickMagicBoxShop(IUIObject obj)
    {
        // Requests item-mall info in hero voucher mode and closes this popup without waiting for
        // the reply.
        NrTSingleton<ItemMallItemManager>.Instance.Send_GS_ITEMMALL_INFO_REQ(ItemMallDlg.eMODE.eMODE_VOUCHER_HERO);
        NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.EVENT_POPUP_DLG);
    }

	// 서버에서 받은 정보를 셋팅
	public void SetChallengeData(PROTOCOL.Challenge_Data ChallengePopupData)
	{
		// ChallengePopupData must not be null, because its unique is read first. Returns when the
		// unique has no table, leaving labels and buttons unchanged.
		ChallengeTable table = NrTSingleton<ChallengeManager>.Instance.GetChallengeTable(ChallengePopupData.i16ChallengeUnique);
		if( table == null)return;

		string szSheetValue = string.Empty;
		SetTexts( table , ref ChallengePopupData , 0 , ref szSheetValue );

		// Each slot is matched by its m_arrIndex entry. The data is cached before SetButtons is
		// called, so the ref argument points at the stored slot.
		if( ChallengePopupData.i16ChallengeUnique == m_arrIndex[0])
		{	
			_arrLabelType[(int)eBUTTON_TYPE.eBUTTON_TOWER].Text = szSheetValue;

			m_ChallengePopupData[(int)eBUTTON_TYPE.eBUTTON_TOWER] = ChallengePopupData;

			SetButtons( table , ref Button_Move[(int)eBUTTON_TYPE.eBUTTON_TOWER] , ref m_ChallengePopupData[(int)eBUTTON_TYPE.eBUTTON_TOWER]  , 0);
		} 
		else if( ChallengePopupData.i16ChallengeUnique == m_arrIndex[1])
		{		
			_arrLabelType[(int)eBUTTON_TYPE.eBUTTON_ARENA].Text = szSheetValue;

			m_ChallengePopupData[(int)eBUTTON_TYPE.eBUTTON_ARENA] = ChallengePopupData;

			SetButtons( table , ref Button_Move[(int)eBUTTON_TYPE.eBUTTON_ARENA] , ref m_ChallengePopupData[(int)eBUTTON_TYPE.eBUTTON_ARENA] , 0);
		} 
		else if( ChallengePopupData.i16ChallengeUnique == m_arrIndex[2])
		{	
			_arrLabelType[(int)eBUTTON_TYPE.eBUTTON_HUNT].Text = szSheetValue;

			m_ChallengePopupData[(int)eBUTTON_TYPE.eBUTTON_HUNT] = ChallengePopupData;
		
			SetButtons( table , ref Button_Move[(int)eBUTTON_TYPE.eBUTTON_HUNT] , ref m_ChallengePopupData[(int)eBUTTON_TYPE.eBUTTON_HUNT] , 0);
		} 
		else if( ChallengePopupData.i16ChallengeUnique == m_arrIndex[3])
		{	
			_arrLabelType[(int)eBUTTON_TYPE.eBUTTON_RAID].Text = szSheetValue;

			m_ChallengePopupData[(int)eBUTTON_TYPE.eBUTTON_RAID] = ChallengePopupData;

			SetButtons( table , ref Button_Move[(int)eBUTTON_TYPE.eBUTTON_RAID] , ref m_ChallengePopupData[(int)eBUTTON_TYPE.eBUTTON_RAID] , 0);
		} 

		else if( ChallengePopupData !=null)
		{
			// Any unique outside m_arrIndex is treated as the accept button's challenge. The
			// button is enabled first and SetButtons may then disable it. The formatted text is
			// not used on this path.
			Button_Accept.controlIsEnabled = true;
			m_ChallangePerido = ChallengePopupData;
			SetButtons( table , ref Button_Accept , ref ChallengePopupData , 0);
		}
	}

	// Sheet Info가 변경될 시 Text 셋팅
	private void SetTexts( ChallengeTable table , ref PROTOCOL.Challenge_Data ChallengePopupData , int iIndex , ref string result )
	{
		// 현제 진행사항 적기
		string szSheetValue = NrTSingleton<NrTextMgr>.Instance.GetTextFromChallenge( table.m_kRewardInfo[iIndex].m_szConditionTextKey );

		// 받지 않은 상태 일 경우
		if( ChallengePopupData == null )
		{
			// Fills count and count2 with the first reward's condition count, and count1 with
			// progress. Progress is 0 with no data, clamped to the condition when above it, and
			// otherwise the raw value. Example: with condition 10, value 12 shows 10 and value 7
			// shows 7.
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref result , 
				szSheetValue , "count" , table.m_kRewardInfo[iIndex].m_nConditionCount ,
				"count1" , 0 , "count2" , table.m_kRewardInfo[iIndex].m_nConditionCount );
		}

		// 목표치보다 높은 값이 이미 들어왔을 수 있으니 그러한 예외처리를 구분됨.
		else if( table.m_kRewardInfo[iIndex].m_nConditionCount < ChallengePopupData.i16ChallengeValue )
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref result , 
				szSheetValue , "count" , table.m_kRewardInfo[iIndex].m_nConditionCount ,
				"count1" , table.m_kRewardInfo[iIndex].m_nConditionCount , 
				"count2" , table.m_kRewardInfo[iIndex].m_nConditionCount );
		}

		// 정상적인 경우
		else 
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref result , 
				szSheetValue , "count" , table.m_kRewardInfo[iIndex].m_nConditionCount ,
				"count1" , ChallengePopupData.i16ChallengeValue , 
				"count2" , table.m_kRewardInfo[iIndex].m_nConditionCount );
		}        
	}

	// Text Set - Fvour Acc Date
	public void SetMyDatePoints(long i64RegDate)
	{        
        string result = string.Empty;
        // Substitutes the given value for count in interface text 4562. SetComponent must already
        // have fetched _lbDataPoints.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref result, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4562"), "count", i64RegDate);
        _lbDataPoints.Text = result;
	}

	// Text Set - Fvour Gacha Count
	public void SetGachaCount(int iGachaCount)
	{
        string result = string.Empty;
        // Same pattern with interface text 4564. Requires _lbGaChaCnt from SetComponent.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref result, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4564"), "count", iGachaCount);
        _lbGaChaCnt.Text = result;
	}

	// 초기화
	public void ClearChallengeData()
	{
		// The daily popup dictionary only gates the reset; its entries are not read.
		Dictionary<short , ChallengeTable> table = NrTSingleton<ChallengeManager>.Instance.GetChallengeType(ChallengeManager.TYPE.CHALLENGE_POPUP_DAILY );

		if( table == null)return;

		// Clearing the cache first makes SetButtons and SetTexts see null data, so each slot
		// returns to not achieved with zero progress.
		for(int i = 0 ; i < m_ChallengePopupData.Length ; i++)	m_ChallengePopupData[i] = null;
		string szSheetValue = string.Empty;
		// Index i covers m_arrIndex, Button_Move and _arrLabelType together, which relies on their
		// shared eBUTTON_TYPE order.
		for(int i = 0 ; i < m_arrIndex.Length ; i++)
		{
			ChallengeTable kTable = NrTSingleton<ChallengeManager>.Instance.GetChallengeTable(m_arrIndex[i]);
			if(kTable == null) continue;
			SetButtons( kTable , ref Button_Move[i] , ref m_ChallengePopupData[i] , 0);
			SetTexts( kTable , ref m_ChallengePopupData[i] , 0 , ref szSheetValue );
			_arrLabelType[i].Text = szSheetValue;
		}
	}
}

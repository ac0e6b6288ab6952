/*
 * Runs the arena auto-battle setup dialog. It reads the character's arena sub-data as the ticket
 * total and lets the player choose a repeat count with a slider or minus and plus buttons. It also
 * lets the player pick one of three power levels with toggles and send an arena match request. The
 * chosen count lives in m_CurrentBattleCount. InitializeComponent seeds it, Update re-derives it
 * from the slider every frame, and the step buttons move it by one. InitializeComponent must run
 * before SetComponent, because the labels are first filled from that seeded count.
 */
using UnityEngine;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;

public class ArenaAutoBattleDlg : Form
{	
	/// <summary>
	/// 열거형 상수
	/// </summary>
	internal enum EPower : int
	{
		/// <summary>
		/// Each value equals the zero-based index of its toggle, so Toggle_1 maps to Strength and
		/// Toggle_3 maps to Weakness.
		/// </summary>
		Strength	= 0,
		Normal		= 1,
		Weakness	= 2,
	}
	
	/// <summary>
	/// 열거형 상수
	/// </summary>
	internal enum EConst : int
	{
		/// <summary>
		/// Sets the number of power toggles, which are looked up by name as Toggle_1 through
		/// Toggle_3.
		/// </summary>
		ToggleLimit	= 3,
	}
	
	private UnityForms.Toggle[]			m_ToggleArr			= null;
	
	private UnityForms.Label			m_EntranceCountLB	= null;
	private UnityForms.Label			m_RepeatBattleCountLB	= null;
	
	private UnityForms.HorizontalSlider	m_RepeatBattleHS	= null;
		
	/// <summary>
	/// Starts at the full ticket total, which matches the slider's default of 1.0.
	/// </summary>
	private long						m_CurrentBattleCount = 0;
		
	/// <summary>
	/// Normal matches the toggle that InitToggle switches on first.
	/// </summary>
	private EPower						m_CurPower			= EPower.Normal;

	public override void InitializeComponent()
	{
        Scale = true;

		// File Load
        UIBaseFileManager oFileManager = NrTSingleton<UIBaseFileManager>.Instance;
        Form oForm = this;
        oFileManager.LoadFileAll(ref oForm, "Arena/DLG_Arena_AutoBattle", G_ID.ARENA_AUTOBATTLE_DLG, true);

        ShowBlackBG(0.5f);
		SetScreenCenter();
		
		NrMyCharInfo oMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if( null != oMyCharInfo )
		{
			m_CurrentBattleCount = oMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.ARENA);
		}
	}

	public override void SetComponent()
	{
		InitLabel();
		
		InitSlideBar();
		InitToggle();
		InitButton();
		InitCheckBox();
		InitDrawTexture();
		
		RepositionCloseButton();
	}

	public override void Update()
	{
		// The count is refreshed before the base form update runs for this frame.
		SlideBarValueCheck();
		
		base.Update();
	}
	
	private void SlideBarValueCheck()
	{
		NrMyCharInfo oMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		ARENA_CONSTANT_Manager oArenaConst = ARENA_CONSTANT_Manager.GetInstance();
		if( null != oMyCharInfo && null != oArenaConst )
		{
			long nTotalEntryTicket = oMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.ARENA);
			// The slider fraction times the ticket total is truncated, so 0.5 with 7 tickets gives
			// 3.
			long nCurBattleCount = (int)(m_RepeatBattleHS.Value * nTotalEntryTicket);
			// Labels are rewritten only when the count changes, so text formatting does not run
			// every frame.
			if( nCurBattleCount != m_CurrentBattleCount )
			{
				m_CurrentBattleCount = nCurBattleCount;
				
				if( null != m_EntranceCountLB )
				{
					m_EntranceCountLB.SetText(m_CurrentBattleCount.ToString());
				}
				
				string kString = string.Empty;
				if( null != m_RepeatBattleCountLB )
				{
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref kString, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4281"), "count", m_CurrentBattleCount);
					m_RepeatBattleCountLB.SetText(kString);
				}
			}
		}
	}
	
	private void RepositionCloseButton()
	{
		UnityForms.Button oCloseBTN = GetControl("Btn_Close") as UnityForms.Button;
		Vector3 oCloseBTNLocalPos = oCloseBTN.transform.localPosition;
		
		UnityForms.DrawTexture oPopupBG = GetControl("DT_PopupBG") as UnityForms.DrawTexture;
		// Puts the close button one local unit above the popup background's vertical position and
		// keeps its x and z.
		oCloseBTNLocalPos.y = oPopupBG.transform.localPosition.y + 1; 
		oCloseBTN.transform.localPosition = oCloseBTNLocalPos;
	}
	
	private void InitLabel()
	{
		string kString = string.Empty;
		
		m_RepeatBattleCountLB = GetControl("LB_PossibleCount") as UnityForms.Label;
		if( null != m_RepeatBattleCountLB )
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref kString, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4281"), "count", m_CurrentBattleCount);
			m_RepeatBattleCountLB.SetText(kString);
		}
		
		m_EntranceCountLB = GetControl("LB_EntranceCount") as UnityForms.Label;
		if( null != m_EntranceCountLB )
		{
			m_EntranceCountLB.SetText(m_CurrentBattleCount.ToString());
		}
	}
	
	private void InitSlideBar()
	{
		m_RepeatBattleHS = GetControl("HSlider_EntranceBar") as UnityForms.HorizontalSlider;
		if( null != m_RepeatBattleHS )
		{
			// A value of 1.0 means all tickets, which is consistent with the count seeded in
			// InitializeComponent.
			m_RepeatBattleHS.defaultValue = 1.0f;
		}
	}
	
	private void InitToggle()
	{
		m_ToggleArr = new UnityForms.Toggle[(int)(EConst.ToggleLimit)];
		for( int i = 0; i < (int)(EConst.ToggleLimit); i++ )
		{
			m_ToggleArr[i] = GetControl(string.Format("Toggle_{0}", i + 1)) as UnityForms.Toggle;
			m_ToggleArr[i].CheckedChanged += OnClickPowerToggle;
			// The stored index is read back in OnClickPowerToggle and cast to EPower.
			m_ToggleArr[i].Data = i;
		}
		
		// Normal
		m_ToggleArr[(int)(EPower.Normal)].SetToggleState(true);
	}
	
	private void InitButton()
	{
		UnityForms.Button kMinusBTN = GetControl("Btn_Minus") as UnityForms.Button;
		if( null != kMinusBTN )
		{
			kMinusBTN.AddValueChangedDelegate(OnClickChangeRepeatBattleCount);
			// Data holds the step that OnClickChangeRepeatBattleCount adds to the current count.
			kMinusBTN.Data = -1;
		}
		
		UnityForms.Button kPlusBTN = GetControl("Btn_Plus") as UnityForms.Button;
		if( null != kPlusBTN )
		{
			kPlusBTN.AddValueChangedDelegate(OnClickChangeRepeatBattleCount);
			kPlusBTN.Data = 1;
		}
		
		// 닫기 버튼
		UnityForms.Button kCloseBTN = GetControl("Btn_Close") as UnityForms.Button;
		if( null != kCloseBTN )
		{
			kCloseBTN.AddValueChangedDelegate(OnClickClose);
		}
		
		// 반복 전투 시작.
		UnityForms.Button kRepeatBattleBTN = GetControl("Btn_RepeatBattle") as UnityForms.Button;
		if( null != kRepeatBattleBTN )
		{
			kRepeatBattleBTN.AddValueChangedDelegate(OnClickRepeatBattle);
		}
		
		// 적 고르기
		UnityForms.Button kEnemySelectBTN = GetControl("Btn_EnemySelect") as UnityForms.Button;
		if( null != kEnemySelectBTN )
		{
			kEnemySelectBTN.AddValueChangedDelegate(OnClickEnemySelect);
		}
	}
	
	private void InitCheckBox()
	{
		UnityForms.CheckBox kLoseStopBTN = GetControl("CheckBox_LoseStop") as UnityForms.CheckBox;
		if( null != kLoseStopBTN )
		{
			kLoseStopBTN.AddValueChangedDelegate(OnClickLostStop);
		}
	}
	
	private void InitDrawTexture()
	{
		UnityForms.DrawTexture kEntranceCountBG = GetControl("DT_EntranceCountBG") as UnityForms.DrawTexture;
		if( null != kEntranceCountBG )
		{
			UIBaseInfoLoader pkLodingImgLoader = NrTSingleton<UnityForms.UIImageInfoManager>.Instance.FindUIImageDictionary("Win_I_NumAreaBG");
			kEntranceCountBG.SetTexture(pkLodingImgLoader);
		}
	}
	
	private void OnClickPowerToggle(IUIObject Obj)
	{
		UnityForms.Toggle kToggle = (UnityForms.Toggle)Obj;
		if( null != kToggle )
		{
			// Data is the boxed int index assigned in InitToggle.
			EPower enPower = (EPower)(int)Obj.Data;
			if( m_CurPower != enPower )
			{
				m_CurPower = enPower;
			}
		}
	}
	
	private void OnClickChangeRepeatBattleCount(IUIObject Obj)
	{
		UnityForms.Button kBTN = (UnityForms.Button)Obj;
		if( null != kBTN )
		{
			NrMyCharInfo oMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if( null != oMyCharInfo )
			{
				long nTotalEntryTicket = oMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.ARENA);
				int nCount = (int)kBTN.Data;
				// With 5 tickets and a count of 5, plus gives 6 and is clamped to 5. With a count
				// of 0, minus gives -1 and is clamped to 0.
				long nCurBattleCount = m_CurrentBattleCount + nCount;
				
				// Max Check.
				nCurBattleCount = nTotalEntryTicket < nCurBattleCount ? nTotalEntryTicket : nCurBattleCount;
				
				// Min Check.
				nCurBattleCount = 0 > nCurBattleCount ? 0 : nCurBattleCount;
				
				if( null != m_RepeatBattleCountLB )
				{
					string kString = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref kString, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4281"), "count", nCurBattleCount);
					m_RepeatBattleCountLB.SetText(kString);
				}
				
				if( null != m_RepeatBattleHS )
				{
					// Moves the slider to match the new count, so 3 of 5 tickets gives 0.6, and
					// the per-frame check then derives the count from this position.
					m_RepeatBattleHS.Value = (float)(nCurBattleCount) / (float)(nTotalEntryTicket);
				}
				
				m_CurrentBattleCount = nCurBattleCount;
			}
		}
	}
	
	// 닫기 버튼
	private void OnClickClose(IUIObject Obj)
	{
		Close();
	}
	
	private void OnClickEnemySelect(IUIObject Obj)
	{
		// The request is sent with its fields left at their defaults.
		PROTOCOL.GAME.GS_ARENA_MATCH_REQ oReqMatch = new PROTOCOL.GAME.GS_ARENA_MATCH_REQ();
		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ARENA_MATCH_REQ, oReqMatch);
	}
	
	private void OnClickRepeatBattle(IUIObject Obj)
	{
	}
	
	private void OnClickLostStop(IUIObject Obj)
	{
	}
}

/*
 * Shows the player's arena standing, daily entry count and match countdown, and decides whether
 * the player may enter matchmaking. SetComponent wires the controls and reads rank data from the
 * character info. Outside code supplies the finish and open times, the ticket count and the charge
 * delay through the setters. On each Update the countdown label is redrawn, and once the charge
 * delay plus ten seconds has passed since the dialog opened, one rank request is sent. The fight
 * button runs the entry checks before loading the match-notify form. Opening stores and changes
 * the audio mute state, and closing restores it.
 */
using System;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

public class ArenaMainDlg : Form
{
	// UI Controls

	GameObject m_BunningEffect          = null;

	Label m_LimitCountLB                = null;
	Label m_ChargeTimeLB                = null;
	Label m_LeftTimeLB                  = null;

	DrawTexture m_BunningEffectDT       = null;
	DrawTexture m_RankingNoticeDT       = null;
	DrawTexture m_TimeBackgroundDT      = null;

	ProgressBar m_ChargeBarPB           = null;

	/// <summary>
	/// Delay in whole seconds that ChargeCalc compares with the elapsed time since opening. It is
	/// set only through SetTimeLeftToChargeTicket and is 0 until then.
	/// </summary>
	int m_TimeLeftToChargeTicket;
	/// <summary>
	/// Remaining daily entries. A value of zero or less makes IsBattlePossible refuse the fight
	/// button.
	/// </summary>
	int m_ArenaTicketNum;

	/// <summary>
	/// These are static, so values set through the setters outlive this dialog and can be read by
	/// other code through the static getters. Both hold the default DateTime until they are set.
	/// </summary>
	static DateTime m_ArenaFinishTime = new DateTime();
	static DateTime m_ArenaOpenTime   = new DateTime();

	/// <summary>
	/// Start of the ChargeCalc clock. Once a rank request has been sent it is reset to 0, which
	/// ChargeCalc treats as finished, so only one request goes out per opening.
	/// </summary>
	float m_UIStartTime = 0f;

	//Init
	//------------------------------------------------------------------------------------------
	public override void InitializeComponent()
	{
		Scale = true;

		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Arena/DLG_Arena_Main", G_ID.DLG_ARENA_MAIN, false, true);
	}

	public override void SetComponent() 
	{
		// InitLabel must run before any SetArenaTicketNum call can update the count, because it
		// looks up m_LimitCountLB. InitDrawTexture must run before SetRewardMark, because it looks
		// up m_RankingNoticeDT; otherwise the mark is skipped.
		InitLabel();
		InitButton();
		InitDrawTexture();
		InitProgressBar();
		SetRewardMark();
		CreateArenaSoune();

		SetScreenCenter();

        // The dark backdrop is shown and its value-changed delegate is set to null, so no handler
        // is attached to it.
        ShowBlackBG(1.0f);

        if (null != BLACK_BG)
        {
            BLACK_BG.SetValueChangedDelegate(null);
        }
        NrTSingleton<FiveRocksEventManager>.Instance.Placement("arena_enter");

		// Starting point for the elapsed time measured in ChargeCalc.
		m_UIStartTime = Time.realtimeSinceStartup;

		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if( null != kMyCharInfo )
		{
			// Copies the saved batch selection from the character sub-data, narrowed to a byte.
			kMyCharInfo.ArenaSelectBatchIndex = (byte)kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.COL_SUB_CARDARENA_SELECT);
		}
	}
	//------------------------------------------------------------------------------------------

	//Update
	//------------------------------------------------------------------------------------------
	public override void Update() 
	{
		// The countdown and the charge check run before the base update, on every Update call.
		TimeCalc();
		ChargeCalc();

		base.Update();
	}
	//------------------------------------------------------------------------------------------

	//Close
	//------------------------------------------------------------------------------------------
	public override void OnClose()
	{
		// Restores the audio mute state saved by CreateArenaSoune before the base close.
		DestroyArenaSound();

		if( null != m_BunningEffect )
			DestroyImmediate(m_BunningEffect);

		base.OnClose();
	}
	//------------------------------------------------------------------------------------------

	public void SetRewardMark()
	{
		if( null != m_RankingNoticeDT )
		{
            // The mark is visible only while ArenaReward is exactly zero.
            m_RankingNoticeDT.Visible = (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.ArenaReward == 0) ? true : false;
		}
	}

	public void SetArenaFinishTime(DateTime ArenaFinishTime) 
	{
		m_ArenaFinishTime = ArenaFinishTime;
	}
	public void SetArenaOpenTime(DateTime ArenaOpenTime) 
	{
		m_ArenaOpenTime = ArenaOpenTime;
	}

	public void SetArenaTicketNum(int TicketNum) 
	{
		m_ArenaTicketNum = TicketNum;

		// The ticket count is always stored, but the label is refreshed only when the constants
		// manager is available, using the daily maximum as the second number.
		ARENA_CONSTANT_Manager inst = ARENA_CONSTANT_Manager.GetInstance();
		if (null != inst)
		{
			int maxCount = inst.GetValue(GAME.eARENA_CONSTANT.MAX_DAY_ARENA_COUNT);
			SetCountLabel(TicketNum, maxCount);
		}
	}
	public void SetTimeLeftToChargeTicket(int TimeLeft) 
	{
		m_TimeLeftToChargeTicket = TimeLeft;
	}

	public static DateTime GetArenaFinishTime()
	{
		return m_ArenaFinishTime;
	}
	public static DateTime GetArenaOpenTime()
	{
		return m_ArenaOpenTime;
	}

	#region ProtectedFunc
	//Init
	//------------------------------------------------------------------------------------------
	void InitLabel()
	{
		Label pcLabel = GetControl("LB_Point") as Label;
		Label gradeLabel = GetControl("LB_GradeName") as Label;

		// Both labels must exist, otherwise neither is filled. The same temp string is reused:
		// each ReplaceParam call overwrites it by ref before the next SetText.
		if( null != pcLabel && null != gradeLabel)
		{
			// 적립 점수/등급 설정
			int userArenaPoint = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetUserArenaPoint(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Point);
			// The stored point is converted first and then used for the rank lookup, with whether
			// Arena_Grade equals 1 as the boolean argument. InitDrawTexture repeats the same
			// lookup to choose the grade texture.
			ARENA_RANK_DATA rankData = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetDataByPoint(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Grade == 1, userArenaPoint);
			if (null != rankData)
			{
				string temp = string.Empty;
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref temp,
					new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4209"),	// 적립점수 : {userpoint}점
					"userpoint", userArenaPoint.ToString()});
				pcLabel.SetText(temp);

				string gradeName = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(rankData.TEXTKEY);
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref temp,
					new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4240"),	// {usergrade}
					"usergrade", gradeName });
				gradeLabel.SetText(temp);
			}
		}
		
		Label rewardLabel = GetControl("LB_Reward") as Label;
		if( null != rewardLabel )
		{
			string rewardMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2331");
			rewardLabel.SetText(rewardMsg);
		}
			
		Label chargetext = GetControl("LB_chargetext") as Label;
		if( null != chargetext )
		{
			chargetext.Visible = false;
		}

		m_LeftTimeLB		= GetControl("LB_Time") as Label;
		m_LimitCountLB		= GetControl("LB_LimitCount") as Label;
		m_ChargeTimeLB      = GetControl("LB_chargetime") as Label;

		// The charge-time label stays hidden; afterwards only the count and countdown labels are
		// written.
		m_ChargeTimeLB.Visible = false;
	}

	void InitButton()
	{
		Button FormationBT = GetControl("Btn_Formation") as Button;
		if( null != FormationBT )
		{
			FormationBT.AddValueChangedDelegate(OnClickFormation);
		}
			
		Button RecordBT = GetControl("Btn_Record") as Button;
		if( null != RecordBT )
		{
			RecordBT.AddValueChangedDelegate(OnClickRecord);
		}
			
		Button RankingBT = GetControl("Btn_Ranking") as Button;
		if( null != RankingBT )
		{
			RankingBT.AddValueChangedDelegate(OnClickRanking);
		}

		Button RewardBT = GetControl("Btn_Reward") as Button;
		if( null != RewardBT )
		{
			RewardBT.AddValueChangedDelegate(OnClickReward);
		}

		Button FightBT = GetControl("Btn_FightIcon") as Button;
		if( null != FightBT )
		{
			FightBT.AddValueChangedDelegate(OnClickFight);
		}

		Button GradeInfoBT_01 = GetControl("Btn_Gradeinfo") as Button;
		Button GradeInfoBT_02 = GetControl("Btn_Gradeinfo02") as Button;
		// Both grade-info buttons open the same dialog, and neither is wired unless both exist.
		if(null != GradeInfoBT_01 && null != GradeInfoBT_02)
		{
			GradeInfoBT_01.AddValueChangedDelegate(OnClickGradeInfo);
			GradeInfoBT_02.AddValueChangedDelegate(OnClickGradeInfo);
		}
	}

	void InitProgressBar()
	{
		m_ChargeBarPB = GetControl("PB_Progress") as ProgressBar;
		// The bar starts full, and nothing in this class changes it afterwards.
		m_ChargeBarPB.Value = 1f;
	}

	void InitDrawTexture()
	{
		DrawTexture pcDT = GetControl("DT_BasicBG") as DrawTexture;
		if (null != pcDT)
			pcDT.SetTextureFromBundle("UI/Arena/ArenaBG");

		DrawTexture gradeDT = GetControl("DT_UserGrade") as DrawTexture;

		if( null != gradeDT )
		{
			int userArenaPoint = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetUserArenaPoint(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Point);
			ARENA_RANK_DATA rankData = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetDataByPoint(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Grade == 1, userArenaPoint);
			if( null != rankData)
			{
				gradeDT.SetTexture(rankData.RESOURCE);
			}
		}

		DrawTexture ChargeBG = GetControl("DT_ProgressBG") as DrawTexture;
		if( null != ChargeBG )
		{
			ChargeBG.Visible = false;
		}

		m_BunningEffectDT	= GetControl("DT_effect_burning") as DrawTexture;
		if( null != m_BunningEffectDT )
		{
			// The effect is requested only when its host texture exists, because SetBunningEffect
			// parents the instance under that texture.
			LoadEffect("Effect/Instant/fx_ui_coloseum_infinity", SetBunningEffect);
		}

		m_RankingNoticeDT = GetControl("DT_RankingNotice") as DrawTexture;
		// SetTimeControl shows or hides this background together with the countdown text.
		m_TimeBackgroundDT = GetControl("DT_TimeBG") as DrawTexture;
		
	}
	//------------------------------------------------------------------------------------------

	//Calc
	//------------------------------------------------------------------------------------------
	bool IsBattlePossible()
	{
		// The checks run in a fixed order, and the first that fails returns false: the closed time
		// window, then no tickets left, then no soldier in any deck, then a partly filled deck.
		// The first three show a notice; the last asks for confirmation.
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if( null == kMyCharInfo )
		{
			return false;
		}
		// 입장 제한
		if(IsEntryLimit())
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1068"));
			return false;
		}
		
		// 카운트
		if(0 >= m_ArenaTicketNum)
		{
			string temp = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1065");		// ※ 일일 아레나 입장권을 모두 소진하였습니다.
			Main_UI_SystemMessage.ADDMessage(temp);
			return false;
		}

		// 덱
		if(!IsDeckAvailable())
		{
			string temp = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1067");
			Main_UI_SystemMessage.ADDMessage(temp);
			return false;
		}

		// When batches can be edited and at least one deck is partly filled, a confirmation box
		// replaces the direct start. If the box cannot be loaded, the code falls through and
		// returns true.
		if(IsBatchAvailable() && GetIncompleteDeckCount() != 0)
		{
			// 배치
			// 배치가 이상할 때 메시지 박스.
			MsgBoxUI msg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
			if (null != msg)
			{
				string YES = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("21");
				string NO = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("458");

				// Only the yes path has a handler, OnClickMsgBox, which starts the match without
				// rechecking. The no button just closes the box.
				msg.SetMsg(new YesDelegate(OnClickMsgBox), null,
								YES, NO,
								eMsgType.MB_OK_CANCEL, 2);
				return false;
			}
		}

		return true;
	}
	bool IsDeckAvailable()
	{
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if( null == kMyCharInfo )
		{
			return false;
		}
		
		// Scans the four batch slots and becomes true at the first soldier with a positive ID. The
		// break leaves only the inner loop, so later slots are still scanned without changing the
		// result.
		bool bIsDeckExist = false;
		// 덱은 하나의 병사라도 있어야 한다~
		for(byte i = 0; i < 4; ++i )
		{
			if( null != kMyCharInfo.GetArenaBatchSolData(i) )
			{
				GAME.ARENA_SOL_BATCH_DATA kBatchData = kMyCharInfo.GetArenaBatchSolData(i);
				for( int j = 0; j < kBatchData.SOLDIER_DATA.Length; ++j )
				{
					if( 0 < kBatchData.SOLDIER_DATA[j].i64SolID )
					{
						bIsDeckExist = true;
						break;
					}
				}
			}
		}

		return bIsDeckExist;
	}
	bool IsBatchAvailable()
	{
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (null == kMyCharInfo)
		{
			return false;
		}

		// During the closed window editing is allowed. Otherwise it is allowed only when
		// Arena_ExistTargets is false, so a player already matched gets notice 1072 from
		// OnClickFormation.
		if (IsEntryLimit())
		{
			return true;
		}

		if (kMyCharInfo.Arena_ExistTargets)
		{
			return false;
		}

		return true;
	}
	bool IsEntryLimit()
	{
		// Both bounds are strict. For example, with finish at 22:00, open at 23:00 and now at
		// 22:30 the result is true, while at exactly 22:00 it is false. If the open time is not
		// later than the finish time, the result is never true.
		DateTime curDT = PublicMethod.GetDueDate(PublicMethod.GetCurTime());

		if (curDT > m_ArenaFinishTime && curDT < m_ArenaOpenTime)
			return true;

		return false;
	}
	int GetIncompleteDeckCount()
	{
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if( null == kMyCharInfo )
		{
			return 0;
		}

		int DeckCount = 0;
		for(byte i = 0; i < 4; ++i)
		{
			if( null != kMyCharInfo.GetArenaBatchSolData(i) )
			{
				int iSolCount = 0;
				GAME.ARENA_SOL_BATCH_DATA kBatchData = kMyCharInfo.GetArenaBatchSolData(i);
				for( int j = 0; j < kBatchData.SOLDIER_DATA.Length; ++j )
				{
					if( 0 < kBatchData.SOLDIER_DATA[j].i64SolID )
					{
						iSolCount++;
					}
				}

				// A deck counts as incomplete when it has between 1 and 9 soldiers. For example, 3
				// soldiers count, while 0 or 10 do not.
				if( 0 != iSolCount && 10 != iSolCount)
				{
					DeckCount++;
				}
			}
		}

		return DeckCount;
	}
	//------------------------------------------------------------------------------------------

	//UI
	//------------------------------------------------------------------------------------------
	void SetCountLabel(long DailyCount, int MaxCount)
	{
		if( null != m_LimitCountLB )
		{
			// Negative counts are clamped before formatting, so a ticket count of -1 is shown as
			// 0.
			if (DailyCount < 0)
				DailyCount = 0;
			if (MaxCount < 0)
				MaxCount = 0;

			string temp = "";
			NrTSingleton<CTextParser>.Instance.ReplaceParam(	ref temp, 
				new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4239"),	// ( {count1} / {count2} )
				"count1", DailyCount.ToString(), "count2", MaxCount.ToString() });
			m_LimitCountLB.SetText(temp);

		}

	}
	//------------------------------------------------------------------------------------------

	void SetBunningEffect(TsBundle.WWWItem item, object _param)
	{
		GameObject effects = BundleItemToGameObject(item);
		if (null != effects)
		{
			m_BunningEffect	= Instantiate(effects) as GameObject;
			if (null != m_BunningEffectDT && null != m_BunningEffect)
			{
				// The instance is parented under the texture at a scale of 1.8 and offset to the
				// texture's centre. For a 200 by 100 texture the local position is (100, -50).
				Vector2 ResolutionVector = m_BunningEffectDT.GetSize();

				m_BunningEffect.transform.parent = m_BunningEffectDT.transform;
				m_BunningEffect.transform.localScale = new Vector3(1.8f, 1.8f, 1);
				m_BunningEffect.transform.localPosition = new Vector3(0.5f * ResolutionVector.x, -(0.5f * ResolutionVector.y), 0);

				// The whole hierarchy is moved to the UI layer so the GUI camera renders it.
				NkUtil.SetAllChildLayer(m_BunningEffect, GUICamera.UILayer);
				//editor shader check
				if(NrTSingleton<NrPlatform>.Instance.IsMobile &&
					NrTSingleton<NrPlatform>.Instance.IsEditor)
				{
					NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert(ref m_BunningEffect);
				}
			}
		}
	}

	/// <summary>
	/// Writes the label only when Finish minus Start is from 0 up to, but not including, 24 hours.
	/// In that range the Hours, Minutes and Seconds parts show the full gap; for example, 18:30:15
	/// minus 16:00:00 gives 2, 30 and 15. Otherwise the text is cleared, the background is hidden
	/// and false is returned.
	/// </summary>
	bool SetTimeControl(string InterfaceKey, DateTime Finish, DateTime Start)
	{
		TimeSpan LeftTime = Finish - Start;
		if (0 <= LeftTime.TotalHours && 24 > LeftTime.TotalHours)
		{
			string temp = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref temp,
				new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(InterfaceKey),
				"hour", LeftTime.Hours.ToString(), "min", LeftTime.Minutes.ToString(), "sec", LeftTime.Seconds.ToString() });
			m_LeftTimeLB.SetText(temp);

			m_TimeBackgroundDT.Visible = true;
			return true;
		}
		else
		{
			m_LeftTimeLB.SetText(string.Empty);
			m_TimeBackgroundDT.Visible = false;
			return false;
		}
	}

	void LoadEffect(string Path, TsBundle.PostProcPerItem Func)
	{
		string szResourcePath;

		// The platform-specific suffix from UIDataManager is appended to the path before the asset
		// extension is added.
		szResourcePath = string.Format("{0}{1}", Path, NrTSingleton<UIDataManager>.Instance.AddFilePath);

		TsBundle.WWWItem item = TsBundle.Holder.TryGetOrCreateBundle(szResourcePath + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);

		item.SetItemType(TsBundle.ItemType.EFFECT);
		item.SetCallback(Func, null);

		// The download is queued. The callback set above receives the item when it completes,
		// after this method has returned.
		TsImmortal.bundleService.RequestDownloadCoroutine(item, TsBundle.DownGroup.A, true);
	}
    #region timeProcess
    void TimeCalc()
	{
		if( null != m_LeftTimeLB )
		{
			// 매치 전 시간
			if (false == SetTimeControl("4310", m_ArenaFinishTime, PublicMethod.GetDueDate(PublicMethod.GetCurTime())))
			{
				// 집계 시간
				SetTimeControl("4334", m_ArenaOpenTime, PublicMethod.GetDueDate(PublicMethod.GetCurTime()));
			}
		}
	}
    void ChargeCalc()
	{

		// Elapsed time is truncated to whole seconds. With a delay of 30, the request fires once
		// the truncated value exceeds 40, that is after 41 seconds. The nonzero check keeps it
		// from firing again after the reset.
		int currTime = (int)(Time.realtimeSinceStartup - m_UIStartTime);
		if (0f != m_UIStartTime && currTime > m_TimeLeftToChargeTicket + 10)
		{
			if (true == RequestRankGet())
			{
				m_UIStartTime = 0f;
			}
		}

	}
    #endregion
    GameObject BundleItemToGameObject(TsBundle.WWWItem item)
	{
		// Returns null without touching the bundle when the dialog itself compares equal to null,
		// since this runs from a download callback.
		if (null == this)
			return null;

		if (null != item.GetSafeBundle() && null != item.GetSafeBundle().mainAsset)
		{
			GameObject go = item.GetSafeBundle().mainAsset as GameObject;
			if (null != go)
				return go;
		}

		Debug.LogError("Nullptr : ArenaMainDlg(BundleItemToGameObject)");
		return null;
	}
	//------------------------------------------------------------------------------------------

	//Event
	//------------------------------------------------------------------------------------------
	void StartMatch()
	{
		// The notify form is loaded only if it is not already present, so repeated clicks do not
		// stack copies.
		Form temp = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARENA_MATCH_NOTIFY);
		if( null == temp )
		{
			NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARENA_MATCH_NOTIFY);
		}
	}

	void RequestArenaExit()
	{
		GS_ARENA_MATCH_REQ kPacket = new GS_ARENA_MATCH_REQ();
		kPacket.i8Mode = (byte)GAME.eARENA_MATCH_STATE.MATCHSTATE_MYQUIT;	// 포기
		SendPacket.GetInstance().SendObject((ushort)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ARENA_MATCH_REQ, kPacket);
	}

	/// <summary>
	/// Returns true as soon as the packet is handed to SendObject. It returns false only when the
	/// character info is missing, in which case ChargeCalc tries again on the next Update.
	/// </summary>
	bool RequestRankGet()
	{
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (null != kMyCharInfo)
		{
			GS_ARENA_RANK_GET_REQ packet = new GS_ARENA_RANK_GET_REQ();

			packet.i64PersonID = kMyCharInfo.m_PersonID;
			SendPacket.GetInstance().SendObject((ushort)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ARENA_RANK_GET_REQ, packet);

			return true;
		}
		return false;
	}
	//------------------------------------------------------------------------------------------
	void OnClickFormation(IUIObject Obj)
	{
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if( null != kMyCharInfo )
		{
			// 편성 도우미
			if( IsBatchAvailable() )
			{
				// The save dialog is loaded and shown only when it is not already visible.
				if (false == NrTSingleton<UnityForms.FormsManager>.Instance.IsShow(G_ID.SOL_GRID_SAVE_DLG))
				{
					ArenaSolGridSaveDlg saveDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOL_GRID_SAVE_DLG) as ArenaSolGridSaveDlg;
					if (null != saveDlg)
					{
						saveDlg.Show();
					}
				}
			}
			else
			{
				string temp = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1072");		// ※ 현재 매칭에 참여하신 유저는 덱을 사용 할 수 없습니다.
				Main_UI_SystemMessage.ADDMessage(temp);
			}
		}
	}
	void OnClickRecord(IUIObject Obj)
	{
		NrPersonInfoUser pCharPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);

		GS_ARENA_RECORD_REQ kPacket = new GS_ARENA_RECORD_REQ();
		kPacket.i64PersonID = pCharPersonInfo.GetPersonID();
		SendPacket.GetInstance().SendObject((ushort)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ARENA_RECORD_REQ, kPacket);
		// The sound is requested right after the packet is sent, without waiting for any reply.
		TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "PLUNDER", "RECORD", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);
	}
	void OnClickRanking(IUIObject obj)
	{
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

		GS_ARENA_REWARDINFO_REQ kPacket = new GS_ARENA_REWARDINFO_REQ();
		kPacket.i64PersonID = kMyCharInfo.m_PersonID;
		SendPacket.GetInstance().SendObject((ushort)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ARENA_REWARDINFO_REQ, kPacket);
	}
	void OnClickReward(IUIObject obj)
	{
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if( null != kMyCharInfo )
		{
			GS_ARENA_GET_REWARDINFO_REQ kRequest = new GS_ARENA_GET_REWARDINFO_REQ();
			kRequest.i64PersonID = kMyCharInfo.m_PersonID;
			kRequest.param = 1;

			SendPacket.GetInstance().SendObject((ushort)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ARENA_GET_REWARDINFO_REQ, kRequest);
		}
	}

	void OnClickGradeInfo(IUIObject obj)
	{
		// Loads the rank-info dialog only when it is not already showing.
		if( false == NrTSingleton<UnityForms.FormsManager>.Instance.IsShow(G_ID.ARENA_RANKINFO_DLG) )
		{
			NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.ARENA_RANKINFO_DLG);
		}
	}

	void OnClickFight(IUIObject obj)
	{
		// 입장 조건 체크
		if (IsBattlePossible())
		{
			StartMatch();
		}
	}
	//Event
	//------------------------------------------------------------------------------------------
	void OnClickMsgBox(System.Object Obj)
	{
		// Reached only by confirming the incomplete-deck box, so the entry checks are not run
		// again here.
		StartMatch();
	}
	#endregion
	void CreateArenaSoune()
	{
		UIDataManager.MuteSound(false);
		// Saves the current mute state for DestroyArenaSound to restore, then sets UI audio as
		// excepted and refreshes before the music clip is requested.
		TsAudio.StoreMuteAllAudio ();

		TsAudio.SetExceptMuteAllAudio(EAudioType.UI,true);
		TsAudio.RefreshAllMuteAudio ();

		TsAudioManager.Instance.AudioContainer.RequestAudioClip("BGM", "MYTH", "START", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay, string.Empty, true);
	}

	void DestroyArenaSound()
	{

		if(null != BugFixAudio.PlayOnceRoot)
		{
			// The count is read once. Unity's Destroy is deferred to the end of the frame, so
			// indices stay valid while the loop runs.
			int iChildCount = BugFixAudio.PlayOnceRoot.transform.childCount;
			for( int i=0; i<iChildCount; i++ )
			{
				Transform child = BugFixAudio.PlayOnceRoot.transform.GetChild(i);

				if(null != child)
				{
					Destroy(child.gameObject);
				}
			}
		}

		// Paired with StoreMuteAllAudio in CreateArenaSoune, followed by a refresh to apply the
		// restored state.
		TsAudio.RestoreMuteAllAudio();
		TsAudio.RefreshAllMuteAudio();
	}
}

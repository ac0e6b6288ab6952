/*
 * A dialog that shows one bounty hunt page with three monster slots, two reward rows, page arrows
 * and buttons for reset, the NPC exchange and soldier placement. SetComponent binds the named
 * controls, reads the max page and calls ReceiveBountyInfo. ReceiveBountyInfo copies the slot
 * kinds, current page and current kind from the player's character info and redraws every part of
 * the view. Paging redraws only rewards, clear state and the difficulty icon; monsters and
 * background keep their last state. Picking a monster sends an accept request to the server, and
 * RequestBountyInfo sends an info request.
 */
using UnityEngine;
using System;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

public class NewBountyMain : Form
{
	/// <summary>
	/// i32MinPage is the lowest page the dialog clamps to, and i32MaxMonsterCount bounds the slot
	/// index checked in SetMonster.
	/// </summary>
	class ConstData
	{
		public const int i32MinPage = 1;
		public const int i32MaxPage = 4;
		public const int i32MaxMonsterCount = 3;
	}

	/// <summary>
	/// Groups the controls of one monster slot; Kind is the bounty kind shown there, 0 until
	/// SetMonster succeeds for the slot.
	/// </summary>
	class MonsterControl
	{
		public Button Select = null;
		public Label Name = null;
		public Label ClearInfo = null;
		public DrawTexture ClearBG = null;
		public DrawTexture Face = null;
		public DrawTexture FaceBG = null;
		public DrawTexture ClearRank = null;
		public DrawTexture ClearRankBG = null;
		public DrawTexture m_dtBackground = null;
		public DrawTexture m_dtmonfaceClear = null;

		public int Kind = 0;
	}

	/// <summary>
	/// One reward row: the icon, the name with its base count, and a label for the extra amount
	/// carried over from earlier pages.
	/// </summary>
	class RewardControl
	{
		public Label Name = null;
		public ItemTexture Image = null;
		public Label ItemAdd = null;
	}

	DrawTexture m_dtDifficulty = null;
	DrawTexture m_dtBackground = null;
	Button m_btReset = null;
	Button m_btPrevPage = null;
	Button m_btNextPage = null;
	Button m_btNPC = null;
	/// <summary>
	/// Slots 0 to 2 map to the layout controls suffixed 1 to 3.
	/// </summary>
	MonsterControl[] m_arrMonsterControl = new MonsterControl[3];
	RewardControl[] m_arrRewardControl = new RewardControl[2];
	/// <summary>
	/// Kept within 1 and m_i32MaxPage by ReceiveBountyInfo and OnClickChangePage.
	/// </summary>
	short m_i16CurrentPage = (short)ConstData.i32MinPage;
	/// <summary>
	/// Holds 1 until SetComponent reads the real maximum from NewBountyManager.
	/// </summary>
	int m_i32MaxPage = (short)ConstData.i32MinPage;
	/// <summary>
	/// Bounty kind offered in each slot, indexed like the slot buttons' Data.
	/// </summary>
	int[] m_arrUserKind = new int[3];

	/// <summary>
	/// Kind currently in progress from the character info; 0 is treated as no kind chosen by
	/// SetMonsterClear and OnClickMonsterSelect.
	/// </summary>
	int m_i32CurrentKind = 0;
	Label m_lbRePearlimit = null;
	Label m_lbSolPlase = null;
	Button m_btSolPlase = null;

	String m_strText = String.Empty;

	/// <summary>
	/// Loads the layout that supplies the named controls SetComponent looks up.
	/// </summary>
	public override void InitializeComponent()
	{
		Scale = true;
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Bounty/DLG_NewBounty", G_ID.NEWBOUNTY_DLG, false, true);
		// Background Image가 FullScreen이어서 Fadeout만 한 Background 적용
		ShowBlackBG(0.5f);
	}


	public override void SetComponent()
	{
		// Each slot button's Data is set to its slot index, which OnClickMonsterSelect uses to
		// read m_arrUserKind.
		for (int i = 0; i < 3; ++i)
		{
			int i32Index = i + 1;
			m_arrMonsterControl[i] = new MonsterControl();

			m_arrMonsterControl[i].Select = GetControl(string.Format("BT_MON{0}", i32Index)) as Button;
			m_arrMonsterControl[i].Select.AddValueChangedDelegate(OnClickMonsterSelect);
			m_arrMonsterControl[i].Select.Data = i;

			m_arrMonsterControl[i].Name = GetControl(string.Format("Label_Monname{0}", i32Index)) as Label;
			m_arrMonsterControl[i].ClearInfo = GetControl(string.Format("Label_clear{0}", i32Index)) as Label;
			m_arrMonsterControl[i].ClearBG = GetControl(string.Format("DT_Clear_BG{0}", i32Index)) as DrawTexture;
			m_arrMonsterControl[i].Face = GetControl(string.Format("DT_MONFACE{0}", i32Index)) as DrawTexture;
			m_arrMonsterControl[i].FaceBG = GetControl(string.Format("DT_MONFACE{0}_BG", i32Index)) as DrawTexture;
			m_arrMonsterControl[i].ClearRank = GetControl(string.Format("DT_Rank{0}", i32Index)) as DrawTexture;
			m_arrMonsterControl[i].ClearRankBG = GetControl(string.Format("DT_Rank{0}_BG", i32Index)) as DrawTexture;
			m_arrMonsterControl[i].m_dtmonfaceClear = GetControl(string.Format("DT_MONFACE{0}_CLEAR", i32Index)) as DrawTexture;
		}		

		for (int i = 0; i < 2; ++i)
		{
			int i32Index = i + 1;
			m_arrRewardControl[i] = new RewardControl();

			m_arrRewardControl[i].Name = GetControl(string.Format("Label_Reward{0}", i32Index)) as Label;
			m_arrRewardControl[i].Image = GetControl(string.Format("ItemTexture_Reward{0}", i32Index)) as ItemTexture;
			m_arrRewardControl[i].ItemAdd = GetControl(string.Format("LB_Accrue_Reward{0}", i32Index)) as Label;
		}

		m_dtDifficulty = GetControl("DT_Level") as DrawTexture;
		m_dtBackground = GetControl("DT_BGIMG01") as DrawTexture;
		m_btReset = GetControl("BT_RESET") as Button;
		m_btPrevPage = GetControl("BT_PrePageBtn01") as Button;
		m_btNextPage = GetControl("BT_NextPageBtn01") as Button;
		m_lbRePearlimit = GetControl("LB_REPEATLIMIT") as Label;

		m_btReset.AddValueChangedDelegate(OnClickReset);
		m_btNextPage.AddValueChangedDelegate(OnClickChangePage);
		m_btPrevPage.AddValueChangedDelegate(OnClickChangePage);
		// Both arrows share one handler, and Data holds the step it adds to the page.
		m_btNextPage.data = 1;
		m_btPrevPage.data = -1;

		m_btNPC = GetControl("BT_NPC") as Button;
		m_btNPC.AddValueChangedDelegate(OnClickNPC);

		m_lbSolPlase = GetControl("LB_SolPlase") as Label;
		m_btSolPlase = GetControl("BT_SolPlase") as Button;
		m_btSolPlase.AddValueChangedDelegate(OnClickSolPlase);


		// This must come before ReceiveBountyInfo, which clamps the page and sets arrow visibility
		// against it.
		m_i32MaxPage = NrTSingleton<NewBountyManager>.Instance.GetMaxPage_NewBounty();
		ReceiveBountyInfo();

		SetScreenCenter();

		if(NrTSingleton<NkBabelMacroManager>.Instance.IsMacro())
		{
			NrTSingleton<NkBabelMacroManager>.Instance.SetStatus(eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_NONE , 0);	//매크로 상황완료
		}

	}

	public void Refresh()
	{

	}

	/// <summary>
	/// With no cleared page the button is off. Otherwise it is on only while the repeat count is
	/// below the constant limit plus the VIP bonus. For example, with a limit of 3 plus 2, a count
	/// of 5 disables it. With no character info the button is left unchanged.
	/// </summary>
	void SetResetButtonEnabled()
	{
		short i16LastPage = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetLastNewBountyHuntClearPage();
		if (i16LastPage <= 0)
		{
			m_btReset.SetEnabled(false);
		}
		else
		{
			NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if (null == charInfo)
				return;

			int i32Rfresh = (int)charInfo.GetCharDetail((int)eCHAR_DETAIL_COLUMN.eCDC_NEWBOUNTYHUNT_REPEAT_COUNT);
			int i32RfreshLimit = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.CONSTANT_NEWBOUNTY_REPEAT_MAX);
			// Vip
			i32RfreshLimit += NrTSingleton<NrTableVipManager>.Instance.GetBountyRefeshCountByVipLevel(NrTSingleton<NrTableVipManager>.Instance.GetLevelExp((int)charInfo.GetCharSubData(eCHAR_SUBDATA.CDC_VIPSUBDATA_EXP)));

			if(i32Rfresh >= i32RfreshLimit)
			{
				m_btReset.SetEnabled(false);
			}
			else
			{
				m_btReset.SetEnabled(true);
			}
		}
	}

	/// <summary>
	/// Shows remaining and total repeats in text 603; with a limit of 5 and 2 used, count1 is 3 and
	/// count2 is 5. With no character info the label is left unchanged.
	/// </summary>
	void SetRePearlimit()
	{
		NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (null == charInfo)
			return;

		int i32Rfresh = (int)charInfo.GetCharDetail((int)eCHAR_DETAIL_COLUMN.eCDC_NEWBOUNTYHUNT_REPEAT_COUNT);
		int i32RfreshLimit = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.CONSTANT_NEWBOUNTY_REPEAT_MAX);
		// Vip
		i32RfreshLimit += NrTSingleton<NrTableVipManager>.Instance.GetBountyRefeshCountByVipLevel(NrTSingleton<NrTableVipManager>.Instance.GetLevelExp((int)charInfo.GetCharSubData(eCHAR_SUBDATA.CDC_VIPSUBDATA_EXP)));

		String strFormat = String.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFormat, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("603"), "count1", (i32RfreshLimit - i32Rfresh).ToString(), "count2", i32RfreshLimit.ToString());
		m_lbRePearlimit.Text = strFormat;
	}

	void SetBackground()
	{
		// Background and rewards are keyed by slot 0's kind and the current page.
		TABLE_NEWBOUNTY_INFO_DATA infoData = NrTSingleton<NewBountyManager>.Instance.GetNewBountyInfoData(m_arrMonsterControl[0].Kind, m_i16CurrentPage);
		if (null == infoData)
			return;

		m_dtBackground.SetTextureFromBundle("UI/adventure/" + infoData.strWeekBG);
	}

	void SetRewardItem()
	{
		TABLE_NEWBOUNTY_INFO_DATA pageData = NrTSingleton<NewBountyManager>.Instance.GetNewBountyInfoData(m_arrMonsterControl[0].Kind, m_i16CurrentPage);
		TABLE_NEWBOUNTY_INFO_DATA firstData = NrTSingleton<NewBountyManager>.Instance.GetNewBountyInfoData(m_arrMonsterControl[0].Kind, (short)ConstData.i32MinPage);
		if (null == pageData || null == firstData)
			return;

		// A positive event value is read as a percentage, so 150 becomes a multiplier of 1.5; zero
		// or less leaves counts unscaled.
		float event_soulstone = NrTSingleton<EventLimitManager>.Instance.GetEventPlayeTimeProportion(eEVENTLIMIT.EVENT_SOLURREWARD);
		if(0 < event_soulstone)
			event_soulstone = event_soulstone * 0.01f;
		else
			 event_soulstone = 1;
		
		for (int i = 0; i < 2; ++i)
		{
			m_arrRewardControl[i].Image.SetItemTexture(pageData.i32RewardItemUnique[i]);

			// The shown count comes from page 1's data, not the current page, scaled and rounded;
			// a base of 10 at 1.5 shows 15.
			String strName = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique( pageData.i32RewardItemUnique[i] );
			//추가 계산 - 이벤트 적용
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strName, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2408"), "itemname", strName,
				"count", Math.Round( firstData.i32RewardItemNum[i] * event_soulstone ) );
			m_arrRewardControl[i].Name.Text = strName;

			// Extra reward accumulated from earlier pages not yet cleared, scaled by the same
			// event multiplier.
			int i32AddItem = GetRewardAddItem(m_i16CurrentPage, i);
			if (0 < i32AddItem)
			{
				//추가 계산 - 이벤트 적용
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strName, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5389"), "count", UnityEngine.Mathf.Round( i32AddItem * event_soulstone )  );
				m_arrRewardControl[i].ItemAdd.Text = strName;
			}
			else
			{
				m_arrRewardControl[i].ItemAdd.Text = "";
			}
		}
	}

	/// <summary>
	/// Sums the reward count of each page from page minus one down to just above the last cleared
	/// page, using slot 0's kind. For example, viewing page 4 with page 1 cleared adds pages 3 and
	/// 2. Page 1, or a cleared page at or beyond page minus one, returns 0.
	/// </summary>
	int GetRewardAddItem(short _i16Page, int _i32ItemNum)
	{
		short sum = (short)(_i16Page - 1);
		int i32SubAdd = 0;



		if (sum >= 1 && m_i32MaxPage >= sum)
		{
			TABLE_NEWBOUNTY_INFO_DATA pData = null;
			short i16ClearPage = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetLastNewBountyHuntClearPage();
			for (short i = sum; i > i16ClearPage; --i)
			{
				pData = NrTSingleton<NewBountyManager>.Instance.GetNewBountyInfoData(m_arrMonsterControl[0].Kind, i);
				if (null != pData)
				{
					i32SubAdd += pData.i32RewardItemNum[_i32ItemNum];
				}
			}
		}

			return i32SubAdd;
	}

	/// <summary>
	/// With nothing cleared every slot is selectable and all clear marks are hidden. Otherwise
	/// slots whose kind differs from the current kind are disabled and show the cleared face
	/// overlay. The matching slot gets the rank texture of the current page's clear info if there
	/// is any.
	/// </summary>
	void SetMonsterClear()
	{
		short i16ClearPage = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetLastNewBountyHuntClearPage();
		if (i16ClearPage <= 0)
		{
			for (int i = 0; i < 3; ++i)
			{
				m_arrMonsterControl[i].ClearInfo.Visible = false;
				m_arrMonsterControl[i].ClearBG.Visible = false;
				m_arrMonsterControl[i].Select.controlIsEnabled = true;
				m_arrMonsterControl[i].ClearRank.Visible = false;
				m_arrMonsterControl[i].ClearRankBG.Visible = false;
				m_arrMonsterControl[i].m_dtmonfaceClear.Visible = false;
			}
		}
		else
		{
			for (int i = 0; i < 3; ++i)
			{
				if(m_arrMonsterControl[i].Kind != m_i32CurrentKind)
				{
					m_arrMonsterControl[i].ClearInfo.Visible = false;
					m_arrMonsterControl[i].ClearBG.Visible = false;
					m_arrMonsterControl[i].Select.controlIsEnabled = false;
					m_arrMonsterControl[i].ClearRank.Visible = false;
					m_arrMonsterControl[i].ClearRankBG.Visible = false;
					m_arrMonsterControl[i].m_dtmonfaceClear.Visible = true;
				}
				else
				{
					// True here means the page is still open to play. With page 2 cleared, viewing
					// page 3 enables the slot and hides the clear labels, while viewing page 2
					// shows them and disables it; a current kind of 0 always enables it.
					bool bIsClear = ( ( m_i32CurrentKind == m_arrMonsterControl[i].Kind) && (i16ClearPage < m_i16CurrentPage) );
					if(m_i32CurrentKind == 0)
                    {
						bIsClear = true;
                    }
					m_arrMonsterControl[i].ClearInfo.Visible = !bIsClear;
					m_arrMonsterControl[i].ClearBG.Visible = !bIsClear;
					m_arrMonsterControl[i].Select.controlIsEnabled = bIsClear;
					m_arrMonsterControl[i].m_dtmonfaceClear.Visible = false;


					NEWBOUNTYHUNT_CLEARINFO pInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetNewBountyHuntClearInfo(m_i16CurrentPage);
					if (null != pInfo)
					{
						m_arrMonsterControl[i].ClearRank.SetTexture(GetRankTextKey(pInfo.i8ClearRank));
						m_arrMonsterControl[i].ClearRank.Visible = true;
						m_arrMonsterControl[i].ClearRankBG.Visible = true;
					}
					else
					{
						m_arrMonsterControl[i].ClearRank.Visible = false;
						m_arrMonsterControl[i].ClearRankBG.Visible = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns early on a bad index, a missing table row or an unknown character code, leaving that
	/// slot's previous Kind and visuals in place; Kind is written only after every lookup succeeds.
	/// </summary>
	void SetMonster(int _i32Index, int _i32Kind)
	{
		if (0 > _i32Index || ConstData.i32MaxMonsterCount <= _i32Index)
			return;

		TABLE_NEWBOUNTY_INFO_DATA infoData = NrTSingleton<NewBountyManager>.Instance.GetNewBountyInfoData(_i32Kind, m_i16CurrentPage);
		if (null == infoData)
			return;

		int i32CharKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(infoData.strCharCode);
		if (0 == i32CharKind)
			return;

		NrCharKindInfo charKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(i32CharKind);
		if (null == charKindInfo)
			return;

		m_arrMonsterControl[_i32Index].Kind = _i32Kind;

		m_arrMonsterControl[_i32Index].Name.Text = charKindInfo.GetName();
		m_arrMonsterControl[_i32Index].Face.SetTexture(UnityForms.eCharImageType.SCRIPT, i32CharKind);
		m_strText = string.Format("UI/Bounty/{0}", infoData.strMonsterFaceBG);
		m_arrMonsterControl[_i32Index].FaceBG.SetTextureFromBundle(m_strText);
	}

	/// <summary>
	/// Unknown rank values give an empty key.
	/// </summary>
	String GetRankTextKey(byte _ui8Rank)
	{
		switch ((eBATTLE_RANK)_ui8Rank)
		{
			case eBATTLE_RANK.eBATTLERANK_NORANK: return "Win_I_Rank_G";
			case eBATTLE_RANK.eBATTLERANK_D: return "Win_I_RankD";
			case eBATTLE_RANK.eBATTLERANK_C: return "Win_I_RankC";
			case eBATTLE_RANK.eBATTLERANK_B: return "Win_I_RankB";
			case eBATTLE_RANK.eBATTLERANK_A: return "Win_I_RankA";
			case eBATTLE_RANK.eBATTLERANK_S: return "Win_I_RankS";
			case eBATTLE_RANK.eBATTLERANK_SS: return "Win_I_RankSS";
		}

		return String.Empty;
	}

	/// <summary>
	/// Returns the first slot holding the kind, or null when none does.
	/// </summary>
	MonsterControl GetMonsterControl(int _i32Kind)
	{
		for (int i = 0; i < 3; ++i)
		{
			if (m_arrMonsterControl[i].Kind == _i32Kind)
			{
				return m_arrMonsterControl[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Data is the slot index set in SetComponent.
	/// </summary>
	void OnClickMonsterSelect(IUIObject _Obj)
	{
		if (null == _Obj || null == ((IEZDragDrop)_Obj).Data)
			return;

		int i32Index = (int)((IEZDragDrop)_Obj).Data;

		// 클리어 상태에서 몬스터 종류를 바꿀때
		NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (null != charInfo)
		{
			short i16ClearPage = charInfo.GetLastNewBountyHuntClearPage();
			// Once a page is cleared and a kind is in progress, choosing a different kind is
			// ignored.
			if (0 < i16ClearPage && 0 != m_i32CurrentKind && m_i32CurrentKind != m_arrUserKind[i32Index])
			{
				return;
			}
		}

		// Accept
		PROTOCOL.GAME.GS_NEWBOUNTYHUNT_ACCEPT_REQ kReq = new GS_NEWBOUNTYHUNT_ACCEPT_REQ();
		// Only the request is sent; the view is not changed here.
		kReq.i32BountyHuntKind = m_arrUserKind[i32Index];
		kReq.i16BountyHuntPage = m_i16CurrentPage;

		SendPacket.GetInstance().SendObject((ushort)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWBOUNTYHUNT_ACCEPT_REQ, kReq);
	}

	/// <summary>
	/// The page moves by the button's step and is clamped, so +1 on page 4 of 4 stays on 4.
	/// </summary>
	void OnClickChangePage(IUIObject _Obj)
	{
		
		int i32Add = (int)((IEZDragDrop)_Obj).Data;
		int i32Page = m_i16CurrentPage + i32Add;

		i32Page = Math.Max(i32Page, ConstData.i32MinPage);
		i32Page = Math.Min(i32Page, m_i32MaxPage);

		m_i16CurrentPage = (byte)i32Page;
		// Button Vis
		PageBTShow();

		// RewardItem
		SetRewardItem();
		SetMonsterClear();
		// The page number is appended after a fixed 0, so page 3 gives Win_I_Difficulty_03.
		m_dtDifficulty.SetTexture( string.Format("Win_I_Difficulty_0{0}", m_i16CurrentPage) );
	}

	/// <summary>
	/// If the message box is already open nothing happens; otherwise it is loaded and initialised
	/// with true.
	/// </summary>
	void OnClickReset(IUIObject _Obj)
	{
		BountyMsgBoxDlg kMsg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BOUNTY_MSG_BOX_DLG) as BountyMsgBoxDlg;
		if (null != kMsg)
		{
			return;
		}

		kMsg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BOUNTY_MSG_BOX_DLG) as BountyMsgBoxDlg;
		if (null == kMsg)
			return;

		kMsg.Init(true);
	}

	/// <summary>
	/// Reuses an open exchange dialog or loads one, then refreshes its list.
	/// </summary>
	void OnClickNPC(IUIObject _Obj)
	{
		ExchangeJewelryDlg kDlg = null;
		
		kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.DLG_JEWELRYEXCHANGE) as ExchangeJewelryDlg;
		if ( null == kDlg)
			kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.DLG_JEWELRYEXCHANGE) as ExchangeJewelryDlg;

		if (null != kDlg)
			kDlg.Update_List();
	}

	/// <summary>
	/// Sets the batch mode to bounty hunting and stores it in PlayerPrefs, then opens the grid
	/// dialog filled with the soldiers of the last start slot.
	/// </summary>
	void OnClickSolPlase(IUIObject _Obj)
	{
		SoldierBatch.SOLDIER_BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING;
		PlayerPrefs.SetInt(SoldierGridSave_CurrentInfo.GetBatchModePlayerPrefsKey(), (int)SoldierBatch.SOLDIER_BATCH_MODE);
		NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.SOLGRIDSAVE_DLG);

		SoldierGridSaveDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLGRIDSAVE_DLG) as SoldierGridSaveDlg;
		if (null != dlg)
		{
			int i32LastSlot = SoldierBatch_SlotBatch.GetLastStartSlot(SoldierBatch.SOLDIER_BATCH_MODE);
			dlg.GetCurrentInfo().AddRangeCurSoldierList(SoldierBatch.SMART_MILITARY_BATCH.GetCurSoldierInfoListBySlot(SoldierBatch.SOLDIER_BATCH_MODE, i32LastSlot, true, false));
			dlg.OnClickBatch(i32LastSlot, false);
		}
		
	}

	/// <summary>
	/// Draws a kind from 1 to 27, since Random.Range's int upper bound is exclusive, until it
	/// differs from every slot before the given index.
	/// </summary>
	void SetRandomKind(int _i32Index)
	{
		while (true)
		{
			m_arrUserKind[_i32Index] = UnityEngine.Random.Range(1, 28);
			
			bool bIsDupKind = false;
			
			for (int i = 0; i < _i32Index; ++i)
			{
				if(m_arrUserKind[i] != m_arrUserKind[_i32Index])
					continue;

				bIsDupKind = true;
				break;
			}

			if( false == bIsDupKind )
				break;
		}
	}

	/// <summary>
	/// Prev is hidden on the first page and Next on the last; when the max page is 1 the first
	/// branch applies, so Next stays visible.
	/// </summary>
	void PageBTShow()
	{
		if (ConstData.i32MinPage >= m_i16CurrentPage)
		{
			m_btPrevPage.Visible = false;
			m_btNextPage.Visible = true;
		}
		else if (m_i32MaxPage <= m_i16CurrentPage)
		{
			m_btPrevPage.Visible = true;
			m_btNextPage.Visible = false;
		}
		else
		{
			m_btPrevPage.Visible = true;
			m_btNextPage.Visible = true;
		}
	}

	/// <summary>
	/// SetMonster must run before SetBackground and SetRewardItem, because both read slot 0's Kind.
	/// </summary>
	public void ReceiveBountyInfo()
	{
		for (int i = 0; i < 3; ++i)
		{
			NEWBOUNTY_KIND kKind = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetNewBountyHuntKindInfoFromIndex(i);
			m_arrUserKind[i] = kKind.i32BOUNTYKind;
		}

		NEWBOUNTYHUNT_CURRENT kCurrent = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetNewBountyHuntCur();
		m_i16CurrentPage = kCurrent.i6Page;
		m_i32CurrentKind = kCurrent.i32BountyKIND;

		// Keeps a server page of 0 or one beyond the table inside the valid range.
		if (m_i16CurrentPage < ConstData.i32MinPage)
			m_i16CurrentPage = ConstData.i32MinPage;
		else if (m_i16CurrentPage > m_i32MaxPage)
			m_i16CurrentPage = (short)m_i32MaxPage;

		m_dtDifficulty.SetTexture( string.Format("Win_I_Difficulty_0{0}", m_i16CurrentPage) );
		
		PageBTShow();

		for (int i = 0; i < 3; ++i)
		{
			SetMonster(i, m_arrUserKind[i]);
		}

		SetBackground();
		SetRewardItem();
		SetMonsterClear();
		SetRePearlimit();
		SetResetButtonEnabled();
	}

	/// <summary>
	/// Sends an empty info request and changes no local state.
	/// </summary>
	public void RequestBountyInfo()
	{
		GS_NEWBOUNTYHUNT_INFO_GET_REQ kReq = new GS_NEWBOUNTYHUNT_INFO_GET_REQ();
		SendPacket.GetInstance().SendObject((ushort)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWBOUNTYHUNT_INFO_GET_REQ, kReq);
	}
}

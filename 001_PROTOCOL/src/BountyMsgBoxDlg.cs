/*
 * Shows a confirmation box for resetting bounty-hunt progress and sends the reset request when the
 * player confirms. Init takes a flag that picks between the legacy reset, paid with a fixed item
 * and constant, and the new reset, whose cost is looked up per reset count. Init fills the labels
 * and disables OK when the reset isn't allowed. OnOk repeats the same checks from fresh data
 * before sending GS_BOUNTYHUNT_REPEAT_REQ and closing. Init relies on the controls bound in
 * SetComponent, so it must run after the form is loaded.
 */
using System;
using UnityEngine;
using GAME;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;

public class BountyMsgBoxDlg : Form
{
	private Label m_LbCount;
	private Label m_LbLB_MySoulGem;
	private Label m_LbLB_UseSoulGem;
	private Button m_btBtn_ShopSoulGem1;
	private Button m_btBtn_ShopSoulGem2;
	private Button m_btBtn_Cancel;
	private Button m_btBtn_Ok;

	/// <summary>
	/// Set by Init and read by OnOk to choose the item source, the cost source and the request
	/// variant.
	/// </summary>
	private bool m_bIsNewBounty;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Bounty/DLG_BountyMsgBox", G_ID.BOUNTY_MSG_BOX_DLG, true);
	}
	
	public override void SetComponent()
	{
		this.m_LbCount = (base.GetControl("LB_Count") as Label);
		this.m_LbLB_MySoulGem = (base.GetControl("LB_MySoulGem") as Label);
		this.m_LbLB_UseSoulGem = (base.GetControl("LB_UseSoulGem") as Label);
		this.m_btBtn_ShopSoulGem1 = (base.GetControl("Btn_ShopSoulGem1") as Button);
		this.m_btBtn_ShopSoulGem2 = (base.GetControl("Btn_ShopSoulGem2") as Button);
		this.m_btBtn_Cancel = (base.GetControl("Button_cancel") as Button);
		this.m_btBtn_Ok = (base.GetControl("Button_ok") as Button);

		// Both shop buttons share one handler, which requests the sol-gem item mall listing.
		this.m_btBtn_ShopSoulGem1.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnMoveShop));
		this.m_btBtn_ShopSoulGem2.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnMoveShop));

		this.m_btBtn_Cancel.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClose));
		this.m_btBtn_Ok.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnOk));

		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}

	/// <summary>
	/// Stores the mode before the null check, so OnOk still sees the right mode even if the labels
	/// were never filled.
	/// </summary>
	public void Init(bool IsNewBounty)
	{
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		this.m_bIsNewBounty = IsNewBounty;
		if (myCharInfo == null)
			return;

		// nMaxNum is the free reset allowance plus a VIP bonus, so the label shows remaining
		// resets as nMaxNum - nClearNum.
		int nClearNum = (int)myCharInfo.GetCharDetail(39);
		int nMaxNum = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.BATTLE_BOUNTY_FREE_RESET);
		nMaxNum += NrTSingleton<NrTableVipManager>.Instance.GetBountyRefeshCountByVipLevel(NrTSingleton<NrTableVipManager>.Instance.GetLevelExp((int)myCharInfo.GetCharSubData(eCHAR_SUBDATA.TAKE_BOUNTY_HUNT_INC)));

		int myHaveItemNum = 0;
		int reqItemNum = 0;
		// 이벤트 감안
		float ratio = NrTSingleton<EventLimitManager>.Instance.GetEventPlayeTimeProportion(eEVENTLIMIT.BATTLE_BOUNTY_CHARGE_ITEM);
		// The event proportion is read as a percentage, so 50 becomes 0.5, and a non-positive
		// value means no discount (factor 1).
		if (ratio > 0.0f)
			ratio = (float)(ratio * 0.01);
		else
			ratio = 1.0f;

		if (!m_bIsNewBounty)
		{
			myHaveItemNum = NkUserInventory.GetInstance().GetItemCnt(70002);
			reqItemNum = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.BATTLE_BOUNTY_FREE_RESET_SOL_GEM);
		}
		else
		{
			// The cost row is keyed by the upcoming reset, nClearNum + 1. With no row, OK is
			// disabled and the labels stay unset.
			TABLE_NEWBOUNTY_RESET_INFO_DATA kNewBountyResetInfo = NrTSingleton<NewBountyManager>.Instance.GetNewBountyResetInfoData(nClearNum + 1);
			if (kNewBountyResetInfo == null)
			{
				m_btBtn_Ok.SetEnabled(false);
				return;
			}

			myHaveItemNum = NkUserInventory.GetInstance().GetItemCnt((int)kNewBountyResetInfo.i32NeedItemUnique);
			reqItemNum = (int)kNewBountyResetInfo.i32NeedItemNumCnt;
		}

		// Scales the cost by the event factor, for example 10 items at 50% becomes 5. Mathf.Round
		// sends halves to the even neighbour.
		int intettest = (int)Mathf.Round(reqItemNum * ratio);
		reqItemNum = intettest;

		// Text
		string strCount = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strCount, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4127"),
			"count1",
			nMaxNum - nClearNum,
			"count2", nMaxNum
		});
		m_LbCount.SetText(strCount);

		m_LbLB_MySoulGem.SetText(ANNUALIZED.Convert(myHaveItemNum));
		m_LbLB_UseSoulGem.SetText(ANNUALIZED.Convert(reqItemNum));

		// OK starts enabled and is only ever switched off here. Reaching the cap or lacking items
		// disables it, but the labels above are already filled.
		if (nClearNum >= nMaxNum)
		{
			m_btBtn_Ok.SetEnabled(false);
			return;
		}

		if (myHaveItemNum < reqItemNum)
		{
			m_btBtn_Ok.SetEnabled(false);
			return;
		}
	}

	public void OnMoveShop(IUIObject obj)
	{
		NrTSingleton<ItemMallItemManager>.Instance.Send_GS_ITEMMALL_INFO_REQ(eITEMMALL_TYPE.MALL_TYPE_SOLGEM, true, 0);
	}

	public void OnClose(IUIObject obj)
	{
		this.CloseNow();
	}  

	/// <summary>
	/// Rebuilds every check from current data rather than trusting the state Init saw, because
	/// counts or inventory may have changed while the box was open.
	/// </summary>
	public void OnOk(IUIObject obj)
	{
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (myCharInfo == null)
			return;

		short wstage = (short)COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.BABEL_BOUNTYHUNT_TUTORIAL_STAGE);
		byte byFloor = (byte)COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.BABEL_BOUNTYHUNT_TUTORIAL_SUBSTAGE);
		// Returns silently, without closing, until the player has reached the tutorial sub-floor
		// configured for bounty hunt.
		byte byHighFloor = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetBabelSubFloorRankInfo((short)wstage, (byte)eZone_Type.eGateType_BountyHunt, (byte)1);
		if (byFloor > byHighFloor)
			return;

		int nClearNum = (int)myCharInfo.GetCharDetail(39);
		int nMaxNum = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.BATTLE_BOUNTY_FREE_RESET);
		nMaxNum += NrTSingleton<NrTableVipManager>.Instance.GetBountyRefeshCountByVipLevel(NrTSingleton<NrTableVipManager>.Instance.GetLevelExp((int)myCharInfo.GetCharSubData(eCHAR_SUBDATA.TAKE_BOUNTY_HUNT_INC)));

		int myHaveItemNum = 0;
		int reqItemNum = 0;
		if (!m_bIsNewBounty)
		{
			myHaveItemNum = NkUserInventory.GetInstance().GetItemCnt(70002);
			reqItemNum = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.BATTLE_BOUNTY_FREE_RESET_SOL_GEM);
		}
		else
		{
			TABLE_NEWBOUNTY_RESET_INFO_DATA kNewBountyResetInfo = NrTSingleton<NewBountyManager>.Instance.GetNewBountyResetInfoData(nClearNum + 1);
			if (kNewBountyResetInfo == null)
			{
				m_btBtn_Ok.SetEnabled(false);
				return;
			}

			myHaveItemNum = NkUserInventory.GetInstance().GetItemCnt((int)kNewBountyResetInfo.i32NeedItemUnique);
			reqItemNum = (int)kNewBountyResetInfo.i32NeedItemNumCnt;
		}

		// 이벤트 감안
		float ratio = NrTSingleton<EventLimitManager>.Instance.GetEventPlayeTimeProportion(eEVENTLIMIT.BATTLE_BOUNTY_CHARGE_ITEM);
		ratio = (ratio > 0.0f) ? (float)(ratio * 0.01) : 1.0f;
		reqItemNum = (int)Mathf.Round(reqItemNum * ratio);

		if (nClearNum >= nMaxNum)
		{
			m_btBtn_Ok.SetEnabled(false);
			return;
		}

		if (myHaveItemNum < reqItemNum)
		{
			m_btBtn_Ok.SetEnabled(false);
			return;
		}

		// The dialog closes only when a request is actually sent; otherwise it stays open with
		// nothing happening.
		if (!m_bIsNewBounty)
		{
			if (NrTSingleton<BountyHuntManager>.Instance.IsClearBounty())
			{
				GS_BOUNTYHUNT_REPEAT_REQ kDeleteBounty = new GS_BOUNTYHUNT_REPEAT_REQ();
				SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BOUNTYHUNT_REPEAT_REQ, kDeleteBounty);

				this.CloseNow();
			}
		}
		else
		{
			short nLastPage = myCharInfo.GetLastNewBountyHuntClearPage();
			if (nLastPage > 0)
			{
				GS_BOUNTYHUNT_REPEAT_REQ kDeleteBounty = new GS_BOUNTYHUNT_REPEAT_REQ();
				// The only field set on the request marks it as a new-mode reset; the legacy
				// request is sent with defaults.
				kDeleteBounty.i8isNewBountyHunt = 1;
				SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BOUNTYHUNT_REPEAT_REQ, kDeleteBounty);

				this.CloseNow();
			}
		}
	}
}

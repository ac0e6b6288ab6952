/*
 * Shows the colosseum weekly reward window. SetComponent binds the controls, fills two reward
 * lists (one by rank range, one by grade) from NewColosseumManager data, and hides the grade
 * layer. It then asks the server for last week's result. Set_GS_NEWCOLOSSEUM_LASTWEEK_INFO_GET_ACK
 * fills the rank, reward and battle-record labels, caches grade, rank and total user count, and
 * enables the claim button from the reply. OnClickRewardGet sends those cached values back
 * unchanged, and the toolbar tabs switch between the rank and grade layers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NewColosseumRewardInfoDlg : UnityForms.Form
{
	private class ConstData
	{
		/// <summary>
		/// Layer numbers passed to SetShowLayer: the rank layer is shown for the RANK tab and the
		/// grade layer for the GRADE tab, and only one is visible at a time.
		/// </summary>
		public const int i32RankLayer = 4;
		public const int i32GradeLayer = 5;
	};

	/// <summary>
	/// Values match the toolbar panel indexes, because OnClickRewardTab casts the clicked panel
	/// index straight to this enum.
	/// </summary>
	private enum eREWARD_TAB
	{
		RANK = 0,
		GRADE,
	};

	private eREWARD_TAB m_CurrentTab;

	private UnityForms.Label m_lbLastWeekMyRank;
	private UnityForms.Label m_lbLastWeekMyGrade;
	private UnityForms.Label m_lbLastWeekBattleRecord;
	private UnityForms.Label m_lbMyRewardItem;
	private UnityForms.NewListBox m_nlbRankReward;
	private UnityForms.NewListBox m_nlbGradeReward;

	private UnityForms.Box m_bxRewardNotice;
	private UnityForms.Button m_btGetReward;

	private UnityForms.Toolbar m_tbRewardTab;
	private UnityForms.DrawTexture m_dtBackground;
	private UnityForms.DrawTexture m_dtRankingFrame;
	private UnityForms.DrawTexture m_dtLastWeekMyGrade;

	/// <summary>
	/// Cached from the last-week ACK and sent back as-is by OnClickRewardGet. They stay 0 until
	/// that ACK arrives.
	/// </summary>
	byte m_ui8Grade;
	int m_i32Rank;
	int m_i32TotalUserCount;

	public override void InitializeComponent()
	{
		this.Scale = true;
		UnityForms.Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll( ref form, "NewColosseum/DLG_NewColosseum_RewardInfo", G_ID.NEWCOLOREWARDINFO_DLG, false, true );
		this.SetScreenCenter();
		this.ShowBlackBG(1f);
	}

	public override void SetComponent()
	{
		// Every control fetched here is used later without a null check, so the layout file must
		// contain all these names.
		m_lbLastWeekMyRank = GetControl("LB_Rank") as UnityForms.Label;
		m_lbLastWeekMyGrade = GetControl("LB_GradeText") as UnityForms.Label;
		m_lbMyRewardItem = GetControl("LB_RewardItem") as UnityForms.Label;
		m_lbLastWeekBattleRecord = GetControl("LB_MyRecord2") as UnityForms.Label;
		m_nlbRankReward = GetControl("nlb_NewColosseumRankReward") as UnityForms.NewListBox;
		m_nlbGradeReward = GetControl("nlb_NewColosseumGradeReward") as UnityForms.NewListBox;

		m_bxRewardNotice = GetControl("Box_Notice1") as UnityForms.Box;
		m_btGetReward = GetControl("BT_RewardGet") as UnityForms.Button;
		m_btGetReward.Click += OnClickRewardGet;

		m_tbRewardTab = GetControl("ToolBar_Right") as UnityForms.Toolbar;
		m_dtBackground = GetControl("DT_BackBG") as UnityForms.DrawTexture;
		m_dtRankingFrame = GetControl("DT_RankingFrame") as UnityForms.DrawTexture;
		m_dtLastWeekMyGrade = GetControl("DT_GradeMark") as UnityForms.DrawTexture;

		m_dtBackground.SetTextureFromBundle( "ui/NewExploration/NewExploration_RankBG" );
		m_dtRankingFrame.SetTextureFromBundle( "UI/mythicraid/mythic_raid_dragonframe" );
		
		m_lbMyRewardItem.SetText(string.Empty);
		m_lbLastWeekMyRank.SetText(string.Empty);
		m_lbLastWeekMyGrade.SetText(string.Empty);
		m_lbLastWeekBattleRecord.SetText(string.Empty);

		m_tbRewardTab.Control_Tab[0].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3574");
		m_tbRewardTab.Control_Tab[0].AddValueChangedDelegate(OnClickRewardTab);
		m_tbRewardTab.Control_Tab[1].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4339");
		m_tbRewardTab.Control_Tab[1].AddValueChangedDelegate(OnClickRewardTab);

		// Tab 0 is RANK, which matches the grade layer being hidden below.
		m_tbRewardTab.SetSelectTabIndex(0);
	
		// Lowers the button and notice box z by the same 0.2, so their depth relative to each
		// other is kept.
		m_btGetReward.SetLocationZ(m_btGetReward.GetLocation().z - 0.2f);
		m_bxRewardNotice.SetLocationZ(m_bxRewardNotice.GetLocation().z - 0.2f);
	
		SetRankRewardList();
		SetGradeRewardList();
		// The claim button stays disabled until the server reply says the reward can be taken.
		SetGetReward(false);

		SetShowLayer(ConstData.i32GradeLayer, false);

		// Sent last, after every label has been bound, because the reply handler writes into those
		// labels.
		Send_GS_NEWCOLOSSEUM_LASTWEEK_INFO_GET_REQ();
	}

	/// <summary>
	/// Button enabled state and notice visibility always change together.
	/// </summary>
	public void SetGetReward(bool bIsCanGetReward)
	{
		m_btGetReward.SetEnabled(bIsCanGetReward);
		m_bxRewardNotice.Visible = bIsCanGetReward;
	}

	private void SetLastWeekMyInfo(PROTOCOL.GAME.GS_NEWCOLOSSEUM_LASTWEEK_INFO_GET_ACK ACK)
	{
		// Cached before the grade lookup, so a claim request still carries these values even when
		// the grade data is missing and the method returns early.
		m_ui8Grade = ACK.i8Grade;
		m_i32Rank = ACK.i32Rank;
		m_i32TotalUserCount = ACK.i32TotalUserCount;

		NEWCOLOSSEUM_GRADE_DATA GradeData
			= NrTSingleton<NewColosseumManager>.Instance.GetGradeDataByGrade((GAME.eNEWCOLOSSEUM_GRADE)ACK.i8Grade);
		// On an early return, the rank, reward and record labels keep the empty text set in
		// SetComponent.
		if( AvaliableManager.IsNullptr(GradeData) == true )
			return;

		m_dtLastWeekMyGrade.SetTexture( GradeData.GetGradeIconKey() );

		m_lbLastWeekMyGrade.Text = 
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(GradeData.GetGradeTextKey());

		//////////////////////////////////////////////////////////////////////////
		// 나의 지난주 등수

		string szText = string.Empty;

		// Rank as a percentage with two truncated decimals. For example, rank 37 of 1200 gives
		// 0.030833, then 308.33, truncated to 308, then 3.08. A total of 0 gives 0 instead of
		// dividing by zero.
		double dtemp = 
			ACK.i32TotalUserCount==0 ? 0.0 : (double)ACK.i32Rank/(double)ACK.i32TotalUserCount;
		dtemp = Math.Truncate( dtemp*10000.0 ) * 0.01;

		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szText,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4385"), 
			"count1", ACK.i32Rank, 
			"count2", dtemp.ToString() );
		
		m_lbLastWeekMyRank.SetText( szText );

		//////////////////////////////////////////////////////////////////////////
		// 나의 지난주 보상

		string szRewardGradeText = string.Empty;
		string szRewardRankText = string.Empty;

		szText = string.Empty;
		// A reward line is built only for a nonzero item unique. The grade line comes first and
		// the rank line is appended after a newline, so a rank-only reward leaves the text
		// starting with a newline.
		if( ACK.i32RewardGradeItemUnique != 0 )
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szRewardGradeText,
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1697"),
				"itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(ACK.i32RewardGradeItemUnique), 
				"count", ACK.i32RewardGradeItemCount);

			szText = szRewardGradeText;
		}
		
		if( ACK.i32RewardRankItemUnique != 0 )
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szRewardRankText,
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1697"),
				"itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(ACK.i32RewardRankItemUnique),
				"count", ACK.i32RewardRankItemCount);

			szText += "\n" + szRewardRankText;
		}
		
		m_lbMyRewardItem.SetText( szText );

		//////////////////////////////////////////////////////////////////////////
		// 나의 지난주 기록

		szText = string.Empty;

		// Win rate as a percentage, truncated like the rank. For example, 2 wins and 1 loss give
		// 0.6666, then 6666, then 66.66. The short counts are added as int, and 0 games give 0.
		dtemp = 
			(ACK.i16WinCount + ACK.i16LoseCount)==0 ? 0.0 : 
			(double)ACK.i16WinCount/(double)(ACK.i16WinCount + ACK.i16LoseCount);
		dtemp = Math.Truncate( dtemp*10000.0 ) * 0.01;

		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szText,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4386"), 
			"count1", ACK.i16WinCount, 
			"count2", dtemp.ToString() );

		m_lbLastWeekBattleRecord.SetText( szText );
	}

	private void SetRankRewardList()
	{
		// The list is filled only once. Any later call while it has items does nothing.
		if (0 != m_nlbRankReward.Count)
			return;

		List<NEWCOLOSSEUM_RANK_REWARD_DATA> DataList = NrTSingleton<NewColosseumManager>.Instance.GetAllRewardData();
		foreach(NEWCOLOSSEUM_RANK_REWARD_DATA RewardData in DataList)
		{
			UnityForms.NewListItem Item = GetRankRewardItem(RewardData);
			if (AvaliableManager.IsNullptr(Item) == true)
				continue;

			m_nlbRankReward.Add(Item);
		}
	}

	private void SetGradeRewardList()
	{
		if (0 != m_nlbGradeReward.Count )
			return;

		byte ui8MaxGrade = (byte)GAME.eNEWCOLOSSEUM_GRADE.DIAMOND;
		byte ui8MinGrade = (byte)GAME.eNEWCOLOSSEUM_GRADE.BRONZE_I;

		// Walks every byte grade value from BRONZE_I to DIAMOND inclusive. Grades with no data, or
		// whose row cannot be built, are skipped.
		for (byte i = ui8MinGrade; i <= ui8MaxGrade; ++i)
		{
			NEWCOLOSSEUM_GRADE_DATA GradeData = NrTSingleton<NewColosseumManager>.Instance.GetGradeDataByGrade((GAME.eNEWCOLOSSEUM_GRADE)i);
			if (AvaliableManager.IsNullptr(GradeData) == true)
				continue;

			UnityForms.NewListItem Item = GetGradeRewardItem(GradeData);
			if (AvaliableManager.IsNullptr(Item) == true)
				continue;

			m_nlbGradeReward.Add(Item);
		}
	}

	private UnityForms.NewListItem GetRankRewardItem(NEWCOLOSSEUM_RANK_REWARD_DATA RankRewardData)
	{
		if (AvaliableManager.IsNullptr(RankRewardData) == true)
			return null;

		UnityForms.NewListItem Item = new UnityForms.NewListItem(m_nlbRankReward.ColumnNum, true, string.Empty);

		string szRank = string.Empty;

		// Grade-1 entries show either a single rank (when min and max are both 1) or a min-to-max
		// range. Every other grade shows only its max rank.
		if (RankRewardData.GetGrade() == 1)
		{
			if (RankRewardData.GetMinRank() == 1 && RankRewardData.GetMaxRank() == 1)
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szRank, 
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1186"),
					"count", RankRewardData.GetMinRank());
			}
			else
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szRank, 
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2651"),
					"count1", RankRewardData.GetMinRank(),
					"count2", RankRewardData.GetMaxRank());
			}
		}
		else
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szRank, 
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("672"),
				"Count", RankRewardData.GetMaxRank());
		}

		// Column 2 holds the rank text, column 4 the item icon, and column 0 the item name with
		// count.
		Item.SetListItemData(2, szRank);

		UIBaseInfoLoader itemIcon = NrTSingleton<ItemManager>.Instance.GetItemTexture(RankRewardData.GetRewardItemUnique());
		// A reward item with no texture drops the whole row, because the caller skips null items.
		if (AvaliableManager.IsNullptr(itemIcon) == true)
			return null;

		Item.SetListItemData(4, itemIcon);

		string szItemName = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szItemName,
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1803"),
				"itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(RankRewardData.GetRewardItemUnique()));
		string szItemCount = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szItemCount,
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("632"),
				"count", RankRewardData.GetRewardItemCount());
		// szRank is reused here to hold the item name and count text.
		szRank = szItemName + " " + szItemCount;

		Item.SetListItemData(0, szRank);
			
		return Item;
	}

	private UnityForms.NewListItem GetGradeRewardItem(NEWCOLOSSEUM_GRADE_DATA GradeData)
	{
		if (AvaliableManager.IsNullptr(GradeData) == true)
			return null;

		UnityForms.NewListItem Item = new UnityForms.NewListItem(m_nlbGradeReward.ColumnNum, true, string.Empty);

		// Column 4 holds the grade icon, column 3 the reward item icon, and column 0 the name with
		// count. A missing item texture drops the row.
		Item.SetListItemData(4, GradeData.GetGradeIconKey());

		UIBaseInfoLoader itemIcon = NrTSingleton<ItemManager>.Instance.GetItemTexture(GradeData.GetRewardItemUnique());
		if (AvaliableManager.IsNullptr(itemIcon) == true)
			return null;

		Item.SetListItemData(3, itemIcon);

		string szRewardItems = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szRewardItems,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1803"),
			"itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(GradeData.GetRewardItemUnique()));
		string szItemCount = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szItemCount,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("632"),
			"count", GradeData.GetRewardItemCount());

		Item.SetListItemData(0, szRewardItems + " " + szItemCount);

		return Item;
	}

	private void OnClickRewardTab( IUIObject Obj )
	{
		UIPanelTab tab = AvaliableManager.GetObject<UIPanelTab>(Obj);
		if (AvaliableManager.IsNullptr(tab) == true
			|| AvaliableManager.IsNullptr(tab.panel) == true)
			return;

		// Clicks on the panel that is already current are ignored.
		if (tab.panel.index == tab.panelManager.CurrentPanel.index)
			return;

		// An index other than 0 or 1 matches no case, so the layers are left as they are.
		m_CurrentTab = (eREWARD_TAB) tab.panel.index;

		//////////////////////////////////////////////////////////////////////////
		switch (m_CurrentTab)
		{
		case eREWARD_TAB.GRADE:
			SetShowLayer(ConstData.i32GradeLayer, true);
			SetShowLayer(ConstData.i32RankLayer, false);
			break;
		case eREWARD_TAB.RANK:
			SetShowLayer(ConstData.i32GradeLayer, false);
			SetShowLayer(ConstData.i32RankLayer, true);
			break;
		}
	}

	private void OnClickRewardGet(IUIObject Obj)
	{
		// Sends whatever was cached from the last ACK; this handler does not recheck eligibility
		// itself.
		PROTOCOL.GAME.GS_NEWCOLOSSEUM_WEEK_REWARD_SET_REQ ToPacket = new PROTOCOL.GAME.GS_NEWCOLOSSEUM_WEEK_REWARD_SET_REQ();

		ToPacket.i8Grade = m_ui8Grade;
		ToPacket.i32Rank = m_i32Rank;
		ToPacket.i32TotalUserCount = m_i32TotalUserCount;

		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWCOLOSSEUM_WEEK_REWARD_SET_REQ, ToPacket);
	}

	//------------------------------ Send/Receive Packet Method ------------------------------//

	public void Set_GS_NEWCOLOSSEUM_LASTWEEK_INFO_GET_ACK(PROTOCOL.GAME.GS_NEWCOLOSSEUM_LASTWEEK_INFO_GET_ACK ACK)
	{
		// Labels are filled first. The button state then comes from the reply even if the grade
		// data lookup returned early.
		SetLastWeekMyInfo( ACK );

		SetGetReward(ACK.bIsCanGetReward);
	}

	private void Send_GS_NEWCOLOSSEUM_LASTWEEK_INFO_GET_REQ()
	{
		PROTOCOL.GAME.GS_NEWCOLOSSEUM_LASTWEEK_INFO_GET_REQ ToPacket = new PROTOCOL.GAME.GS_NEWCOLOSSEUM_LASTWEEK_INFO_GET_REQ();
		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWCOLOSSEUM_LASTWEEK_INFO_GET_REQ, ToPacket);
	}
}

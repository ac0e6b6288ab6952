/*
 * Runs the exploration ranking dialog, which has three parts: a rank list fetched from the server
 * in pages, a reward table read from NewExplorationManager, and the player's last-week result with
 * a reward claim button. SetComponent binds the controls, fills the reward table and sends the
 * first rank list request, which also asks for last-week play info. Each rank entry then arrives
 * through AddRankList, and RankRepositionItems finishes a batch. When the list is scrolled to its
 * end, OnScrollDelegate asks for the next page, starting after the highest rank shown so far. The
 * two toolbar tabs switch between layers 4 and 5.
 */
using PROTOCOL;
using PROTOCOL.GAME;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

public class NewExploration_RankingDlg : Form
{
	private DrawTexture m_dtBackBG;
	private DrawTexture m_dtRankingFrame;
	private Label m_lbRankNum;
	private Label m_lbRankPercent;
	private Label m_lbRewardItem;
	private Label m_lbRewardItem2;
	private Label m_lbBestPoint;
	private Label m_lbLastWeekPoint;
	private Toolbar m_tbTab;
	private Button m_btRewardGet;
	private Box m_box_Noti;
	private NewListBox m_nlbReward;
	private NewListBox m_nlbRank;
	/// <summary>
	/// Highest rank added to the rank list so far; the next page request starts at this value plus
	/// one.
	/// </summary>
	private int m_nLastRank;
	/// <summary>
	/// Set after a page request is sent and cleared by RankRepositionItems, so only one page
	/// request is outstanding at a time.
	/// </summary>
	private bool m_bListLoadingOrEnd;
	/// <summary>
	/// Loads the dialog layout, moves the form one unit lower on z and centers it on screen.
	/// </summary>
	public override void InitializeComponent()
	{
			Form form = this;
			NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewExploration/DLG_NewExplorationRanking", G_ID.NEWEXPLORATION_RANKING_DLG, false, true);
			ShowBlackBG(1f);
			SetLocation(GetLocation().x, GetLocation().y, GetLocation().z - 1f);
			SetScreenCenter();
	}
	public override void SetComponent()
	{
		m_dtBackBG = GetControl("DT_BackBG") as DrawTexture;
		m_dtBackBG.SetTextureFromBundle("ui/NewExploration/NewExploration_RankBG");

		m_tbTab = GetControl("ToolBar_Right") as Toolbar;
		(m_tbTab.Control_Tab[0] as UIRadioBtn).Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("789");
		(m_tbTab.Control_Tab[1] as UIRadioBtn).Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("586");
		// Delegate.Combine appends OnClickTab, so any handlers already on the tab buttons keep
		// running.
		m_tbTab.Control_Tab[0].ButtonClick = (EZValueChangedDelegate)System.Delegate.Combine((System.Delegate)m_tbTab.Control_Tab[0].ButtonClick, (System.Delegate)new EZValueChangedDelegate(OnClickTab));
		m_tbTab.Control_Tab[1].ButtonClick = (EZValueChangedDelegate)System.Delegate.Combine((System.Delegate)m_tbTab.Control_Tab[1].ButtonClick, (System.Delegate)new EZValueChangedDelegate(OnClickTab));
		// Selects the first tab on the toolbar and shows its layer directly, so the visible tab
		// and the shown layer start out matching.
		m_tbTab.SetSelectTabIndex(0);
		SelectTab(0);

		m_dtRankingFrame = GetControl("DT_RankingFrame") as UnityForms.DrawTexture;
		m_dtRankingFrame.SetTextureFromBundle("UI/mythicraid/mythic_raid_dragonframe");
		m_lbRankNum = GetControl("LB_RankingNum") as UnityForms.Label;
		(m_lbRankNum as AutoSpriteControlBase).SetText("0");
		m_lbRewardItem = GetControl("LB_RewardItem") as UnityForms.Label;
		(m_lbRewardItem as AutoSpriteControlBase).SetText(string.Empty);
		m_lbRewardItem2 = GetControl("LB_RewardItem2") as Label;
		(m_lbRewardItem2 as AutoSpriteControlBase).SetText(string.Empty);
		m_lbRankPercent = GetControl("LB_RankPercent") as Label;
		m_lbBestPoint = GetControl("LB_MyBest02") as Label;
		(m_lbBestPoint as AutoSpriteControlBase).SetText(string.Empty);
		m_lbLastWeekPoint = GetControl("LB_MyRank02") as Label;
		(m_lbLastWeekPoint as AutoSpriteControlBase).SetText(string.Empty);
		// The rank percent label starts with a count of 0 until last-week info arrives.
		string text = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3561"),
			"count",
			0
		});
		(m_lbRankPercent as AutoSpriteControlBase).SetText(text);

		m_btRewardGet = GetControl("BT_RewardGet") as Button;
		m_btRewardGet.Click = (EZValueChangedDelegate)System.Delegate.Combine((System.Delegate)m_btRewardGet.Click, (System.Delegate)new EZValueChangedDelegate(OnClickRewardGet));
		(m_btRewardGet as UIButton).SetEnabled(false);
		m_box_Noti = GetControl("Box_Notice1") as Box;
		(m_box_Noti as AutoSpriteControlBase).Hide(true);
		// 보상리스트
		m_nlbReward = GetControl("nlb_RewardListBox") as NewListBox;

		// 랭킹 리스트박스
		m_nlbRank = GetControl("nlb_RankListBox") as NewListBox;
		m_nlbRank.Reserve = false;
		// Scrolling the rank list drives paging through OnScrollDelegate.
		m_nlbRank.SlidePosChangeDelegate = (EZValueChangedDelegate)System.Delegate.Combine((System.Delegate)m_nlbRank.SlidePosChangeDelegate, (System.Delegate)new EZValueChangedDelegate(OnScrollDelegate));

		SetRewardList();

		// The paging counter is reset, and the first request sets only bLastWeekPlayInfo, asking
		// for the player's last-week result along with the first page.
		m_nLastRank = 0;
		PROTOCOL.GAME.GS_NEWEXPLORATION_RANK_LIST_GET_REQ gS_NEWEXPLORATION_RANK_LIST_GET_REQ = new PROTOCOL.GAME.GS_NEWEXPLORATION_RANK_LIST_GET_REQ();
		gS_NEWEXPLORATION_RANK_LIST_GET_REQ.bLastWeekPlayInfo = true;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWEXPLORATION_RANK_LIST_GET_REQ, gS_NEWEXPLORATION_RANK_LIST_GET_REQ);
	}

	/// <summary>
	/// Adds one reward table row per reward tier. Column 0 holds the first item's name and count, 2
	/// the rank condition, 4 the first item icon, and 5 and 6 the second item's icon and text,
	/// which are hidden when there is no second item. Nothing is added if the manager returns null.
	/// </summary>
	private void SetRewardList()
	{
		List<NEWEXPLORATION_RANK_REWARD> list = NrTSingleton<NewExplorationManager>.Instance.GetRankRewardList();

		if (list == null)
			return;

		string szTemp = string.Empty;
		foreach (var itr in list)
		{
			NEWEXPLORATION_RANK_REWARD pkReward = itr;

			NewListItem newItem = new UnityForms.NewListItem(m_nlbReward.ColumnNum, true, string.Empty);

			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szTemp, new System.Object[] {
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1697"),
					"itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(pkReward.i32ItemUnique[0]),
					"count", ANNUALIZED.Convert(pkReward.i32ItemNum[0])});
			newItem.SetListItemData(0, szTemp, null, null, null, true, SpriteText.Font_Effect.NONE);

			// Cleared so that the rank condition text does not start from the item text built
			// above.
			szTemp = "";

			// For rank type 1, equal bounds show one value (min 3 and max 3 shows just 3), while
			// different bounds show both (min 4, max 10). Every other type shows only the max
			// value, with a different text.
			if (pkReward.bRankType == 1)
			{
				if (pkReward.i16MAX_Rank_Rate == pkReward.i16Min_Rank_Rate)
				{
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szTemp, new System.Object[] {
								NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1186"),
								"count", pkReward.i16Min_Rank_Rate});
				}
				else
				{
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szTemp, new System.Object[] {
							NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2651"),
							"count1", pkReward.i16Min_Rank_Rate,
							"count2", pkReward.i16MAX_Rank_Rate});
				}
			}
			else
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szTemp, new System.Object[] {
							NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("672"),
							"Count", pkReward.i16MAX_Rank_Rate});
			}
			newItem.SetListItemData(2, szTemp, null, null, null, true, SpriteText.Font_Effect.NONE);

			newItem.SetListItemData(4, NrTSingleton<ItemManager>.Instance.GetItemTexture(pkReward.i32ItemUnique[0]));

			// A second item is shown only when both its unique and its count are positive.
			if (0 < pkReward.i32ItemUnique[1] && 0 < pkReward.i32ItemNum[1])
			{
				newItem.SetListItemData(5, NrTSingleton<ItemManager>.Instance.GetItemTexture(pkReward.i32ItemUnique[1]));

				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szTemp, new System.Object[] {
							NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1697"),
							"itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(pkReward.i32ItemUnique[1]),
							"count", ANNUALIZED.Convert(pkReward.i32ItemNum[1])});
				newItem.SetListItemData(6, szTemp, null, null, null, true, SpriteText.Font_Effect.NONE);
			}
			else
			{
				newItem.SetListItemData(5, false);
				newItem.SetListItemData(6, false);
			}

			m_nlbReward.Add(newItem);
		}
	}

	/// <summary>
	/// Builds one rank row: name in column 0, rank in 2, score in 5, guild in 6 and portrait in 8.
	/// It also raises m_nLastRank, so paging keeps working even if entries arrive out of order.
	/// </summary>
	public void AddRankList(PROTOCOL.NEWEXPLORATION_RANK_LIST_INFO info)
	{
		NewListItem newItem = new UnityForms.NewListItem(m_nlbRank.ColumnNum, true, string.Empty);

		string szTemp = string.Empty;

		// 닉네임
		newItem.SetListItemData(0, TKString.NEWString(info.szCharName), null, null, null, true, SpriteText.Font_Effect.NONE);
		// 순위
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szTemp, new System.Object[] {
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1186"),
				"count", ANNUALIZED.Convert(info.i32Rank)});
		newItem.SetListItemData(2, szTemp, null, null, null, true, SpriteText.Font_Effect.NONE);
		
		// 포인트
		if (info.i8SubFloor != 11)
		{
			// Integer division truncates the damage to thousands before formatting. For example,
			// floor 3, subfloor 4 and damage 1,234,567 give floor 3, subfloor 4 and 1234 thousand.
			// A subfloor of 11 shows interface text 4468 in place of the floor numbers.
			szTemp = string.Format("{0}-{1}({2}K)",
									info.i8Floor,
									info.i8SubFloor,
									ANNUALIZED.Convert((info.i64BossDamage / 1000)));
		}
		else
		{
			szTemp = string.Format("{0} ({1}K)",
									NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4468"),
									ANNUALIZED.Convert((info.i64BossDamage / 1000)));
		}
		newItem.SetListItemData(5, szTemp, null, null, null, true, SpriteText.Font_Effect.NONE);

		// 길드명
		newItem.SetListItemData(6, TKString.NEWString(info.szCharGuildName), null, null, null, true, SpriteText.Font_Effect.NONE);
		
		// 캐릭터 이미지
		CostumeDrawTextureInfo drawInfo = new CostumeDrawTextureInfo();
		// Grade -1 is passed with the small face portrait; the costume portrait path comes from
		// the entry's costume unique.
		drawInfo.imageType = eCharImageType.SMALL;
		drawInfo.charKind = info.i32FaceCharKind;
		drawInfo.grade = -1;
		drawInfo.costumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(info.i32FaceCharCostumeUnique);
		newItem.SetListItemData(8, drawInfo);
		m_nlbRank.Add(newItem);

		if (m_nLastRank < info.i32Rank)
			m_nLastRank = info.i32Rank;
	}

	/// <summary>
	/// Lays out the rows added by AddRankList and clears the loading flag, so the next scroll to
	/// the end can request another page.
	/// </summary>
	public void RankRepositionItems()
	{
		m_nlbRank.RepositionItems();

		m_bListLoadingOrEnd = false;
	}

	/// <summary>
	/// Fills the last-week panel: rank, rank percent, last-week and best scores, and, when a reward
	/// applies, the reward item names and the claim button state.
	/// </summary>
	public void SetLastWeekPlayInfo(PROTOCOL.NEWEXPLORATION_LASTWEEK_PLAY_INFO info)
	{
		(m_lbRankNum as AutoSpriteControlBase).SetText(ANNUALIZED.Convert(info.i32LastWeekRank));

		// 순위 퍼센트
		string szTemp = string.Empty;

		float fRankRate = 0.0f;

		// The rate stays 0 when the rank or the user count is zero, which avoids dividing by zero.
		// For example, rank 25 of 200 users gives 25*100/200 = 12.5, shown as "12.50".
		if ( info.i32LastWeekRank != 0 && info.i32LastWeekTotalUserCount != 0 )
		{
			fRankRate = (float)info.i32LastWeekRank * 100f / (float)info.i32LastWeekTotalUserCount;
		}

		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szTemp, new System.Object[] {
							NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3553"),
							"Count", string.Format("{0:0.00}", fRankRate)});

		(m_lbRankPercent as AutoSpriteControlBase).SetText(szTemp);

		// 주회 점수
		szTemp = string.Format("{0}-{1}({2}K)", 
										info.i8LastWeekFloor,
										info.i8LastWeekSubFloor,
										ANNUALIZED.Convert(info.i64LastWeekBossDamage / 1000));

		(m_lbLastWeekPoint as AutoSpriteControlBase).SetText(szTemp);

		// 최고 점수
		szTemp = string.Format("{0}-{1}({2}K)", 
										info.i8BestFloor,
										info.i8BestSubFloor,
										ANNUALIZED.Convert(info.i64BestBossDamage / 1000));

		(m_lbBestPoint as AutoSpriteControlBase).SetText(szTemp);

		// 보상 아이템 표시
		if (0 < info.i8LastWeekFloor
			&& 0 < info.i8LastWeekSubFloor
			&& 0 < info.i32LastWeekRank)
		{
			NEWEXPLORATION_RANK_REWARD pkRankReward

			= NrTSingleton<NewExplorationManager>.Instance.GetRankReward(info.i32LastWeekRank, info.i32LastWeekTotalUserCount);

			// When no reward tier matches, the item labels stay as they were, but the button state
			// is still set below.
			if (pkRankReward != null)
			{
				// 아이템 보상
				szTemp = string.Empty;
				if (0 < pkRankReward.i32ItemUnique[0] && 0 < pkRankReward.i32ItemNum[0])
				{
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szTemp, new System.Object[] {
							NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1697"),
							"itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(pkRankReward.i32ItemUnique[0]),
							"count", ANNUALIZED.Convert(pkRankReward.i32ItemNum[0])});
				}
				(m_lbRewardItem as AutoSpriteControlBase).SetText(szTemp);

				// Reset so that the second label is empty when there is no second item, instead of
				// repeating the first item's text.
				szTemp = string.Empty;
				if (0 < pkRankReward.i32ItemUnique[1] && 0 < pkRankReward.i32ItemNum[1])
				{
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szTemp, new System.Object[] {
							NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1697"),
							"itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(pkRankReward.i32ItemUnique[1]),
							"count", ANNUALIZED.Convert(pkRankReward.i32ItemNum[1])});
				}
				(m_lbRewardItem2 as AutoSpriteControlBase).SetText(szTemp);
			}

			// The button is enabled, and its notice shown, only while bRankReward is false.
			SetRewardBnt(!info.bRankReward);
		}
	}

	/// <summary>
	/// Enables the claim button and shows the notice together, or disables the button and hides the
	/// notice.
	/// </summary>
	public void SetRewardBnt(bool enable)
	{
		(m_btRewardGet as UIButton).SetEnabled(enable);
		(m_box_Noti as AutoSpriteControlBase).Hide(!enable);
	}

	/// <summary>
	/// Ignores any sender that is not a tab with a panel; otherwise it switches to the tab whose
	/// panel index matches.
	/// </summary>
	public void OnClickTab(IUIObject obj)
	{
		UIPanelTab tab = obj as UIPanelTab;
		if (null == tab || null == tab.panel)
			return;

        SelectTab(tab.panel.index);
	}
	/// <summary>
	/// Index 0 shows layer 4 and hides layer 5; any other index does the reverse.
	/// </summary>
	public void SelectTab(int index)
	{
		if ( index == 0 )
		{
			SetShowLayer(4, true);
			SetShowLayer(5, false);
		}
		else
		{
			SetShowLayer(4, false);
			SetShowLayer(5, true);
		}
	}
	/// <summary>
	/// Sends a claim request with no fields set; the button is not disabled here.
	/// </summary>
	public void OnClickRewardGet(IUIObject obj )
	{
		PROTOCOL.GAME.GS_NEWEXPLORATION_RANK_REWARD_GET_REQ gS_NEWEXPLORATION_RANK_REWARD_GET_REQ = new PROTOCOL.GAME.GS_NEWEXPLORATION_RANK_REWARD_GET_REQ();
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWEXPLORATION_RANK_REWARD_GET_REQ, gS_NEWEXPLORATION_RANK_REWARD_GET_REQ);
	}

	/// <summary>
	/// Requests the next page only when the list is scrolled to its end (position 1.0 or more) and
	/// no request is pending. For example, if the last rank shown is 50, the request starts at 51.
	/// The flag stays set until RankRepositionItems clears it.
	/// </summary>
	public void OnScrollDelegate(IUIObject obj)
	{
		if ( m_nlbRank.ScrollPosition < 1.0f )
			return;

		if (m_bListLoadingOrEnd == true)
			return;
		
		PROTOCOL.GAME.GS_NEWEXPLORATION_RANK_LIST_GET_REQ gS_NEWEXPLORATION_RANK_LIST_GET_REQ = new PROTOCOL.GAME.GS_NEWEXPLORATION_RANK_LIST_GET_REQ();
		gS_NEWEXPLORATION_RANK_LIST_GET_REQ.bLastWeekPlayInfo = false;
		gS_NEWEXPLORATION_RANK_LIST_GET_REQ.i32MinRank = m_nLastRank + 1;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWEXPLORATION_RANK_LIST_GET_REQ, gS_NEWEXPLORATION_RANK_LIST_GET_REQ);

		m_bListLoadingOrEnd = true;
	}
}

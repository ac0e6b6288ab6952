/*
 * Shows the result of a sweep battle as a dialog: each soldier's experience gain in two tabs, a
 * merged reward list, and a repeat button. After SetComponent has bound the controls, a caller
 * fills the soldier and reward lists with AddSolInfo and AddRewardInfo and then calls
 * ShowSweepBattleResult. That call draws the tab chosen by m_ShowType and the rewards. A tab click
 * redraws the soldier list from the same stored data and recomputes the total. The repeat button
 * starts either a Babel tower flow, which reads the last played floor from PlayerPrefs, or an
 * adventure flow, as chosen through SetRepeatButton.
 */
using System.Collections.Generic;
using System;
using GAME;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

public class SweepBattle_Result : Form
{
	/// <summary>
	/// Soldier results in the order they were added; both tab renderers read this list. It is never
	/// cleared here, so repeated AddSolInfo calls accumulate.
	/// </summary>
	private List<GS_BATTLE_NEWRESULT_SOLDIER> m_SolInfoList = new List<GS_BATTLE_NEWRESULT_SOLDIER>();
	/// <summary>
	/// Raw reward entries, which may repeat the same item unique across entries;
	/// _LinkSpeacialItemData merges them before display.
	/// </summary>
	private List<GS_SWEEPBATTLE_REWARD_DATA> m_ItemInfoList = new List<GS_SWEEPBATTLE_REWARD_DATA>();

	/// <summary>
	/// Per-render merge of m_ItemInfoList, keyed by item unique, with counts summed. It is cleared
	/// at the start of each reward render.
	/// </summary>
	private Dictionary<int, sItemInfo> m_SummaryItemInfo = new Dictionary<int, sItemInfo>();

	/// <summary>
	/// Selects which soldier tab ChangeSolExpShow draws. Only NOMAL_EXP and EVOLUTION_EXP produce
	/// output; any other value leaves the soldier list untouched.
	/// </summary>
	public RESULT_SOLEXP_TYPE m_ShowType;

	private Button m_btClose;
	private Button m_btRepeat;
	private Label m_lbGetEXP;
	private NewListBox m_nlSolInfo;
	private Label m_lbExpTotalGet;
	protected Toolbar m_Toolbar;
	private ListBox m_ItemList;

	private DrawTexture m_dtTotalBG;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "SweepBattle/DLG_SweepBattle_Result", G_ID.SWEEPBATTLE_RESULT_DLG, false);
	}

	public override void SetComponent()
	{
		m_Toolbar = GetControl("ToolBar_EXP") as Toolbar;

		(m_Toolbar.Control_Tab[0] as UIRadioBtn).Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("232");
		(m_Toolbar.Control_Tab[1] as UIRadioBtn).Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("440");

		// Both tabs share OnClickTab, which tells them apart by the panel index of the clicked
		// tab.
		m_Toolbar.Control_Tab[0].ButtonClick = (EZValueChangedDelegate)Delegate.Combine(m_Toolbar.Control_Tab[0].ButtonClick, new EZValueChangedDelegate(this.OnClickTab));
		m_Toolbar.Control_Tab[1].ButtonClick = (EZValueChangedDelegate)Delegate.Combine(m_Toolbar.Control_Tab[1].ButtonClick, new EZValueChangedDelegate(this.OnClickTab));

		m_nlSolInfo = GetControl("NewListBox_SolGetEXP") as NewListBox;
		m_lbExpTotalGet = GetControl("Label_GetEXPNUM") as Label;

		m_ItemList = GetControl("ListBox_RootItemList") as ListBox;
		// Reward rows use six column rects: background, frame, icon, name, an unused second text
		// line and count. The AddLinkItemDataList overloads fill them by these indices.
		m_ItemList.Reserve = false;
		m_ItemList.ColumnNum = 6;

		m_ItemList.LineHeight = 100.0f;
		m_ItemList.itemSpacing = 2.0f;
		m_ItemList.UseColumnRect = true;

		// Column 0 spans the full 530 by 100 row, matching LineHeight, so the background sprite
		// covers the whole line.
		m_ItemList.SetColumnRect(0, 0, 0, 530, 100);
		m_ItemList.SetColumnRect(1, 13, 13, 74, 74);
		m_ItemList.SetColumnRect(2, 20, 20, 60, 60);
		m_ItemList.SetColumnRect(3, 101, 17, 300, 30, SpriteText.Anchor_Pos.Middle_Left, 28);
		m_ItemList.SetColumnRect(4, 101, 53, 300, 30, SpriteText.Anchor_Pos.Middle_Left, 28);
		m_ItemList.SetColumnRect(5, 423, 32, 150, 36, SpriteText.Anchor_Pos.Middle_Left, 32);

		m_lbGetEXP = GetControl("Label_GetEXP") as Label;

		m_dtTotalBG = GetControl("DrawTexture_TotalBG") as DrawTexture;

		m_btRepeat = GetControl("Button_repeat") as Button;
		// Babel repeat is the default handler; SetRepeatButton can later install another handler
		// through the same call.
		m_btRepeat.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnClickBabelRepeat));

		m_btClose = GetControl("Button_ok") as Button;
		m_btClose.Click = (EZValueChangedDelegate)Delegate.Combine(m_btClose.Click, new EZValueChangedDelegate(this.OnClickClose));

		SetScreenCenter();
		ShowBlackBG(0.5f);

		// Must run after m_dtTotalBG is fetched just above, because InitComponent sets its
		// texture.
		InitComponent();
	}

	public override void Update()
	{
	}

	public override void OnClose()
	{
		base.OnClose();
	}

	public void AddSolInfo(GS_BATTLE_NEWRESULT_SOLDIER solInfo)
	{
		m_SolInfoList.Add(solInfo);
	}

	public void AddRewardInfo(GS_SWEEPBATTLE_REWARD_DATA rewardInfo)
	{
		m_ItemInfoList.Add(rewardInfo);
	}

	public void ShowSweepBattleResult()
	{
		// Soldier tab first, then rewards. The two are independent, but both depend on the Add
		// calls having run beforehand.
		ChangeSolExpShow();
		_LinkSpeacialItemData();
	}

	public void SetRepeatButton(eSWEEP_BATTLE_REPEAT_TYPE _eSweepBattleRepeatType)
	{
		// Any other repeat type keeps whatever handler is already set, which is the Babel one from
		// SetComponent.
		switch (_eSweepBattleRepeatType)
		{
			case eSWEEP_BATTLE_REPEAT_TYPE.eSWEEP_BATTLE_REPEAT_BABEL:
				m_btRepeat.SetValueChangedDelegate(new EZValueChangedDelegate(OnClickBabelRepeat));
				break;
			case eSWEEP_BATTLE_REPEAT_TYPE.eSWEEP_BATTLE_REPEAT_ADVENTURE:
				m_btRepeat.SetValueChangedDelegate(new EZValueChangedDelegate(OnClickAdventureRepeat));
				break;
			default:
				break;
		}
	}

	public void SetRepeatType(eSWEEP_BATTLE_REPEAT_TYPE _eSweepBattleRepeatType)
	{
		// Only the adventure case does anything. It shifts the form's depth by the adventure
		// manager's mode-change depth relative to its current Z, then re-centres it.
		switch (_eSweepBattleRepeatType)
		{
			// 일단 모험만
			case eSWEEP_BATTLE_REPEAT_TYPE.eSWEEP_BATTLE_REPEAT_ADVENTURE:
				{
					this.DonotDepthChange(GetLocationZ() - NrTSingleton<AdventureManager>.Instance.ModeChageDepth);
					SetScreenCenter();
				}
				break;
		}
	}

	private void InitComponent()
	{
		// Builds the loading background path from the UI data manager's base path and extra path
		// segment, then loads it as a Texture2D for the total-summary background.
		string newPath = string.Format("{0}Texture/Loading/0{1}", NrTSingleton<UIDataManager>.Instance.FilePath, NrTSingleton<UIDataManager>.Instance.AddFilePath);

		Texture2D newTexture = (Texture2D)CResources.Load(newPath);

		m_dtTotalBG.SetTexture(newTexture);
	}

	private void OnClickTab(IUIObject obj)
	{
		UIPanelTab tempPanel = obj as UIPanelTab;

		// same
		if (tempPanel.panel.index == tempPanel.panelManager.CurrentPanel.index)
		{
			return;
		}

		// Tab panel index 0 or 1 is cast straight to RESULT_SOLEXP_TYPE, so tab order must match
		// the enum values.
		SetSolExpType((RESULT_SOLEXP_TYPE)tempPanel.panel.index);
	}

	private void SetSolExpType(RESULT_SOLEXP_TYPE eType)
	{
		m_ShowType = eType;
		// Keeps the toolbar highlight in step with m_ShowType before the list is redrawn.
		m_Toolbar.SetSelectTabIndex((int)eType);

		ChangeSolExpShow();

	}

	private void ChangeSolExpShow()
	{
		if (m_ShowType == RESULT_SOLEXP_TYPE.NOMAL_EXP)
		{
			_LinkSolExpData();
		}
		else if (m_ShowType == RESULT_SOLEXP_TYPE.EVOLUTION_EXP)
		{
			_LinkSolEvolutionExpData();
		}
	}
	private void _LinkSolExpData()
	{
		// Two soldiers share one list row. Each soldier uses 9 columns: the left one uses columns
		// 0 to 8 and the right one uses columns 9 to 17. For example, nIndex 3 gives 3 % 2 = 1, an
		// offset of 9, so its name lands in column 12.
		m_nlSolInfo.Clear();

		int nIndex = 0;
		int nColumnIndex = 0;
		int nColumnCount = 9;

		m_lbGetEXP.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1486"));
		// Sums only the experience of soldiers whose gauge shows a gain. Soldiers at max level
		// contribute nothing.
		int totalGetExp = 0;


		NewListItem newItem = null;

		foreach (GS_BATTLE_NEWRESULT_SOLDIER pinfo in m_SolInfoList)
		{
			nColumnIndex = (nIndex % 2) * nColumnCount;

			if (nIndex % 2 == 0)
			{
				// A new row starts on every even index. The odd index that follows fills the right
				// half and adds the row.
				newItem = new NewListItem(m_nlSolInfo.ColumnNum, true);
			}

			// This is set before the null checks below. On any continue, nIndex is not
			// incremented, so the next soldier reuses the same slot and overwrites it.
			newItem.SetListItemData(0 + nColumnIndex, true);

			NkSoldierInfo soldierinfo = NrTSingleton<NkCharManager>.Instance.GetCharSoldierInfo(1, pinfo.SolID);

			if (null == soldierinfo)
			{
				continue;
			}

			NkListSolInfo listinfo = new NkListSolInfo();
			listinfo.SolInjuryStatus = pinfo.bInjury;
			listinfo.ExPlusGrade = pinfo.ExPlusGrade;
			listinfo.SolCharKind = pinfo.CharKind;
			listinfo.SolGrade = pinfo.SolGrade;
			listinfo.SolLevel = pinfo.i16Level;
			listinfo.ShowLevel = true;

			// The costume portrait is used only when the costume belongs to this character kind
			// and is switched on.
			if (NrTSingleton<NrCharCostumeTableManager>.Instance.IsCostumeUniqueEqualSolKind(pinfo.i32CostumeUnique, pinfo.CharKind) && pinfo.bCostumeOn)
			{
				listinfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(pinfo.i32CostumeUnique);
			}

			NrCharKindInfo temp = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(pinfo.CharKind);

			if ( temp == null )
				continue;

			// A non-null texture means this is the player's own character with a custom portrait.
			// That texture replaces both the frame and the list-info portrait in column 2.
			Texture2D legendTexture = GetPortraitLeaderSol(temp.GetCharKind());

			if (legendTexture != null)
			{
				newItem.SetListItemData(1 + nColumnIndex, legendTexture, null, null, null, null);
			}
			else
			{
				if (temp != null)
				{
					EVENT_HERODATA eventinfo = NrTSingleton<NrTableEvnetHeroManager>.Instance.GetEventHeroCharCode(temp.GetCharKind(), pinfo.SolGrade);

					if (null != eventinfo)
					{
						newItem.SetListItemData(0, "Win_I_EventSol", null, null, null, true, SpriteText.Font_Effect.Stroke);
						newItem.EventMark = true;
					}

					UIBaseInfoLoader framTexture = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendFrame(temp.GetCharKind(), pinfo.SolGrade);

					if (null != framTexture)
					{
						newItem.SetListItemData(1 + nColumnIndex, framTexture, null, null, null);
					}
				}

				newItem.SetListItemData(2 + nColumnIndex, listinfo);
			}

			string strLegendName = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendName(temp.GetCharKind(), pinfo.SolGrade, soldierinfo.GetName());

			newItem.SetListItemData(3 + nColumnIndex, strLegendName, null, null, null, true, SpriteText.Font_Effect.Stroke);

			string strLevel = string.Empty;
			// count1 and count2 receive the current level and the max level.
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strLevel,
				new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("167"), "count1", listinfo.SolLevel.ToString(), "count2", soldierinfo.GetSolMaxLevel().ToString() });

			newItem.SetListItemData(8 + nColumnIndex, strLevel, null, null, null, true, SpriteText.Font_Effect.Stroke);
			// 게이지 부분

			bool bShowLabel = false;
			// Growth is complete only at or above max level with zero experience gained. A soldier
			// exactly at max who still gained experience falls to the next branch.
			if (pinfo.i16Level >= soldierinfo.GetSolMaxLevel() && pinfo.i32AddExp == 0)
			{
				bShowLabel = true;
			}

			if (bShowLabel) // 성장 완료
			{
				newItem.SetListItemData(7 + nColumnIndex, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1373"), null, null, null, true, SpriteText.Font_Effect.Stroke);
			}
			else if (soldierinfo.GetSolMaxLevel() == pinfo.i16Level) // 레벨 MAX
			{
				newItem.SetListItemData(7 + nColumnIndex, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("286"), null, null, null, true, SpriteText.Font_Effect.Stroke);
			}
			else // 레벨업까지 만땅이 아님
			{
				string strExp = string.Empty;
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strExp, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1801"), "exp", ANNUALIZED.Convert(pinfo.i32AddExp) });
				newItem.SetListItemData(7 + nColumnIndex, strExp, null, null, null, true, SpriteText.Font_Effect.Stroke);
				// For example, soldiers gaining 120 and 80 while below max give a total of 200 in
				// m_lbExpTotalGet.
				totalGetExp += pinfo.i32AddExp;
			}

			// Stores the soldier ID on the row so the row can be tied back to its soldier.
			newItem.Data = pinfo.SolID;

			float fPercent = soldierinfo.GetExpPercent();

			string strPercent = string.Empty;

			// A negative percentage is clamped to 0, so the gauge width is never negative. There
			// is no upper clamp.
			if (fPercent < 0)
			{
				fPercent = 0;
			}

			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strPercent, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("672"), "Count", ((int)(fPercent * 100)).ToString() });

			// The gauge width scales a full width of 163 by the fraction; for example, 0.42 gives
			// 68.46.
			newItem.SetListItemData(5 + nColumnIndex, "Com_T_GauWaPr4", 163 * fPercent, null, null, true, SpriteText.Font_Effect.Stroke);
			newItem.SetListItemData(6 + nColumnIndex, false);

			if (nIndex % 2 == 1)
			{
				m_nlSolInfo.Add(newItem);
				newItem = null;
			}

			nIndex++;
		}

		// A row left open after the loop holds one soldier. With three soldiers, indices 0 and 1
		// fill the first row and index 2 opens the second, so nIndex ends at 3, the offset is 9,
		// and columns 10 to 16 of the empty right half are hidden. With no soldiers, nothing is
		// added and the total shows 0.
		if (newItem != null)
		{
			nColumnIndex = (nIndex % 2) * nColumnCount;

			newItem.SetListItemData(1 + nColumnIndex, false);
			newItem.SetListItemData(2 + nColumnIndex, false);
			newItem.SetListItemData(3 + nColumnIndex, false);
			newItem.SetListItemData(4 + nColumnIndex, false);
			newItem.SetListItemData(5 + nColumnIndex, false);
			newItem.SetListItemData(6 + nColumnIndex, false);
			newItem.SetListItemData(7 + nColumnIndex, false);

			m_nlSolInfo.Add(newItem);
			newItem = null;
		}

		m_nlSolInfo.RepositionItems();

		m_lbExpTotalGet.SetText(ANNUALIZED.Convert(totalGetExp));
	}

	/// <summary>
	/// Mirrors _LinkSolExpData column for column, but shows evolution experience, a different gauge
	/// sprite and a grade-based completion check.
	/// </summary>
	private void _LinkSolEvolutionExpData()
	{
		m_nlSolInfo.Clear();

		int nIndex = 0;
		int nColumnIndex = 0;
		int nColumnCount = 9;

		m_lbGetEXP.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("440"));
		int totalGetExp = 0;


		NewListItem newItem = null;

		foreach (GS_BATTLE_NEWRESULT_SOLDIER pinfo in m_SolInfoList)
		{
			nColumnIndex = (nIndex % 2) * nColumnCount;

			if (nIndex % 2 == 0)
			{
				newItem = new NewListItem(m_nlSolInfo.ColumnNum, true);
			}

			newItem.SetListItemData(0 + nColumnIndex, true);

			NrCharKindInfo info = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(pinfo.CharKind);

			if ( info == null )
				continue;

			// Needed only for the player character's name, but a missing person info still skips
			// every soldier.
			NrPersonInfoUser pCharPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);

			if (pCharPersonInfo == null)
			{
				continue;
			}

			// As in the normal tab, a missing soldier info is skipped. The soldier info is used below
			// for max level, grade and percent.
			NkSoldierInfo soldierinfo = NrTSingleton<NkCharManager>.Instance.GetCharSoldierInfo(1, pinfo.SolID);
			if (null == soldierinfo)
			{
				continue;
			}
			NkListSolInfo listinfo = new NkListSolInfo();
			listinfo.SolInjuryStatus = pinfo.bInjury;
			listinfo.ExPlusGrade = pinfo.ExPlusGrade;
			listinfo.SolCharKind = pinfo.CharKind;
			listinfo.SolGrade = pinfo.SolGrade;
			listinfo.SolLevel = pinfo.i16Level;
			listinfo.ShowLevel = true;

			if (NrTSingleton<NrCharCostumeTableManager>.Instance.IsCostumeUniqueEqualSolKind(pinfo.i32CostumeUnique, pinfo.CharKind) && pinfo.bCostumeOn)
			{
				listinfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(pinfo.i32CostumeUnique);
			}

			string strCharName = string.Empty;
			// The player's own character kind shows the player's name; every other kind shows its
			// kind name.
			if (NrTSingleton<NrCharKindInfoManager>.Instance.IsUserCharKind(pinfo.CharKind))
			{
				strCharName = pCharPersonInfo.GetCharName();
			}
			else
			{
				strCharName = info.GetName();
			}


			NrCharKindInfo temp = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(pinfo.CharKind);

			if ( temp == null )
				continue;

			Texture2D legendTexture = GetPortraitLeaderSol(temp.GetCharKind());

			if (legendTexture != null)
			{
				newItem.SetListItemData(1 + nColumnIndex, legendTexture, null, null, null, null);
			}
			else
			{
				if (temp != null)
				{
					EVENT_HERODATA eventinfo = NrTSingleton<NrTableEvnetHeroManager>.Instance.GetEventHeroCharCode(temp.GetCharKind(), pinfo.SolGrade);

					if (null != eventinfo)
					{
						newItem.SetListItemData(0, "Win_I_EventSol", null, null, null, true, SpriteText.Font_Effect.Stroke);
						newItem.EventMark = true;
					}

					UIBaseInfoLoader framTexture = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendFrame(temp.GetCharKind(), pinfo.SolGrade);

					if (null != framTexture)
					{
						newItem.SetListItemData(1 + nColumnIndex, framTexture, null, null, null);
					}
				}

				newItem.SetListItemData(2 + nColumnIndex, listinfo);
			}

			string strLegendName = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendName(temp.GetCharKind(), pinfo.SolGrade, strCharName);
			newItem.SetListItemData(3 + nColumnIndex, strLegendName, null, null, null, true, SpriteText.Font_Effect.Stroke);

			string strLevel = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strLevel,
				new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("167"), "count1", listinfo.SolLevel.ToString(), "count2", soldierinfo.GetSolMaxLevel().ToString() });


			newItem.SetListItemData(8 + nColumnIndex, strLevel, null, null, null, true, SpriteText.Font_Effect.Stroke);
			// 게이지 부분
			if (soldierinfo.IsMaxGrade()) // 성장 완료
			{
				newItem.SetListItemData(7 + nColumnIndex, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("484"), null, null, null, true, SpriteText.Font_Effect.Stroke);
			}
			else // 레벨업까지 만땅이 아님
			{
				string strExp = string.Empty;
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strExp, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1801"), "exp", ANNUALIZED.Convert(pinfo.nAddEvolutionExp) });
				newItem.SetListItemData(7 + nColumnIndex, strExp, null, null, null, true, SpriteText.Font_Effect.Stroke);
				totalGetExp += pinfo.nAddEvolutionExp;
			}

			newItem.Data = pinfo.SolID;

			float fPercent = soldierinfo.GetEvolutionExpPercent();
			string strPercent = string.Empty;

			if (fPercent < 0)
			{
				fPercent = 0;
			}

			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strPercent, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("672"), "Count", ((int)(fPercent * 100)).ToString() });
			newItem.SetListItemData(5 + nColumnIndex, "Com_T_LoadGauPr", 163 * fPercent, null, null, true, SpriteText.Font_Effect.Stroke);
			newItem.SetListItemData(6 + nColumnIndex, false);
			if (nIndex % 2 == 1)
			{
				m_nlSolInfo.Add(newItem);
				newItem = null;
			}

			nIndex++;
		}

		if (newItem != null)
		{
			nColumnIndex = (nIndex % 2) * nColumnCount;

			newItem.SetListItemData(1 + nColumnIndex, false);
			newItem.SetListItemData(2 + nColumnIndex, false);
			newItem.SetListItemData(3 + nColumnIndex, false);
			newItem.SetListItemData(4 + nColumnIndex, false);
			newItem.SetListItemData(5 + nColumnIndex, false);
			newItem.SetListItemData(6 + nColumnIndex, false);
			newItem.SetListItemData(7 + nColumnIndex, false);

			m_nlSolInfo.Add(newItem);
			newItem = null;
		}
		m_nlSolInfo.RepositionItems();

		m_lbExpTotalGet.SetText(ANNUALIZED.Convert(totalGetExp));
	}

	/// <summary>
	/// Merges rewards by item unique, sums gold, then lists one gold row followed by one row per
	/// distinct item. Entries with a non-positive unique or count add no item, and non-positive
	/// gold is ignored.
	/// </summary>
	private void _LinkSpeacialItemData()
	{
		m_ItemList.Clear();
		m_SummaryItemInfo.Clear();

		long gold = 0;

		foreach (GS_SWEEPBATTLE_REWARD_DATA item in m_ItemInfoList)
		{
			if (null == item)
			{
				continue;
			}

			if (item.i32RewardItemUnique > 0 && item.i32RewardItemNum > 0)
			{
				// 만약 이전 Item을 포함하고 있다면 갯수만 추가 해줌.
				if (m_SummaryItemInfo.ContainsKey(item.i32RewardItemUnique))
				{
					// sItemInfo is a struct, so the indexer returns a copy. The updated copy must
					// be written back on the following line, or the added count would be lost. For
					// example, two entries of the same unique with 3 and 2 become a single row of
					// 5.
					sItemInfo info = m_SummaryItemInfo[item.i32RewardItemUnique];
					info.ItemNum += item.i32RewardItemNum;
					m_SummaryItemInfo[item.i32RewardItemUnique] = info;
				}
				else
				{
					sItemInfo info = new sItemInfo();
					info.ItemUnique = item.i32RewardItemUnique;
					info.ItemNum = item.i32RewardItemNum;

					m_SummaryItemInfo.Add(item.i32RewardItemUnique, info);
				}
			}

			if (item.i64RewardGold > 0)
			{
				gold += item.i64RewardGold;
			}
		}

		// 골드정보
		if (gold > 0)
		{
			// Gold is added before the items, so when any gold was earned it is the first row.
			AddLinkItemDataList(gold);
		}

		// Item정보
		foreach (sItemInfo item in m_SummaryItemInfo.Values)
		{
			if (0 >= item.ItemUnique)
			{
				continue;
			}

			ITEM kItem = new ITEM();
			kItem.m_nItemUnique = item.ItemUnique;

			AddLinkItemDataList(kItem, item.ItemNum);
		}

		m_ItemList.RepositionItems();
	}

	/// <summary>
	/// Value type holding an item unique and its accumulated count, used only as the value of
	/// m_SummaryItemInfo.
	/// </summary>
	public struct sItemInfo
	{
		public int ItemUnique;
		public int ItemNum;
	}

	/// <summary>
	/// Gold row: fixed background, frame and gold icon, with the formatted amount in the name
	/// column and nothing in the count column.
	/// </summary>
	private void AddLinkItemDataList(long nGold)
	{
		ListItem Item = new ListItem();
		Item.SetColumnGUIContent(0, "", "Main_T_AreaBg3");
		Item.SetColumnGUIContent(1, "", "Win_I_CPortFrame");

		string strItemName = string.Empty;

		Item.SetColumnGUIContent(2, "", "Main_I_ExtraI01");
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strItemName, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1721"), "gold", ANNUALIZED.Convert(nGold) });
		Item.SetColumnStr(3, strItemName);

		m_ItemList.Add(Item);
	}

	/// <summary>
	/// Item row. The icon and name come from the item when its position field differs from -9999;
	/// otherwise a placeholder icon and a not-found text are shown. The count goes in column 5.
	/// </summary>
	private void AddLinkItemDataList(ITEM Battleitem, int itemNum)
	{
		ListItem Item = new ListItem();
		Item.SetColumnGUIContent(0, "", "Main_T_AreaBg3");
		Item.SetColumnGUIContent(1, "", "Win_I_CPortFrame");

		string strItemName = string.Empty;
		if (Battleitem.m_nItemPos != -9999)
		{
			Item.SetColumnGUIContent(2, Battleitem);
			strItemName = NrTSingleton<ItemManager>.Instance.GetName(Battleitem);
			strItemName = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(Battleitem);
		}
		else
		{
			// 찾을 수 없는 아이템.
			Item.SetColumnGUIContent(2, string.Empty, "Win_I_LetterC05");
			strItemName = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1935");
		}

		Item.SetColumnStr(3, strItemName);

		string strGetItemNum = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strGetItemNum, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1804"), "itemnum", ANNUALIZED.Convert(itemNum) });
		Item.SetColumnStr(5, strGetItemNum);

		m_ItemList.Add(Item);
	}

	void OnClickBabelRepeat(IUIObject obj)
	{
		// Babel repeat checks, in order: the level requirement, a stored last floor, and entry
		// through activity points. If all pass, it opens the two-check message box prefilled for
		// that floor. Each failing step shows a system message and stops.
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

		COMMON_CONSTANT_Manager cManager = COMMON_CONSTANT_Manager.GetInstance();

		int nBabelPermittedLevel = 0;
		int nVipBabelRepeat = 0;
		int nSubFloor = 0;
		int subfloor = -1;
		string strTempText = " ";

		if (cManager != null)
		{
			// When IsVipExp is true, the repeat count is the base constant alone; otherwise the
			// VIP level bonus is added to it. If cManager is null, both values stay 0, so the
			// level check below always passes.
			if (NrTSingleton<ContentsLimitManager>.Instance.IsVipExp() == true)
			{
				nVipBabelRepeat = cManager.GetValue(eCOMMON_CONSTANT.BATTLE_REPEAT);
			}
			else
			{
				short sBattleRepeat = NrTSingleton<NrTableVipManager>.Instance.GetVipLevelAddBattleRepeat();
				nVipBabelRepeat = cManager.GetValue(eCOMMON_CONSTANT.BATTLE_REPEAT) + sBattleRepeat;
			}

			nBabelPermittedLevel = cManager.GetValue(eCOMMON_CONSTANT.MAX_BABEL_TOWER_LEVEL);
		}

		if (myCharInfo.GetLevel() < nBabelPermittedLevel)
		{
			string strContent = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strContent, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("781"), "level", nBabelPermittedLevel);
			Main_UI_SystemMessage.ADDMessage(strContent);
			return;
		}

		// 마지막 위치
		short BabelTowerType = (short)UnityEngine.PlayerPrefs.GetInt(NrPrefsKey.LASTPLAY_BABELTYPE, 0);
		if (BabelTowerType == (short)eBabelTower_Type.SECRET)
		{
			nSubFloor = UnityEngine.PlayerPrefs.GetInt(NrPrefsKey.LASTPLAY_BABELFLOOR_HARD, 0);
			subfloor = UnityEngine.PlayerPrefs.GetInt(NrPrefsKey.LASTPLAY_BABELSUBFLOOR_HARD, -1);
		}
		else
		{
			nSubFloor = UnityEngine.PlayerPrefs.GetInt(NrPrefsKey.LASTPLAY_BABELFLOOR, 0);
			subfloor = UnityEngine.PlayerPrefs.GetInt(NrPrefsKey.LASTPLAY_BABELSUBFLOOR, -1);
		}

		// The defaults of 0 and -1 mean nothing was stored, so no repeat is possible.
		if (nSubFloor <= 0 || subfloor < 0)
		{
			string strContent = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("614");
			Main_UI_SystemMessage.ADDMessage(strContent);
			return;
		}

		// 입장가능 여부 체크
		if (false == IsEnableBattle((short)nSubFloor, (short)subfloor, BabelTowerType))
		{
			return;
		}

		// 1부터 시작하니까 1 증가시키자
		subfloor++;

		MsgBoxTwoCheckUI ui = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_TWOCHECK_DLG) as MsgBoxTwoCheckUI;
		if (BabelTowerType == (short)eBabelTower_Type.SECRET)
		{
			// Only the secret tower fills the type text; other types keep the single-space default
			// in the message.
			strTempText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2784");
		}

		string strText = string.Empty;
		// Picks between two message templates depending on whether the battle-repeat content is
		// limited. Only the limited template takes the type parameter.
		if (false == NrTSingleton<ContentsLimitManager>.Instance.IsLimitContent(eCONTENTSLIMIT.BATTLE_REPEAT))
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("487"),
				"floor", nSubFloor.ToString(), "subfloor", subfloor.ToString(), "count", nVipBabelRepeat.ToString());
		}
		else
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("186"),
				"type", strTempText, "floor", nSubFloor.ToString(), "subfloor", subfloor.ToString(), "count", nVipBabelRepeat.ToString());
		}

		ui.SetMsg(BabelAbyss_MainDlg.RepeatBabelStart, ui, null, null, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("185"),
			strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("354"), null,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("263"), BabelAbyss_MainDlg.CheckBattleSpeedCount, eMsgType.MB_OK_CANCEL_CHECK_TWOCHECK);

		ui.SetFloorInfo((short)nSubFloor, BabelTowerType);

		// Places the message box 10 units in front of this dialog along Z, then triggers its sweep
		// action immediately with a null sender.
		ui.SetLocation(ui.GetLocationX(), ui.GetLocationY(), GetLocation().z - 10);
		ui.ClickSweepBattle(null);

	}
	/// <summary>
	/// Adventure repeat: forces a single battle, checks that the room can still be entered, then
	/// reuses or loads the sweep dialog and initializes it with the current difficulty and quest.
	/// </summary>
	private void OnClickAdventureRepeat(IUIObject _Obj)
	{
		// 소탕은 난이도 상관없이 1회 제한
		NrTSingleton<AdventureManager>.Instance.RoomInfo.i32BattleCount = 1;

		if (!NrTSingleton<AdventureManager>.Instance.IsCanBattle(NrTSingleton<AdventureManager>.Instance.RoomInfo))
		{
			return;
		}

		AdventureSweepDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ADVENTURE_SWEEP_DLG) as AdventureSweepDlg;

		if (dlg == null)
			dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ADVENTURE_SWEEP_DLG) as AdventureSweepDlg;

		if (dlg == null)
			return;

		eADVENTURE_MODE eMode = (eADVENTURE_MODE)(NrTSingleton<AdventureManager>.Instance.RoomInfo.ui8Difficulty);
		int nQuestUnique = NrTSingleton<AdventureManager>.Instance.RoomInfo.i32QuestUnique;

		dlg.Initialize(eMode, nQuestUnique);
	}

	/// <summary>
	/// Refreshes the episode-check and adventure dialogs when they are open, so they reflect the
	/// sweep outcome before this form closes.
	/// </summary>
	private void OnClickClose(IUIObject obj)
	{
		NewEpisodeCheckDlg newEpisodeCheckDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEW_EPISODE_CHECK_DLG) as NewEpisodeCheckDlg;
		if (newEpisodeCheckDlg != null)
		{
			newEpisodeCheckDlg.UpdateAdventureHardControl();
		}

		AdventureDlg advDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ADVENTURE_DLG) as AdventureDlg;

		if ( null != advDlg )
		{
			advDlg.DrawAdventure();
		}

		Close();
	}

	/// <summary>
	/// Returns the player's custom portrait only when custom portraits are enabled and character 1
	/// has the requested kind; otherwise it returns null and the caller falls back to the frame and
	/// list-info portrait.
	/// </summary>
	private Texture2D GetPortraitLeaderSol(int iCharKind)
	{
		NrMyCharInfo myChar = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

		if (myChar != null && myChar.UserPortrait == true)
		{
			NrCharUser pPlayer = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;

			if (pPlayer.GetCharKind() == iCharKind)
			{
				return myChar.UserPortraitTexture;
			}
		}

		return null;
	}

	/// <summary>
	/// 바벨 입장 가능 체크
	/// </summary>
	bool IsEnableBattle(short _nFloor, short _nSubFloor, short _nFloorType)
	{
		// On failure, shows the notice and opens the purchase dialog, then returns false so the
		// caller aborts the repeat.
		if (false == NrTSingleton<BabelTowerManager>.Instance.IsEnableBattleUseActivityPoint(_nFloor, _nSubFloor, _nFloorType))
		{
			string strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("488");
			Main_UI_SystemMessage.ADDMessage(strMsg);
			NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BUY_BP_DLG);
			return false;
		}
		return true;
	}
}

/*
 * Lets the player arrange up to ten soldiers on a 20-cell grid for one arena batch slot, set each
 * soldier's attack order and skill use, pick a combination, and send the layout to the server. All
 * edits live in kBatchData, which is indexed by eArena_Save_BatchMode cast to a byte. Every change
 * goes through SetArenaSol, SwapAttackOrder or OnClickSolSkillUse, which then redraw the grid
 * cells, the attack-order list and the roster labels. SetComponent binds the controls, copies the
 * saved layouts from the character info through ArenaSetSolData, and opens the formation slot
 * dialog that OnClose closes again. Update polls the mouse each frame so that drags can start from
 * the attack-order list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityEngine;
using UnityForms;

/// <summary>
/// Built in two steps: InitializeComponent loads the layout, then SetComponent looks up the named
/// controls inside it.
/// </summary>
public class ArenaSolGridSaveDlg : Form
{
	/// <summary>
	/// Shows the number of placed soldiers against the cap of ten.
	/// </summary>
	private Label m_LB_SolCount02;

	/// <summary>
	/// Roster of eligible soldiers; each item's Data holds its NkSoldierInfo.
	/// </summary>
	private NewListBox m_NLB_SolList;

	/// <summary>
	/// Shows the total combat power of the soldiers placed in the current slot.
	/// </summary>
	private Label m_LB_5x4SolPower;

	/// <summary>
	/// Each entry's Data is a ListItem whose Key is a combination unique key.
	/// </summary>
	private DropDownList m_DDL_Combination;

	private Button m_Btn_Combination;

	private DrawTexture m_dtCombinationBG;

	private Label m_lbCombination;

	private Label m_lbCombinationBtn;

	private Button m_Btn_AutoGrid;

	private Button m_Btn_Refresh;

	private Button m_Btn_Save;

	/// <summary>
	/// Indexed by grid position 0..19; the control names use the 1-based suffixes 01..20.
	/// </summary>
	private ArenaSolInfo[] kArenaSolInfo = new ArenaSolInfo[20];

	/// <summary>
	/// Rows are in attack order; a filled row's Data is the soldier ID as a boxed long, and an
	/// empty row's Data stays null.
	/// </summary>
	private NewListBox m_NLB_ActTurnSolList;

	/// <summary>
	/// Detail popup for a clicked soldier; Update hides it again on mouse up.
	/// </summary>
	private ClickSolInfo m_ClickSolInfo = new ClickSolInfo();

	private DrawTexture m_SolSaveSlotDT;

	/// <summary>
	/// Set when the button is pressed over the attack-order list; cleared when the pointer leaves
	/// the list or the button is released.
	/// </summary>
	private bool m_IsNLBInsideMouseDown;

	/// <summary>
	/// Seconds the button has been held, added up by GetMouseDownTime.
	/// </summary>
	private float m_MouseDownTime;

	/// <summary>
	/// Holds the layouts of every batch slot; ArenaSetSolData fills slots 0..3 from the character
	/// info.
	/// </summary>
	private ArenaBatchData kBatchData = new ArenaBatchData();

	/// <summary>
	/// Selected batch slot; its byte value is the slot index passed to every kBatchData call.
	/// </summary>
	private eARENA_SAVE_BATCHMODE eArena_Save_BatchMode;

	/// <summary>
	/// Must run before SetComponent, because every GetControl lookup depends on the layout loaded
	/// here.
	/// </summary>
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Arena/DLG_Arena_SolGridSave", G_ID.SOL_GRID_SAVE_DLG, true);
	}

	public override void SetComponent()
	{
		this.m_LB_SolCount02 = (base.GetControl("LB_SolCount02") as Label);
		this.m_NLB_SolList = (base.GetControl("NLB_SolList") as NewListBox);
		this.m_LB_5x4SolPower = (base.GetControl("LB_5x4SolPower") as Label);
		this.m_DDL_Combination = (base.GetControl("DDL_Combination") as DropDownList);
		this.m_Btn_Combination = (base.GetControl("Btn_Combination") as Button);
		this.m_dtCombinationBG = (base.GetControl("DT_CombinationBG") as DrawTexture);
		this.m_lbCombinationBtn = (base.GetControl("LB_CombinationBtn") as Label);
		this.m_lbCombination = (base.GetControl("LB_Combination") as Label);
		// When combinations are limited, all five combination controls are hidden, but the
		// dropdown stays wired and SetCombination still renews it.
		if (NrTSingleton<ContentsLimitManager>.Instance.IsSolCombinationLimit())
		{
			this.m_DDL_Combination.SetVisible(false);
			this.m_Btn_Combination.Visible = false;
			this.m_dtCombinationBG.Visible = false;
			this.m_lbCombinationBtn.Visible = false;
			this.m_lbCombination.Visible = false;
		}
		this.m_Btn_AutoGrid = (base.GetControl("Btn_AutoGrid") as Button);
		this.m_Btn_Refresh = (base.GetControl("Btn_Refresh") as Button);
		this.m_Btn_Save = (base.GetControl("Btn_Save") as Button);
		// Names are built with a two-digit, 1-based suffix: i = 0 gives "DT_5x4GridBG_01" and i =
		// 19 gives "DT_5x4SolFace_20". The power background and power label names have no
		// underscore, for example "DT_5x4PowerBG01".
		for (int i = 0; i < 20; i++)
		{
			this.kArenaSolInfo[i] = new ArenaSolInfo();
			this.kArenaSolInfo[i].m_DT_5x4Grid = (base.GetControl(string.Format("DT_5x4GridBG_{0:D2}", i + 1)) as DrawTexture);
			this.kArenaSolInfo[i].m_DT_5x4SolFace = (base.GetControl(string.Format("DT_5x4SolFace_{0:D2}", i + 1)) as DrawTexture);
			this.kArenaSolInfo[i].m_DT_5x4BoxFrame = (base.GetControl(string.Format("DT_5x4BoxFrame_{0:D2}", i + 1)) as DrawTexture);
			this.kArenaSolInfo[i].m_DT_5x4PowerBG = (base.GetControl(string.Format("DT_5x4PowerBG{0:D2}", i + 1)) as DrawTexture);
			this.kArenaSolInfo[i].m_LB_5x4SolPower = (base.GetControl(string.Format("LB_5x4SolPower{0:D2}", i + 1)) as Label);
			this.kArenaSolInfo[i].m_LB_SolNum = (base.GetControl(string.Format("LB_SolNum{0:D2}", i + 1)) as Label);
			// Colliders sized to each texture let the face and grid cells receive mouse hits.
			this.SetBoxCollider(this.kArenaSolInfo[i].m_DT_5x4SolFace);
			this.SetBoxCollider(this.kArenaSolInfo[i].m_DT_5x4Grid);
		}
		this.m_NLB_ActTurnSolList = (base.GetControl("NLB_ActTurnSolList") as NewListBox);
		this.m_NLB_ActTurnSolList.ListDrag = false;
		this.m_SolSaveSlotDT = (base.GetControl("DT_SolSaveSlotArea") as DrawTexture);
		// The roster recycles its items, so the callback rebuilds the item for each index that
		// scrolls into view.
		this.m_NLB_SolList.AddReUseScrollDelegate(new EZReUseScrollDelegate(this.SoldierListScrollCallBack));
		this.m_NLB_SolList.ReUse = true;
		this.m_NLB_SolList.Reserve = false;
		this.m_DDL_Combination.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickCombination));
		this.m_Btn_Combination.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickCombinationBook));
		this.m_Btn_AutoGrid.AddValueChangedDelegate(new EZValueChangedDelegate(this.ClickAutoBatch));
		this.m_Btn_Refresh.AddValueChangedDelegate(new EZValueChangedDelegate(this.ClickRefresh));
		this.m_Btn_Save.AddValueChangedDelegate(new EZValueChangedDelegate(this.ClickSave));
		// kBatchData is emptied before any saved layout is copied in.
		this.InitBatchSolInfo();
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (myCharInfo != null)
		{
			// Restores the slot the player last saved.
			this.eArena_Save_BatchMode = (eARENA_SAVE_BATCHMODE)myCharInfo.ArenaSelectBatchIndex;
			if (myCharInfo.GetArenaBatchSol_UseData())
			{
				this.ArenaSetSolData();
			}
		}
		DrawTexture drawTexture = base.GetControl("DT_ImgBox") as DrawTexture;
		drawTexture.SetTextureFromBundle("ui/etc/SolGridSaveBG");
		// These labels must be bound before SetClickSolInfoEnable below, which sets Visible on
		// each of them.
		this.m_ClickSolInfo.m_DT_Back = (base.GetControl("DT_OneSolPowerBG") as DrawTexture);
		this.m_ClickSolInfo.m_LB_Name = (base.GetControl("LB_CharName") as Label);
		this.m_ClickSolInfo.m_LB_Type = (base.GetControl("LB_CharType") as Label);
		this.m_ClickSolInfo.m_LB_Skill = (base.GetControl("LB_Skill") as Label);
		this.m_ClickSolInfo.m_LB_MythSkill = (base.GetControl("LB_MythSkill") as Label);
		this.SetClickSolInfoEnable(false);
		this.LoadBattleFormationSlotDlg();
		// Copies the saved layouts into kBatchData, builds the roster and redraws the grid, the
		// attack-order list and the labels.
		this.ArenaSetSolData();
		base.SetScreenCenter();
		base.ShowBlackBG(1f);
		if (null != this.BLACK_BG)
		{
			this.BLACK_BG.SetValueChangedDelegate(null);
		}
	}

	/// <summary>
	/// The roster is rebuilt by GetSolList on every call; an index past its end is ignored.
	/// </summary>
	private void SoldierListScrollCallBack(IUIObject obj, int index)
	{
		List<NkSoldierInfo> solList = this.GetSolList();
		if (solList.Count <= index)
		{
			return;
		}
		this.m_NLB_SolList.UpdateContents(index, this.GetSoldierListItem(solList[index]));
	}

	/// <summary>
	/// Returns true when the soldier is not placed in the current slot, and false when it is placed
	/// or is null. The true result means the soldier is free.
	/// </summary>
	private bool BatchSolCheck(NkSoldierInfo SoldierInfo)
	{
		if (SoldierInfo == null)
		{
			return false;
		}
		Arena_Batch_SolData batchSolData = this.kBatchData.GetBatchSolData((byte)this.eArena_Save_BatchMode, SoldierInfo.GetSolID());
		return batchSolData == null;
	}

	/// <summary>
	/// Builds one roster row. Column 0 is the legend frame, 1 the portrait, 2 the placed marker, 3
	/// the status text, 4 the same-kind marker, 6 the artifact sprite and 11 the nature icon.
	/// Columns 5 and 7 to 10 are hidden.
	/// </summary>
	private NewListItem GetSoldierListItem(NkSoldierInfo SoldierInfo)
	{
		NewListItem newListItem = new NewListItem(this.m_NLB_SolList.ColumnNum, true, string.Empty);
		bool flag = this.BatchSolCheck(SoldierInfo);
		UIBaseInfoLoader legendFrame = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendFrame(SoldierInfo);
		// Column 0 is shown only when a legend frame exists for the soldier.
		newListItem.SetListItemData(0, null != legendFrame);
		if (legendFrame != null)
		{
			newListItem.SetListItemData(0, legendFrame, null, null, null);
		}
		// The player's own leader uses the user portrait texture when one is enabled; every other
		// soldier is drawn from an NkListSolInfo.
		Texture2D portraitLeaderSol = this.GetPortraitLeaderSol(SoldierInfo.GetCharKind());
		if (portraitLeaderSol != null)
		{
			newListItem.SetListItemData(1, portraitLeaderSol, SoldierInfo, SoldierInfo.GetLevel(), null, new EZValueChangedDelegate(this.OnClickNewListBox));
		}
		else
		{
			NkListSolInfo nkListSolInfo = new NkListSolInfo();
			nkListSolInfo.ExPlusGrade = NrTSingleton<ExPlusEvolutionManager>.Instance.Get_ExPlusEvolutionGrade(SoldierInfo);
			nkListSolInfo.SolCharKind = SoldierInfo.GetCharKind();
			nkListSolInfo.SolGrade = SoldierInfo.GetGrade();
			nkListSolInfo.SolLevel = SoldierInfo.GetLevel();
			nkListSolInfo.FightPower = SoldierInfo.GetSolSubData(eSOL_SUBDATA.COMBAT);
			nkListSolInfo.ShowCombat = true;
			nkListSolInfo.ShowLevel = false;
			nkListSolInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(SoldierInfo);
			newListItem.SetListItemData(1, nkListSolInfo, SoldierInfo, null, new EZValueChangedDelegate(this.OnClickNewListBox));
		}
		// There are three states. A placed soldier shows column 2 with text 4405. A free soldier
		// whose character kind is already placed shows column 4 with text 4408. Any other soldier
		// shows neither.
		if (!flag)
		{
			newListItem.SetListItemData(2, true);
			newListItem.SetListItemData(3, NrTSingleton<CTextParser>.Instance.GetTextColor("2001") + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4405"), null, null, null, true, SpriteText.Font_Effect.NONE);
			newListItem.SetListItemData(3, true);
			newListItem.SetListItemData(4, false);
		}
		else if (this.kBatchData.GetBatchSol_SameCharKind((byte)this.eArena_Save_BatchMode, SoldierInfo))
		{
			newListItem.SetListItemData(2, false);
			newListItem.SetListItemData(4, true);
			newListItem.SetListItemData(3, NrTSingleton<CTextParser>.Instance.GetTextColor("1305") + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4408"), null, null, null, true, SpriteText.Font_Effect.NONE);
			newListItem.SetListItemData(3, true);
		}
		else
		{
			newListItem.SetListItemData(2, false);
			newListItem.SetListItemData(3, string.Empty, null, null, null, true, SpriteText.Font_Effect.NONE);
			newListItem.SetListItemData(3, false);
			newListItem.SetListItemData(4, false);
		}
		newListItem.SetListItemData(5, false);
		if (SoldierInfo.IsArtifact())
		{
			newListItem.SetListItemData(6, "Main_B_Artifacts02", null, null, null, true, SpriteText.Font_Effect.NONE);
			newListItem.SetListItemData(6, true);
		}
		else
		{
			newListItem.SetListItemData(6, false);
		}
		newListItem.SetListItemData(7, false);
		newListItem.SetListItemData(8, false);
		newListItem.SetListItemData(9, false);
		newListItem.SetListItemData(10, false);
		UIBaseInfoLoader uIBaseInfoLoader = NrTSingleton<DemigodManager>.Instance.Get_NatureUpdateIconTexture(SoldierInfo);
		if (uIBaseInfoLoader == null)
		{
			newListItem.SetListItemData(11, false);
		}
		else
		{
			newListItem.SetListItemData(11, uIBaseInfoLoader, null, null, null);
		}
		// UpdateSoldierListText and OnClickNewListBox read the soldier back from this Data.
		newListItem.Data = SoldierInfo;
		return newListItem;
	}

	/// <summary>
	/// Refreshes the count and power labels and re-applies the three-state markers to the existing
	/// roster rows without rebuilding them. Keep these states in step with GetSoldierListItem.
	/// </summary>
	private void UpdateSoldierListText()
	{
		string empty = string.Empty;
		// The params are key/value pairs. With three soldiers placed, count1 = 3 and count2 = 10.
		// The same string is then reused as the output of the second call.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3183"),
			"count1",
			this.kBatchData.GetBatchSolCount((byte)this.eArena_Save_BatchMode),
			"count2",
			10
		});
		this.m_LB_SolCount02.SetText(empty);
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3804"),
			"count",
			ANNUALIZED.Convert(this.kBatchData.GetBatchSolFightPower((byte)this.eArena_Save_BatchMode))
		});
		this.m_LB_5x4SolPower.SetText(empty);
		// Every roster row's Data is cast to NkSoldierInfo, so each row must have been built by
		// GetSoldierListItem.
		for (int i = 0; i < this.m_NLB_SolList.Count; i++)
		{
			NkSoldierInfo nkSoldierInfo = (NkSoldierInfo)this.m_NLB_SolList.GetItem(i).Data;
			DrawTexture drawTexture = this.m_NLB_SolList.GetItem(i).GetElement(2) as DrawTexture;
			DrawTexture drawTexture2 = this.m_NLB_SolList.GetItem(i).GetElement(4) as DrawTexture;
			Label label = this.m_NLB_SolList.GetItem(i).GetElement(3) as Label;
			bool flag = this.BatchSolCheck(nkSoldierInfo);
			if (!flag)
			{
				drawTexture.Visible = true;
				label.Visible = true;
				drawTexture2.Visible = false;
				label.Text = NrTSingleton<CTextParser>.Instance.GetTextColor("2001") + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4405");
			}
			else if (this.kBatchData.GetBatchSol_SameCharKind((byte)this.eArena_Save_BatchMode, nkSoldierInfo))
			{
				drawTexture.Visible = false;
				label.Visible = true;
				drawTexture2.Visible = true;
				label.Text = NrTSingleton<CTextParser>.Instance.GetTextColor("1305") + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4408");
			}
			else
			{
				drawTexture.Visible = false;
				label.Visible = false;
				drawTexture2.Visible = false;
				label.Text = string.Empty;
			}
			this.m_NLB_SolList.changeScrollPos = true;
		}
	}

	/// <summary>
	/// Drops all unsaved edits. Unlike ReloadBatchData, it does not copy the saved layouts back in.
	/// </summary>
	private void ClickRefresh(IUIObject obj)
	{
		this.InitBatchSolInfo();
		this.UpdateSolData();
	}

	/// <summary>
	/// Order of redraw: the attack-order rows first, then the roster labels, then the 20 grid
	/// cells, which also renews the combination dropdown.
	/// </summary>
	private void UpdateSolData()
	{
		this.UpdateSoldierActionList();
		this.UpdateSoldierListText();
		this.UpdateBatchSolData();
	}

	/// <summary>
	/// Any existing layout in the slot is cleared first. The roster is then sorted by
	/// GetFightPower, highest first, and each soldier is offered to the next cell. num advances
	/// only when SetArenaSol accepts a soldier, so a rejected soldier's cell goes to the next one.
	/// Example: if the second soldier shares a kind with the first, the third soldier takes cell 1.
	/// Cells 0..9 fill in order until ten are placed.
	/// </summary>
	private void ClickAutoBatch(IUIObject obj)
	{
		if (this.kBatchData.GetBatchSolCount((byte)this.eArena_Save_BatchMode) != 0)
		{
			this.InitBatchSolInfo();
			this.UpdateSolData();
		}
		List<NkSoldierInfo> solList = this.GetSolList();
		if (solList.Count <= 0)
		{
			return;
		}
		// This sort replaces the leaders-first order from GetSolList, so leaders are placed only
		// according to their power.
		solList.Sort(new Comparison<NkSoldierInfo>(this.CompareAPower));
		int num = 0;
		foreach (NkSoldierInfo current in solList)
		{
			if (this.kBatchData.GetBatchSolCount((byte)this.eArena_Save_BatchMode) >= 10)
			{
				break;
			}
			if (this.SetArenaSol(current, num))
			{
				num++;
				if (num >= solList.Count)
				{
					break;
				}
			}
		}
		this.SetCombination();
	}

	/// <summary>
	/// Sends nothing when the roster is empty or there is no character info.
	/// </summary>
	private void ClickSave(IUIObject obj)
	{
		List<NkSoldierInfo> solList = this.GetSolList();
		if (solList.Count <= 0)
		{
			return;
		}
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (myCharInfo == null)
		{
			return;
		}
		GS_ARENA_SOLDIER_BATCH_SET_REQ gS_ARENA_SOLDIER_BATCH_SET_REQ = new GS_ARENA_SOLDIER_BATCH_SET_REQ();
		gS_ARENA_SOLDIER_BATCH_SET_REQ.ui8BatchIndex = (byte)this.eArena_Save_BatchMode;
		Arena_Batch_SolData arena_Batch_SolData = null;
		// Packet slot b receives the entry for order index b. Indexes with no soldier keep the
		// packet's default values.
		for (byte b = 0; b < 10; b += 1)
		{
			arena_Batch_SolData = this.kBatchData.GetBatchOrderSolData((byte)this.eArena_Save_BatchMode, b);
			// The result is used without a null check, so GetBatchOrderSolData must return an
			// entry for every index below 10.
			if (arena_Batch_SolData.GetSolData() != null)
			{
				gS_ARENA_SOLDIER_BATCH_SET_REQ.BATCH_DATA.SOLDIER_DATA[(int)b].i64SolID = arena_Batch_SolData.GetSolData().GetSolID();
				gS_ARENA_SOLDIER_BATCH_SET_REQ.BATCH_DATA.SOLDIER_DATA[(int)b].ui8AttackOrder = arena_Batch_SolData.GetAttackOrder();
				gS_ARENA_SOLDIER_BATCH_SET_REQ.BATCH_DATA.SOLDIER_DATA[(int)b].ui8Position = arena_Batch_SolData.GetPosition();
				gS_ARENA_SOLDIER_BATCH_SET_REQ.BATCH_DATA.SOLDIER_DATA[(int)b].ui8UseSkill = arena_Batch_SolData.GetUseSkill();
			}
		}
		gS_ARENA_SOLDIER_BATCH_SET_REQ.BATCH_DATA.COMBINATION_UNIQUE = this.kBatchData.GetBatchCombinationUniqueKey((byte)this.eArena_Save_BatchMode);
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_ARENA_SOLDIER_BATCH_SET_REQ, gS_ARENA_SOLDIER_BATCH_SET_REQ);
		// The selected slot is recorded locally as soon as the request is sent.
		myCharInfo.ArenaSelectBatchIndex = (byte)this.eArena_Save_BatchMode;
	}

	/// <summary>
	/// Rebuilds the attack-order list from scratch. Filled entries are sorted by attack order and
	/// added first, then empty rows pad the list to ten. Example: three soldiers with orders 2, 0
	/// and 1 fill rows 0, 1 and 2 in order 0, 1, 2, followed by seven empty rows.
	/// </summary>
	private void UpdateSoldierActionList()
	{
		this.m_NLB_ActTurnSolList.Clear();
		List<Arena_Batch_SolData> list = new List<Arena_Batch_SolData>();
		Arena_Batch_SolData arena_Batch_SolData = null;
		for (byte b = 0; b < 10; b += 1)
		{
			arena_Batch_SolData = this.kBatchData.GetBatchOrderSolData((byte)this.eArena_Save_BatchMode, b);
			if (arena_Batch_SolData.GetSolData() != null)
			{
				list.Add(arena_Batch_SolData);
			}
		}
		// Sorting makes the rows follow the stored attack order, whatever order the entries were
		// fetched in.
		list.Sort((Arena_Batch_SolData Lhs, Arena_Batch_SolData Rhs) => Lhs.GetAttackOrder().CompareTo(Rhs.GetAttackOrder()));
		foreach (Arena_Batch_SolData current in list)
		{
			if (current != null)
			{
				NewListItem soldierActionItem = this.GetSoldierActionItem(current);
				if (soldierActionItem != null)
				{
					this.m_NLB_ActTurnSolList.Add(soldierActionItem);
				}
			}
		}
		for (int i = 0; i < 10 - list.Count; i++)
		{
			NewListItem emptyActionItem = this.GetEmptyActionItem();
			if (emptyActionItem != null)
			{
				this.m_NLB_ActTurnSolList.Add(emptyActionItem);
			}
		}
		this.m_NLB_ActTurnSolList.RepositionItems();
		// Selects the first row after the rebuild.
		this.m_NLB_ActTurnSolList.SetSelectedItem(0);
	}

	/// <summary>
	/// A null item, or a key with no combination data, stores key 0. Nothing changes if the
	/// character info or the slot's saved batch data is missing.
	/// </summary>
	private void SetBatchCombination(ListItem SelectItem)
	{
		if (SelectItem != null)
		{
			NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if (myCharInfo == null)
			{
				return;
			}
			byte index = (byte)this.eArena_Save_BatchMode;
			ARENA_SOL_BATCH_DATA arenaBatchSolData = myCharInfo.GetArenaBatchSolData(index);
			if (arenaBatchSolData == null)
			{
				return;
			}
			SolCombinationInfo_Data solCombinationDataByUniqeKey = NrTSingleton<NrSolCombinationSkillInfoManager>.Instance.GetSolCombinationDataByUniqeKey((int)SelectItem.Key);
			if (solCombinationDataByUniqeKey != null)
			{
				this.kBatchData.SetBatchCombinationUniqueKey((byte)this.eArena_Save_BatchMode, solCombinationDataByUniqeKey.m_nCombinationUnique);
			}
			else
			{
				this.kBatchData.SetBatchCombinationUniqueKey((byte)this.eArena_Save_BatchMode, 0);
			}
		}
		else
		{
			this.kBatchData.SetBatchCombinationUniqueKey((byte)this.eArena_Save_BatchMode, 0);
		}
	}

	/// <summary>
	/// Chooses the combination key for the current slot once the dropdown has been renewed. If the
	/// saved key is 0, the first entry with data is taken, without selecting it in the dropdown. If
	/// the saved key matches an entry, that entry is selected. If nothing matches, entry 0 is used.
	/// Example: a saved key that is not in the renewed list leaves num at 0, so entry 0's key is
	/// stored.
	/// </summary>
	private void UpdateBatchCombination()
	{
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (myCharInfo == null)
		{
			return;
		}
		byte index = (byte)this.eArena_Save_BatchMode;
		ARENA_SOL_BATCH_DATA arenaBatchSolData = myCharInfo.GetArenaBatchSolData(index);
		if (arenaBatchSolData == null)
		{
			return;
		}
		int num = 0;
		for (int i = 0; i < this.m_DDL_Combination.Count; i++)
		{
			ListItem listItem = this.m_DDL_Combination.GetItem(i).Data as ListItem;
			SolCombinationInfo_Data solCombinationDataByUniqeKey = NrTSingleton<NrSolCombinationSkillInfoManager>.Instance.GetSolCombinationDataByUniqeKey((int)listItem.Key);
			if (solCombinationDataByUniqeKey != null)
			{
				if (arenaBatchSolData.COMBINATION_UNIQUE == 0)
				{
					num = solCombinationDataByUniqeKey.m_nCombinationUnique;
					break;
				}
				if (arenaBatchSolData.COMBINATION_UNIQUE == solCombinationDataByUniqeKey.m_nCombinationUnique)
				{
					num = solCombinationDataByUniqeKey.m_nCombinationUnique;
					this.m_DDL_Combination.SetSelectedItem(i);
					this.m_DDL_Combination.SetIndex(i);
					break;
				}
			}
		}
		if (num == 0 && 0 < this.m_DDL_Combination.Count)
		{
			ListItem listItem2 = this.m_DDL_Combination.GetItem(0).Data as ListItem;
			SolCombinationInfo_Data solCombinationDataByUniqeKey2 = NrTSingleton<NrSolCombinationSkillInfoManager>.Instance.GetSolCombinationDataByUniqeKey((int)listItem2.Key);
			// Entry 0 is expected to have combination data, since its result is dereferenced
			// without a check.
			num = solCombinationDataByUniqeKey2.m_nCombinationUnique;
		}
		this.kBatchData.SetBatchCombinationUniqueKey((byte)this.eArena_Save_BatchMode, num);
	}

	/// <summary>
	/// Replaces in place the single row whose Data matches the ID. It does nothing when the soldier
	/// is not placed or has no row.
	/// </summary>
	private void ReUpdateSoldierActionList(long i64SolID)
	{
		if (i64SolID <= 0L)
		{
			return;
		}
		Arena_Batch_SolData batchSolData = this.kBatchData.GetBatchSolData((byte)this.eArena_Save_BatchMode, i64SolID);
		if (batchSolData != null)
		{
			NewListItem soldierActionItem = this.GetSoldierActionItem(batchSolData);
			if (soldierActionItem != null)
			{
				int num = this.ListBox_SolIndex(i64SolID);
				if (num < 0)
				{
					return;
				}
				this.m_NLB_ActTurnSolList.RemoveAdd(num, soldierActionItem);
				this.m_NLB_ActTurnSolList.RepositionItems();
			}
		}
	}

	/// <summary>
	/// Linear scan over the rows. Empty rows have null Data and are skipped. Returns -1 when no row
	/// matches.
	/// </summary>
	private int ListBox_SolIndex(long i64SolID)
	{
		for (int i = 0; i < this.m_NLB_ActTurnSolList.Count; i++)
		{
			IUIListObject item = this.m_NLB_ActTurnSolList.GetItem(i);
			if (item != null && item.Data != null)
			{
				// Rows store the ID as a boxed long, so the Data is unboxed as long.
				long num = (long)item.Data;
				if (num == i64SolID)
				{
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Builds one attack-order row. Column 2 is the frame sprite, which depends on skill use; 4 is
	/// the order; 6 is the combat power; 7 and 8 are the skill marker and text; 9 is the nature
	/// icon; 10 is the click target that carries the ID to OnClickSolSkillUse. Returns null when
	/// the entry has no soldier.
	/// </summary>
	private NewListItem GetSoldierActionItem(Arena_Batch_SolData SolData)
	{
		if (SolData.GetSolData() == null)
		{
			return null;
		}
		NewListItem newListItem = new NewListItem(this.m_NLB_ActTurnSolList.ColumnNum, true, string.Empty);
		Texture2D portraitLeaderSol = this.GetPortraitLeaderSol(SolData.GetSolData().GetCharKind());
		if (portraitLeaderSol != null)
		{
			newListItem.SetListItemData(1, portraitLeaderSol, SolData.GetSolData(), SolData.GetSolData().GetLevel(), null, new EZValueChangedDelegate(this.OnClickNewListBox));
		}
		else
		{
			NkListSolInfo nkListSolInfo = new NkListSolInfo();
			nkListSolInfo.ExPlusGrade = NrTSingleton<ExPlusEvolutionManager>.Instance.Get_ExPlusEvolutionGrade(SolData.GetSolData());
			nkListSolInfo.SolCharKind = SolData.GetSolData().GetCharKind();
			nkListSolInfo.ShowGrade = false;
			nkListSolInfo.ShowLevel = false;
			nkListSolInfo.ShowCombat = false;
			nkListSolInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(SolData.GetSolData());
			newListItem.SetListItemData(1, nkListSolInfo, SolData.GetSolData(), null, new EZValueChangedDelegate(this.OnClickNewListBox));
		}
		if (SolData.GetUseSkill() == 0)
		{
			newListItem.SetListItemData(2, "Win_I_SolGridFrame02", null, null, null, true, SpriteText.Font_Effect.NONE);
			newListItem.SetListItemData(7, false);
			newListItem.SetListItemData(8, false);
		}
		else
		{
			newListItem.SetListItemData(2, "Win_I_SolGridFrameSkillOn", null, null, null, true, SpriteText.Font_Effect.NONE);
			newListItem.SetListItemData(7, true);
			newListItem.SetListItemData(8, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4305"), null, null, null, true, SpriteText.Font_Effect.NONE);
		}
		// Attack order is stored 0-based and shown 1-based, so order 0 is displayed as "1".
		newListItem.SetListItemData(4, (SolData.GetAttackOrder() + 1).ToString(), null, null, null, true, SpriteText.Font_Effect.NONE);
		long solSubData = SolData.GetSolData().GetSolSubData(eSOL_SUBDATA.COMBAT);
		newListItem.SetListItemData(6, ANNUALIZED.Convert(solSubData), null, null, null, true, SpriteText.Font_Effect.NONE);
		UIBaseInfoLoader uIBaseInfoLoader = NrTSingleton<DemigodManager>.Instance.Get_NatureUpdateIconTexture(SolData.GetSolData());
		if (uIBaseInfoLoader == null)
		{
			newListItem.SetListItemData(9, false);
		}
		else
		{
			newListItem.SetListItemData(9, uIBaseInfoLoader, null, null, null);
		}
		newListItem.SetListItemData(10, string.Empty, SolData.GetSolData().GetSolID(), new EZValueChangedDelegate(this.OnClickSolSkillUse), null, true, SpriteText.Font_Effect.NONE);
		// ListBox_SolIndex and GetMouseOverSolData unbox this ID.
		newListItem.Data = SolData.GetSolData().GetSolID();
		return newListItem;
	}

	/// <summary>
	/// Data is left unset so that ID lookups skip this padding row.
	/// </summary>
	private NewListItem GetEmptyActionItem()
	{
		NewListItem newListItem = new NewListItem(this.m_NLB_ActTurnSolList.ColumnNum, true, string.Empty);
		newListItem.SetListItemData(1, false);
		newListItem.SetListItemData(4, false);
		newListItem.SetListItemData(5, false);
		newListItem.SetListItemData(6, false);
		newListItem.SetListItemData(7, false);
		newListItem.SetListItemData(8, false);
		newListItem.SetListItemData(9, false);
		return newListItem;
	}

	/// <summary>
	/// Toggles the soldier's skill use between 0 and 1. It then redraws the soldier's grid cell
	/// frame and its attack-order row. The clicked texture's Data must be the boxed long ID set in
	/// GetSoldierActionItem.
	/// </summary>
	protected virtual void OnClickSolSkillUse(IUIObject obj)
	{
		DrawTexture drawTexture = (DrawTexture)obj;
		if (null == drawTexture || drawTexture.Data == null)
		{
			return;
		}
		long num = (long)drawTexture.Data;
		if (num <= 0L)
		{
			return;
		}
		Arena_Batch_SolData batchSolData = this.kBatchData.GetBatchSolData((byte)this.eArena_Save_BatchMode, num);
		if (batchSolData != null)
		{
			if (batchSolData.GetUseSkill() == 0)
			{
				batchSolData.SetUseSkill(1);
			}
			else
			{
				batchSolData.SetUseSkill(0);
			}
			this.UpdateBatchGridSol(batchSolData.GetPosition());
			this.ReUpdateSoldierActionList(num);
		}
	}

	/// <summary>
	/// Sorts from strongest to weakest. For a = 500 and b = 800, 800.CompareTo(500) returns 1, so b
	/// comes first.
	/// </summary>
	private int CompareAPower(NkSoldierInfo a, NkSoldierInfo b)
	{
		long fightPower = a.GetFightPower();
		return b.GetFightPower().CompareTo(fightPower);
	}

	/// <summary>
	/// Opens the combination dialog only when it is not already shown. It passes the non-zero
	/// character kinds of the whole roster. The global batch mode is switched to arena here and
	/// reset in CombinationSoldierBatchCallBack.
	/// </summary>
	public void OnClickCombinationBook(IUIObject Obj)
	{
		if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.SOLCOMBINATION_DLG))
		{
			List<NkSoldierInfo> solList = this.GetSolList();
			List<int> list = new List<int>();
			foreach (NkSoldierInfo current in solList)
			{
				if (current.GetCharKind() != 0)
				{
					list.Add(current.GetCharKind());
				}
			}
			SolCombination_Dlg solCombination_Dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLCOMBINATION_DLG) as SolCombination_Dlg;
			if (solCombination_Dlg == null)
			{
				Debug.LogError("ERROR, MainMenuDlg.cs, SolCombination(), SolCombination_Dlg is Null");
				return;
			}
			SoldierBatch.SOLDIER_BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_ARENA;
			solCombination_Dlg._solCombinationRowItemMaker.SetOption(new SolCombination_Dlg.SoldierBatchCllback(this.CombinationSoldierBatchCallBack), true);
			solCombination_Dlg.MakeCombinationSolUI(list, -1);
		}
	}

	private void OnClickCombination(IUIObject Obj)
	{
		if (null == this.m_DDL_Combination.SelectedItem)
		{
			return;
		}
		ListItem listItem = this.m_DDL_Combination.SelectedItem.Data as ListItem;
		this.SetBatchCombination(listItem);
	}

	/// <summary>
	/// Runs every frame. A drag from the attack-order list starts when the press began inside the
	/// list, the button has been held longer than 0.05 s, no drag is active, and the pointer is
	/// over a filled row. Leaving the list cancels an active drag. The roster allows list dragging
	/// only while the pointer is inside it.
	/// </summary>
	public override void Update()
	{
		if (this.IsInsideNLB(this.m_NLB_ActTurnSolList))
		{
			if (NkInputManager.GetMouseButtonDown(0))
			{
				this.m_IsNLBInsideMouseDown = true;
			}
			// Because of short-circuit evaluation, GetMouseDownTime runs only after the press flag
			// is set. At 60 fps, three frames add up to exactly 0.05, so the drag starts on the
			// fourth frame.
			if (this.m_IsNLBInsideMouseDown && 0.05f < this.GetMouseDownTime() && !ArebaSolGridSave_MovingTexture.IsActTurnDrag())
			{
				NkSoldierInfo mouseOverSolData = this.GetMouseOverSolData(this.m_NLB_ActTurnSolList);
				if (mouseOverSolData != null)
				{
					ArebaSolGridSave_MovingTexture.SetActTurnDrag(true);
					ArebaSolGridSave_MovingTexture.CreateMovingTexture(mouseOverSolData);
				}
			}
		}
		else
		{
			this.m_IsNLBInsideMouseDown = false;
			if (ArebaSolGridSave_MovingTexture.IsActTurnDrag())
			{
				ArebaSolGridSave_MovingTexture.SetActTurnDrag(false);
				ArebaSolGridSave_MovingTexture.DeleteMovingTexture();
			}
		}
		// Releasing the button always hides the detail popup and ends the press tracking.
		if (NkInputManager.GetMouseButtonUp(0))
		{
			this.m_IsNLBInsideMouseDown = false;
			this.SetClickSolInfoEnable(false);
			this.m_NLB_SolList.ListDrag = this.IsInsideNLB(this.m_NLB_SolList);
		}
		if (NkInputManager.GetMouseButton(0))
		{
			this.m_NLB_SolList.ListDrag = this.IsInsideNLB(this.m_NLB_SolList);
		}
	}

	/// <summary>
	/// The companion formation slot dialog is closed before the base close runs.
	/// </summary>
	public override void OnClose()
	{
		this.CloseBattleFormationSlotDlg();
		base.OnClose();
	}

	/// <summary>
	/// Adds the slot area's local position to the panel's local position and negates y. Example:
	/// slot (10, -200, 0) plus panel (0, 50, 0) gives (10, 150, 0).
	/// </summary>
	public Vector3 GetSlotDLGPos()
	{
		float x = this.m_SolSaveSlotDT.transform.localPosition.x + base.InteractivePanel.transform.localPosition.x;
		float y = this.m_SolSaveSlotDT.transform.localPosition.y + base.InteractivePanel.transform.localPosition.y;
		float z = this.m_SolSaveSlotDT.transform.localPosition.z + base.InteractivePanel.transform.localPosition.z;
		return new Vector3(x, -y, z);
	}

	/// <summary>
	/// Discards unsaved edits and copies every saved slot back in from the character info.
	/// </summary>
	public void ReloadBatchData()
	{
		this.InitBatchSolInfo();
		this.ArenaSetSolData();
	}

	/// <summary>
	/// Rebuilds the slot from the combination dialog's choice. The soldier IDs are dequeued and
	/// offered to cells 0, 1, 2 and so on. An ID missing from the roster still uses up its cell
	/// index. Example: for the queue [A, X, B] where X is absent, A goes to cell 0 and B to cell 2.
	/// </summary>
	private void CombinationSoldierBatchCallBack(Queue<long> SoldierIDQueue)
	{
		SoldierBatch.SOLDIER_BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_MAX;
		this.InitData();
		this.InitBatchSolInfo();
		this.UpdateSolData();
		List<NkSoldierInfo> solList = this.GetSolList();
		// Count is read once beforehand because Dequeue shrinks the queue.
		int count = SoldierIDQueue.Count;
		for (int i = 0; i < count; i++)
		{
			long num = SoldierIDQueue.Dequeue();
			foreach (NkSoldierInfo current in solList)
			{
				if (current.GetSolID() == num)
				{
					this.SetArenaSol(current, i);
					break;
				}
			}
		}
		this.SetCombination();
		if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.SOLCOMBINATION_DLG))
		{
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.SOLCOMBINATION_DLG);
		}
	}

	/// <summary>
	/// Has a side effect: each call adds one frame's deltaTime while the button is held and resets
	/// to 0 otherwise. It must therefore be called at most once per frame.
	/// </summary>
	private float GetMouseDownTime()
	{
		if (NkInputManager.GetMouseButton(0))
		{
			this.m_MouseDownTime += Time.deltaTime;
		}
		else
		{
			this.m_MouseDownTime = 0f;
		}
		return this.m_MouseDownTime;
	}

	/// <summary>
	/// Builds a rectangle centred on the list box's world position with the collider's size and
	/// tests the x and y of the pointer ray origin against it. Example: position (100, 50) and size
	/// (200, 80) give x from 0 to 200 and y from 10 to 90. Returns false when there is no box
	/// collider.
	/// </summary>
	private bool IsInsideNLB(NewListBox ListBox)
	{
		Vector3 position = ListBox.transform.position;
		BoxCollider boxCollider = ListBox.collider as BoxCollider;
		if (null != boxCollider)
		{
			Rect rect = default(Rect);
			rect.x = position.x - boxCollider.size.x * 0.5f;
			rect.y = position.y - boxCollider.size.y * 0.5f;
			rect.width = boxCollider.size.x;
			rect.height = boxCollider.size.y;
			Vector2 zero = Vector2.zero;
			zero.x = ArebaSolGridSave_MovingTexture.GetMousePoint().origin.x;
			zero.y = ArebaSolGridSave_MovingTexture.GetMousePoint().origin.y;
			if (rect.Contains(zero))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Adds a collider only if none exists. Its centre is offset by (w/2, -h/2) so the box runs
	/// right and down from the texture's top-left corner; a 64x64 texture gets centre (32, -32).
	/// Its depth is taken from the local z.
	/// </summary>
	private void SetBoxCollider(DrawTexture Obj)
	{
		BoxCollider boxCollider = Obj.GetComponent<BoxCollider>();
		if (null == boxCollider)
		{
			boxCollider = Obj.gameObject.AddComponent<BoxCollider>();
		}
		boxCollider.size = new Vector3(Obj.width, Obj.height, Obj.transform.localPosition.z);
		boxCollider.center = new Vector3(Obj.width * 0.5f, -Obj.height * 0.5f, 0f);
	}

	/// <summary>
	/// Paired with CloseBattleFormationSlotDlg in OnClose; the dialog is loaded only when it is not
	/// already showing.
	/// </summary>
	private void LoadBattleFormationSlotDlg()
	{
		if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ARENA_BATTLE_FORMATION_SLOT_DLG))
		{
			ArenaBattleFormationSlotDlg arenaBattleFormationSlotDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARENA_BATTLE_FORMATION_SLOT_DLG) as ArenaBattleFormationSlotDlg;
			if (arenaBattleFormationSlotDlg != null)
			{
				arenaBattleFormationSlotDlg.Show();
			}
		}
	}

	private void CloseBattleFormationSlotDlg()
	{
		if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ARENA_BATTLE_FORMATION_SLOT_DLG))
		{
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ARENA_BATTLE_FORMATION_SLOT_DLG);
		}
	}

	/// <summary>
	/// With an empty roster, this returns before Clear, so existing rows stay in the list.
	/// </summary>
	private void InitSolListData()
	{
		List<NkSoldierInfo> solList = this.GetSolList();
		if (solList.Count <= 0)
		{
			return;
		}
		this.m_NLB_SolList.Clear();
		foreach (NkSoldierInfo current in solList)
		{
			NewListItem soldierListItem = this.GetSoldierListItem(current);
			if (soldierListItem != null)
			{
				this.m_NLB_SolList.Add(soldierListItem);
			}
		}
		this.m_NLB_SolList.RepositionItems();
		this.m_NLB_SolList.SetSelectedItem(0);
	}

	private void InitBatchSolInfo()
	{
		this.kBatchData.InitData();
	}

	/// <summary>
	/// Refreshes the character's batch data, then copies each of the four slots. For each slot,
	/// every entry 0..9 that has soldier data is stored under its own entry index, with its order,
	/// skill flag and position. The roster and all views are rebuilt even when there is no
	/// character info.
	/// </summary>
	public void ArenaSetSolData()
	{
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (myCharInfo != null)
		{
			myCharInfo.RefreshArenaBatchSolData();
			ARENA_SOL_BATCH_DATA aRENA_SOL_BATCH_DATA = null;
			for (byte b = 0; b < 4; b += 1)
			{
				aRENA_SOL_BATCH_DATA = myCharInfo.GetArenaBatchSolData(b);
				if (aRENA_SOL_BATCH_DATA != null)
				{
					for (byte b2 = 0; b2 < 10; b2 += 1)
					{
						if (aRENA_SOL_BATCH_DATA.SOLDIER_DATA[(int)b2].kSolData != null)
						{
							this.kBatchData.SetData(b, aRENA_SOL_BATCH_DATA.SOLDIER_DATA[(int)b2].kSolData, b2, aRENA_SOL_BATCH_DATA.SOLDIER_DATA[(int)b2].ui8AttackOrder, aRENA_SOL_BATCH_DATA.SOLDIER_DATA[(int)b2].ui8UseSkill, aRENA_SOL_BATCH_DATA.SOLDIER_DATA[(int)b2].ui8Position);
						}
					}
				}
			}
		}
		this.InitSolListData();
		this.UpdateSolData();
	}

	/// <summary>
	/// Redraws all 20 cells, then renews the combination from the placed kinds.
	/// </summary>
	public void UpdateBatchSolData()
	{
		for (byte b = 0; b < 20; b += 1)
		{
			this.UpdateBatchGridSol(b);
		}
		this.SetCombination();
	}

	/// <summary>
	/// Draws one cell from the current slot. A filled cell shows the face, the power, the 1-based
	/// order and a frame that depends on skill use, and registers the mouse-down handler that
	/// starts a drag. An empty cell clears all of these and removes the handler. Positions of 20 or
	/// more are ignored.
	/// </summary>
	public void UpdateBatchGridSol(byte iGride)
	{
		if (iGride >= 20 || iGride < 0)
		{
			return;
		}
		Arena_Batch_SolData batchGridSolData = this.kBatchData.GetBatchGridSolData((byte)this.eArena_Save_BatchMode, iGride);
		if (batchGridSolData != null)
		{
			NkSoldierInfo solData = batchGridSolData.GetSolData();
			// The soldier is used without a null check, so every entry returned for a cell must
			// carry soldier data.
			this.kArenaSolInfo[(int)iGride].m_DT_5x4SolFace.SetTexture(eCharImageType.SMALL, solData.GetCharKind(), (int)solData.GetGrade(), NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(solData));
			this.kArenaSolInfo[(int)iGride].m_DT_5x4SolFace.AddMouseDownDelegate(new EZValueChangedDelegate(this.OnClickBatchGrid));
			this.kArenaSolInfo[(int)iGride].m_DT_5x4SolFace.data = solData;
			this.kArenaSolInfo[(int)iGride].m_DT_5x4SolFace.Visible = true;
			// The "n0" format adds group separators and no decimals; for example, 12345 becomes
			// "12,345" under an English culture.
			string text = solData.GetSolSubData(eSOL_SUBDATA.COMBAT).ToString("n0");
			this.kArenaSolInfo[(int)iGride].m_LB_5x4SolPower.SetText(text);
			this.kArenaSolInfo[(int)iGride].m_LB_SolNum.SetText((batchGridSolData.GetAttackOrder() + 1).ToString());
			this.kArenaSolInfo[(int)iGride].m_DT_5x4PowerBG.Visible = true;
			if (batchGridSolData.GetUseSkill() == 0)
			{
				this.kArenaSolInfo[(int)iGride].m_DT_5x4BoxFrame.SetTexture("Win_I_SolGridFrame02");
			}
			else
			{
				this.kArenaSolInfo[(int)iGride].m_DT_5x4BoxFrame.SetTexture("Win_I_SolGridFrameSkillOn");
			}
		}
		else
		{
			this.kArenaSolInfo[(int)iGride].m_DT_5x4BoxFrame.SetTexture("Win_I_SolGridFrame02");
			this.kArenaSolInfo[(int)iGride].m_DT_5x4PowerBG.Visible = false;
			this.kArenaSolInfo[(int)iGride].m_DT_5x4SolFace.data = null;
			this.kArenaSolInfo[(int)iGride].m_DT_5x4SolFace.Visible = false;
			this.kArenaSolInfo[(int)iGride].m_DT_5x4SolFace.RemoveMouseDownDelegate(new EZValueChangedDelegate(this.OnClickBatchGrid));
			this.kArenaSolInfo[(int)iGride].m_LB_5x4SolPower.SetText(string.Empty);
			this.kArenaSolInfo[(int)iGride].m_LB_SolNum.SetText(string.Empty);
		}
	}

	/// <summary>
	/// Central placement routine. It returns true only when the layout changed, which
	/// ClickAutoBatch relies on to advance its cell index. There are three cases: the soldier is
	/// already placed (move or swap), another soldier of the same kind is placed (reject), or the
	/// soldier is new (replace the occupant, or add).
	/// </summary>
	public bool SetArenaSol(NkSoldierInfo SoldierInfo, int iGridPos)
	{
		if (SoldierInfo == null)
		{
			return false;
		}
		if (this.kBatchData.GetBatchSol_SameSolInfo((byte)this.eArena_Save_BatchMode, SoldierInfo))
		{
			Arena_Batch_SolData batchSolData = this.kBatchData.GetBatchSolData((byte)this.eArena_Save_BatchMode, SoldierInfo.GetSolID());
			Arena_Batch_SolData batchGridSolData = this.kBatchData.GetBatchGridSolData((byte)this.eArena_Save_BatchMode, (byte)iGridPos);
			if (batchSolData == null)
			{
				return false;
			}
			if (batchGridSolData != null)
			{
				// A copy of the moving soldier's entry is taken before either write, so the second
				// SetData still sees the original order, skill flag and index. Swap example: A in
				// cell 3 dropped onto B in cell 7 writes B with position 3 and A with position 7;
				// each keeps its own order and skill flag.
				Arena_Batch_SolData arena_Batch_SolData = new Arena_Batch_SolData();
				arena_Batch_SolData.SetSolData(batchSolData.GetSolData(), batchSolData.GetUseSkill(), batchSolData.GetPosition(), batchSolData.GetAttackOrder());
				int batchSolIndex = this.kBatchData.GetBatchSolIndex((byte)this.eArena_Save_BatchMode, batchGridSolData.GetSolData().GetSolID());
				int batchSolIndex2 = this.kBatchData.GetBatchSolIndex((byte)this.eArena_Save_BatchMode, arena_Batch_SolData.GetSolData().GetSolID());
				this.kBatchData.SetData((byte)this.eArena_Save_BatchMode, batchGridSolData.GetSolData(), batchSolIndex, batchGridSolData.GetAttackOrder(), batchGridSolData.GetUseSkill(), batchSolData.GetPosition());
				this.kBatchData.SetData((byte)this.eArena_Save_BatchMode, arena_Batch_SolData.GetSolData(), batchSolIndex2, arena_Batch_SolData.GetAttackOrder(), arena_Batch_SolData.GetUseSkill(), (byte)iGridPos);
				this.UpdateBatchGridSol(batchSolData.GetPosition());
				this.UpdateBatchGridSol(arena_Batch_SolData.GetPosition());
			}
			else
			{
				Arena_Batch_SolData arena_Batch_SolData2 = new Arena_Batch_SolData();
				arena_Batch_SolData2.SetSolData(batchSolData.GetSolData(), batchSolData.GetUseSkill(), batchSolData.GetPosition(), batchSolData.GetAttackOrder());
				// -1 means the soldier was dropped off the grid. Its attack order is removed, its
				// old cell is cleared, and the cast (byte)-1 becomes 255, a position that
				// UpdateBatchGridSol ignores as out of range.
				if (iGridPos == -1)
				{
					byte attackOrder = arena_Batch_SolData2.GetAttackOrder();
					this.kBatchData.RemoveAttackOrder((byte)this.eArena_Save_BatchMode, attackOrder);
				}
				int batchSolIndex3 = this.kBatchData.GetBatchSolIndex((byte)this.eArena_Save_BatchMode, arena_Batch_SolData2.GetSolData().GetSolID());
				this.kBatchData.SetBatchDataClear((byte)this.eArena_Save_BatchMode, batchSolData.GetPosition());
				this.kBatchData.SetData((byte)this.eArena_Save_BatchMode, arena_Batch_SolData2.GetSolData(), batchSolIndex3, arena_Batch_SolData2.GetAttackOrder(), arena_Batch_SolData2.GetUseSkill(), (byte)iGridPos);
				this.UpdateBatchGridSol((byte)iGridPos);
			}
			this.ReUpdateSoldierActionList(SoldierInfo.GetSolID());
			this.UpdateSoldierActionList();
			this.UpdateSoldierListText();
			return true;
		}
		// A second soldier of an already placed character kind is refused with a quick message.
		if (this.kBatchData.GetBatchSol_SameCharKind((byte)this.eArena_Save_BatchMode, SoldierInfo))
		{
			Main_UI_SystemMessage.ADDMessage("È£¼öÄ³¸¯ÅÍ¸¦ ÀÌ¹Ì ¼±ÅÃÇß½À´Ï´Ù.", SYSTEM_MESSAGE_TYPE.QUICK_INFO_MSG);
			return false;
		}
		Arena_Batch_SolData batchGridSolData2 = this.kBatchData.GetBatchGridSolData((byte)this.eArena_Save_BatchMode, (byte)iGridPos);
		if (batchGridSolData2 != null)
		{
			// Replacing an occupant gives the newcomer the occupant's entry index, attack order
			// and position, while skill use is set to 1.
			if (batchGridSolData2.GetSolData() != null)
			{
				byte attackOrder2 = batchGridSolData2.GetAttackOrder();
				byte position = batchGridSolData2.GetPosition();
				byte useSkill = 1;
				int batchSolIndex4 = this.kBatchData.GetBatchSolIndex((byte)this.eArena_Save_BatchMode, batchGridSolData2.GetSolData().GetSolID());
				this.kBatchData.SetBatchDataClear((byte)this.eArena_Save_BatchMode, (byte)iGridPos);
				this.kBatchData.SetData((byte)this.eArena_Save_BatchMode, SoldierInfo, batchSolIndex4, attackOrder2, useSkill, position);
			}
		}
		else
		{
			// Adding to an empty cell is refused once ten soldiers are placed.
			int batchSolCount = this.kBatchData.GetBatchSolCount((byte)this.eArena_Save_BatchMode);
			if (batchSolCount >= 10)
			{
				return false;
			}
			this.kBatchData.SetBatchData((byte)this.eArena_Save_BatchMode, (byte)iGridPos, SoldierInfo);
		}
		this.UpdateBatchGridSol((byte)iGridPos);
		this.ReUpdateSoldierActionList(SoldierInfo.GetSolID());
		this.UpdateSoldierActionList();
		this.UpdateSoldierListText();
		return true;
	}

	/// <summary>
	/// The drop target is the row under the pointer in the attack-order list. The dragged soldier
	/// and the target swap attack orders; for example, A at order 0 and B at order 3 become 3 and
	/// 0. Nothing happens when there is no target row, the target is the dragged soldier itself, or
	/// either soldier is not placed in the slot.
	/// </summary>
	public void SwapAttackOrder(NkSoldierInfo SoldierInfo)
	{
		long num = 0L;
		long sOLID = SoldierInfo.GetSolID();
		NkSoldierInfo mouseOverSolData = this.GetMouseOverSolData(this.m_NLB_ActTurnSolList);
		if (mouseOverSolData != null)
		{
			num = mouseOverSolData.GetSolID();
		}
		if (num != 0L && num != sOLID)
		{
			Arena_Batch_SolData batchSolData = this.kBatchData.GetBatchSolData((byte)this.eArena_Save_BatchMode, num);
			Arena_Batch_SolData batchSolData2 = this.kBatchData.GetBatchSolData((byte)this.eArena_Save_BatchMode, sOLID);
			if (batchSolData != null && batchSolData2 != null)
			{
				byte attackOrder = batchSolData.GetAttackOrder();
				batchSolData.SetAttackOrder(batchSolData2.GetAttackOrder());
				batchSolData2.SetAttackOrder(attackOrder);
				this.UpdateSoldierActionList();
				// The grid is redrawn as well because each cell shows its soldier's order number.
				this.UpdateBatchSolData();
			}
		}
	}

	/// <summary>
	/// Only the slot index changes here. The cells and lists keep showing the previous slot until a
	/// refresh runs.
	/// </summary>
	public void SetArenaBatchMode(eARENA_SAVE_BATCHMODE BatchMode)
	{
		this.eArena_Save_BatchMode = BatchMode;
	}

	public void SetClickSolInfoEnable(bool Enable)
	{
		this.m_ClickSolInfo.m_DT_Back.Visible = Enable;
		this.m_ClickSolInfo.m_LB_Name.Visible = Enable;
		this.m_ClickSolInfo.m_LB_Type.Visible = Enable;
		this.m_ClickSolInfo.m_LB_Skill.Visible = Enable;
		this.m_ClickSolInfo.m_LB_MythSkill.Visible = Enable;
	}

	/// <summary>
	/// Collects the non-zero character kinds from the 20 cells, rebuilds the dropdown from them,
	/// then stores the matching combination key through UpdateBatchCombination.
	/// </summary>
	private void SetCombination()
	{
		if (null != this.m_DDL_Combination)
		{
			List<int> list = new List<int>();
			for (byte b = 0; b < 20; b += 1)
			{
				Arena_Batch_SolData batchGridSolData = this.kBatchData.GetBatchGridSolData((byte)this.eArena_Save_BatchMode, b);
				if (batchGridSolData != null)
				{
					int charKind = batchGridSolData.GetSolData().GetCharKind();
					if (charKind != 0)
					{
						list.Add(charKind);
					}
				}
			}
			PlunderSolNumDlgUI.SolCompleteCombinationDDLManager solCompleteCombinationDDLManager = new PlunderSolNumDlgUI.SolCompleteCombinationDDLManager();
			solCompleteCombinationDDLManager.RenewDDL(this.m_DDL_Combination, 0, list);
			this.UpdateBatchCombination();
		}
	}

	/// <summary>
	/// Returns a new list on each call, so callers may sort it freely. It gathers soldiers from the
	/// person's soldier list and from the ready list. A soldier is kept only if its ID is non-zero,
	/// its level is at least the level limit, it is not a demigod, and its kind is not the
	/// restricted kind. Leaders are listed first in the order found; other soldiers must also pass
	/// the grade limit and are sorted by combat power, highest first.
	/// </summary>
	private List<NkSoldierInfo> GetSolList()
	{
		List<NkSoldierInfo> list = new List<NkSoldierInfo>();
		List<NkSoldierInfo> list2 = new List<NkSoldierInfo>();
		NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		if (charPersonInfo == null)
		{
			return new List<NkSoldierInfo>();
		}
		NrSoldierList soldierList = charPersonInfo.GetSoldierList();
		if (soldierList == null)
		{
			return new List<NkSoldierInfo>();
		}
		// Converts the rank limit to a grade threshold. A rank limit of 3 gives 2, so grade 1 is
		// skipped and grade 2 is kept. A constant of 0 wraps the byte to 255.
		byte b = (byte)(ARENA_CONSTANT_Manager.GetInstance().GetValue(eARENA_CONSTANT.ARENA_BATTLE_SOL_RANK_RESTRICTION) - 1);
		short num = (short)ARENA_CONSTANT_Manager.GetInstance().GetValue(eARENA_CONSTANT.ARENA_BATTLE_SOL_LEVEL_RESTRICTION);
		int value = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.RESTRICT_CHARKIND_USESOLLIST);
		foreach (NkSoldierInfo current in soldierList.m_kSolInfo)
		{
			if (current.GetSolID() != 0L)
			{
				if ((int)num <= (int)current.GetLevel())
				{
					if (!current.IsDemiGod())
					{
						if (current.GetCharKind() != value)
						{
							if (current.IsLeader())
							{
								list2.Add(current);
							}
							else
							{
								if ((int)b > (int)current.GetGrade())
								{
									continue;
								}
								list.Add(current);
							}
						}
					}
				}
			}
		}
		// If the ready list is missing, an empty list is returned and the soldiers already
		// gathered are dropped.
		NkReadySolList readySolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
		if (readySolList == null)
		{
			return new List<NkSoldierInfo>();
		}
		foreach (NkSoldierInfo current2 in readySolList.GetList().Values)
		{
			if (current2.GetSolID() != 0L)
			{
				if ((int)num <= (int)current2.GetLevel())
				{
					if (!current2.IsDemiGod())
					{
						if (current2.GetCharKind() != value)
						{
							if (current2.IsLeader())
							{
								list2.Add(current2);
							}
							else
							{
								if ((int)b > (int)current2.GetGrade())
								{
									continue;
								}
								list.Add(current2);
							}
						}
					}
				}
			}
		}
		list.Sort(new Comparison<NkSoldierInfo>(this.ComparePower));
		list2.AddRange(list);
		return list2;
	}

	/// <summary>
	/// Sorts by the COMBAT sub-data, highest first; this is a different measure from the
	/// GetFightPower used by CompareAPower.
	/// </summary>
	private int ComparePower(NkSoldierInfo a, NkSoldierInfo b)
	{
		long solSubData = a.GetSolSubData(eSOL_SUBDATA.COMBAT);
		return b.GetSolSubData(eSOL_SUBDATA.COMBAT).CompareTo(solSubData);
	}

	/// <summary>
	/// Returns the user portrait only when it is enabled and the kind matches the player's own
	/// character. A null result makes callers build an NkListSolInfo instead.
	/// </summary>
	private Texture2D GetPortraitLeaderSol(int iCharKind)
	{
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if (myCharInfo != null && myCharInfo.UserPortrait)
		{
			NrCharUser nrCharUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
			if (nrCharUser.GetCharKind() == iCharKind)
			{
				return myCharInfo.UserPortraitTexture;
			}
		}
		return null;
	}

	/// <summary>
	/// Shows the clicked soldier's details. It starts a drag unless a soldier of the same kind is
	/// already placed in the slot, which would make SetArenaSol reject the drop.
	/// </summary>
	private void OnClickNewListBox(IUIObject obj)
	{
		ItemTexture itemTexture = (ItemTexture)obj;
		if (itemTexture.Container != null && itemTexture.Container.Data != null)
		{
			NkSoldierInfo nkSoldierInfo = (NkSoldierInfo)itemTexture.Container.Data;
			this.SetClickSolInfo(nkSoldierInfo);
			this.SetClickSolInfoEnable(true);
			if (!this.kBatchData.GetBatchSol_SameCharKind((byte)this.eArena_Save_BatchMode, nkSoldierInfo))
			{
				ArebaSolGridSave_MovingTexture.CreateMovingTexture(nkSoldierInfo);
			}
		}
	}

	/// <summary>
	/// The cell's data was set by UpdateBatchGridSol. A drag always starts here, so a placed
	/// soldier can be moved, swapped or dropped off the grid.
	/// </summary>
	private void OnClickBatchGrid(IUIObject obj)
	{
		DrawTexture drawTexture = (DrawTexture)obj;
		if (drawTexture.data != null)
		{
			ArebaSolGridSave_MovingTexture.CreateMovingTexture((NkSoldierInfo)drawTexture.data);
			this.SetClickSolInfo((NkSoldierInfo)drawTexture.data);
			this.SetClickSolInfoEnable(true);
		}
	}

	/// <summary>
	/// Linear search through a freshly built roster. Returns null for IDs of 0 or less and for IDs
	/// not in the roster.
	/// </summary>
	private NkSoldierInfo GetSolData(long i64SolID)
	{
		if (i64SolID <= 0L)
		{
			return null;
		}
		List<NkSoldierInfo> solList = this.GetSolList();
		if (solList.Count > 0)
		{
			foreach (NkSoldierInfo current in solList)
			{
				if (current.GetSolID() == i64SolID)
				{
					return current;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Looks up the row under the pointer and reads its boxed ID. The soldier is fetched from the
	/// character manager rather than from the roster. Empty rows and an ID of 0 give null.
	/// </summary>
	private NkSoldierInfo GetMouseOverSolData(NewListBox ListBox)
	{
		UIListItemContainer hitItem = ArebaSolGridSave_MovingTexture.GetHitItem(ListBox);
		if (null != hitItem)
		{
			if (hitItem.Data == null)
			{
				return null;
			}
			long num = (long)hitItem.Data;
			if (num != 0L)
			{
				return NrTSingleton<NkCharManager>.Instance.GetCharSoldierInfo(1, num);
			}
		}
		return null;
	}

	private void OnClickDrawTexture(IUIObject obj)
	{
	}

	/// <summary>
	/// Fills the popup's four labels from templates: name and level, type, the main skill, and the
	/// myth skill.
	/// </summary>
	private void SetClickSolInfo(NkSoldierInfo SolInfo)
	{
		string str = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("567"),
			"targetname",
			SolInfo.GetName(),
			"count",
			SolInfo.GetLevel().ToString()
		});
		this.m_ClickSolInfo.m_LB_Name.SetText(str);
		string empty = string.Empty;
		NrCharKindInfo charKindInfo = SolInfo.GetCharKindInfo();
		if (charKindInfo != null)
		{
			// Spec1 is shown when the soldier's current attack type equals its kind's base attack
			// type; otherwise spec2 is shown.
			if (charKindInfo.GetCHARKIND_ATTACKINFO().ATTACKTYPE == SolInfo.GetAttackInfo().ATTACKTYPE)
			{
				empty = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(charKindInfo.GetCHARKIND_INFO().SoldierSpec1);
			}
			else
			{
				empty = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(charKindInfo.GetCHARKIND_INFO().SoldierSpec2);
			}
		}
		// The same string is reused as output, and ReplaceParam overwrites it for each label.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("992"),
			"type",
			empty
		});
		this.m_ClickSolInfo.m_LB_Type.SetText(str);
		int num = 0;
		string str2 = string.Empty;
		List<BATTLESKILL_TRAINING> battleSkillTrainingGroup = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillTrainingGroup(SolInfo);
		if (battleSkillTrainingGroup != null)
		{
			foreach (BATTLESKILL_TRAINING current in battleSkillTrainingGroup)
			{
				int nSkillUnique = current.m_nSkillUnique;
				BATTLESKILL_BASE battleSkillBase = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(nSkillUnique);
				if (battleSkillBase != null)
				{
					// Takes the first trained skill that has base data. With a costume equipped,
					// only the costume's own skill qualifies.
					if (!SolInfo.IsCostumeEquip() || this.IsCostumeSkill(SolInfo, nSkillUnique))
					{
						num = SolInfo.GetBattleSkillLevel(current.m_nSkillUnique);
						str2 = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(battleSkillBase.m_strTextKey);
						break;
					}
				}
			}
		}
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1292"),
			"skillname",
			str2,
			"skilllevel",
			num.ToString()
		});
		this.m_ClickSolInfo.m_LB_Skill.SetText(str);
		int charKindbyMythSkillUnique = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindbyMythSkillUnique(SolInfo.GetCharKind(), 0);
		int num2 = 0;
		string str3 = string.Empty;
		// Cleared first so the label ends up blank unless the kind has a myth skill and the grade
		// is at least 10.
		str = string.Empty;
		if (charKindbyMythSkillUnique != 0 && 10 <= SolInfo.GetGrade())
		{
			BATTLESKILL_BASE battleSkillBase2 = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(charKindbyMythSkillUnique);
			if (battleSkillBase2 != null)
			{
				num2 = SolInfo.GetBattleSkillLevel(charKindbyMythSkillUnique);
				str3 = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(battleSkillBase2.m_strTextKey);
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4341"),
					"mythskillname",
					str3,
					"mythskilllevel",
					num2.ToString()
				});
			}
		}
		this.m_ClickSolInfo.m_LB_MythSkill.SetText(str);
	}

	/// <summary>
	/// A costume unique of 0 or less means no costume. Otherwise the result is whether that
	/// costume's skill matches the given skill.
	/// </summary>
	private bool IsCostumeSkill(NkSoldierInfo SolInfo, int SkillUnique)
	{
		if (SolInfo == null)
		{
			return false;
		}
		int num = (int)SolInfo.GetSolSubData(eSOL_SUBDATA.COSTUME_UNIQUE);
		if (0 >= num)
		{
			return false;
		}
		CharCostumeInfo_Data costumeData = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeData(num);
		return costumeData != null && costumeData.m_SkillUnique == SkillUnique;
	}
}

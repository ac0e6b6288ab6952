/*
 * Fills the new exploration main window once it loads, then lets its buttons ask
 * NewExplorationManager to act. SetComponent binds every control and handler before SetInfo,
 * SetFloorList and SetTreasureAllGetBnt run, because those methods write straight into the bound
 * fields. The floor list is built from the NEWEXPLORATION_INFO table, and each row carries its
 * table entry for the click handler. Rank and record are not known at load: SetComponent sends a
 * rank request, and SetRankInfo and SetPlayRecord later fill those labels from the values they are
 * given. Reset, floor and rank reward clicks only send requests, while the treasure and demigod
 * buttons open other windows.
 */
using System.Collections;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The new exploration main window: resets left with the reset button, event entries, the floors
/// with their boss and reward, this week's rank and record with last week's rank reward, and the
/// treasure box button.
/// </summary>
public class NewExplorationMainDlg : Form
{
	private Label m_lbResetCount;

	private Button m_btReset;

	private Label m_lbEventEntrance;

	private NewListBox m_nlbFloorList;

	private Label m_lbRank;

	private Button m_btRankReward;

	private Label m_lbPlayRecord;

	private Button m_btTreasureAllGet;

	private Button m_btDemigodNature;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewExploration/DLG_NewExplorationMain", G_ID.NEWEXPLORATION_MAIN_DLG, false, true);
	}

	public override void SetComponent()
	{
		this.m_lbResetCount = (base.GetControl("LB_ResetCount") as Label);
		this.m_btReset = (base.GetControl("BT_Reset") as Button);
		this.m_btReset.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickReset));
		this.m_lbEventEntrance = (base.GetControl("LB_EventEntrance") as Label);
		this.m_nlbFloorList = (base.GetControl("NLB_FloorList") as NewListBox);
		this.m_lbRank = (base.GetControl("LB_Rank") as Label);
		this.m_btRankReward = (base.GetControl("BT_RankReward") as Button);
		this.m_btRankReward.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickRankReward));
		// Hidden by default; only SetRankInfo can show it, when the reward can be taken.
		this.m_btRankReward.Visible = false;
		this.m_lbPlayRecord = (base.GetControl("LB_PlayRecord") as Label);
		this.m_btTreasureAllGet = (base.GetControl("BT_TreasureAllGet") as Button);
		this.m_btTreasureAllGet.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickTreasureAllGet));
		this.m_btDemigodNature = (base.GetControl("BT_DemigodNature") as Button);
		this.m_btDemigodNature.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickDemigodNature));
		this.SetInfo();
		this.SetFloorList();
		this.SetTreasureAllGetBnt();
		base.SetScreenCenter();
		// Sent last, after all controls are bound, so whatever handles the reply can write into
		// this window; until then the rank label keeps its layout text.
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWEXPLORATION_RANK_GET_REQ, new GS_NEWEXPLORATION_RANK_GET_REQ());
	}

	/// <summary>
	/// Resets left this week (allowed - used) and the event entries left.
	/// </summary>
	public void SetInfo()
	{
		NewExplorationManager kManager = NrTSingleton<NewExplorationManager>.Instance;
		// Example: with a maximum of 3 resets and 1 used, this shows "2/3".
		this.m_lbResetCount.Text = string.Format("{0}/{1}", kManager.GetMaxResetCount() - kManager.GetResetCount(), kManager.GetMaxResetCount());
		this.m_lbEventEntrance.Text = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharDetail((int)GAME.eCHAR_DETAIL.EXPLORATION_EVENT_ENTRANCE_LIMIT).ToString();
	}

	public void SetFloorList()
	{
		// Cleared first so that calling this again rebuilds the rows instead of adding to them.
		this.m_nlbFloorList.Clear();
		ICollection kRows = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<NEWEXPLORATION_INFO>();
		// With no table loaded the list stays empty but is still repositioned below.
		if (kRows != null)
		{
			foreach (NEWEXPLORATION_INFO kInfo in kRows)
			{
				// Three columns (floor, boss name, reward); clicking the row goes to OnClickFloor,
				// which reads the table entry stored in Data.
				NewListItem item = new NewListItem(3, true, string.Empty, new EZValueChangedDelegate(this.OnClickFloor));
				item.Data = kInfo;
				item.SetListItemData(0, kInfo.m_nFloor.ToString());
				item.SetListItemData(1, NrTSingleton<NrCharKindInfoManager>.Instance.GetName(kInfo.m_strBossCharCode));
				// Example: an item with count 5 shows as "<item name> x5".
				item.SetListItemData(2, string.Format("{0} x{1}", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kInfo.m_nItemUnique), kInfo.m_nItemNum));
				this.m_nlbFloorList.Add(item);
			}
		}
		// Lays out the rows after all of them are added.
		this.m_nlbFloorList.RepositionItems();
	}

	public void SetRankInfo(int i32Rank, int i32TotalUserCount, bool bCanGetRankReward)
	{
		// Example: rank 12 of 300 players shows "12/300".
		this.m_lbRank.Text = string.Format("{0}/{1}", i32Rank, i32TotalUserCount);
		this.m_btRankReward.Visible = bCanGetRankReward;
	}

	public void SetPlayRecord(byte i8Floor, byte i8SubFloor, long i64BossDamage)
	{
		// Example: floor 3, sub-floor 2 and 15000 boss damage show as "3-2 15000".
		this.m_lbPlayRecord.Text = string.Format("{0}-{1} {2}", i8Floor, i8SubFloor, i64BossDamage);
	}

	/// <summary>
	/// The demigod nature button shows only while that content is open.
	/// </summary>
	public void DegmiGodNature_ContentsLimitCheck()
	{
		// SetComponent does not call this, so the button keeps its layout visibility until some
		// other code calls it.
		this.m_btDemigodNature.Visible = !NrTSingleton<ContentsLimitManager>.Instance.IsSoldierNatureUpdateLimit();
	}

	/// <summary>
	/// The treasure button shows while a treasure box waits to be opened.
	/// </summary>
	public void SetTreasureAllGetBnt()
	{
		this.m_btTreasureAllGet.Visible = (NrTSingleton<NewExplorationManager>.Instance.CanGetTreasureData() != null);
	}

	private void OnClickFloor(IUIObject obj)
	{
		// A row without a NEWEXPLORATION_INFO in Data sends nothing.
		NEWEXPLORATION_INFO kInfo = obj.Data as NEWEXPLORATION_INFO;
		if (kInfo != null)
		{
			// The floor number is narrowed to a byte for the challenge request.
			NrTSingleton<NewExplorationManager>.Instance.Send_GS_NEWEXPLORATION_STAGE_CHALLENGE_REQ((byte)kInfo.m_nFloor);
		}
	}

	private void OnClickReset(IUIObject obj)
	{
		NrTSingleton<NewExplorationManager>.Instance.Send_GS_NEWEXPLORATION_RESET_REQ();
	}

	private void OnClickRankReward(IUIObject obj)
	{
		NrTSingleton<NewExplorationManager>.Instance.Send_GS_NEWEXPLORATION_RANK_REWARD_GET_REQ();
	}

	private void OnClickTreasureAllGet(IUIObject obj)
	{
		// No packet is sent here; the bonus item info window takes over.
		NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BONUSITEM_INFO_DLG);
	}

	/// <summary>The trait window of the player's first demigod; without one there is nothing to show.</summary>
	private void OnClickDemigodNature(IUIObject obj)
	{
		NkSoldierInfo kDemigod = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSolList().Find((NkSoldierInfo s) => s.IsDemiGod());
		if (kDemigod == null)
		{
			return;
		}
		// If the loaded form is not a SolNatureUpdateMainDlg, the cast gives null and the demigod
		// is not passed on.
		SolNatureUpdateMainDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NATURE_UPDATE_MAIN_DLG) as SolNatureUpdateMainDlg;
		if (dlg != null)
		{
			dlg.SetData(kDemigod);
		}
	}
}

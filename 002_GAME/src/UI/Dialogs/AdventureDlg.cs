using GAME;
using UnityForms;

/// <summary>
/// The adventure (story) map: one page of stages with their clear stars in the current mode,
/// the chapter's stars and the last star reward taken, the repeat points, the VIP level and the
/// babel hidden state. Choosing a stage opens its episode check; the next button turns the page; the
/// mode button switches normal and hard (kept as the mode the map next opens in); the star button shows
/// the act's star rewards.
/// </summary>
public class AdventureDlg : Form
{
	private static int m_AdventurePage;

	private static eADVENTURE_MODE m_eOpenMode = eADVENTURE_MODE.NORMAL;

	private Label m_lbTitle;

	private Label m_lbMode;

	private Label m_lbActStar;

	private Label m_lbRewardStar;

	private Label m_lbRepeatPoint;

	private Label m_lbVipLevel;

	private Label m_lbBabelHidden;

	private NewListBox m_nlbStage;

	private CQuest m_kCurrentQuest;

	public eADVENTURE_MODE AdventureMode = eADVENTURE_MODE.NORMAL;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "QuestList/DLG_Adventure", G_ID.ADVENTURE_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbTitle = base.GetControl("LB_Title") as Label;
		this.m_lbMode = base.GetControl("LB_Mode") as Label;
		this.m_lbActStar = base.GetControl("LB_ActStar") as Label;
		this.m_lbRewardStar = base.GetControl("LB_RewardStar") as Label;
		this.m_lbRepeatPoint = base.GetControl("LB_RepeatPoint") as Label;
		this.m_lbVipLevel = base.GetControl("LB_VipLevel") as Label;
		this.m_lbBabelHidden = base.GetControl("LB_BabelHidden") as Label;
		this.m_nlbStage = base.GetControl("NLB_Stage") as NewListBox;
		(base.GetControl("BT_Next") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickNext));
		(base.GetControl("BT_Mode") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickMode));
		(base.GetControl("BT_StarReward") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickStarReward));
	}

	public static int GetAdventurePage()
	{
		return AdventureDlg.m_AdventurePage;
	}

	public static void SetAdventurePage(int nPage)
	{
		AdventureDlg.m_AdventurePage = nPage;
	}

	/// <summary>
	/// The next opening shows the mode and page of the stage played last.
	/// </summary>
	public static void SetAdventureReapeatHardPage()
	{
		AdventureManager kManager = NrTSingleton<AdventureManager>.Instance;
		AdventureDlg.m_eOpenMode = kManager.GetLastPlayAdventureMode();
		int nPage = NrTSingleton<NkAdventureManager>.Instance.GetAdventureIndexFromQuestUnique(kManager.GetLastPlayQuestUnique());
		if (nPage >= 0)
		{
			AdventureDlg.m_AdventurePage = nPage;
		}
	}

	public CQuest GetCurrentQuest()
	{
		return this.m_kCurrentQuest;
	}

	/// <summary>
	/// Draws the current page: its stages with their clear stars, the quest the player is on there
	/// and the page's side information.
	/// </summary>
	public void DrawAdventure()
	{
		this.AdventureMode = AdventureDlg.m_eOpenMode;
		this.m_lbTitle.SetText(string.Empty);
		this.m_lbMode.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface((this.AdventureMode == eADVENTURE_MODE.HARD) ? "5203" : "4994"));
		this.m_kCurrentQuest = null;
		this.m_nlbStage.Clear();
		Adventure kAdventure = NrTSingleton<NkAdventureManager>.Instance.GetAdventureFromIndex(AdventureDlg.m_AdventurePage);
		if (kAdventure != null && kAdventure.m_kInfoList.Count > 0)
		{
			// The page is a chapter of the act (quest group act*10000 + chapter*100 + episode).
			string strTitle = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTitle, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("75"), "count", kAdventure.m_kInfoList[0].questGroupUnique % 10000 / 100);
			this.m_lbTitle.SetText(strTitle);
			NkQuestManager kQuestManager = NrTSingleton<NkQuestManager>.Instance;
			foreach (Adventure.AdventureInfo kInfo in kAdventure.m_kInfoList)
			{
				CQuestGroup kGroup = kQuestManager.GetQuestGroupByGroupUnique(kInfo.questGroupUnique);
				if (this.m_kCurrentQuest == null && kGroup != null && kQuestManager.GetCurrentQuestGroups().Contains(kInfo.questGroupUnique) && kGroup.m_byCompleteQuest < kGroup.m_kQuestList.Count)
				{
					this.m_kCurrentQuest = kGroup.m_kQuestList[kGroup.m_byCompleteQuest];
				}
				NewListItem item = new NewListItem(this.m_nlbStage.ColumnNum, true, string.Empty, new EZValueChangedDelegate(this.OnClickStage));
				item.SetListItemData(0, (kGroup != null) ? kGroup.GetGroupTitle() : kInfo.questGroupUnique.ToString());
				item.SetListItemData(1, NrTSingleton<AdventureManager>.Instance.GetAdventureClearStarCount(this.AdventureMode, kInfo.questGroupUnique).ToString());
				item.Data = kInfo;
				this.m_nlbStage.Add(item);
			}
		}
		this.m_nlbStage.RepositionItems();
		this.GetStarRewardInfo();
		this.SetAdventurePointShow();
		this.SetAdventureVipInfo();
		this.RefreshBabelTowerHidden_State();
	}

	/// <summary>
	/// Shows the stars cleared in the page's chapter and the star count of the last reward taken.
	/// </summary>
	public void GetStarRewardInfo()
	{
		AdventureManager kManager = NrTSingleton<AdventureManager>.Instance;
		Adventure kAdventure = NrTSingleton<NkAdventureManager>.Instance.GetAdventureFromIndex(AdventureDlg.m_AdventurePage);
		if (kAdventure == null || kAdventure.m_kInfoList.Count == 0)
		{
			this.m_lbActStar.SetText(string.Empty);
			this.m_lbRewardStar.SetText(string.Empty);
			return;
		}
		int nAct = kAdventure.m_kInfoList[0].questGroupUnique / 10000;
		this.m_lbActStar.SetText(kManager.GetAdventure_ActClear_StarCount(this.AdventureMode, nAct).ToString());
		bool bInRange = nAct >= 1 && nAct <= kManager.m_i32LastRewardStarCount.GetLength(1) && (int)this.AdventureMode < kManager.m_i32LastRewardStarCount.GetLength(0);
		this.m_lbRewardStar.SetText(bInRange ? kManager.m_i32LastRewardStarCount[(int)this.AdventureMode, nAct - 1].ToString() : string.Empty);
	}

	public void SetAdventurePointShow()
	{
		this.m_lbRepeatPoint.SetText(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Adventure_RepeatPoint.ToString());
	}

	public void SetAdventureVipInfo()
	{
		string strVip = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strVip, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2790"), "level", NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.VipLevel);
		this.m_lbVipLevel.SetText(strVip);
	}

	public void RefreshBabelTowerHidden_State()
	{
		this.m_lbBabelHidden.SetText(BabelTowerMainDlg.GetHiddenStateText());
	}

	public void SetVisibleTitle(bool visible)
	{
		this.m_lbTitle.Visible = visible;
	}

	/// <summary>
	/// Turns to the next page when there is one.
	/// </summary>
	public void ShowNextPage()
	{
		if (NrTSingleton<NkAdventureManager>.Instance.GetAdventureFromIndex(AdventureDlg.m_AdventurePage + 1) == null)
		{
			return;
		}
		AdventureDlg.m_AdventurePage++;
		this.DrawAdventure();
	}

	private void OnClickNext(IUIObject obj)
	{
		this.ShowNextPage();
	}

	private void OnClickMode(IUIObject obj)
	{
		AdventureDlg.m_eOpenMode = (this.AdventureMode == eADVENTURE_MODE.HARD) ? eADVENTURE_MODE.NORMAL : eADVENTURE_MODE.HARD;
		NrTSingleton<AdventureManager>.Instance.SetLastPlayAdventureMode(AdventureDlg.m_eOpenMode);
		this.DrawAdventure();
	}

	/// <summary>
	/// The star rewards of the page's act in the current mode.
	/// </summary>
	private void OnClickStarReward(IUIObject obj)
	{
		Adventure kAdventure = NrTSingleton<NkAdventureManager>.Instance.GetAdventureFromIndex(AdventureDlg.m_AdventurePage);
		if (kAdventure == null || kAdventure.m_kInfoList.Count == 0)
		{
			return;
		}
		StarRewardInfoDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.STARREWARDINFO_DLG) as StarRewardInfoDlg;
		if (kDlg != null)
		{
			kDlg.Settinginfo(this.AdventureMode, kAdventure.m_kInfoList[0].questGroupUnique / 10000);
		}
	}

	private void OnClickStage(IUIObject obj)
	{
		Adventure.AdventureInfo kInfo = obj.Data as Adventure.AdventureInfo;
		if (kInfo == null)
		{
			return;
		}
		NewEpisodeCheckDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NEW_EPISODE_CHECK_DLG) as NewEpisodeCheckDlg;
		if (kDlg != null)
		{
			kDlg.SetNewEpisode(kInfo, this.m_kCurrentQuest, this.AdventureMode);
		}
	}
}

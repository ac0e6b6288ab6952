using GAME;
using UnityForms;

/// <summary>
/// The player's character panel: name, level and portrait, the achievement level and points (whose
/// button opens the achievement window, which refreshes them here), and the marks of new events,
/// challenge quests, the special recruit and the package shop.
/// </summary>
public class MyCharInfoDlg : Form
{
	public enum eMYCHARINFO_LAYER
	{
		PACKAGE
	}

	private Label m_lbName;

	private Label m_lbLevel;

	private DrawTexture m_dtPortrait;

	private Label m_lbAchieveLevel;

	private Label m_lbAchievePoint;

	private DrawTexture m_dtEventNotice;

	private DrawTexture m_dtQuestNotice;

	private Label m_lbSpecialRecruitMark;

	private Button m_btPackage;

	private Button m_btBigCashEvent;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Main/DLG_MyCharInfo", G_ID.MYCHARINFO_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbName = base.GetControl("LB_Name") as Label;
		this.m_lbLevel = base.GetControl("LB_Level") as Label;
		this.m_dtPortrait = base.GetControl("DT_Portrait") as DrawTexture;
		this.m_lbAchieveLevel = base.GetControl("LB_AchieveLevel") as Label;
		this.m_lbAchievePoint = base.GetControl("LB_AchievePoint") as Label;
		(base.GetControl("BT_AchieveMent") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickAchieveMent));
		this.m_dtEventNotice = base.GetControl("DT_EventNotice") as DrawTexture;
		this.m_dtQuestNotice = base.GetControl("DT_QuestNotice") as DrawTexture;
		this.m_lbSpecialRecruitMark = base.GetControl("LB_SpecialRecruitMark") as Label;
		this.m_btPackage = base.GetControl("BT_Package") as Button;
		this.m_btBigCashEvent = base.GetControl("BT_BigCashEvent") as Button;
		this.m_btPackage.Visible = false;
		this.SetCurrentNoticeUpdate();
		this.SetQuestMenuIcon();
		this.SetUserPortrait();
		this.SetAchieveMentData();
	}

	/// <summary>
	/// The event mark shows while an event runs.
	/// </summary>
	public void SetCurrentNoticeUpdate()
	{
		this.m_dtEventNotice.Visible = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.CurrentEventCount() > 0;
	}

	/// <summary>
	/// The quest mark shows while a challenge reward waits to be taken.
	/// </summary>
	public void SetQuestMenuIcon()
	{
		UserChallengeInfo kChallengeInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetUserChallengeInfo();
		this.m_dtQuestNotice.Visible = kChallengeInfo != null && kChallengeInfo.GetRewardCount() > 0;
	}

	/// <summary>
	/// The menu icon of an event; only the big cash event has one.
	/// </summary>
	public void SetMainMenuIconShow(eBUNNING_EVENT eEvent, bool bShow)
	{
		if (eEvent == eBUNNING_EVENT.GALRAREX_BIG_CASH)
		{
			this.m_btBigCashEvent.Visible = bShow;
		}
	}

	public void SetAchieveMentData()
	{
		this.m_lbAchieveLevel.SetText(NrTSingleton<PlayerAchievement_Manager>.Instance.GetPlayerAchieveLevel().ToString());
		this.m_lbAchievePoint.SetText(NrTSingleton<PlayerAchievement_Manager>.Instance.GetAchieveMentPoint().ToString());
	}

	private void OnClickAchieveMent(IUIObject obj)
	{
		NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ACHIEVE_MAIN_DLG);
	}

	public void SetShowLayer(MyCharInfoDlg.eMYCHARINFO_LAYER eLayer, bool bShow)
	{
		this.m_btPackage.Visible = bShow;
	}

	public void SetSpecialRecruit_MarkUpdate(short i16MarkImageIndex)
	{
		this.m_lbSpecialRecruitMark.SetText(i16MarkImageIndex.ToString());
	}

	/// <summary>
	/// The name and level, and the portrait once the character has one.
	/// </summary>
	public void SetUserPortrait()
	{
		NrMyCharInfo kMyChar = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		this.m_lbName.SetText(NrTSingleton<NkCharManager>.Instance.GetCharName());
		this.m_lbLevel.SetText(kMyChar.GetLevel().ToString());
		this.m_dtPortrait.Visible = kMyChar.UserPortrait;
		if (kMyChar.UserPortrait)
		{
			this.m_dtPortrait.SetTexture(kMyChar.UserPortraitTexture);
		}
	}
}

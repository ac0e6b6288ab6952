using UnityForms;

/// <summary>
/// The main menu: the character's intro message and play time, the notice marks of the story chat
/// and of the daily attendance, and the coupon and auction buttons as the content limits allow.
/// </summary>
public class MainMenuDlg : Form
{
	private Label m_lbIntroMsg;

	private Label m_lbTotalPlayTime;

	private Label m_lbRealPlayTime;

	private DrawTexture m_dtStoryChatNotice;

	private DrawTexture m_dtDailyCheckNotice;

	private Button m_btCoupon;

	private Button m_btAuction;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Main/DLG_MainMenu", G_ID.MAINMENU_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbIntroMsg = base.GetControl("LB_IntroMsg") as Label;
		this.m_lbTotalPlayTime = base.GetControl("LB_TotalPlayTime") as Label;
		this.m_lbRealPlayTime = base.GetControl("LB_RealPlayTime") as Label;
		this.m_dtStoryChatNotice = base.GetControl("DT_StoryChatNotice") as DrawTexture;
		this.m_dtDailyCheckNotice = base.GetControl("DT_DailyCheckNotice") as DrawTexture;
		this.m_btCoupon = base.GetControl("BT_Coupon") as Button;
		this.m_btAuction = base.GetControl("BT_Auction") as Button;
		this.SetItroMsg(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.IntroMsg);
		this.Update_StoryChatNotice();
		this.Update_DailyChekcNotice();
		this.ShowHideButton();
	}

	public void SetItroMsg(string strIntroMsg)
	{
		this.m_lbIntroMsg.SetText(strIntroMsg);
	}

	/// <summary>
	/// Play times in seconds, shown as hours and minutes.
	/// </summary>
	public void SetTimeData(long i64TotalPlayTime, long i64RealPlayTime)
	{
		this.m_lbTotalPlayTime.SetText(string.Format("{0}:{1:D2}", i64TotalPlayTime / 3600L, i64TotalPlayTime % 3600L / 60L));
		this.m_lbRealPlayTime.SetText(string.Format("{0}:{1:D2}", i64RealPlayTime / 3600L, i64RealPlayTime % 3600L / 60L));
	}

	public void Update_StoryChatNotice()
	{
		this.m_dtStoryChatNotice.Visible = NrTSingleton<UIDataManager>.Instance.NoticeStoryChat;
	}

	/// <summary>
	/// The mark shows while an attendance reward waits to be taken.
	/// </summary>
	public void Update_DailyChekcNotice()
	{
		this.m_dtDailyCheckNotice.Visible = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.ConsecutivelyattendanceReward;
	}

	/// <summary>
	/// A limited content's button is hidden.
	/// </summary>
	public void ShowHideButton()
	{
		this.m_btCoupon.Visible = !NrTSingleton<ContentsLimitManager>.Instance.IsCouponUse();
		this.m_btAuction.Visible = !NrTSingleton<ContentsLimitManager>.Instance.IsAuctionUse();
	}

	/// <summary>
	/// The auction's sign-in check failed: the player is told so.
	/// </summary>
	public void SetHP_AuthMessageBox()
	{
		MsgBoxUI kMsgBox = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		if (kMsgBox != null)
		{
			kMsgBox.SetMsg(null, null, string.Empty, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("629"), eMsgType.MB_OK, 1);
		}
	}
}

using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The options window: a push tab (notice, friend and guild pushes blocked or not), a game tab
/// (colosseum invites) and a language tab. On opening it asks the server for the push blocks; a
/// change of a push box sends the three blocks to be saved.
/// </summary>
public class System_Option_Dlg : Form
{
	private Toolbar m_tbTab;

	private CheckBox m_cbNoticePushBlock;

	private CheckBox m_cbFriendPushBlock;

	private CheckBox m_cbGuildPushBlock;

	private CheckBox m_cbColosseumInvite;

	private Label m_lbLanguage;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "System/DLG_SystemOption", G_ID.SYSTEM_OPTION_DLG, false);
		base.SetScreenCenter();
	}

	public override void SetComponent()
	{
		this.m_tbTab = base.GetControl("TB_Tab") as Toolbar;
		for (int i = 0; i < this.m_tbTab.Count; i++)
		{
			this.m_tbTab.Control_Tab[i].ButtonClick = new EZValueChangedDelegate(this.OnClickTab);
		}
		this.m_cbNoticePushBlock = base.GetControl("CB_NoticePushBlock") as CheckBox;
		this.m_cbFriendPushBlock = base.GetControl("CB_FriendPushBlock") as CheckBox;
		this.m_cbGuildPushBlock = base.GetControl("CB_GuildPushBlock") as CheckBox;
		this.m_cbNoticePushBlock.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickPushBlock));
		this.m_cbFriendPushBlock.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickPushBlock));
		this.m_cbGuildPushBlock.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickPushBlock));
		this.m_cbColosseumInvite = base.GetControl("CB_ColosseumInvite") as CheckBox;
		this.m_lbLanguage = base.GetControl("LB_Language") as Label;
		this.m_lbLanguage.Text = NrTSingleton<LanguageManager>.Instance.LangType.ToString();
		this.CheckColosseumInvite();
		this.SetTab(0);
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_PUSH_BLOCK_GET_REQ, new GS_PUSH_BLOCK_GET_REQ());
	}

	/// <summary>
	/// Shows a tab: tab n's controls stand on layout layer n + 1.
	/// </summary>
	public void SetTab(int tab)
	{
		this.m_tbTab.SetSelectTabIndex(tab);
		base.ShowLayer(tab + 1, tab + 1);
	}

	/// <summary>
	/// The push blocks the server holds (non-zero is blocked); also the reply to a change, the
	/// boxes then showing what was saved.
	/// </summary>
	public void SetPushSetting(byte notice, byte friend, byte guild, bool bSetReply = false)
	{
		this.m_cbNoticePushBlock.SetCheckState((notice != 0) ? 1 : 0);
		this.m_cbFriendPushBlock.SetCheckState((friend != 0) ? 1 : 0);
		this.m_cbGuildPushBlock.SetCheckState((guild != 0) ? 1 : 0);
	}

	/// <summary>
	/// The colosseum invite option is offered only while the colosseum is open to the player.
	/// </summary>
	public void CheckColosseumInvite()
	{
		this.m_cbColosseumInvite.controlIsEnabled = !NrTSingleton<ContentsLimitManager>.Instance.IsLimitColosseum();
	}

	private void OnClickPushBlock(IUIObject obj)
	{
		GS_PUSH_BLOCK_SET_REQ kReq = new GS_PUSH_BLOCK_SET_REQ();
		kReq.byNotice = (byte)this.m_cbNoticePushBlock.StateNum;
		kReq.byFriend = (byte)this.m_cbFriendPushBlock.StateNum;
		kReq.byGuild = (byte)this.m_cbGuildPushBlock.StateNum;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_PUSH_BLOCK_SET_REQ, kReq);
	}

	private void OnClickTab(IUIObject obj)
	{
		this.SetTab(((UIPanelTab)obj).index);
	}
}

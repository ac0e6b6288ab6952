using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The guild war's main window: it offers to apply for the war, or to withdraw once the guild has
/// applied, and sends that choice.
/// </summary>
public class GuildWarMainDlg : Form
{
	private Button m_btApply;

	private Button m_btCancel;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "GuildWar/DLG_GuildWar_Main", G_ID.NEW_GUILDWAR_MAIN_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_btApply = base.GetControl("BT_Apply") as Button;
		this.m_btApply.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickApply));
		this.m_btCancel = base.GetControl("BT_Cancel") as Button;
		this.m_btCancel.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickCancel));
		base.SetScreenCenter();
	}

	public void SetInfo(GS_GUILDWAR_INFO_ACK kInfo)
	{
		this.SetApplyButton();
	}

	/// <summary>
	/// An application whose withdrawal is already reserved counts as not applied.
	/// </summary>
	public void SetApplyButton()
	{
		GuildWarManager kManager = NrTSingleton<GuildWarManager>.Instance;
		bool bApplied = kManager.bIsGuildWar && !kManager.bIsGuildWarCancelReservation;
		this.m_btApply.Visible = !bApplied;
		this.m_btCancel.Visible = bApplied;
	}

	private void OnClickApply(IUIObject obj)
	{
		this.SendApply(true);
	}

	private void OnClickCancel(IUIObject obj)
	{
		this.SendApply(false);
	}

	private void SendApply(bool bApply)
	{
		GS_GUILDWAR_APPLY_REQ kReq = new GS_GUILDWAR_APPLY_REQ();
		kReq.bIsApply = bApply;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_GUILDWAR_APPLY_REQ, kReq);
	}
}

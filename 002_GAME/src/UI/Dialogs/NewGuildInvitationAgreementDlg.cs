using UnityForms;

/// <summary>
/// The lobby guild button's window (LobbyMain_DLG.Click_Guild): the own guild's name and the way
/// into its member window, open only to a player who has a guild.
/// </summary>
public class NewGuildInvitationAgreementDlg : Form
{
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewGuild/DLG_NewGuild_InvitationAgreement", G_ID.NEWGUILD_INVITATIONAGGREMENT_DLG, false);
	}

	public override void SetComponent()
	{
		NewGuildManager kGuild = NrTSingleton<NewGuildManager>.Instance;
		(base.GetControl("LB_GuildName") as Label).SetText(kGuild.GetGuildName());
		Button kMember = base.GetControl("BT_Member") as Button;
		kMember.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickMember));
		kMember.SetEnabled(kGuild.GetGuildID() > 0L);
	}

	private void OnClickMember(IUIObject obj)
	{
		NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.NEWGUILD_MEMBER_DLG);
	}
}

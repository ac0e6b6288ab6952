using UnityForms;

/// <summary>
/// The game-rating notice shown beside the platform choice at login; signing in or the patch stage
/// closes it.
/// </summary>
public class LoginRating : Form
{
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Login/DLG_LoginRating", G_ID.LOGINRATING_DLG, false);
	}
}

using UnityForms;

/// <summary>
/// Shown while a request waits for the server (the event dungeon's); it goes with the scene.
/// </summary>
public class Wait_Dlg : Form
{
	public override void InitializeComponent()
	{
		Form form = this;
		form.TopMost = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Message/DLG_Wait", G_ID.WAIT_DLG, false);
		base.ShowBlackBG(0.5f);
		base.SetScreenCenter();
		if (null != this.BLACK_BG)
		{
			this.BLACK_BG.SetValueChangedDelegate(null);
		}
	}
}

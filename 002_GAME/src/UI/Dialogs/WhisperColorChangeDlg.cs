using UnityForms;

/// <summary>
/// The colour picker of the whisper window: one button per colour its sample shows
/// (WhisperRenewal_DLG.Set_ChatColor); a pick becomes the colour of the player's whisper lines.
/// </summary>
public class WhisperColorChangeDlg : Form
{
	private static readonly string[] COLOR_KEYS = { "1107", "1303", "1110", "1404", "1304", "1301", "1113", "1114" };

	/// <summary>The window that opened the picker; its colour sample is redrawn on a pick.</summary>
	public int ParentWindowID;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "CHAT/DLG_WhisperColorChange", G_ID.WHISPER_COLORCHANGE_DLG, false);
		base.TopMost = true;
	}

	public override void SetComponent()
	{
		for (int i = 0; i < COLOR_KEYS.Length; i++)
		{
			Button button = base.GetControl(string.Format("Btn_Color{0:D2}", i + 1)) as Button;
			button.Data = COLOR_KEYS[i];
			button.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickColor));
		}
	}

	private void OnClickColor(IUIObject obj)
	{
		NrTSingleton<WhisperManager>.Instance.ChatColor = (string)obj.Data;
		WhisperRenewal_DLG parent = NrTSingleton<FormsManager>.Instance.GetForm(this.ParentWindowID) as WhisperRenewal_DLG;
		if (parent != null)
		{
			parent.Set_ChatColor();
		}
		this.Close();
	}
}

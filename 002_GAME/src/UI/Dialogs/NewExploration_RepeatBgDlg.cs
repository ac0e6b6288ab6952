using UnityForms;

/// <summary>
/// The cover shown while new exploration battles repeat on their own; its button stops the repeat.
/// </summary>
public class NewExploration_RepeatBgDlg : Form
{
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewExploration/DLG_NewExplorationRepeatBg", G_ID.NEWEXPLORATION_REPEAT_BG_DLG, false);
	}

	public override void SetComponent()
	{
		Button button = base.GetControl("BT_RepeatStop") as Button;
		button.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickRepeatStop));
	}

	private void OnClickRepeatStop(IUIObject obj)
	{
		NrTSingleton<NewExplorationManager>.Instance.SetAutoBattle(false, false, false);
		this.Close();
	}
}

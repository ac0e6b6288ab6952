/*
 * Closes the system message UI, then loads the adventure sweep result layout into this form;
 * SetComponent binds no controls.
 */
using UnityForms;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;

public class Battle_Adventure_Sweep_ResultDlg : Form
{
	public override void InitializeComponent ()
	{
		Main_UI_SystemMessage.CloseUI();
		Form f = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll (ref f, "Battle/DLG_Adventure_Sweep", G_ID.ADVENTURE_SWEEP_RESULT_DLG, false);
	}
	
	public override void SetComponent ()
	{
	}
}

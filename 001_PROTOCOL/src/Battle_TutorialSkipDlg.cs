/*
 * A dialog with one skip button for a battle. It stays disabled until its first Update during the
 * battle state. It is shown only while the battle control dialog is open, and disabled while the
 * skip-button dialog is open. A click during battle runs the battle control dialog's retreat
 * handler.
 */
using UnityEngine;
using UnityForms;

public class Battle_TutorialSkipDlg : Form
{
	UnityForms.Button m_btSkip;

	public Battle_TutorialSkipDlg()
	{
	}

	public override void InitializeComponent()
	{
		UnityForms.Form _kForm = (UnityForms.Form)this;
		_kForm.TopMost = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref _kForm, "Battle/DLG_Skip", G_ID.BATTLE_SKIP_DLG, false);

		ShowSceneType = FormsManager.FORM_TYPE_MAIN;
	}

	public override void SetComponent()
	{
		m_btSkip = GetControl("BT_Skip_01") as UnityForms.Button;
		m_btSkip.AddValueChangedDelegate(OnClickSkip);
		// The button starts disabled; Update re-enables it once the battle state is reached.
		m_btSkip.controlIsEnabled = false;
	}

	public override void Update()
	{
		if (Battle.BATTLE.GetBattleRoomState() != eBATTLE_ROOM_STATE.BATTLE)
			return;

		m_btSkip.Visible = NrTSingleton<FormsManager>.Instance.IsShow(G_ID.BATTLE_CONTROL_DLG);
		m_btSkip.controlIsEnabled = !NrTSingleton<FormsManager>.Instance.IsShow(G_ID.SKIPBUTTON_DLG);
	}

	void OnClickSkip(IUIObject _Obj)
	{
		if (Battle.BATTLE == null)
			return;
		if (Battle.BATTLE.GetBattleRoomState() != eBATTLE_ROOM_STATE.BATTLE)
			return;

		// The skip reuses the control dialog's retreat path; with no control dialog open, the
		// click does nothing.
		Battle_Control_Dlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_CONTROL_DLG) as Battle_Control_Dlg;
		if (dlg != null)
			dlg.OnClickRetreat(null);
	}
}

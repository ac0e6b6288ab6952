using UnityForms;

/// <summary>
/// The battle radio alarm: shows the alarm a party member sent; its kind names the notify text.
/// </summary>
public class Battle_RadioAlarmDlg : Form
{
	private Label m_lbAlarm;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Battle/DLG_Battle_RadioAlarm", G_ID.RADIO_ALARM_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbAlarm = base.GetControl("LB_Alarm") as Label;
	}

	/// <summary>
	/// The notify text key of an alarm kind (the kind's number) and shows that text.
	/// </summary>
	public string GetAlarmTextKey(eBATTLE_RADIO_ALARM eKind)
	{
		string strKey = ((int)eKind).ToString();
		this.m_lbAlarm.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify(strKey));
		return strKey;
	}
}

/*
 * SetRemainTime fixes an end time on the real-time clock; each Update redraws the whole seconds
 * left and closes the dialog once that time is reached. While the end time is zero, before
 * SetRemainTime, Update does nothing.
 */
using UnityEngine;
using UnityForms;

/// <summary>
/// Counts down the seconds the colosseum battle waits before it starts; closes at zero.
/// </summary>
public class Battle_Colosseum_WaitDlg : Form
{
	private Label m_lbRemainTime;

	private float m_fEndTime;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Battle/DLG_Battle_Colosseum_Wait", G_ID.BATTLE_COLOSSEUM_WAIT_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbRemainTime = base.GetControl("LB_RemainTime") as Label;
	}

	public void SetRemainTime(float remainTime)
	{
		this.m_fEndTime = Time.realtimeSinceStartup + remainTime;
		this.ShowRemainTime();
	}

	public override void Update()
	{
		if (this.m_fEndTime <= 0f)
		{
			return;
		}
		if (Time.realtimeSinceStartup >= this.m_fEndTime)
		{
			this.Close();
			return;
		}
		this.ShowRemainTime();
	}

	private void ShowRemainTime()
	{
		// Rounds up, so 2.3 seconds left shows 3 and 0.1 still shows 1.
		this.m_lbRemainTime.SetText(Mathf.CeilToInt(this.m_fEndTime - Time.realtimeSinceStartup).ToString());
	}
}

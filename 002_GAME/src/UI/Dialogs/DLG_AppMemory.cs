using System;
using UnityForms;

/// <summary>
/// A monitor of the memory the game uses, with the battle speed the server last reported.
/// </summary>
public class DLG_AppMemory : Form
{
	private Label m_lbMemory;

	private Label m_lbBattleSpeed;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "System/DLG_AppMemory", G_ID.APP_MEMORY_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbMemory = (base.GetControl("LB_Memory") as Label);
		this.m_lbBattleSpeed = (base.GetControl("LB_BattleSpeed") as Label);
	}

	/// <summary>
	/// The managed heap in KB.
	/// </summary>
	public override void Update()
	{
		this.m_lbMemory.Text = (GC.GetTotalMemory(false) / 1024L).ToString();
	}

	public void SetBattleSpeed(float fBattleSpeed)
	{
		this.m_lbBattleSpeed.Text = fBattleSpeed.ToString();
	}
}

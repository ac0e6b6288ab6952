using UnityEngine;
using UnityForms;

/// <summary>
/// A monitor of the frame rate and of the server's counts: users on the server, characters on the map, up times.
/// </summary>
public class DLG_FPS : Form
{
	private Label m_lbFPS;

	private Label m_lbUserCount;

	private Label m_lbTime;

	private Label m_lbMapChar;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "System/DLG_FPS", G_ID.FPS_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbFPS = (base.GetControl("LB_FPS") as Label);
		this.m_lbUserCount = (base.GetControl("LB_UserCount") as Label);
		this.m_lbTime = (base.GetControl("LB_Time") as Label);
		this.m_lbMapChar = (base.GetControl("LB_MapChar") as Label);
	}

	public override void Update()
	{
		if (Time.deltaTime > 0f)
		{
			this.m_lbFPS.Text = ((int)(1f / Time.deltaTime)).ToString();
		}
	}

	/// <summary>
	/// Users on the server out of its maximum, then its total and real running times.
	/// </summary>
	public void SetUserInfo(int i32CurUserCount, int i32MaxUserCount, long i64TotalTime, long i64RealTime)
	{
		this.m_lbUserCount.Text = string.Format("{0}/{1}", i32CurUserCount, i32MaxUserCount);
		this.m_lbTime.Text = string.Format("{0} {1}", i64TotalTime, i64RealTime);
	}

	/// <summary>
	/// Monsters, NPCs and users on the current map.
	/// </summary>
	public void SetMapCharInfo(int i32MonsterCount, int i32NPCCount, int i32UserCount)
	{
		this.m_lbMapChar.Text = string.Format("{0} {1} {2}", i32MonsterCount, i32NPCCount, i32UserCount);
	}
}

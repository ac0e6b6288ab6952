using UnityForms;

/// <summary>
/// The summon info an observer sees, placed on the side of the team (i8Ally) that summoned.
/// </summary>
public class ColosseumObserverSummonDlg : Form
{
	private Label m_lbAlly;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Colosseum/DLG_ColosseumObserverSummon", G_ID.COLOSSEUM_SUMMON_CHARINFO_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbAlly = (base.GetControl("LB_Ally") as Label);
	}

	/// <summary>
	/// Ally 0 sits at the left edge of the screen, the other side at the right edge.
	/// </summary>
	public void SetDialgPos(byte i8Ally)
	{
		this.m_lbAlly.Text = i8Ally.ToString();
		base.SetLocation((i8Ally == 0) ? 0f : (GUICamera.width - base.GetSizeX()), base.GetLocationY());
	}
}

using UnityForms;

/// <summary>
/// The myth raid's mode choice, with the raid the server has open.
/// </summary>
public class MythRaid_ModeSelect_DLG : Form
{
	private Label m_lbOpenType;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "MythRaid/DLG_MythRaid_ModeSelect", G_ID.MYTHRAID_MODESELETE_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbOpenType = base.GetControl("LB_OpenType") as Label;
		base.SetScreenCenter();
	}

	public void SetOpenInfo(int nRaidOpenType)
	{
		this.m_lbOpenType.SetText(nRaidOpenType.ToString());
	}
}

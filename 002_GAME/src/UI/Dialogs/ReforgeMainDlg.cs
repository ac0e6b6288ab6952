using UnityForms;

/// <summary>
/// The reforge window: the money the player has for reforging.
/// </summary>
public class ReforgeMainDlg : Form
{
	private Label m_lbMoney;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Reforge/DLG_ReforgeMain", G_ID.REFORGE_MAIN_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbMoney = (base.GetControl("LB_Money") as Label);
		this.UpdateMoney();
		base.SetScreenCenter();
	}

	public void UpdateMoney()
	{
		this.m_lbMoney.Text = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money.ToString();
	}
}

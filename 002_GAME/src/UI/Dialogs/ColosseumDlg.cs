using UnityForms;

/// <summary>
/// The colosseum entry window; it marks whether the server has sent the kinds that may be batch-summoned.
/// </summary>
public class ColosseumDlg : Form
{
	public bool bReceiveBatchList;

	private CheckBox m_cbBatchList;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Colosseum/DLG_Colosseum", G_ID.COLOSSEUM_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_cbBatchList = (base.GetControl("CB_BatchList") as CheckBox);
		this.m_cbBatchList.SetEnabled(false);
		base.SetScreenCenter();
	}

	public override void Show()
	{
		if (this.m_cbBatchList != null)
		{
			this.m_cbBatchList.SetCheckState(this.bReceiveBatchList ? 1 : 0);
		}
		base.Show();
	}
}

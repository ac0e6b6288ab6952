using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The result of breaking down, reinforcing or repairing an item: what came back, its name and count.
/// </summary>
public class ReduceResultDlg : Form
{
	protected Label m_lbTitle;

	protected ItemTexture m_itItem;

	protected Label m_lbItem;

	protected Label m_lbInfo;

	protected Button m_btConfirm;

	protected bool m_bSuccess;

	public override void InitializeComponent()
	{
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref this.m_Form, "item/dlg_reduceresult", G_ID.REFORGEREPAIR_DLG, true);
	}

	public override void SetComponent()
	{
		this.m_lbTitle = base.GetControl("LB_Title") as Label;
		this.m_itItem = base.GetControl("IT_Item") as ItemTexture;
		this.m_lbItem = base.GetControl("LB_Item") as Label;
		this.m_lbInfo = base.GetControl("LB_Info") as Label;
		this.m_btConfirm = base.GetControl("Button_Confirm") as Button;
		this.m_btConfirm.AddValueChangedDelegate(new EZValueChangedDelegate(this.ClickConfirm));
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}

	public void SetResult(GS_ENHANCEITEM_ACK ack)
	{
		this.m_bSuccess = ack.Result == 0;
		this.LoadSolComposeSuccessBundle();
	}

	public void SetItemrepairResult(GS_ITEMSKILL_REINFORCE_ACK ack)
	{
		this.m_bSuccess = ack.RessultType == 0;
		this.m_lbInfo.Text = ack.SkillLevel.ToString();
		this.LoadSolComposeSuccessBundle();
	}

	/// <summary>
	/// The success picture's bundle; the picture is a placeholder, so it shows at once.
	/// </summary>
	protected void LoadSolComposeSuccessBundle()
	{
		base.SetShowLayer(3, this.m_bSuccess);
	}

	protected void ClickConfirm(IUIObject obj)
	{
		this.Close();
	}
}

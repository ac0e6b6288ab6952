/*
 * Displays a soldier's name and rebirth count once SetComponent has bound the controls. SetSolInfo
 * hands both to the virtual ShowInfo, which keeps them in protected fields for subclasses. The
 * button handler here only closes the window.
 */
using UnityForms;

/// <summary>
/// Shows a soldier about to be reborn and its rebirth count; OK asks for the rebirth.
/// </summary>
public class ReincarnationDlg : Form
{
	protected NkSoldierInfo m_SolInfo;

	protected int m_nReinCount;

	protected Label m_lbSolName;

	protected Label m_lbReinCount;

	protected Button m_btReincarnation;

	public override void SetComponent()
	{
		this.m_lbSolName = base.GetControl("LB_SolName") as Label;
		this.m_lbReinCount = base.GetControl("LB_ReinCount") as Label;
		this.m_btReincarnation = base.GetControl("BT_Reincarnation") as Button;
		this.m_btReincarnation.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickReincarnation));
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}

	public void SetSolInfo(NkSoldierInfo solInfo, int reinCount)
	{
		this.ShowInfo(solInfo, reinCount);
	}

	protected virtual void ShowInfo(NkSoldierInfo solInfo, int reinCount)
	{
		this.m_SolInfo = solInfo;
		this.m_nReinCount = reinCount;
		// A null soldier gives an empty name, while the count still shows.
		this.m_lbSolName.Text = (solInfo == null) ? string.Empty : solInfo.GetName();
		this.m_lbReinCount.Text = reinCount.ToString();
	}

	protected virtual void OnClickReincarnation(IUIObject obj)
	{
		this.Close();
	}
}

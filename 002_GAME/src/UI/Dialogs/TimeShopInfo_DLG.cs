using UnityForms;

/// <summary>
/// The time shop's help: pages picked by tabs (on their own layout layer, which an opener may
/// hide) and the open page's title.
/// </summary>
public class TimeShopInfo_DLG : Form
{
	public enum eTIMESHOP_LAYER
	{
		TAB_PAGE = 1
	}

	private Toolbar m_tbPage;

	private Label m_lbPage;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Item/DLG_TimeShopInfo", G_ID.TIMESHOPINFO_DLG, false);
		base.SetScreenCenter();
	}

	public override void SetComponent()
	{
		this.m_tbPage = base.GetControl("TB_Page") as Toolbar;
		for (int i = 0; i < this.m_tbPage.Count; i++)
		{
			this.m_tbPage.Control_Tab[i].ButtonClick = new EZValueChangedDelegate(this.OnClickPage);
		}
		this.m_lbPage = base.GetControl("LB_Page") as Label;
		this.setOpenType(0);
	}

	/// <summary>
	/// Opens the page of that index.
	/// </summary>
	public void setOpenType(int openType)
	{
		if (openType < 0 || openType >= this.m_tbPage.Count)
		{
			return;
		}
		this.m_tbPage.SetSelectTabIndex(openType);
		this.m_lbPage.Text = this.m_tbPage.Control_Tab[openType].Text;
	}

	private void OnClickPage(IUIObject obj)
	{
		this.setOpenType(((UIPanelTab)obj).index);
	}
}

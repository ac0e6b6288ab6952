using UnityForms;

/// <summary>
/// Artifact crafting: how many the player chose to make, and what the last craft made.
/// </summary>
public class ItemComposeDlg : Form
{
	public int m_NowSelectItemCount;

	private Label m_lbResult;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Artifacts/DLG_ItemCompose", G_ID.ITEM_COMPOSE_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbResult = base.GetControl("LB_Result") as Label;
		base.SetScreenCenter();
	}

	/// <summary>
	/// The chosen count is cleared after each craft reply.
	/// </summary>
	public override void InitData()
	{
		this.m_NowSelectItemCount = 0;
	}

	public void ActionCompose(int i32CreateItemUnique, int i32Count)
	{
		this.m_lbResult.SetText(string.Format("{0} x{1}", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(i32CreateItemUnique), i32Count));
	}
}

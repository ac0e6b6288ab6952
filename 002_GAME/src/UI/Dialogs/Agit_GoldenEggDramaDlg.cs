using UnityForms;

/// <summary>
/// Shows what came out of the golden egg: the egg's type and the item won.
/// </summary>
public class Agit_GoldenEggDramaDlg : Form
{
	private Label m_lbEggType;

	private Label m_lbItem;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewGuild/Agit/DLG_Agit_GoldenEggDrama", G_ID.AGIT_GOLDEN_EGG_DRAMA_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbEggType = base.GetControl("LB_EggType") as Label;
		this.m_lbItem = base.GetControl("LB_Item") as Label;
		base.SetScreenCenter();
	}

	public void SetEggType(int nEggType)
	{
		this.m_lbEggType.SetText(nEggType.ToString());
	}

	public void SetItem(int nItemUnique)
	{
		this.m_lbItem.SetText(NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(nItemUnique));
	}
}

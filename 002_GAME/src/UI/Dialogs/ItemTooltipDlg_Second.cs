/// <summary>
/// The second item tooltip, shown beside the first for the second weapon; it works as the tooltip
/// does.
/// </summary>
public class ItemTooltipDlg_Second : ItemTooltipDlg
{
	public override void InitializeComponent()
	{
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref this.m_Form, "Item/DLG_ItemTooltip_Second", G_ID.ITEM_TOOLTIP_BURSERWEAPON_DLG, false);
	}
}

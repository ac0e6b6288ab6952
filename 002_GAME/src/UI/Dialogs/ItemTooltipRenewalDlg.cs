/// <summary>
/// The newer item tooltip (with jewel sockets); it works as the tooltip does.
/// </summary>
public class ItemTooltipRenewalDlg : ItemTooltipDlg
{
	public override void InitializeComponent()
	{
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref this.m_Form, "Item/DLG_ItemTooltipRenewal", G_ID.ITEM_TOOLTIP_RENEWAL_DLG, false);
	}
}

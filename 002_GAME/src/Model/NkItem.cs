using GAME;

/// <summary>
/// An item looked at through its table entry (its item type).
/// </summary>
public class NkItem
{
	private ITEM m_kItem;

	public NkItem(ITEM kItem)
	{
		m_kItem = kItem;
	}

	public int GetItemType()
	{
		ITEMINFO kInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(m_kItem.m_nItemUnique);
		return (kInfo == null) ? 0 : kInfo.m_nItemType;
	}
}

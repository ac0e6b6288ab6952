using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The exchange (point shop) tables as read: jewelry, tickets, wedding goods and event goods,
/// each numbered in table order.
/// </summary>
public class PointManager
{
	/// <summary>Item unique of the nectar ticket, the currency of the jewelry exchange.</summary>
	public const int NECTAR_TICKET = 70003;

	private PointManager()
	{
	}

	private static Dictionary<int, T> GetTable<T>() where T : NrTableData
	{
		Dictionary<int, T> dicTable = new Dictionary<int, T>();
		ICollection kRows = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<T>();
		if (kRows != null)
		{
			foreach (T kRow in kRows)
			{
				dicTable.Add(dicTable.Count, kRow);
			}
		}
		return dicTable;
	}

	public Dictionary<int, JewelryTable> GetTotalJewelryTable()
	{
		return GetTable<JewelryTable>();
	}

	public Dictionary<int, TicketTable> GetTotalTicketTable()
	{
		return GetTable<TicketTable>();
	}

	public Dictionary<int, WeddingExchangeTable> Get_WeddingExchangeTable()
	{
		return GetTable<WeddingExchangeTable>();
	}

	public Dictionary<int, EventExchangeTable> GetTotalEventExchangeTable()
	{
		return GetTable<EventExchangeTable>();
	}
}

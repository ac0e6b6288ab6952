using TsLibs;

/// <summary>
/// A popup shop offer (table popup_shop): its index, when it pops up (ATB), the mall item it follows and the mall item it sells.
/// </summary>
public class ITEMMALL_POPUPSHOP : NrTableData
{
	public long m_Idx;
	public int m_ATB;
	public long m_MallIndex;
	public long m_SellMallIndex;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, ref m_Idx);
		row.GetColumn(i++, out m_ATB);
		row.GetColumn(i++, ref m_MallIndex);
		row.GetColumn(i++, ref m_SellMallIndex);
	}
}

/// <summary>
/// An item of the new-colosseum exchange (table NewColosseum_Exchange): season, index, the item and count given, the item and count taken, and how often it can be exchanged (0 for no limit).
/// </summary>
public class NEWCOLOSSEUM_EXCHANGE_DATA : NrTableData
{
	public short i16Season;
	public byte ui8Index;
	public int i32ItemUnique;
	public int i32ItemCount;
	public int i32NeedItemUnique;
	public int i32NeedItemCount;
	public int i32LimitExchange;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out i16Season);
		row.GetColumn(i++, ref ui8Index);
		row.GetColumn(i++, out i32ItemUnique);
		row.GetColumn(i++, out i32ItemCount);
		row.GetColumn(i++, out i32NeedItemUnique);
		row.GetColumn(i++, out i32NeedItemCount);
		row.GetColumn(i++, out i32LimitExchange);
	}

	public short GetSeason()				{ return i16Season; }
	public byte GetIndex()					{ return ui8Index; }
	public int GetItemUnique()				{ return i32ItemUnique; }
	public int GetItemCount()				{ return i32ItemCount; }
	public int GetNeedItemUnique()			{ return i32NeedItemUnique; }
	public int GetNeedItemCount()			{ return i32NeedItemCount; }
	public int GetLimitExchange()			{ return i32LimitExchange; }
	public bool IsLimitExchangeCount()		{ return i32LimitExchange > 0; }
}

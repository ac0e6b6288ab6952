using System.Collections.Generic;
using TsLibs;
using PROTOCOL.GAME;

/// <summary>A time shop product: its index, type, item and price.</summary>
public class TIMESHOP_DATA : NrTableData
{
	public int i32Idx;

	public byte i8Type;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.i32Idx);
		row.GetColumn(i++, ref this.i8Type);
	}
}

/// <summary>Price of the n-th refresh of the time shop.</summary>
public class TIMESHOP_REFRESHDATA : NrTableData
{
	public int i32RefreshCount;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.i32RefreshCount);
	}
}

/// <summary>Time shop products and refresh prices from the tables, and the lists the server sends.</summary>
public class NrTableTimeShopManager
{
	private Dictionary<int, TIMESHOP_DATA> m_kData = new Dictionary<int, TIMESHOP_DATA>();

	private Dictionary<int, TIMESHOP_REFRESHDATA> m_kRefreshData = new Dictionary<int, TIMESHOP_REFRESHDATA>();

	private Dictionary<int, List<TIMESHOP_SERVERDATA>> m_kServerData = new Dictionary<int, List<TIMESHOP_SERVERDATA>>();

	private NrTableTimeShopManager()
	{
	}

	public void Clear_DataValue()
	{
		this.m_kData.Clear();
	}

	public void Set_DataValue(TIMESHOP_DATA kData)
	{
		this.m_kData[kData.i32Idx] = kData;
	}

	public void Clear_RefreshDataValue()
	{
		this.m_kRefreshData.Clear();
	}

	public void Set_RefreshDataValue(TIMESHOP_REFRESHDATA kData)
	{
		this.m_kRefreshData[kData.i32RefreshCount] = kData;
	}

	/// <summary>The server's product list of a shop type replaces the earlier one.</summary>
	public void Load_ServerValue(int i32Type, List<TIMESHOP_SERVERDATA> kList)
	{
		this.m_kServerData[i32Type] = kList;
	}

	/// <summary>Seconds as "hh:mm:ss".</summary>
	public string GetTimeToString(long i64Second)
	{
		if (i64Second < 0L)
		{
			i64Second = 0L;
		}
		return string.Format("{0:D2}:{1:D2}:{2:D2}", i64Second / 3600L, i64Second / 60L % 60L, i64Second % 60L);
	}
}

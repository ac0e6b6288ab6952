using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Rows of the tables by row type and key, in the order they were read.
/// </summary>
public partial class NrBaseTableManager
{
	private Dictionary<Type, Dictionary<string, NrTableData>> m_kResource;

	private NrBaseTableManager()
	{
		this.m_kResource = new Dictionary<Type, Dictionary<string, NrTableData>>();
	}

	/// <summary>Files the row under its type and key; a row with the same key replaces the earlier one.</summary>
	public void SetData(NrTableData kData)
	{
		if (kData == null)
		{
			return;
		}
		Dictionary<string, NrTableData> kTable;
		if (!this.m_kResource.TryGetValue(kData.GetType(), out kTable))
		{
			kTable = new Dictionary<string, NrTableData>();
			this.m_kResource.Add(kData.GetType(), kTable);
		}
		string strKey = kData.GetKeyValue();
		if (strKey == null)
		{
			strKey = kTable.Count.ToString();
		}
		kTable[strKey] = kData;
	}

	private Dictionary<string, NrTableData> GetTable(Type kType)
	{
		Dictionary<string, NrTableData> kTable;
		this.m_kResource.TryGetValue(kType, out kTable);
		return kTable;
	}

	/// <summary>The row of type T with the key, or null.</summary>
	public T GetResource<T>(string strKey) where T : NrTableData
	{
		Dictionary<string, NrTableData> kTable = this.GetTable(typeof(T));
		NrTableData kData;
		if (strKey != null && kTable != null && kTable.TryGetValue(strKey, out kData))
		{
			return (T)kData;
		}
		return null;
	}

	/// <summary>All rows of type T in the order read, or null when none was read.</summary>
	public ICollection GetResource_Col<T>() where T : NrTableData
	{
		Dictionary<string, NrTableData> kTable = this.GetTable(typeof(T));
		return (kTable == null) ? null : kTable.Values;
	}
}

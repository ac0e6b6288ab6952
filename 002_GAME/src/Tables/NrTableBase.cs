using System.IO;
using TsLibs;
using UnityEngine;

/// <summary>
/// One table file: m_strFilePath names it under Resources (see CDefinePath); TableDataLoad reads it and
/// hands the rows to ParseDataFromNDT.
/// </summary>
public class NrTableBase
{
	public string m_strFilePath = string.Empty;

	public NrTableBase(string strFilePath)
	{
		this.m_strFilePath = strFilePath;
	}

	/// <summary>Reads every row through ParseRowData; tables override it to file their rows.</summary>
	public virtual bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row tsRow in dr)
		{
			this.ParseRowData(tsRow);
		}
		return true;
	}

	/// <summary>One row of the table; the base keeps nothing.</summary>
	public virtual void ParseRowData(TsDataReader.Row tsRow)
	{
	}

	/// <summary>Reads every row as a T and files it in NrBaseTableManager.</summary>
	public bool ParseDataFromNDT_ForHelper<T>(TsDataReader dr) where T : NrTableData, new()
	{
		foreach (TsDataReader.Row tsRow in dr)
		{
			T data = new T();
			data.SetData(tsRow);
			NrTSingleton<NrBaseTableManager>.Instance.SetData(data);
		}
		return true;
	}

	/// <summary>Parses the table from a stream holding the file's text.</summary>
	public bool LoadFromStream(Stream kStream)
	{
		return this.ParseDataFromNDT(TsDataReader.FromStream(kStream));
	}
}

using TsLibs;
using UnityEngine;

/// <summary>
/// Reads table files from the resources and hands their rows to the tables.
/// </summary>
public partial class TableDataLoad
{
	private TableDataLoad()
	{
	}

	/// <summary>
	/// Reads the table's file (its m_strFilePath under Resources) and parses it. False, with an error
	/// logged, when there is no table or no file.
	/// </summary>
	public bool LoadTableData(NrTableBase kTable)
	{
		if (kTable == null)
		{
			return false;
		}
		TextAsset kText = Resources.Load(kTable.m_strFilePath) as TextAsset;
		if (kText == null)
		{
			Debug.LogError("Table file not found: " + kTable.m_strFilePath);
			return false;
		}
		return kTable.ParseDataFromNDT(new TsDataReader(kText.text));
	}
}

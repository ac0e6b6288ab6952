using TsLibs;

/// <summary>
/// One row of a table. NrBaseTableManager keeps rows by their type and key (GetKeyValue).
/// </summary>
public abstract class NrTableData
{
	/// <summary>Kinds of rows the callers ask NrBaseTableManager for; each stands for a row type there.</summary>
	public enum eResourceType
	{
		cs_arenarank,
		SOLDIER,
		SOLDIER_INFO
	}

	/// <summary>The key the row is found by; null files it by its order of arrival ("0", "1", ...).</summary>
	public virtual string GetKeyValue()
	{
		return null;
	}

	public abstract void SetData(TsDataReader.Row row);
}

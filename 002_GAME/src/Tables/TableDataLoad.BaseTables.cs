/// <summary>The start's loading of every table.</summary>
public partial class TableDataLoad
{
	private bool m_bBaseTablesLoaded;

	/// <summary>
	/// Loads every table BaseTableDefineManager lists, in the order it registers them (texts and the
	/// char kinds come before the tables that look them up). Kinds without a loader are skipped.
	/// True when every listed table loaded. The movie list, which the manager does not list, comes last.
	/// The tables file their rows into the managers, so a start that runs again keeps the rows it has.
	/// </summary>
	public bool LoadBaseTables()
	{
		if (this.m_bBaseTablesLoaded)
		{
			return true;
		}
		this.m_bBaseTablesLoaded = true;
		BaseTableDefineManager kDefine = NrTSingleton<BaseTableDefineManager>.Instance;
		bool bAllLoaded = true;
		foreach (string strName in kDefine.GetBaseTableNames())
		{
			NrTableBase kTable = kDefine.Create_TableBase(kDefine.GetBaseTableType(strName));
			if (kTable == null)
			{
				continue;
			}
			if (!this.LoadTableData(kTable))
			{
				bAllLoaded = false;
			}
		}
		if (!this.LoadTableData(new TableMovieList(CDefinePath.MOVIE_LIST)))
		{
			bAllLoaded = false;
		}
		return bAllLoaded;
	}
}

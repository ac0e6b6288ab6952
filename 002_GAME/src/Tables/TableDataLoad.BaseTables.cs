/// <summary>The start's loading of every table.</summary>
public partial class TableDataLoad
{
	/// <summary>
	/// Loads every table BaseTableDefineManager lists, in the order it registers them (texts and the
	/// char kinds come before the tables that look them up). Kinds without a loader are skipped.
	/// True when every listed table loaded. The movie list, which the manager does not list, comes last.
	/// </summary>
	public bool LoadBaseTables()
	{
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

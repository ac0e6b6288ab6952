/*
 * Feeds raw rows to NrTableMovieUrlManager: the URL table passes each to SetData, while the movie
 * list passes each to SetMovieList, both from a full parse and from the single-row ParseRowData
 * override. Both take their file paths from the caller.
 */
using UnityEngine;
using TsLibs;


//Movie테이블
public class TableMovieUrl: NrTableBase
{
	public TableMovieUrl( string strFilePath ) : base( strFilePath )
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row dataRow in dr)
		{
			NrTSingleton<NrTableMovieUrlManager>.Instance.SetData( dataRow );
		}
		return true;
	}
};

public class TableMovieList: NrTableBase
{
    public TableMovieList(string strFilePath)
        : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row dataRow in dr)
		{
			NrTSingleton<NrTableMovieUrlManager>.Instance.SetMovieList( dataRow );
		}
		return true;
	}

	public override void ParseRowData( TsDataReader.Row tsRow )
	{
		NrTSingleton<NrTableMovieUrlManager>.Instance.SetMovieList( tsRow );
	}
};

/*
 * Pairs each map-side record type with an Nk* table that loads it. The table is built on a
 * CDefinePath entry and passes its reader to ParseDataFromNDT_ForHelper with the record type, and
 * the record's SetData reads its columns from 0 upward. GetKeyValue gives the first column as the
 * key: numeric ids are turned into text, while string codes and names are used as they are.
 */
using TsLibs;

/// <summary>A local map: its index, the world map it lies in and its name text.</summary>
public class LOCALMAP_INFO : NrTableData
{
	public int LOCALMAP_IDX;

	/// <summary>
	/// Keys by index as text; for example, 12 gives "12".
	/// </summary>
	public override string GetKeyValue()
	{
		return this.LOCALMAP_IDX.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.LOCALMAP_IDX);
	}
}

public class NkTableLocalMapInfo : NrTableBase
{
	public NkTableLocalMapInfo() : base(CDefinePath.LOCALMAP_INFO_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<LOCALMAP_INFO>(dr);
	}
}

/// <summary>An instance dungeon: its unique, map, level limit and name text.</summary>
public class INDUN_INFO : NrTableData
{
	public int INDUN_UNIQUE;

	public override string GetKeyValue()
	{
		return this.INDUN_UNIQUE.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		// Only column 0, the dungeon unique, is stored in this record.
		int i = 0;
		row.GetColumn(i++, out this.INDUN_UNIQUE);
	}
}

public class NkTableIndunInfo : NrTableBase
{
	public NkTableIndunInfo() : base(CDefinePath.INDUN_INFO_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<INDUN_INFO>(dr);
	}
}

/// <summary>An effect: its code and the bundle it plays.</summary>
public class EFFECT_INFO : NrTableData
{
	public string EFFECTCODE = string.Empty;

	public string BUNDLEPATH = string.Empty;

	public override string GetKeyValue()
	{
		// The code itself is the key, with no conversion; it stays an empty string until SetData
		// fills it.
		return this.EFFECTCODE;
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		// Column 0 is the code and column 1 the bundle path.
		row.GetColumn(i++, out this.EFFECTCODE);
		row.GetColumn(i++, out this.BUNDLEPATH);
	}
}

public class NkTableEffectInfo : NrTableBase
{
	public NkTableEffectInfo() : base(CDefinePath.EFFECT_INFO_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<EFFECT_INFO>(dr);
	}
}

/// <summary>A bullet: its code, bundle and speed.</summary>
public class BULLET_INFO : NrTableData
{
	public string BULLETCODE = string.Empty;

	public override string GetKeyValue()
	{
		return this.BULLETCODE;
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		// Only the code column is read into this record.
		row.GetColumn(i++, out this.BULLETCODE);
	}
}

public class NkTableBulletInfo : NrTableBase
{
	public NkTableBulletInfo() : base(CDefinePath.BULLET_INFO_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<BULLET_INFO>(dr);
	}
}

/// <summary>A camera setting: its name, distance, height and angle.</summary>
public class CAMERA_SETTINGS : NrTableData
{
	public string NAME = string.Empty;

	public override string GetKeyValue()
	{
		return this.NAME;
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		// Only the name in column 0 is read into this record.
		row.GetColumn(i++, out this.NAME);
	}
}

public class NkTableCameraSettings : NrTableBase
{
	public NkTableCameraSettings() : base(CDefinePath.CAMERA_SETTINGS_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<CAMERA_SETTINGS>(dr);
	}
}

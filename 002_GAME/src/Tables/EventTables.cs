/*
 * Loads event and assorted game tables from data files into row objects. Each NrTableData subclass
 * fills its fields from one reader row by column position in SetData, and most also report a
 * string key from GetKeyValue. Each NrTableBase subclass binds a data path in its constructor. In
 * ParseDataFromNDT it usually passes the reader to the base class's ParseDataFromNDT_ForHelper
 * with its row type. The attendance and event-limit tables instead walk the rows themselves and
 * hand each parsed row to a manager singleton. The call order in every SetData must match the
 * file's column order.
 */
using TsLibs;

/// <summary>Gift of a login day.</summary>
public class DAILYGIFT_INFO : NrTableData
{
	/// <summary>
	/// Day number from column 0; it is also the row's key.
	/// </summary>
	public int m_nDay;

	/// <summary>
	/// The key is the day number as decimal text, so day 7 gives "7".
	/// </summary>
	public override string GetKeyValue()
	{
		return this.m_nDay.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		// The column index starts at 0 and post-increments, so each GetColumn call reads the next
		// column in turn; inserting or reordering a call shifts every later field by one column.
		int i = 0;
		row.GetColumn(i++, out this.m_nDay);
	}
}

public class NrTableDailyGift : NrTableBase
{
	public NrTableDailyGift() : base(CDefinePath.DAILY_GIFT_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		// Delegates all row handling to the base helper, typed with DAILYGIFT_INFO so each row is
		// read through that class's SetData.
		return ParseDataFromNDT_ForHelper<DAILYGIFT_INFO>(dr);
	}
}

public class NrTableEventAttendance : NrTableBase
{
	public NrTableEventAttendance() : base(CDefinePath.EVENT_ATTENDENCE_URL)
	{
	}

	/// <summary>
	/// This table parses rows itself instead of using the helper. It fills a fresh EventAttendance
	/// for each row and passes it to the NrEventAttendanceManager singleton, so the rows end up
	/// with the manager.
	/// </summary>
	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			// A new object is made for each row because each one is handed to AddData; reusing one
			// object would pass the same instance on every call.
			EventAttendance kData = new EventAttendance();
			kData.SetData(row);
			NrTSingleton<NrEventAttendanceManager>.Instance.AddData(kData);
		}
		// Returns true for any reader, including one with no rows.
		return true;
	}
}

/// <summary>A time-limited event bonus (eEVENTLIMIT): a percentage in force between two server times.</summary>
public class EVENT_LIMIT : NrTableData
{
	/// <summary>
	/// Column 0; it is cast to GAME.eEVENTLIMIT when passed on.
	/// </summary>
	public int m_nEventType;
	public int m_nProportion;
	public long m_i64StartTime;
	public long m_i64EndTime;

	/// <summary>
	/// Reads type, proportion, start and end from columns 0 to 3; the two long times use the ref
	/// overload of GetColumn, while the ints use out.
	/// </summary>
	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nEventType);
		row.GetColumn(i++, out this.m_nProportion);
		row.GetColumn(i++, ref this.m_i64StartTime);
		row.GetColumn(i++, ref this.m_i64EndTime);
	}
}

public class NrTableEventLimit : NrTableBase
{
	public NrTableEventLimit() : base(CDefinePath.EVENT_LIMIT_URL)
	{
	}

	/// <summary>
	/// Each row becomes one SetEventLimit call on the EventLimitManager singleton, and no row is
	/// stored in this table. Two rows of the same type produce two calls, made in file order.
	/// </summary>
	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			EVENT_LIMIT kData = new EVENT_LIMIT();
			kData.SetData(row);
			// A C# int-to-enum cast does not check its range, so a type number with no named
			// eEVENTLIMIT member still reaches SetEventLimit as that number.
			NrTSingleton<EventLimitManager>.Instance.SetEventLimit((GAME.eEVENTLIMIT)kData.m_nEventType, kData.m_nProportion, kData.m_i64StartTime, kData.m_i64EndTime);
		}
		return true;
	}
}

/// <summary>Reward for recommending friends n times.</summary>
public class RECOMMEND_REWARD : NrTableData
{
	public int m_nCount;

	public override string GetKeyValue()
	{
		// The count as decimal text is the key, so 10 recommendations gives "10".
		return this.m_nCount.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nCount);
	}
}

public class NrTableRecommend_Reward : NrTableBase
{
	public NrTableRecommend_Reward() : base(CDefinePath.RECOMMAND_REWARD_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<RECOMMEND_REWARD>(dr);
	}
}

/// <summary>A feed posted for an occasion: its type and texts.</summary>
public class FACEBOOK_FEED : NrTableData
{
	public int m_nFeedType;

	public override string GetKeyValue()
	{
		return this.m_nFeedType.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nFeedType);
	}
}

public class NrTable_FacebookFeed : NrTableBase
{
	public NrTable_FacebookFeed() : base(CDefinePath.FACEBOOK_FEED_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<FACEBOOK_FEED>(dr);
	}
}

/// <summary>How many people can be invited at a level.</summary>
public class FRIEND_INVITEPERSON : NrTableData
{
	public short m_nLevel;

	public override string GetKeyValue()
	{
		return this.m_nLevel.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		// The level is a short read with the out overload; its text form is the key.
		row.GetColumn(i++, out this.m_nLevel);
	}
}

public class NrTable_Friend_InvitePersonCnt : NrTableBase
{
	/// <summary>
	/// Takes its path from the caller instead of a CDefinePath constant, so the file loaded depends
	/// on whoever constructs it.
	/// </summary>
	public NrTable_Friend_InvitePersonCnt(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<FRIEND_INVITEPERSON>(dr);
	}
}

/// <summary>A help page: its index, title and text.</summary>
public class GAME_HELP : NrTableData
{
	public int m_nIndex;

	public string m_strTitleKey = string.Empty;

	public string m_strTextKey = string.Empty;

	public override string GetKeyValue()
	{
		return this.m_nIndex.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		// Index, title key and text key come from columns 0, 1 and 2; the string fields start
		// empty and are overwritten by GetColumn.
		int i = 0;
		row.GetColumn(i++, out this.m_nIndex);
		row.GetColumn(i++, out this.m_strTitleKey);
		row.GetColumn(i++, out this.m_strTextKey);
	}
}

public class NrTable_GAME_HELP : NrTableBase
{
	public NrTable_GAME_HELP() : base(CDefinePath.GAME_HELP_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<GAME_HELP>(dr);
	}
}

/// <summary>A guide shown to the player: its type, the level it shows from and its text.</summary>
public class GAMEGUIDE_INFO : NrTableData
{
	public int m_nGuideType;

	public string m_strTalkKey = string.Empty;

	public override string GetKeyValue()
	{
		return this.m_nGuideType.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nGuideType);
		// Column 1 is passed over unread, so the talk key comes from column 2; dropping this
		// increment would read column 1 into m_strTalkKey.
		i++;
		row.GetColumn(i++, out this.m_strTalkKey);
	}
}

public class NrTable_GameGuideInfo : NrTableBase
{
	public NrTable_GameGuideInfo() : base(CDefinePath.GAME_GUIDE_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<GAMEGUIDE_INFO>(dr);
	}
}

/// <summary>A help entry from the game masters.</summary>
public class GMHELP_INFO : NrTableData
{
	public int m_nIndex;

	public override string GetKeyValue()
	{
		return this.m_nIndex.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nIndex);
	}
}

public class NrTableGMHelpInfo : NrTableBase
{
	public NrTableGMHelpInfo() : base(CDefinePath.GMHELP_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<GMHELP_INFO>(dr);
	}
}

/// <summary>A chat macro: its index and text.</summary>
public class MACRO_INFO : NrTableData
{
	public int m_nIndex;

	public override string GetKeyValue()
	{
		return this.m_nIndex.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nIndex);
	}
}

public class NrMacro_Table : NrTableBase
{
	public NrMacro_Table() : base(CDefinePath.MACRO_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<MACRO_INFO>(dr);
	}
}

/// <summary>The store page the rating prompt opens on a platform.</summary>
public class RATE_OPENURL_DATA : NrTableData
{
	public int m_nPlatform;

	public override string GetKeyValue()
	{
		return this.m_nPlatform.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nPlatform);
	}
}

public class BASE_RATE_OPENURL_DATA : NrTableBase
{
	public BASE_RATE_OPENURL_DATA() : base(CDefinePath.RATE_OPENURL_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<RATE_OPENURL_DATA>(dr);
	}
}

/// <summary>A web page the game opens, by code.</summary>
public class GAMEWEBCALL_URLINFO : NrTableData
{
	public string m_strCode = string.Empty;

	public override string GetKeyValue()
	{
		// The code string itself is the key, while the other rows here convert a number; it stays
		// empty until SetData reads column 0.
		return this.m_strCode;
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_strCode);
	}
}

public class TableData_GameWebCallURLInfo : NrTableBase
{
	public TableData_GameWebCallURLInfo() : base(CDefinePath.GAMEWEBCALL_URLINFO_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<GAMEWEBCALL_URLINFO>(dr);
	}
}

/// <summary>Gold support of a plunder by level.</summary>
public class PLUNDER_SUPPORT_GOLD : NrTableData
{
	public short m_nLevel;

	public long m_nGold;

	public override string GetKeyValue()
	{
		return this.m_nLevel.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		// Level comes from column 0 through out, and gold from column 1 through the ref overload
		// because it is a long.
		int i = 0;
		row.GetColumn(i++, out this.m_nLevel);
		row.GetColumn(i++, ref this.m_nGold);
	}
}

public class NrTable_PlunderSupportGold : NrTableBase
{
	public NrTable_PlunderSupportGold() : base(CDefinePath.PLUNDER_SUPPORT_GOLD_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<PLUNDER_SUPPORT_GOLD>(dr);
	}
}

/// <summary>An object of the plunder map: its char code and position.</summary>
public class PLUNDER_OBJECT_INFO : NrTableData
{
	public int m_nIndex;

	public override string GetKeyValue()
	{
		return this.m_nIndex.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nIndex);
	}
}

public class NrTable_PlunderObjectInfo : NrTableBase
{
	public NrTable_PlunderObjectInfo() : base(CDefinePath.PLUNDER_OBJECT_INFO_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<PLUNDER_OBJECT_INFO>(dr);
	}
}

/// <summary>A colosseum challenge: its goal count and reward.</summary>
public class COLOSSEUM_CHALLENGE : NrTableData
{
	public int m_nChallengeUnique;

	public override string GetKeyValue()
	{
		return this.m_nChallengeUnique.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nChallengeUnique);
	}
}

public class COLOSSEUM_CHALLENGE_DATA : NrTableBase
{
	public COLOSSEUM_CHALLENGE_DATA() : base(CDefinePath.COLOSSEUM_CHALLENGE_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<COLOSSEUM_CHALLENGE>(dr);
	}
}

/// <summary>Cost of the n-th daily dungeon reset.</summary>
public class EVENT_DAILY_DUNGEON_RESET_INFO : NrTableData
{
	public int m_nResetCount;

	public override string GetKeyValue()
	{
		return this.m_nResetCount.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		// Reset count from column 0; the row for the n-th reset is keyed by n as text.
		row.GetColumn(i++, out this.m_nResetCount);
	}
}

public class EVENT_DAILY_DUNGEON_RESET : NrTableBase
{
	public EVENT_DAILY_DUNGEON_RESET() : base(CDefinePath.EVENT_DAILYDUNGEON_RESET_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<EVENT_DAILY_DUNGEON_RESET_INFO>(dr);
	}
}

/// <summary>An expedition: grade, monster and reward.</summary>
public class EXPEDITION_DATA : NrTableData
{
	public short m_nDataID;

	public byte m_nGrade;

	public override string GetKeyValue()
	{
		return this.m_nDataID.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		// Data ID is a short read through out, and grade is a byte read through the ref overload,
		// from columns 0 and 1.
		int i = 0;
		row.GetColumn(i++, out this.m_nDataID);
		row.GetColumn(i++, ref this.m_nGrade);
	}
}

public class BASE_EXPEDITION_DATA : NrTableBase
{
	public BASE_EXPEDITION_DATA() : base(CDefinePath.BASE_EXPEDITION_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<EXPEDITION_DATA>(dr);
	}
}

/// <summary>Where an expedition can appear.</summary>
public class EXPEDITION_CREATE_DATA : NrTableData
{
	public short m_nDataID;

	public override string GetKeyValue()
	{
		return this.m_nDataID.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nDataID);
	}
}

public class BASE_EXPEDITION_CREATE_DATA : NrTableBase
{
	public BASE_EXPEDITION_CREATE_DATA() : base(CDefinePath.BASE_EXPEDITION_CREATE_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<EXPEDITION_CREATE_DATA>(dr);
	}
}

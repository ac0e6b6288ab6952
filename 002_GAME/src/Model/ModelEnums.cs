/// <summary>
/// Constants and small enums of the data model.
/// </summary>
public static class CHAR_INFO
{
	public const int USER = 1;
}

public enum CHAR_INFOMATION
{
	MAIN_CHAR = 1
}

public enum NrCharType
{
	MY_CHARACTER = 1
}

public class NiPersonInfo
{
	public enum ePERSON_INDEX
	{
		eMainChar = 1
	}
}

public static class MAGIC_NUM
{
	public const int MAGIC_NUM_NEGATIVE_ONE = -1;
}

/// <summary>
/// Character detail types (GetCharDetail), on GAME.eCHAR_DETAIL's scale.
/// </summary>
public static class DETAIL
{
	public const int CHAR_BABEL_MAXFLOOR_REWARD = 13;
}

public enum NrCharInfoDetail
{
	ePLAYERINFO_LUCKY_BOX = 30
}

public enum NrSoldierSubData
{
	eSub_LIMITBREAK_INDEX = (int)GAME.eSOL_SUBDATA.LIMIT_BREAK
}

/// <summary>
/// Common flags of a soldier (sub data SOL_SUBDATA_COMMONFLAG).
/// </summary>
public enum AtbCommon : long
{
	NewExploration_SolDie = 4L
}

public enum SLOT_INFO
{
	MAX_COUNT = NrSoldierList.MAX_SOLDIER
}

public enum DAILY_DUNGEON_LIST
{
	LIST_SIZE = 7
}

public enum BATTLESKILL_GROUP
{
	VALUE_BATTLESKILL_GROUP_MAX = NkSoldierInfo.MAX_BATTLESKILL
}

public enum RESULT_SOLEXP_TYPE
{
	NOMAL_EXP,
	EVOLUTION_EXP
}

public enum SOLGRADE
{
	NORMAL,
	RARE,
	HERO,
	LEGEND,
	CHAMPION
}

public class SOLDIER
{
	public enum GRADE
	{
		TRANSCENDENCE_1_ = 10,
		TRANSCENDENCE_2_,
		TRANSCENDENCE_3_,
		TRANSCENDENCE_4_,
		TRANSCENDENCE_5_,
		TRANSCENDENCE_6_
	}
}

public enum NEWGUILD_RANK
{
	NONE,
	MEMBER,
	OFFICER,
	SUB_MASTER,
	MASTER
}

public enum LANG_TYPE
{
	KOREAN,
	ENGLISH,
	JAPANESE,
	CHINESE_SIMPLIFIED,
	CHINESE_TRADITIONAL,
	THAI,
	GERMAN,
	FRENCH,
	SPANISH
}

/// <summary>
/// Column indices of the event list rows.
/// </summary>
public enum EVENTLIST
{
	COLUMN_SPIRITIMAGE,
	COLUMN_EVENTTITLE,
	COLUMN_EXPLAIN,
	COLUMN_RUNNING_TIME,
	COLUMN_EVENT_REMAINTIME,
	COLUMN_REMAINCOUNT,
	COLUMN_EVENT_WEEK_TIME,
	COLUMN_EVENT_TIME_DRAWTEXTURE,
	COLUMN_EVENT_TIME_BUTTON,
	COLUMN_BUTTON_01,
	COLUMN_BUTTON_02,
	COLUMN_SPECIAL_BUTTON
}

/// <summary>
/// State flags of a battle character.
/// </summary>
public enum BATTLEATB
{
	ATB_BERSERK = 1,
	ATB_FEAR = 2
}

/// <summary>
/// Skill flags of a battle character.
/// </summary>
public enum BATTLESKILLATB
{
	BS_BOSS_AGGROSKILL = 1
}

/// <summary>
/// Results of starting and ending an agit collection.
/// </summary>
public enum COLLECT_FAIL
{
	eCOLLECT_START_SUCCESS,
	eCOLLECT_START_SUCCESS_WTIHOUT_ITEM,
	eCOLLECT_START_FAIL_NORMALGUARD,
	eCOLLECT_START_FAIL_DIAEGUARD,
	eCOLLECT_END_FAIL,
	eCOLLECT_END_OVER_BATTLEMONEY
}

public class NDuelManager
{
	public enum BabelTowerType
	{
		BABEL_TOWER_NONE,
		BABEL_TOWER_NORMALTYPE,
		BABEL_TOWER_PARTYTYPE,
		BABEL_TOWER_HIDDENTYPE
	}
}

public class Behavior
{
	public enum _BEHAVIORTYPE
	{
		MOVE,
		TALK,
		UI,
		ETC
	}
}

public static class ArenaData
{
	public const int MAX_DEFENSE_SOLDIER_TABLE = 5;
}

public static class GameDefine
{
	public const int ARNEA_BATCH_SOLDIER = 5;

	public enum SOL_SUB_DATA
	{
		INDEX_9_COSTUME_UNIQUE = 9
	}
}

/*
 * Keeps the client's mission tables and sends the player from a mission to the screen where it can
 * be worked on. Loaders pass each record to AddMissionData. That method turns the record's type
 * and UI text codes into enum values, using two string lookups that the constructor fills through
 * SetConstantCode. It also parses the title numbers and files the record both by unique id and by
 * group, then page. Open state per mission type is kept apart, through SetMissionOpenData and
 * ClearMissionOpenData. Text helpers build condition and progress strings, and GetMissionOpenUi
 * dispatches on a record's UI code and closes the mission dialog unless a branch returns early.
 */
using System.Collections.Generic;
using GAME;
using UnityEngine;
using UnityEngine.UI;
using UnityForms;

public class MissionManager : NrTSingleton<MissionManager>
{
	/// <summary>
	/// Mission kinds as parsed from table text by SetConstantCode. Numbering starts at 1, so index
	/// 0 of any array sized by MISSIONTYPE_MAX is never a real type. MissionTextCheck compares raw
	/// integers against this numbering, so inserting or reordering members changes which types it
	/// matches.
	/// </summary>
	public enum eMISSION_TYPE
	{
		MISSIONTYPE_EPISODE_COMPLETE = 1,
		MISSIONTYPE_EPISODE_NORMAL_STAGE,
		MISSIONTYPE_EPISODE_NORMAL_VICTORY,
		MISSIONTYPE_BABELTOP_CHALLENGE,
		MISSIONTYPE_BABELTOP_VICTORY,
		MISSIONTYPE_ARENA_CHALLENGE,
		MISSIONTYPE_ARENA_VICTORY,
		MISSIONTYPE_RAID_MYTH_CHALLENGE,
		MISSIONTYPE_RAID_NORMAL_VICTORY,
		MISSIONTYPE_DIMENSION_CHALLENGE,
		MISSIONTYPE_DIMENSION_VICTORY,
		MISSIONTYPE_HUNTER_CHALLENGE,
		MISSIONTYPE_HUNTER_VICTORY,
		MISSIONTYPE_EXPLORATION_CHALLENGE,
		MISSIONTYPE_EXPLORATION_VICTORY,
		MISSIONTYPE_EXPLORATION_TUTORIAL,
		MISSIONTYPE_ABYSS_CHALLENGE,
		MISSIONTYPE_ABYSS_VICTORY,
		MISSIONTYPE_DEMIGOD_CHALLENGE,
		MISSIONTYPE_HERO_HIRE,
		MISSIONTYPE_HERO_COMPOSE,
		MISSIONTYPE_HERO_LIMIT_BREAK,
		MISSIONTYPE_HERO_EVOLUTION_EX,
		MISSIONTYPE_HERO_AWAKEN,
		MISSIONTYPE_HERO_TRANSCEND,
		MISSIONTYPE_HERO_SKILL_REINFORCE,
		MISSIONTYPE_HERO_MYTH_ADVENT,
		MISSIONTYPE_HERO_LEGEND_ADVENT,
		MISSIONTYPE_HERO_ALCHEMY,
		MISSIONTYPE_HERO_HALF_GOD,
		MISSIONTYPE_DEMIGOD_COMPOSE,
		MISSIONTYPE_DEMIGOD_TRANSCEND,
		MISSIONTYPE_ESSENCE_EXTRACT,
		MISSIONTYPE_ESSENCE_HERO_HIRE,
		MISSIONTYPE_EQUIPMENT_REINFORCE,
		MISSIONTYPE_EQUIPMENT_EVOLUTION,
		MISSIONTYPE_EQUIPMENT_ACTIVE_REINFORCE,
		MISSIONTYPE_EQUIPMENT_PASSIVE_REINFORCE,
		MISSIONTYPE_EQUIPMENT_PASSIVE_REINFORCE_LEVEL,
		MISSIONTYPE_EQUIPMENT_DISASSEMBLE,
		MISSIONTYPE_JEWELRY_DISASSEMBLE,
		MISSIONTYPE_LEGEND_JEWELRY_CARVING,
		MISSIONTYPE_WING_LEVEL_COMPLETE,
		MISSIONTYPE_WEAPON_GET,
		MISSIONTYPE_ARMOUR_GET,
		MISSIONTYPE_TIME_SHOP_BUY,
		MISSIONTYPE_MONSTER_KILL,
		MISSIONTYPE_MAX
	}

	/// <summary>
	/// Screens a mission can open, parsed from the table's UI text. Numbering starts at 1 and
	/// MISSIONOPENUI_MAX sizes m_CommonConstantOpenUi. GetMissionOpenUi compares a record's byte
	/// i8OpenUi against these values, so the values must stay below 256.
	/// </summary>
	public enum eMISSION_OPENUI
	{
		MISSIONOPENUI_SOLRECRUIT = 1,
		MISSIONOPENUI_ADVENTURE,
		MISSIONOPENUI_SOLMILITARYGROUP,
		MISSIONOPENUI_BABELTOWERMAIN,
		MISSIONOPENUI_SOLCOMPOSE_MAIN,
		MISSIONOPENUI_INVENTORY,
		MISSIONOPENUI_TIMESHOP,
		MISSIONOPENUI_REFORGEMAIN,
		MISSIONOPENUI_NEWBOUNTY_MAIN,
		MISSIONOPENUI_CHAR_FLY,
		MISSIONOPENUI_ACTIVESKILL_REFORGE_MAIN,
		MISSIONOPENUI_RUNEEVOLUTION,
		MISSIONOPENUI_ALCHEMYSELECT_MAIN,
		MISSIONOPENUI_DAILYDUNGEON_SELECT,
		MISSIONOPENUI_MYTHRAID_MODESELECT,
		MISSIONOPENUI_BABELABYSS_MAIN,
		MISSIONOPENUI_NEWEXPLORATION_MAIN,
		MISSIONOPENUI_PVPSELECT,
		MISSIONOPENUI_MYTH_EVOLUTION_MAIN,
		MISSIONOPENUI_JEWELRY_SKILLREINFORCE,
		MISSIONOPENUI_HEROCOLLECT,
		MISSIONOPENUI_MAX

	};

    /// <summary>
    /// The first record passed to AddMissionData, captured while m_dicMissionData was still empty.
    /// </summary>
    TableData_MissionData                           m_FirstMissionData;

	/// <summary>
	/// Indexed directly by enum value in GetValue, so its length must stay equal to
	/// MISSIONTYPE_MAX.
	/// </summary>
	int[]											m_CommonConstant				= new int[(int)eMISSION_TYPE.MISSIONTYPE_MAX];
	int[]											m_CommonConstantOpenUi			= new int[(int)eMISSION_OPENUI.MISSIONOPENUI_MAX];

	/// <summary>
	/// Records grouped by i8MissionGroup (outer key), then i8PageGroup (inner key). Each page list
	/// keeps insertion order, which GetMissionFirstDataPage relies on.
	/// </summary>
	Dictionary< byte, Dictionary< byte, List< TableData_MissionData > > >
													m_dicMissionData_Page			= new Dictionary< byte, Dictionary< byte, List< TableData_MissionData> > >();
	/// <summary>
	/// Records keyed by i32MissionUnique. When a unique repeats, only the first record is kept
	/// here.
	/// </summary>
	Dictionary< int, TableData_MissionData >		m_dicMissionData				= new Dictionary< int, TableData_MissionData >();
	/// <summary>
	/// Open state per mission type byte, written by SetMissionOpenData. GetMissionOpen reads the
	/// given key as is, while GetMissionEndTime reads the key one above its argument.
	/// </summary>
	Dictionary< byte, PROTOCOL.Mission_Open >		m_dicMissionOpenData			= new Dictionary< byte, PROTOCOL.Mission_Open >();

	/// <summary>
	/// String-to-enum lookup filled by SetConstantCode. AddMissionData converts strMissionType
	/// through it.
	/// </summary>
	NkValueParse<eMISSION_TYPE>						m_kConstantCode					= new NkValueParse< eMISSION_TYPE >();
	NkValueParse<eMISSION_OPENUI>					m_kConstantOpenUICode			= new NkValueParse< eMISSION_OPENUI >();

	/// <summary>
	/// Week reward rows, de-duplicated on insert by AddMissionWeekReward. GetWeekRewardTable hands
	/// out this same list.
	/// </summary>
	List<TableData_MissionWeekReward>				m_MissionWeekRewardTable		= new List< TableData_MissionWeekReward >();
    //============================================================================================================================================================================================================//
	private MissionManager()
	{
		// The instances assigned here are the ones SetConstantCode fills, so these assignments
		// must come before that call.
		m_kConstantCode			= new NkValueParse<eMISSION_TYPE>();
		m_kConstantOpenUICode	= new NkValueParse<eMISSION_OPENUI>();

		SetConstantCode();
	}

    //============================================================================================================================================================================================================//
	public void AddMissionWeekReward(TableData_MissionWeekReward _data)
	{
		// List.Contains uses the element type's equality, so an equal row is not added twice. The
		// check is a linear scan.
		if( m_MissionWeekRewardTable.Contains(_data) == false)
		{
			m_MissionWeekRewardTable.Add( _data );
		}
	}

    //============================================================================================================================================================================================================//
	public List< TableData_MissionWeekReward > GetWeekRewardTable()
	{
		// Returns the live list, not a copy, so changes made by callers also change the table.
		return m_MissionWeekRewardTable;
	}

    //============================================================================================================================================================================================================//
	public TableData_MissionWeekReward GetWeekRewardTable_ItemUnique( int unique , int count )
	{
		// Returns the first row whose reward kind equals unique and whose i32Number equals count,
		// or null when no row matches.
		return m_MissionWeekRewardTable.Find(x => (x.i32Reward_Kind == unique) && ( x.i32Number == count));
	}

	/// <summary>
	/// Fills the derived fields from the record's text columns, then indexes the record. Both
	/// lookups must already hold their codes, which the constructor ensures. strTitleText must be
	/// non-null and contain only '_'-separated integers, or GetMissionTitleText throws before the
	/// record is stored.
	/// </summary>
	public void AddMissionData( TableData_MissionData _data )
	{
		_data.i8MissionType = ( byte ) GetConstantCode( _data.strMissionType );
		GetMissionTitleText(_data.strTitleText, ref _data.ListTitleText);
		_data.i8OpenUi = (byte)GetConstantOpenUICode(_data.strOpenUI);

        // The count is still zero only for the first call, or after a duplicate-free start, so
        // this captures the first record ever added.
        if( m_dicMissionData.Count <= 0 )
        {
            m_FirstMissionData = _data;
        }

        if ( !m_dicMissionData.ContainsKey( _data.i32MissionUnique ) )
            m_dicMissionData.Add( _data.i32MissionUnique, _data );
        else
        {
            // A duplicate unique is only logged. Execution continues, so the record is still
            // appended to its group and page list below, even though the unique lookup keeps the
            // older record.
            TsLog.LogError( " Same MissionData : {0}", _data.i32MissionUnique );
        }

		// Creates the group and page containers on demand, so any group/page pair seen in the
		// table gets a list with no setup step.
		if( !m_dicMissionData_Page.ContainsKey( _data.i8MissionGroup ) )
		{
			m_dicMissionData_Page.Add( _data.i8MissionGroup, new Dictionary< byte, List<TableData_MissionData> >());
		}
		
		Dictionary<byte, List< TableData_MissionData > > dicMissionPage = m_dicMissionData_Page[ _data.i8MissionGroup ];
		
		if( !dicMissionPage.ContainsKey( _data.i8PageGroup ))
		{
			dicMissionPage.Add( _data.i8PageGroup, new List<TableData_MissionData>());
		}

		List< TableData_MissionData > listData = dicMissionPage[ _data.i8PageGroup ];
		// The list was created just above when absent, so this branch can only log if a null list
		// was stored under the key earlier.
		if( listData != null )
			listData.Add( _data );
		else
		{
			TsLog.LogError( " Not MissionData Page : {0} Add MissionData : {1}", _data.i8PageGroup, _data.i32MissionUnique );
		}
	}

	/// <summary>
	/// Inserts or overwrites the open state for one mission type. An existing entry is changed in
	/// place, so the dictionary keeps the same instance across updates.
	/// </summary>
	public void SetMissionOpenData( byte i8MissionType , byte i8MissionOpen, long i64EndTime )
	{
		if( !m_dicMissionOpenData.ContainsKey( i8MissionType ))
		{
			PROTOCOL.Mission_Open openData	= new PROTOCOL.Mission_Open();
			openData.i8MissionType			= i8MissionType;
			openData.i8MissionOpen			= i8MissionOpen;
			openData.i64MissionEndTime		= i64EndTime;

			m_dicMissionOpenData.Add( i8MissionType , openData );
		}
		else
		{
			m_dicMissionOpenData[ i8MissionType ].i8MissionType		= i8MissionType;
			m_dicMissionOpenData[ i8MissionType ].i8MissionOpen		= i8MissionOpen;
			m_dicMissionOpenData[ i8MissionType ].i64MissionEndTime	= i64EndTime;
		}
	}

	/// <summary>
	/// False both when the type has no entry and when its open flag is zero. Any value above zero
	/// counts as open.
	/// </summary>
	public bool GetMissionOpen( byte i8MissionType )
	{
		if( m_dicMissionOpenData.ContainsKey( i8MissionType ) == true )
		{
			if( m_dicMissionOpenData[ i8MissionType ].i8MissionOpen > 0 )
			{
				return true;
			}
		}

		return false;
	}

	public long GetMissionEndTime( byte i8MissionType )
	{		
		// The lookup key is one above the argument. For example, passing 4 reads the entry stored
		// by SetMissionOpenData under 5. The byte cast wraps, so 255 reads key 0. The method
		// returns -1 when no entry exists.
		byte missionType = (byte)(i8MissionType + 1 );
		if( m_dicMissionOpenData.ContainsKey( missionType ) == true )
			return m_dicMissionOpenData[ missionType ].i64MissionEndTime;

		return -1;
	}

	public void ClearMissionOpenData()
	{
		m_dicMissionOpenData.Clear();
	}

	/// <summary>
	/// The first argument selects the group (outer key) and the second selects the page. The method
	/// returns null when either level is missing, and otherwise returns the stored list itself.
	/// </summary>
	public List< TableData_MissionData> GetMissionDataPage( byte i8MissionType, byte i8MissionGroup )
	{
		if( m_dicMissionData_Page.ContainsKey( i8MissionType ))
		{
			Dictionary<byte, List< TableData_MissionData > > dicMissionPage = m_dicMissionData_Page[ i8MissionType ];
			if( dicMissionPage.ContainsKey( i8MissionGroup ))
			{
				return dicMissionPage[ i8MissionGroup ];
			}
		}

		return null;
	}

	/// <summary>
	/// Yields the unique of the page's first inserted record, or 0 when the page is missing or
	/// empty.
	/// </summary>
	public int GetMissionFirstDataPage( byte i8MissionType, byte i8MissionPage )
	{
		int missionUnique = 0;
		List< TableData_MissionData> listMissionData = GetMissionDataPage( i8MissionType, i8MissionPage );
		if( listMissionData != null && listMissionData.Count > 0 )
		{
			missionUnique = listMissionData[ 0 ].i32MissionUnique;
		}

		return missionUnique;
	}

	/// <summary>
	/// Null when the unique was never added.
	/// </summary>
	public TableData_MissionData GetMissionTableData( int i32MissionUnique )
	{
		TableData_MissionData tableData = null;
		if( m_dicMissionData.ContainsKey( i32MissionUnique ) )
		{
			tableData = m_dicMissionData[ i32MissionUnique ];
		}

		return tableData;
	}

	/// <summary>
	/// Counts the distinct page keys in the group, not the highest page number. For example, pages
	/// 1, 2 and 5 give 3. The byte cast wraps above 255, and an unknown group gives 0.
	/// </summary>
	public byte GetMissionMaxPage( byte i8Type )
	{
		if( m_dicMissionData_Page.ContainsKey( i8Type ) )
		{
			Dictionary< byte, List< TableData_MissionData > > dicMissionData = m_dicMissionData_Page[ i8Type ];
			if( dicMissionData != null )
			{
				return (byte)dicMissionData.Count;
			}
		}

		return 0;
	}

    public TableData_MissionData GetFirstMissionData()
    {
        return m_FirstMissionData;
    }



	/// <summary>
	/// Registers the exact text codes the mission table uses. A code must match these strings
	/// character for character, including MOINSTER_KILL, to resolve to its enum member.
	/// </summary>
	public void SetConstantCode()
	{
		m_kConstantCode.InsertCodeValue( "EPISODE_COMPLETE", eMISSION_TYPE.MISSIONTYPE_EPISODE_COMPLETE );
		m_kConstantCode.InsertCodeValue( "EPISODE_NORMAL_STAGE", eMISSION_TYPE.MISSIONTYPE_EPISODE_NORMAL_STAGE );
		m_kConstantCode.InsertCodeValue( "EPISODE_NORMAL_VICTORY", eMISSION_TYPE.MISSIONTYPE_EPISODE_NORMAL_VICTORY );

		m_kConstantCode.InsertCodeValue( "BABELTOP_CHALLENGE", eMISSION_TYPE.MISSIONTYPE_BABELTOP_CHALLENGE );
		m_kConstantCode.InsertCodeValue( "BABELTOP_VICTORY", eMISSION_TYPE.MISSIONTYPE_BABELTOP_VICTORY );

		m_kConstantCode.InsertCodeValue( "ARENA_CHALLENGE", eMISSION_TYPE.MISSIONTYPE_ARENA_CHALLENGE );
		m_kConstantCode.InsertCodeValue( "ARENA_VICTORY", eMISSION_TYPE.MISSIONTYPE_ARENA_VICTORY );

		m_kConstantCode.InsertCodeValue( "RAID_MYTH_CHALLENGE", eMISSION_TYPE.MISSIONTYPE_RAID_MYTH_CHALLENGE );
		m_kConstantCode.InsertCodeValue( "RAID_NORMAL_VICTORY", eMISSION_TYPE.MISSIONTYPE_RAID_NORMAL_VICTORY );

		m_kConstantCode.InsertCodeValue( "DIMENSION_CHALLENGE", eMISSION_TYPE.MISSIONTYPE_DIMENSION_CHALLENGE );
		m_kConstantCode.InsertCodeValue( "DIMENSION_VICTORY", eMISSION_TYPE.MISSIONTYPE_DIMENSION_VICTORY );

		m_kConstantCode.InsertCodeValue( "HUNTER_CHALLENGE", eMISSION_TYPE.MISSIONTYPE_HUNTER_CHALLENGE );
		m_kConstantCode.InsertCodeValue( "HUNTER_VICTORY", eMISSION_TYPE.MISSIONTYPE_HUNTER_VICTORY );

		m_kConstantCode.InsertCodeValue( "EXPLORATION_CHALLENGE", eMISSION_TYPE.MISSIONTYPE_EXPLORATION_CHALLENGE );
		m_kConstantCode.InsertCodeValue( "EXPLORATION_VICTORY", eMISSION_TYPE.MISSIONTYPE_EXPLORATION_VICTORY );

		m_kConstantCode.InsertCodeValue( "ABYSS_CHALLENGE", eMISSION_TYPE.MISSIONTYPE_ABYSS_CHALLENGE );
		m_kConstantCode.InsertCodeValue( "ABYSS_VICTORY", eMISSION_TYPE.MISSIONTYPE_ABYSS_VICTORY );

		m_kConstantCode.InsertCodeValue( "RAID_DEMIGOD_CHALLENGE", eMISSION_TYPE.MISSIONTYPE_DEMIGOD_CHALLENGE);

		m_kConstantCode.InsertCodeValue( "HERO_HIRE",				eMISSION_TYPE.MISSIONTYPE_HERO_HIRE );
		m_kConstantCode.InsertCodeValue( "HERO_COMPOSE",			eMISSION_TYPE.MISSIONTYPE_HERO_COMPOSE );
		m_kConstantCode.InsertCodeValue( "HERO_LIMIT_BREAK",		eMISSION_TYPE.MISSIONTYPE_HERO_LIMIT_BREAK );
		m_kConstantCode.InsertCodeValue( "HERO_EVOLUTION_EX",		eMISSION_TYPE.MISSIONTYPE_HERO_EVOLUTION_EX );
		m_kConstantCode.InsertCodeValue( "HERO_AWAKEN",				eMISSION_TYPE.MISSIONTYPE_HERO_AWAKEN );
		m_kConstantCode.InsertCodeValue( "HERO_TRANSCEND",			eMISSION_TYPE.MISSIONTYPE_HERO_TRANSCEND );
		m_kConstantCode.InsertCodeValue( "HERO_SKILL_REINFORCE",	eMISSION_TYPE.MISSIONTYPE_HERO_SKILL_REINFORCE );
		m_kConstantCode.InsertCodeValue( "HERO_MYTH_ADVENT",		eMISSION_TYPE.MISSIONTYPE_HERO_MYTH_ADVENT );
		m_kConstantCode.InsertCodeValue( "HERO_LEGEND_ADVENT",		eMISSION_TYPE.MISSIONTYPE_HERO_LEGEND_ADVENT );
		m_kConstantCode.InsertCodeValue( "HERO_ALCHEMY",			eMISSION_TYPE.MISSIONTYPE_HERO_ALCHEMY );
		m_kConstantCode.InsertCodeValue( "HERO_HALF_GOD",			eMISSION_TYPE.MISSIONTYPE_HERO_HALF_GOD );

		m_kConstantCode.InsertCodeValue( "DEMIGOD_COMPOSE",			eMISSION_TYPE.MISSIONTYPE_DEMIGOD_COMPOSE);
		m_kConstantCode.InsertCodeValue( "DEMIGOD_TRANSCEND",		eMISSION_TYPE.MISSIONTYPE_DEMIGOD_TRANSCEND);

		m_kConstantCode.InsertCodeValue( "ESSENCE_EXTRACT",			eMISSION_TYPE.MISSIONTYPE_ESSENCE_EXTRACT);
		m_kConstantCode.InsertCodeValue( "ESSENCE_HERO_HIRE",		eMISSION_TYPE.MISSIONTYPE_ESSENCE_HERO_HIRE );

		m_kConstantCode.InsertCodeValue( "EQUIPMENT_REINFORCE",		eMISSION_TYPE.MISSIONTYPE_EQUIPMENT_REINFORCE );
		m_kConstantCode.InsertCodeValue( "EQUIPMENT_EVOLUTION",		eMISSION_TYPE.MISSIONTYPE_EQUIPMENT_EVOLUTION );
		m_kConstantCode.InsertCodeValue( "EQUIPMENT_ACTIVE_REINFORCE", eMISSION_TYPE.MISSIONTYPE_EQUIPMENT_ACTIVE_REINFORCE );
		m_kConstantCode.InsertCodeValue( "EQUIPMENT_PASSIVE_REINFORCE",	eMISSION_TYPE.MISSIONTYPE_EQUIPMENT_PASSIVE_REINFORCE );
		m_kConstantCode.InsertCodeValue( "EQUIPMENT_PASSIVE_REINFORCE_LEVEL", eMISSION_TYPE.MISSIONTYPE_EQUIPMENT_PASSIVE_REINFORCE_LEVEL );
		m_kConstantCode.InsertCodeValue( "EQUIPMENT_DISASSEMBLE",	eMISSION_TYPE.MISSIONTYPE_EQUIPMENT_DISASSEMBLE );
		m_kConstantCode.InsertCodeValue( "JEWELRY_DISASSEMBLE",		eMISSION_TYPE.MISSIONTYPE_JEWELRY_DISASSEMBLE );
		m_kConstantCode.InsertCodeValue( "LEGEND_JEWELRY_CARVING",	eMISSION_TYPE.MISSIONTYPE_LEGEND_JEWELRY_CARVING );
		m_kConstantCode.InsertCodeValue( "WING_LEVEL_COMPLETE",		eMISSION_TYPE.MISSIONTYPE_WING_LEVEL_COMPLETE );
		
		m_kConstantCode.InsertCodeValue( "WEAPON_GET",				eMISSION_TYPE.MISSIONTYPE_WEAPON_GET );
		m_kConstantCode.InsertCodeValue( "ARMOUR_GET",				eMISSION_TYPE.MISSIONTYPE_ARMOUR_GET );
		m_kConstantCode.InsertCodeValue( "TIME_SHOP_BUY",			eMISSION_TYPE.MISSIONTYPE_TIME_SHOP_BUY );
		m_kConstantCode.InsertCodeValue( "EXPLORATION_TUTORIAL",	eMISSION_TYPE.MISSIONTYPE_EXPLORATION_TUTORIAL );
		m_kConstantCode.InsertCodeValue( "MOINSTER_KILL",			eMISSION_TYPE.MISSIONTYPE_MONSTER_KILL );
		


		// The UI codes are a separate lookup, read by AddMissionData into i8OpenUi.
		m_kConstantOpenUICode.InsertCodeValue( "SPECIALRECRUIT_DLG", eMISSION_OPENUI.MISSIONOPENUI_SOLRECRUIT );
		m_kConstantOpenUICode.InsertCodeValue( "ADVENTURE_DLG", eMISSION_OPENUI.MISSIONOPENUI_ADVENTURE );
		m_kConstantOpenUICode.InsertCodeValue( "SOLCOMPOSE_MAIN_DLG", eMISSION_OPENUI.MISSIONOPENUI_SOLCOMPOSE_MAIN );
		m_kConstantOpenUICode.InsertCodeValue( "BABELTOWERMAIN_DLG", eMISSION_OPENUI.MISSIONOPENUI_BABELTOWERMAIN );
		m_kConstantOpenUICode.InsertCodeValue( "TIMESHOP_DLG", eMISSION_OPENUI.MISSIONOPENUI_TIMESHOP );

		m_kConstantOpenUICode.InsertCodeValue( "NEWBOUNTY_MAIN_DLG", eMISSION_OPENUI.MISSIONOPENUI_NEWBOUNTY_MAIN );
		
		m_kConstantOpenUICode.InsertCodeValue( "DAILYDUNGEON_SELECT", eMISSION_OPENUI.MISSIONOPENUI_DAILYDUNGEON_SELECT );
		m_kConstantOpenUICode.InsertCodeValue( "MYTHRAID_MODESELECT_DLG", eMISSION_OPENUI.MISSIONOPENUI_MYTHRAID_MODESELECT );
		
		m_kConstantOpenUICode.InsertCodeValue( "NEWEXPLORATION_MAIN_DLG", eMISSION_OPENUI.MISSIONOPENUI_NEWEXPLORATION_MAIN );
		m_kConstantOpenUICode.InsertCodeValue( "INVENTORY_DLG", eMISSION_OPENUI.MISSIONOPENUI_INVENTORY );
		m_kConstantOpenUICode.InsertCodeValue( "CHAR_FLY_DLG", eMISSION_OPENUI.MISSIONOPENUI_CHAR_FLY );
		m_kConstantOpenUICode.InsertCodeValue( "SOLMILITARYGROUP_DLG", eMISSION_OPENUI.MISSIONOPENUI_SOLMILITARYGROUP );
		m_kConstantOpenUICode.InsertCodeValue( "REFORGEMAIN_DLG", eMISSION_OPENUI.MISSIONOPENUI_REFORGEMAIN );
		m_kConstantOpenUICode.InsertCodeValue( "ACTIVESKILL_REFORGE_MAIN_DLG", eMISSION_OPENUI.MISSIONOPENUI_ACTIVESKILL_REFORGE_MAIN );
		m_kConstantOpenUICode.InsertCodeValue( "RUNEEVOLUTION_DLG", eMISSION_OPENUI.MISSIONOPENUI_RUNEEVOLUTION );
		m_kConstantOpenUICode.InsertCodeValue( "ALCHEMYSELECT_MAIN_DLG", eMISSION_OPENUI.MISSIONOPENUI_ALCHEMYSELECT_MAIN );
		
		m_kConstantOpenUICode.InsertCodeValue( "BABELABYSS_MAIN_DLG", eMISSION_OPENUI.MISSIONOPENUI_BABELABYSS_MAIN );
		m_kConstantOpenUICode.InsertCodeValue( "PVPSELECT_DLG", eMISSION_OPENUI.MISSIONOPENUI_PVPSELECT );
		m_kConstantOpenUICode.InsertCodeValue( "MYTH_EVOLUTION_MAIN_DLG", eMISSION_OPENUI.MISSIONOPENUI_MYTH_EVOLUTION_MAIN );
		m_kConstantOpenUICode.InsertCodeValue( "JEWELRY_SKILLREINFORCE", eMISSION_OPENUI.MISSIONOPENUI_JEWELRY_SKILLREINFORCE );
		
		m_kConstantOpenUICode.InsertCodeValue( "HEROCOLLECT_DLG", eMISSION_OPENUI.MISSIONOPENUI_HEROCOLLECT );
	}

	/// <summary>
	/// Delegates to the type lookup. What it returns for an unregistered string depends on
	/// NkValueParse.GetValue.
	/// </summary>
	public eMISSION_TYPE GetConstantCode( string strConstantConde )
	{
		return m_kConstantCode.GetValue( strConstantConde );
	}

   public eMISSION_OPENUI GetConstantOpenUICode( string strConstantConde )
   {
	   return m_kConstantOpenUICode.GetValue( strConstantConde );
   }

	/// <summary>
	/// Range guard before indexing: values below zero or at or above MISSIONTYPE_MAX return 0
	/// instead of reading past the array.
	/// </summary>
	public int GetValue( eMISSION_TYPE Const )
	{
		if( Const < 0 || Const >= eMISSION_TYPE.MISSIONTYPE_MAX )
			return 0;
		return m_CommonConstant[(int)Const];
	}

	/// <summary>
	/// Same guard for the UI array, bounded by MISSIONOPENUI_MAX.
	/// </summary>
	public int GetValue( eMISSION_OPENUI Const )
	{
		if( Const < 0 || Const >= eMISSION_OPENUI.MISSIONOPENUI_MAX )
			return 0;
		return m_CommonConstantOpenUi[(int)Const];
	}

	/// <summary>
	/// Parses a '_'-separated list of integers into ListText, replacing its contents. For example,
	/// "10_3" gives [10, 3] and "_5__" gives [5], because empty pieces are dropped. A non-numeric
	/// piece makes Convert.ToInt32 throw. A null strText throws on Length. An empty string leaves
	/// the list empty.
	/// </summary>
	public void GetMissionTitleText( string strText , ref List<int> ListText )
	{
		ListText.Clear();

		if ( strText.Length > 0 )
		{
			string[] strTitle = strText.Split(new string[] { "_" }, System.StringSplitOptions.RemoveEmptyEntries);
			
			for( int i  = 0 ; i < strTitle.Length ; i++ )
			{
				if( string.IsNullOrEmpty( strTitle[i]) == false )
					ListText.Add( System.Convert.ToInt32(strTitle[i]) );
			}			
		}
	}

	/// <summary>
	/// Fills the mission text template, fetched by i32MissionText, with up to three parsed title
	/// numbers as count01 to count03. With zero or more than three numbers, the template is
	/// returned without substitution.
	/// </summary>
	public string MissionConditionText( TableData_MissionData _TableData )
	{
		string	strText		= string.Empty;

		if( _TableData.ListTitleText.Count == 1 )
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, 
																NrTSingleton<NrTextMgr>.Instance.GetTextFromMission( _TableData.i32MissionText.ToString() ),
																"count01",
																_TableData.ListTitleText[0] );
		}
		else if( _TableData.ListTitleText.Count == 2 )
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, 
																NrTSingleton<NrTextMgr>.Instance.GetTextFromMission( _TableData.i32MissionText.ToString() ),
																"count01",
																_TableData.ListTitleText[0],
																"count02",
																_TableData.ListTitleText[1] );
		}
		else if( _TableData.ListTitleText.Count == 3 )
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, 
																NrTSingleton<NrTextMgr>.Instance.GetTextFromMission( _TableData.i32MissionText.ToString() ),
																"count01",
																_TableData.ListTitleText[0],
																"count02",
																_TableData.ListTitleText[1],
																"count03",
																_TableData.ListTitleText[2] );
		}
		else
		{
			strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromMission( _TableData.i32MissionText.ToString() );
		}

		return strText;
	}

	/// <summary>
	/// True only when i16MissionParam is positive and the type is not one of the listed raw type
	/// values. A zero or negative param always gives false.
	/// </summary>
	public bool MissionTextCheck( TableData_MissionData _TableData )
	{
		if( _TableData.i16MissionParam > 0 )
		{
			if( _TableData.i8MissionType == 5 || _TableData.i8MissionType == 1 || _TableData.i8MissionType == 13|| _TableData.i8MissionType == 2|| _TableData.i8MissionType == 11 || _TableData.i8MissionType == 15|| _TableData.i8MissionType == 9|| _TableData.i8MissionType == 18 )
				return false;
		}
		else
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Appends a count1/count2 progress suffix, holding the user's current value and the target
	/// param, when MissionTextCheck allows it. When the user's reward flag is set, strColor is
	/// prefixed to the whole string. bGetReward is set to that flag on every call.
	/// </summary>
	public string MissionConditionUserDataText( CMissionData UserData, TableData_MissionData _TableData , string strColor , ref bool bGetReward)
	{
		string	strText		= MissionConditionText( _TableData );

		string strAddText = string.Empty;
		if (MissionTextCheck(_TableData))
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strAddText, 
															NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1984"),
															"count1",
															UserData.GetMissionValue(),
															"count2",
															_TableData.i16MissionParam );
		}

		if (UserData.GetMissionReward())
		{
			strText = strColor + strText + strAddText;
			bGetReward = true;
		}
		else
		{
			strText = strText + strAddText;
			bGetReward = false;
		}

		return strText;
	}

	/// <summary>
	/// Routes a mission to its screen based on i8OpenUi. A non-positive unique, or an unknown one,
	/// does nothing at all. Branches that return early leave the mission dialog open. Only the
	/// challenge path and paths that fall through to the end close it. A UI value no branch matches
	/// just closes the dialog.
	/// </summary>
	public void GetMissionOpenUi( int i32MissionUnique )
	{
		if( i32MissionUnique <= 0 )
			return;

		TableData_MissionData tableData = NrTSingleton<MissionManager>.Instance.GetMissionTableData( i32MissionUnique );
		if( tableData != null )
		{
			bool bCheck = false;
			int nLevel = 0;
			string strDesc = string.Empty;

			// 챌린지 예외처리
			if( tableData.i16ChallengeUnique != 0)
			{				
				// The challenge manager receives the raw strOpenUI text rather than the parsed
				// enum, and this branch takes priority over any i8OpenUi value.
				NrTSingleton<ChallengeManager>.Instance.GetChallengeOpenUi( tableData.strOpenUI , tableData.i16ChallengeUnique ); 
				NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.MISSIONDLG_MAIN);
				return;
			}


			if( tableData.i8OpenUi == (byte)eMISSION_OPENUI.MISSIONOPENUI_SOLRECRUIT )
			{
				// The ticket info request is sent only when the price dialog is not already shown,
				// which avoids a repeat request while it is open.
				if( NrTSingleton<FormsManager>.Instance.IsShow( G_ID.SOLRECRUIT_EP_PRICE_DLG ) == false )
				{
					PROTOCOL.GAME.GS_TICKET_SELL_INFO_REQ sendPacket = new PROTOCOL.GAME.GS_TICKET_SELL_INFO_REQ();
					PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_TICKET_SELL_INFO_REQ, sendPacket);
				}
			}
			else if( tableData.i8OpenUi == (byte)eMISSION_OPENUI.MISSIONOPENUI_ADVENTURE )
			{
				AdventureDlg adventureDlg = null;
				// Episode normal victory missions switch the adventure view to its repeat hard
				// page and then return before the focused-episode logic, leaving the mission
				// dialog open.
				if( tableData.i8MissionType == (int)eMISSION_TYPE.MISSIONTYPE_EPISODE_NORMAL_VICTORY )
				{
					AdventureDlg.SetAdventureReapeatHardPage();
					adventureDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ADVENTURE_DLG) as AdventureDlg;

					if( adventureDlg != null )
						adventureDlg.DrawAdventure();

					return;
				}

				if( NrTSingleton<FormsManager>.Instance.IsShow( G_ID.ADVENTURE_DLG ) == false )
				{
					adventureDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ADVENTURE_DLG) as AdventureDlg;
				}
				else
				{
					adventureDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ADVENTURE_DLG) as AdventureDlg;
				}

				if( adventureDlg == null )
					return;

				adventureDlg.DrawAdventure();

				// Only an empty strParamText leads to a specific episode. i16MissionParam is used
				// as a normal-mode adventure index, mapped to a quest unique, then to an adventure
				// and its info. Any missing link returns early.
				if( tableData.strParamText == string.Empty )
				{
					ADVENTURE_INFO adventure = NrTSingleton<AdventureManager>.Instance.GetAdventureInfoFromIndex( GAME.eADVENTURE_MODE.NORMAL, tableData.i16MissionParam );
					if( adventure == null )
						return;

					int nAdventureIndex = NrTSingleton<NkAdventureManager>.Instance.GetAdventureIndexFromQuestUnique( adventure.i32QuestUnique );
					Adventure adventure2 = NrTSingleton<NkAdventureManager>.Instance.GetAdventureFromIndex( nAdventureIndex);
					if( adventure2 ==  null )
						return;

					Adventure.AdventureInfo adventureInfo = adventure2.GetAdventureInfoByUnqiue( adventure.i32QuestUnique );
					if( adventureInfo == null)
						return;

					NewEpisodeCheckDlg newEpisodeDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NEW_EPISODE_CHECK_DLG) as NewEpisodeCheckDlg;
					if( newEpisodeDlg != null )
						newEpisodeDlg.SetNewEpisode( adventureInfo , null, GAME.eADVENTURE_MODE.NORMAL );
				}
				
			}
			else if( tableData.i8OpenUi == (byte)eMISSION_OPENUI.MISSIONOPENUI_SOLMILITARYGROUP )
			{
				if( NrTSingleton<FormsManager>.Instance.IsShow( G_ID.SOL_MILITARY_GROUP_RENEW_DLG ) == false )
				{
					NrTSingleton<FormsManager>.Instance.ShowForm( G_ID.SOL_MILITARY_GROUP_RENEW_DLG );
				}
			}
			else if( tableData.i8OpenUi == (byte)eMISSION_OPENUI.MISSIONOPENUI_BABELTOWERMAIN )
			{
				if( NrTSingleton<FormsManager>.Instance.IsShow(G_ID.BABELTOWER_MAIN_DLG) == false )
				{
					BabelTowerMainDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BABELTOWER_MAIN_DLG) as BabelTowerMainDlg;
					if( dlg != null )
					{
						// The floor type is set before ShowList. The list only jumps to
						// i16MissionParam for Babel top victory missions with a positive param,
						// and otherwise starts from 0.
						dlg.FloorType = 2;

						if( tableData.i16MissionParam > 0 && tableData.i8MissionType == (int)eMISSION_TYPE.MISSIONTYPE_BABELTOP_VICTORY )
						{
							dlg.ShowList(tableData.i16MissionParam);
						}
						else
						{
							dlg.ShowList(0);
						}
					}
				}		
			}
			else if( tableData.i8OpenUi == (byte)eMISSION_OPENUI.MISSIONOPENUI_SOLCOMPOSE_MAIN )
			{
				NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLCOMPOSEMAIN_DLG);
			}
			else if( tableData.i8OpenUi == (byte)eMISSION_OPENUI.MISSIONOPENUI_INVENTORY )
			{	
				// Opens the inventory and switches it to tab 1 before showing it.
				Inventory_Dlg invenDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.INVENTORY_DLG) as Inventory_Dlg;

				invenDlg.SetTap(1);
				invenDlg.Show();
			}
			else if( tableData.i8OpenUi == (byte)eMISSION_OPENUI.MISSIONOPENUI_TIMESHOP )
			{
				// The time shop opens only when IsTimeShop reports true. Otherwise the dialog just
				// closes.
				if( NrTSingleton<ContentsLimitManager>.Instance.IsTimeShop() == true )
				{
					NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.TIMESHOPEXCHANGE_DLG);
				}
			}
			else if( tableData.i8OpenUi == (byte)eMISSION_OPENUI.MISSIONOPENUI_REFORGEMAIN )
			{
                ReforgeMainDlg reforgeDlg = (ReforgeMainDlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.REFORGE_MAIN_DLG);

                // Calls Show only when the dialog is not already visible after loading.
                if (false == reforgeDlg.Visible)
                {
                    reforgeDlg.Show();
                }
			}
			else if( tableData.i8OpenUi == (byte)eMISSION_OPENUI.MISSIONOPENUI_NEWBOUNTY_MAIN )
			{
				// Blocked when IsBountyHunt returns true or the bounty achievement is not met. The
				// player then gets interface text 3466 with the unlock level, and the method
				// returns early.
				bCheck = NrTSingleton<ContentsLimitManager>.Instance.IsBountyHunt();
				// 현상수배가 막혀있거나, 플레이어 업적으로 해제되지 않았으면
				if( bCheck == true || 
					NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents( GAME.ePLAYERACHIEVEMENT_CONTENTTYPE.eCONTENTSTYPE_BOUNTY) == false )
				{

					nLevel	= NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel( GAME.ePLAYERACHIEVEMENT_CONTENTTYPE.eCONTENTSTYPE_BOUNTY );
					NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strDesc,
																NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3466"),
																"level",
																nLevel.ToString() );

					Main_UI_SystemMessage.ADDMessage( strDesc , SYSTEM_MESSAGE_TYPE.QUEST_TYPE );
					return;
				}

				// When IsLimitNewBountyLimit is true, the older bounty hunting dialog is used.
				// Otherwise the new bounty dialog opens and requests its info. Either way, nothing
				// happens if that dialog is already shown.
				bool bLimite = NrTSingleton<ContentsLimitManager>.Instance.IsLimitNewBountyLimit();
				if( bLimite == true )
				{
					if( NrTSingleton<FormsManager>.Instance.IsShow( G_ID.BOUNTYHUNTING_DLG ) == false )
					{
						BountyHuntingDlg bountyDlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.BOUNTYHUNTING_DLG ) as BountyHuntingDlg;
				
						if( bountyDlg != null )
							bountyDlg.SetData();
					}
				}
				else
				{
					if( NrTSingleton<FormsManager>.Instance.IsShow( G_ID.NEWBOUNTY_DLG ) == false )
					{
						NewBountyMain bountyDlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.NEWBOUNTY_DLG ) as NewBountyMain;
				
						if( bountyDlg != null )
							bountyDlg.RequestBountyInfo();
					}
				}

			}
			else if( tableData.i8OpenUi == (byte)eMISSION_OPENUI.MISSIONOPENUI_CHAR_FLY )
			{
				CharFlyDlg charFlyDlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.CHAR_FLY_DLG ) as CharFlyDlg;

				if( charFlyDlg != null )
					charFlyDlg.Init();

			}
			else if( tableData.i8OpenUi == (byte)eMISSION_OPENUI.MISSIONOPENUI_ACTIVESKILL_REFORGE_MAIN )
			{
				ActiveSkillReforgeMainDlg reforgeDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ACTIVESKILL_REINFORCE) as ActiveSkillReforgeMainDlg;
				
				if( reforgeDlg != null )
					reforgeDlg.Show();
			}
			else if( tableData.i8OpenUi == (byte)eMISSION_OPENUI.MISSIONOPENUI_RUNEEVOLUTION )
			{
				RuneEvolution_Dlg reformDlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.RUNEEVOLUTION_DLG ) as RuneEvolution_Dlg;

				if( reformDlg != null )
				{
					reformDlg.Show();
				}
			}
			else if( tableData.i8OpenUi == (byte)eMISSION_OPENUI.MISSIONOPENUI_ALCHEMYSELECT_MAIN )
			{
				// With IsAlchemySelect true, the alchemy dialog opens directly. Otherwise a guide
				// info request is sent with element type and char kind both 0.
				if( NrTSingleton<ContentsLimitManager>.Instance.IsAlchemySelect() == true )
				{
					NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.ALCHEMYSELECT_MAIN_DLG );
				}
				else
				{
					PROTOCOL.GAME.GS_SOLGUIDE_INFO_REQ sendPacket	= new PROTOCOL.GAME.GS_SOLGUIDE_INFO_REQ();
					sendPacket.i8ElementType						= 0;
					sendPacket.i32CharKind							= 0;
					PROTOCOL.SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SOLGUIDE_INFO_REQ, sendPacket );
				}
			}
			else if( tableData.i8OpenUi == (byte)eMISSION_OPENUI.MISSIONOPENUI_DAILYDUNGEON_SELECT )
			{
				// The same level gate as the bounty branch, using the daily dungeon limit and
				// achievement. When allowed, the daily dungeon data is requested from the server
				// instead of a dialog being opened here.
				bCheck = NrTSingleton<ContentsLimitManager>.Instance.IsDailyDungeonLimit();
				if( bCheck == true || 
					NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents( GAME.ePLAYERACHIEVEMENT_CONTENTTYPE.eCONTENTSTYPE_DAILYDUNGEON) == false )
				{

					nLevel	= NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel( GAME.ePLAYERACHIEVEMENT_CONTENTTYPE.eCONTENTSTYPE_DAILYDUNGEON );
					NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strDesc,
																NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3466"),
																"level",
																nLevel.ToString() );

					Main_UI_SystemMessage.ADDMessage( strDesc , SYSTEM_MESSAGE_TYPE.QUEST_TYPE );
					return;
				}

				PROTOCOL.GAME.GS_CHARACTER_DAILYDUNGEON_GET_REQ gsReq = new PROTOCOL.GAME.GS_CHARACTER_DAILYDUNGEON_GET_REQ();
				PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_CHARACTER_DAILYDUNGEON_GET_REQ, gsReq);
			}
			else if( tableData.i8OpenUi == (byte)eMISSION_OPENUI.MISSIONOPENUI_MYTHRAID_MODESELECT )
			{
				bCheck = false;
				// IsMythRaidOn is negated, so bCheck means the raid is off. The gate here uses the
				// DEMIGOD achievement type.
				bCheck = !(NrTSingleton<ContentsLimitManager>.Instance.IsMythRaidOn());

				if( bCheck == true || 
					NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents( GAME.ePLAYERACHIEVEMENT_CONTENTTYPE.eCONTENTSTYPE_DEMIGOD) == false )
				{

					nLevel	= NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel( GAME.ePLAYERACHIEVEMENT_CONTENTTYPE.eCONTENTSTYPE_DEMIGOD );
					NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strDesc,
																NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3466"),
																"level",
																nLevel.ToString() );

					Main_UI_SystemMessage.ADDMessage( strDesc , SYSTEM_MESSAGE_TYPE.QUEST_TYPE );
					return;
				}

				// The direction dialog, shown with the myth raid type, is the entry point instead
				// of a mode select form.
				DirectionDLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.DIRECTION_DLG ) as DirectionDLG;
				if( dlg != null )
					dlg.ShowDirection( DirectionDLG.eDIRECTIONTYPE.eDIRECTION_MYTHRAID, 0);
			}
			else if( tableData.i8OpenUi == (byte)eMISSION_OPENUI.MISSIONOPENUI_BABELABYSS_MAIN )
			{

				// Loads and initializes the abyss dialog only when it is not already shown.
				if( NrTSingleton<FormsManager>.Instance.IsShow(G_ID.BABELABYSS_MAIN_DLG) == false )
				{
					BabelAbyss_MainDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BABELABYSS_MAIN_DLG) as BabelAbyss_MainDlg;
					if( dlg != null )
					{
						dlg.SetInfo();
					}
				}		
			}
			else if( tableData.i8OpenUi == (byte)eMISSION_OPENUI.MISSIONOPENUI_NEWEXPLORATION_MAIN )
			{
				// The same gate pattern, using the exploration limit and achievement, before
				// loading the exploration main dialog.
				bCheck = NrTSingleton<ContentsLimitManager>.Instance.IsNewExplorationLimit();
				// 대모험이 막혀있거나, 플레이어 업적으로 해제되지 않았으면
				if( bCheck == true || 
					NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents( GAME.ePLAYERACHIEVEMENT_CONTENTTYPE.eCONTENTSTYPE_EXPLORATION) == false )
				{

					nLevel	= NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel( GAME.ePLAYERACHIEVEMENT_CONTENTTYPE.eCONTENTSTYPE_EXPLORATION );
					NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strDesc,
																NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3466"),
																"level",
																nLevel.ToString() );

					Main_UI_SystemMessage.ADDMessage( strDesc , SYSTEM_MESSAGE_TYPE.QUEST_TYPE );
					return;
				}

				NewExplorationMainDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.NEWEXPLORATION_MAIN_DLG ) as NewExplorationMainDlg;
				if( dlg != null )
					dlg.SetInfo();
			}
			else if( tableData.i8OpenUi == (byte)eMISSION_OPENUI.MISSIONOPENUI_PVPSELECT )
			{
				// Below the maximum patch level a notice is shown, but the PvP select window still
				// opens afterward (its buttons then lead to the arena or the colosseum).
				if( NPatch.Launcher.Instance.IsPatchLevelMax() == false )
				{
					Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("761"), SYSTEM_MESSAGE_TYPE.QUEST_TYPE );
				}

				NrTSingleton<FormsManager>.Instance.ShowForm( G_ID.PVPSELECT_DLG );
			}

			else if( tableData.i8OpenUi == (byte)eMISSION_OPENUI.MISSIONOPENUI_MYTH_EVOLUTION_MAIN )
			{
				// Sends a guide info request with element type 3 instead of opening a dialog
				// directly.
				PROTOCOL.GAME.GS_SOLGUIDE_INFO_REQ sendPacket	= new PROTOCOL.GAME.GS_SOLGUIDE_INFO_REQ();
				sendPacket.i8ElementType						= 3; // 신화진화 스킬
				sendPacket.i32CharKind							= 0;
				PROTOCOL.SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SOLGUIDE_INFO_REQ, sendPacket );
			}
			else if( tableData.i8OpenUi == (byte)eMISSION_OPENUI.MISSIONOPENUI_JEWELRY_SKILLREINFORCE )
			{
				// Loads the jewelry skill dialog and refreshes its list right away.
				Item_JewelrySkillReinforce_Dlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.ITEM_JEWELRYSKILLREINFORCE_DLG ) as Item_JewelrySkillReinforce_Dlg;
				
				if( dlg != null )
				{
					dlg.UpdateJewelryList();	
				}
			}
			else if (tableData.i8OpenUi == (byte)eMISSION_OPENUI.MISSIONOPENUI_HEROCOLLECT)
			{
				// Shows the hero collection dialog.
				NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.SOLCOLLECTION_DLG);
			}
			
			// 다이얼로그 닫아주기
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.MISSIONDLG_MAIN);
		}
	}
}

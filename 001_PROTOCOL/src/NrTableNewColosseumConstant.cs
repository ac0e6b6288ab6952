/*
 * Loads the new colosseum constant table. Each row's constant name text becomes a
 * GAME.eNEWCOLOSSEUM_CONSTANT value through a name-to-enum map, and the row is then handed to the
 * NewColosseumManager singleton. The constructor fills the map before any parse, because
 * ParseDataFromNDT calls GetConstantCode on every row. The manager's constant data is cleared once
 * per parse, then one entry is added per row in table order.
 */
using TsLibs;
using UnityEngine;

public class NrTableNewColosseumConstant : NrTableBase
{
	/// <summary>
	/// Maps the constant name strings written in the table to enum values; only SetConstantCode
	/// fills it, and only GetConstantCode reads it.
	/// </summary>
	NkValueParse<GAME.eNEWCOLOSSEUM_CONSTANT>	m_kConstantCode	= new NkValueParse<GAME.eNEWCOLOSSEUM_CONSTANT>();
	
	/// <summary>
	/// Passes the fixed constant table path to the base class and then builds the name map, so the
	/// map is ready before this instance parses anything.
	/// </summary>
	public NrTableNewColosseumConstant() : base(CDefinePath.NEWCOLOSSEUM_CONSTATNT_URL) { SetConstantCode(); }
	
	public override bool ParseDataFromNDT(TsDataReader DataReader)
	{
		// Runs once before the row loop, so the clear never removes rows added earlier in this
		// same parse.
		NrTSingleton<NewColosseumManager>.Instance.ClearToConstData();
		
		foreach(TsDataReader.Row kRow in DataReader)
		{
			NEWCOLOSSEUM_CONST_DATA	kData	= new NEWCOLOSSEUM_CONST_DATA();
			if(kData == null)
			{
				Debug.LogError("NrTableNewColosseumConstant - ParseDataFromNDT() : NUL");
				return false;
			}

			// SetData must come first because it fills strConstant, which the next line turns into
			// the enum code; with the order swapped, the lookup would read strConstant before any
			// row data is in it.
			kData.SetData(kRow);
			kData.m_eConstant	= GetConstantCode(kData.strConstant);

			// No row is skipped here; whatever GetConstantCode returned is stored with the row as
			// is.
			NrTSingleton<NewColosseumManager>.Instance.AddConstData(kData);
		}
		return true;
	}

	/// <summary>
	/// Registers each table name string against its enum member, grouped by topic: soldier counts
	/// and time limits, rewards and play limits, PvE and PvP grades, win and lose point bounds,
	/// opening days of the week, three open and close windows, the tournament schedule, the next
	/// season date, and helper requirements.
	/// </summary>
	public void SetConstantCode()
	{
		m_kConstantCode.InsertCodeValue("WAIT_SOLNUM", GAME.eNEWCOLOSSEUM_CONSTANT.WAIT_SOLNUM);
		m_kConstantCode.InsertCodeValue("BATCH_HELPSOL", GAME.eNEWCOLOSSEUM_CONSTANT.BATCH_HELPSOL);
		m_kConstantCode.InsertCodeValue("USE_SOLNUM", GAME.eNEWCOLOSSEUM_CONSTANT.USE_SOLNUM);
		m_kConstantCode.InsertCodeValue("USE_BONUSTIME", GAME.eNEWCOLOSSEUM_CONSTANT.USE_BONUSTIME);
		m_kConstantCode.InsertCodeValue("ACTIONTIME_LIMIT", GAME.eNEWCOLOSSEUM_CONSTANT.ACTIONTIME_LIMIT);

		m_kConstantCode.InsertCodeValue("BATTLE_EXP", GAME.eNEWCOLOSSEUM_CONSTANT.BATTLE_EXP);
		m_kConstantCode.InsertCodeValue("WIN_REWARD_DAYLIMIT", GAME.eNEWCOLOSSEUM_CONSTANT.WIN_REWARD_DAYLIMIT);
		m_kConstantCode.InsertCodeValue("MAX_PLAY_COUNT", GAME.eNEWCOLOSSEUM_CONSTANT.MAX_PLAY_COUNT);
		m_kConstantCode.InsertCodeValue("WIN_ITEM_UNIQUE", GAME.eNEWCOLOSSEUM_CONSTANT.WIN_ITEM_UNIQUE);

		m_kConstantCode.InsertCodeValue("WIN_ITEM_COUNT", GAME.eNEWCOLOSSEUM_CONSTANT.WIN_ITEM_COUNT);
		m_kConstantCode.InsertCodeValue("WIN_GOLD", GAME.eNEWCOLOSSEUM_CONSTANT.WIN_GOLD);
		m_kConstantCode.InsertCodeValue("NEWCOLOSSEUM_LV", GAME.eNEWCOLOSSEUM_CONSTANT.NEWCOLOSSEUM_LV);
		m_kConstantCode.InsertCodeValue("MAX_PVE_POINT_GRADE", GAME.eNEWCOLOSSEUM_CONSTANT.MAX_PVE_POINT_GRADE);
		m_kConstantCode.InsertCodeValue("PVE_POINT_RATE", GAME.eNEWCOLOSSEUM_CONSTANT.PVE_POINT_RATE);

		m_kConstantCode.InsertCodeValue("NO_PVP_MATCH_GRADE", GAME.eNEWCOLOSSEUM_CONSTANT.NO_PVP_MATCH_GRADE);
		// The key text REAL_PLAY_GRADE maps to the member eNEWCOLOSSEUM_CONSTANT_REAL_PLAY_GRADE,
		// whereas every other key shares its member's name, so searching by the key text alone
		// will not find this member.
		m_kConstantCode.InsertCodeValue("REAL_PLAY_GRADE", GAME.eNEWCOLOSSEUM_CONSTANT.eNEWCOLOSSEUM_CONSTANT_REAL_PLAY_GRADE);

		m_kConstantCode.InsertCodeValue("BASE_WINPOINT", GAME.eNEWCOLOSSEUM_CONSTANT.BASE_WINPOINT); 
		m_kConstantCode.InsertCodeValue("ADD_WINPOINT", GAME.eNEWCOLOSSEUM_CONSTANT.ADD_WINPOINT);
		m_kConstantCode.InsertCodeValue("LOW_WINPOINTLIMIT", GAME.eNEWCOLOSSEUM_CONSTANT.LOW_WINPOINTLIMIT);
		m_kConstantCode.InsertCodeValue("HIGH_WINPOINTLIMIT", GAME.eNEWCOLOSSEUM_CONSTANT.HIGH_WINPOINTLIMIT);

		m_kConstantCode.InsertCodeValue("BASE_LOSEPOINT", GAME.eNEWCOLOSSEUM_CONSTANT.BASE_LOSEPOINT); 
		m_kConstantCode.InsertCodeValue("ADD_LOSEPOINT", GAME.eNEWCOLOSSEUM_CONSTANT.ADD_LOSEPOINT);
		m_kConstantCode.InsertCodeValue("LOW_LOSEPOINTLIMIT", GAME.eNEWCOLOSSEUM_CONSTANT.LOW_LOSEPOINTLIMIT);
		m_kConstantCode.InsertCodeValue("HIGH_LOSEPOINTLIMIT", GAME.eNEWCOLOSSEUM_CONSTANT.HIGH_LOSEPOINTLIMIT);

		m_kConstantCode.InsertCodeValue("START_DAYOFWEEK", GAME.eNEWCOLOSSEUM_CONSTANT.START_DAYOFWEEK);
		m_kConstantCode.InsertCodeValue("END_DAYOFWEEK", GAME.eNEWCOLOSSEUM_CONSTANT.END_DAYOFWEEK);

		// Three parallel windows follow, numbered 1 to 3, each with its own open hour, open
		// minute, close hour and close minute keys; a fourth window would need four new keys and
		// enum members.
		m_kConstantCode.InsertCodeValue("OPEN_HOUR_1", GAME.eNEWCOLOSSEUM_CONSTANT.OPEN_HOUR_1);
		m_kConstantCode.InsertCodeValue("OPEN_MINUTE_1", GAME.eNEWCOLOSSEUM_CONSTANT.OPEN_MINUTE_1);
		m_kConstantCode.InsertCodeValue("CLOSE_HOUR_1", GAME.eNEWCOLOSSEUM_CONSTANT.CLOSE_HOUR_1);
		m_kConstantCode.InsertCodeValue("CLOSE_MINUTE_1", GAME.eNEWCOLOSSEUM_CONSTANT.CLOSE_MINUTE_1);

		m_kConstantCode.InsertCodeValue("OPEN_HOUR_2", GAME.eNEWCOLOSSEUM_CONSTANT.OPEN_HOUR_2);
		m_kConstantCode.InsertCodeValue("OPEN_MINUTE_2", GAME.eNEWCOLOSSEUM_CONSTANT.OPEN_MINUTE_2);
		m_kConstantCode.InsertCodeValue("CLOSE_HOUR_2", GAME.eNEWCOLOSSEUM_CONSTANT.CLOSE_HOUR_2);
		m_kConstantCode.InsertCodeValue("CLOSE_MINUTE_2", GAME.eNEWCOLOSSEUM_CONSTANT.CLOSE_MINUTE_2);

		m_kConstantCode.InsertCodeValue("OPEN_HOUR_3", GAME.eNEWCOLOSSEUM_CONSTANT.OPEN_HOUR_3);
		m_kConstantCode.InsertCodeValue("OPEN_MINUTE_3", GAME.eNEWCOLOSSEUM_CONSTANT.OPEN_MINUTE_3);
		m_kConstantCode.InsertCodeValue("CLOSE_HOUR_3", GAME.eNEWCOLOSSEUM_CONSTANT.CLOSE_HOUR_3);
		m_kConstantCode.InsertCodeValue("CLOSE_MINUTE_3", GAME.eNEWCOLOSSEUM_CONSTANT.CLOSE_MINUTE_3);

		m_kConstantCode.InsertCodeValue("TOURNAMENT_DAY", GAME.eNEWCOLOSSEUM_CONSTANT.TOURNAMENT_DAY);
		m_kConstantCode.InsertCodeValue("TOURNAMENT_READY_HOUR", GAME.eNEWCOLOSSEUM_CONSTANT.TOURNAMENT_READY_HOUR);
		m_kConstantCode.InsertCodeValue("TOURNAMENT_READY_MIN", GAME.eNEWCOLOSSEUM_CONSTANT.TOURNAMENT_READY_MIN);
		m_kConstantCode.InsertCodeValue("TOURNAMENT_START_HOUR", GAME.eNEWCOLOSSEUM_CONSTANT.TOURNAMENT_START_HOUR);
		m_kConstantCode.InsertCodeValue("TOURNAMENT_START_MIN", GAME.eNEWCOLOSSEUM_CONSTANT.TOURNAMENT_START_MIN);

		m_kConstantCode.InsertCodeValue("NEED_REWARD_BATTLECOUNT", GAME.eNEWCOLOSSEUM_CONSTANT.NEED_REWARD_BATTLECOUNT);
		
		m_kConstantCode.InsertCodeValue("DEFAULT_POINT", GAME.eNEWCOLOSSEUM_CONSTANT.DEFAULT_POINT);

		m_kConstantCode.InsertCodeValue("NPC_WATINGTIME", GAME.eNEWCOLOSSEUM_CONSTANT.NPC_WATINGTIME);

		m_kConstantCode.InsertCodeValue("NEXT_SEASON_NUM", GAME.eNEWCOLOSSEUM_CONSTANT.NEXT_SEASON_NUM);
		m_kConstantCode.InsertCodeValue("NEXT_SEASON_YEAR", GAME.eNEWCOLOSSEUM_CONSTANT.NEXT_SEASON_YEAR);
		m_kConstantCode.InsertCodeValue("NEXT_SEASON_MON", GAME.eNEWCOLOSSEUM_CONSTANT.NEXT_SEASON_MON);
		m_kConstantCode.InsertCodeValue("NEXT_SEASON_DAY", GAME.eNEWCOLOSSEUM_CONSTANT.NEXT_SEASON_DAY);

		m_kConstantCode.InsertCodeValue("HELPER_LEVEL", GAME.eNEWCOLOSSEUM_CONSTANT.HELPER_LEVEL);
		m_kConstantCode.InsertCodeValue("HELPER_GRADE", GAME.eNEWCOLOSSEUM_CONSTANT.HELPER_GRADE);
		m_kConstantCode.InsertCodeValue("KNIGHTS_GRADE", GAME.eNEWCOLOSSEUM_CONSTANT.KNIGHTS_GRADE);
	}

	/// <summary>
	/// Delegates to the map filled in SetConstantCode; what it returns for a name not registered
	/// there is up to NkValueParse.
	/// </summary>
	public GAME.eNEWCOLOSSEUM_CONSTANT	GetConstantCode(string strConstantConde) { return m_kConstantCode.GetValue(strConstantConde); }
}

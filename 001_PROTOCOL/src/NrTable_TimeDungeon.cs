/*
 * Parses the time dungeon base and detail tables. Each row becomes a TIMEDUNGEON_BASE or
 * TIMEDUNGEON_DETAIL object, filled by SetData in a fixed column order, and is passed to
 * TimeDungeonManager. Both row types carry an i8TimeDungeonUnique field. A detail row adds a level
 * and holds two reward pairs. Neither parser clears data before adding.
 */
using UnityEngine;

using GAME;
using TsLibs;

#region Base Data
public class TIMEDUNGEON_BASE : NrTableData
{
	public byte			i8TimeDungeonUnique;
	public int			i32TimeDungeon_Title_TextKey;
	public int			i32TimeDungeon_Explain_TextKey;
	public string		strTimeDungeon_BGKey;
	public string		strTimeDungeon_ThumbMonstaerKey;
	public byte			i8TimeDungeon_MaxCount;

	public TIMEDUNGEON_BASE()
	{
		Init();
	}

	public void Init()
	{
		i8TimeDungeonUnique = 0;
		i32TimeDungeon_Title_TextKey = 0;
		i32TimeDungeon_Explain_TextKey = 0;
		strTimeDungeon_BGKey = string.Empty;
		strTimeDungeon_ThumbMonstaerKey = string.Empty;
		i8TimeDungeon_MaxCount = 0;
	}

	public override void SetData(TsDataReader.Row row)
	{
		// Resets every field first, so a column that is not read leaves a default value instead of
		// an earlier row's value.
		Init();

		// Column layout: unique, title text key, explain text key, background key, thumbnail
		// monster key, max count; six columns in all.
		int iCnt = 0;
		row.GetColumn(iCnt++, ref i8TimeDungeonUnique);
		row.GetColumn(iCnt++, out i32TimeDungeon_Title_TextKey);
		row.GetColumn(iCnt++, out i32TimeDungeon_Explain_TextKey);
		row.GetColumn(iCnt++, out strTimeDungeon_BGKey);
		row.GetColumn(iCnt++, out strTimeDungeon_ThumbMonstaerKey);
		row.GetColumn(iCnt++, ref i8TimeDungeon_MaxCount);
	}
}
#endregion

#region Detail Data
public class TIMEDUNGEON_DETAIL : NrTableData
{
	public byte i8TimeDungeonUnique;
	public byte	i8TimeDungeonLevel;

	public int i32TimeDungeonMonsterLevel;
	public byte	i8TimeDungeonBattleCount;
	public int i32TimeDungeonEcoNum;

	public int[] arri32TimeDungeonRewardItemUnique;
	public int[] arri32TimeDungeonRewardItemNum;

	public TIMEDUNGEON_DETAIL()
	{
		Init();
	}

	public void Init()
	{
		i8TimeDungeonUnique = 0;
		i8TimeDungeonLevel = 0;
		i32TimeDungeonMonsterLevel = 0;
		i8TimeDungeonBattleCount = 0;
		i32TimeDungeonEcoNum = 0;

		// Two reward slots; SetData reads exactly two pairs into them.
		arri32TimeDungeonRewardItemUnique = new int[2];
		arri32TimeDungeonRewardItemNum = new int[2];
	}

	public override void SetData(TsDataReader.Row row)
	{
		Init();

		// Column layout: unique, level, monster level, battle count, eco number, then two pairs of
		// reward item unique and count, for nine columns in all.
		int iCnt = 0;
		row.GetColumn(iCnt++, ref i8TimeDungeonUnique);
		row.GetColumn(iCnt++, ref i8TimeDungeonLevel);

		row.GetColumn(iCnt++, out i32TimeDungeonMonsterLevel);
		row.GetColumn(iCnt++, ref i8TimeDungeonBattleCount);
		row.GetColumn(iCnt++, out i32TimeDungeonEcoNum);

		for(int i = 0 ; i < 2 ; ++i)
		{
			row.GetColumn(iCnt++, out arri32TimeDungeonRewardItemUnique[i]);
			row.GetColumn(iCnt++, out arri32TimeDungeonRewardItemNum[i]);
		}
	}
}
#endregion

#region NDT File Parser
public class NrTable_TimeDungeon_Base : NrTableBase
{
	public	NrTable_TimeDungeon_Base():base(CDefinePath.TIMEDUNGEON_BASE_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		// Rows are added in file order, with no clearing or duplicate check here.
		foreach( TsDataReader.Row r in dr )
		{
			TIMEDUNGEON_BASE newData = new TIMEDUNGEON_BASE();
			newData.SetData(r);

			NrTSingleton<TimeDungeonManager>.Instance.AddTimeDungeonBaseData(newData);
		}
		return true;
	}
}

public class NrTable_TimeDungeon_Detail : NrTableBase
{
	public	NrTable_TimeDungeon_Detail():base(CDefinePath.TIMEDUNGEON_DETAIL_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		// Each detail row is handed over as parsed; any pairing with its base row by unique is
		// left to TimeDungeonManager.
		foreach( TsDataReader.Row r in dr )
		{
			TIMEDUNGEON_DETAIL newData = new TIMEDUNGEON_DETAIL();
			newData.SetData(r);

			NrTSingleton<TimeDungeonManager>.Instance.AddTimeDungeonDetailData(newData);
		}
		return true;
	}
}
#endregion

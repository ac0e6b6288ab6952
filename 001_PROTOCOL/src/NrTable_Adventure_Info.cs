/*
 * Reads adventure quest rows into the adventure manager, keyed by difficulty, and links each quest
 * to its neighbours in file order.
 */
using UnityEngine;
using TsLibs;

public class NrTable_Adventure_Info : NrTableBase
{
	public NrTable_Adventure_Info()
        : base(CDefinePath.s_strADVENTURE_INFO_URL)
	{

	}

    public override bool ParseDataFromNDT(TsDataReader DataReader)
    {
		NrTSingleton<AdventureManager>.Instance.ClearAdventureInfo();


        ADVENTURE_INFO pkAdvPrev = null;

		foreach(TsDataReader.Row row in DataReader)
		{
            ADVENTURE_INFO pkAdventureInfo = new ADVENTURE_INFO();
            pkAdventureInfo.SetData( row );

            // PrevQuest, Next Quest
            if (pkAdvPrev != null)
            {
                // Rows are chained in file order whatever their difficulty, for example rows A, B,
                // C give B prev A and next C; the first and last rows keep the values SetData gave
                // them.
                pkAdventureInfo.i32PrevQuestUnique = pkAdvPrev.i32QuestUnique;
                pkAdvPrev.i32NextQuestUnique = pkAdventureInfo.i32QuestUnique;
            }

            pkAdvPrev = pkAdventureInfo;

    		// The row's difficulty byte is cast to the adventure mode used as the key.
    		NrTSingleton<AdventureManager>.Instance.InsertAdventureInfo( (GAME.eADVENTURE_MODE)pkAdventureInfo.ui8Difficulty, pkAdventureInfo );
		}

		return true;
	}
}

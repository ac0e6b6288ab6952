/*
 * Reads the adventure star reward table into the adventure manager, clearing earlier rewards
 * first.
 */
using UnityEngine;
using TsLibs;

public class NrTable_Adventure_StarReward : NrTableBase
{
    public NrTable_Adventure_StarReward()
        : base(CDefinePath.s_strADVENTURE_STAR_REWARD_URL)
	{

	}

    public override bool ParseDataFromNDT(TsDataReader DataReader)
    {
		NrTSingleton<AdventureManager>.Instance.ClearAdventureStarReward();
        foreach (TsDataReader.Row row in DataReader)
		{
            ADVENTURE_STAR_REWARD pkReward = new ADVENTURE_STAR_REWARD();
            pkReward.SetData( row );
            // Each reward is stored under the difficulty byte cast to adventure mode.
            NrTSingleton<AdventureManager>.Instance.InsertAdventureStarReward( (GAME.eADVENTURE_MODE)pkReward.ui8Difficulty, pkReward );
		}

		return true;
	}
}

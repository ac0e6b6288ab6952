/*
 * Reads the adventure reward texture table into the adventure manager. It clears earlier entries
 * first, then inserts one record per row, and always returns true.
 */
using UnityEngine;
using TsLibs;

public class NrTable_Adventure_Reward_Texture : NrTableBase
{
    public NrTable_Adventure_Reward_Texture()
        : base(CDefinePath.s_strADVENTURE_STAR_REWARD_TEXTURE_URL)
	{

	}

    public override bool ParseDataFromNDT(TsDataReader _DataReader)
    {
		NrTSingleton<AdventureManager>.Instance.ClearAdventureRewardTexture();
        foreach (TsDataReader.Row row in _DataReader)
		{
            ADVENTURE_REWARD_TEXTURE pkReward = new ADVENTURE_REWARD_TEXTURE();
            pkReward.SetData( row );
            NrTSingleton<AdventureManager>.Instance.InsertAdventureRewardTexture( pkReward );
		}

		return true;
	}
}

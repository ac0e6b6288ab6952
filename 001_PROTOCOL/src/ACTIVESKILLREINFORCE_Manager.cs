/*
 * Keeps active-skill reinforce rows in a two-level lookup, first by group unique and then by item
 * skill level, filled row by row by the table loader through SetActiveSkillReinforceData.
 * AddActiveSkillReinforceData builds a level's entry from the level just below it.
 * GetActiveskillReinforceData finds an entry by scanning a group's values.
 * RealtimeLoadActiveSkillReinforce, also reached through Initialize, asks the table loader to read
 * the table only while the lookup is still empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class ACTIVESKILLREINFORCE_Manager : NrTSingleton<ACTIVESKILLREINFORCE_Manager>
{
    /// <summary>
    /// The outer key is nGroupUnique; the inner key is the row's nItemSkillLevel, or the
    /// SkillLevelIndex passed to AddActiveSkillReinforceData.
    /// </summary>
    private Dictionary<int, Dictionary<int, ACTIVESKILLREINFORCE>>      mHash_ActiveSkillReinforceData;	

    private ACTIVESKILLREINFORCE_Manager()
    {
        mHash_ActiveSkillReinforceData = new Dictionary<int, Dictionary<int, ACTIVESKILLREINFORCE>>();
    }

	public bool Initialize() 
	{
		RealtimeLoadActiveSkillReinforce();
        return true;
    }
	
	public void SetActiveSkillReinforceData(ACTIVESKILLREINFORCE ActiveskillReinforceData)
	{
        if (!mHash_ActiveSkillReinforceData.ContainsKey(ActiveskillReinforceData.nGroupUnique))
        {
            mHash_ActiveSkillReinforceData.Add(ActiveskillReinforceData.nGroupUnique, new Dictionary<int, ACTIVESKILLREINFORCE>()); 
        }

		// The first row seen for a group and level wins; later rows with the same pair are
		// dropped.
		if( mHash_ActiveSkillReinforceData[ActiveskillReinforceData.nGroupUnique].ContainsKey(ActiveskillReinforceData.nItemSkillLevel) )
			return;

		mHash_ActiveSkillReinforceData[ActiveskillReinforceData.nGroupUnique].Add(ActiveskillReinforceData.nItemSkillLevel, ActiveskillReinforceData );
	}

	public void AddActiveSkillReinforceData( ACTIVESKILLREINFORCE skillReinforceData, int SkillLevelIndex )
	{
		// Needs the entry one level below, so with SkillLevelIndex 3 a level-2 entry must exist or
		// the call does nothing.
		ACTIVESKILLREINFORCE temp = GetActiveskillReinforceData( skillReinforceData.nGroupUnique, (SkillLevelIndex - 1));

		if( temp != null )
		{
			ACTIVESKILLREINFORCE find = GetActiveskillReinforceData(skillReinforceData.nGroupUnique, SkillLevelIndex);

			ACTIVESKILLREINFORCE pTemp = new ACTIVESKILLREINFORCE();
			pTemp.Set( temp );

			pTemp.Add( SkillLevelIndex, skillReinforceData );

			if( find == null )
			{
				mHash_ActiveSkillReinforceData[skillReinforceData.nGroupUnique].Add(SkillLevelIndex, pTemp);
			}
			else
			{
				find.Set( pTemp );
			}

		}
	}

    public ACTIVESKILLREINFORCE GetActiveskillReinforceData(int GroupUnique, int ItemSkillLevel)
    {
        if (mHash_ActiveSkillReinforceData.ContainsKey(GroupUnique))
        {
            // Matches on each value's nItemSkillLevel field rather than the inner key and returns
            // the first hit, or null when the group or level is absent.
            foreach (KeyValuePair<int, ACTIVESKILLREINFORCE> temp in mHash_ActiveSkillReinforceData[GroupUnique])
            {
                ACTIVESKILLREINFORCE skillreinforceData = temp.Value;

                if ( skillreinforceData.nItemSkillLevel == ItemSkillLevel )
                {
                    return skillreinforceData;
                }
            }
        }
        
        return null;
    }

	public void RealtimeLoadActiveSkillReinforce()
	{
        if (mHash_ActiveSkillReinforceData.Count != 0)
            return;

		Debug.LogError( "realtime-RealtimeLoadActiveSkillReinforce" );
		NrTSingleton<TableDataLoad>.Instance.LoadTableData(NrTSingleton<BaseTableDefineManager>.Instance.Create_TableBase(E_BASETABLE_TYPE.ITEM_ACTIVESKILLREINFORCE));
	}
}

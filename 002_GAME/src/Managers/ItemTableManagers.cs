using System.Collections;

/// <summary>What breaking an item gives, by the item's quality level and rank (item_break table).</summary>
public class Item_Break_Manager
{
	private Item_Break_Manager()
	{
	}

	public ITEM_BREAK Get_RankData(int iQualityLevel, int iRank)
	{
		ICollection kRows = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<ITEM_BREAK>();
		if (kRows == null)
		{
			return null;
		}
		foreach (ITEM_BREAK kData in kRows)
		{
			if (kData.i32QualityLevel == iQualityLevel && kData.i32Rank == iRank)
			{
				return kData;
			}
		}
		return null;
	}
}

/// <summary>The option bonus (percent) of an item's make rank (make_rank table).</summary>
public class Item_Makerank_Manager
{
	private Item_Makerank_Manager()
	{
	}

	/// <summary>0 for a rank the table does not hold.</summary>
	public int GetItemAblility(byte byMakeRank)
	{
		ITEM_MAKERANK kData = NrTSingleton<NrBaseTableManager>.Instance.GetResource<ITEM_MAKERANK>(byMakeRank.ToString());
		return (kData == null) ? 0 : kData.m_nRate;
	}
}

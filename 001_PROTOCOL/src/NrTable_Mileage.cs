/*
 * Parses the gacha mileage and top reward tables. Each row becomes a GACHA_MILEAGE or
 * RANKING_REWARD object whose SetData reads columns in a fixed order, and the object is then
 * handed to ItemGachaManager. Neither parser clears earlier data before adding.
 */
using UnityEngine;

using TsLibs;
using GAME;

public class GACHA_MILEAGE:NrTableData
{
	public byte i8MileageIDX;
	public int	i32NeedMileagePoint;
	public int[] i32GetItemUnique;
	public int[] i32GetItemNum;

	public	GACHA_MILEAGE()
	{
		Init();
	}

	public void Init()
	{
		i8MileageIDX = 0;
		i32NeedMileagePoint = 0;

		i32GetItemUnique = new int[5];
		i32GetItemNum = new int[5];
	}

	public override void SetData(TsDataReader.Row row)
	{
		// Init allocates fresh reward arrays, so values from an earlier row never carry over.
		Init();

		// Column layout: mileage index, needed points, then five pairs of item unique and item
		// count, for 12 columns in all.
		int iCnt = 0;
		row.GetColumn(iCnt++, ref i8MileageIDX);
		row.GetColumn(iCnt++, out i32NeedMileagePoint);

		for(byte i = 0 ; i < 5; ++i) // 보상 갯수 :   5
		{
			row.GetColumn(iCnt++, out i32GetItemUnique[i]);
			row.GetColumn(iCnt++, out i32GetItemNum[i]);
		}
	}
}

public class RANKING_REWARD : NrTableData
{
	public byte i8MileageIDX;
	public int[] i32GetItemUnique;
	public int[] i32GetItemNum;

	public	RANKING_REWARD()
	{
		Init();
	}

	public void Init()
	{
		i8MileageIDX = 0;

		i32GetItemUnique = new int[5];
		i32GetItemNum = new int[5];
	}

	public override void SetData(TsDataReader.Row row)
	{
		Init();

		// Column layout: index, then five pairs of item unique and item count, for 11 columns in
		// all.
		int iCnt = 0;
		row.GetColumn(iCnt++, ref i8MileageIDX);

		for(byte i = 0 ; i < 5; ++i) // 보상 갯수 :   5
		{
			row.GetColumn(iCnt++, out i32GetItemUnique[i]);
			row.GetColumn(iCnt++, out i32GetItemNum[i]);
		}
	}
}

public class NrTable_Gacha_Mileage : NrTableBase
{
	public	NrTable_Gacha_Mileage():base(CDefinePath.GACHAMILEAGE_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		// Each row is added as read; nothing clears ItemGachaManager first, so parsing twice adds
		// the rows again.
		foreach( TsDataReader.Row r in dr )
		{
			GACHA_MILEAGE newData = new GACHA_MILEAGE();
			newData.SetData(r);

			NrTSingleton<ItemGachaManager>.Instance.AddGachaMileageData(newData);
		}
		return true;
	}
}

public class NrTable_Top_Reward : NrTableBase
{
	public	NrTable_Top_Reward():base(CDefinePath.TOP_REWARD_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach( TsDataReader.Row r in dr )
		{
			RANKING_REWARD newData = new RANKING_REWARD();
			newData.SetData(r);

			NrTSingleton<ItemGachaManager>.Instance.AddTopRewardData(newData);
		}
		return true;
	}
}

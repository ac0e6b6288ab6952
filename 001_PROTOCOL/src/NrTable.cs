/*
 * Loads the King's War data tables into the KingsWarManager singleton. Each class passes its table
 * path to the base constructor, and its ParseDataFromNDT override builds one record per row with
 * SetData and hands it to the manager. The appoint rank, potion and king buff loaders clear the
 * manager's matching list before their loop. The appoint rank and king buff loaders also sort that
 * list once all rows are in. Every override returns true whatever the row count, so an empty table
 * only adds nothing.
 */
using TsLibs;


public class NrTable_KingWar_Constant : NrTableBase
{
	public NrTable_KingWar_Constant()
		: base(CDefinePath.s_strKINGSWAR_CONSTANT_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		// Each row is passed in table order to SetKingsWarConstantData. Nothing is cleared first,
		// so how several rows combine is up to the manager.
		foreach (TsDataReader.Row dataRow in dr)
		{
            KINGSWAR_CONSTANT kConstantData1 = new KINGSWAR_CONSTANT();
            kConstantData1.SetData(dataRow);
            NrTSingleton<KingsWarManager>.Instance.SetKingsWarConstantData(kConstantData1);
		}

		// True is returned even when the reader yielded no rows.
		return true;
	}
}

public class NrTable_KingsWar_Grade_Data : NrTableBase
{
	public NrTable_KingsWar_Grade_Data()
		: base(CDefinePath.s_strKINGSWAR_GRADE_DATA_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row dataRow in dr)
		{
			KINGSWAR_GRADE_DATA kGradeData = new KINGSWAR_GRADE_DATA();
			kGradeData.SetData(dataRow);

			// Grade rows are stored one at a time with no clear beforehand, unlike the appoint
			// rank table below.
			NrTSingleton<KingsWarManager>.Instance.SetKingsWarGradeData(kGradeData);
		}

		return true;
	}
}

public class NrTable_KingsWar_Link_Data : NrTableBase
{
	public NrTable_KingsWar_Link_Data()
		: base(CDefinePath.s_strKINGSWAR_LINK_DATA_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row dataRow in dr)
		{
            KingsWar_Link_Data kLinkData = new KingsWar_Link_Data();
            kLinkData.SetData(dataRow);

			// Link rows go to the same manager method name as the detail table below. The two
			// calls differ only in the type of the record they pass.
			NrTSingleton<KingsWarManager>.Instance.SetKingsWarCaslteInfo(kLinkData);
		}
        
		return true;
	}
}

public class NrTable_KingWar_Detail_Data : NrTableBase
{
	public NrTable_KingWar_Detail_Data()
		: base(CDefinePath.s_strKINGSWAR_DETAIL_DATA_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row dataRow in dr)
		{
			KINGSWAR_DETAIL_DATA kDetailData = new KINGSWAR_DETAIL_DATA();
			kDetailData.SetData(dataRow);

			NrTSingleton<KingsWarManager>.Instance.SetKingsWarCaslteInfo(kDetailData);
		}
        
		return true;
	}
}

public class NrTable_KingWar_Appoint_Rank_Data : NrTableBase
{
	public NrTable_KingWar_Appoint_Rank_Data()
		: base(CDefinePath.s_strKINGSWAR_TITLE_DATA_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		// Clearing before the loop means that parsing this table again replaces the rank list
		// instead of appending a second copy of every row.
		NrTSingleton<KingsWarManager>.Instance.ClearKingsWarAppointRankInfo();

		foreach (TsDataReader.Row dataRow in dr)
		{
			KingsWar_Appoint_Rank_Data kAppointRankData = new KingsWar_Appoint_Rank_Data();
			kAppointRankData.SetData(dataRow);

			NrTSingleton<KingsWarManager>.Instance.SetKingsWarAppointRankInfo(kAppointRankData);
		}

		// The sort runs once after the last row is added rather than after each insertion, so the
		// list is only in sorted order once this call returns.
		NrTSingleton<KingsWarManager>.Instance.AppointRankListSort();

		return true;
	}
}

public class NrTable_KingWar_Potion_Data : NrTableBase
{
	public NrTable_KingWar_Potion_Data()
		: base(CDefinePath.s_strKINGSWAR_POTION_DATA_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		// Emptying the potion list first makes a reload replace the earlier potion entries instead
		// of adding to them.
		NrTSingleton<KingsWarManager>.Instance.ClearPotionData();

		foreach (TsDataReader.Row dataRow in dr)
		{
			KINGSWAR_POTION_DATA kPotionData = new KINGSWAR_POTION_DATA();
			kPotionData.SetData(dataRow);

			NrTSingleton<KingsWarManager>.Instance.AddPotionData(kPotionData);
		}

		return true;
	}
}

public class NrTable_KingWar_Kingbuff_Data : NrTableBase
{
	public NrTable_KingWar_Kingbuff_Data()
		: base(CDefinePath.s_strKINGSWAR_KINGBUFF_DATA_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		// The king buff list is emptied before loading for the same reason as the potion list.
		NrTSingleton<KingsWarManager>.Instance.ClearKingBuffDataList();

		foreach (TsDataReader.Row dataRow in dr)
		{
			KingsWar_KingBuff_Data kKingBuffData = new KingsWar_KingBuff_Data();
			kKingBuffData.SetData(dataRow);

			NrTSingleton<KingsWarManager>.Instance.AddKingBuffDataList(kKingBuffData);
		}

		// Sorting happens after all rows are added, as with the appoint rank list.
		NrTSingleton<KingsWarManager>.Instance.KingBuffDataSort();

		return true;
	}
}

public class NrTable_KingWar_Award_Data : NrTableBase
{
	public NrTable_KingWar_Award_Data()
		: base(CDefinePath.s_strKINGSWAR_AWARD_DATA_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		// Award rows are added without clearing first, unlike the potion and king buff lists.
		foreach (TsDataReader.Row dataRow in dr)
		{
			KINGSWAR_AWARD_DATA kAwardData = new KINGSWAR_AWARD_DATA();
			kAwardData.SetData(dataRow);

			NrTSingleton<KingsWarManager>.Instance.AddAwardData(kAwardData);
		}

		return true;
	}
}

public class NrTable_KingWar_Buff_Data : NrTableBase
{
	/// <summary>
	/// Maps the buff code strings stored in the table to eKINGSWAR_POSITION_BUFF_TYPE values. The
	/// constructor fills it, and each parse reads it.
	/// </summary>
	private NkValueParse<eKINGSWAR_POSITION_BUFF_TYPE> m_CodeParser = new NkValueParse<eKINGSWAR_POSITION_BUFF_TYPE>();

	public NrTable_KingWar_Buff_Data()
		: base(CDefinePath.s_strKINGSWAR_BUFF_DATA_URL)
	{
		// All four codes are registered in the constructor, so the map is complete before any
		// ParseDataFromNDT call uses GetValue.
		m_CodeParser.InsertCodeValue("INCREASE_ATT_DEF_P", eKINGSWAR_POSITION_BUFF_TYPE.KINGWAR_POSITION_INCREASE_ATT_DEF);
		m_CodeParser.InsertCodeValue("INCREASE_ITEM_P", eKINGSWAR_POSITION_BUFF_TYPE.KINGWAR_POSITION_INCREASE_ITEM);
		m_CodeParser.InsertCodeValue("INCREASE_EXP_P", eKINGSWAR_POSITION_BUFF_TYPE.KINGWAR_POSITION_INCREASE_EXP);
		m_CodeParser.InsertCodeValue("INCREASE_GOLD_P", eKINGSWAR_POSITION_BUFF_TYPE.KINGWAR_POSITION_INCREASE_GOLD);
	}

	public override bool ParseDataFromNDT(TsDataReader _DataReader)
	{
		foreach (TsDataReader.Row dataRow in _DataReader)
		{
			KINGSWAR_BUFF_DATA BuffData = new KINGSWAR_BUFF_DATA();
			BuffData.SetData(dataRow);

			// The enum is derived from strBuffType after SetData has run on the row. For example,
			// a row carrying "INCREASE_GOLD_P" gets KINGWAR_POSITION_INCREASE_GOLD before it is
			// passed to AddBuffData.
			BuffData.eBuffType = m_CodeParser.GetValue(BuffData.strBuffType);

			NrTSingleton<KingsWarManager>.Instance.AddBuffData(BuffData);
		}

		return true;
	}
}

/*
 * Loads several soldier data tables and keeps them in singleton stores. Each loader passes a table
 * path to its base constructor. Its ParseDataFromNDT either fills a new data object from each row
 * through SetData, or hands the whole reader to the base ParseDataFromNDT_ForHelper. Several
 * loaders also register each row with NrBaseTableManager. TableSolLimitBreak keeps rows in a list
 * searched by index, TableSoldierGridSave keys rows by a batch mode taken from the title text, and
 * CSoldierNatureUpdateData groups rows per character kind in load order, so each store answers
 * only from rows added before the query.
 */
using UnityEngine;
using System.Collections.Generic;
using TsLibs;

//==========================================================================//
public class NrTableSolGuide : NrTableBase
{
	
	public NrTableSolGuide () : base (CDefinePath.CHARKIND_SOLGUIDE_URL)
	{
	}	
	
	/// <summary>
	/// The character kind and the arena hero ATB are filled after SetData because they come from
	/// the string columns just read, not from their own columns. The same object then goes to both
	/// the guide manager and NrBaseTableManager.
	/// </summary>
	public override bool ParseDataFromNDT (TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			SOL_GUIDE data = new SOL_GUIDE ();
			data.SetData (row);
			
			data.m_i32CharKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode (data.m_strCharCode);
			data.m_i64ArenaHeroATB = NrTSingleton<NkATB_Manager>.Instance.ParseArenaHeroATB (data.m_strArenaHeroATB);
			
			NrTSingleton<NrTableSolGuideManager>.Instance.AddSolGuide (data);
			NrTSingleton<NrBaseTableManager>.Instance.SetData (data);
		}
	
		// Returns true however many rows were read, so an empty table still counts as a successful
		// load.
		return true;
	}
}
//==========================================================================//

//	년월일		:	2012/06/18
//	내용		:	용병 한계 돌파 정보 및 쿼리

//==========================================================================//

//	테이블 파일 읽기
//==========================================================================//
public class SolLimitBreakInfo : NrTableBase
{
	public SolLimitBreakInfo () : base (CDefinePath.SOLDIER_LIMIT_BREAK)
	{
	}

	public override bool ParseDataFromNDT (TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			SolLimitBreakData data = new SolLimitBreakData();
			data.SetData (row);
			// Rows are appended in file order with no duplicate check, and GetInfoByIDX and
			// GetMaxLevel below depend on this list.
			NrTSingleton<TableSolLimitBreak>.Instance.AddData (data);
		}
	
		return true;
	}
}
//==========================================================================//

//	테이블 데이터
//==========================================================================//
public class SolLimitBreakData : NrTableData
{
	/// <summary>
	/// Filled from the table by SetData and exposed only through the getters below.
	/// </summary>
	private int m_i32IDX = 0;
	private long m_i64NeedGold = 0;			//	필요 골드량
	private int m_i32NeedItemUnique = 0;	//	필요 아이템 유니크
	private int m_i32NeedItemNum = 0;		//	필요 아이템 갯수
	private int m_i32UseSolKind = 0;
	private int m_i32PlusMaxLevel = 0;		//	플러스 가능 레벨

	//==========================================================//
	public SolLimitBreakData()
	{
		Init();
	}
	
	//==========================================================//
	public void Init()
	{
		m_i32IDX = 0;
		m_i64NeedGold = 0;
		m_i32NeedItemUnique = 0;
		m_i32NeedItemNum = 0;
		m_i32UseSolKind = 0;
		m_i32PlusMaxLevel = 0;
	}
	
	//==========================================================//
	public override void SetData (TsDataReader.Row row)
	{
		// m_i64NeedGold is read by ref rather than out, so it takes in whatever value it holds.
		// Init zeroes every field first, so each row starts from the same state.
		Init ();
		
		// Columns are read by position: index, gold, item unique, item count, soldier kind, plus
		// level. Reordering the table's columns means reordering these calls.
		int i = 0;
		row.GetColumn (i++, out m_i32IDX);
		row.GetColumn (i++, ref m_i64NeedGold);
		row.GetColumn (i++, out m_i32NeedItemUnique);
		row.GetColumn (i++, out m_i32NeedItemNum);
		row.GetColumn (i++, out m_i32UseSolKind);
		row.GetColumn (i++, out m_i32PlusMaxLevel);
	}
	
	//==========================================================//
	public int GetIDX()						{	return m_i32IDX;}
	public long GetNeedGold()				{	return m_i64NeedGold;}
	public int GetNeedItemUnique()			{	return m_i32NeedItemUnique;}
	public int GetNeedItemNum()				{	return m_i32NeedItemNum;}
	public int GetUseSolKind()				{	return m_i32UseSolKind;}
	/// <summary>
	/// Returns m_i32PlusMaxLevel.
	/// </summary>
	public int GetPluseMaxLevel()			{	return m_i32PlusMaxLevel;}
}
//==========================================================================//

//	테이블 관리 싱글톤
//==========================================================================//
public class TableSolLimitBreak : NrTSingleton<TableSolLimitBreak>
{
	private List<SolLimitBreakData> m_SolLimitBreakDataList = new List<SolLimitBreakData>();
	
	//==========================================================//
	private TableSolLimitBreak()
	{
		
	}
	
	//==========================================================//
	private void Init()
	{
	}

	//==========================================================//
	public void AddData (SolLimitBreakData Data)
	{
		m_SolLimitBreakDataList.Add (Data);
	}
	
	//==========================================================//
	public SolLimitBreakData GetInfoByIDX (int iIDX)
	{
		// Linear search in load order: if two rows share an index, the first one loaded is
		// returned. Returns null when no row matches, so callers must check.
		for (int i=0; i<m_SolLimitBreakDataList.Count; ++i)
		{
			if (m_SolLimitBreakDataList[i].GetIDX () == iIDX)
				return m_SolLimitBreakDataList[i];
		}
		
		return null;
	}
	
	//==========================================================//
	public int GetMaxLevel()
	{
		
		// Returns the number of loaded rows, not the largest index or any PlusMaxLevel value. With
		// five rows whose indexes are 1, 2, 3, 10 and 11, this returns 5.
		return m_SolLimitBreakDataList.Count;
	}

}
//==========================================================================//

//	년월일		:	2012/03/15
//	내용		:	초월, 각성 관련 정보 테이블 읽기.
//	코멘트		:	각성 시 필요한 재료에 대한 정보 관리.
public class NrTableTranscendence_Cost : NrTableBase
{	
	public NrTableTranscendence_Cost () : base (CDefinePath.TRANSCENDENCE_COST_URL)
	{
	}	
	
	/// <summary>
	/// Every row goes to NrTableTranscendenceManager as a cost entry and is also registered with
	/// NrBaseTableManager. Like the loaders above, it returns true even for an empty table.
	/// </summary>
	public override bool ParseDataFromNDT (TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			TRANSCENDENCE_COST data = new TRANSCENDENCE_COST ();
			data.SetData (row);
			
			NrTSingleton<NrTableTranscendenceManager>.Instance.AddTranscendenceCost (data);
			NrTSingleton<NrBaseTableManager>.Instance.SetData (data);
		}
	
		return true;
	}
}

//	년월일		:	2012/03/15
//	내용		:	초월, 각성 관련 정보 테이블 읽기.
//	코멘트		:	각성 시 능력치 상승률 해당하는 항목 관리.
public class NrTableTranscendence_Rate : NrTableBase
{	
	public NrTableTranscendence_Rate () : base (CDefinePath.TRANSCENDENCE_RATE_URL)
	{
	}	
	
	public override bool ParseDataFromNDT (TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			TRANSCENDENCE_RATE data = new TRANSCENDENCE_RATE ();
			data.SetData (row);
			
			// Same pattern as the cost loader, but each row is stored as a rate entry.
			NrTSingleton<NrTableTranscendenceManager>.Instance.AddTranscendenceRate (data);
			NrTSingleton<NrBaseTableManager>.Instance.SetData (data);
		}
	
		return true;
	}
}

//	년월일		:	2012/03/15
//	내용		:	초월, 각성 관련 정보 테이블 읽기.
//	코멘트		:	각성 시 병사 관련 정보 해당하는 항목 관리.
public class NrTableTranscendence_Sol : NrTableBase
{	
	public NrTableTranscendence_Sol () : base (CDefinePath.TRANSCENDENCE_SOL_URL)
	{
	}	
	
	public override bool ParseDataFromNDT (TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			TRANSCENDENCE_SOL data = new TRANSCENDENCE_SOL ();
			data.SetData (row);
			
			// Same pattern again, with each row stored as a soldier entry.
			NrTSingleton<NrTableTranscendenceManager>.Instance.AddTranscendenceSol (data);
			NrTSingleton<NrBaseTableManager>.Instance.SetData (data);
		}
	
		return true;
	}
}

//	년월일		:	2012/03/15
//	내용		:	초월, 각성 관련 정보 테이블 읽기.
//	코멘트		:	각성 시 실패할경우 지급 관련 정보 해당하는 항목 관리.
public class NrTableTranscendence_FailReward : NrTableBase
{	
	public NrTableTranscendence_FailReward () : base (CDefinePath.TRANSCENDENCE_FAILREWARD_URL)
	{
	}	
	
	public override bool ParseDataFromNDT (TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			TRANSCENDENCE_FAILREWARD data = new TRANSCENDENCE_FAILREWARD ();
			data.SetData (row);
			
			// Same pattern again, with each row stored as a fail-reward entry.
			NrTSingleton<NrTableTranscendenceManager>.Instance.AddTranscendenceFailReward (data);
			NrTSingleton<NrBaseTableManager>.Instance.SetData (data);
		}
	
		return true;
	}
}

public class NrTable_SolWarehouseInfo : NrTableBase
{
    public NrTable_SolWarehouseInfo() : base(CDefinePath.SOLWAREHOUSE_URL)
    {
    }

    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        // The generic base helper does all the row reading for SolWarehouseInfo, so this class
        // only supplies the path and the row type.
        return base.ParseDataFromNDT_ForHelper<SolWarehouseInfo>(dr);
    }
}

public class NkTableSoldierEvolutionExp : NrTableBase
{
    public NkTableSoldierEvolutionExp() : base(CDefinePath.SOLDIER_EVOLUTIONEXP_URL)
    {

    }

    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        // Same delegation as the warehouse loader, with Evolution_EXP as the row type.
        return base.ParseDataFromNDT_ForHelper<Evolution_EXP>(dr);
    }
}

//	테이블 파일 읽기
//==========================================================================//
public class SoldierGridSaveInfo : NrTableBase
{
    public SoldierGridSaveInfo() : base(CDefinePath.SOLDIER_GRID_SAVE_DATA)
    {
    }

    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        foreach (TsDataReader.Row row in dr)
        {
            SoldierGridSaveData data = new SoldierGridSaveData();
            data.SetData(row);
            // Rows are stored only in TableSoldierGridSave, not in NrBaseTableManager as some
            // other loaders here do.
            NrTSingleton<TableSoldierGridSave>.Instance.AddSoldierGridSaveData(data);
        }

        return true;
    }
}
//==========================================================================//

//	테이블 데이터
//==========================================================================//
public class SoldierGridSaveData : NrTableData
{
    /// <summary>
    /// Public fields read directly by TableSoldierGridSave; SetData fills them in the column order
    /// below.
    /// </summary>
    public int m_iIDX = 0;
    public string m_strTextKey = string.Empty;
    public string m_strTitleText = string.Empty;
    public int m_iSolBatchMaxCount = 0;

    //==========================================================//
    public SoldierGridSaveData()
    {
        Init();
    }

    //==========================================================//
    public void Init()
    {
        m_iIDX = 0;
        m_strTextKey = string.Empty;
        m_strTitleText = string.Empty;
        m_iSolBatchMaxCount = 0;
    }

    //==========================================================//
    public override void SetData(TsDataReader.Row row)
    {
        Init();

        int i = 0;
        row.GetColumn(i++, out m_iIDX);
        row.GetColumn(i++, out m_strTextKey);
        row.GetColumn(i++, out m_strTitleText);
        // The four columns are read in order: index, text key, title text, maximum batch count.
        row.GetColumn(i++, out m_iSolBatchMaxCount);
    }
}
//==========================================================================//

//	테이블 관리 싱글톤
//==========================================================================//
public class TableSoldierGridSave : NrTSingleton<TableSoldierGridSave>
{
    static Dictionary<string, int> so;
    /// <summary>
    /// Keyed by batch mode rather than by m_iIDX, so the index lookups below must scan the whole
    /// dictionary.
    /// </summary>
    private Dictionary<eSOLDIER_BATCH_MODE, SoldierGridSaveData> m_dicSoldierGridSaveInfo = new Dictionary<eSOLDIER_BATCH_MODE, SoldierGridSaveData>();

    //==========================================================//
    private TableSoldierGridSave()
    {

    }

    //==========================================================//
    private void Init()
    {
    }

    //==========================================================//
    public void AddSoldierGridSaveData(SoldierGridSaveData Data)
    {
        // The key comes from the title text, not the index. Every title that TypeReplace doesn't
        // recognise maps to MODE_NONE.
        eSOLDIER_BATCH_MODE eBatch_Mode = TypeReplace(Data.m_strTitleText);

        // A second row with the same mode is dropped silently, so the first one loaded wins. All
        // rows with unrecognised titles share MODE_NONE, so only the first of them is kept.
        if (!m_dicSoldierGridSaveInfo.ContainsKey(eBatch_Mode))
        {
            m_dicSoldierGridSaveInfo.Add(eBatch_Mode, Data);
        }
    }

    //==========================================================//
    public SoldierGridSaveData GetSoldierGridSaveDataValueByIDX(int iIDX)
    {
        // If no row matches, this returns a fresh object with m_iIDX 0 and empty strings rather
        // than null. Callers can only spot a missing row by those default values.
        foreach (SoldierGridSaveData kTable in m_dicSoldierGridSaveInfo.Values)
        {
            if (kTable.m_iIDX == iIDX)
                return kTable;
        }

        return new SoldierGridSaveData();
    }

    //==========================================================//
    public eSOLDIER_BATCH_MODE GetSoldierGridSaveDataKeyByIDX(int iIDX)
    {
        foreach (KeyValuePair<eSOLDIER_BATCH_MODE, SoldierGridSaveData> kTable in m_dicSoldierGridSaveInfo)
        {
            if (kTable.Value.m_iIDX == iIDX)
                return kTable.Key;
        }

        // MODE_NONE means "not found" here, but it is also the key that rows with unrecognised
        // titles are stored under.
        return eSOLDIER_BATCH_MODE.MODE_NONE;
    }

    //==========================================================//
    public SoldierGridSaveData GetSoldierGridSaveDataValueByBatchMode(eSOLDIER_BATCH_MODE eBatch_Mode)
    {
        if (m_dicSoldierGridSaveInfo.ContainsKey(eBatch_Mode))
        {
            // Indexes the dictionary after ContainsKey, so a missing mode falls through to the
            // default object below instead of throwing.
            return m_dicSoldierGridSaveInfo[eBatch_Mode];
        }

        return new SoldierGridSaveData();
    }

    //==========================================================//
    public int GetBatchModeTypeCount()
    {
        // Counts distinct modes stored. It includes MODE_NONE if any loaded row had an
        // unrecognised title.
        return m_dicSoldierGridSaveInfo.Count;
    }

    //==========================================================//
    private eSOLDIER_BATCH_MODE TypeReplace( string strTitleText )
    {
        // Stays MODE_NONE unless the title matches one of the cases below exactly. The match is
        // case-sensitive, spaces included, so a title edited in the table will silently map to
        // MODE_NONE.
        eSOLDIER_BATCH_MODE eBatch_Mode = eSOLDIER_BATCH_MODE.MODE_NONE;

        switch( strTitleText )
        {
            case "출진":
                eBatch_Mode = eSOLDIER_BATCH_MODE.MODE_PLUNDER;
                break;
            case "신화레이드":
                eBatch_Mode = eSOLDIER_BATCH_MODE.MODE_MYTHRAID;
                break;
            case "혼돈의 탑":
                eBatch_Mode = eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER;
                break;
            case "혼돈의 심연":
                eBatch_Mode = eSOLDIER_BATCH_MODE.MODE_GUILDBOSS_MAKEUP;
                break;
            case "현상금 사냥":
                eBatch_Mode = eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING;
                break;
            case "차원의 틈":
                eBatch_Mode = eSOLDIER_BATCH_MODE.MODE_DAILYDUNGEON;
                break;
            case "유적 탐사":
                eBatch_Mode = eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION;
                break;
            case "광산":
                eBatch_Mode = eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP;
                break;
            case "신비의 고대 던전":
                eBatch_Mode = eSOLDIER_BATCH_MODE.MODE_TIMEDUNGEON;
                break;
            default:
                break;
        }

        return eBatch_Mode;
    }

}
//==========================================================================//

// 병사 성향 강화 데이터
/**
 * @class CSoldierNatureUpdateData
 * @ingroup client
*/
//==========================================================================//
public class CSoldierNatureUpdateData : NrTSingleton<CSoldierNatureUpdateData>
{
	// 캐릭터별 딕셔너리
/**
* @var m_DataDic
* @ingroup client
*/
	Dictionary<int, List<SOLDIER_NATUREUPDATE_DATA>> m_DataDic = new Dictionary<int, List<SOLDIER_NATUREUPDATE_DATA>>();
	
	//==========================================================//
	private CSoldierNatureUpdateData()
    {

	}

	// 데이터 추가
    //==========================================================//
	public void AddData( SOLDIER_NATUREUPDATE_DATA Data )
	{
		// For rows with a non-zero immortal slot, the slot number replaces the character kind. The
		// passed object itself is changed, and later lookups must use the slot number as the kind.
		if (Data.m_i32ImmortalSlot != 0)
		{
			Data.m_i32CharKind = Data.m_i32ImmortalSlot;
		}

		// Rows for a kind are appended in load order, and GetDataValue relies on that order.
		if (m_DataDic.ContainsKey(Data.m_i32CharKind))
		{
			m_DataDic[Data.m_i32CharKind].Add(Data);
		}
		else
		{
			List<SOLDIER_NATUREUPDATE_DATA> dataList = new List<SOLDIER_NATUREUPDATE_DATA>();
			dataList.Add(Data);
			m_DataDic.Add(Data.m_i32CharKind, dataList);
		}
	}
		
	// DataDic의 i32CharKind에서 i32SlotID , i32NatureLevel 의 Value(강화치)를 리턴해준다
    //==========================================================//
	public int GetDataValue( int i32CharKind, int i32SlotID, int i32NatureLevel )
	{
		// Adds up m_i32Value over this slot's rows in load order, stopping after the first row
		// whose level matches. For example, slot 1 with levels 1, 2, 3 and values 10, 20, 30 gives
		// 30 for level 2. If no row has the level, all rows are summed, so level 5 gives 60.
		// Returns 0 for an unknown kind or slot.
		int i32Value = 0;

		if( m_DataDic.ContainsKey( i32CharKind ) )
		{
			List<SOLDIER_NATUREUPDATE_DATA> dataList = m_DataDic[i32CharKind];
			for(int i = 0;i < dataList.Count;++i)
			{
				if(dataList[i].m_i32SlotID != i32SlotID)
					continue;
				
				i32Value += dataList[i].m_i32Value;
				if(dataList[i].m_i32NatureLevel == i32NatureLevel)
					break;
			}
		}
		return i32Value;
	}
	
	// i32CharKind의 i32SlotID의 i32NatureLevel 데이터를 리턴한다.
    //==========================================================//
	public SOLDIER_NATUREUPDATE_DATA GetData( int i32CharKind, int i32SlotID, int i32NatureLevel )
	{
		// Needs an exact match on both slot and level. Returns the first such row, or null when
		// the kind or the pair is missing.
		if( m_DataDic.ContainsKey( i32CharKind ) )
		{
			List<SOLDIER_NATUREUPDATE_DATA> dataList = m_DataDic[i32CharKind];
			for(int i = 0;i < dataList.Count;++i)
			{
				if(dataList[i].m_i32SlotID == i32SlotID && dataList[i].m_i32NatureLevel == i32NatureLevel)
					return dataList[i];
			}
		}
		return null;
	}
	
	// i32CharKind 의 i32SlotID 에 해당하는 최대 강화치를 갖고온다.
    //==========================================================//
	public int GetMaxLevel( int i32CharKind, int i32SlotID )
	{
		// Counts this slot's rows rather than reading any level value. The result equals the
		// highest level only if levels 1 to n each appear once.
		int i32Max = 0;
		if( m_DataDic.ContainsKey( i32CharKind ) )
		{
			List<SOLDIER_NATUREUPDATE_DATA> dataList = m_DataDic[i32CharKind];
			for(int i = 0;i < dataList.Count;++i)
			{
				if(dataList[i].m_i32SlotID == i32SlotID) i32Max++;
			}
		}
		return i32Max;
	}
	// i32CharKind 의 DataCount 를 갖고온다.
    //==========================================================//
	public int GetMaxLevel(int _i32CharKind)
	{
		// Counts all rows for the kind across every slot, unlike the overload above, which counts
		// one slot.
		if( false == m_DataDic.ContainsKey(_i32CharKind) ) 
			return 0;

		return m_DataDic[_i32CharKind].Count;
	}
}

// 병사 성향 강화 테이블 파일 읽기

/**
 * @class NrTableSoldierNatureUpdateInfo
 * @ingroup client
*/
//==========================================================================//
public class NrTableSoldierNatureUpdateInfo : NrTableBase
{

	// --------------------------------------------
	public NrTableSoldierNatureUpdateInfo () : base (CDefinePath.SOLDIER_NATUREUPDATE_INFO_URL)
	{		

	}		
	// --------------------------------------------
	public override bool ParseDataFromNDT (TsDataReader dr)
	{ 		
		foreach (TsDataReader.Row row in dr)
		{
			SOLDIER_NATUREUPDATE_DATA data = new SOLDIER_NATUREUPDATE_DATA ();						
			data.SetData (row);			

			// Rows go only to CSoldierNatureUpdateData, where AddData may replace the character
			// kind with the immortal slot.
			NrTSingleton<CSoldierNatureUpdateData>.Instance.AddData(data);
		}
	
		return true;
	}
}

// 병사 성향 강화 테이블 데이터
/**
 * @class SOLDIER_NATUREUPDATE_DATA
 * @ingroup client
*/
//==========================================================================//
public class SOLDIER_NATUREUPDATE_DATA : NrTableData
{
	/// <summary>
	/// Public fields read directly by CSoldierNatureUpdateData.
	/// </summary>
	public int m_i32CharKind;		// 캐릭터 번호
	public int m_i32ImmortalSlot;	// 불멸인 경우 해당 슬롯이 몇번 캐릭터의 번호인지, 아니면 0
	
	public int m_i32SlotID;			// 슬롯 ID
	public int m_i32NatureLevel;	// 해당 슬롯에 대한 강화 단계
	public int m_i32Value;			// 수치 값
	public int m_i32NeedGold;		// 강화에 필요한 골드
	public int m_i32NeedItem;		// 가능시 주게 되는 소비아이템의 번호, 0이면 없음
	public int m_i32NeedItemNum;	// 해당 개수 만큼 지불

	public SOLDIER_NATUREUPDATE_DATA ()
	{
		Init ();
	}
	
	public void Init ()
	{
		m_i32CharKind	= 0;
		m_i32ImmortalSlot	= 0;
		m_i32SlotID	= 0;
		m_i32NatureLevel	= 0;
		m_i32Value	= 0;
		m_i32NeedGold	= 0;
		m_i32NeedItem	= 0;
		m_i32NeedItemNum	= 0;
	}
	
	public override void SetData (TsDataReader.Row row)
	{
		// Columns are read by position: kind, immortal slot, slot, level, value, gold, item, item
		// count.
		Init ();
		
		int i = 0;
		string temp = string.Empty;
		row.GetColumn (i++, out m_i32CharKind);
		row.GetColumn (i++, out m_i32ImmortalSlot);
		row.GetColumn (i++, out m_i32SlotID);
		row.GetColumn (i++, out m_i32NatureLevel);
		row.GetColumn (i++, out m_i32Value);
		row.GetColumn (i++, out m_i32NeedGold);
		row.GetColumn (i++, out m_i32NeedItem);
		row.GetColumn (i++, out m_i32NeedItemNum);
	}

}

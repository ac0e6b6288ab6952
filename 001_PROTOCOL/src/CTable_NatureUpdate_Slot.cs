/*
 * Loads the nature update slot table and serves its rows by key.
 * NrTableSoldierNatureUpdateSlotInfo reads each row into a SOLDIER_NATUREUPDATE_SLOT_DATA, whose
 * SetData reads the columns in a fixed order and turns the nature code text into an enum value. It
 * then hands the row to the CSoldierNatureUpdateSlotData singleton. The singleton groups rows into
 * per-key lists in row order, keyed by the immortal slot value when that is nonzero and by the
 * char kind otherwise. Lookups return a key's whole list, one entry by slot ID, or entry counts.
 */
using System.Collections.Generic;

//====================================================================================
// 능력치 변환 테이블 데이터 
//====================================================================================
public class CSoldierNatureUpdateSlotData : NrTSingleton<CSoldierNatureUpdateSlotData>
{
    /// <summary>
    /// The key is the value AddData leaves in m_i32CharKind; each list holds that key's entries in
    /// the order they were added, duplicates included.
    /// </summary>
    private Dictionary<int, List<SOLDIER_NATUREUPDATE_SLOT_DATA>>		m_DataDic;

	//=======================================================================================
	// public
	//=======================================================================================
	private CSoldierNatureUpdateSlotData()
	{
        m_DataDic = new Dictionary<int, List<SOLDIER_NATUREUPDATE_SLOT_DATA>>();
	}

    public void AddData(SOLDIER_NATUREUPDATE_SLOT_DATA Data)
    {
        // A nonzero immortal slot overwrites the char kind on the row object itself, so the row is
        // stored and later found under that value; e.g. CharKind 5 with ImmortalSlot 900 goes into
        // list 900, not list 5.
        if (Data.m_i32ImmortalSlot != 0) Data.m_i32CharKind = Data.m_i32ImmortalSlot;

        if (m_DataDic.ContainsKey(Data.m_i32CharKind))
            m_DataDic[Data.m_i32CharKind].Add(Data);
        else
        {
            List<SOLDIER_NATUREUPDATE_SLOT_DATA> dataList = new List<SOLDIER_NATUREUPDATE_SLOT_DATA>();
            dataList.Add(Data);
            m_DataDic.Add(Data.m_i32CharKind, dataList);
        }
    }

    /// <summary>
    /// Returns the stored list itself, not a copy, so changes made by the caller change the table;
    /// returns null when the key has no rows.
    /// </summary>
    public List<SOLDIER_NATUREUPDATE_SLOT_DATA> GetDataList(int i32CharKind)
    {
        if (m_DataDic.ContainsKey(i32CharKind))
            return m_DataDic[i32CharKind];

        return null;
    }

    /// <summary>
    /// Linear search of the key's list that returns the first entry with a matching slot ID, or
    /// null if either the key or the slot is absent.
    /// </summary>
    public SOLDIER_NATUREUPDATE_SLOT_DATA GetData(int i32CharKind, int i32SlotID)
    {
        if (m_DataDic.ContainsKey(i32CharKind))
        {
            List<SOLDIER_NATUREUPDATE_SLOT_DATA> dataList = m_DataDic[i32CharKind];
            for (int i = 0; i < dataList.Count; ++i)
            {
                if (dataList[i].m_i32SlotID == i32SlotID)
                    return dataList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Counts every entry for the key, slot ID 99 included; an unknown key gives 0.
    /// </summary>
    public int GetSlotMax(int i32CharKind)
    {
        int i32Max = 0;
        if (m_DataDic.ContainsKey(i32CharKind))
            i32Max = m_DataDic[i32CharKind].Count;

        return i32Max;
    }

    /// <summary>
    /// Same count but skipping entries whose slot ID is 99: slot IDs 1, 2, 3, 99 give 3 here and 4
    /// from GetSlotMax.
    /// </summary>
    public int GetMaxSlotCountExceptSpecialSlot(int i32CharKind)
    {
        int i32Max = 0;

        if (false == m_DataDic.ContainsKey(i32CharKind))
            return i32Max;

        List<SOLDIER_NATUREUPDATE_SLOT_DATA> dataList = m_DataDic[i32CharKind];
        for (int i = 0; i < dataList.Count; ++i)
        {
            if (dataList[i].m_i32SlotID == 99)
                continue;

            ++i32Max;
        }

        return i32Max;
    }
}

public class NrTableSoldierNatureUpdateSlotInfo : NrTableBase
{
    public NrTableSoldierNatureUpdateSlotInfo()
        : base(CDefinePath.SOLDIER_NATUREUPDATE_SLOT_INFO_URL)
    {
        
    }

    /// <summary>
    /// Each row is appended to the singleton without clearing it first, and the method returns true
    /// whatever the rows hold.
    /// </summary>
    public override bool ParseDataFromNDT(TsLibs.TsDataReader dr)
    {
        foreach (TsLibs.TsDataReader.Row row in dr)
        {
            SOLDIER_NATUREUPDATE_SLOT_DATA Data = new SOLDIER_NATUREUPDATE_SLOT_DATA();

            Data.SetData(row);
            NrTSingleton<CSoldierNatureUpdateSlotData>.Instance.AddData(Data);
        }

        return true;
    }
}


public class SOLDIER_NATUREUPDATE_SLOT_DATA : NrTableData
{
    public int m_i32CharKind;
    public int m_i32ImmortalSlot;
    public int m_i32SlotID;
    public int m_i32NatureID;
    public int m_i32Condition;
    public string m_strSign;

    public string m_strIconTexture;
    public string m_strIconBg;
    public int m_i32IconX;
    public int m_i32IconY;

    /// <summary>
    /// Each instance carries its own code-to-enum map, filled by Init and used in SetData to
    /// convert the nature column.
    /// </summary>
    NkValueParse<GAME.eSOLDIER_NATUREUPDATE_NATUREID> m_kSoldierNatureUpdateNatureID = new NkValueParse<GAME.eSOLDIER_NATUREUPDATE_NATUREID>();

    public SOLDIER_NATUREUPDATE_SLOT_DATA()
	{
        Init();
	}

    //=======================================================================================
    // public
    //=======================================================================================
    public void Init()
    {
        m_i32CharKind   = 0;
        m_i32ImmortalSlot = 0;
        m_i32SlotID     = 0;		
        m_i32NatureID   = 0;
        m_i32Condition = 0;
        m_strSign = string.Empty;

        m_strSign = string.Empty;
        m_strSign = string.Empty;

        // This parser maps the code ATK to ATK and has no STARTGAUGE code, unlike the special
        // table's parser, which maps DAMAGE to ATK.
        m_kSoldierNatureUpdateNatureID.InsertCodeValue("ALLSTAT",   GAME.eSOLDIER_NATUREUPDATE_NATUREID.ALLSTAT);
        m_kSoldierNatureUpdateNatureID.InsertCodeValue("STR",       GAME.eSOLDIER_NATUREUPDATE_NATUREID.STR);
        m_kSoldierNatureUpdateNatureID.InsertCodeValue("DEX",       GAME.eSOLDIER_NATUREUPDATE_NATUREID.DEX);
        m_kSoldierNatureUpdateNatureID.InsertCodeValue("INT",       GAME.eSOLDIER_NATUREUPDATE_NATUREID.INT);
        m_kSoldierNatureUpdateNatureID.InsertCodeValue("VIT",       GAME.eSOLDIER_NATUREUPDATE_NATUREID.VIT);
        m_kSoldierNatureUpdateNatureID.InsertCodeValue("HP",        GAME.eSOLDIER_NATUREUPDATE_NATUREID.HP);
        
        m_kSoldierNatureUpdateNatureID.InsertCodeValue("PHYSICAL_DEF",      GAME.eSOLDIER_NATUREUPDATE_NATUREID.PHYSICAL_DEF);
        m_kSoldierNatureUpdateNatureID.InsertCodeValue("CRITICAL_DAMAGE",   GAME.eSOLDIER_NATUREUPDATE_NATUREID.CRITICAL_DAMAGE);
        m_kSoldierNatureUpdateNatureID.InsertCodeValue("CRITICAL_RATE",     GAME.eSOLDIER_NATUREUPDATE_NATUREID.CRITICAL_RATE);
        m_kSoldierNatureUpdateNatureID.InsertCodeValue("MIN_DAMAGE",        GAME.eSOLDIER_NATUREUPDATE_NATUREID.MIN_DAMAGE);
        m_kSoldierNatureUpdateNatureID.InsertCodeValue("MAX_DAMAGE",        GAME.eSOLDIER_NATUREUPDATE_NATUREID.MAX_DAMAGE);
        m_kSoldierNatureUpdateNatureID.InsertCodeValue("ATK",               GAME.eSOLDIER_NATUREUPDATE_NATUREID.ATK);
        
        m_kSoldierNatureUpdateNatureID.InsertCodeValue("DECREASE_MON_PHY_DAMAGE",           GAME.eSOLDIER_NATUREUPDATE_NATUREID.DECREASE_MON_PHY_DAMAGE);
        m_kSoldierNatureUpdateNatureID.InsertCodeValue("DECREASE_MON_MAG_DAMAGE",           GAME.eSOLDIER_NATUREUPDATE_NATUREID.DECREASE_MON_MAG_DAMAGE);
        m_kSoldierNatureUpdateNatureID.InsertCodeValue("DECREASE_PVP_JOB_PHY_DAMAGE",       GAME.eSOLDIER_NATUREUPDATE_NATUREID.DECREASE_PVP_JOB_PHY_DAMAGE);
        m_kSoldierNatureUpdateNatureID.InsertCodeValue("DECREASE_PVP_JOB_MAG_DAMAGE",       GAME.eSOLDIER_NATUREUPDATE_NATUREID.DECREASE_PVP_JOB_MAG_DAMAGE);
        m_kSoldierNatureUpdateNatureID.InsertCodeValue("DECREASE_PVP_JOB_LONG_DAMAGE",      GAME.eSOLDIER_NATUREUPDATE_NATUREID.DECREASE_PVP_JOB_LONG_DAMAGE);
        m_kSoldierNatureUpdateNatureID.InsertCodeValue("INCREASE_PVP_JOB_PHY_ATTACK",       GAME.eSOLDIER_NATUREUPDATE_NATUREID.INCREASE_PVP_JOB_PHY_ATTACK);
        m_kSoldierNatureUpdateNatureID.InsertCodeValue("INCREASE_PVP_JOB_MAG_ATTACK",       GAME.eSOLDIER_NATUREUPDATE_NATUREID.INCREASE_PVP_JOB_MAG_ATTACK);
        m_kSoldierNatureUpdateNatureID.InsertCodeValue("INCREASE_PVP_JOB_LONG_ATTACK",      GAME.eSOLDIER_NATUREUPDATE_NATUREID.INCREASE_PVP_JOB_LONG_ATTACK);
    }

    public override void SetData( TsLibs.TsDataReader.Row row )
    {
        // Init runs first so the id, condition and sign fields start from zero or empty before the
        // columns are read.
        Init();

        // Columns are read strictly by position: 0 char kind, 1 immortal slot, 2 slot ID, 3 nature
        // code, 4 condition, 5 sign, 6 icon texture, 7 icon background, 8 icon X, 9 icon Y;
        // inserting a column shifts every later one.
        int col = 0;

        string i32NatureID = string.Empty;

        row.GetColumn(col++, out m_i32CharKind);
        row.GetColumn(col++, out m_i32ImmortalSlot);
        row.GetColumn(col++, out m_i32SlotID);
        row.GetColumn(col++, out i32NatureID);
        row.GetColumn(col++, out m_i32Condition);
        row.GetColumn(col++, out m_strSign);
        
        row.GetColumn(col++, out m_strIconTexture);
        row.GetColumn(col++, out m_strIconBg);
        row.GetColumn(col++, out m_i32IconX);
        row.GetColumn(col++, out m_i32IconY);

        // The nature code is read as text and converted only after all columns are read, and the
        // enum result is stored as an int.
        m_i32NatureID = (int)m_kSoldierNatureUpdateNatureID.GetValue(i32NatureID);
    }    
}

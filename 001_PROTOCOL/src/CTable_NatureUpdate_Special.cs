/*
 * Loads the nature update special table into the CSoldierNatureUpdateSpecialData singleton and
 * serves it by key and index. NrTable_SoldierNatureUpdateSpecial clears the singleton, parses
 * every row into a SOLDIER_NATUREUPDATE_SPECIAL_DATA, and inserts it under the immortal slot value
 * when nonzero or the char kind otherwise. It then sorts each list by condition. Callers read a
 * key's entry count and walk its entries by index, which follows condition order only because the
 * sort runs after all inserts.
 */
using System;
using System.Collections.Generic;

public class CSoldierNatureUpdateSpecialData : NrTSingleton<CSoldierNatureUpdateSpecialData>
{
    private Dictionary<int, List<SOLDIER_NATUREUPDATE_SPECIAL_DATA>> m_dicSpecialData;

    CSoldierNatureUpdateSpecialData()
    {
        m_dicSpecialData = new Dictionary<int, List<SOLDIER_NATUREUPDATE_SPECIAL_DATA>>();
    }

    public void SortData()
    {
        foreach (List<SOLDIER_NATUREUPDATE_SPECIAL_DATA> list in m_dicSpecialData.Values)
        {
            // Orders each key's list by ascending i32Condition; List.Sort is not stable, so
            // entries with equal conditions may not keep their row order.
            list.Sort((SOLDIER_NATUREUPDATE_SPECIAL_DATA Lhs, SOLDIER_NATUREUPDATE_SPECIAL_DATA Rhs) => { return Lhs.i32Condition.CompareTo(Rhs.i32Condition); });
        }
    }

    public void ClearData()
    {
        m_dicSpecialData.Clear();
    }

    public void InsertData(SOLDIER_NATUREUPDATE_SPECIAL_DATA _Data)
    {
        // A nonzero immortal slot overwrites the char kind on the row itself, so the row is filed
        // and found under that value.
        if (_Data.i32ImmortalSlot != 0) _Data.i32CharKind = _Data.i32ImmortalSlot;

        if (m_dicSpecialData.ContainsKey(_Data.i32CharKind))
            m_dicSpecialData[_Data.i32CharKind].Add(_Data);
        else
        {
            List<SOLDIER_NATUREUPDATE_SPECIAL_DATA> list = new List<SOLDIER_NATUREUPDATE_SPECIAL_DATA>();

            list.Add(_Data);
            m_dicSpecialData.Add(_Data.i32CharKind, list);
        }
    }

    /// <summary>
    /// Returns 0 for an unknown key, so a loop from 0 to this count runs zero times instead of
    /// failing.
    /// </summary>
    public int GetSpecialDataCount(int _i32CharKind)
    {
        if (!m_dicSpecialData.ContainsKey(_i32CharKind)) return 0;

        return m_dicSpecialData[_i32CharKind].Count;
    }

    public SOLDIER_NATUREUPDATE_SPECIAL_DATA GetSpecialData(int _i32CharKind, int _i32Index)
    {
        if (!m_dicSpecialData.ContainsKey(_i32CharKind)) return null;

        List<SOLDIER_NATUREUPDATE_SPECIAL_DATA> _Lst = m_dicSpecialData[_i32CharKind];

        // Negative or too-large indexes return null: with 3 entries, indexes 0 to 2 work and index
        // 3 gives null.
        if (0 > _i32Index || _Lst.Count <= _i32Index) return null;
        return _Lst[_i32Index];
    }
}

public class NrTable_SoldierNatureUpdateSpecial : NrTableBase
{
    public NrTable_SoldierNatureUpdateSpecial() : base(CDefinePath.SOLDIER_NATUREUPDATE_SPECIAL_URL) { }


    public override bool ParseDataFromNDT(TsLibs.TsDataReader _DateReader)
    {
        // Clearing first makes a reload replace the previous rows instead of adding to them.
        NrTSingleton<CSoldierNatureUpdateSpecialData>.Instance.ClearData();

        foreach (TsLibs.TsDataReader.Row row in _DateReader)
        {
            SOLDIER_NATUREUPDATE_SPECIAL_DATA kData = new SOLDIER_NATUREUPDATE_SPECIAL_DATA();

            kData.SetData(row);

            NrTSingleton<CSoldierNatureUpdateSpecialData>.Instance.InsertData(kData);
        }

        // Sorting after the loop puts every list in condition order before any index lookup;
        // without it, lists stay in row order.
        NrTSingleton<CSoldierNatureUpdateSpecialData>.Instance.SortData();
        return true;
    }
}

public class SOLDIER_NATUREUPDATE_SPECIAL_DATA : NrTableData
{
    public int i32SkillIconKey;
    public int i32ImmortalSlot;
    public int i32Condition;
    public int i32CharKind;
    public int i32NatureID;
    public int i32Value;

    public string strTextKey = string.Empty;

    NkValueParse<GAME.eSOLDIER_NATUREUPDATE_NATUREID> ParserNatureID = new NkValueParse<GAME.eSOLDIER_NATUREUPDATE_NATUREID>();
    public SOLDIER_NATUREUPDATE_SPECIAL_DATA()
    {
        ParserNatureID.InsertCodeValue("STARTGAUGE", GAME.eSOLDIER_NATUREUPDATE_NATUREID.STARTGAUGE);
        ParserNatureID.InsertCodeValue("ALLSTAT", GAME.eSOLDIER_NATUREUPDATE_NATUREID.ALLSTAT);
        ParserNatureID.InsertCodeValue("STR", GAME.eSOLDIER_NATUREUPDATE_NATUREID.STR);
        ParserNatureID.InsertCodeValue("DEX", GAME.eSOLDIER_NATUREUPDATE_NATUREID.DEX);
        ParserNatureID.InsertCodeValue("INT", GAME.eSOLDIER_NATUREUPDATE_NATUREID.INT);
        ParserNatureID.InsertCodeValue("VIT", GAME.eSOLDIER_NATUREUPDATE_NATUREID.VIT);
        ParserNatureID.InsertCodeValue("CRITICAL_DAMAGE", GAME.eSOLDIER_NATUREUPDATE_NATUREID.CRITICAL_DAMAGE);
        ParserNatureID.InsertCodeValue("CRITICAL_RATE", GAME.eSOLDIER_NATUREUPDATE_NATUREID.CRITICAL_RATE);
        ParserNatureID.InsertCodeValue("PHYSICAL_DEF", GAME.eSOLDIER_NATUREUPDATE_NATUREID.PHYSICAL_DEF);
        ParserNatureID.InsertCodeValue("MIN_DAMAGE", GAME.eSOLDIER_NATUREUPDATE_NATUREID.MIN_DAMAGE);
        ParserNatureID.InsertCodeValue("MAX_DAMAGE", GAME.eSOLDIER_NATUREUPDATE_NATUREID.MAX_DAMAGE);
        // The code DAMAGE maps to ATK here, while the slot table's parser uses the code ATK.
        ParserNatureID.InsertCodeValue("DAMAGE", GAME.eSOLDIER_NATUREUPDATE_NATUREID.ATK);
        ParserNatureID.InsertCodeValue("HP", GAME.eSOLDIER_NATUREUPDATE_NATUREID.HP);
        ParserNatureID.InsertCodeValue("DECREASE_MON_PHY_DAMAGE", GAME.eSOLDIER_NATUREUPDATE_NATUREID.DECREASE_MON_PHY_DAMAGE);
        ParserNatureID.InsertCodeValue("DECREASE_MON_MAG_DAMAGE", GAME.eSOLDIER_NATUREUPDATE_NATUREID.DECREASE_MON_MAG_DAMAGE);

        ParserNatureID.InsertCodeValue("DECREASE_PVP_JOB_PHY_DAMAGE", GAME.eSOLDIER_NATUREUPDATE_NATUREID.DECREASE_PVP_JOB_PHY_DAMAGE);
        ParserNatureID.InsertCodeValue("DECREASE_PVP_JOB_MAG_DAMAGE", GAME.eSOLDIER_NATUREUPDATE_NATUREID.DECREASE_PVP_JOB_MAG_DAMAGE);
        ParserNatureID.InsertCodeValue("DECREASE_PVP_JOB_LONG_DAMAGE", GAME.eSOLDIER_NATUREUPDATE_NATUREID.DECREASE_PVP_JOB_LONG_DAMAGE);
        ParserNatureID.InsertCodeValue("INCREASE_PVP_JOB_PHY_ATTACK", GAME.eSOLDIER_NATUREUPDATE_NATUREID.INCREASE_PVP_JOB_PHY_ATTACK);
        ParserNatureID.InsertCodeValue("INCREASE_PVP_JOB_MAG_ATTACK", GAME.eSOLDIER_NATUREUPDATE_NATUREID.INCREASE_PVP_JOB_MAG_ATTACK);
        ParserNatureID.InsertCodeValue("INCREASE_PVP_JOB_LONG_ATTACK", GAME.eSOLDIER_NATUREUPDATE_NATUREID.INCREASE_PVP_JOB_LONG_ATTACK);
    }

    public override void SetData(TsLibs.TsDataReader.Row _Row)
    {
        // Columns are read by position: 0 char kind, 1 immortal slot, 2 nature code, 3 value, 4
        // condition, 5 skill icon key, 6 text key; this order differs from the slot table's.
        int i32ColumnPos = 0;

        string strNatureID = string.Empty;

        _Row.GetColumn(i32ColumnPos++, out i32CharKind);
        _Row.GetColumn(i32ColumnPos++, out i32ImmortalSlot);
        _Row.GetColumn(i32ColumnPos++, out strNatureID);
        _Row.GetColumn(i32ColumnPos++, out i32Value);
        _Row.GetColumn(i32ColumnPos++, out i32Condition);
        _Row.GetColumn(i32ColumnPos++, out i32SkillIconKey);
        _Row.GetColumn(i32ColumnPos++, out strTextKey);

        // The nature code text becomes an enum value through the parser filled in the constructor,
        // and the result is stored as an int.
        i32NatureID = (int)ParserNatureID.GetValue(strNatureID);
    }
}

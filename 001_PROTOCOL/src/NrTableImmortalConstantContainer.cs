/*
 * Holds immortal constants read from a table and derives upgrade experience from them.
 * NrTableImmortalConstant builds a map from the table's code strings to eIMMORTAL_CONSTANT values
 * when constructed. On each parse it clears ImmortalConstantManager, turns each row's code string
 * into an enum value, drops values outside the valid range and inserts the rest.
 * ImmortalConstantManager keeps one entry per constant and answers 0 for any constant it lacks.
 * GetUpgradeExp prices a material soldier either by a matching kind or by its grade.
 */
using TsLibs;
using GAME;

public class ImmortalConstantManager : NrTSingleton<ImmortalConstantManager>
{
    System.Collections.Generic.Dictionary<eIMMORTAL_CONSTANT, IMMORTAL_CONSTANT_DATA> m_dicConstData
        = new System.Collections.Generic.Dictionary<eIMMORTAL_CONSTANT, IMMORTAL_CONSTANT_DATA>();
    ImmortalConstantManager() { }

    public void Clear()
    {
        m_dicConstData.Clear();
    }

    public void Insert(IMMORTAL_CONSTANT_DATA _Data)
    {
        // The first row for a constant wins; a later row with the same constant is ignored until
        // Clear runs.
        if (m_dicConstData.ContainsKey(_Data.m_eConstant))
        {
            return;
        }
        m_dicConstData.Add(_Data.m_eConstant, _Data);
    }

    public long GetConstValue(eIMMORTAL_CONSTANT _eConst)
    {
        // A missing constant reads as 0, which GetUpgradeExp treats as no value.
        if (m_dicConstData.ContainsKey(_eConst) == false)
        {
            return 0;
        }

        return m_dicConstData[_eConst].m_i64Value;
    }

    public long GetUpgradeExp(NkSoldierInfo _Material)
    {
        if( _Material == null )
        {
            return 0;
        }

        // A kind match takes priority over grade: with IMMORTAL_EXPGRADE_KIND set to 7, a material
        // whose GetCharKind is 7 earns IMMORTAL_EXPGRADE_KINDEXP whatever its grade. A kind
        // constant of 0, or none loaded, gives 0 for every material, graded ones included.
        int iSameKind = (int)GetConstValue(eIMMORTAL_CONSTANT.IMMORTAL_EXPGRADE_KIND);
        if( iSameKind == 0 )
        {
            return 0;
        }

        if (iSameKind == _Material.GetCharKind())
        {
            return GetConstValue(eIMMORTAL_CONSTANT.IMMORTAL_EXPGRADE_KINDEXP);
        }

        // Only the four legend and four myth grades earn experience; any other grade falls through
        // to 0.
        eSOLGRADE grade = (eSOLGRADE)_Material.GetGrade();
        switch( grade )
        {
            case eSOLGRADE.SOLGRADE_LEGEND_A: return GetConstValue(eIMMORTAL_CONSTANT.IMMORTAL_EXPGRADE_LEGEND_A);
            case eSOLGRADE.SOLGRADE_LEGEND_S: return GetConstValue(eIMMORTAL_CONSTANT.IMMORTAL_EXPGRADE_LEGEND_S);
            case eSOLGRADE.SOLGRADE_LEGEND_SS: return GetConstValue(eIMMORTAL_CONSTANT.IMMORTAL_EXPGRADE_LEGEND_SS);
            case eSOLGRADE.SOLGRADE_LEGEND_EX: return GetConstValue(eIMMORTAL_CONSTANT.IMMORTAL_EXPGRADE_LEGEND_EX);
            case eSOLGRADE.SOLGRADE_MYTH_A: return GetConstValue(eIMMORTAL_CONSTANT.IMMORTAL_EXPGRADE_MYTH_A);
            case eSOLGRADE.SOLGRADE_MYTH_S: return GetConstValue(eIMMORTAL_CONSTANT.IMMORTAL_EXPGRADE_MYTH_S);
            case eSOLGRADE.SOLGRADE_MYTH_SS: return GetConstValue(eIMMORTAL_CONSTANT.IMMORTAL_EXPGRADE_MYTH_SS);
            case eSOLGRADE.SOLGRADE_MYTH_EX: return GetConstValue(eIMMORTAL_CONSTANT.IMMORTAL_EXPGRADE_MYTH_EX);
        }

        return 0;
    }
}

public class NrTableImmortalConstant : NrTableBase
{
    NkValueParse<GAME.eIMMORTAL_CONSTANT> m_ConstantCode = null;

    public NrTableImmortalConstant()
        : base(CDefinePath.IMMORTAL_CONSTANT_URL)
    {
        // Runs in the constructor so the code map exists before ParseDataFromNDT reads any row.
        SetConstantCode();
    }

    public override bool ParseDataFromNDT(TsDataReader _DataReader)
    {
        // Clearing first lets a reload replace all values, since Insert would otherwise keep the
        // earlier copy of each constant.
        NrTSingleton<ImmortalConstantManager>.Instance.Clear();

        foreach (TsDataReader.Row data in _DataReader)
        {
            IMMORTAL_CONSTANT_DATA Data = new IMMORTAL_CONSTANT_DATA();
            Data.SetData(data);

            Data.m_eConstant = m_ConstantCode.GetValue(Data.m_strConstantCode);
            // Keeps only values strictly between IMMORTAL_EXPGRADE_NULL and IMMORTAL_CONSTANT_END;
            // anything at or beyond either bound is not inserted.
            if ((int)Data.m_eConstant <= (int)eIMMORTAL_CONSTANT.IMMORTAL_EXPGRADE_NULL || (int)Data.m_eConstant >= (int)eIMMORTAL_CONSTANT.IMMORTAL_CONSTANT_END)
            {
                continue;
            }

            NrTSingleton<ImmortalConstantManager>.Instance.Insert(Data);
        }
        return true;
    }

    void SetConstantCode()
    {
        // Table code strings must match these keys exactly; the code IMMORTAL_EXPGRADE_NEEDGOLD
        // maps to IMMORTAL_EXPGRADE_NEED_GOLD, so the two spellings differ.
        m_ConstantCode = new NkValueParse<eIMMORTAL_CONSTANT>();

        m_ConstantCode.InsertCodeValue("IMMORTAL_EXPGRADE_LEGEND_A", eIMMORTAL_CONSTANT.IMMORTAL_EXPGRADE_LEGEND_A);
        m_ConstantCode.InsertCodeValue("IMMORTAL_EXPGRADE_LEGEND_S", eIMMORTAL_CONSTANT.IMMORTAL_EXPGRADE_LEGEND_S);
        m_ConstantCode.InsertCodeValue("IMMORTAL_EXPGRADE_LEGEND_SS", eIMMORTAL_CONSTANT.IMMORTAL_EXPGRADE_LEGEND_SS);
        m_ConstantCode.InsertCodeValue("IMMORTAL_EXPGRADE_LEGEND_EX", eIMMORTAL_CONSTANT.IMMORTAL_EXPGRADE_LEGEND_EX);
        m_ConstantCode.InsertCodeValue("IMMORTAL_EXPGRADE_MYTH_A", eIMMORTAL_CONSTANT.IMMORTAL_EXPGRADE_MYTH_A);
        m_ConstantCode.InsertCodeValue("IMMORTAL_EXPGRADE_MYTH_S", eIMMORTAL_CONSTANT.IMMORTAL_EXPGRADE_MYTH_S);
        m_ConstantCode.InsertCodeValue("IMMORTAL_EXPGRADE_MYTH_SS", eIMMORTAL_CONSTANT.IMMORTAL_EXPGRADE_MYTH_SS);
        m_ConstantCode.InsertCodeValue("IMMORTAL_EXPGRADE_MYTH_EX", eIMMORTAL_CONSTANT.IMMORTAL_EXPGRADE_MYTH_EX);
        m_ConstantCode.InsertCodeValue("IMMORTAL_EXPGRADE_NEEDGOLD", eIMMORTAL_CONSTANT.IMMORTAL_EXPGRADE_NEED_GOLD);
        m_ConstantCode.InsertCodeValue("IMMORTAL_EXPGRADE_KIND", eIMMORTAL_CONSTANT.IMMORTAL_EXPGRADE_KIND);
        m_ConstantCode.InsertCodeValue("IMMORTAL_EXPGRADE_KINDEXP", eIMMORTAL_CONSTANT.IMMORTAL_EXPGRADE_KINDEXP);
        m_ConstantCode.InsertCodeValue("IMMORTAL_EVOLUTION_NEED_ITEM", eIMMORTAL_CONSTANT.IMMORTAL_EVOLUTION_NEED_ITEM);
        m_ConstantCode.InsertCodeValue("IMMORTAL_EVOLUTION_NEED_NUM", eIMMORTAL_CONSTANT.IMMORTAL_EVOLUTION_NEED_NUM);
        m_ConstantCode.InsertCodeValue("IMMORTAL_EVOLUTION_RATE", eIMMORTAL_CONSTANT.IMMORTAL_EVOLUTION_RATE);
        m_ConstantCode.InsertCodeValue("IMMORTAL_ALCHEMY_MONEY", eIMMORTAL_CONSTANT.IMMORTAL_ALCHEMY_MONEY);
        m_ConstantCode.InsertCodeValue("IMMORTAL_ALCHEMY_ITEM", eIMMORTAL_CONSTANT.IMMORTAL_ALCHEMY_ITEM);
        m_ConstantCode.InsertCodeValue("IMMORTAL_ALCHEMY_ITEM_NUM", eIMMORTAL_CONSTANT.IMMORTAL_ALCHEMY_ITEM_NUM);
        m_ConstantCode.InsertCodeValue("IMMORTAL_EXTRACT_ITEMUNIQUE", eIMMORTAL_CONSTANT.IMMORTAL_EXTRACT_ITEMUNIQUE);
        m_ConstantCode.InsertCodeValue("ADVENT_IMMORTAL_NEED_FREE_CASH", eIMMORTAL_CONSTANT.ADVENT_IMMORTAL_NEED_FREE_CASH);
        m_ConstantCode.InsertCodeValue("ADVENT_IMMORTAL_NEED_FREE_CASH2", eIMMORTAL_CONSTANT.ADVENT_IMMORTAL_NEED_FREE_CASH2);
    }
}

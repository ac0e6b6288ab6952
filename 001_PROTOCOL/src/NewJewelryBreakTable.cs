/*
 * Reads the jewelry break table, turning each row into a JEWELRYBREAK that holds a grade, an item
 * unique and a min and max count. The loader hands every row to the JewelryManager singleton in
 * reader order.
 */
using TsLibs;

public class JEWELRYBREAK : NrTableData
{
    public int m_nGrade;
    public int m_nGetItemUnique;
    public int m_nMinNum;
    public int m_nMaxNum;

    public JEWELRYBREAK()
    {
        Init();
    }

    public void Init()
    {
        m_nGrade = 0;
        m_nGetItemUnique = 0;
        m_nMinNum = 0;
        m_nMaxNum = 0;
    }

    public bool Set(JEWELRYBREAK tempJewelryBreakInfo)
    {
        m_nGrade = tempJewelryBreakInfo.m_nGrade;
        m_nGetItemUnique = tempJewelryBreakInfo.m_nGetItemUnique;
        m_nMinNum = tempJewelryBreakInfo.m_nMinNum;
        m_nMaxNum = tempJewelryBreakInfo.m_nMaxNum;

        return true;
    }

    public override void SetData(TsDataReader.Row row)
    {
        Init();

        int i = 0;

        row.GetColumn(i++, out m_nGrade);
        row.GetColumn(i++, out m_nGetItemUnique);
        // Column 2 is read only to keep the index aligned; its text is dropped, and m_nMinNum is
        // read from column 3.
        string strMinNum = string.Empty;
        row.GetColumn(i++, out strMinNum);
        row.GetColumn(i++, out m_nMinNum);
        row.GetColumn(i++, out m_nMaxNum);
    }
}

public class NrTable_Item_JewelryBreak : NrTableBase
{
    public NrTable_Item_JewelryBreak()
        : base(CDefinePath.s_strItemJewelryBreakURL)
    {
    }

    /// <summary>
    /// Always returns true, even when the reader yields no rows.
    /// </summary>
    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        foreach (TsDataReader.Row row in dr)
        {
            JEWELRYBREAK rowData = new JEWELRYBREAK();
            rowData.SetData(row);
            NrTSingleton<JewelryManager>.Instance.AddJewelryBreakInfo(rowData);
        }

        return true;
    }
}

/*
 * Reads the jewelry upgrade table into JEWELRYUPGRADE rows. Each row names a base jewelry unique,
 * two required item uniques with their counts, and a gold cost, and is passed to the
 * JewelryManager singleton.
 */
using TsLibs;

public class JEWELRYUPGRADE : NrTableData
{
    public int m_BaseJewleryUnique;
    /// <summary>
    /// Parallel arrays of length 2: entry j of m_NeedItemNum is the count for entry j of
    /// m_NeedItemUnique.
    /// </summary>
    public int[] m_NeedItemUnique;
    public int[] m_NeedItemNum;
    public int m_NeedGold;

    public JEWELRYUPGRADE()
    {
        Init();
    }

    public void Init()
    {
        m_BaseJewleryUnique = 0;
        m_NeedItemUnique = new int[2];
        m_NeedItemNum = new int[2];
        m_NeedGold = 0;
    }

    public bool Set(JEWELRYUPGRADE tempJewelryUpgradeInfo)
    {
        m_BaseJewleryUnique = tempJewelryUpgradeInfo.m_BaseJewleryUnique;
        // Array references are copied rather than their contents, so the two objects share the
        // same item arrays afterwards.
        m_NeedItemUnique = tempJewelryUpgradeInfo.m_NeedItemUnique;
        m_NeedItemNum = tempJewelryUpgradeInfo.m_NeedItemNum;
        m_NeedGold = tempJewelryUpgradeInfo.m_NeedGold;

        return true;
    }

    public override void SetData(TsDataReader.Row row)
    {
        Init();

        int i = 0;

        row.GetColumn(i++, out m_BaseJewleryUnique);
        string strNeedItemUnique = string.Empty;
        // Column 1 is read only to skip it. The item pairs then sit at columns 2 and 3, then 4 and
        // 5, and the gold cost is column 6.
        row.GetColumn(i++, out strNeedItemUnique);

        for (byte j = 0; j < 2; j++)
        {
            row.GetColumn(i++, out m_NeedItemUnique[j]);
            row.GetColumn(i++, out m_NeedItemNum[j]);
        }

        row.GetColumn(i++, out m_NeedGold);
    }
}

public class NrTable_Item_JewelryUpgrade : NrTableBase
{
    public NrTable_Item_JewelryUpgrade()
        : base(CDefinePath.s_strItemJewelryUpgradeURL)
    {
    }

    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        foreach (TsDataReader.Row row in dr)
        {
            JEWELRYUPGRADE rowData = new JEWELRYUPGRADE();
            rowData.SetData(row);
            NrTSingleton<JewelryManager>.Instance.AddJewelryUpgradeInfo(rowData);
        }

        return true;
    }
}

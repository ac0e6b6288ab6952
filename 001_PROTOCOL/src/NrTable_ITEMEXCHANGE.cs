/*
 * Describes one item exchange row and loads the exchange table. ITEMEXCHANGE reads ten columns in
 * a fixed order, including two needed-item slots, and NrTable_ITEMEXCHANGE passes each parsed row
 * to ITEMEXCHANGEMANAGER.
 */
using TsLibs;

public class ITEMEXCHANGE : NrTableData
{
    public struct ItemIndexData
    {
        public string name;
        public string GRADE_TYPE;
        public int STAR_GREDE;
    }
    public int nItemUnique;
    public int nResult_ItemUnique;
    public ItemIndexData nItemIndex_Data;
    public int nNeedGold;
    public int[] nNeedItem_Unique;
    public int[] nNeedItem_num;

    public ITEMEXCHANGE()
    {
        // Both arrays must exist before Init, which writes into them by index; their two slots
        // match the two needed-item column pairs read in SetData.
        nNeedItem_Unique = new int[2] { 0, 0 };
        nNeedItem_num = new int[2] { 0, 0 };
        Init();
    }

    public void Init()
    {
        nItemUnique = 0;
        nResult_ItemUnique = 0;
        nItemIndex_Data = new ItemIndexData();
        nNeedGold = 0;
        for (int i = 0; i < 2; ++i )
        {
            nNeedItem_Unique[i] = 0;
            nNeedItem_num[i] = 0;
        }
    }

	public override void SetData(TsDataReader.Row row)
    {
        Init();
        // Columns are read by position, so this order must match the table: item unique, name,
        // grade type, star grade, result item unique, item and count for each of two needed items,
        // then gold.
        int nCount = 0;
        row.GetColumn(nCount++, out nItemUnique);
        // nItemIndex_Data is a field, so out on its members writes straight into the stored
        // struct.
        row.GetColumn(nCount++, out nItemIndex_Data.name);
        row.GetColumn(nCount++, out nItemIndex_Data.GRADE_TYPE);
        row.GetColumn(nCount++, out nItemIndex_Data.STAR_GREDE);
        row.GetColumn(nCount++, out nResult_ItemUnique);
        row.GetColumn(nCount++, out nNeedItem_Unique[0]);
        row.GetColumn(nCount++, out nNeedItem_num[0]);
        row.GetColumn(nCount++, out nNeedItem_Unique[1]);
        row.GetColumn(nCount++, out nNeedItem_num[1]);
        row.GetColumn(nCount++, out nNeedGold);
    }
}
public class NrTable_ITEMEXCHANGE : NrTableBase
{
	public NrTable_ITEMEXCHANGE()
		: base(CDefinePath.s_strItemExchangeURL)
	{

	}

    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        foreach (TsLibs.TsDataReader.Row row in dr)
        {
            ITEMEXCHANGE ItemExchangeData = new ITEMEXCHANGE();
            ItemExchangeData.SetData(row);
            NrTSingleton<ITEMEXCHANGEMANAGER>.Instance.SetItemExchangeData(ItemExchangeData);
        }

        return true;
    }
}

/*
 * Loads item mall rows from s_strItemMallURL into ITEM_MALL_ITEM objects and passes each one to
 * ItemMallItemManager.Set_Value with -1; always returns true.
 */
using UnityEngine;
using TsLibs;

public class NrTable_Item_Mall_Item : NrTableBase
{
	public NrTable_Item_Mall_Item() : base(CDefinePath.s_strItemMallURL)
	{}

	public override bool		ParseDataFromNDT( TsDataReader dr )
	{
		foreach(TsDataReader.Row row in dr)
		{
			ITEM_MALL_ITEM data = new ITEM_MALL_ITEM();
			data.SetData(row);
		
			NrTSingleton<ItemMallItemManager>.Instance.Set_Value(data, -1);
		}
		return true;
	}
}

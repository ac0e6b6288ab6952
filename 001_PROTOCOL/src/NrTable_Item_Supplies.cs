/*
 * Table built on CDefinePath.s_strItemSuppliesURL; parsing returns the base helper's result for
 * the reader, typed as ITEM_SUPPLIES.
 */
using TsLibs;
using UnityEngine;

public class NrTable_Item_Supplies : NrTableBase
{
    public NrTable_Item_Supplies() : base(CDefinePath.s_strItemSuppliesURL)
    {
    }

    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        return ParseDataFromNDT_ForHelper<ITEM_SUPPLIES>(dr);
    }

}

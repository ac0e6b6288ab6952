/*
 * Table built on CDefinePath.s_strItemMaterialURL; parsing returns the base helper's result for
 * the reader, typed as ITEM_MATERIAL.
 */
using TsLibs;
using UnityEngine;

public class NrTable_Item_Material : NrTableBase
{
    public NrTable_Item_Material() : base(CDefinePath.s_strItemMaterialURL)
    {
    }

    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        return ParseDataFromNDT_ForHelper<ITEM_MATERIAL>(dr);
    }

}

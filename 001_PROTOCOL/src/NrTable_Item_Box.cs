/*
 * Table built on CDefinePath.s_strItemBoxURL whose parsing hands the reader to the base helper as
 * ITEM_BOX.
 */
using TsLibs;
using UnityEngine;

public class NrTable_Item_Box : NrTableBase
{
    public NrTable_Item_Box() : base(CDefinePath.s_strItemBoxURL)
    {
    }

    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        return ParseDataFromNDT_ForHelper<ITEM_BOX>(dr);
    }

}

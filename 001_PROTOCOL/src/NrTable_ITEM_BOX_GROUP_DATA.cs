/*
 * Table built on CDefinePath.s_strItemBoxGroupURL; parsing forwards the reader to the base helper,
 * typed as ITEM_BOX_GROUP_DATA.
 */
using TsLibs;
using UnityEngine;

public class NrTable_ITEM_BOX_GROUP_DATA : NrTableBase
{
    public NrTable_ITEM_BOX_GROUP_DATA() : base(CDefinePath.s_strItemBoxGroupURL)
    {
    }

    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        return ParseDataFromNDT_ForHelper<ITEM_BOX_GROUP_DATA>(dr);
    }

}

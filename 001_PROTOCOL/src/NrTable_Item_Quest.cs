/*
 * Table built on CDefinePath.s_strItemQuestURL whose parsing hands the reader to the base helper
 * as ITEM_QUEST.
 */
using TsLibs;
using UnityEngine;

public class NrTable_Item_Quest : NrTableBase
{
    public NrTable_Item_Quest() : base(CDefinePath.s_strItemQuestURL)
    {
    }

    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        return ParseDataFromNDT_ForHelper<ITEM_QUEST>(dr);
    }

}

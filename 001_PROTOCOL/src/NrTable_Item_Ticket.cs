/*
 * Table built on CDefinePath.s_strItemTicketURL; parsing returns the base helper's result for the
 * reader, typed as ITEM_TICKET.
 */
using TsLibs;
using UnityEngine;

public class NrTable_Item_Ticket : NrTableBase
{
    public NrTable_Item_Ticket() : base(CDefinePath.s_strItemTicketURL)
    {
    }

    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        return ParseDataFromNDT_ForHelper<ITEM_TICKET>(dr);
    }

}

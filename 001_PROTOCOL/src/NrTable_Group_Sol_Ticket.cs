/*
 * Loads the group sol ticket table through the base class's generic per-row helper, with
 * GROUP_SOL_TICKET as the row type.
 */
using UnityEngine;
using TsLibs;

public class NrTable_Group_Sol_Ticket : NrTableBase
{
	public NrTable_Group_Sol_Ticket() : base(CDefinePath.s_strItemGroupSolTicketURL) {}
	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<GROUP_SOL_TICKET>(dr);
	}
}

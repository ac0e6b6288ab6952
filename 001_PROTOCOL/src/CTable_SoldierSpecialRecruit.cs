/// <summary>
/// Two tables, each loading its own path and handing the reader to the base class's generic helper
/// with the same row type, so rows from both are parsed alike.
/// </summary>
public class NkTableSoldierSpecialRecruitInfo : NrTableBase
{
    public NkTableSoldierSpecialRecruitInfo() 
        : base(CDefinePath.SOLDIER_SPEICALRECRUIT_URL) { }

    public override bool ParseDataFromNDT(TsLibs.TsDataReader dr)
    {
        return ParseDataFromNDT_ForHelper<Ticket_Info>(dr);
    }
}

public class NkTableSoldierTicketInfo : NrTableBase
{
    public NkTableSoldierTicketInfo() 
        : base(CDefinePath.SOLDIER_TICKETINFO_URL) { }

    public override bool ParseDataFromNDT(TsLibs.TsDataReader dr)
    {
        return ParseDataFromNDT_ForHelper<Ticket_Info>(dr);
    }
}

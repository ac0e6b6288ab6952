/*
 * Reads the attendance table, turning each row into an ATTENDANCE record that is passed to the
 * attendance manager. It never clears earlier data and always returns true.
 */
using UnityEngine;
using TsLibs;

public class NrTableAttendance : NrTableBase
{
    public NrTableAttendance()
        : base(CDefinePath.ATTENDANCE)
    {
    }

    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        foreach (TsDataReader.Row row in dr)
        {
            ATTENDANCE data = new ATTENDANCE();
            data.SetData(row);

            NrTSingleton<NrAttendance_Manager>.Instance.AddData(data);
        }
        return true;
    }
}

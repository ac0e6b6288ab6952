/*
 * Reloads period event data into PeriodEventManager, clearing its stored events first so a
 * repeated load starts empty, then adding one PERIOD_EVENT_DATA per row.
 */
using UnityEngine;
using TsLibs;

public class NrTablePeriodEvent : NrTableBase
{
	public NrTablePeriodEvent() : base( CDefinePath.PERIOD_EVENT_URL )
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		NrTSingleton<PeriodEventManager>.Instance.Clear_PeriodEventData();

		foreach(TsDataReader.Row dataRow in dr)
		{
			PERIOD_EVENT_DATA rec = new PERIOD_EVENT_DATA();
			rec.SetData( dataRow );

			NrTSingleton<PeriodEventManager>.Instance.Add_PeriodEventData( rec );
		}

		return true;
	}
}

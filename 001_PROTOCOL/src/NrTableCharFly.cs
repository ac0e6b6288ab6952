/*
 * Passes each fly table row, in read order, to the fly table manager singleton, and always reports
 * success.
 */
using TsLibs;
using UnityEngine;

public class NrTableCharFly : NrTableBase
{
	public NrTableCharFly(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		int num = 0;
		foreach (TsDataReader.Row current in dr)
		{
			NrTSingleton<NrCharFlyTableManager>.Instance.SetData(num, current);
			num++;
		}
		return true;
	}
}

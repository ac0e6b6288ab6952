/*
 * Reads each item evolution table row into a fresh ITEMEVOLUTION and hands it to
 * ITEMEVOLUTION_Manager through SetItemEvolutioneData.
 */
using TsLibs;

public class NrTable_ITEMEVOLUTION : NrTableBase
{
	public NrTable_ITEMEVOLUTION()
		: base(CDefinePath.s_strItemEvolutionURL)
	{

	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsLibs.TsDataReader.Row row in dr)
		{
			ITEMEVOLUTION ItemEvolutionData = new ITEMEVOLUTION();
			ItemEvolutionData.SetData(row);
			NrTSingleton<ITEMEVOLUTION_Manager>.Instance.SetItemEvolutioneData(ItemEvolutionData);
		}

		return true;
	}
}

/*
 * Builds a CAutoQuest from each table row and adds it to NkQuestManager in row order; the parse
 * always returns true.
 */
using TsLibs;

public class NrTableAutoQuest : NrTableBase
{
	public NrTableAutoQuest(string strFilePath) : base(strFilePath) { }

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			CAutoQuest pkAutoQuest = new CAutoQuest();
			pkAutoQuest.SetData(row);
			NrTSingleton<NkQuestManager>.Instance.AddAutoQuest(pkAutoQuest);
		}

		return true;
	}
}

/*
 * Builds a QUEST_COMMON from each quest table row and adds it to NkQuestManager in row order; the
 * parse always returns true.
 */
using TsLibs;

public class NrTableQuestCommon : NrTableBase
{
	public NrTableQuestCommon(string strFilePath) : base(strFilePath) { }

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			QUEST_COMMON kData = new QUEST_COMMON();
			kData.SetData(row);
			NrTSingleton<NkQuestManager>.Instance.AddQuest(kData);
		}

		return true;
	}
}

/*
 * Loads NPC quest match rows into NkQuestManager.
 */
using TsLibs;
using UnityEngine;

/// <summary>
/// 퀘스트데이타 읽기.
/// </summary>
public class NrTableQuestMatch : NrTableBase
{
	public NrTableQuestMatch(string strFilePath) : base(strFilePath) { }

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			NPC_QUEST_MATCH kData = new NPC_QUEST_MATCH();
			kData.SetData(row);
			// NNPCID is set after SetData because it is derived from the row's CharCode through
			// NrCharKindInfoManager.
			kData.NNPCID = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode( kData.CharCode );

			bool brt = NrTSingleton<NkQuestManager>.Instance.AddNpcQuestMatchTable(kData);
			// A rejected row logs an error that names this table's file path; the loop goes on,
			// and the parse still returns true.
			if(brt == false)
			{
				Debug.LogError("XML Parsing Error! - " + m_strFilePath);
			}
		}

		return true;
	}
}

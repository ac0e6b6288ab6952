/*
 * Holds skip-quest settings for each chapter in a singleton and fills them on demand from a table.
 * RealtimeLoadSkipQuest asks the table loader for the skip quest table only while the dictionary
 * is empty, and the table's parser then calls SetSkipQuest for each row. Lookups return null or
 * false for a chapter with no entry.
 */
using UnityEngine;
using System.Collections.Generic;
using TsLibs;

public class NrTable_SKIPQUEST : NrTableBase
{
	public NrTable_SKIPQUEST()
		: base(CDefinePath.SKIP_QUEST_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			SKIPQUEST kRowData = new SKIPQUEST();
			kRowData.SetData(row);

			NrTSingleton<SKIPQUEST_Manager>.Instance.SetSkipQuest(kRowData);
		}

		return true;
	}
}

public class SKIPQUEST_Manager : NrTSingleton<SKIPQUEST_Manager>
{
	/// <summary>
	/// Keyed by quest chapter; it holds at most one row per chapter.
	/// </summary>
	private Dictionary<byte, SKIPQUEST>		mHash_SkipQuestData;

	//=============================================================================================================
	// 생성자
	//=============================================================================================================
	private SKIPQUEST_Manager()
	{
		mHash_SkipQuestData = new Dictionary<byte, SKIPQUEST>();


	}

	//=============================================================================================================
	// 초기화 처리
	//=============================================================================================================
	public bool Initialize()
	{
		RealtimeLoadSkipQuest();
		return true;
	}


	public void RealtimeLoadSkipQuest()
	{
		// Any stored entry counts as loaded, so once even one chapter is present the table is not
		// requested again.
		if (mHash_SkipQuestData.Count != 0)
			return;

		Debug.LogError("realtime-RealtimeLoadSkipQuest");

		NrTableBase _skipQuestTable = NrTSingleton<BaseTableDefineManager>.Instance.Create_TableBase(E_BASETABLE_TYPE.SKIPQUEST);
		NrTSingleton<TableDataLoad>.Instance.LoadTableData(_skipQuestTable);

	}

	//=============================================================================================================
	// 정보 인서트
	//=============================================================================================================
	public void SetSkipQuest(SKIPQUEST pValue)
	{
		// The first row seen for a chapter wins. Later rows with the same chapter are skipped
		// here, so Add never sees a duplicate key.
		if (mHash_SkipQuestData.ContainsKey(pValue.m_byQuestChapter))
			return;

		mHash_SkipQuestData.Add(pValue.m_byQuestChapter, pValue);
	}


	//=============================================================================================================
	// 스킵버튼 데이터
	//=============================================================================================================
	public SKIPQUEST GetSkipQuest(byte byChapter)
	{
		if (mHash_SkipQuestData.ContainsKey(byChapter))
			return mHash_SkipQuestData[byChapter];

		return null;
	}

	public bool IsShowSkipButton(byte byChapter)
	{
		if (mHash_SkipQuestData.ContainsKey(byChapter))
			return mHash_SkipQuestData[byChapter].m_bySkipLimit == 1 ? true : false;

		return false;
	}

	public bool IsShowStoryButton(byte byChapter)
	{
		if (mHash_SkipQuestData.ContainsKey(byChapter))
			return mHash_SkipQuestData[byChapter].m_byDialogLimit == 1 ? true : false;

		return false;
	}
}

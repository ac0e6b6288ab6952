using System.Collections;
using System.Collections.Generic;
using GAME;
using PROTOCOL.GAME;

/// <summary>
/// Hero combinations (sol_combination_skill table, SolCombinationInfo_Data rows of the table
/// manager): which ones the placed heroes complete, the week's bonus combinations the server picks,
/// and a combination's place in the list sorted by unique (the "sort number" the batch screens
/// save).
/// </summary>
public class NrSolCombinationSkillInfoManager
{
	private Dictionary<int, long> m_kWeekCombination = new Dictionary<int, long>();

	private NrSolCombinationSkillInfoManager()
	{
	}

	public SolCombinationInfo_Data GetSolCombinationDataByUniqeKey(int i32Unique)
	{
		return NrTSingleton<NrBaseTableManager>.Instance.GetResource<SolCombinationInfo_Data>(i32Unique.ToString());
	}

	/// <summary>Every combination, sorted by unique.</summary>
	public List<KeyValuePair<long, SolCombinationInfo_Data>> GetCombinationInfoSortedSorList()
	{
		List<KeyValuePair<long, SolCombinationInfo_Data>> kList = new List<KeyValuePair<long, SolCombinationInfo_Data>>();
		ICollection kRows = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<SolCombinationInfo_Data>();
		if (kRows != null)
		{
			foreach (SolCombinationInfo_Data kData in kRows)
			{
				kList.Add(new KeyValuePair<long, SolCombinationInfo_Data>(kData.m_nCombinationUnique, kData));
			}
		}
		kList.Sort((a, b) => a.Key.CompareTo(b.Key));
		return kList;
	}

	/// <summary>The combination's index in the sorted list, or -1.</summary>
	public int GetSortNumByUniqeKey(int i32Unique)
	{
		List<KeyValuePair<long, SolCombinationInfo_Data>> kList = GetCombinationInfoSortedSorList();
		return kList.FindIndex(x => x.Key == i32Unique);
	}

	/// <summary>The unique at that index of the sorted list, or -1.</summary>
	public int GetUniqeKeyBySortNum(int i32Num)
	{
		List<KeyValuePair<long, SolCombinationInfo_Data>> kList = GetCombinationInfoSortedSorList();
		if (i32Num < 0 || i32Num >= kList.Count)
			return -1;
		return (int)kList[i32Num].Key;
	}

	public string GetTextTitleKeyByUniqeKey(int i32Unique)
	{
		SolCombinationInfo_Data kData = GetSolCombinationDataByUniqeKey(i32Unique);
		return (kData == null) ? string.Empty : kData.m_strTextTitleKey;
	}

	/// <summary>The colour code a combination's title is written in: the week's bonus ones stand out.</summary>
	public string GetTitleColorByState(eSOLCOMBINATION_STATE eState)
	{
		if (eState == eSOLCOMBINATION_STATE.WEEK_COMPLETE)
			return NrTSingleton<CTextParser>.Instance.GetTextColor("1107");
		return NrTSingleton<CTextParser>.Instance.GetTextColor("1002");
	}

	/// <summary>
	/// The shown combinations whose every hero kind is among the given kinds, sorted by unique; a
	/// week's bonus combination (not yet expired) gets WEEK_COMPLETE.
	/// </summary>
	public Dictionary<int, eSOLCOMBINATION_STATE> GetServiceableCombinationDic(List<int> kCharKinds)
	{
		Dictionary<int, eSOLCOMBINATION_STATE> kResult = new Dictionary<int, eSOLCOMBINATION_STATE>();
		if (kCharKinds == null)
			return kResult;
		long i64Now = PROTOCOL.PublicMethod.GetCurTime();
		foreach (KeyValuePair<long, SolCombinationInfo_Data> kPair in GetCombinationInfoSortedSorList())
		{
			SolCombinationInfo_Data kData = kPair.Value;
			if (kData.m_nCombinationIsShow == 0)
				continue;
			List<string> kCodes = kData.GetSolCombinationCharCodeList();
			if (kCodes.Count == 0)
				continue;
			bool bComplete = true;
			foreach (string strCode in kCodes)
			{
				if (!kCharKinds.Contains(NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(strCode)))
				{
					bComplete = false;
					break;
				}
			}
			if (!bComplete)
				continue;
			long i64RefreshTime;
			bool bWeek = m_kWeekCombination.TryGetValue(kData.m_nCombinationUnique, out i64RefreshTime) && (i64RefreshTime == 0 || i64RefreshTime > i64Now);
			kResult[kData.m_nCombinationUnique] = bWeek ? eSOLCOMBINATION_STATE.WEEK_COMPLETE : eSOLCOMBINATION_STATE.COMPLETE;
		}
		return kResult;
	}

	/// <summary>Shows (1) or hides (0) a combination, as the server's limit info says.</summary>
	public void SetShowHide(int i32Unique, int i32Show)
	{
		SolCombinationInfo_Data kData = GetSolCombinationDataByUniqeKey(i32Unique);
		if (kData != null)
			kData.m_nCombinationIsShow = i32Show;
	}

	/// <summary>Replaces the week's bonus combinations.</summary>
	public void SetRandCombinationList(WEEK_SOLCOMBINATION_INFO[] arInfo)
	{
		m_kWeekCombination.Clear();
		if (arInfo == null)
			return;
		foreach (WEEK_SOLCOMBINATION_INFO kInfo in arInfo)
		{
			SetRandCombination(kInfo);
		}
	}

	/// <summary>Sets one bonus combination and when it runs out.</summary>
	public void SetRandCombination(WEEK_SOLCOMBINATION_INFO kInfo)
	{
		if (kInfo.i32CombinationUnique <= 0)
			return;
		m_kWeekCombination[kInfo.i32CombinationUnique] = kInfo.i64RefreshTime;
	}
}

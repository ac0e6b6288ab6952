/*
 * Builds its lookup maps lazily: every lookup first calls Refresh, which rebuilds both maps from
 * the table manager's CHARKIND_INFO rows when that row count or the BASE_SOLGRADEINFO row count
 * differs from the last build, and then hangs each grade row on the kind with the same char code.
 * The other getters go through GetCharKindInfo or GetCharKindInfoFromCode and return 0, null or an
 * empty string for an unknown kind. Class type codes are a separate map, filled only by
 * SetClassTypeCodeInfo and never touched by a rebuild.
 */
using System.Collections;
using System.Collections.Generic;
using UnityForms;

/// <summary>
/// The char kinds by kind and by char code, built from the CHARKIND_INFO rows of the table manager
/// (rebuilt when more rows have been read), with the grade data of each kind and the class codes.
/// </summary>
public class NrCharKindInfoManager
{
	private Dictionary<int, NrCharKindInfo> m_kCharKind = new Dictionary<int, NrCharKindInfo>();
	private Dictionary<string, NrCharKindInfo> m_kCharCode = new Dictionary<string, NrCharKindInfo>();
	private Dictionary<string, long> m_kClassTypeCode = new Dictionary<string, long>();
	/// <summary>
	/// Both counts start at -1, so the first Refresh rebuilds even when both tables are still empty
	/// (counts 0).
	/// </summary>
	private int m_nLoadedKindCount = -1;
	private int m_nLoadedGradeCount = -1;

	private NrCharKindInfoManager()
	{
	}

	private void Refresh()
	{
		NrBaseTableManager kTable = NrTSingleton<NrBaseTableManager>.Instance;
		ICollection kRows = kTable.GetResource_Col<CHARKIND_INFO>();
		ICollection kGrades = kTable.GetResource_Col<BASE_SOLGRADEINFO>();
		int nKindCount = (kRows == null) ? 0 : kRows.Count;
		int nGradeCount = (kGrades == null) ? 0 : kGrades.Count;
		// Only the two row counts are compared; nothing else triggers a rebuild.
		if (nKindCount == m_nLoadedKindCount && nGradeCount == m_nLoadedGradeCount)
			return;
		m_nLoadedKindCount = nKindCount;
		m_nLoadedGradeCount = nGradeCount;
		// The kind objects are created anew on each build, so the grade data of the old objects
		// goes with them and each grade row is added once per build.
		m_kCharKind.Clear();
		m_kCharCode.Clear();
		if (kRows != null)
		{
			foreach (CHARKIND_INFO kRow in kRows)
			{
				NrCharKindInfo kInfo = new NrCharKindInfo(kRow);
				// A later row with the same CHARKIND or CHARCODE replaces the earlier one in that
				// map.
				m_kCharKind[kRow.CHARKIND] = kInfo;
				m_kCharCode[kRow.CHARCODE] = kInfo;
			}
		}
		if (kGrades != null)
		{
			foreach (BASE_SOLGRADEINFO kGrade in kGrades)
			{
				NrCharKindInfo kInfo = null;
				// Grade rows are matched by char code, and a row whose code names no kind is
				// skipped. This loop must run after the kind loop because it looks kinds up in
				// m_kCharCode.
				if (m_kCharCode.TryGetValue(kGrade.CHARCODE, out kInfo))
					kInfo.GetCHARKIND_SOLGRADEINFO().AddGrade(kGrade.GRADE, kGrade.MAXLEVEL);
			}
		}
	}

	public NrCharKindInfo GetCharKindInfo(int nCharKind)
	{
		Refresh();
		NrCharKindInfo kInfo = null;
		m_kCharKind.TryGetValue(nCharKind, out kInfo);
		return kInfo;
	}

	public NrCharKindInfo GetCharKindInfoFromCode(string strCharCode)
	{
		// This check comes before the lookup because Dictionary.TryGetValue throws on a null key.
		if (string.IsNullOrEmpty(strCharCode))
			return null;
		Refresh();
		NrCharKindInfo kInfo = null;
		m_kCharCode.TryGetValue(strCharCode, out kInfo);
		return kInfo;
	}

	public int GetCharKindByCode(string strCharCode)
	{
		NrCharKindInfo kInfo = GetCharKindInfoFromCode(strCharCode);
		// Unknown and empty codes both give kind 0.
		return (kInfo == null) ? 0 : kInfo.GetCharKind();
	}

	public CHARKIND_INFO GetBaseCharKindInfo(int nCharKind)
	{
		NrCharKindInfo kInfo = GetCharKindInfo(nCharKind);
		return (kInfo == null) ? null : kInfo.GetCHARKIND_INFO();
	}

	public string GetName(int nCharKind)
	{
		NrCharKindInfo kInfo = GetCharKindInfo(nCharKind);
		return (kInfo == null) ? string.Empty : kInfo.GetName();
	}

	public string GetName(string strCharCode)
	{
		// An unknown code becomes kind 0, which gives an empty string unless some row has kind 0.
		return GetName(GetCharKindByCode(strCharCode));
	}

	public bool IsUserCharKind(int nCharKind)
	{
		return IsUserCharKind(GetCharKindInfo(nCharKind));
	}

	public bool IsUserCharKind(NrCharKindInfo kInfo)
	{
		return kInfo != null && kInfo.GetCHARKIND_INFO().CHARTYPE == (int)CHARKIND_INFO.eCHARTYPE.USER;
	}

	public void SetClassTypeCodeInfo(string strCode, long i64ClassType)
	{
		m_kClassTypeCode[strCode] = i64ClassType;
	}

	public long GetClassTypeCodeInfo(string strCode)
	{
		long i64ClassType = 0L;
		m_kClassTypeCode.TryGetValue(strCode, out i64ClassType);
		return i64ClassType;
	}

	public short GetLegendType(int nCharKind, int nGrade)
	{
		NrCharKindInfo kInfo = GetCharKindInfo(nCharKind);
		return (kInfo == null) ? (short)0 : kInfo.GetLegendType(nGrade);
	}

	/// <summary>
	/// A legend soldier's name carries the legend mark (interface text 1485) in front.
	/// </summary>
	public string GetLegendName(int nCharKind, int nGrade, string strName)
	{
		if (GetLegendType(nCharKind, nGrade) <= 0)
			return strName;
		return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1485") + strName;
	}

	/// <summary>The legend frame, or null for a soldier that is no legend at this grade (the caller keeps its frame).</summary>
	public UIBaseInfoLoader GetLegendFrame(int nCharKind, int nGrade)
	{
		if (GetLegendType(nCharKind, nGrade) <= 0)
			return null;
		return NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary("Win_I_FrameLegend");
	}

	public UIBaseInfoLoader GetLegendFrame(NkSoldierInfo kSolInfo)
	{
		if (kSolInfo == null)
			return null;
		return GetLegendFrame(kSolInfo.GetCharKind(), kSolInfo.GetGrade());
	}

	public UIBaseInfoLoader GetSolLargeGradeImg_Renewal(int nCharKind, int nGrade, byte ui8ExPlusGrade, bool bLeader)
	{
		// Example: grade 3 with ui8ExPlusGrade 1 gives the key Win_I_GradeLL5 at a legend grade
		// and Win_I_GradeL5 otherwise.
		string strKey = string.Format("Win_I_GradeL{0}{1}", (GetLegendType(nCharKind, nGrade) > 0) ? "L" : string.Empty, nGrade + 1 + ui8ExPlusGrade);
		return NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary(strKey);
	}

	/// <summary>
	/// The grade's text: interface text 1490 + grade for ordinary grades, 1491 + grade for legend.
	/// </summary>
	public string GetHeroGradeTextByLegendType(int nCharKind, int nGrade, int nType = 0)
	{
		// Example: grade 2 with nType 0 gives text key 1510 below the legend grade and 1511 from
		// it on.
		int nBase = (GetLegendType(nCharKind, nGrade) > 0) ? 1491 : 1490;
		return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface((nBase + nGrade * 10 + nType).ToString());
	}

	public string GetHeroGradeTextByLegendTypeForKnight(int nCharKind, int nGrade)
	{
		return GetHeroGradeTextByLegendType(nCharKind, nGrade, 1);
	}

	public short GetGradeMaxLevel(int nCharKind, byte ui8Grade)
	{
		NrCharKindInfo kInfo = GetCharKindInfo(nCharKind);
		return (kInfo == null) ? (short)0 : kInfo.GetCHARKIND_SOLGRADEINFO().GetMaxLevel(ui8Grade);
	}

	public byte GetMaxGrade(int nCharKind)
	{
		NrCharKindInfo kInfo = GetCharKindInfo(nCharKind);
		return (kInfo == null) ? (byte)0 : kInfo.GetCHARKIND_SOLGRADEINFO().GetMaxGrade();
	}

	/// <summary>
	/// The kind's myth skill; index 0 is the skill itself, a later index is that battle skill slot.
	/// </summary>
	public int GetCharKindbyMythSkillUnique(int nCharKind, int nIndex)
	{
		NrCharKindInfo kInfo = GetCharKindInfo(nCharKind);
		if (kInfo == null)
			return 0;
		// An index past the battle skill range gives 0 through GetBattleSkillUnique's bounds
		// check.
		return (nIndex <= 0) ? kInfo.GetCHARKIND_INFO().MYTHSKILL : kInfo.GetBattleSkillUnique(nIndex);
	}
}

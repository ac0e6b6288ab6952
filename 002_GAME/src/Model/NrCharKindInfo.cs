/// <summary>
/// One char kind as the client sees it: its CHARKIND_INFO row joined by char code with its attack,
/// class, stat and grade data.
/// </summary>
public class NrCharKindInfo
{
	public enum CHAR_KIND
	{
		START = 0
	}

	private CHARKIND_INFO m_kInfo;
	private CHARKIND_SOLGRADEINFO m_kSolGradeInfo = new CHARKIND_SOLGRADEINFO();

	public NrCharKindInfo(CHARKIND_INFO kInfo)
	{
		m_kInfo = kInfo;
	}

	public CHARKIND_INFO GetCHARKIND_INFO()						{ return m_kInfo; }
	public CHARKIND_SOLGRADEINFO GetCHARKIND_SOLGRADEINFO()		{ return m_kSolGradeInfo; }
	public int GetCharKind()										{ return m_kInfo.CHARKIND; }
	public string GetCode()										{ return m_kInfo.CHARCODE; }
	public string GetBundlePath()								{ return m_kInfo.BUNDLEPATH; }
	public string GetWeaponTextureKey()							{ return m_kInfo.WEAPONKEY; }
	public string GetPosKey()									{ return m_kInfo.POSKEY; }
	public int GetScale()										{ return m_kInfo.SCALE; }
	public bool IsDemiGod()										{ return m_kInfo.DEMIGODTYPE > 0; }
	public int GetDemigodType()									{ return m_kInfo.DEMIGODTYPE; }
	public bool IsImmortal()									{ return m_kInfo.IMMORTAL != 0; }
	/// <summary>An immortal kind's slot (the IMMORTAL column), which the nature tables key it by.</summary>
	public int GetImmortalSlot()								{ return m_kInfo.IMMORTAL; }

	public string GetName()
	{
		return NrTSingleton<NrTextMgr>.Instance.GetTextFromCharInfo(m_kInfo.TEXTKEY);
	}

	public string GetDesc()
	{
		return NrTSingleton<NrTextMgr>.Instance.GetTextFromCharInfo(m_kInfo.DESCKEY);
	}

	public CHARKIND_ATTACKINFO GetCHARKIND_ATTACKINFO()
	{
		return NrTSingleton<NrBaseTableManager>.Instance.GetResource<CHARKIND_ATTACKINFO>(m_kInfo.CHARCODE);
	}

	/// <summary>
	/// The class bits of the kind (CHARKIND_CLASSINFO), 0 when it has none.
	/// </summary>
	public long GetClassType()
	{
		CHARKIND_CLASSINFO kClass = NrTSingleton<NrBaseTableManager>.Instance.GetResource<CHARKIND_CLASSINFO>(m_kInfo.CHARCODE);
		return (kClass == null) ? 0L : kClass.CLASSTYPE;
	}

	public bool IsATB(long i64ATB, CHARKIND_INFO.eATB_IDX eIdx)
	{
		return (m_kInfo.ATB[(int)eIdx] & i64ATB) != 0L;
	}

	public string GetPortraitFile1()
	{
		return m_kInfo.PORTRAIT;
	}

	/// <summary>
	/// The portrait for a grade: legend grades use the legend picture ("_L"), and a costume key
	/// replaces the kind's own picture.
	/// </summary>
	public string GetPortraitFile1(byte ui8Grade, string strCostumeKey = "")
	{
		string strFile = string.IsNullOrEmpty(strCostumeKey) ? m_kInfo.PORTRAIT : strCostumeKey;
		if (GetLegendType(ui8Grade) > 0)
			strFile += "_L";
		return strFile;
	}

	/// <summary>
	/// 1 from the kind's legend grade on, 0 below it or for kinds without legend grades.
	/// </summary>
	public short GetLegendType(int nGrade)
	{
		if (m_kInfo.LEGENDGRADE == 0)
			return 0;
		return (short)((nGrade >= m_kInfo.LEGENDGRADE) ? 1 : 0);
	}

	public bool IsSpecialHero(int nGrade)
	{
		return m_kInfo.SPECIALGRADE > 0 && nGrade >= m_kInfo.SPECIALGRADE;
	}

	/// <summary>
	/// The season a soldier of this kind belongs to; legend grades count one season later.
	/// </summary>
	public byte GetSeason(byte ui8Grade)
	{
		return (byte)(m_kInfo.SEASON + GetLegendType(ui8Grade));
	}

	public int GetBattleSkillUnique(int nIndex)
	{
		if (nIndex < 0 || nIndex >= CHARKIND_INFO.MAX_BATTLESKILL)
			return 0;
		return m_kInfo.BATTLESKILL[nIndex];
	}

	public int GetBattleSkillLevelByIndex(int nIndex)
	{
		if (nIndex < 0 || nIndex >= CHARKIND_INFO.MAX_BATTLESKILL)
			return 0;
		return m_kInfo.BATTLESKILLLEVEL[nIndex];
	}

	public BATTLESKILL_BASE GetMythBattleSkill()
	{
		return NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(m_kInfo.MYTHSKILL);
	}
}

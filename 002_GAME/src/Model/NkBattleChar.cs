using GAME;
using PROTOCOL.GAME;

/// <summary>
/// A character on the battle field: its battle unique (BUID), side, soldier and person, its state
/// and skill flags, its active buffs and the path it moves on. Drawing goes through the engine
/// stand-in only.
/// </summary>
public class NkBattleChar
{
	/// <summary>
	/// One active skill buff on the character.
	/// </summary>
	public class BattleSkillBufData
	{
		public int BSkillBufSkillUnique;
		public int BSkillBufSkillLevel;
		public int BSkillBufTurn;
	}

	public const int MAX_BATTLESKILL_BUF = 30;

	private short m_i16BUID;
	public eBATTLE_ALLY Ally;
	public bool m_bDeadReaservation;
	public bool IsDemiGodSoldier;
	public long AddHP;
	public GS_CHAR_PATH[] MovePath;
	public BattleSkillBufData[] m_BattleSkillBufData = new BattleSkillBufData[MAX_BATTLESKILL_BUF];

	private NrPersonInfoBase m_kPersonInfo = new NrPersonInfoBase();
	private int m_i32BattleCharATB;
	private int m_i32BattleSkillCharATB;
	private Nr3DCharBase m_k3DChar;

	public NkBattleChar()
	{
		for (int i = 0; i < MAX_BATTLESKILL_BUF; i++)
			m_BattleSkillBufData[i] = new BattleSkillBufData();
	}

	public void SetBUID(short i16BUID)
	{
		m_i16BUID = i16BUID;
	}

	public short GetBUID()
	{
		return m_i16BUID;
	}

	public NrPersonInfoBase GetPersonInfo()
	{
		return m_kPersonInfo;
	}

	public NkSoldierInfo GetSoldierInfo()
	{
		return m_kPersonInfo.GetSoldierInfo(0);
	}

	public long GetSolID()
	{
		return GetSoldierInfo().GetSolID();
	}

	public NrCharKindInfo GetCharKindInfo()
	{
		return NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(m_kPersonInfo.GetKind(0));
	}

	public long GetMaxHP()
	{
		return GetSoldierInfo().GetMaxHP();
	}

	/// <summary>
	/// Changes the kind the character is (a transformation); with bMake3D its model is made again.
	/// </summary>
	public void SetKind(int i32CharKind, bool bMake3D)
	{
		m_kPersonInfo.SetCharKind(0, i32CharKind);
		GetSoldierInfo().SetCharKind(i32CharKind);
		if (bMake3D)
			Create3DGrahpicData();
	}

	public void Create3DGrahpicData()
	{
		if (m_k3DChar != null)
			m_k3DChar.Release();
		m_k3DChar = new Nr3DCharBase(m_kPersonInfo.GetCharName());
	}

	public void SetBattleCharATB(int i32ATB)
	{
		m_i32BattleCharATB = i32ATB;
	}

	public bool IsBattleCharATB(BATTLEATB eATB)
	{
		return (m_i32BattleCharATB & (int)eATB) != 0;
	}

	public void SetBattleSkillCharATB(int i32ATB)
	{
		m_i32BattleSkillCharATB = i32ATB;
	}

	public bool IsCharKindATB(BATTLESKILLATB eATB)
	{
		return (m_i32BattleSkillCharATB & (int)eATB) != 0;
	}

	/// <summary>
	/// The level of the buff of the skill on the character, 0 when it has none.
	/// </summary>
	public int GetBattleSkillBuffData(int nSkillUnique)
	{
		for (int i = 0; i < MAX_BATTLESKILL_BUF; i++)
		{
			if (m_BattleSkillBufData[i].BSkillBufSkillUnique == nSkillUnique)
				return m_BattleSkillBufData[i].BSkillBufSkillLevel;
		}
		return 0;
	}

	/// <summary>
	/// Drops buffs whose turns have run out.
	/// </summary>
	public void CheckBattleSkillBuffeffect()
	{
		for (int i = 0; i < MAX_BATTLESKILL_BUF; i++)
		{
			if (m_BattleSkillBufData[i].BSkillBufSkillUnique > 0 && m_BattleSkillBufData[i].BSkillBufTurn <= 0)
			{
				m_BattleSkillBufData[i].BSkillBufSkillUnique = 0;
				m_BattleSkillBufData[i].BSkillBufSkillLevel = 0;
			}
		}
	}

	/// <summary>
	/// Marks the character to be taken off the field (1: at once, 2: after its death motion).
	/// </summary>
	public void SetDeleteChar(int i32DeleteType)
	{
		m_bDeadReaservation = true;
		if (m_k3DChar != null)
		{
			m_k3DChar.Release();
			m_k3DChar = null;
		}
	}
}

using System.Collections.Generic;
using GAME;
using PROTOCOL;

/// <summary>
/// The characters on the battle field by battle unique (BUID), and the soldiers' sub data the
/// server sent for the battle.
/// </summary>
public class NkBattleCharManager
{
	public const int MAX_BATTLE_CHAR = 100;

	private NkBattleChar[] m_arChar = new NkBattleChar[MAX_BATTLE_CHAR];
	private Dictionary<long, BATTLE_SOLDIER_SUBDATA_INFO> m_kSolSubData = new Dictionary<long, BATTLE_SOLDIER_SUBDATA_INFO>();

	private NkBattleCharManager()
	{
	}

	/// <summary>Puts a character on the field under its BUID (replacing the one there).</summary>
	public void SetChar(short i16BUID, NkBattleChar kChar)
	{
		if (i16BUID < 0 || i16BUID >= MAX_BATTLE_CHAR)
			return;
		kChar.SetBUID(i16BUID);
		m_arChar[i16BUID] = kChar;
	}

	public NkBattleChar GetCharByBUID(int i16BUID)
	{
		if (i16BUID < 0 || i16BUID >= MAX_BATTLE_CHAR)
			return null;
		return m_arChar[i16BUID];
	}

	public NkBattleChar[] GetCharArray()
	{
		return m_arChar;
	}

	public NkBattleChar GetCharByKind_Ally(int i32CharKind, eBATTLE_ALLY eAlly)
	{
		for (int i = 0; i < MAX_BATTLE_CHAR; i++)
		{
			NkBattleChar kChar = m_arChar[i];
			if (kChar != null && kChar.Ally == eAlly && kChar.GetSoldierInfo().GetCharKind() == i32CharKind)
				return kChar;
		}
		return null;
	}

	public void ClearSolSubDataList()
	{
		m_kSolSubData.Clear();
	}

	/// <summary>
	/// Keeps each soldier's sub data and gives it to the soldier of the field character.
	/// </summary>
	public void SetSolSubDataList(BATTLE_SOLDIER_SUBDATA_INFO[] arSubData)
	{
		for (int i = 0; i < arSubData.Length; i++)
		{
			BATTLE_SOLDIER_SUBDATA_INFO kSub = arSubData[i];
			m_kSolSubData[kSub.SolID] = kSub;
			for (int j = 0; j < MAX_BATTLE_CHAR; j++)
			{
				NkBattleChar kChar = m_arChar[j];
				if (kChar == null || kChar.GetSolID() != kSub.SolID)
					continue;
				for (int k = 0; k < kSub.SolSubData.Length; k++)
					kChar.GetSoldierInfo().SetSolSubData(k, kSub.SolSubData[k]);
			}
		}
	}
}

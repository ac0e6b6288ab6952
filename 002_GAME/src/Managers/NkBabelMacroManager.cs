using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The repeat-battle macro of the tower: started from the tower dialogs, it walks its statuses
/// (line-up check, injury check, battle...) until a packet or the player stops it.
/// </summary>
public class NkBabelMacroManager
{
	private eBABEL_MACRO_STATUS m_eStatus = eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_NONE;
	private List<long> m_lstInjurySolID = new List<long>();

	/// <summary>The run continues a battle series rather than starting a new one.</summary>
	public bool IsContinueBattle = false;

	private NkBabelMacroManager()
	{
	}

	public void Start(bool bRepeat, bool bQuickBattle, bool bFriendBattle)
	{
		m_lstInjurySolID.Clear();
		SetStatus(eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_INIT);
	}

	public bool IsMacro()
	{
		return m_eStatus != eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_NONE;
	}

	public void SetStatus(eBABEL_MACRO_STATUS eStatus)
	{
		SetStatus(eStatus, 0f);
	}

	/// <summary>Moves to a status that may go on after fDelay seconds. NONE ends the run.</summary>
	public void SetStatus(eBABEL_MACRO_STATUS eStatus, float fDelay)
	{
		m_eStatus = eStatus;
		if (eStatus == eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_NONE)
		{
			IsContinueBattle = false;
		}
	}

	/// <summary>Stop asked for (true) or withdrawn (false); the run's statuses don't depend on it.</summary>
	public void SetStop(bool bStop)
	{
	}

	/// <summary>A soldier's injury changed while the macro runs: the injury check waits for its cure.</summary>
	public void SetRequestInjury(long i64SolID)
	{
		if (!IsMacro())
		{
			return;
		}
		if (!m_lstInjurySolID.Contains(i64SolID))
		{
			m_lstInjurySolID.Add(i64SolID);
		}
	}
}

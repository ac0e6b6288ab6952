using UnityForms;

/// <summary>
/// Daily attendance gifts: the server group the player joined (its gifts differ) and the lobby's
/// reminder that today's gift is waiting.
/// </summary>
public class NrDailyGiftManager
{
	private long m_i64ServerGroupUnique = 0;
	private bool m_bDailyAttendNotify = false;

	private NrDailyGiftManager()
	{
	}

	public void SetServerGroupUnique(long i64ServerGroupUnique)
	{
		m_i64ServerGroupUnique = i64ServerGroupUnique;
	}

	/// <summary>
	/// Entering the lobby: the reminder is on while today's attendance gift has not been taken
	/// (the attendance day sub-data is 0).
	/// </summary>
	public void SetDailyAttendNotify()
	{
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		m_bDailyAttendNotify = kMyCharInfo != null && kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.EventAttendDay) == 0;
	}
}

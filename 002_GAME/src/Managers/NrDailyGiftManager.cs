/// <summary>
/// Daily attendance gifts: the start and the lobby hand it the player's server group and ask for the
/// reminder; no screen here shows either, so nothing is kept.
/// </summary>
public class NrDailyGiftManager
{
	private NrDailyGiftManager()
	{
	}

	public void SetServerGroupUnique(long i64ServerGroupUnique)
	{
	}

	public void SetDailyAttendNotify()
	{
	}
}

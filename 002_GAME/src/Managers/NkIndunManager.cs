/// <summary>
/// The instance dungeon the player is in: the handlers report which one, its time, its players and its
/// result; no screen reads them back, so nothing is kept.
/// </summary>
public class NkIndunManager
{
	private NkIndunManager()
	{
	}

	public void SetIndunInfo(int nIndunIDX, int nIndunUnique)
	{
	}

	public void SetIndunTime(float fTime)
	{
	}

	public void SetIndunInfoDlg(float fTime, int nUserNum)
	{
	}

	public void SetResult(int nIndunUnique, bool bWin, eINDUN_CLOSE_REASON eReason, long i64RewardGold)
	{
	}

	public void Clear()
	{
	}
}

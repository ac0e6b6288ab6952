/// <summary>
/// The instance dungeon the player is in: which one, the time left and the players in it, and
/// its result.
/// </summary>
public class NkIndunManager
{
	private int m_nIndunIDX = -1;
	private int m_nIndunUnique = -1;
	private float m_fTime = 0f;
	private int m_nUserNum = 0;
	private bool m_bResult = false;
	private bool m_bWin = false;
	private eINDUN_CLOSE_REASON m_eCloseReason;
	private long m_i64RewardGold = 0;

	private NkIndunManager()
	{
	}

	public void SetIndunInfo(int nIndunIDX, int nIndunUnique)
	{
		m_nIndunIDX = nIndunIDX;
		m_nIndunUnique = nIndunUnique;
		m_bResult = false;
	}

	public void SetIndunTime(float fTime)
	{
		m_fTime = fTime;
	}

	public void SetIndunInfoDlg(float fTime, int nUserNum)
	{
		m_fTime = fTime;
		m_nUserNum = nUserNum;
	}

	public void SetResult(int nIndunUnique, bool bWin, eINDUN_CLOSE_REASON eReason, long i64RewardGold)
	{
		if (nIndunUnique != m_nIndunUnique)
		{
			return;
		}
		m_bResult = true;
		m_bWin = bWin;
		m_eCloseReason = eReason;
		m_i64RewardGold = i64RewardGold;
	}

	public void Clear()
	{
		m_nIndunIDX = -1;
		m_nIndunUnique = -1;
		m_fTime = 0f;
		m_nUserNum = 0;
		m_bResult = false;
		m_bWin = false;
		m_i64RewardGold = 0;
	}
}

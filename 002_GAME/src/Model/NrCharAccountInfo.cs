/// <summary>
/// Account data of the signed-in user: the session keys from the servers and the three character
/// slots of the character list (slot 1..3 to char ID).
/// </summary>
public class NrCharAccountInfo
{
	public const int MAX_SLOT = 3;

	public long m_UID;
	public int m_siAuthSessionKey;
	public long m_i64AccountWorldInfoKey;
	public int m_nMasterLevel;
	public string m_szAuthKey = string.Empty;
	public long m_nSerialNumber;
	public int m_nConfirmCheck;
	public int m_nGetConfirmItem;
	public long m_nChatBlockDate;
	public long m_nUserRegDate;

	private int[] m_arSlotCharID = new int[MAX_SLOT + 1];

	public NrCharAccountInfo()
	{
		InitSlotChar();
	}

	public void InitSlotChar()
	{
		for (int i = 0; i <= MAX_SLOT; i++)
			m_arSlotCharID[i] = 0;
	}

	/// <summary>
	/// Puts the char ID into the first empty slot; returns the slot, or 0 when all are taken.
	/// </summary>
	public int AddSlotChar(int nCharID)
	{
		for (int i = 1; i <= MAX_SLOT; i++)
		{
			if (m_arSlotCharID[i] == nCharID)
				return i;
		}
		for (int i = 1; i <= MAX_SLOT; i++)
		{
			if (m_arSlotCharID[i] == 0)
			{
				m_arSlotCharID[i] = nCharID;
				return i;
			}
		}
		return 0;
	}

	public void ChangeSlotCharID(int nOldCharID, int nNewCharID)
	{
		for (int i = 1; i <= MAX_SLOT; i++)
		{
			if (m_arSlotCharID[i] == nOldCharID)
				m_arSlotCharID[i] = nNewCharID;
		}
	}

	public void DelSlotChar(int nCharID)
	{
		for (int i = 1; i <= MAX_SLOT; i++)
		{
			if (m_arSlotCharID[i] == nCharID)
				m_arSlotCharID[i] = 0;
		}
	}

	public int GetCharID(int nSlot)
	{
		if (nSlot < 1 || nSlot > MAX_SLOT)
			return 0;
		return m_arSlotCharID[nSlot];
	}

	/// <summary>
	/// The play-lock reward is due for a confirmed account that has not received its item yet.
	/// </summary>
	public bool isPlayLockEventReward()
	{
		return m_nConfirmCheck != 0 && m_nGetConfirmItem == 0;
	}
}

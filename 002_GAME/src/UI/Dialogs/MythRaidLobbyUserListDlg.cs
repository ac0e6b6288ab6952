using UnityForms;

/// <summary>
/// The myth raid lobby's party: a row per member with name, level, ready state, guardian and the
/// soldiers placed; while the lobby waits for the server the list shows it is locked.
/// </summary>
public class MythRaidLobbyUserListDlg : Form
{
	private NewListBox m_nlbUser;

	private DrawTexture m_dtWaitingLock;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "MythRaid/DLG_MythRaidLobbyUserList", G_ID.LOBBY_USER_INFO_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbUser = base.GetControl("NLB_User") as NewListBox;
		this.m_dtWaitingLock = base.GetControl("DT_WaitingLock") as DrawTexture;
		this.m_dtWaitingLock.Visible = false;
	}

	public void SetWaitingLock(bool bLock)
	{
		this.m_dtWaitingLock.Visible = bLock;
	}

	/// <summary>
	/// The members as the raid's party holds them; empty places are left out.
	/// </summary>
	public void RefreshSolInfo()
	{
		this.m_nlbUser.Clear();
		SoldierBatch.PartyPersonInfo[] kPersons = SoldierBatch.MYTHRAID_INFO.stMythRaidPersonInfo;
		for (int i = 0; i < kPersons.Length; i++)
		{
			if (kPersons[i].nPartyPersonID <= 0L)
			{
				continue;
			}
			NewListItem item = new NewListItem(this.m_nlbUser.ColumnNum, true, string.Empty);
			item.SetListItemData(0, kPersons[i].strCharName);
			item.SetListItemData(1, kPersons[i].nLevel.ToString());
			item.SetListItemData(2, kPersons[i].bReady.ToString());
			item.SetListItemData(3, kPersons[i].i16GuardianAngel.ToString());
			item.SetListItemData(4, this.GetSolCount(kPersons[i].nPartyPersonID).ToString());
			item.Data = kPersons[i];
			this.m_nlbUser.Add(item);
		}
		this.m_nlbUser.RepositionItems();
	}

	/// <summary>
	/// A member's placed soldiers changed.
	/// </summary>
	public void RefreshSolCount()
	{
		this.RefreshSolInfo();
	}

	/// <summary>
	/// A member chose a guardian: it is kept with the member and shown.
	/// </summary>
	public void SetGuardianInfo(long i64PersonID, short i16GuardianUnique)
	{
		SoldierBatch.PartyPersonInfo[] kPersons = SoldierBatch.MYTHRAID_INFO.stMythRaidPersonInfo;
		for (int i = 0; i < kPersons.Length; i++)
		{
			if (kPersons[i].nPartyPersonID == i64PersonID)
			{
				kPersons[i].i16GuardianAngel = i16GuardianUnique;
			}
		}
		this.RefreshSolInfo();
	}

	private int GetSolCount(long i64PersonID)
	{
		return (SoldierBatch.SOLDIERBATCH == null) ? 0 : SoldierBatch.SOLDIERBATCH.GetBabelTowerSolCount(i64PersonID);
	}
}

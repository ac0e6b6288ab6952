using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The babel tower party lobby: one row per member (name, level, ready, soldiers placed), the
/// level range the room takes and the own injured soldiers; the leader can put a member out.
/// Input waits while a party change is on its way to the server.
/// </summary>
public class BabelLobbyUserListDlg : Form
{
	private NewListBox m_nlbUser;

	private Label m_lbPossibleLevel;

	private Label m_lbInjuryCount;

	private bool m_bWaitingLock;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "BabelTower/DLG_BabelLobbyUserList", G_ID.BABELTOWER_LOBBY_USERLIST_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbUser = base.GetControl("NLB_User") as NewListBox;
		this.m_lbPossibleLevel = base.GetControl("LB_PossibleLevel") as Label;
		this.m_lbInjuryCount = base.GetControl("LB_InjuryCount") as Label;
		this.RefreshPossibleLevel();
	}

	public void SetWaitingLock(bool bLock)
	{
		this.m_bWaitingLock = bLock;
	}

	/// <summary>
	/// One row per member: name, level, ready mark, soldiers placed and, for the leader, the
	/// button that puts the member out.
	/// </summary>
	public void RefreshSolInfo()
	{
		SoldierBatch.PartyBatchInfo kParty = SoldierBatch.BABELTOWER_INFO;
		long i64MyPersonID = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID;
		bool bLeader = kParty.IsBabelLeader(i64MyPersonID);
		this.m_nlbUser.Clear();
		for (int i = 0; i < SoldierBatch.MAX_PARTY; i++)
		{
			SoldierBatch.PartyPersonInfo kPerson = kParty.stBabelPersonInfo[i];
			if (kPerson.nPartyPersonID <= 0L)
			{
				continue;
			}
			int nSolCount = (SoldierBatch.SOLDIERBATCH != null) ? SoldierBatch.SOLDIERBATCH.GetBabelTowerSolCount(kPerson.nPartyPersonID) : 0;
			NewListItem item = new NewListItem(this.m_nlbUser.ColumnNum, true, string.Empty);
			item.SetListItemData(0, kPerson.strCharName);
			item.SetListItemData(1, kPerson.nLevel.ToString());
			item.SetListItemData(2, kPerson.bReady ? "READY" : string.Empty);
			item.SetListItemData(3, nSolCount.ToString());
			if (bLeader && kPerson.nPartyPersonID != i64MyPersonID)
			{
				item.SetListItemData(4, "OUT", kPerson.nPartyPersonID, new EZValueChangedDelegate(this.OnClickKick), null, true, SpriteText.Font_Effect.NONE);
			}
			item.Data = kPerson.nPartyPersonID;
			this.m_nlbUser.Add(item);
		}
		this.m_nlbUser.RepositionItems();
	}

	public void RefreshSolCount()
	{
		this.RefreshSolInfo();
	}

	public void RefreshPossibleLevel()
	{
		this.m_lbPossibleLevel.SetText(string.Format("{0}~{1}", SoldierBatch.BABELTOWER_INFO.m_i16MinLevel, SoldierBatch.BABELTOWER_INFO.m_i16MaxLevel));
	}

	/// <summary>
	/// Shows how many of the own placed soldiers are injured.
	/// </summary>
	public void CheckInjurySoldierList()
	{
		this.m_lbInjuryCount.SetText(BabelTower_FunctionDlg.GetInjurySolIDs().Count.ToString());
	}

	private void OnClickKick(IUIObject obj)
	{
		if (this.m_bWaitingLock || obj == null || !(obj.Data is long))
		{
			return;
		}
		GS_BABELTOWER_LEAVE_REQ kReq = new GS_BABELTOWER_LEAVE_REQ();
		kReq.mode = 2;
		kReq.nLeavePersonID = (long)obj.Data;
		kReq.nBabelRoomIndex = SoldierBatch.BABELTOWER_INFO.m_nRoomIndex;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BABELTOWER_LEAVE_REQ, kReq);
		this.SetWaitingLock(true);
	}
}

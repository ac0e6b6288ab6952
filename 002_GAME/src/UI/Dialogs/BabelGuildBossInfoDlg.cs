/*
 * Fills the room's labels from the raw values given to SetBossInfo and adds player rows one at a
 * time. InitInfo empties only the player list; the labels keep their last text until SetBossInfo
 * runs again.
 */
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// One guild boss room: its floor, state, the boss's HP left, the reward state, who cleared it
/// and one row per player who fought there.
/// </summary>
public class BabelGuildBossInfoDlg : Form
{
	private Label m_lbFloor;

	private Label m_lbRoomState;

	private Label m_lbBossHP;

	private Label m_lbReward;

	private Label m_lbClearPerson;

	private NewListBox m_nlbPlayer;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "BabelTower/DLG_BabelGuildBossInfo", G_ID.GUILD_BOSS_INFO_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbFloor = base.GetControl("LB_Floor") as Label;
		this.m_lbRoomState = base.GetControl("LB_RoomState") as Label;
		this.m_lbBossHP = base.GetControl("LB_BossHP") as Label;
		this.m_lbReward = base.GetControl("LB_Reward") as Label;
		this.m_lbClearPerson = base.GetControl("LB_ClearPerson") as Label;
		this.m_nlbPlayer = base.GetControl("NLB_Player") as NewListBox;
		base.SetScreenCenter();
	}

	public void InitInfo()
	{
		this.m_nlbPlayer.Clear();
	}

	public void SetBossInfo(short i16Floor, byte byRoomState, long i64BossHP, byte byReward, long i64ClearPersonID)
	{
		this.m_lbFloor.SetText(i16Floor.ToString());
		this.m_lbRoomState.SetText(byRoomState.ToString());
		this.m_lbBossHP.SetText(i64BossHP.ToString());
		this.m_lbReward.SetText(byReward.ToString());
		// The clearing player's name comes from the guild member list; an ID not found there
		// leaves the label empty.
		NewGuildMember kMember = NrTSingleton<NewGuildManager>.Instance.GetMemberInfoFromPersonID(i64ClearPersonID);
		this.m_lbClearPerson.SetText((kMember != null) ? kMember.m_strCharName : string.Empty);
	}

	public void AddPlayerInfo(NEWGUILD_BOSS_PLAYER_INFO kPlayer)
	{
		NewListItem item = new NewListItem(this.m_nlbPlayer.ColumnNum, true, string.Empty);
		// The row number is the count before adding plus one, so players are numbered 1, 2, 3 in
		// arrival order and numbering starts again after InitInfo.
		item.SetListItemData(0, (this.m_nlbPlayer.Count + 1).ToString());
		// Only the number column is filled; the player record is just kept on the row.
		item.Data = kPlayer;
		this.m_nlbPlayer.Add(item);
		// The list is laid out again after every single add.
		this.m_nlbPlayer.RepositionItems();
	}
}

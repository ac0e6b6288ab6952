using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The guilds waiting to fight for a castle in the kings war: opened for a castle, it asks the
/// server for the wait list and shows a row per guild.
/// </summary>
public class KingsWar_BattleWait_DLG : Form
{
	private NewListBox m_nlbWaitGuild;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "KingsWar/DLG_KingsWar_BattleWait", G_ID.KINGSWAR_BATTLE_WAIT_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbWaitGuild = base.GetControl("NLB_WaitGuild") as NewListBox;
		base.SetScreenCenter();
	}

	public void SetCastleID(short i16CastleID)
	{
		GS_KINGSWAR_BATTLE_WAIT_LIST_REQ kReq = new GS_KINGSWAR_BATTLE_WAIT_LIST_REQ();
		kReq.i16CastleID = i16CastleID;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_KINGSWAR_BATTLE_WAIT_LIST_REQ, kReq);
	}

	public void Clear()
	{
		this.m_nlbWaitGuild.Clear();
	}

	public void AddList(GAME.GUILD_NAME_INFO kInfo)
	{
		NewListItem item = new NewListItem(this.m_nlbWaitGuild.ColumnNum, true, string.Empty);
		item.SetListItemData(0, TKString.NEWString(kInfo.szGuildName));
		item.Data = kInfo;
		this.m_nlbWaitGuild.Add(item);
	}

	public void RepositionItems()
	{
		this.m_nlbWaitGuild.RepositionItems();
	}
}

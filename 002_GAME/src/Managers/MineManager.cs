using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;

/// <summary>
/// Mines of the guild: the last search of the mine status list (mode and guild) and the one to
/// make again when the game is back from a mine's line-up or battle.
/// </summary>
public class MineManager
{
	/// <summary>Search mode of the last mine status request (1 = own guild's mines).</summary>
	public byte m_eLastSearchMode = 1;
	public long m_lastSearchGuildID = 0;
	private byte m_i8LastSearchPage = 1;
	private bool m_bReserveSceneChange;
	private GS_MINE_GUILD_CURRENTSTATUS_INFO_GET_REQ m_kReserveSceneChangePacket;

	private MineManager()
	{
	}

	public void Send_GS_MINE_GUILD_CURRENTSTATUS_INFO_GET_REQ(byte i8SearchMode, byte i8Page, long i64GuildID)
	{
		m_eLastSearchMode = i8SearchMode;
		m_i8LastSearchPage = i8Page;
		m_lastSearchGuildID = i64GuildID;

		GS_MINE_GUILD_CURRENTSTATUS_INFO_GET_REQ kReq = new GS_MINE_GUILD_CURRENTSTATUS_INFO_GET_REQ();
		kReq.i8SearchMode = i8SearchMode;
		kReq.i8Page = i8Page;
		kReq.i64GuildID = i64GuildID;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MINE_GUILD_CURRENTSTATUS_INFO_GET_REQ, kReq);
	}

	/// <summary>Asks again for the mine status list as last searched.</summary>
	public void MineStateRefresh()
	{
		Send_GS_MINE_GUILD_CURRENTSTATUS_INFO_GET_REQ(m_eLastSearchMode, m_i8LastSearchPage, m_lastSearchGuildID);
	}

	/// <summary>
	/// The mine status search (its mode and guild) that the line-up for a mine came from: once the
	/// game is back from the line-up or the battle, it is asked for again (SendReserveSceneChangePacket).
	/// </summary>
	public void SetReserveSceneChangePacket(byte i8MineGrade, long i64MineID, long i64GuildID, byte eSearchMode, bool bMilitary)
	{
		m_bReserveSceneChange = true;
		m_kReserveSceneChangePacket.i8SearchMode = eSearchMode;
		m_kReserveSceneChangePacket.i8Page = 1;
		m_kReserveSceneChangePacket.i64GuildID = i64GuildID;
	}

	/// <summary>
	/// Back from the mine's line-up or battle: the reserved status search goes once.
	/// </summary>
	public void SendReserveSceneChangePacket()
	{
		if (!m_bReserveSceneChange)
		{
			return;
		}
		m_bReserveSceneChange = false;
		Send_GS_MINE_GUILD_CURRENTSTATUS_INFO_GET_REQ(m_kReserveSceneChangePacket.i8SearchMode, m_kReserveSceneChangePacket.i8Page, m_kReserveSceneChangePacket.i64GuildID);
	}

	/// <summary>Closes the mine windows so they are built again from fresh data.</summary>
	public void ClearDlg()
	{
		FormsManager kForms = NrTSingleton<FormsManager>.Instance;
		kForms.CloseForm(G_ID.MINE_SEARCH_DLG);
		kForms.CloseForm(G_ID.MINE_SEARCH_DETAIL_INFO_DLG);
		kForms.CloseForm(G_ID.MINE_RECORD_DLG);
	}
}

/*
 * Guide entry that, once given a guild through SetInfo, requests that guild's detail info from the
 * server and shows a message naming the guild. Until SetInfo is called, or after Init clears it,
 * running does nothing and the text is empty.
 */
using UnityEngine;
using UnityForms;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.WORLD;



public class GameGuide_GuildRecommand : GameGuideInfo
{
	private GUILD_NAME_INFO					m_GuildName = null;

	public GameGuide_GuildRecommand ()
	{
	}

	public override void Init()
	{
		m_GuildName = null;

		base.Init();
	}

	public void SetInfo(GUILD_NAME_INFO GuildName)
	{
		m_GuildName	= GuildName;
	}

	public override void InitData()
	{
		m_nCheckTime = Time.realtimeSinceStartup;
	}


	public override void ExcuteGameGuide()
	{
		if (null == m_GuildName)
			return;

		// 검색 요청을 한다.
		GS_NEWGUILD_DETAILINFO_REQ pData = new GS_NEWGUILD_DETAILINFO_REQ();
		pData.i64GuildID = m_GuildName.i64GuildID;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWGUILD_DETAILINFO_REQ, pData);
		
		// Restarts m_nCheckTime from current real time after each request.
		InitData();
	}

	public void OpenUI()
	{
	}

	public override bool CheckGameGuideOnce()
	{
		return true;
	}

	/// <summary>
	/// Always passes, since CheckGameGuideOnce returns true.
	/// </summary>
	public override bool CheckGameGuide()
	{
		return CheckGameGuideOnce();
	}

	public override string GetGameGuideText()
	{
		if (null == m_GuildName)
			return string.Empty;

		string Text = string.Empty;
		// Fills the guild name into the guildname parameter of tooltip text "18".
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref Text,
														NrTSingleton<NrTextMgr>.Instance.GetTextFromToolTip("18"),		
														"guildname",	m_GuildName.GetGuildName());

		return	Text;
	}
}

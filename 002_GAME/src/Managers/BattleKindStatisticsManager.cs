/*
 * Sends the statistics screen's requests to the game server and handles the answers. Each Request_
 * method fills one REQ packet and sends it through SendPacket. Each answer either takes a ready
 * list or reads a count header and then that many entries from the same deserialize packet. It
 * then replaces the stored list and hands it to BattleStatisticsDlg if that form is open; answers
 * that arrive while the form is closed are only stored.
 */
using System.Collections.Generic;
using UnityForms;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;

/// <summary>
/// The statistics screen's requests and answers: soldier-kind statistics per battle room, the
/// rankers lists (arena, infinity battle, myth raid, fight power, purchases) and the guild list.
/// Answers go to the statistics dialog when it is open; the last lists are kept.
/// </summary>
public class BattleKindStatisticsManager
{
	/// <summary>
	/// Recv_GS_ARENA_RANK_ACK stores the caller's list object itself, so later changes the caller
	/// makes to it show here too; the other lists are built or copied by this class.
	/// </summary>
	private List<ARENA_RANK_INFO> m_lstArenaRank = new List<ARENA_RANK_INFO>();
	private List<INFIBATTLE_RANK_INFO> m_lstInfiRank = new List<INFIBATTLE_RANK_INFO>();
	private List<MYTHRAID_RANK_INFO> m_lstMythRaidRank = new List<MYTHRAID_RANK_INFO>();
	private List<STATISTICS_FIGHTPOWER_RANKER_INFO> m_lstFightPower = new List<STATISTICS_FIGHTPOWER_RANKER_INFO>();
	private List<STATISTICS_PURCHASEINCASH_RANKER_INFO> m_lstPurchaseInCash = new List<STATISTICS_PURCHASEINCASH_RANKER_INFO>();
	private List<BATTLE_CHARKIND_STATISTICS> m_lstCharKind = new List<BATTLE_CHARKIND_STATISTICS>();

	private BattleKindStatisticsManager()
	{
	}

	/// <summary>
	/// Null when the statistics form is not open or is not a BattleStatisticsDlg, which is why
	/// every answer handler checks before calling into it.
	/// </summary>
	private BattleStatisticsDlg GetDlg()
	{
		return NrTSingleton<FormsManager>.Instance.GetForm(G_ID.STATISTICS_DLG) as BattleStatisticsDlg;
	}

	public void Request_Statistics(int iBattleRoomType, byte bIsHardCore)
	{
		GS_BATTLE_CHARKIND_STATISTICS_REQ kReq = new GS_BATTLE_CHARKIND_STATISTICS_REQ();
		kReq.i32BattleRoomType = iBattleRoomType;
		kReq.bIsHardCore = bIsHardCore;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BATTLE_CHARKIND_STATISTICS_REQ, kReq);
	}

	public void Recv_GS_BATTLE_CHARKIND_STATISTICS_ACK(NkDeserializePacket kDeserializePacket)
	{
		// The header must be read before the entries: its i32Count tells how many
		// BATTLE_CHARKIND_STATISTICS follow in the same packet, read in order. With a count of 3
		// the loop reads three entries; a count of 0 or below leaves the list empty.
		GS_BATTLE_CHARKIND_STATISTICS_ACK kAck = kDeserializePacket.GetPacket<GS_BATTLE_CHARKIND_STATISTICS_ACK>();
		// A fresh list replaces the old one instead of clearing it, so a list passed to the dialog
		// by an earlier answer is not changed underneath it.
		m_lstCharKind = new List<BATTLE_CHARKIND_STATISTICS>();
		for (int i = 0; i < kAck.i32Count; i++)
		{
			m_lstCharKind.Add(kDeserializePacket.GetPacket<BATTLE_CHARKIND_STATISTICS>());
		}
		BattleStatisticsDlg kDlg = GetDlg();
		if (kDlg != null)
		{
			kDlg.InitCharStatisticsUI(kAck.i32BattleRoomType, kAck.i64TotalUseCount, m_lstCharKind);
		}
	}

	public void Request_RankStatistics(int iBattleRoomType)
	{
		GS_BATTLE_RANK_STATISTICS_REQ kReq = new GS_BATTLE_RANK_STATISTICS_REQ();
		kReq.i32BattleRoomType = iBattleRoomType;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BATTLE_RANK_STATISTICS_REQ, kReq);
	}

	public void Request_GS_NEWGUILD_STATISTICS_LIST_REQ(bool bIsWarGuild)
	{
		GS_NEWGUILD_STATISTICS_LIST_REQ kReq = new GS_NEWGUILD_STATISTICS_LIST_REQ();
		kReq.bIsWarGuild = bIsWarGuild;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWGUILD_STATISTICS_LIST_REQ, kReq);
	}

	/// <summary>The top of the arena ranking (first page of ten).</summary>
	public void Request_GS_ARENA_RANK_REQ()
	{
		GS_ARENA_RANK_REQ kReq = new GS_ARENA_RANK_REQ();
		// Start rank 1 with a count of 10 asks for ranks 1 through 10.
		kReq.i8Type = 0;
		kReq.i32StartRank = 1;
		kReq.i32RankCount = 10;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ARENA_RANK_REQ, kReq);
	}

	public void Recv_GS_ARENA_RANK_ACK(List<ARENA_RANK_INFO> lstRank)
	{
		m_lstArenaRank = lstRank;
		BattleStatisticsDlg kDlg = GetDlg();
		if (kDlg != null)
		{
			kDlg.InitRankerStatisticsUI(m_lstArenaRank);
		}
	}

	public void Request_GS_INFIBATTLE_RANK_REQ()
	{
		GS_INFIBATTLE_RANK_GET_REQ kReq = new GS_INFIBATTLE_RANK_GET_REQ();
		// The request carries only the player's own person id, so m_kMyCharInfo must already be
		// set when this is called.
		kReq.i64PersonID = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_INFIBATTLE_RANK_GET_REQ, kReq);
	}

	public void Recv_GS_INFIBATTLE_RANK_ACK(List<INFIBATTLE_RANK_INFO> lstRank)
	{
		// Copied, unlike the arena list, so later changes to the caller's list do not reach the
		// stored one.
		m_lstInfiRank = new List<INFIBATTLE_RANK_INFO>(lstRank);
		BattleStatisticsDlg kDlg = GetDlg();
		if (kDlg != null)
		{
			kDlg.InitRankerStatisticsUI(m_lstInfiRank);
		}
	}

	public void Request_GS_MYTHRAID_All_RANKINFO_REQ(eMYTHRAID_DIFFICULTY eRaidType, bool bIsParty)
	{
		GS_MYTHRAID_ALL_RANKINFO_REQ kReq = new GS_MYTHRAID_ALL_RANKINFO_REQ();
		// The difficulty goes out as a byte, so only enum values up to 255 survive the cast
		// unchanged.
		kReq.i8RaidType = (byte)eRaidType;
		kReq.bIsParty = bIsParty;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MYTHRAID_ALL_RANKINFO_REQ, kReq);
	}

	public void Recv_GS_MYTHRAID_All_RANKINFO_ACK(NkDeserializePacket kDeserializePacket)
	{
		GS_MYTHRAID_ALL_RANKINFO_ACK kAck = kDeserializePacket.GetPacket<GS_MYTHRAID_ALL_RANKINFO_ACK>();
		m_lstMythRaidRank = new List<MYTHRAID_RANK_INFO>();
		// Same header-then-entries reading as the char-kind answer: i32Count MYTHRAID_RANK_INFO
		// entries follow the header.
		for (int i = 0; i < kAck.i32Count; i++)
		{
			m_lstMythRaidRank.Add(kDeserializePacket.GetPacket<MYTHRAID_RANK_INFO>());
		}
		BattleStatisticsDlg kDlg = GetDlg();
		if (kDlg != null)
		{
			kDlg.InitRankerStatisticsUI(m_lstMythRaidRank);
		}
	}

	public void Request_GS_STATISTICS_FIGHTPOWER_INFO_REQ()
	{
		GS_STATISTICS_FIGHTPOWER_INFO_REQ kReq = new GS_STATISTICS_FIGHTPOWER_INFO_REQ();
		// The request has no fields to fill; sending it is the whole ask.
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_STATISTICS_FIGHTPOWER_INFO_REQ, kReq);
	}

	public void Recv_GS_STATISTICS_FIGHTPOWER_INFO_ACK(NkDeserializePacket kDeserializePacket)
	{
		GS_STATISTICS_FIGHTPOWER_INFO_ACK kAck = kDeserializePacket.GetPacket<GS_STATISTICS_FIGHTPOWER_INFO_ACK>();
		// The fight-power rankers follow the header, i32Count of them, and replace the stored
		// list.
		m_lstFightPower = new List<STATISTICS_FIGHTPOWER_RANKER_INFO>();
		for (int i = 0; i < kAck.i32Count; i++)
		{
			m_lstFightPower.Add(kDeserializePacket.GetPacket<STATISTICS_FIGHTPOWER_RANKER_INFO>());
		}
		BattleStatisticsDlg kDlg = GetDlg();
		if (kDlg != null)
		{
			kDlg.InitRankerStatisticsUI(m_lstFightPower);
		}
	}

	public void Request_GS_STATISTICS_PURCHASEINCASH_INFO_REQ()
	{
		GS_STATISTICS_PURCHASEINCASH_INFO_REQ kReq = new GS_STATISTICS_PURCHASEINCASH_INFO_REQ();
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_STATISTICS_PURCHASEINCASH_INFO_REQ, kReq);
	}

	public void Recv_GS_STATISTICS_PURCHASEINCASH_INFO_ACK(NkDeserializePacket kDeserializePacket)
	{
		GS_STATISTICS_PURCHASEINCASH_INFO_ACK kAck = kDeserializePacket.GetPacket<GS_STATISTICS_PURCHASEINCASH_INFO_ACK>();
		// The purchase rankers are read the same way: i32Count entries after the header, in a new
		// list.
		m_lstPurchaseInCash = new List<STATISTICS_PURCHASEINCASH_RANKER_INFO>();
		for (int i = 0; i < kAck.i32Count; i++)
		{
			m_lstPurchaseInCash.Add(kDeserializePacket.GetPacket<STATISTICS_PURCHASEINCASH_RANKER_INFO>());
		}
		BattleStatisticsDlg kDlg = GetDlg();
		if (kDlg != null)
		{
			kDlg.InitRankerStatisticsUI(m_lstPurchaseInCash);
		}
	}
}

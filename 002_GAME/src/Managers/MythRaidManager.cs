using System.Collections.Generic;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;

/// <summary>
/// Myth raid state of the player: the kinds banned this week (read from the ban table), the raid
/// type entered, the player's own records per difficulty (asked for by the lobby, -1 until known),
/// rewards and the party met in the line-up.
/// </summary>
public class MythRaidManager
{
	public const int MAX_PARTY_USER_COUNT = 4;
	private byte m_byBanUnique = 0;
	private eMYTHRAID_DIFFICULTY m_eRaidType = eMYTHRAID_DIFFICULTY.BASIC;

	private GS_MYTHRAID_CHARINFO_ACK m_MyInfo = new GS_MYTHRAID_CHARINFO_ACK();
	private Dictionary<int, long> m_dicRankDamage = new Dictionary<int, long>();

	/// <summary>Rounds cleared in the basic raid; -1 until the server told.</summary>
	public int clearRound = -1;
	/// <summary>Rank in the myth raid; -1 until known, 0 for none.</summary>
	public int MythRank = -1;
	/// <summary>Rank in the demigod raid; -1 until known, 0 for none.</summary>
	public int DemigodRank = -1;

	public bool CanGetReward = false;
	public int MyRewardRank = 0;
	public bool IsRewardMail = false;
	public bool IsPartySearch = false;
	public bool IsParty = false;

	public int m_iGuardAngelUnique = 0;
	public long[] partyPersonID = new long[MAX_PARTY_USER_COUNT];
	public string[] partyPersonName = new string[MAX_PARTY_USER_COUNT];

	private MythRaidManager()
	{
	}

	public bool AllCanGetReward
	{
		get { return CanGetReward; }
	}

	public void SetSeason(byte bySeason, byte byBanUnique, byte byOpenRaidType, byte byDemiGodSeason)
	{
		m_byBanUnique = byBanUnique;
	}

	public void SetRaidType(eMYTHRAID_DIFFICULTY eRaidType)
	{
		m_eRaidType = eRaidType;
	}

	public bool IsDemiGodRaid()
	{
		return m_eRaidType == eMYTHRAID_DIFFICULTY.DEMIGOD;
	}

	/// <summary>This week's row of the demigod ban table.</summary>
	public byte GetBanUniq()
	{
		return m_byBanUnique;
	}

	public byte GetLastWeekBanUnique()
	{
		return (byte)((m_byBanUnique > 1) ? m_byBanUnique - 1 : m_byBanUnique);
	}

	public byte GetNextWeekBanUnique(byte byWeekUnique)
	{
		return (byte)(byWeekUnique + 1);
	}

	/// <summary>A kind banned this week can't join a demigod raid.</summary>
	public bool IsBanSoldier(int iCharKind)
	{
		MYTHDEMIGOD_RAID_BANLIST_DATA kData = NrTSingleton<NrBaseTableManager>.Instance.GetMythDemiGodRaid_BanListData(m_byBanUnique.ToString());
		if (kData == null || kData.nBanCharKind == null)
		{
			return false;
		}
		for (int i = 0; i < kData.nBanCharKind.Length; i++)
		{
			if (0 < kData.nBanCharKind[i] && kData.nBanCharKind[i] == iCharKind)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>In a demigod raid the friend side belongs to the boss: none of its grids can be taken.</summary>
	public bool IsBlockGridForDemigodRaid(eBATTLE_ALLY eAlly, int iGridPos)
	{
		if (!IsDemiGodRaid())
		{
			return false;
		}
		return eAlly == eBATTLE_ALLY.eBATTLE_ALLY_FRIEND && 0 <= iGridPos;
	}

	public void RequestMyInfo(eMYTHRAID_DIFFICULTY eType)
	{
		GS_MYTHRAID_CHARINFO_REQ kReq = new GS_MYTHRAID_CHARINFO_REQ();
		kReq.type = (int)eType;
		kReq.nPersonID = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_PersonID;
		kReq.isResult = false;
		kReq.isParty = IsParty;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MYTHRAID_CHARINFO_REQ, kReq);
	}

	/// <summary>The answer to RequestMyInfo: fills the record of the difficulty it is about.</summary>
	public void SetMyInfo(GS_MYTHRAID_CHARINFO_ACK kInfo)
	{
		m_MyInfo = kInfo;
		switch ((eMYTHRAID_DIFFICULTY)kInfo.type)
		{
		case eMYTHRAID_DIFFICULTY.BASIC:
			clearRound = kInfo.i32ClearRound;
			break;
		case eMYTHRAID_DIFFICULTY.MYTH:
			MythRank = kInfo.i32Rank;
			break;
		case eMYTHRAID_DIFFICULTY.DEMIGOD:
			DemigodRank = kInfo.i32Rank;
			break;
		}
		if (kInfo.bCanGetReward)
		{
			CanGetReward = true;
		}
	}

	public GS_MYTHRAID_CHARINFO_ACK GetMyInfo()
	{
		return m_MyInfo;
	}

	public void ClearRankDamage()
	{
		m_dicRankDamage.Clear();
	}

	public void AddRankDamage(int iRank, long i64Damage)
	{
		m_dicRankDamage[iRank] = i64Damage;
	}

	/// <summary>The reward was handed out: it can't be asked for again, the player is told what came.</summary>
	public void GetReward(int i32RewardUnique, int i32RewardNum, eMYTHRAID_DIFFICULTY eRaidType)
	{
		CanGetReward = false;

		string strMsg = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2544"), "itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(i32RewardUnique), "count", i32RewardNum);
		Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.IMPORTANT);
		IsRewardMail = false;
	}
}

/*
 * Holds the client-side state for the kings war feature and builds its request packets. The state
 * covers table data (constants, grade rows, castle details and links, appoint ranks, king buffs,
 * awards, potions, buffs), the winning guild, respect reward entries, appointed users and a battle
 * log capped at 20 entries. Table rows come in through the Set/Add methods, usually after the
 * matching Clear method. Getters return null, an empty string, 0 or a default value when a key is
 * missing. The constant and award tables load on demand when their dictionaries are empty at read
 * time. Respect changes drive the event label and the control dialog, and CastleStateRefresh
 * updates the open castle dialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityEngine;
using UnityForms;

public class KingsWarManager : NrTSingleton<KingsWarManager>
{
	/// <summary>
	/// A value type, so GetWinGuildInfo hands out a copy and changing that copy leaves the
	/// manager's winner unchanged.
	/// </summary>
	public struct WIN_GUILD_INFO
	{
		public long i64GuildID;

		public string strGuildName;

		public string strKingName;
	}

	/// <summary>
	/// AddEffect and FindChild in the appoint rank methods use the same name as a literal, so all
	/// three must match or the callback cannot find the effect child.
	/// </summary>
	private const string APPOINT_RANK_EFFECT_NAME = "FX_UI_EMERGENCY";

	/// <summary>
	/// Keyed by constant type. SetKingsWarConstantData keeps the first value for each type, and
	/// GetKingsWarConstant reloads the table whenever this is empty.
	/// </summary>
	private Dictionary<eKINGSWAR_CONSTANT, int> m_dicKingsWarConstant;

	private Dictionary<eKINGSWAR_GRADE, KINGSWAR_GRADE_DATA> m_dicKingsWarGradeData;

	/// <summary>
	/// Keyed by castle ID. Both SetKingsWarCaslteInfo overloads create entries, so a castle that
	/// has only appeared as a link target has a link list but no detail row assigned yet.
	/// </summary>
	private Dictionary<short, KingsWarCastleInfo> m_dicCastleInfo;

	/// <summary>
	/// This class never assigns this field or the next one; both are sent unchanged with every
	/// battle result list request.
	/// </summary>
	public long m_i64FirstMilitaryResultID_By_List;

	public long m_i64LastMilitaryResultID_By_List;

	public short m_LastSelectCastleID;

	public bool m_isMilitaryMove;

	/// <summary>
	/// Appoint rank table rows, searched linearly by m_i32Idx and ordered only after
	/// AppointRankListSort runs.
	/// </summary>
	private List<KingsWar_Appoint_Rank_Data> m_AppointRankDataList = new List<KingsWar_Appoint_Rank_Data>();

	/// <summary>
	/// Appointed users keyed by person ID, with at most one rank per person, because adding a user
	/// again replaces the entry.
	/// </summary>
	private Dictionary<long, KINGSWAR_REWARD_APPOINT_RANK_INFO> m_dicAppointRankUserList = new Dictionary<long, KINGSWAR_REWARD_APPOINT_RANK_INFO>();

	private Dictionary<int, KINGSWAR_POTION_DATA> m_dicPotionData = new Dictionary<int, KINGSWAR_POTION_DATA>();

	/// <summary>
	/// Root of the most recent appoint rank emoticon. The effect callback reads this field when it
	/// runs, so a newer MakeAppointRankEmoticon call changes which root that callback works on.
	/// </summary>
	private Transform m_TransAppointRankEmoticon;

	private List<KINGSWAR_REWARD_RESPECT_INFO> m_RespectInfoList = new List<KINGSWAR_REWARD_RESPECT_INFO>();

	private List<KingsWar_KingBuff_Data> m_KingBuffDataList = new List<KingsWar_KingBuff_Data>();

	private Dictionary<int, KINGSWAR_AWARD_DATA> m_dicAward = new Dictionary<int, KINGSWAR_AWARD_DATA>();

	/// <summary>
	/// Battle log keyed by entry index. SetBattleLog holds it to at most 20 entries by dropping the
	/// smallest index.
	/// </summary>
	private Dictionary<int, KINGSWAR_BATTLE_LOG> m_dicBattleLog = new Dictionary<int, KINGSWAR_BATTLE_LOG>();

	private Dictionary<int, KINGSWAR_BUFF_DATA> m_dicBuff = new Dictionary<int, KINGSWAR_BUFF_DATA>();

	/// <summary>
	/// Guild ID 0 and empty strings until SetWinGuildInfo runs, and GetKingsWarGuildText returns
	/// empty while the name is empty.
	/// </summary>
	private KingsWarManager.WIN_GUILD_INFO m_tWinGuildInfo;

	private KingsWarManager()
	{
		this.init();
	}

	/// <summary>
	/// Creates the three dictionaries that have no initializer at their declaration and resets the
	/// winner, so the Set and Get methods can assume these are non-null.
	/// </summary>
	private void init()
	{
		this.m_dicKingsWarConstant = new Dictionary<eKINGSWAR_CONSTANT, int>();
		this.m_dicKingsWarGradeData = new Dictionary<eKINGSWAR_GRADE, KINGSWAR_GRADE_DATA>();
		this.m_dicCastleInfo = new Dictionary<short, KingsWarCastleInfo>();
		this.m_tWinGuildInfo.i64GuildID = 0L;
		this.m_tWinGuildInfo.strGuildName = string.Empty;
		this.m_tWinGuildInfo.strKingName = string.Empty;
	}

	/// <summary>
	/// Returns null both for an unknown castle ID and for a key stored with a null value.
	/// </summary>
	public KingsWarCastleInfo GetCastleInfo(short castleid)
	{
		if (this.m_dicCastleInfo.ContainsKey(castleid) && this.m_dicCastleInfo[castleid] != null)
		{
			return this.m_dicCastleInfo[castleid];
		}
		return null;
	}

	public int GetCastleTotalNum()
	{
		if (this.m_dicCastleInfo != null)
		{
			return this.m_dicCastleInfo.Count;
		}
		return 0;
	}

	/// <summary>
	/// Returns a new list, so callers can change it without touching the castle dictionary. Its
	/// order is the dictionary's enumeration order, not sorted.
	/// </summary>
	public List<short> GetCastleInfoID_List()
	{
		List<short> list = new List<short>();
		foreach (short current in this.m_dicCastleInfo.Keys)
		{
			list.Add(current);
		}
		return list;
	}

	/// <summary>
	/// eGRADE_NULL stands for a castle that is not in the dictionary. Known castles report the
	/// grade from their detail row.
	/// </summary>
	public eKINGSWAR_GRADE GetKingsWarGrade_CastleID(short castleid)
	{
		KingsWarCastleInfo castleInfo = this.GetCastleInfo(castleid);
		if (castleInfo == null)
		{
			return eKINGSWAR_GRADE.eGRADE_NULL;
		}
		return castleInfo.DetailData.m_CastleGrade;
	}

	public string GetCastleName(short CastleID)
	{
		KingsWarCastleInfo castleInfo = this.GetCastleInfo(CastleID);
		if (castleInfo == null)
		{
			return string.Empty;
		}
		// The detail row stores a text key, which is resolved through the interface text table on
		// every call.
		return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(castleInfo.DetailData.m_CastleNameUnique);
	}

	/// <summary>
	/// True only when the player is in a guild (ID above 0) and the content limit manager does not
	/// block the feature.
	/// </summary>
	public bool IsCanBattle(short MoveCastleID)
	{
		return NrTSingleton<NewGuildManager>.Instance.GetGuildID() > 0L && !NrTSingleton<ContentsLimitManager>.Instance.IsKingsWarLimit();
	}

	public void SetWinGuildInfo(long i64GuildID, string strGuildName, string strKingName)
	{
		this.m_tWinGuildInfo.i64GuildID = i64GuildID;
		this.m_tWinGuildInfo.strGuildName = strGuildName;
		this.m_tWinGuildInfo.strKingName = strKingName;
	}

	/// <summary>
	/// Keeps at most one entry per respect type. The loop runs backwards so that removing a match
	/// does not shift indexes it has yet to visit. RespectStartProgress then reacts to the new
	/// start time, so an entry added with start time 0 ends the event label loop.
	/// </summary>
	public void AddRespectInfo(byte i8Type, long i64StartTime)
	{
		KINGSWAR_REWARD_RESPECT_INFO item = new KINGSWAR_REWARD_RESPECT_INFO
		{
			i8Type = i8Type,
			i64StartTime = i64StartTime
		};
		for (int i = this.m_RespectInfoList.Count - 1; i >= 0; i--)
		{
			if (this.m_RespectInfoList[i].i8Type == i8Type)
			{
				this.m_RespectInfoList.Remove(this.m_RespectInfoList[i]);
			}
		}
		this.m_RespectInfoList.Add(item);
		this.RespectStartProgress((eKINGSWAR_REWARD_RESPECT_TYPE)i8Type);
	}

	/// <summary>
	/// Shows the notify message only if the low respect type was active, and checks this before the
	/// list is cleared.
	/// </summary>
	public void ClearAllRespectInfo()
	{
		if (this.IsRespectRewardIng(eKINGSWAR_REWARD_RESPECT_TYPE.eRESPECT_LOW))
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("977"), SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);
		}
		this.m_RespectInfoList.Clear();
		NrTSingleton<EventLabelManager>.Instance.EndRoop(MessageInfo.eEventMessageType.eEventMessageType_KINGSWAR_RESPECT);
	}

	/// <summary>
	/// Returns the first entry whose type matches. When none matches, the result is the type's
	/// default value, which callers read as start time 0, that is, not active.
	/// </summary>
	public KINGSWAR_REWARD_RESPECT_INFO GetRespectInfo(eKINGSWAR_REWARD_RESPECT_TYPE eType)
	{
		for (int i = 0; i < this.m_RespectInfoList.Count; i++)
		{
			if ((eKINGSWAR_REWARD_RESPECT_TYPE)this.m_RespectInfoList[i].i8Type == eType)
			{
				return this.m_RespectInfoList[i];
			}
		}
		return default(KINGSWAR_REWARD_RESPECT_INFO);
	}

	/// <summary>
	/// Turns the buff's time into a parameter by multiplying it by 60, and takes the elapsed value
	/// as the current time minus the start time. Both pass through GetDueDate, and the result is
	/// their difference. Example: buff time 30, now 5000 and start 4400 give parameters 1800 and
	/// 600.
	/// </summary>
	public TimeSpan GetRespectRemainTime(eKINGSWAR_REWARD_RESPECT_TYPE eType)
	{
		KINGSWAR_REWARD_RESPECT_INFO respectInfo = this.GetRespectInfo(eType);
		KingsWar_KingBuff_Data kingBuffData = this.GetKingBuffData(eType);
		// A missing buff row yields a fresh KingsWar_KingBuff_Data from GetKingBuffData, so its
		// m_i32BuffTime value is used here.
		long parameter = kingBuffData.m_i32BuffTime * 60;
		long curTime2 = PublicMethod.GetCurTime();
		long parameter2 = curTime2 - respectInfo.i64StartTime;
		return PublicMethod.GetDueDate(parameter) - PublicMethod.GetDueDate(parameter2);
	}

	/// <summary>
	/// A positive start time adds the looping respect message to the event label, and any other
	/// value ends that loop. In both cases an open control dialog then refreshes, so it matches the
	/// new list.
	/// </summary>
	private void RespectStartProgress(eKINGSWAR_REWARD_RESPECT_TYPE eType)
	{
		KINGSWAR_REWARD_RESPECT_INFO respectInfo = this.GetRespectInfo(eType);
		if (respectInfo.i64StartTime > 0L)
		{
			NrTSingleton<EventLabelManager>.Instance.AddMessageList(new MessageInfo(MessageInfo.eEventMessageType.eEventMessageType_KINGSWAR_RESPECT, true, 600f, NrTSingleton<CTextParser>.Instance.GetTextColor("1107")));
		}
		else
		{
			NrTSingleton<EventLabelManager>.Instance.EndRoop(MessageInfo.eEventMessageType.eEventMessageType_KINGSWAR_RESPECT);
		}
		Kingswar_Control_DLG kingswar_Control_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KINGSWAR_CONTROL) as Kingswar_Control_DLG;
		if (kingswar_Control_DLG != null)
		{
			kingswar_Control_DLG.UpdateUIInfo();
		}
	}

	private bool IsRespectRewardIng(eKINGSWAR_REWARD_RESPECT_TYPE eType)
	{
		return this.GetRespectInfo(eType).i64StartTime > 0L;
	}

	/// <summary>
	/// True only when the respect entry has a nonzero start time and week data slot 2 of the
	/// player's character is below 1. Example: start 4400 with week data 0 gives true, and the same
	/// start with week data 1 gives false.
	/// </summary>
	public bool IsRespectRewardGet(eKINGSWAR_REWARD_RESPECT_TYPE eType)
	{
		bool result = true;
		KINGSWAR_REWARD_RESPECT_INFO respectInfo = this.GetRespectInfo(eType);
		long charWeekData = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharWeekData(2);
		if (respectInfo.i64StartTime == 0L || charWeekData >= 1L)
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Needs both the winner's guild ID to equal the player's guild ID and the player to be that
	/// guild's master. With no winner set and no guild, both IDs are 0, so the master check alone
	/// decides the result.
	/// </summary>
	public bool IsKing()
	{
		return this.m_tWinGuildInfo.i64GuildID == NrTSingleton<NewGuildManager>.Instance.GetGuildID() && NrTSingleton<NewGuildManager>.Instance.IsMaster(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID);
	}

	public KingsWarManager.WIN_GUILD_INFO GetWinGuildInfo()
	{
		return this.m_tWinGuildInfo;
	}

	public void ClearAppointRankInfo()
	{
		this.m_dicAppointRankUserList.Clear();
	}

	/// <summary>
	/// Adding a person already present overwrites that person's earlier rank info instead of
	/// throwing on the duplicate key.
	/// </summary>
	public void AddAppointRankUser(KINGSWAR_REWARD_APPOINT_RANK_INFO Info)
	{
		if (this.m_dicAppointRankUserList.ContainsKey(Info.i64PersonID))
		{
			this.m_dicAppointRankUserList[Info.i64PersonID] = Info;
			return;
		}
		this.m_dicAppointRankUserList.Add(Info.i64PersonID, Info);
	}

	/// <summary>
	/// Empty when the person has no appointment or when the rank index has no row in the appoint
	/// rank table.
	/// </summary>
	public string GetAppointRankNameByPersonID(long i64PersonID)
	{
		string result = string.Empty;
		if (this.m_dicAppointRankUserList.ContainsKey(i64PersonID))
		{
			result = this.GetAppointRankNameByIdx(this.m_dicAppointRankUserList[i64PersonID].i32RankID);
		}
		return result;
	}

	/// <summary>
	/// Counts by scanning every appointed user, so the cost grows with the size of the user list.
	/// </summary>
	public int GetAppointRankUserCount(int i32RankID)
	{
		int num = 0;
		foreach (KINGSWAR_REWARD_APPOINT_RANK_INFO current in this.m_dicAppointRankUserList.Values)
		{
			if (current.i32RankID == i32RankID)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// The emoticon is offset by fHeight only when grade display is enabled, and otherwise by 0.
	/// The root is stored before AddEffect so that the completion callback can find it later.
	/// </summary>
	public void MakeAppointRankEmoticon(Transform RootTransform, string strEmoticonKey, float fHeight, float fWidth, Vector3 vTextScale, bool IsEnableGrade)
	{
		float offset = 0f;
		if (IsEnableGrade)
		{
			offset = fHeight;
		}
		this.m_TransAppointRankEmoticon = RootTransform;
		NrTSingleton<UIEmoticonManager>.Instance.MakeEmoticon(this.m_TransAppointRankEmoticon, strEmoticonKey, fHeight, fWidth, offset, vTextScale);
		NrTSingleton<NkEffectManager>.Instance.AddEffect("FX_UI_EMERGENCY", this.m_TransAppointRankEmoticon.gameObject, new NkEffectUnit.CompleteCallBack(this.AppointRankEffectCompleteCallBack), null);
	}

	/// <summary>
	/// Moves the effect under the NameText/AppointRank child with a fixed local position, rotation
	/// and scale, then gives the whole effect subtree the PC layer. Nothing changes if either
	/// transform is missing.
	/// </summary>
	public void AppointRankEffectCompleteCallBack()
	{
		Transform transform = this.m_TransAppointRankEmoticon.FindChild("FX_UI_EMERGENCY");
		Transform transform2 = this.m_TransAppointRankEmoticon.Find("NameText/AppointRank");
		if (transform != null && transform2 != null)
		{
			transform.parent = transform2;
			transform.localPosition = new Vector3(15.14f, -15.5f, 4.9f);
			transform.localRotation = Quaternion.identity;
			transform.localScale = new Vector3(0.3f, 0.3f, 1f);
			this.SetAllChildLayerChange(transform.gameObject, TsLayer.PC);
		}
	}

	/// <summary>
	/// Depth-first recursion that sets the layer on the object and then on each child in turn. A
	/// null object ends that branch.
	/// </summary>
	private void SetAllChildLayerChange(GameObject go, TsLayer layer)
	{
		if (go == null)
		{
			return;
		}
		go.layer = (int)layer;
		for (int i = 0; i < go.transform.childCount; i++)
		{
			this.SetAllChildLayerChange(go.transform.GetChild(i).gameObject, layer);
		}
	}

	/// <summary>
	/// Returns a new empty info instead of null when the person has no appointment.
	/// </summary>
	public KINGSWAR_REWARD_APPOINT_RANK_INFO GetAppointRankInfoByPersonID(long i64PersonID)
	{
		if (this.m_dicAppointRankUserList.ContainsKey(i64PersonID))
		{
			return this.m_dicAppointRankUserList[i64PersonID];
		}
		return new KINGSWAR_REWARD_APPOINT_RANK_INFO();
	}

	/// <summary>
	/// Returns the live dictionary, so any change a caller makes alters the manager's own state.
	/// </summary>
	public Dictionary<long, KINGSWAR_REWARD_APPOINT_RANK_INFO> GetAppointRankUserList()
	{
		return this.m_dicAppointRankUserList;
	}

	/// <summary>
	/// Starts from an empty string and fills it only when a winner name exists. ReplaceParam
	/// combines interface text 4039 with the "targetname" parameter set to the guild name.
	/// </summary>
	public string GetKingsWarGuildText()
	{
		string empty = string.Empty;
		if (!string.IsNullOrEmpty(this.m_tWinGuildInfo.strGuildName))
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4039"),
				"targetname",
				this.m_tWinGuildInfo.strGuildName
			});
		}
		return empty;
	}

	/// <summary>
	/// The search detail and condition dialogs always refresh. The main dialog's partial refresh
	/// runs only for a positive castle ID, so passing 0 skips it.
	/// </summary>
	public void CastleStateRefresh(short i16CastleID)
	{
		KingsWar_SearchDetailInfo_DLG kingsWar_SearchDetailInfo_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KINGSWAR_SEARCHDETAIL_DLG) as KingsWar_SearchDetailInfo_DLG;
		if (kingsWar_SearchDetailInfo_DLG != null)
		{
			kingsWar_SearchDetailInfo_DLG.Refresh();
		}
		if (i16CastleID > 0)
		{
			KingsWar_Main_DLG kingsWar_Main_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KINGSWAR_MAIN_DLG) as KingsWar_Main_DLG;
			if (kingsWar_Main_DLG != null)
			{
				kingsWar_Main_DLG.RefleshCastleData_Part(i16CastleID);
			}
		}
		KingsWar_Condition_DLG kingsWar_Condition_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KINGSWAR_CONDITION_DLG) as KingsWar_Condition_DLG;
		if (kingsWar_Condition_DLG != null)
		{
			kingsWar_Condition_DLG.RefreshList();
		}
	}

	/// <summary>
	/// A GuildID of 0 means the player's own guild, and page and per-page count are sent exactly as
	/// given.
	/// </summary>
	public void Send_GS_KINGSWAR_GUILD_CURRENTSTATUS_INFO_GET_REQ(int page = 1, int pagePerCount = 0, long GuildID = 0L)
	{
		GS_KINGSWAR_GUILD_CURRENTSTATUS_INFO_GET_REQ gS_KINGSWAR_GUILD_CURRENTSTATUS_INFO_GET_REQ = new GS_KINGSWAR_GUILD_CURRENTSTATUS_INFO_GET_REQ();
		gS_KINGSWAR_GUILD_CURRENTSTATUS_INFO_GET_REQ.i64GuildID = ((GuildID == 0L) ? NrTSingleton<NewGuildManager>.Instance.GetGuildID() : GuildID);
		gS_KINGSWAR_GUILD_CURRENTSTATUS_INFO_GET_REQ.i32Page = page;
		gS_KINGSWAR_GUILD_CURRENTSTATUS_INFO_GET_REQ.i32PagePerCount = pagePerCount;
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_KINGSWAR_GUILD_CURRENTSTATUS_INFO_GET_REQ, gS_KINGSWAR_GUILD_CURRENTSTATUS_INFO_GET_REQ);
	}

	public void Send_GS_KINGSWAR_CASTLE_STATE_INFO_ALL_REQ()
	{
		GS_KINGSWAR_CASTLE_STATE_INFO_ALL_REQ gS_KINGSWAR_CASTLE_STATE_INFO_ALL_REQ = new GS_KINGSWAR_CASTLE_STATE_INFO_ALL_REQ();
		// Sends the highest stored battle log index, or -1 when the log is empty.
		gS_KINGSWAR_CASTLE_STATE_INFO_ALL_REQ.i32LastBattleLogIndex = this.GetLastBattleLogIndex();
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_KINGSWAR_CASTLE_STATE_INFO_ALL_REQ, gS_KINGSWAR_CASTLE_STATE_INFO_ALL_REQ);
	}

	public void Send_GS_KINGSWAR_CASTLE_STATE_INFO_REQ(short i16CastleID)
	{
		GS_KINGSWAR_CASTLE_STATE_INFO_REQ gS_KINGSWAR_CASTLE_STATE_INFO_REQ = new GS_KINGSWAR_CASTLE_STATE_INFO_REQ();
		gS_KINGSWAR_CASTLE_STATE_INFO_REQ.i16CastleDataID = i16CastleID;
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_KINGSWAR_CASTLE_STATE_INFO_REQ, gS_KINGSWAR_CASTLE_STATE_INFO_REQ);
	}

	public void Send_GS_KINGSWAR_BATTLE_RESULT_LIST_REQ(bool bGiveComplete, short page, bool bNextRequest = false)
	{
		GS_KINGSWAR_BATTLE_RESULT_LIST_REQ gS_KINGSWAR_BATTLE_RESULT_LIST_REQ = new GS_KINGSWAR_BATTLE_RESULT_LIST_REQ();
		gS_KINGSWAR_BATTLE_RESULT_LIST_REQ.bGiveComplete = bGiveComplete;
		gS_KINGSWAR_BATTLE_RESULT_LIST_REQ.bNextRequest = bNextRequest;
		gS_KINGSWAR_BATTLE_RESULT_LIST_REQ.i16Page = page;
		gS_KINGSWAR_BATTLE_RESULT_LIST_REQ.i64FirstMilitaryResultID = this.m_i64FirstMilitaryResultID_By_List;
		gS_KINGSWAR_BATTLE_RESULT_LIST_REQ.i64LastMilitaryResultID = this.m_i64LastMilitaryResultID_By_List;
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_KINGSWAR_BATTLE_RESULT_LIST_REQ, gS_KINGSWAR_BATTLE_RESULT_LIST_REQ);
	}

	public void Send_GS_KINGSWAR_CHALLENGE_REQ(short CastleID, eGO_MILITARY_TYPE eGoMilitaryType)
	{
		GS_KINGSWAR_CHALLENGE_REQ gS_KINGSWAR_CHALLENGE_REQ = new GS_KINGSWAR_CHALLENGE_REQ();
		gS_KINGSWAR_CHALLENGE_REQ.i16CastleDataID = CastleID;
		gS_KINGSWAR_CHALLENGE_REQ.i8GoMilitaryType = (byte)eGoMilitaryType;
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_KINGSWAR_CHALLENGE_REQ, gS_KINGSWAR_CHALLENGE_REQ);
	}

	public void Send_GS_KINGSWAR_BATTLE_WAIT_LIST_REQ(short i16CastleID)
	{
		GS_KINGSWAR_BATTLE_WAIT_LIST_REQ gS_KINGSWAR_BATTLE_WAIT_LIST_REQ = new GS_KINGSWAR_BATTLE_WAIT_LIST_REQ();
		gS_KINGSWAR_BATTLE_WAIT_LIST_REQ.i16CastleID = i16CastleID;
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_KINGSWAR_BATTLE_WAIT_LIST_REQ, gS_KINGSWAR_BATTLE_WAIT_LIST_REQ);
	}

	public void Send_GS_KINGSWAR_BATTLE_RESULT_REPORT_REQ(long i64LegionActionID, byte bMilitaryUnique)
	{
		GS_KINGSWAR_BATTLE_RESULT_REPORT_REQ gS_KINGSWAR_BATTLE_RESULT_REPORT_REQ = new GS_KINGSWAR_BATTLE_RESULT_REPORT_REQ();
		gS_KINGSWAR_BATTLE_RESULT_REPORT_REQ.i64LegionActionID = i64LegionActionID;
		gS_KINGSWAR_BATTLE_RESULT_REPORT_REQ.ui8MilitaryUnique = bMilitaryUnique;
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_KINGSWAR_BATTLE_RESULT_REPORT_REQ, gS_KINGSWAR_BATTLE_RESULT_REPORT_REQ);
	}

	public void Send_GS_KINGSWAR_REWARD_APPOINT_LIST_GET_REQ()
	{
		GS_KINGSWAR_REWARD_APPOINT_LIST_GET_REQ packet = new GS_KINGSWAR_REWARD_APPOINT_LIST_GET_REQ();
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_KINGSWAR_REWARD_APPOINT_LIST_GET_REQ, packet);
	}

	public void Send_GS_KINGSWAR_REWARD_APPOINT_RANK_SET_REQ(int i32RankID, string strTargetName)
	{
		GS_KINGSWAR_REWARD_APPOINT_RANK_SET_REQ gS_KINGSWAR_REWARD_APPOINT_RANK_SET_REQ = new GS_KINGSWAR_REWARD_APPOINT_RANK_SET_REQ();
		gS_KINGSWAR_REWARD_APPOINT_RANK_SET_REQ.i32RankID = i32RankID;
		// TKString.StringChar copies the name into the packet's character field before the packet
		// is sent.
		TKString.StringChar(strTargetName, ref gS_KINGSWAR_REWARD_APPOINT_RANK_SET_REQ.szTargetName);
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_KINGSWAR_REWARD_APPOINT_RANK_SET_REQ, gS_KINGSWAR_REWARD_APPOINT_RANK_SET_REQ);
	}

	public void Send_GS_KINGSWAR_REWARD_RESPECT_GET_REQ(eKINGSWAR_REWARD_RESPECT_TYPE eRespectType)
	{
		GS_KINGSWAR_REWARD_RESPECT_GET_REQ gS_KINGSWAR_REWARD_RESPECT_GET_REQ = new GS_KINGSWAR_REWARD_RESPECT_GET_REQ();
		gS_KINGSWAR_REWARD_RESPECT_GET_REQ.i8Type = (byte)eRespectType;
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_KINGSWAR_REWARD_RESPECT_GET_REQ, gS_KINGSWAR_REWARD_RESPECT_GET_REQ);
	}

	public void ClearKingsWarConstantData()
	{
		this.m_dicKingsWarConstant.Clear();
	}

	public void ClearKingsWarGradeData()
	{
		this.m_dicKingsWarGradeData.Clear();
	}

	public void ClearCastleInfo()
	{
		this.m_dicCastleInfo.Clear();
	}

	/// <summary>
	/// The first value per constant type wins. A later row with the same type returns false and is
	/// dropped without any log.
	/// </summary>
	public bool SetKingsWarConstantData(KINGSWAR_CONSTANT KINGSWAR_CONSTANT)
	{
		if (this.m_dicKingsWarConstant == null)
		{
			return false;
		}
		if (this.m_dicKingsWarConstant.ContainsKey(KINGSWAR_CONSTANT.m_ConstantType))
		{
			return false;
		}
		this.m_dicKingsWarConstant.Add(KINGSWAR_CONSTANT.m_ConstantType, KINGSWAR_CONSTANT.m_ConstantValue);
		return true;
	}

	/// <summary>
	/// A duplicate grade is logged and rejected, and the row stored first is kept.
	/// </summary>
	public bool SetKingsWarGradeData(KINGSWAR_GRADE_DATA kingswar_grade_data)
	{
		if (this.m_dicKingsWarGradeData == null)
		{
			return false;
		}
		if (this.m_dicKingsWarGradeData.ContainsKey(kingswar_grade_data.m_GradeType))
		{
			Debug.Log(string.Format("KingsWar_Grade_Data is OverLap (key : {0}) ", kingswar_grade_data.m_GradeType));
			return false;
		}
		this.m_dicKingsWarGradeData.Add(kingswar_grade_data.m_GradeType, kingswar_grade_data);
		return true;
	}

	/// <summary>
	/// Creates the entry or replaces a null one, then sets the ID and detail row. An existing link
	/// list is kept, and a repeated detail row overwrites the earlier one.
	/// </summary>
	public bool SetKingsWarCaslteInfo(KINGSWAR_DETAIL_DATA detaildata)
	{
		if (this.m_dicCastleInfo == null)
		{
			return false;
		}
		if (!this.m_dicCastleInfo.ContainsKey(detaildata.m_CastleID))
		{
			this.m_dicCastleInfo.Add(detaildata.m_CastleID, new KingsWarCastleInfo());
		}
		if (this.m_dicCastleInfo[detaildata.m_CastleID] == null)
		{
			this.m_dicCastleInfo[detaildata.m_CastleID] = new KingsWarCastleInfo();
		}
		this.m_dicCastleInfo[detaildata.m_CastleID].i16CastleID = detaildata.m_CastleID;
		this.m_dicCastleInfo[detaildata.m_CastleID].DetailData = detaildata;
		return true;
	}

	/// <summary>
	/// Stores each link in both directions. Example: on an empty dictionary, linking 1 to 2 creates
	/// both castles, adds 2 to castle 1's list and 1 to castle 2's list, and returns true. A later
	/// link from 2 to 1 finds 1 already listed and returns false with no change.
	/// </summary>
	public bool SetKingsWarCaslteInfo(KingsWar_Link_Data linkdata)
	{
		if (this.m_dicCastleInfo == null)
		{
			return false;
		}
		if (!this.m_dicCastleInfo.ContainsKey(linkdata.m_CastleID))
		{
			this.m_dicCastleInfo.Add(linkdata.m_CastleID, new KingsWarCastleInfo());
		}
		if (this.m_dicCastleInfo[linkdata.m_CastleID] == null)
		{
			this.m_dicCastleInfo[linkdata.m_CastleID] = new KingsWarCastleInfo();
		}
		if (this.m_dicCastleInfo[linkdata.m_CastleID].listLInkData.Contains(linkdata.m_Connection_Castle))
		{
			return false;
		}
		this.m_dicCastleInfo[linkdata.m_CastleID].listLInkData.Add(linkdata.m_Connection_Castle);
		if (!this.m_dicCastleInfo.ContainsKey(linkdata.m_Connection_Castle))
		{
			this.m_dicCastleInfo.Add(linkdata.m_Connection_Castle, new KingsWarCastleInfo());
		}
		if (this.m_dicCastleInfo[linkdata.m_Connection_Castle] == null)
		{
			this.m_dicCastleInfo[linkdata.m_Connection_Castle] = new KingsWarCastleInfo();
		}
		// Reaching this false return means the forward link was already added above, so the two
		// lists have still been kept symmetric.
		if (this.m_dicCastleInfo[linkdata.m_Connection_Castle].listLInkData.Contains(linkdata.m_CastleID))
		{
			return false;
		}
		this.m_dicCastleInfo[linkdata.m_Connection_Castle].listLInkData.Add(linkdata.m_CastleID);
		return true;
	}

	public void SetKingsWarAppointRankInfo(KingsWar_Appoint_Rank_Data Data)
	{
		this.m_AppointRankDataList.Add(Data);
	}

	public void ClearKingsWarAppointRankInfo()
	{
		this.m_AppointRankDataList.Clear();
	}

	/// <summary>
	/// The loop does not stop at a match, so if two rows share an index the last one wins. Returns
	/// empty when no row matches.
	/// </summary>
	public string GetAppointRankNameByIdx(int i32Idx)
	{
		string result = string.Empty;
		for (int i = 0; i < this.m_AppointRankDataList.Count; i++)
		{
			if (this.m_AppointRankDataList[i].m_i32Idx == i32Idx)
			{
				result = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(this.m_AppointRankDataList[i].m_strTextKey);
			}
		}
		return result;
	}

	public List<KingsWar_Appoint_Rank_Data> GetAppointRankList()
	{
		return this.m_AppointRankDataList;
	}

	/// <summary>
	/// Orders rows by ascending m_i32Rank. List.Sort is not stable, so rows with equal rank may
	/// come out in any order.
	/// </summary>
	public void AppointRankListSort()
	{
		this.m_AppointRankDataList.Sort(delegate(KingsWar_Appoint_Rank_Data Temp, KingsWar_Appoint_Rank_Data Dest)
		{
			int i32Rank = Temp.m_i32Rank;
			int i32Rank2 = Dest.m_i32Rank;
			return i32Rank.CompareTo(i32Rank2);
		});
	}

	public void ClearKingBuffDataList()
	{
		this.m_KingBuffDataList.Clear();
	}

	public void AddKingBuffDataList(KingsWar_KingBuff_Data Data)
	{
		this.m_KingBuffDataList.Add(Data);
	}

	/// <summary>
	/// Orders rows by ascending m_i32Idx. As with the appoint rank sort, rows with equal values may
	/// come out in any order.
	/// </summary>
	public void KingBuffDataSort()
	{
		this.m_KingBuffDataList.Sort(delegate(KingsWar_KingBuff_Data Temp, KingsWar_KingBuff_Data Dest)
		{
			int i32Idx = Temp.m_i32Idx;
			int i32Idx2 = Dest.m_i32Idx;
			return i32Idx.CompareTo(i32Idx2);
		});
	}

	public List<KingsWar_KingBuff_Data> GetKingBuffDataList()
	{
		return this.m_KingBuffDataList;
	}

	/// <summary>
	/// Returns the first row whose type matches. A missing type gives a new empty object, not null,
	/// so callers can read its fields directly.
	/// </summary>
	public KingsWar_KingBuff_Data GetKingBuffData(eKINGSWAR_REWARD_RESPECT_TYPE eType)
	{
		for (int i = 0; i < this.m_KingBuffDataList.Count; i++)
		{
			if (this.m_KingBuffDataList[i].m_eType == eType)
			{
				return this.m_KingBuffDataList[i];
			}
		}
		return new KingsWar_KingBuff_Data();
	}

	/// <summary>
	/// Keeps the first row for each index and ignores later duplicates.
	/// </summary>
	public void AddAwardData(KINGSWAR_AWARD_DATA data)
	{
		if (this.m_dicAward.ContainsKey(data.i32Index))
		{
			return;
		}
		this.m_dicAward.Add(data.i32Index, data);
	}

	/// <summary>
	/// An empty award dictionary triggers an error log and a synchronous load of the award table.
	/// The lookup then runs, and returns null if the index is still missing.
	/// </summary>
	public KINGSWAR_AWARD_DATA GetAwardData(int index)
	{
		if (this.m_dicAward.Count <= 0)
		{
			Debug.LogError("realtime-RealtimeLoad KingswarAward");
			NrTSingleton<TableDataLoad>.Instance.LoadTableData(NrTSingleton<BaseTableDefineManager>.Instance.Create_TableBase(E_BASETABLE_TYPE.KINGSWAR_AWARD));
		}
		if (!this.m_dicAward.ContainsKey(index))
		{
			return null;
		}
		return this.m_dicAward[index];
	}

	/// <summary>
	/// Uses the same on-demand load as GetAwardData, then returns the live dictionary.
	/// </summary>
	public Dictionary<int, KINGSWAR_AWARD_DATA> AwardDataList()
	{
		if (this.m_dicAward.Count <= 0)
		{
			Debug.LogError("realtime-RealtimeLoad KingswarAward");
			NrTSingleton<TableDataLoad>.Instance.LoadTableData(NrTSingleton<BaseTableDefineManager>.Instance.Create_TableBase(E_BASETABLE_TYPE.KINGSWAR_AWARD));
		}
		return this.m_dicAward;
	}

	/// <summary>
	/// Loads the constant table first if needed. A missing constant returns 0, which looks the same
	/// as a stored 0.
	/// </summary>
	public int GetKingsWarConstant(eKINGSWAR_CONSTANT kingswarconstant)
	{
		this.RealtimeLoadKingsWarConstant();
		if (this.m_dicKingsWarConstant.ContainsKey(kingswarconstant))
		{
			return this.m_dicKingsWarConstant[kingswarconstant];
		}
		return 0;
	}

	public KINGSWAR_GRADE_DATA GetKingsWarGradeData(eKINGSWAR_GRADE kingswarcastlegrade)
	{
		if (this.m_dicKingsWarGradeData.ContainsKey(kingswarcastlegrade) && this.m_dicKingsWarGradeData[kingswarcastlegrade] != null)
		{
			return this.m_dicKingsWarGradeData[kingswarcastlegrade];
		}
		return null;
	}

	public void ClearPotionData()
	{
		this.m_dicPotionData.Clear();
	}

	/// <summary>
	/// The first row per item unique is kept. The indexer assignment runs only when the key is
	/// absent, so it behaves like Add.
	/// </summary>
	public void AddPotionData(KINGSWAR_POTION_DATA data)
	{
		if (this.m_dicPotionData.ContainsKey(data.m_i32ItemUnique))
		{
			return;
		}
		this.m_dicPotionData[data.m_i32ItemUnique] = data;
	}

	public KINGSWAR_POTION_DATA GetPotionData(int i32ItemUnique)
	{
		if (!this.m_dicPotionData.ContainsKey(i32ItemUnique))
		{
			return null;
		}
		return this.m_dicPotionData[i32ItemUnique];
	}

	public Dictionary<int, KINGSWAR_POTION_DATA> GetPotionDataList()
	{
		return this.m_dicPotionData;
	}

	/// <summary>
	/// A duplicate index is ignored. After an insert that brings the count past 20, the entry with
	/// the smallest key is removed. Example: keys 1 to 20 plus a new 21 drops 1. If the new entry
	/// has the smallest key, it is the one removed.
	/// </summary>
	public void SetBattleLog(KINGSWAR_BATTLE_LOG log)
	{
		if (this.m_dicBattleLog.ContainsKey(log.i32Index))
		{
			return;
		}
		this.m_dicBattleLog[log.i32Index] = log;
		if (this.m_dicBattleLog.Count > 20)
		{
			int oldestIndex = int.MaxValue;
			foreach (int key in this.m_dicBattleLog.Keys)
			{
				if (key < oldestIndex)
				{
					oldestIndex = key;
				}
			}
			this.m_dicBattleLog.Remove(oldestIndex);
		}
	}

	/// <summary>
	/// Returns the largest i32Index in the log, or -1 when the log is empty. SetBattleLog uses that
	/// same index as the key.
	/// </summary>
	public int GetLastBattleLogIndex()
	{
		int num = -1;
		foreach (KeyValuePair<int, KINGSWAR_BATTLE_LOG> current in this.m_dicBattleLog)
		{
			if (num < current.Value.i32Index)
			{
				num = current.Value.i32Index;
			}
		}
		return num;
	}

	public Dictionary<int, KINGSWAR_BATTLE_LOG> GetBattleLog()
	{
		return this.m_dicBattleLog;
	}

	/// <summary>
	/// Null data is ignored, and only the first buff per skill unique is kept.
	/// </summary>
	public void AddBuffData(KINGSWAR_BUFF_DATA _BuffData)
	{
		if (_BuffData == null)
		{
			return;
		}
		if (this.m_dicBuff.ContainsKey(_BuffData.i32SkillUnique))
		{
			return;
		}
		this.m_dicBuff.Add(_BuffData.i32SkillUnique, _BuffData);
	}

	public KINGSWAR_BUFF_DATA GetBuffData(int _i32SkillUnique)
	{
		if (!this.m_dicBuff.ContainsKey(_i32SkillUnique))
		{
			return null;
		}
		return this.m_dicBuff[_i32SkillUnique];
	}

	/// <summary>
	/// Loads the table only while the dictionary is empty. If the load adds no rows, every later
	/// GetKingsWarConstant call tries the load again.
	/// </summary>
	private void RealtimeLoadKingsWarConstant()
	{
		if (this.m_dicKingsWarConstant.Count != 0)
		{
			return;
		}
		Debug.Log("realtime-RealtimeLoadKingsWarConstant");
		NrTSingleton<TableDataLoad>.Instance.LoadTableData(NrTSingleton<BaseTableDefineManager>.Instance.Create_TableBase(E_BASETABLE_TYPE.KNIGSWAR_CONSTANT));
	}
}

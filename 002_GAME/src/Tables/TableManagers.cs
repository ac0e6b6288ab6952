using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using GAME;
using TsLibs;
using UnityEngine;

public class NrTable_BurnningEvent : NrTableBase
{
	public NrTable_BurnningEvent() : base(CDefinePath.BURNNING_EVENT_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<BUNNING_EVENT_INFO>(dr);
	}
}

/// <summary>
/// Burning events: their table rows (BUNNING_EVENT_INFO), the events the server says are running
/// (EVENT_INFO) and its refresh state of each event type.
/// </summary>
public class NrTable_BurnningEvent_Manager
{
	private List<EVENT_INFO> m_kEventInfo = new List<EVENT_INFO>();

	private Dictionary<eBUNNING_EVENT, BUNNING_EVENT_REFLASH_INFO> m_kReflash = new Dictionary<eBUNNING_EVENT, BUNNING_EVENT_REFLASH_INFO>();

	private bool m_bEventLoad;

	private int m_nWeek;

	private NrTable_BurnningEvent_Manager()
	{
	}

	public void AddEvent(int nEventInfoWeek, int nEventType, int nMoveNPC, int nStartTime, int nEndDurationTime, int nMaxLimitCount, int nLeftEventTime, int nDay, int nWeek, int nTitleText, int nExplain, int nRewardCount, int nEventBanner, short i16NewEventUnique)
	{
		this.DeleteEvent(nEventInfoWeek, nEventType);
		EVENT_INFO kInfo = new EVENT_INFO();
		kInfo.m_nEventInfoWeek = nEventInfoWeek;
		kInfo.m_nEventType = nEventType;
		kInfo.m_nStartTime = nStartTime;
		kInfo.m_nEndDurationTime = nEndDurationTime;
		kInfo.m_nMaxLimitCount = nMaxLimitCount;
		kInfo.m_nLeftEventTime = nLeftEventTime;
		kInfo.m_nTitleText = nTitleText;
		kInfo.m_nExplain = nExplain;
		kInfo.m_nRewardCount = nRewardCount;
		kInfo.m_i16NewEventUnique = i16NewEventUnique;
		this.m_kEventInfo.Add(kInfo);
		// The hub's "go to NPC" reads the row: the server's NPC for the event goes there.
		BUNNING_EVENT_INFO kRow = this.GetValue((eBUNNING_EVENT)nEventType);
		if (kRow != null && nMoveNPC != 0)
		{
			kRow.m_MoveNPC = nMoveNPC;
		}
		this.m_nWeek = nWeek;
	}

	public void DeleteEvent(int nEventInfoWeek, int nEventType)
	{
		this.m_kEventInfo.RemoveAll(x => x.m_nEventInfoWeek == nEventInfoWeek && x.m_nEventType == nEventType);
	}

	public void InitCurrentEventInfo()
	{
		this.m_kEventInfo.Clear();
	}

	/// <summary>The i-th running event, or null.</summary>
	public EVENT_INFO GetEventInfo(int i)
	{
		return (i < 0 || i >= this.m_kEventInfo.Count) ? null : this.m_kEventInfo[i];
	}

	public EVENT_INFO GetEventInfoFromType(int nEventType)
	{
		return this.m_kEventInfo.Find(x => x.m_nEventType == nEventType);
	}

	public int CurrentEventCount()
	{
		return this.m_kEventInfo.Count;
	}

	public bool IsActionEvent(int nEventType)
	{
		return this.GetEventInfoFromType(nEventType) != null;
	}

	/// <summary>Number of event types in the table (types run from 1).</summary>
	public int GetEventCount()
	{
		ICollection kCol = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<BUNNING_EVENT_INFO>();
		return (kCol == null) ? 0 : kCol.Count;
	}

	/// <summary>The table row of the event type, or null.</summary>
	public BUNNING_EVENT_INFO GetValue(eBUNNING_EVENT eType)
	{
		ICollection kCol = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<BUNNING_EVENT_INFO>();
		if (kCol == null)
		{
			return null;
		}
		foreach (BUNNING_EVENT_INFO kInfo in kCol)
		{
			if (kInfo.m_eEventType == eType)
			{
				return kInfo;
			}
		}
		return null;
	}

	public void InitEventReflash()
	{
		this.m_kReflash.Clear();
	}

	public void SetEventReflash(BUNNING_EVENT_REFLASH_INFO kInfo)
	{
		this.m_kReflash[kInfo.m_eEventType] = kInfo;
	}

	/// <summary>The server's state of the event type, or null.</summary>
	public BUNNING_EVENT_REFLASH_INFO Get_Value(eBUNNING_EVENT eType)
	{
		BUNNING_EVENT_REFLASH_INFO kInfo;
		this.m_kReflash.TryGetValue(eType, out kInfo);
		return kInfo;
	}

	/// <summary>Uses left of the event; -1 (no limit) when the server sent none.</summary>
	public int GetLimitCount(eBUNNING_EVENT eType)
	{
		BUNNING_EVENT_REFLASH_INFO kInfo = this.Get_Value(eType);
		return (kInfo == null) ? -1 : kInfo.m_nLimitCount;
	}

	public bool IsHaveReward(eBUNNING_EVENT eType)
	{
		BUNNING_EVENT_REFLASH_INFO kInfo = this.Get_Value(eType);
		return kInfo != null && kInfo.m_nRewardCount > 0;
	}

	public int GetEventWeek()
	{
		return this.m_nWeek;
	}

	/// <summary>The days of a week mask (bit 0 Sunday) as "Sun Mon ..".</summary>
	public string EventWeek(int nWeek)
	{
		StringBuilder kText = new StringBuilder();
		for (int i = 0; i < 7; i++)
		{
			if ((nWeek & (1 << i)) == 0)
			{
				continue;
			}
			if (kText.Length > 0)
			{
				kText.Append(' ');
			}
			kText.Append(((DayOfWeek)i).ToString().Substring(0, 3));
		}
		return kText.ToString();
	}

	public bool IsEventLoad()
	{
		return this.m_bEventLoad;
	}

	public void SetEventLoad(bool bLoad)
	{
		this.m_bEventLoad = bLoad;
	}
}

public class NrTable_AgitProduction : NrTableBase
{
	public NrTable_AgitProduction() : base(CDefinePath.AGIT_PRODUCTION_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<AGITPRODUCTION_INFO>(dr);
	}
}

/// <summary>What the guild hideout's NPCs can produce, by production index.</summary>
public class NrTable_AgitProduction_Manager
{
	private NrTable_AgitProduction_Manager()
	{
	}

	public Dictionary<int, AGITPRODUCTION_INFO> GetTotalEventExchangeTable()
	{
		Dictionary<int, AGITPRODUCTION_INFO> kTable = new Dictionary<int, AGITPRODUCTION_INFO>();
		ICollection kCol = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<AGITPRODUCTION_INFO>();
		if (kCol != null)
		{
			foreach (AGITPRODUCTION_INFO kInfo in kCol)
			{
				kTable[kInfo.m_nProductionIndex] = kInfo;
			}
		}
		return kTable;
	}
}

public class NrTableCharCostume : NrTableBase
{
	public NrTableCharCostume(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<CharCostumeInfo_Data>(dr);
	}
}

/// <summary>
/// Costumes: the table's costumes (CharCostumeInfo_Data) and those the player owns, with how many and
/// whether they are worn.
/// </summary>
public class NrCharCostumeTableManager
{
	private Dictionary<int, COSTUME_INFO_STATE> m_kOwnCostume = new Dictionary<int, COSTUME_INFO_STATE>();

	private List<int> m_kSoldierOpenLimit = new List<int>();

	/// <summary>An owned costume: the server's record and the count owned.</summary>
	private class COSTUME_INFO_STATE
	{
		public PROTOCOL.COSTUME_INFO Info = new PROTOCOL.COSTUME_INFO();

		public int Count;
	}

	private NrCharCostumeTableManager()
	{
	}

	public CharCostumeInfo_Data GetCostumeData(int i32CostumeUnique)
	{
		return NrTSingleton<NrBaseTableManager>.Instance.GetResource<CharCostumeInfo_Data>(i32CostumeUnique.ToString());
	}

	/// <summary>The costumes of a hero kind in table order; null when it has none (callers test for null).</summary>
	public List<CharCostumeInfo_Data> GetCostumeDataList(string strCharCode)
	{
		List<CharCostumeInfo_Data> kList = new List<CharCostumeInfo_Data>();
		ICollection kCol = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<CharCostumeInfo_Data>();
		if (kCol != null)
		{
			foreach (CharCostumeInfo_Data kData in kCol)
			{
				if (kData.m_CharCode == strCharCode)
				{
					kList.Add(kData);
				}
			}
		}
		return (kList.Count > 0) ? kList : null;
	}

	/// <summary>The hero kinds that have costumes.</summary>
	public List<int> GetCostumeKindList()
	{
		List<int> kList = new List<int>();
		ICollection kCol = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<CharCostumeInfo_Data>();
		if (kCol != null)
		{
			foreach (CharCostumeInfo_Data kData in kCol)
			{
				int i32CharKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(kData.m_CharCode);
				if (!kList.Contains(i32CharKind))
				{
					kList.Add(i32CharKind);
				}
			}
		}
		return kList;
	}

	/// <summary>The costume's portrait; empty for no costume.</summary>
	public string GetCostumePortraitPath(int i32CostumeUnique)
	{
		CharCostumeInfo_Data kData = this.GetCostumeData(i32CostumeUnique);
		return (kData == null) ? string.Empty : kData.m_PortraitPath;
	}

	/// <summary>The portrait of the costume a hero wears; empty when it wears none.</summary>
	public string GetCostumePortraitPath(NkSoldierInfo kSolInfo)
	{
		if (kSolInfo == null)
		{
			return string.Empty;
		}
		return this.GetCostumePortraitPath((int)kSolInfo.GetSolSubData(eSOL_SUBDATA.COSTUME_UNIQUE));
	}

	/// <summary>The costume's name (the item text of its unique); empty for an unknown costume.</summary>
	public string GetCostumeName(int i32CostumeUnique)
	{
		if (this.GetCostumeData(i32CostumeUnique) == null)
		{
			return string.Empty;
		}
		return NrTSingleton<NrTextMgr>.Instance.GetTextFromItem(i32CostumeUnique.ToString());
	}

	/// <summary>The costume's model bundle ("Costume/" and its portrait name); empty for an unknown costume.</summary>
	public string GetCostumeBundlePath(int i32CostumeUnique)
	{
		CharCostumeInfo_Data kData = this.GetCostumeData(i32CostumeUnique);
		return (kData == null) ? string.Empty : "Costume/" + kData.m_PortraitPath;
	}

	public bool IsCostumeUniqueEqualSolKind(int i32CostumeUnique, int i32CharKind)
	{
		CharCostumeInfo_Data kData = this.GetCostumeData(i32CostumeUnique);
		return kData != null && NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(kData.m_CharCode) == i32CharKind;
	}

	/// <summary>The costume a mall product gives (the product's item unique), or 0.</summary>
	public int GetCostumeIdx(int i32MallIndex)
	{
		ITEM_MALL_ITEM kItem = NrTSingleton<ItemMallItemManager>.Instance.GetItem(i32MallIndex);
		if (kItem == null || this.GetCostumeData((int)kItem.m_nItemUnique) == null)
		{
			return 0;
		}
		return (int)kItem.m_nItemUnique;
	}

	/// <summary>Adds bought costumes, with the worn state the server gave.</summary>
	public void UpdateCostumeCount(int i32CostumeUnique, int i32Count, byte bState)
	{
		COSTUME_INFO_STATE kState;
		if (!this.m_kOwnCostume.TryGetValue(i32CostumeUnique, out kState))
		{
			kState = new COSTUME_INFO_STATE();
			this.m_kOwnCostume.Add(i32CostumeUnique, kState);
		}
		kState.Count += i32Count;
		kState.Info.bCostumeOn = bState;
	}

	public PROTOCOL.COSTUME_INFO GetOwnCostumeInfo(int i32CostumeUnique)
	{
		COSTUME_INFO_STATE kState;
		return this.m_kOwnCostume.TryGetValue(i32CostumeUnique, out kState) ? kState.Info : null;
	}

	public bool IsBuyCostume(int i32CostumeUnique)
	{
		COSTUME_INFO_STATE kState;
		return this.m_kOwnCostume.TryGetValue(i32CostumeUnique, out kState) && kState.Count > 0;
	}

	public bool IsCostumeOn(int i32CostumeUnique)
	{
		PROTOCOL.COSTUME_INFO kInfo = this.GetOwnCostumeInfo(i32CostumeUnique);
		return kInfo != null && kInfo.bCostumeOn != 0;
	}

	/// <summary>Hero items the server still keeps closed.</summary>
	public void InitSoldierOpenLimitData()
	{
		this.m_kSoldierOpenLimit.Clear();
	}

	public void AddSoldierOpenLimitData(int i32ItemUnique)
	{
		this.m_kSoldierOpenLimit.Add(i32ItemUnique);
	}
}

/// <summary>Talk of the treasure box NPC: three menu texts.</summary>
public class TREASUREBOX_TALK : NrTableData
{
	public string talk1 = string.Empty;

	public string talk2 = string.Empty;

	public string talk3 = string.Empty;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.talk1);
		row.GetColumn(1, out this.talk2);
		row.GetColumn(2, out this.talk3);
	}
}

public class NrTreasureBox_Table : NrTableBase
{
	public NrTreasureBox_Table(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			TREASUREBOX_TALK kTalk = new TREASUREBOX_TALK();
			kTalk.SetData(row);
			NrTSingleton<NrTableTreasureManager>.Instance.SetTalkData(kTalk);
		}
		return true;
	}
}

public class NrTableTreasureManager
{
	private TREASUREBOX_TALK m_kTalk = new TREASUREBOX_TALK();

	private NrTableTreasureManager()
	{
	}

	public void SetTalkData(TREASUREBOX_TALK kTalk)
	{
		this.m_kTalk = kTalk;
	}

	public TREASUREBOX_TALK getTalkData()
	{
		return this.m_kTalk;
	}
}

public class NrTable_ReservedWord : NrTableBase
{
	public NrTable_ReservedWord(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		NrTSingleton<ReservedWordManager>.Instance.Clear();
		foreach (TsDataReader.Row row in dr)
		{
			ReservedWord kWord = new ReservedWord();
			kWord.SetData(row);
			NrTSingleton<ReservedWordManager>.Instance.AddWord(kWord);
		}
		return true;
	}
}

/// <summary>Words players may not write; ReplaceWord masks each with '*'.</summary>
public class ReservedWordManager
{
	private List<ReservedWord> m_kWord = new List<ReservedWord>();

	private ReservedWordManager()
	{
	}

	public void Clear()
	{
		this.m_kWord.Clear();
	}

	public bool IsUse()
	{
		return this.m_kWord.Count > 0;
	}

	public void AddWord(ReservedWord kWord)
	{
		if (!string.IsNullOrEmpty(kWord.text))
		{
			this.m_kWord.Add(kWord);
		}
	}

	/// <summary>The text with every reserved word (any case) replaced by as many '*'.</summary>
	public string ReplaceWord(string strText)
	{
		if (string.IsNullOrEmpty(strText))
		{
			return strText;
		}
		foreach (ReservedWord kWord in this.m_kWord)
		{
			int iPos = strText.IndexOf(kWord.text, StringComparison.OrdinalIgnoreCase);
			while (iPos >= 0)
			{
				strText = strText.Substring(0, iPos) + new string('*', kWord.text.Length) + strText.Substring(iPos + kWord.text.Length);
				iPos = strText.IndexOf(kWord.text, iPos + kWord.text.Length, StringComparison.OrdinalIgnoreCase);
			}
		}
		return strText;
	}
}

/// <summary>A movie of the movie list: its index, title text and file (without ".mp4").</summary>
public class Table_MovieList_Data : NrTableData
{
	public int m_iMovieIndex;

	public string m_strMovieText = string.Empty;

	public string m_strMovieUrl = string.Empty;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.m_iMovieIndex);
		row.GetColumn(1, out this.m_strMovieText);
		row.GetColumn(2, out this.m_strMovieUrl);
	}
}

/// <summary>The list of movies the player can watch.</summary>
public class NrTableMovieUrlManager
{
	private List<Table_MovieList_Data> m_kMovieList = new List<Table_MovieList_Data>();

	private NrTableMovieUrlManager()
	{
	}

	/// <summary>A row of the movie url table (code and url); nothing asks for a movie by code, so nothing is kept.</summary>
	public void SetData(TsDataReader.Row row)
	{
	}

	public void SetMovieList(TsDataReader.Row row)
	{
		Table_MovieList_Data kData = new Table_MovieList_Data();
		kData.SetData(row);
		this.m_kMovieList.Add(kData);
	}

	public List<Table_MovieList_Data> GetMovieList()
	{
		return this.m_kMovieList;
	}
}

/// <summary>Heroes with an event bonus now, as the server lists them (kind, grade, attack and hp %).</summary>
public class NrTableEvnetHeroManager
{
	private List<EVENT_HEROINFO> m_kEventHero = new List<EVENT_HEROINFO>();

	private NrTableEvnetHeroManager()
	{
	}

	public void EventHeroDataClear()
	{
		this.m_kEventHero.Clear();
	}

	public void SetServerEventHero(EVENT_HEROINFO kInfo)
	{
		this.AddServerEventHero(kInfo);
	}

	public void AddServerEventHero(EVENT_HEROINFO kInfo)
	{
		this.DelServerEventHero(kInfo);
		this.m_kEventHero.Add(kInfo);
	}

	public void DelServerEventHero(EVENT_HEROINFO kInfo)
	{
		this.m_kEventHero.RemoveAll(x => x.i32CharKind == kInfo.i32CharKind && x.i8Grade == kInfo.i8Grade);
	}

	/// <summary>The bonus of the hero kind at the grade, or null when it has none.</summary>
	public EVENT_HERODATA GetEventHeroCharCode(int i32CharKind, int i32Grade)
	{
		foreach (EVENT_HEROINFO kInfo in this.m_kEventHero)
		{
			if (kInfo.i32CharKind == i32CharKind && kInfo.i8Grade == i32Grade)
			{
				EVENT_HERODATA kData = new EVENT_HERODATA();
				kData.i32Attack = kInfo.i32Attack;
				kData.i32Hp = kInfo.i32Hp;
				return kData;
			}
		}
		return null;
	}
}

/// <summary>Heroes a selection ticket lets the player choose from (SELECTSOL_TICKET rows).</summary>
public class NrTableSelectSolTicketManager
{
	private NrTableSelectSolTicketManager()
	{
	}

	/// <summary>All rows of the ticket table.</summary>
	public List<SELECTSOL_TICKET> GetValue()
	{
		List<SELECTSOL_TICKET> kList = new List<SELECTSOL_TICKET>();
		ICollection kCol = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<SELECTSOL_TICKET>();
		if (kCol != null)
		{
			foreach (SELECTSOL_TICKET kData in kCol)
				kList.Add(kData);
		}
		return kList;
	}

	/// <summary>The row of the hero kind, or null.</summary>
	public SELECTSOL_TICKET GetSolGuild(int i32CharKind)
	{
		foreach (SELECTSOL_TICKET kData in this.GetValue())
		{
			if (kData.m_i32CharKind == i32CharKind)
			{
				return kData;
			}
		}
		return null;
	}
}

public class NrTableNewColosseumExchange : NrTableBase
{
	public NrTableNewColosseumExchange() : base(CDefinePath.NEWCOLOSSEUM_EXCHANGE_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<NEWCOLOSSEUM_EXCHANGE_DATA>(dr);
	}
}

/// <summary>Event trigger definitions: a trigger's unique, map and the action code it runs.</summary>
public class EVENTTRIGGER_DATA : NrTableData
{
	public int m_nTriggerUnique;

	public override string GetKeyValue()
	{
		return this.m_nTriggerUnique.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.m_nTriggerUnique);
	}
}

public class BASE_EVENTTRIGGER_MANAGER : NrTableBase
{
	private static BASE_EVENTTRIGGER_MANAGER s_kInstance;

	public BASE_EVENTTRIGGER_MANAGER(string strFilePath) : base(strFilePath)
	{
	}

	public static BASE_EVENTTRIGGER_MANAGER GetInstance()
	{
		if (s_kInstance == null)
		{
			s_kInstance = new BASE_EVENTTRIGGER_MANAGER(CDefinePath.NDTPath() + CDefinePath.EventTriggerInfoURL);
		}
		return s_kInstance;
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<EVENTTRIGGER_DATA>(dr);
	}
}

/// <summary>The language of the texts and bundles; a chosen language takes effect at the next start.</summary>
public class LanguageManager
{
	private const string PREF_LANG = "LangType";

	private const string PREF_GUIDE = "MultiLangGuide";

	private LanguageManager()
	{
		this.LangType = PlayerPrefs.GetString(PREF_LANG, LANG_TYPE.KOREAN.ToString());
		this.ReserveLangType = this.LangType;
	}

	public bool UseMultiLangSystem { get; set; }

	public string LangType { get; private set; }

	/// <summary>The language the next start uses.</summary>
	public string ReserveLangType
	{
		get { return PlayerPrefs.GetString(PREF_LANG, this.LangType); }
		set { PlayerPrefs.SetString(PREF_LANG, value); }
	}

	public LANG_TYPE GetUserSelectLangType()
	{
		LANG_TYPE eType;
		return Enum.TryParse<LANG_TYPE>(this.LangType, out eType) ? eType : LANG_TYPE.KOREAN;
	}

	/// <summary>The language to offer first: the one reserved for the next start.</summary>
	public string GetLangTypeByOrder()
	{
		return this.ReserveLangType;
	}

	public bool IsShowCountryCodeGuide()
	{
		return PlayerPrefs.GetInt(PREF_GUIDE, 0) == 0;
	}

	public void OnMultiLangeGuideSuccess()
	{
		PlayerPrefs.SetInt(PREF_GUIDE, 1);
	}
}

public static class NrTDefine
{
	/// <summary>Users in one whisper room, the own character included.</summary>
	public const int MAX_WHISPER_USER_COUNT = 5;
}

/// <summary>A card of the special reward; touching it asks the result dialog for that reward.</summary>
public class NmSpecialReward : MonoBehaviour
{
	private Battle_Adventure_ResultDlg m_kResultDlg;

	private int m_i32Index;

	public void SetData(Battle_Adventure_ResultDlg kResultDlg, int i32Index)
	{
		this.m_kResultDlg = kResultDlg;
		this.m_i32Index = i32Index;
	}

	private void OnMouseUpAsButton()
	{
		if (this.m_kResultDlg != null)
		{
			this.m_kResultDlg.RequestSelectSpecialReward(this.m_i32Index);
		}
	}
}

/// <summary>
/// VIP levels as the server sends them at login (experience to reach each and what each level gives),
/// and the Chinese VIP ranks.
/// </summary>
public class NrTableVipManager
{
	private SortedDictionary<byte, VIP_INFODATA> m_kVipInfo = new SortedDictionary<byte, VIP_INFODATA>();

	private List<CHINA_VIP_INFODATA> m_kChinaVipInfo = new List<CHINA_VIP_INFODATA>();

	private NrTableVipManager()
	{
	}

	public void VipDataClear()
	{
		this.m_kVipInfo.Clear();
	}

	public void AddVipInfo(VIP_INFODATA kInfo)
	{
		this.m_kVipInfo[kInfo.i8VipLevel] = kInfo;
	}

	public void ClearChinaVipInfo()
	{
		this.m_kChinaVipInfo.Clear();
	}

	public void AddChinaVipInfo(CHINA_VIP_INFODATA kInfo)
	{
		this.m_kChinaVipInfo.Add(kInfo);
	}

	public List<CHINA_VIP_INFODATA> GetChinaVipList()
	{
		return this.m_kChinaVipInfo;
	}

	private VIP_INFODATA GetVipInfo(byte i8Level, out bool bFound)
	{
		VIP_INFODATA kInfo;
		bFound = this.m_kVipInfo.TryGetValue(i8Level, out kInfo);
		return kInfo;
	}

	/// <summary>The VIP level an amount of VIP experience reaches (the highest level whose experience it has).</summary>
	public byte GetLevelExp(int i32Exp)
	{
		byte i8Level = 0;
		foreach (VIP_INFODATA kInfo in this.m_kVipInfo.Values)
		{
			if (kInfo.i64NeedExp > i32Exp)
			{
				break;
			}
			i8Level = kInfo.i8VipLevel;
		}
		return i8Level;
	}

	/// <summary>Experience the level after this one needs; 0 at the top level.</summary>
	public long GetLevelMaxExp(byte i8Level)
	{
		bool bFound;
		VIP_INFODATA kInfo = this.GetVipInfo((byte)(i8Level + 1), out bFound);
		return bFound ? kInfo.i64NeedExp : 0L;
	}

	/// <summary>Experience this level needs.</summary>
	public long GetBeforLevelMaxExp(byte i8Level)
	{
		bool bFound;
		VIP_INFODATA kInfo = this.GetVipInfo(i8Level, out bFound);
		return bFound ? kInfo.i64NeedExp : 0L;
	}

	/// <summary>Experience the level after the next needs; 0 when there is none.</summary>
	public long GetNextLevelMaxExp(byte i8Level)
	{
		bool bFound;
		VIP_INFODATA kInfo = this.GetVipInfo((byte)(i8Level + 2), out bFound);
		return bFound ? kInfo.i64NeedExp : this.GetLevelMaxExp(i8Level);
	}

	public byte GetBountyRefeshCountByVipLevel(byte i8Level)
	{
		bool bFound;
		VIP_INFODATA kInfo = this.GetVipInfo(i8Level, out bFound);
		return bFound ? kInfo.i8BountyRefreshCount : (byte)0;
	}

	public byte GetAdventureHardResetCountByVipLevel(byte i8Level)
	{
		bool bFound;
		VIP_INFODATA kInfo = this.GetVipInfo(i8Level, out bFound);
		return bFound ? kInfo.i8AdventureHardResetCount : (byte)0;
	}

	public byte GetAgitCollectResetCountByVipLevel(byte i8Level)
	{
		bool bFound;
		VIP_INFODATA kInfo = this.GetVipInfo(i8Level, out bFound);
		return bFound ? kInfo.i8AgitCollectResetCount : (byte)0;
	}

	public byte GetDailyDungeonResetByVipLevel(byte i8Level)
	{
		bool bFound;
		VIP_INFODATA kInfo = this.GetVipInfo(i8Level, out bFound);
		return bFound ? kInfo.i8DailyDungeonResetCount : (byte)0;
	}

	public short GetLuckyBoxReceiveLimitByVipLevel(byte i8Level)
	{
		bool bFound;
		VIP_INFODATA kInfo = this.GetVipInfo(i8Level, out bFound);
		return bFound ? kInfo.i16LuckyBoxReceiveLimit : (short)0;
	}

	public byte GetTimeShopCountByVipLevel(byte i8Level)
	{
		bool bFound;
		VIP_INFODATA kInfo = this.GetVipInfo(i8Level, out bFound);
		return bFound ? kInfo.i8TimeShopCount : (byte)0;
	}

	/// <summary>Extra battle repeats the own character's VIP level gives.</summary>
	public short GetVipLevelAddBattleRepeat()
	{
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (kMyCharInfo == null)
		{
			return 0;
		}
		bool bFound;
		VIP_INFODATA kInfo = this.GetVipInfo(kMyCharInfo.VipLevel, out bFound);
		return bFound ? kInfo.i16BattleRepeatAdd : (short)0;
	}

	/// <summary>The mall product of a Chinese VIP rank's package; 0 when the rank has none.</summary>
	public long GetChinaPackageIDX(byte i8Level)
	{
		CHINA_VIP_INFODATA kInfo = this.m_kChinaVipInfo.Find(x => x.i8VipLevel == i8Level);
		return (kInfo == null) ? 0L : kInfo.i64ChinaVipPackageIDX;
	}
}

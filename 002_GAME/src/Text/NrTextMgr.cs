/*
 * Keeps one string dictionary per text table, indexed by the eTEXTMGR value cast to int. A table
 * loader clears its table with ClearText and then adds each row with AddText. GetText and the
 * GetTextFrom wrappers each read one table, and GetSTRINGDIC wraps an interface text. The
 * constructor is private, so the instance comes through NrTSingleton.
 */
using System.Collections.Generic;

/// <summary>
/// The game's texts by table and key, filled by NrTextTable_ForTsTxtMgr from Resources/Text/. A key
/// that is not there gives an empty string.
/// </summary>
public class NrTextMgr
{
	/// <summary>
	/// Each value is both a slot in m_arrText and the position of its file in s_arrFileName, so a
	/// new table needs its file name at the same position. eTEXTMGR_MAX (26) is the count, not a
	/// table.
	/// </summary>
	public enum eTEXTMGR
	{
		eTEXTMGR_MIN,
		eTEXTMGR_START,
		eTEXTMGR_ITEM,
		eTEXTMGR_ITEMHELPER,
		eTEXTMGR_MESSAGEBOX,
		eTEXTMGR_INTERFACE,
		eTEXTMGR_CHARINFO,
		eTEXTMGR_NOTIFY,
		eTEXTMGR_TOOLTIP,
		eTEXTMGR_QUEST_CODE,
		eTEXTMGR_TBS,
		eTEXTMGR_GAMEMASTER,
		eTEXTMGR_GAMEDRAMA,
		eTEXTMGR_QUEST_DIALOG,
		eTEXTMGR_QUEST_TITLE,
		eTEXTMGR_HELPER,
		eTEXTMGR_ECO_TALK,
		eTEXTMGR_LOG,
		eTEXTMGR_MINIDRAMA,
		eTEXTMGR_FACEBOOK,
		eTEXTMGR_CHALLENGE,
		eTEXTMGR_PUSH,
		eTEXTMGR_CAPTION,
		eTEXTMGR_OST,
		eTEXTMGR_SHOP,
		eTEXTMGR_MISSION,
		eTEXTMGR_MAX
	}

	public const string TEXT_FOLDER = "Text/";

	/// <summary>File of each text table under TEXT_FOLDER, in eTEXTMGR order.</summary>
	private static readonly string[] s_arrFileName = new string[]
	{
		"text_Preloading", "text_Map", "text_Item", "text_ItemHelper", "text_MessageBox", "text_Interface",
		"text_CharInfo", "text_Notify", "text_ToolTip", "text_Quest_Code", "text_TBS", "text_GameMaster",
		"text_GameDrama", "text_Quest_Dialog", "text_Quest_Title", "text_helper", "text_Eco_Talk", "text_Log",
		"text_minidrama", "text_facebook", "text_Challenge", "text_Push", "text_Caption", "text_Ost",
		"text_shop", "text_mission"
	};

	private Dictionary<string, string>[] m_arrText;

	private NrTextMgr()
	{
		// There are 26 slots, one per table. eTEXTMGR_MAX has no slot of its own, so passing it to
		// any method here throws IndexOutOfRangeException.
		this.m_arrText = new Dictionary<string, string>[(int)eTEXTMGR.eTEXTMGR_MAX];
		for (int i = 0; i < this.m_arrText.Length; i++)
		{
			// Every slot is filled here, so lookups and ClearText never meet a null dictionary.
			this.m_arrText[i] = new Dictionary<string, string>();
		}
	}

	public string GetTextFilePath(eTEXTMGR eType)
	{
		// For example, eTEXTMGR_ITEM (2) gives "Text/text_Item", with no extension.
		return TEXT_FOLDER + s_arrFileName[(int)eType];
	}

	/// <summary>A later text for the same key replaces the earlier one.</summary>
	public void AddText(eTEXTMGR eType, string strKey, string strText)
	{
		// The indexer is used rather than Add, so a duplicate key does not throw; a null key
		// throws ArgumentNullException.
		this.m_arrText[(int)eType][strKey] = strText;
	}

	public void ClearText(eTEXTMGR eType)
	{
		this.m_arrText[(int)eType].Clear();
	}

	public string GetText(eTEXTMGR eType, string strKey)
	{
		string strText;
		// The null check comes first because TryGetValue throws on a null key. A missing key and
		// an empty text both come back as an empty string.
		if (strKey != null && this.m_arrText[(int)eType].TryGetValue(strKey, out strText))
		{
			return strText;
		}
		return string.Empty;
	}

	public string GetTextFromPreloadText(string strKey)
	{
		// The preload texts sit in the eTEXTMGR_MIN slot, which maps to text_Preloading.
		return this.GetText(eTEXTMGR.eTEXTMGR_MIN, strKey);
	}

	public string GetTextFromItem(string strKey)
	{
		return this.GetText(eTEXTMGR.eTEXTMGR_ITEM, strKey);
	}

	public string GetTextFromItemHelper(string strKey)
	{
		return this.GetText(eTEXTMGR.eTEXTMGR_ITEMHELPER, strKey);
	}

	public string GetTextFromMessageBox(string strKey)
	{
		return this.GetText(eTEXTMGR.eTEXTMGR_MESSAGEBOX, strKey);
	}

	public string GetTextFromInterface(string strKey)
	{
		return this.GetText(eTEXTMGR.eTEXTMGR_INTERFACE, strKey);
	}

	public string GetTextFromCharInfo(string strKey)
	{
		return this.GetText(eTEXTMGR.eTEXTMGR_CHARINFO, strKey);
	}

	public string GetTextFromNotify(string strKey)
	{
		return this.GetText(eTEXTMGR.eTEXTMGR_NOTIFY, strKey);
	}

	public string GetTextFromToolTip(string strKey)
	{
		return this.GetText(eTEXTMGR.eTEXTMGR_TOOLTIP, strKey);
	}

	public string GetTextFromQuest_Title(string strKey)
	{
		return this.GetText(eTEXTMGR.eTEXTMGR_QUEST_TITLE, strKey);
	}

	public string GetTextFromEco_Talk(string strKey)
	{
		return this.GetText(eTEXTMGR.eTEXTMGR_ECO_TALK, strKey);
	}

	public string GetTextFromChallenge(string strKey)
	{
		return this.GetText(eTEXTMGR.eTEXTMGR_CHALLENGE, strKey);
	}

	public string GetTextFromMission(string strKey)
	{
		return this.GetText(eTEXTMGR.eTEXTMGR_MISSION, strKey);
	}

	/// <summary>The interface text of the key as a dictionary entry (LTEXT empty when missing).</summary>
	public STRING_DIC_DATA GetSTRINGDIC(string strKey)
	{
		return new STRING_DIC_DATA(strKey, this.GetTextFromInterface(strKey));
	}
}

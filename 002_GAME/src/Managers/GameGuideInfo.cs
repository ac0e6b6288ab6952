using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;

/// <summary>
/// One game guide (a hint the guide dialog shows). A guide without data of its own is due
/// whenever it is asked for; the kinds below are due once their packet data came.
/// </summary>
public class GameGuideInfo
{
	/// <summary>Tool-tip text key of the guide's line.</summary>
	public string m_strTalkKey = string.Empty;
	/// <summary>Time (realtimeSinceStartup) the guide last acted.</summary>
	public float m_nCheckTime = 0f;

	public GameGuideInfo()
	{
	}

	public virtual void Init()
	{
		m_nCheckTime = 0f;
	}

	public virtual void InitData()
	{
	}

	public virtual bool CheckGameGuide()
	{
		return true;
	}

	public virtual bool CheckGameGuideOnce()
	{
		return true;
	}

	/// <summary>What the guide's button does; a plain guide only shows its line.</summary>
	public virtual void ExcuteGameGuide()
	{
		InitData();
	}

	public virtual string GetGameGuideText()
	{
		return NrTSingleton<NrTextMgr>.Instance.GetTextFromToolTip(m_strTalkKey);
	}
}

/// <summary>A friend invited the player to play together.</summary>
public class GameGuideAddFriend : GameGuideInfo
{
	private INVITE_PERSONINFO m_Invite = null;

	public override void Init()
	{
		m_Invite = null;
		base.Init();
	}

	public void SetInvite(INVITE_PERSONINFO kInvite)
	{
		m_Invite = kInvite;
	}

	public override bool CheckGameGuide()
	{
		return m_Invite != null;
	}
}

/// <summary>An expedition can be sent again.</summary>
public class GameGuideExpeditionNotify : GameGuideInfo
{
	private int m_iCreateDataID = 0;
	private int m_iItemNum = 0;

	public void SetInfo(int iMilitaryUnique, int iCreateDataID, int iItemNum)
	{
		m_iCreateDataID = iCreateDataID;
		m_iItemNum = iItemNum;
	}

	public override bool CheckGameGuide()
	{
		return 0 < m_iCreateDataID;
	}

	public override string GetGameGuideText()
	{
		string strText = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, base.GetGameGuideText(), "count", m_iItemNum);
		return strText;
	}
}

/// <summary>The player's guild took mines.</summary>
public class GameGuideMineNotify : GameGuideInfo
{
	private List<MINE_RURRYNOTIFY_NFY_SUB> m_lstInfo = new List<MINE_RURRYNOTIFY_NFY_SUB>();

	public void SetInfo(List<MINE_RURRYNOTIFY_NFY_SUB> lstInfo)
	{
		m_lstInfo = new List<MINE_RURRYNOTIFY_NFY_SUB>(lstInfo);
	}

	public override bool CheckGameGuide()
	{
		return 0 < m_lstInfo.Count;
	}
}

/// <summary>A mine of the player's guild was robbed of an item.</summary>
public class GameGuideMinePlunder : GameGuideInfo
{
	private int m_iItemUnique = 0;

	public void SetInfo(int iItemUnique)
	{
		m_iItemUnique = iItemUnique;
	}

	public override bool CheckGameGuide()
	{
		return 0 < m_iItemUnique;
	}

	public override string GetGameGuideText()
	{
		string strText = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, base.GetGameGuideText(), "itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(m_iItemUnique));
		return strText;
	}
}

/// <summary>The player was plundered: how often and how much money it cost.</summary>
public class GameGuidePlunderInfo : GameGuideInfo
{
	private int m_iPlunderCount = 0;
	private long m_i64CurMoney = 0;
	private long m_i64SellMoney = 0;
	private long m_i64SupportMoney = 0;

	public void SetPlunderInfo(int iPlunderCount, long i64CurMoney, long i64SellMoney, long i64SupportMoney)
	{
		m_iPlunderCount = iPlunderCount;
		m_i64CurMoney = i64CurMoney;
		m_i64SellMoney = i64SellMoney;
		m_i64SupportMoney = i64SupportMoney;
	}

	public override bool CheckGameGuide()
	{
		return 0 < m_iPlunderCount;
	}

	public override string GetGameGuideText()
	{
		string strText = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, base.GetGameGuideText(), "count", m_iPlunderCount, "money", m_i64CurMoney + m_i64SellMoney + m_i64SupportMoney);
		return strText;
	}
}

/// <summary>A treasure can be dug up on a map.</summary>
public class GameGuideTreasureAlarm : GameGuideInfo
{
	private string m_strMapName = string.Empty;
	private int m_iCount = 0;

	public void SetInfo(string strMapName, int iMapIndex, int iCount)
	{
		m_strMapName = strMapName;
		m_iCount = iCount;
	}

	public override bool CheckGameGuide()
	{
		return !string.IsNullOrEmpty(m_strMapName);
	}

	public override string GetGameGuideText()
	{
		string strText = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, base.GetGameGuideText(), "mapname", m_strMapName, "count", m_iCount);
		return strText;
	}
}

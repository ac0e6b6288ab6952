using System.Collections.Generic;

/// <summary>
/// Kinds of game guide (hint) the guide dialog can show; a behavior in the event-trigger data
/// names one by number.
/// </summary>
public enum GameGuideType
{
	NONE = 0,
	MATCH,
	Plunder,
	ExpediRetry,
	MINE_NOTIFY,
	MINE_PLUNDER,
	ADD_FRIEND_ACTIVE_QUEST,
	ADD_FRIEND_ACTIVE_SIEGE,
	ADD_FRIEND_ACTIVE_RAID,
	RETURNING_USER_GUILD,
	TREASURE_ALARM,
	CSlotindex,
	MULTI_LANG,
	EQUIP_ITEM,
	MAX
}

/// <summary>What made the guides be checked again.</summary>
public enum GameGuideCheck
{
	NONE = 0,
	LEADER_LEVEL,
	TUTORIAL,
	CHK_NOT_GUIDE_PLAING,
	/// <summary>Shows a guide without asking its own condition (an event-trigger behavior asked for it).</summary>
	NOT_USE,
}

/// <summary>
/// The game guides: one object per guide type, the list of guides whose condition holds and
/// that wait to be shown in the guide dialog, oldest first.
/// </summary>
public class GameGuideManager
{
	private Dictionary<GameGuideType, GameGuideInfo> m_dicGuide = new Dictionary<GameGuideType, GameGuideInfo>();
	private List<GameGuideType> m_lstReadyGuide = new List<GameGuideType>();

	/// <summary>While an event-trigger behavior drives the guides, checks of other causes wait.</summary>
	private bool m_bBehaviorGuide = false;

	private GameGuideManager()
	{
		AddGuide(GameGuideType.MATCH, new GameGuideInfo());
		AddGuide(GameGuideType.Plunder, new GameGuidePlunderInfo());
		AddGuide(GameGuideType.ExpediRetry, new GameGuideExpeditionNotify());
		AddGuide(GameGuideType.MINE_NOTIFY, new GameGuideMineNotify());
		AddGuide(GameGuideType.MINE_PLUNDER, new GameGuideMinePlunder());
		AddGuide(GameGuideType.ADD_FRIEND_ACTIVE_QUEST, new GameGuideAddFriend());
		AddGuide(GameGuideType.ADD_FRIEND_ACTIVE_SIEGE, new GameGuideAddFriend());
		AddGuide(GameGuideType.ADD_FRIEND_ACTIVE_RAID, new GameGuideAddFriend());
		AddGuide(GameGuideType.RETURNING_USER_GUILD, new GameGuide_GuildRecommand());
		AddGuide(GameGuideType.TREASURE_ALARM, new GameGuideTreasureAlarm());
		AddGuide(GameGuideType.CSlotindex, new GameGuideInfo());
		AddGuide(GameGuideType.MULTI_LANG, new GameGuideMultiLang());
		AddGuide(GameGuideType.EQUIP_ITEM, new GameGuideInfo());
	}

	private void AddGuide(GameGuideType eType, GameGuideInfo kGuide)
	{
		kGuide.m_strTalkKey = ((int)eType).ToString();
		kGuide.Init();
		m_dicGuide[eType] = kGuide;
	}

	/// <summary>The guide of a type; its line is the one the game guide table gives for the type.</summary>
	public GameGuideInfo GetGuide(GameGuideType eType)
	{
		GameGuideInfo kGuide = null;
		if (m_dicGuide.TryGetValue(eType, out kGuide))
		{
			GAMEGUIDE_INFO kRow = NrTSingleton<NrBaseTableManager>.Instance.GetResource<GAMEGUIDE_INFO>(((int)eType).ToString());
			if (kRow != null)
			{
				kGuide.m_strTalkKey = kRow.m_strTalkKey;
			}
		}
		return kGuide;
	}

	/// <summary>
	/// Asks the guide's own condition; when it holds the guide joins the waiting list. Returns
	/// whether it holds.
	/// </summary>
	public bool CheckGameGuide(GameGuideType eType)
	{
		GameGuideInfo kGuide = GetGuide(eType);
		if (kGuide == null || !kGuide.CheckGameGuide())
		{
			return false;
		}
		AddReady(eType);
		return true;
	}

	/// <summary>The guides waiting to be shown, oldest first.</summary>
	public List<GameGuideType> GetReadyGuide()
	{
		return new List<GameGuideType>(m_lstReadyGuide);
	}

	private void AddReady(GameGuideType eType)
	{
		if (!m_lstReadyGuide.Contains(eType))
		{
			m_lstReadyGuide.Add(eType);
		}
	}

	/// <summary>Re-asks every waiting guide; those whose condition went away leave the list.</summary>
	public void Update()
	{
		for (int i = m_lstReadyGuide.Count - 1; i >= 0; i--)
		{
			GameGuideInfo kGuide = GetGuide(m_lstReadyGuide[i]);
			if (kGuide == null || (!m_bBehaviorGuide && !kGuide.CheckGameGuide()))
			{
				m_lstReadyGuide.RemoveAt(i);
			}
		}
		m_bBehaviorGuide = false;
	}

	/// <summary>New data came for a guide: it is checked again.</summary>
	public void Update(GameGuideType eType)
	{
		if (!CheckGameGuide(eType))
		{
			m_lstReadyGuide.Remove(eType);
		}
	}

	/// <summary>Something the guides depend on changed (level, tutorial...): all of them are checked.</summary>
	public void Update(GameGuideCheck eCheck)
	{
		if (m_bBehaviorGuide)
		{
			return;
		}
		foreach (GameGuideType eType in m_dicGuide.Keys)
		{
			CheckGameGuide(eType);
		}
	}

	public void Update(GameGuideCheck eCheck, GameGuideType eType)
	{
		if (eCheck == GameGuideCheck.NOT_USE)
		{
			if (GetGuide(eType) != null)
			{
				AddReady(eType);
			}
			return;
		}
		Update(eType);
	}

	/// <summary>An event-trigger behavior is about to show its own guide: what waits is dropped.</summary>
	public void PrepareBehaviorGameGuide()
	{
		m_lstReadyGuide.Clear();
		m_bBehaviorGuide = true;
	}

	/// <summary>Equipment changed, so the "better equipment" hint no longer applies.</summary>
	public void RemoveEquipGuide()
	{
		m_lstReadyGuide.Remove(GameGuideType.EQUIP_ITEM);
	}
}

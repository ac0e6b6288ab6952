
/// <summary>
/// Holds a selected quest, one condition, and completion and title flags.
/// </summary>
public class CSelQuestInfo
{
	public string strCon = string.Empty;

	public bool m_bComplete;

	public CQuest m_SelQuest;

	public QUEST_CONDITION m_SeldQuestCondition;

	public byte bType;

	public bool bTitle;
}

/// <summary>
/// Holds when EventTriggerGameHelper reports the challenge given by unique and type as not yet
/// complete. A zero unique makes IsVaildValue report the condition invalid.
/// </summary>
public class StateCondition_ChallengeNotComplete : EventTriggerItem_StateCondition
{
	public int m_ChallengeUnique;
	public int m_ChallengeType;
	
	public StateCondition_ChallengeNotComplete() : base() {}

	public override bool IsVaildValue()
	{
		if( m_ChallengeUnique == 0 ) return false;
		return true;
	}

	public override bool Verify()
	{
		bool isComplete = EventTriggerGameHelper.IsChallengeComplete(m_ChallengeUnique, m_ChallengeType);
		return !isComplete;
	}
	
	public override string GetComment()
	{
		return m_ChallengeUnique + " 도전과제를 완료 하지 않았다면.";
	}
}

/// <summary>
/// Opening-bracket marker in a condition expression. Its own Verify always returns true.
/// </summary>
public class StateCondition_BracketOpen : EventTriggerItem_StateConditionOperation
{
	public StateCondition_BracketOpen() : base() 
	{}

	public override string GetComment()
	{
		return "(";
	}

    public override bool Verify()
    {
		return true;
    }
}

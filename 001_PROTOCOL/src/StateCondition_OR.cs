/// <summary>
/// ORs lItem and rItem. A null side counts as false, and rItem is skipped once lItem holds.
/// </summary>
public class StateCondition_OR : EventTriggerItem_StateConditionOperation
{
	public StateCondition_OR() : base() 
	{}

	public override string GetComment()
	{
		return "OR";
	}

    public override bool Verify()
    {
		if( lItem != null && lItem.Verify()) return true;
		if( rItem != null && rItem.Verify()) return true;
		return false;
    }
}

/// <summary>
/// ANDs lItem and rItem. A null side counts as true, and rItem is not checked once lItem fails.
/// </summary>
public class StateCondition_AND : EventTriggerItem_StateConditionOperation
{
	public StateCondition_AND() : base() 
	{}

	public override string GetComment()
	{
		return "AND";
	}

    public override bool Verify()
    {
		if( lItem != null && lItem.Verify() == false ) return false;
		if( rItem != null && rItem.Verify() == false ) return false;
		return true;
    }
}

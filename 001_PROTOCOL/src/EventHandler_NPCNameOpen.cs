/*
 * Signals that an NPC name window opened, and lets a trigger condition wait for one NPC kind. The
 * caller fills the shared Value through Set before OnTrigger, and every subscriber receives that
 * same instance. EventCondition_NPCNameOpen subscribes through the singleton handler's NpcNameOpen
 * member in RegisterEvent and unsubscribes in CleanEvent. It sets Verify once a reported CharKind
 * matches its own.
 */
using System;

/// <summary>
/// NPC들을 클릭해서 NPCNameDlg가 열렸을때 이벤트 발생
/// </summary>
public class EventHandler_NPCNameOpen
{
    public event EventHandler NpcNameOpen;		// 이름 창이 열렸을 때. 
	public EventArgs_NpcNameOpen Value = new EventArgs_NpcNameOpen();

    public void OnTrigger()
    {
        if (NpcNameOpen != null)
        {
            NpcNameOpen(this, Value);
        }
    }
}

public class EventArgs_NpcNameOpen : EventArgs
{
	public int CharKind;

	public EventArgs_NpcNameOpen()
	{

	}

	public void Set(int charKind)
	{
		CharKind = charKind;
	}
}

public class EventCondition_NPCNameOpen : EventTriggerItem_EventCondition
{
	public int CharKind;
	
	public EventCondition_NPCNameOpen() : base() 
	{
	}
	
	public override void RegisterEvent()
	{
		NrTSingleton<EventConditionHandler>.Instance.NpcNameOpen.NpcNameOpen += this.IsVerify;
	}
	
	public override void CleanEvent()
	{
		NrTSingleton<EventConditionHandler>.Instance.NpcNameOpen.NpcNameOpen -= this.IsVerify;
	}
	
	public override bool IsVaildValue()
	{
		// A CharKind of zero means no NPC kind is configured.
		if( CharKind == 0 ) return false;
		return true;
	}
	
	public override void IsVerify(object sender, EventArgs e )
	{
		EventArgs_NpcNameOpen value = e as EventArgs_NpcNameOpen;
		if( value == null ) return;

		if( CharKind == value.CharKind )
		{
			Verify = true;
		}
	}
	
	public override string GetComment()
	{
		return CharKind.ToString() + " NPC 옆으로 이동하여 NameDlg가 떳을 경우.";
	}
}

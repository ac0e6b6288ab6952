/// <summary>
/// Kinds of the instance-dungeon events the server sends (GS_INDUN_EVENT_TRIGGER_NFY): a
/// trigger notice or an action the client plays (talk, animation, stop, camera).
/// </summary>
public class IndunTriggerClient
{
	public enum INDUNTRIGGERTYPE
	{
		INDUNTRIGGERTYPE_TRIGGER = 0,
		INDUNTRIGGERTYPE_ACTION = 1,
	}

	public enum INDUN_TRIGGERKIND
	{
		INDUN_TRIGGERKIND_NONE = 0,
	}

	public enum INDUN_ACTIONKIND
	{
		INDUN_ACTIONKIND_DIALOGUE = 0,
		INDUN_ACTIONKIND_CHAR_ANIMATION = 1,
		INDUN_ACTIONKIND_CHAR_STOP = 2,
		INDUN_ACTIONKIND_CAMERACONT = 3,
	}
}

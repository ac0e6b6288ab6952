/// <summary>
/// One attendance event state of the own character: event and reward type, the step reached and
/// when it was registered.
/// </summary>
public class EVENT_ATTENDANCE
{
	public byte i8EventType;
	public byte i8RewardType;
	public byte i8Seq;
	public long i64RegData;
}

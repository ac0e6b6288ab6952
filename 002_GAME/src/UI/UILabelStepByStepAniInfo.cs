/// <summary>
/// Settings for counting a label's number to a new value (see UILabelAnimationManager).
/// </summary>
public class UILabelStepByStepAniInfo
{
	public float loopTime;

	public float loopInterval;

	public float nextValueStopInterval;

	public bool reverse;

	public bool changePartUpdate;

	public bool useComma;
}

/// <summary>
/// Data holder pairing an effect name with an end time and a rotation.
/// </summary>
public class NkEffectReservationInfo
{
	public float m_fEndTime;
	public float m_fRotate;
	public string m_szEffectName = string.Empty;

	public NkEffectReservationInfo ()
	{
	}
}

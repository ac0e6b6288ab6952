using UnityEngine;

/// <summary>
/// A control with pressed/over/disabled looks (drawn only).
/// </summary>
public class UIButton : AutoSpriteControlBase
{
	public enum CONTROL_STATE
	{
		NORMAL,
		OVER,
		ACTIVE,
		DISABLED,
		DISABLE = DISABLED,
		DOWN = ACTIVE
	}

	public bool GetEnableD()
	{
		return this.controlIsEnabled;
	}

	public void SetControlState(CONTROL_STATE state)
	{
	}

	public void PlayAni(bool bLoop)
	{
	}

	public void StopAni()
	{
	}

	/// <summary>
	/// Fades between two alphas; without frames to spread it over, the end alpha is set at once.
	/// </summary>
	public void AlphaAni(float from, float to, float time)
	{
		this.SetAlpha(to);
	}
}

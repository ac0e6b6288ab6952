using UnityEngine;

/// <summary>
/// A control with pressed/over/disabled looks; the look is kept as a state.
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

	protected CONTROL_STATE m_eControlState;

	protected bool m_bPlayAni;

	public CONTROL_STATE controlState
	{
		get
		{
			return this.m_eControlState;
		}
	}

	public bool GetEnableD()
	{
		return this.controlIsEnabled;
	}

	public void SetControlState(CONTROL_STATE state)
	{
		this.m_eControlState = state;
	}

	public void PlayAni(bool bLoop)
	{
		this.m_bPlayAni = true;
	}

	public void StopAni()
	{
		this.m_bPlayAni = false;
	}

	/// <summary>
	/// Fades between two alphas; without frames to spread it over, the end alpha is set at once.
	/// </summary>
	public void AlphaAni(float from, float to, float time)
	{
		this.SetAlpha(to);
	}
}

using UnityEngine;

/// <summary>
/// The slider of a scroll list: a value from 0 to 1 that follows the list's scroll position.
/// </summary>
public class UISlider : AutoSpriteControlBase
{
	private float m_fValue;

	public float Value
	{
		get
		{
			return this.m_fValue;
		}
		set
		{
			this.m_fValue = Mathf.Clamp01(value);
		}
	}
}

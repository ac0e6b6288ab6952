namespace UnityForms
{
	/// <summary>
	/// A control's click / value-changed handler; it gets the control.
	/// </summary>
	public delegate void EZValueChangedDelegate(IUIObject obj);
}

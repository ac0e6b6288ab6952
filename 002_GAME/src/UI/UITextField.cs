/// <summary>
/// An input line: its text, default text, limits, and the delegate told when it takes the focus.
/// </summary>
public class UITextField : AutoSpriteControlBase, IKeyFocusable
{
	public delegate void FocusDelegate(IKeyFocusable obj);

	public int maxLength;

	public float MaxWidth;

	public bool MultiLine;

	protected FocusDelegate focusDelegate;

	protected bool m_bFocus;

	public void AddFocusDelegate(FocusDelegate del)
	{
		this.focusDelegate = (FocusDelegate)System.Delegate.Combine(this.focusDelegate, del);
	}

	public void SetFocus()
	{
		this.m_bFocus = true;
		if (this.focusDelegate != null)
		{
			this.focusDelegate(this);
		}
	}

	public bool IsFocus()
	{
		return this.m_bFocus;
	}

	/// <summary>
	/// Typed input: the field takes the focus, keeps the text (cut to maxLength) and runs its delegate.
	/// </summary>
	public virtual void InputText(string text)
	{
		if (!this.m_bFocus)
		{
			this.SetFocus();
		}
		if (text == null)
		{
			text = string.Empty;
		}
		if (this.maxLength > 0 && text.Length > this.maxLength)
		{
			text = text.Substring(0, this.maxLength);
		}
		this.Text = text;
		if (this.changeDelegate != null)
		{
			this.changeDelegate(this);
		}
	}
}

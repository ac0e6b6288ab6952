using UnityForms;

/// <summary>
/// Tutorial guidance of a form: hiding it hides the pointer and closes the guide windows.
/// </summary>
public class UIGuideProcessor
{
	private Form m_Owner;

	public UIGuideProcessor(Form owner)
	{
		this.m_Owner = owner;
	}

	public void HideUIGuide()
	{
		this.m_Owner.HideTouch(true);
	}
}

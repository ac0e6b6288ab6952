using System.Collections.Generic;
using UnityForms;

/// <summary>
/// Labels whose new numbers are counted in: each label's count settings, and the text it ends on
/// (the count takes no frames here, so the label shows its final text at once).
/// </summary>
public class UILabelAnimationManager
{
	private Dictionary<Label, UILabelStepByStepAniInfo> m_Settings = new Dictionary<Label, UILabelStepByStepAniInfo>();

	private UILabelAnimationManager()
	{
	}

	public void TextAniSetting(Label label, UILabelStepByStepAniInfo info)
	{
		this.m_Settings[label] = info;
	}

	public void PrevDataDelete(Label label)
	{
		this.m_Settings.Remove(label);
	}

	public void TextUpdateAndPlayAni(Label label, string text)
	{
		UILabelStepByStepAniInfo info;
		if (this.m_Settings.TryGetValue(label, out info) && info.useComma)
		{
			long value;
			if (long.TryParse(text, out value))
			{
				text = value.ToString("N0");
			}
		}
		label.Text = text;
	}
}

/*
 * Groups two backgrounds and a help label that are shown and hidden together. The public fields
 * must be assigned before Initialize, which hides everything and moves each control 1 unit lower
 * in z from wherever it is.
 */
using UnityEngine;


using PROTOCOL;
using PROTOCOL.GAME;

using GAME;

using UnityForms;

public class NewColosseumExchangeHelpInfoDlg
{
	#region UI Control Variables
	public UnityForms.DrawTexture m_dtBackgroundSmall = null;
	public UnityForms.DrawTexture m_dtBackgroundBig = null;
	public UnityForms.Label m_lbHelpText = null;
	#endregion

	#region Functions
	public void Initialize()
	{
		SetVisible(false);

		m_dtBackgroundSmall.SetLocationZ(m_dtBackgroundSmall.GetLocation().z - 1.0f);
		m_dtBackgroundBig.SetLocationZ(m_dtBackgroundBig.GetLocation().z - 1.0f);
		m_lbHelpText.SetLocationZ(m_lbHelpText.GetLocation().z - 1.0f);
	}

	public bool IsVisible()
	{
		// The label alone is reported, since SetVisible keeps all three in step.
		return m_lbHelpText.Visible;
	}

	public void SetVisible(bool bIsVisible)
	{
		m_dtBackgroundSmall.Visible = bIsVisible;
		m_dtBackgroundBig.Visible = bIsVisible;
		m_lbHelpText.Visible = bIsVisible;
	}
	#endregion
}

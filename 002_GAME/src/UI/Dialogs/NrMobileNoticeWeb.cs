using System;
using UnityEngine;

/// <summary>
/// Opens the customer pages of the web host in the device's browser, as the customer center's
/// auth page is opened: the question page (with the one-time key, the character name and the
/// question category) and the purchase rules page. Their paths come from Settings/Service.txt.
/// </summary>
public class NrMobileNoticeWeb
{
	public void OnGameQuestion(string strOTP, string strCharName, int nCategory)
	{
		string strURL = string.Format("{0}://{1}/{2}?otp={3}&CharacterName={4}&Category={5}", this.GetScheme(), NrGlobalReference.strWebPageDomain, NetworkSettings.GameQuestionPage, strOTP, strCharName, nCategory);
		Application.OpenURL(Uri.EscapeUriString(strURL));
	}

	public void OnPolicyView()
	{
		Application.OpenURL(string.Format("{0}://{1}/{2}", this.GetScheme(), NrGlobalReference.strWebPageDomain, NetworkSettings.PolicyPage));
	}

	private string GetScheme()
	{
		return NrTSingleton<NrGlobalReference>.Instance.IsLocalServiceArea() ? "http" : "https";
	}
}

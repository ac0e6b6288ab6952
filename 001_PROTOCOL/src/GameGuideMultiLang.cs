/*
 * Guide entry that, when run, tells LanguageManager the multi-language guide succeeded and then
 * shows the system option dialog switched to tab index 2. Whether it appears is decided by
 * LanguageManager.IsShowCountryCodeGuide, and its text is looked up by m_strTalkKey.
 */
using UnityEngine;

using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.WORLD;
using UnityForms;

public class GameGuideMultiLang : GameGuideInfo {


	public GameGuideMultiLang () {
    }



	public override void Init()
	{
		base.Init();
	}


	public override void ExcuteGameGuide()
	{
		NrTSingleton<LanguageManager>.Instance.OnMultiLangeGuideSuccess();

        System_Option_Dlg dlg = null;
        
        // A dialog that is already shown is reused; otherwise, or if the cast fails, a new one is
        // loaded.
        if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.SYSTEM_OPTION_DLG))
            dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SYSTEM_OPTION_DLG) as System_Option_Dlg;            
           
        if (dlg == null)
            dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SYSTEM_OPTION_DLG) as System_Option_Dlg;

        dlg.SetTab(2);
    }

	public override bool CheckGameGuide()
	{
		return NrTSingleton<LanguageManager>.Instance.IsShowCountryCodeGuide();
	}

	public override string GetGameGuideText()
	{
		return NrTSingleton<NrTextMgr>.Instance.GetTextFromToolTip(m_strTalkKey);
	}

}

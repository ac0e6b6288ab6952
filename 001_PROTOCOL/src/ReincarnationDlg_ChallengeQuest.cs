/*
 * Reincarnation dialog that ignores the soldier and count passed to ShowInfo and shows the static
 * dummy soldier at count zero; confirming opens the success dialog for that soldier's kind, hides
 * any UI guide, and closes.
 */
using System;
using UnityForms;

public class ReincarnationDlg_ChallengeQuest : ReincarnationDlg
{
	/// <summary>
	/// Must be assigned before the dialog shows or is clicked, since both read it.
	/// </summary>
	public static NkSoldierInfo m_dummySolInfo = null;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Char/dlg_reincarnation_check", G_ID.REINCARNATION_CHECK, true);
	}

	protected override void ShowInfo(NkSoldierInfo solInfo, int reinCount)
	{
		base.ShowInfo(ReincarnationDlg_ChallengeQuest.m_dummySolInfo, 0);
	}

	protected override void OnClickReincarnation(IUIObject obj)
	{
		ReincarnationSuccessDlg reincarnationSuccessDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.REINCARNATIONSUCCESS_DLG) as ReincarnationSuccessDlg;
		if (reincarnationSuccessDlg != null)
		{
			reincarnationSuccessDlg.SetResult(ReincarnationDlg_ChallengeQuest.m_dummySolInfo.GetCharKind(), 1301);
		}
		if (this.m_UIGuideProcessor != null)
		{
			this.m_UIGuideProcessor.HideUIGuide();
		}
		base.CloseNow();
	}
}

using UnityEngine;
using UnityForms;

/// <summary>
/// Result dialog: loads its layout, then centres itself on screen.
/// </summary>
public class ArenaAutoBattleResultDlg : Form
{
	/// <summary>
	/// 컴포넌트 초기화
	/// </summary>
	public override void InitializeComponent()
	{
		UIBaseFileManager oFileManager = NrTSingleton<UIBaseFileManager>.Instance;
		Form oForm = this;

        Scale = true;

		// File Load
        oFileManager.LoadFileAll(ref oForm, "Arena/DLG_Arena_AutoBattleResult", G_ID.ARENA_AUTOBATTLE_RESULT_DLG, true);
    }
	
	/// <summary>
	/// 컴포넌트 설정
	/// </summary>
	public override void SetComponent()
	{
		SetScreenCenter();
	}
}

using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The mine battle's character info, one row per record the battle sent; the names can be hidden.
/// </summary>
public class Battle_Mine_CharinfoDlg : KingsWar_Battle_Charinfo_DLG
{
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Battle/DLG_Battle_Mine_Charinfo", G_ID.BATTLE_MINE_CHARINFO_DLG, false);
	}

	public void Set(BATTLE_MINE_CHARINFO kInfo)
	{
		this.AddRow(kInfo.szCharName, kInfo.i16Level, kInfo.ui8SolCount, kInfo);
	}
}

using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The kings war battle's character info, one row per user the battle sent (name, level, soldiers);
/// the name label can be hidden. The mine battle's info window is the same list on its own layout.
/// </summary>
public class KingsWar_Battle_Charinfo_DLG : Form
{
	private NewListBox m_nlbCharInfo;

	private Label m_lbName;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Battle/DLG_Battle_KingsWar_Charinfo", G_ID.KINGSWAR_BATTLE_CHARINFO_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbCharInfo = base.GetControl("NLB_CharInfo") as NewListBox;
		this.m_lbName = base.GetControl("LB_Name") as Label;
	}

	public void Set(BATTLE_KINGSWAR_CHARINFO kInfo)
	{
		this.AddRow(kInfo.szCharName, kInfo.i16Level, kInfo.ui8SolCount, kInfo);
	}

	/// <summary>
	/// A row per user: name, level and the soldiers brought.
	/// </summary>
	protected void AddRow(char[] szCharName, short i16Level, byte ui8SolCount, object kInfo)
	{
		NewListItem item = new NewListItem(this.m_nlbCharInfo.ColumnNum, true, string.Empty);
		item.SetListItemData(0, TKString.NEWString(szCharName));
		item.SetListItemData(1, i16Level.ToString());
		item.SetListItemData(2, ui8SolCount.ToString());
		item.Data = kInfo;
		this.m_nlbCharInfo.Add(item);
		this.m_nlbCharInfo.RepositionItems();
	}

	public void HiddenName()
	{
		this.m_lbName.Visible = false;
	}
}

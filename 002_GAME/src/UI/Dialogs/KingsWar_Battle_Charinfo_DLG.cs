using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The kings war battle's character info, one row per record the battle sent; the names can be
/// hidden. The mine battle's info window is the same list on its own layout.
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
		this.AddRow(kInfo);
	}

	protected void AddRow(object kInfo)
	{
		NewListItem item = new NewListItem(this.m_nlbCharInfo.ColumnNum, true, string.Empty);
		item.SetListItemData(0, (this.m_nlbCharInfo.Count + 1).ToString());
		item.Data = kInfo;
		this.m_nlbCharInfo.Add(item);
		this.m_nlbCharInfo.RepositionItems();
	}

	public void HiddenName()
	{
		this.m_lbName.Visible = false;
	}
}

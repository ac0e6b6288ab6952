using UnityForms;

/// <summary>
/// An NPC's menu: up to MAX_MENU entries, each opening a form by its G_ID when chosen.
/// </summary>
public class CNpcUI
{
	public const int MAX_MENU = 6;

	public NPC_UI[] m_kMenu = new NPC_UI[CNpcUI.MAX_MENU];

	public G_ID[] m_nUI = new G_ID[CNpcUI.MAX_MENU];

	public int m_i32CharKind;

	public CNpcUI()
	{
		for (int i = 0; i < CNpcUI.MAX_MENU; i++)
		{
			this.m_kMenu[i] = new NPC_UI();
			this.m_nUI[i] = G_ID.NONE;
		}
	}

	public void SetUIID(int index, G_ID id)
	{
		if (index >= 0 && index < CNpcUI.MAX_MENU)
		{
			this.m_nUI[index] = id;
		}
	}

	public virtual void InitData()
	{
	}

	/// <summary>
	/// The chosen entry closes the talk window and opens its form, told which NPC opened it.
	/// </summary>
	public virtual void OpenUI(int nSelect)
	{
		if (nSelect < 0 || nSelect >= CNpcUI.MAX_MENU || this.m_nUI[nSelect] == G_ID.NONE)
		{
			return;
		}
		NpcTalkUI_DLG talk = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NPC_TALK_DLG) as NpcTalkUI_DLG;
		if (talk != null)
		{
			talk.Clear();
			talk.Close();
		}
		Form form = NrTSingleton<FormsManager>.Instance.LoadForm(this.m_nUI[nSelect]);
		if (form != null)
		{
			form.p_nCharKind = this.m_i32CharKind;
			form.p_nSelectIndex = nSelect;
		}
	}
}

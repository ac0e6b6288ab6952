/*
 * Loads the message layout, keeps its list box and centres the form; AddMessage appends rows to
 * it.
 */
using UnityForms;

/// <summary>
/// Messages for the player, a row per message with its title.
/// </summary>
public class MessageDlg : Form
{
	private NewListBox m_nlbMessage;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Message/DLG_Message", G_ID.MESSAGE_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbMessage = base.GetControl("NLB_Message") as NewListBox;
		base.SetScreenCenter();
	}

	public void AddMessage(string strTitle, string strMessage)
	{
		NewListItem item = new NewListItem(this.m_nlbMessage.ColumnNum, true, string.Empty);
		item.SetListItemData(0, strTitle);
		item.SetListItemData(1, strMessage);
		this.m_nlbMessage.Add(item);
		// Rows only grow here, and the list is laid out again after each one is added.
		this.m_nlbMessage.RepositionItems();
	}
}

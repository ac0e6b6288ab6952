using System.Collections.Generic;
using UnityForms;

/// <summary>
/// The party chat of a babel tower or myth raid room: the lines said so far (name, text, color)
/// and an input line that sends to the party.
/// </summary>
public class BabelTower_ChatDlg : Form
{
	private class ChatLine
	{
		public string strName;

		public string strMsg;

		public string strColor;
	}

	private NewListBox m_nlbChat;

	private TextField m_tfInput;

	private Label m_lbPartyCount;

	private List<ChatLine> m_kLines = new List<ChatLine>();

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "BabelTower/DLG_BabelTower_Chat", G_ID.BABELTOWER_CHAT_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbChat = base.GetControl("NLB_Chat") as NewListBox;
		this.m_tfInput = base.GetControl("TF_Input") as TextField;
		this.m_lbPartyCount = base.GetControl("LB_PartyCount") as Label;
		(base.GetControl("BT_Send") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSend));
	}

	public override void Show()
	{
		base.Show();
		BabelTower_FunctionDlg kFuncDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BABELTOWER_FUNCTION_DLG) as BabelTower_FunctionDlg;
		if (kFuncDlg != null)
		{
			kFuncDlg.Set_ChatNew(false);
		}
	}

	public void PushMsg(string strName, string strMsg, string strColor)
	{
		ChatLine kLine = new ChatLine();
		kLine.strName = strName;
		kLine.strMsg = strMsg;
		kLine.strColor = strColor;
		this.m_kLines.Add(kLine);
		this.AddLine(kLine);
		this.m_nlbChat.RepositionItems();
	}

	/// <summary>
	/// Redraws the lines and the party's member count after the party changed.
	/// </summary>
	public void RefreshChatInfo()
	{
		this.m_lbPartyCount.SetText(this.GetParty().GetPartyCount().ToString());
		this.m_nlbChat.Clear();
		foreach (ChatLine kLine in this.m_kLines)
		{
			this.AddLine(kLine);
		}
		this.m_nlbChat.RepositionItems();
	}

	private void AddLine(ChatLine kLine)
	{
		NewListItem item = new NewListItem(this.m_nlbChat.ColumnNum, true, string.Empty);
		item.SetListItemData(0, kLine.strName);
		item.SetListItemData(1, kLine.strMsg);
		item.SetListItemData(2, kLine.strColor);
		this.m_nlbChat.Add(item);
	}

	private bool IsMythRaid()
	{
		return SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_MYTHRAID || SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_MYTHRAID_DEMIGOD;
	}

	private SoldierBatch.PartyBatchInfo GetParty()
	{
		return this.IsMythRaid() ? SoldierBatch.MYTHRAID_INFO : SoldierBatch.BABELTOWER_INFO;
	}

	/// <summary>
	/// Sends the typed line to the party; the server does not echo it, so it is listed here too.
	/// </summary>
	private void OnClickSend(IUIObject obj)
	{
		string strText = this.m_tfInput.Text;
		if (string.IsNullOrEmpty(strText))
		{
			return;
		}
		CHAT_TYPE eType = this.IsMythRaid() ? CHAT_TYPE.MYTHRAID : CHAT_TYPE.BABELPARTY;
		NrTSingleton<ChatManager>.Instance.SendMessage(eType, strText, false, null, 0, Battle.i64LeaderPersonID, 0);
		NrPersonInfoUser kPerson = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		this.PushMsg((kPerson != null) ? kPerson.GetCharName() : string.Empty, strText, ChatManager.GetChatColorKey(eType));
		this.m_tfInput.Text = string.Empty;
	}
}

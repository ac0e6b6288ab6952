using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// The mailbox: the received mails (a click opens one), the GM mail count, and the send form that
/// mails a player (after the server knows the name) or the whole guild.
/// </summary>
public class PostDlg : Form
{
	public enum eSEND_STATE
	{
		eSEND_STATE_NORMAL,
		eSEND_STATE_NEWGUILD
	}

	private NewListBox m_nlbRecvList;

	private Label m_lbRecvCount;

	private Label m_lbGMCount;

	private TextField m_tfRecvName;

	private TextField m_tfMessage;

	private eSEND_STATE m_eSendState;

	private GS_MAILBOX_INFO m_SelectedMail;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Post/DLG_Post", G_ID.POST_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbRecvList = (base.GetControl("NLB_RecvList") as NewListBox);
		this.m_lbRecvCount = (base.GetControl("LB_RecvCount") as Label);
		this.m_lbGMCount = (base.GetControl("LB_GMCount") as Label);
		this.m_tfRecvName = (base.GetControl("TF_RecvName") as TextField);
		this.m_tfMessage = (base.GetControl("TF_Message") as TextField);
		Button button = base.GetControl("BT_Send") as Button;
		button.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSend));
		this.ShowGMCount();
		this.RequestNextRecvList();
		base.SetScreenCenter();
	}

	/// <summary>
	/// Asks the server for the received mails again (after one was taken, or on opening).
	/// </summary>
	public void RequestNextRecvList()
	{
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MAILBOX_MINE_REQ, new GS_MAILBOX_MINE_REQ());
	}

	/// <summary>
	/// The first nShowNum mails of the nTotalNum the player has.
	/// </summary>
	public void SetRecvList(int nTotalNum, int nShowNum, ref GS_MAILBOX_INFO[] arMailInfo)
	{
		this.m_lbRecvCount.Text = nTotalNum.ToString();
		this.m_nlbRecvList.Clear();
		for (int i = 0; i < nShowNum; i++)
		{
			NewListItem item = new NewListItem(3, true, string.Empty, new EZValueChangedDelegate(this.OnClickMail));
			item.Data = arMailInfo[i];
			item.SetListItemData(0, arMailInfo[i].i32MailType.ToString());
			item.SetListItemData(1, PostDlg.GetMailContents(arMailInfo[i]));
			item.SetListItemData(2, arMailInfo[i].i64CharMoney.ToString());
			this.m_nlbRecvList.Add(item);
		}
		this.m_nlbRecvList.RepositionItems();
	}

	/// <summary>
	/// The mail last opened from the list.
	/// </summary>
	public GS_MAILBOX_INFO GetSelectedMail()
	{
		return this.m_SelectedMail;
	}

	/// <summary>
	/// What a mail brings: its item ("name xN"), or its soldier's name.
	/// </summary>
	public static string GetMailContents(GS_MAILBOX_INFO kMail)
	{
		if (kMail.i32ItemUnique > 0)
		{
			return string.Format("{0} x{1}", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kMail.i32ItemUnique), kMail.i32ItemNum);
		}
		if (kMail.i32CharKind > 0)
		{
			return NrTSingleton<NrCharKindInfoManager>.Instance.GetName(kMail.i32CharKind);
		}
		return string.Empty;
	}

	/// <summary>
	/// After a mail went out, the send form empties.
	/// </summary>
	public void ItemSlotClear()
	{
		this.m_tfMessage.ClearText();
		if (this.m_eSendState == eSEND_STATE.eSEND_STATE_NORMAL)
		{
			this.m_tfRecvName.ClearText();
		}
	}

	/// <summary>
	/// The server knows the name typed: the mail is sent to it.
	/// </summary>
	public void OnCharNameVerified()
	{
		GS_MAILBOX_SEND_REQ kReq = new GS_MAILBOX_SEND_REQ();
		TKString.StringChar(this.m_tfRecvName.GetText(), ref kReq.szRecvName);
		TKString.StringChar(this.m_tfMessage.GetText(), ref kReq.szMessage);
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MAILBOX_SEND_REQ, kReq);
	}

	/// <summary>
	/// In the guild state the mail goes to every member of the own guild, whose name stands as the receiver.
	/// </summary>
	public void SetSendState(PostDlg.eSEND_STATE eSendState)
	{
		this.m_eSendState = eSendState;
		bool bGuild = eSendState == eSEND_STATE.eSEND_STATE_NEWGUILD;
		this.m_tfRecvName.Text = (bGuild ? NrTSingleton<NewGuildManager>.Instance.GetGuildName() : string.Empty);
		this.m_tfRecvName.SetEnabled(!bGuild);
	}

	public void ShowGMCount()
	{
		this.m_lbGMCount.Text = PlayerPrefs.GetInt("GM_MAILBOX_COUNT").ToString();
	}

	/// <summary>
	/// A guild mail goes at once; a player's name is first checked by the server.
	/// </summary>
	private void OnClickSend(IUIObject obj)
	{
		if (this.m_eSendState == eSEND_STATE.eSEND_STATE_NEWGUILD)
		{
			GS_MAILBOX_SEND_GUILD_REQ kGuildReq = new GS_MAILBOX_SEND_GUILD_REQ();
			TKString.StringChar(this.m_tfMessage.GetText(), ref kGuildReq.szMessage);
			SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MAILBOX_SEND_GUILD_REQ, kGuildReq);
			return;
		}
		GS_MAILBOX_VERIFY_CHARNAME_REQ kReq = new GS_MAILBOX_VERIFY_CHARNAME_REQ();
		TKString.StringChar(this.m_tfRecvName.GetText(), ref kReq.szCharName);
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MAILBOX_VERIFY_CHARNAME_REQ, kReq);
	}

	private void OnClickMail(IUIObject obj)
	{
		this.m_SelectedMail = (GS_MAILBOX_INFO)obj.Data;
		GS_MAILBOX_MAILINFO_REQ kReq = new GS_MAILBOX_MAILINFO_REQ();
		kReq.i64MailID = this.m_SelectedMail.i64MailID;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MAILBOX_MAILINFO_REQ, kReq);
	}
}

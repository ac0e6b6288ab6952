using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class PostRecvDlg : Form
{
	private GS_MAILBOX_MAILINFO_ACK m_MailInfo;

	public void ShowMailInfo(GS_MAILBOX_MAILINFO_ACK mailInfo)
	{
		this.m_MailInfo = mailInfo;
	}
}

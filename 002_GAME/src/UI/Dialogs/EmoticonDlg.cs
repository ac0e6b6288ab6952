using UnityForms;

/// <summary>
/// The emoticon picker of the chat and soldier board windows: a picked emoticon goes into the input of the window that opened it.
/// </summary>
public class EmoticonDlg : Form
{
	private const int EMOTICON_COUNT = 4;

	private CHAT_TYPE m_eChatType;

	private int m_nParentWindowID;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Chat/DLG_Emoticon", G_ID.EMOTICON_DLG, false);
	}

	public override void SetComponent()
	{
		for (int i = 1; i <= EMOTICON_COUNT; i++)
		{
			(base.GetControl("BT_Emoticon" + i) as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickEmoticon));
		}
	}

	public void SetCharType(CHAT_TYPE eChatType)
	{
		this.m_eChatType = eChatType;
	}

	/// <summary>
	/// The whisper window that opened the picker; its emoticons go there.
	/// </summary>
	public void Set_ParentWindowID(int nWindowID)
	{
		this.m_nParentWindowID = nWindowID;
	}

	/// <summary>
	/// The emoticon's code is the button's text.
	/// </summary>
	private void OnClickEmoticon(IUIObject obj)
	{
		string strEmoticon = ((Button)obj).Text;
		switch (this.m_eChatType)
		{
		case CHAT_TYPE.SOLBOARD:
		{
			SolBoardDLG kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLBOARD_DLG) as SolBoardDLG;
			if (kDlg != null)
			{
				kDlg.AddInputText(strEmoticon);
			}
			break;
		}
		case CHAT_TYPE.SOLBOARD_DETAIL:
		{
			SolBoard_DetailDlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLBOARD_DETAIL_DLG) as SolBoard_DetailDlg;
			if (kDlg != null)
			{
				kDlg.AddInputText(strEmoticon);
			}
			break;
		}
		case CHAT_TYPE.NUM:
		{
			WhisperRenewal_DLG kDlg = NrTSingleton<FormsManager>.Instance.GetForm(this.m_nParentWindowID) as WhisperRenewal_DLG;
			if (kDlg != null)
			{
				kDlg.Add_ChatText(strEmoticon);
			}
			break;
		}
		default:
		{
			ChatRenewal_DLG kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CHAT_RENEWAL_DLG) as ChatRenewal_DLG;
			if (kDlg != null)
			{
				kDlg.Add_ChatText(strEmoticon);
			}
			break;
		}
		}
		this.Close();
	}
}

/*
 * Shows one board post and its comments in a single list box. SetInfo stores the character kind
 * and talk ID and requests the post. The detail reply clears the list, sets the title and the like
 * button, then adds the post row followed by each comment row read from the packet. Scrolling to
 * the end asks for further comments after the last comment ID seen, at most about once a second,
 * and the list reply appends them. The comment, like, delete and paging requests all reuse the
 * stored talk ID, so SetInfo must run before any of them.
 */
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using System;
using UnityEngine;
using UnityForms;

public class SolBoard_DetailDlg : Form
{
	/// <summary>
	/// Column index of the recommend count on the post row; the like reply writes element 9 of row
	/// 0 by its own literal, so the two must change together.
	/// </summary>
	private const int LIST_LIKE_LABEL_NUM = 9;
	private Label m_lbTitle;
	private Button m_btClose;
	private NewListBox m_nlbColComment;
	private TextField m_tfInputText;
	private Button m_btEmo;
	private Button m_btEnter;
	private Button m_btLike;
	private int m_i32CharKind;
	private long m_i64TalkID;
	/// <summary>
	/// ID of the most recently added comment row, sent as the cursor of the next comment page
	/// request; it stays 0 until a comment row is added.
	/// </summary>
	private long m_i16LastCommentID;
	/// <summary>
	/// Time of the last comment page request, in realtimeSinceStartup seconds, used to throttle
	/// scroll-triggered requests.
	/// </summary>
	private float m_lastRequestListTime;
	public SolBoard_DetailDlg()
	{
	}
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/SolBoard/DLG_SolBoardDetail", G_ID.SOLBOARD_DETAIL_DLG, true);
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}
	public override void SetComponent()
	{
		this.m_lbTitle = (base.GetControl("LB_Title") as Label);
		this.m_lbTitle.Text = string.Empty;
		this.m_btClose = (base.GetControl("Button_Close") as Button);
		this.m_btClose.Click += new EZValueChangedDelegate(this.OnClickClose);
		this.m_nlbColComment = (base.GetControl("NLB_SolComment") as NewListBox);
		this.m_nlbColComment.Reserve = false;
		this.m_nlbColComment.SlidePosChangeDelegate += new EZValueChangedDelegate(this.OnScrollDelegate);
		this.m_tfInputText = (base.GetControl("Input_text") as TextField);
		this.m_tfInputText.maxLength = 80;
		this.m_btEmo = (base.GetControl("BT_Emo") as Button);
		this.m_btEmo.Click += new EZValueChangedDelegate(this.OnClickEmoticon);
		this.m_btEnter = (base.GetControl("BT_Enter") as Button);
		this.m_btEnter.Click += new EZValueChangedDelegate(this.OnClickEnter);
		this.m_btLike = (base.GetControl("BT_Like") as Button);
		this.m_btLike.Click += new EZValueChangedDelegate(this.OnClickLlke);
		// Like starts disabled and is only enabled by the detail reply.
		this.m_btLike.SetEnabled(false);
	}
	/// <summary>
	/// The detail request sent here uses the two stored values, and the comment, like, delete and
	/// paging requests reuse them later.
	/// </summary>
	public void SetInfo(int i32CharKind, long i64TalkID)
	{
		this.m_i32CharKind = i32CharKind;
		this.m_i64TalkID = i64TalkID;
		this.Send_GS_SOLBOARD_TALK_DETAIL_GET_REQ();
	}
	public void SetEmptyInputText()
	{
		this.m_tfInputText.Text = string.Empty;
	}
	/// <summary>
	/// Appends to both Text and OriginalContent so the two stay in step, unlike SetEmptyInputText,
	/// which clears only Text.
	/// </summary>
	public void AddInputText(string msg)
	{
		this.m_tfInputText.Text += msg;
		this.m_tfInputText.OriginalContent += msg;
	}
	private void OnClickClose(IUIObject obj)
	{
		base.Close();
	}
	/// <summary>
	/// Asks for another page only when the list sits at its end (position 1) and more than one
	/// second has passed since the last page request; a request at 10.0 s blocks another until
	/// realtimeSinceStartup passes 11.0 s.
	/// </summary>
	public void OnScrollDelegate(IUIObject obj)
	{
		if (this.m_nlbColComment.ScrollPosition < 1f)
		{
			return;
		}
		if (this.m_lastRequestListTime + 1f >= Time.realtimeSinceStartup)
		{
			return;
		}
		this.Send_GS_SOLBOARD_COMMENT_LIST_GET_REQ();
	}
	private void OnClickEmoticon(IUIObject obj)
	{
		EmoticonDlg emoticonDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.EMOTICON_DLG) as EmoticonDlg;
		if (emoticonDlg != null)
		{
			// Puts the picker 8 units lower in z than this dialog and aligns it 1 unit in from
			// this dialog's right edge and 65 units in from its far y edge.
			emoticonDlg.DonotDepthChange(base.GetLocation().z - 8f);
			emoticonDlg.SetLocation(base.GetLocationX() + base.GetSizeX() - emoticonDlg.GetSizeX() - 1f, base.GetLocationY() + base.GetSizeY() - emoticonDlg.GetSizeY() - 65f);
			emoticonDlg.SetCharType(CHAT_TYPE.SOLBOARD_DETAIL);
		}
	}
	/// <summary>
	/// The clicked delete button carries the row's comment record as Data, and the confirm box
	/// hands that record back to RequestCommentDelete on OK.
	/// </summary>
	private void OnClickCommentDelete(IUIObject obj)
	{
		if (obj == null || ((IEZDragDrop)obj).Data == null)
		{
			return;
		}
		SOLBOARD_COMMENT_LIST commentInfo = ((IEZDragDrop)obj).Data as SOLBOARD_COMMENT_LIST;
		if (commentInfo == null)
		{
			return;
		}
		MsgBoxUI msgBoxUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		if (msgBoxUI == null)
		{
			return;
		}
		msgBoxUI.SetMsg(new YesDelegate(this.RequestCommentDelete), commentInfo, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3184"), NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("75"), eMsgType.MB_OK_CANCEL, 2);
		msgBoxUI.SetButtonOKText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("10"));
		msgBoxUI.SetButtonCancelText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("11"));
	}
	private void RequestCommentDelete(object obj)
	{
		SOLBOARD_COMMENT_LIST commentInfo = obj as SOLBOARD_COMMENT_LIST;
		if (commentInfo == null)
		{
			return;
		}
		// Repeats the check made when the row was built: another user's comment is sent for
		// deletion only when the account's master level is 100 or more.
		if (!commentInfo.bIsMyComment)
		{
			if (100 > NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_nMasterLevel)
			{
				return;
			}
		}
		GS_SOLBOARD_COMMENT_DEL_REQ request = new GS_SOLBOARD_COMMENT_DEL_REQ();
		request.i32CharKind = this.m_i32CharKind;
		request.i64TalkID = this.m_i64TalkID;
		request.i64CommentID = commentInfo.i64CommentID;
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_SOLBOARD_COMMENT_DEL_REQ, request);
	}
	private void OnClickLlke(object obj)
	{
		GS_SOLBOARD_TALK_LIKE_SET_REQ request = new GS_SOLBOARD_TALK_LIKE_SET_REQ();
		request.i32CharKind = this.m_i32CharKind;
		request.i64TalkID = this.m_i64TalkID;
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_SOLBOARD_TALK_LIKE_SET_REQ, request);
	}
	private void OnClickEnter(object obj)
	{
		this.Send_GS_SOLBOARD_COMMENT_ADD_REQ();
	}
	/// <summary>
	/// Builds the post row with the taller 220 line height and the post column layout; column 9
	/// holds the recommend count, 8 the comment count and 12 the post text.
	/// </summary>
	private void AddListItem(GS_SOLBOARD_TALK_DETAIL_GET_ACK ACK)
	{
		// Line height and column data are set before each Add, so the post row and the comment
		// rows can share one list with different layouts.
		this.m_nlbColComment.ChangeLineHeight = false;
		this.m_nlbColComment.LineHeight = 220f;
		this.m_nlbColComment.SetColumnData("Mobile/DLG/Soldier/SolBoard/NLB_SolComment_ColumnData" + NrTSingleton<UIDataManager>.Instance.AddFilePath);
		NewListItem newListItem = new NewListItem(this.m_nlbColComment.ColumnNum, true, string.Empty);
		CostumeDrawTextureInfo costumeDrawTextureInfo = new CostumeDrawTextureInfo();
		costumeDrawTextureInfo.imageType = eCharImageType.SLOT;
		costumeDrawTextureInfo.charKind = ACK.i32FaceCharKind;
		costumeDrawTextureInfo.grade = -1;
		costumeDrawTextureInfo.costumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(ACK.i32FaceCharCostumeUnique);
		string replaceText = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref replaceText, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1142"),
			"count",
			ACK.i16CharLevel
		});
		newListItem.SetListItemData(1, costumeDrawTextureInfo, null, null, null);
		newListItem.SetListItemData(2, TKString.NEWString(ACK.szCharName), null, null, null, true, default(SpriteText.Font_Effect));
		newListItem.SetListItemData(3, replaceText, null, null, null, true, default(SpriteText.Font_Effect));
		newListItem.SetListItemData(4, this.GetTime(ACK.i64RegDate), null, null, null, true, default(SpriteText.Font_Effect));
		newListItem.SetListItemData(LIST_LIKE_LABEL_NUM, ACK.i32RecommendCount.ToString(), null, null, null, true, default(SpriteText.Font_Effect));
		newListItem.SetListItemData(8, ACK.i32CommentCount.ToString(), null, null, null, true, default(SpriteText.Font_Effect));
		newListItem.SetListItemData(12, TKString.NEWString(ACK.szText), null, null, null, true, default(SpriteText.Font_Effect));
		this.m_nlbColComment.Add(newListItem);
	}
	/// <summary>
	/// Builds one comment row and records its ID as the paging cursor; rows are added in packet
	/// order, so the cursor ends at the last comment read.
	/// </summary>
	private void AddListItem(SOLBOARD_COMMENT_LIST info)
	{
		this.m_i16LastCommentID = info.i64CommentID;
		this.m_nlbColComment.ChangeLineHeight = false;
		this.m_nlbColComment.LineHeight = 120f;
		this.m_nlbColComment.SetColumnData("Mobile/DLG/Soldier/SolBoard/NLB_SolComment01_ColumnData" + NrTSingleton<UIDataManager>.Instance.AddFilePath);
		NewListItem newListItem = new NewListItem(this.m_nlbColComment.ColumnNum, true, string.Empty);
		// The record is attached to the row and, at column 6, to the delete button, which is how
		// OnClickCommentDelete finds the comment.
		newListItem.Data = info;
		CostumeDrawTextureInfo costumeDrawTextureInfo = new CostumeDrawTextureInfo();
		costumeDrawTextureInfo.imageType = eCharImageType.SLOT;
		costumeDrawTextureInfo.charKind = info.i32FaceCharKind;
		costumeDrawTextureInfo.grade = -1;
		costumeDrawTextureInfo.costumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(info.i32FaceCharCostumeUnique);
		string replaceText = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref replaceText, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("92"),
			"targetname",
			TKString.NEWString(info.szCharName),
			"count",
			info.i16CharLevel
		});
		newListItem.SetListItemData(1, costumeDrawTextureInfo, null, null, null);
		newListItem.SetListItemData(2, replaceText, null, null, null, true, default(SpriteText.Font_Effect));
		newListItem.SetListItemData(3, this.GetTime(info.i64RegDate), null, null, null, true, default(SpriteText.Font_Effect));
		string text = TKString.NEWString(info.szText);
		// Bare newlines in the comment are turned into \r\n before the text is set on the label.
		text = text.Replace("\n", "\r\n");
		newListItem.SetListItemData(4, text, null, null, null, true, default(SpriteText.Font_Effect));
		// The delete button is given the record and handler for the user's own comments, or for
		// any comment when master level is 100 or more; otherwise column 6 is set to false.
		if (info.bIsMyComment || 100 <= NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_nMasterLevel)
		{
			newListItem.SetListItemData(6, string.Empty, info, new EZValueChangedDelegate(this.OnClickCommentDelete), null, true, default(SpriteText.Font_Effect));
		}
		else
		{
			newListItem.SetListItemData(6, false);
		}
		this.m_nlbColComment.Add(newListItem);
	}
	/// <summary>
	/// Non-positive times give an empty string; otherwise year/month/day hour:minute without zero
	/// padding, so month 3, day 7, hour 9, minute 5 print as /3/7 9:5 after the year.
	/// </summary>
	public string GetTime(long i64Time)
	{
		if (i64Time <= 0L)
		{
			return string.Empty;
		}
		DateTime dueDate = PublicMethod.GetDueDate(i64Time);
		return string.Format("{0}/{1}/{2} {3}:{4}", new object[]
		{
			dueDate.Year,
			dueDate.Month,
			dueDate.Day,
			dueDate.Hour,
			dueDate.Minute
		});
	}
	public void Send_GS_SOLBOARD_TALK_DETAIL_GET_REQ()
	{
		GS_SOLBOARD_TALK_DETAIL_GET_REQ request = new GS_SOLBOARD_TALK_DETAIL_GET_REQ();
		request.i32CharKind = this.m_i32CharKind;
		request.i64TalkID = this.m_i64TalkID;
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_SOLBOARD_TALK_DETAIL_GET_REQ, request);
	}
	/// <summary>
	/// Rebuilds the list from scratch: Clear drops earlier rows, the post row goes in first at
	/// index 0, which the like reply relies on, then i8ListCount comment records are taken from the
	/// packet one GetPacket call each.
	/// </summary>
	public void Set_GS_SOLBOARD_TALK_DETAIL_GET_ACK(GS_SOLBOARD_TALK_DETAIL_GET_ACK ACK, NkDeserializePacket kDeserializePacket)
	{
		string replaceText = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref replaceText, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4354"),
			"targetname",
			TKString.NEWString(ACK.szCharName)
		});
		this.m_lbTitle.Text = replaceText;
		this.m_nlbColComment.Clear();
		// Like is enabled only when the user has not liked the post yet and did not write it.
		this.m_btLike.SetEnabled(!ACK.bIsMyLike && !ACK.bIsMyTalk);
		this.AddListItem(ACK);
		for (int i = 0; i < ACK.i8ListCount; i++)
		{
			SOLBOARD_COMMENT_LIST info = kDeserializePacket.GetPacket<SOLBOARD_COMMENT_LIST>();
			this.AddListItem(info);
		}
		this.m_nlbColComment.RepositionItems();
	}
	public void Send_GS_SOLBOARD_COMMENT_ADD_REQ()
	{
		if (this.m_tfInputText.Text == string.Empty || this.m_tfInputText.Text == string.Empty)
		{
			return;
		}
		// The typed text passes through ReplaceWord before it is copied into the request with the
		// user's selected language type.
		string comment = NrTSingleton<ReservedWordManager>.Instance.ReplaceWord(this.m_tfInputText.Text);
		GS_SOLBOARD_COMMENT_ADD_REQ request = new GS_SOLBOARD_COMMENT_ADD_REQ();
		request.i32CharKind = this.m_i32CharKind;
		request.i64TalkID = this.m_i64TalkID;
		request.i8LanguageType = (byte)NrTSingleton<LanguageManager>.Instance.GetUserSelectLangType();
		TKString.StringChar(comment, ref request.szComment);
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_SOLBOARD_COMMENT_ADD_REQ, request);
	}
	public void Send_GS_SOLBOARD_COMMENT_LIST_GET_REQ()
	{
		GS_SOLBOARD_COMMENT_LIST_GET_REQ request = new GS_SOLBOARD_COMMENT_LIST_GET_REQ();
		request.i64TalkID = this.m_i64TalkID;
		request.i64LastCommentID = this.m_i16LastCommentID;
		request.i8LanguageType = (byte)NrTSingleton<LanguageManager>.Instance.GetUserSelectLangType();
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_SOLBOARD_COMMENT_LIST_GET_REQ, request);
		// Stamped after sending so OnScrollDelegate can hold off the next request for a second.
		this.m_lastRequestListTime = Time.realtimeSinceStartup;
	}
	/// <summary>
	/// Every record is read even when the reply's talk ID differs from the one shown, so the packet
	/// is consumed in full, but rows are added only for the current post.
	/// </summary>
	public void Set_GS_SOLBOARD_COMMENT_LIST_GET_ACK(GS_SOLBOARD_COMMENT_LIST_GET_ACK ACK, NkDeserializePacket kDeserializePacket)
	{
		for (int i = 0; i < ACK.i8ListCount; i++)
		{
			SOLBOARD_COMMENT_LIST info = kDeserializePacket.GetPacket<SOLBOARD_COMMENT_LIST>();
			if (ACK.i64TalkID == this.m_i64TalkID)
			{
				this.AddListItem(info);
			}
		}
		this.m_nlbColComment.RepositionItems();
	}
	/// <summary>
	/// A nonzero result leaves the dialog unchanged; on zero, like is disabled and the new count
	/// goes into element 9 of row 0, the post row.
	/// </summary>
	public void Set_GS_SOLBOARD_TALK_LIKE_SET_ACK(GS_SOLBOARD_TALK_LIKE_SET_ACK ACK)
	{
		if (ACK.i32Result != 0)
		{
			return;
		}
		this.m_btLike.SetEnabled(false);
		UIListItemContainer item = this.m_nlbColComment.GetItem(0);
		if (item == null)
		{
			return;
		}
		Label label = item.GetElement(9) as Label;
		if (label == null)
		{
			return;
		}
		label.Text = ACK.i32RecommendCount.ToString();
	}
}

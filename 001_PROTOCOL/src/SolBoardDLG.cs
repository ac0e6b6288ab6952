/*
 * Runs a per-character board dialog that shows a portrait and name, star ratings, and a paged list
 * of talk posts, with controls to post, like, delete and open posts. SetInfo picks the character,
 * gates writing on an unlock bit, fills the header and asks the server for board info.
 * Set_GS_SOLBOARD_INFO_GET_ACK resets to the best tab and fills the ratings and first page. Tab
 * clicks and scrolling to the bottom request more pages, and the list replies append through
 * AddListItem. Each reply handler drops packets whose character kind differs from m_i32CharKind,
 * so late replies for an earlier character are ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PROTOCOL.GAME;
using PROTOCOL;
using UnityForms;

public class SolBoardDLG : Form
{
	/// <summary>
	/// Column index of the like-count label in a list row. It is also the cut-off for flagging the
	/// first best posts and the fallback point handed to the rating dialog.
	/// </summary>
	private const int LIST_LIKE_LABEL_NUM = 10;
	/// <summary>
	/// Column index of the like button in a list row; the like reply finds rows through this
	/// element's data.
	/// </summary>
	private const int LIST_LIKE_BUTTON_NUM = 12;

	private FlashLabel m_flSolName;
	private DrawTexture m_dtFaseBG;
	private ItemTexture m_itFaceIcon;
	private Label m_lbStarAverage;
	private Label m_lbUserCount;
	private Label m_lbMyStarPoint;
	private Button m_btStarEvaluation;
	private Button m_btAddTalk;
	private Button m_btEmo;
	private TextField m_tfInputText;
	private Label m_lbInputText;
	private Button m_btSolStatisticRank;		// 장군 랭                  ( 병종/업무 )
	private Button m_btSolAverageRank;			// 장군 별점 랭             ( 별점 )
	private Toolbar m_tbTalkTypeToolBar;
	private NewListBox m_nlbSolTalk;

	private int m_i32CharKind = 0;
	/// <summary>
	/// The player's own rating in tenths, as received from the server; SetPointInfo divides it by
	/// 10 to display it.
	/// </summary>
	private short m_i16MyPoint = 0;
	private DrawTexture[] m_dtStar = new DrawTexture[5];
	/// <summary>
	/// Number of rows added since the last reset while on the best tab; it decides which rows get
	/// the column-13 flag.
	/// </summary>
	private int m_bestTalkCount = 0;

	public bool m_bIsBestTab = false;

	/// <summary>
	/// Paging cursor sent with the next scroll request: the last talk ID on the normal tab, or the
	/// last rank on the best tab.
	/// </summary>
	private long m_lastID = 0L;
	/// <summary>
	/// Time of the last list request, used to allow at most one scroll-triggered request per
	/// second.
	/// </summary>
	private float m_lastRequestListTime = 0.0f;

	/// <summary>
	/// Set while the reply handlers change the selected tab in code, so OnClickToolBar does not
	/// send a new request for that change.
	/// </summary>
	private bool m_bIsNotEventToolBar = false;

	public override void InitializeComponent()
	{			
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/SolBoard/DLG_SolBoard", G_ID.SOLBOARD_DLG, true);
		SetScreenCenter();
		ShowBlackBG(0.5f);
	}

	/// <summary>
	/// Binds the controls by name and wires their handlers; writing starts disabled until SetInfo
	/// finds the unlock bit.
	/// </summary>
	public override void SetComponent()
	{
		m_flSolName = GetControl("FL_SolName") as FlashLabel;
		m_dtFaseBG = GetControl("DT_FaceSlotBG") as DrawTexture;
		m_itFaceIcon = GetControl("IT_FaceIcon") as ItemTexture;
		m_lbStarAverage = GetControl("LB_StarAverage") as Label;
		m_lbUserCount = GetControl("LB_UserCount") as Label;
		m_lbMyStarPoint = GetControl("LB_MyStarPoint") as Label;
		m_btStarEvaluation = GetControl("BT_StarEvaluation") as Button;
		m_btStarEvaluation.Click += OnClickStarEvaluation;
		m_btSolStatisticRank = GetControl("BT_SolRank") as Button;
		m_btSolStatisticRank.Click += OnClickSolStatisticRank;
		m_btSolAverageRank = GetControl("BT_StarRank") as Button;
		m_btSolAverageRank.Click += OnClickSolAverageRank;
		for (int i = 0; i < m_dtStar.Length; ++i)
		{
			m_dtStar[i] = GetControl( string.Format( "DT_Star{0}", i + 1 ) ) as DrawTexture;
		}

		m_tbTalkTypeToolBar = GetControl("ToolBar_Talk") as Toolbar;
		m_tbTalkTypeToolBar.Control_Tab[(int)eSOLBOARD_TOOLBAR.BEST].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4345"); //인기
		m_tbTalkTypeToolBar.Control_Tab[(int)eSOLBOARD_TOOLBAR.NORMAL].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4346"); //전체
		m_tbTalkTypeToolBar.Control_Tab[(int)eSOLBOARD_TOOLBAR.BEST].ButtonClick += OnClickToolBar;
		m_tbTalkTypeToolBar.Control_Tab[(int)eSOLBOARD_TOOLBAR.NORMAL].ButtonClick += OnClickToolBar;

		m_nlbSolTalk = GetControl("NLB_SolTalk") as NewListBox;
		m_nlbSolTalk.Reserve = false;
		m_nlbSolTalk.SlidePosChangeDelegate += OnScrollDelegate;
		m_nlbSolTalk.AddValueChangedDelegate(OnClickTalkDetail);

		m_tfInputText = GetControl("Input_text") as TextField;
		m_tfInputText.AddValueChangedDelegate( OnClickInputText );
		m_tfInputText.maxLength = 200;
		m_lbInputText = GetControl("LB_InputText") as Label;

		m_btAddTalk = GetControl("BT_writing") as Button;
		m_btAddTalk.Click = OnClickAddTalk;

		m_btEmo = GetControl("BT_Emo") as Button;
		m_btEmo.Click += OnClickEmoticon;

		SetEnableWrite(false);
	}

	/// <summary>
	/// Writing is turned off first so a character that is not unlocked never keeps the state left
	/// by the previous one. A missing guide entry closes the dialog before any header or request
	/// work.
	/// </summary>
	public void SetInfo(int i32CharKind)
	{
		SetEnableWrite(false);
		this.m_i32CharKind = i32CharKind;

		NrCharKindInfo kCharInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(i32CharKind);
		if(kCharInfo == null)
					return;

		int costumeUnique = 0;
		string costumePortraitPath = string.Empty;
		CharCostumeInfo_Data costumeData = GetLastCostumeData(kCharInfo.GetCode());
		if (costumeData != null)
		{
			costumeUnique = costumeData.m_costumeUnique;
			costumePortraitPath = costumeData.m_PortraitPath;
		}

		SOL_GUIDE sg = NrTSingleton<NrTableSolGuideManager>.Instance.GetSolGuild(i32CharKind);
		int grade = -1;
		if( sg != null )
		{
			// The guide grade is 1-based, while the frame, portrait and name lookups below take it
			// 0-based.
			grade = sg.m_iSolGrade - 1;


			// 해금 체크
			NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			// Example: with m_bFlagSet 2 and m_bFlagSetCount 3, subIndex is 9 and value is 1L << 2
			// = 4. The shift takes the whole m_bFlagSetCount - 1 because subtraction binds tighter
			// than <<.
			int subIndex = 8 + sg.m_bFlagSet - 1;
			long src = kMyCharInfo.GetCharSubData( subIndex );
			long value = 1L << sg.m_bFlagSetCount -1;
			if( (src & value ) != 0L ) // 해금 되어있음
			{
				SetEnableWrite(true);
			}
		}
		else
		{
			Close();
			return;
		}

		UIBaseInfoLoader legendFrame = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendFrame(i32CharKind, (byte)grade);
		m_dtFaseBG.SetTexture(legendFrame);

		NkListSolInfo kListSolInfo = new NkListSolInfo();
		kListSolInfo.SolCharKind = i32CharKind;
		kListSolInfo.SolGrade = grade;
		kListSolInfo.SolLevel = -1;
		kListSolInfo.FightPower = -1;
		kListSolInfo.ShowGrade = true;
		kListSolInfo.SolCostumePortraitPath = costumePortraitPath;
		m_itFaceIcon.SetSolImageTexure(eCharImageType.SMALL, kListSolInfo);

		m_flSolName.SetFlashLabel(GetSolNameWithCostume(kCharInfo, grade, costumeUnique));

		// Rating labels are blanked until the info reply fills them through SetPointInfo.
		m_lbStarAverage.Text = string.Empty;
		m_lbMyStarPoint.Text = string.Empty;
		m_lbUserCount.Text = string.Empty;

		Send_GS_SOLBOARD_INFO_GET_REQ();
	}

	/// <summary>
	/// Hides the text field and disables both the post and star-rating buttons together, so reading
	/// stays possible while writing is off.
	/// </summary>
	private void SetEnableWrite(bool enable)
	{
		m_tfInputText.Hide(!enable);
		m_btAddTalk.SetEnabled(enable);
		m_btStarEvaluation.SetEnabled(enable);
	}

	/// <summary>
	/// Uses the same guide lookup that SetInfo uses to close the dialog, so it returns true exactly
	/// when SetInfo would keep the dialog open.
	/// </summary>
	public static bool IsCanShowSolBoard(int i32CharKind)
		{
		SOL_GUIDE sg = NrTSingleton<NrTableSolGuideManager>.Instance.GetSolGuild(i32CharKind);
		if( sg != null )
		{
			return true;
		}
		else // 전설 장군 정보 없음
		{
			return false;
		}
	}

	/// <summary>
	/// Returns null when the table has no list for the code; otherwise returns the list's last
	/// entry.
	/// </summary>
	private CharCostumeInfo_Data GetLastCostumeData(string CharCode)
	{
		List<CharCostumeInfo_Data> listCostumeInfoData = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeDataList(CharCode);
		if (listCostumeInfoData == null)
			return null;

		// Uses the last costume in the table list for the portrait and the name.
		return listCostumeInfoData[listCostumeInfoData.Count - 1];
	}

	/// <summary>
	/// Falls back to the plain legend name when the costume is missing or is a normal costume.
	/// Otherwise both names are filled into the "charname" and "costumename" slots of an interface
	/// text template.
	/// </summary>
	public static string GetSolNameWithCostume(NrCharKindInfo charKindInfo, int grade, int costumeUnique)
	{
		string legendName = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendName(charKindInfo.GetCharKind(), grade, charKindInfo.GetName());
		string costumeName = string.Empty;

		CharCostumeInfo_Data costumeData = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeData(costumeUnique);
		if (costumeData != null && !costumeData.IsNormalCostume())
			costumeName = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeName(costumeUnique);

		if (costumeName == string.Empty || costumeName == string.Empty)
		{
			return legendName;
		}
		else
		{
			string solName = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref solName,
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3637"),
				"charname", legendName,
				"costumename", costumeName
				);

			return solName;
		}
	}

	public void InitInputText()
	{
		m_tfInputText.Text = string.Empty;
	}

	/// <summary>
	/// Inputs are in tenths. Example: an average of 37 shows as 3.7; stars 1 to 3 get the full
	/// texture because 3.7 &gt;= 1, 2 and 3, star 4 gets the half texture because 3.7 &gt;= 3.5,
	/// and star 5 is hidden. The own point uses default float formatting, while the average is
	/// forced to one decimal.
	/// </summary>
	public void SetPointInfo(int i32UserCount, short i16MyPoint, short i16Average)
	{
		m_i16MyPoint = i16MyPoint;

		float fMyPoint = (float)i16MyPoint / 10.0f;

		string strMyPoint = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMyPoint,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4349"),
			"count", string.Format( "{0}", fMyPoint )
			);
		m_lbMyStarPoint.Text = strMyPoint;

		float fAverage = (float)i16Average / 10.0f;

		string strAverage = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strAverage,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2051"),
			"count", string.Format( "{0:F1}", fAverage )
			);
		m_lbStarAverage.Text = strAverage;

		string strUserCount = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strUserCount,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2441"),
			"count", ANNUALIZED.Convert(i32UserCount)
			);
		m_lbUserCount.Text = strUserCount;

		for (int i = 0; i < m_dtStar.Length; ++i)
		{
			if (fAverage >= (i + 1))
			{
				m_dtStar[i].SetTexture("Win_T_StarGage");
				m_dtStar[i].Visible = true;
			}
			else if (fAverage >= (i + 0.5f))
			{
				m_dtStar[i].SetTexture("Win_T_StarGage2");
				m_dtStar[i].Visible = true;
			}
			else
				m_dtStar[i].Visible = false;
		}
	}

	/// <summary>
	/// Pages forward only once the list is scrolled fully to the bottom and at least one second has
	/// passed since the last list request. The request reuses the current tab and cursor and is not
	/// a refresh.
	/// </summary>
	public void OnScrollDelegate(IUIObject obj)
	{
		if (m_nlbSolTalk.ScrollPosition < 1.0f)		//아래로  스크롤  해야  전진.
			return;

		if ((m_lastRequestListTime + 1.0f) >= Time.realtimeSinceStartup)
			return;

		Send_GS_SOLBOARD_TALK_LIST_GET_REQ(m_lastID, m_bIsBestTab, false);
	}

    // 별점 주기
    public void OnClickStarEvaluation(IUIObject obj)
    {
        SolBoard_StarEvaluationDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLBOARD_EVALUATION_DLG) as SolBoard_StarEvaluationDlg;
        if (dlg != null)
        {
			// When the player has no rating yet (zero or less), the value of LIST_LIKE_LABEL_NUM,
			// 10, is passed instead of the stored point.
			dlg.SetCharKind(this.m_i32CharKind, this.m_i16MyPoint > 0 ? this.m_i16MyPoint : (short)LIST_LIKE_LABEL_NUM);
        }
    }

	// 장군 순위
    public void OnClickSolStatisticRank(IUIObject obj)
    {
		NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.RANKING_TOJATOWER_DLG);
    }

	// 장군 통계
    public void OnClickSolAverageRank(IUIObject obj)
    {
        NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLBOARD_STATICS_DLG);
    }

    public void OnClickInputText(IUIObject obj)
    {
        m_lbInputText.Text = string.Empty;
    }

    /// <summary>
    /// Appends to both Text and OriginalContent so the two stay in step. The emoticon dialog opened
    /// by OnClickEmoticon is set to the SOLBOARD chat type for this input.
    /// </summary>
    public void AddInputText(string msg)
    {
        m_lbInputText.Text = string.Empty;
        m_tfInputText.Text += msg;
        m_tfInputText.OriginalContent += msg;
    }

	/// <summary>
	/// Selecting the tab that is already current sends nothing. Any other tab sends a refresh
	/// request with cursor 0 for that tab, and the reply clears and refills the list.
	/// </summary>
	private void OnClickToolBar(IUIObject obj)
	{
		if (m_bIsNotEventToolBar)
			return;

		UIPanelTab tabObj = (UIPanelTab)obj;
		if (tabObj.panel.index == tabObj.panelManager.CurrentPanel.index)
			return;

		if (tabObj.panel.index == (int)eSOLBOARD_TOOLBAR.BEST)
		{
			Send_GS_SOLBOARD_TALK_LIST_GET_REQ(0, true, true);
		}
		else if (tabObj.panel.index == (int)eSOLBOARD_TOOLBAR.NORMAL)
		{
			Send_GS_SOLBOARD_TALK_LIST_GET_REQ(0, false, true);
		}
	}

	private void OnClickAddTalk(IUIObject obj)
	{
		// Empty input sends nothing. The text is passed through the reserved-word replacement
		// before it is copied into the packet, and the field is not cleared here.
		if (m_tfInputText.Text == string.Empty || m_tfInputText.Text == string.Empty)
		{
			return;
		}

		string AfterChatMsg = NrTSingleton<ReservedWordManager>.Instance.ReplaceWord(m_tfInputText.Text);


		GS_SOLBOARD_TALK_ADD_REQ TalkPacket = new GS_SOLBOARD_TALK_ADD_REQ();
		TalkPacket.i32CharKind = m_i32CharKind;
		TalkPacket.i8LanguageType = (byte)NrTSingleton<LanguageManager>.Instance.GetUserSelectLangType();
		TKString.StringChar(AfterChatMsg, ref TalkPacket.szText);
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SOLBOARD_TALK_ADD_REQ, TalkPacket);
	}

	private void OnClickEmoticon(IUIObject obj)
	{
		EmoticonDlg emoticonDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.EMOTICON_DLG) as EmoticonDlg;
		if (emoticonDlg != null)
		{
			// Places the emoticon dialog 8 depth units in front of this dialog and aligns it to
			// this dialog's bottom-right corner, 1 pixel in from the right and 65 pixels up from
			// the bottom.
			emoticonDlg.DonotDepthChange(GetLocation().z - 8);
			emoticonDlg.SetLocation(GetLocationX() + GetSizeX() - emoticonDlg.GetSizeX() - 1, GetLocationY() + GetSizeY() - emoticonDlg.GetSizeY() - 65);
			emoticonDlg.SetCharType(CHAT_TYPE.SOLBOARD);
		}
	}

	/// <summary>
	/// Does nothing for a post the player already liked or wrote. This matches the enabled state
	/// AddListItem gives the button. The row is updated only when the like reply arrives.
	/// </summary>
	private void OnClickTalkLike(IUIObject obj)
	{
		if (obj == null)
			return;

		if (obj.Data == null)
			return;

		SOLBOARD_TALK_LIST info = obj.Data as SOLBOARD_TALK_LIST;
		if (info == null)
			return;

		if (info.bIsMyLike || info.bIsMyTalk)
			return;

		GS_SOLBOARD_TALK_LIKE_SET_REQ TalkPacket = new GS_SOLBOARD_TALK_LIKE_SET_REQ();
		TalkPacket.i32CharKind = m_i32CharKind;
		TalkPacket.i64TalkID = info.i64TalkID;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SOLBOARD_TALK_LIKE_SET_REQ, TalkPacket);
	}

	//////////////////////////////////// 삭제  ////////////////////////////////////////////////
	private void OnClickTalkDelete(IUIObject obj)
	{
		if (obj == null)
			return;

		if (obj.Data == null)
			return;

		SOLBOARD_TALK_LIST info = obj.Data as SOLBOARD_TALK_LIST;
		if (info == null)
			return;

		// The post info is passed as the yes-argument, so RequestTalkDelete receives it back only
		// if the player confirms.
		MsgBoxUI msg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		if (msg == null)
			return;

		msg.SetMsg(
			new YesDelegate(RequestTalkDelete),
			info, //yes
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3184"),	// 알림
			NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("75"),	// msg
			eMsgType.MB_OK_CANCEL,
			2
			);

		msg.SetButtonOKText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("10"));
		msg.SetButtonCancelText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("11"));
	}

	private void RequestTalkDelete(object obj)
	{
		SOLBOARD_TALK_LIST listInfo = obj as SOLBOARD_TALK_LIST;
		if (listInfo == null)
			return;

		// Checks ownership again when the player confirms: only the post's author or an account
		// with master level 100 or higher sends the delete request.
		if (listInfo.bIsMyTalk == false && 100 > NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_nMasterLevel)
			return;

		GS_SOLBOARD_TALK_DEL_REQ TalkPacket = new GS_SOLBOARD_TALK_DEL_REQ();
		TalkPacket.i32CharKind = m_i32CharKind;
		TalkPacket.i64TalkID = listInfo.i64TalkID;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SOLBOARD_TALK_DEL_REQ, TalkPacket);
	}

	/// <summary>
	/// Opens the detail dialog for the selected row using the talk ID stored in the row's data;
	/// rows without talk data are ignored.
	/// </summary>
	public void OnClickTalkDetail(IUIObject obj)
	{
		UIListItemContainer selItem = m_nlbSolTalk.GetSelectItem();
		if (selItem == null)
			return;

		if (selItem.Data == null)
			return;

		SOLBOARD_TALK_LIST info = selItem.Data as SOLBOARD_TALK_LIST;
		if (info == null)
			return;

		SolBoard_DetailDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLBOARD_DETAIL_DLG) as SolBoard_DetailDlg;
		if (dlg == null)
			return;

		dlg.SetInfo(m_i32CharKind, info.i64TalkID);
	}

	public void AddListItem(SOLBOARD_TALK_LIST info)
	{
		// The cursor is overwritten on every row, so after a page it holds the value from that
		// page's last row.
		if (m_bIsBestTab == false)
			m_lastID = info.i64TalkID; //GET_REQ 할때 다시  받아와야 하므로.  저장해둔다.
		else
			m_lastID = info.i32Rank;//GET_REQ 할때 다시  받아와야 하므로.  저장해둔다.

		NewListItem item = new NewListItem(m_nlbSolTalk.ColumnNum, true, string.Empty);
		item.Data = info;

		CostumeDrawTextureInfo costumeInfo = new CostumeDrawTextureInfo();
		costumeInfo.imageType = eCharImageType.SMALL;
		costumeInfo.charKind = info.i32FaceCharKind;
		costumeInfo.grade = -1;
		costumeInfo.costumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(info.i32FaceCharCostumeUnique);

		string strLevel = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strLevel,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1142"),
			"count", info.i16CharLevel);

		// Column numbers are positions in the list box's row layout; columns 0, 5, 7 and 8 are not
		// set here.
		item.SetListItemData(1, costumeInfo, null);
		item.SetListItemData(2, TKString.NEWString(info.szCharName), null);
		item.SetListItemData(3, strLevel, null);
		item.SetListItemData(4, GetTime(info.i64RegDate), null);
		item.SetListItemData(6, TKString.NEWString(info.szText), null);//내용
		item.SetListItemData(9, info.i32CommentCount.ToString(), null);
		item.SetListItemData(LIST_LIKE_LABEL_NUM, info.i32RecommendCount.ToString(), null);

		// The delete button is attached only for the author or for master level 100 or higher;
		// otherwise column 11 is set with false.
		if (info.bIsMyTalk || 100 <= NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_nMasterLevel)	//삭제 버튼 : 자신이 단  글이거나 Gm이면.
			item.SetListItemData(11, string.Empty, info, OnClickTalkDelete);
		else
			item.SetListItemData(11, false);

		item.SetListItemData(LIST_LIKE_BUTTON_NUM, string.Empty, info, OnClickTalkLike);
		item.SetListItemEnable(LIST_LIKE_BUTTON_NUM, !info.bIsMyLike && !info.bIsMyTalk);
		// Flags rows only on the best tab and only while fewer than 10 best rows have been added
		// since the last reset. Example: the 10th best row sees a count of 9 and is flagged, while
		// the 11th sees 10 and is not.
		item.SetListItemData(13, m_bIsBestTab && m_bestTalkCount < LIST_LIKE_LABEL_NUM);

		m_nlbSolTalk.Add(item);

		if (m_bIsBestTab == true)
		{
			m_bestTalkCount++;
		}
	}

	/// <summary>
	/// Non-positive times give an empty string. Fields are not zero-padded, so a minute of 5 prints
	/// as "5".
	/// </summary>
	public string GetTime(long i64Time)
	{
		if (i64Time <= 0)
			return string.Empty;

		DateTime cTime = PublicMethod.GetDueDate(i64Time);
		string strTime = string.Format("{0}/{1}/{2} {3}:{4}", cTime.Year, cTime.Month, cTime.Day, cTime.Hour, cTime.Minute);
		return strTime;
	}

	// 서버로 요청.
	private void Send_GS_SOLBOARD_INFO_GET_REQ()
	{
		GS_SOLBOARD_INFO_GET_REQ TalkPacket = new GS_SOLBOARD_INFO_GET_REQ();
		TalkPacket.i32CharKind = m_i32CharKind;
		TalkPacket.i8LanguageType = (byte)NrTSingleton<LanguageManager>.Instance.GetUserSelectLangType();
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SOLBOARD_INFO_GET_REQ, TalkPacket);
	}

	/// <summary>
	/// Refreshes the rating header after a rating reply, but only for the character currently
	/// shown.
	/// </summary>
	public void Set_GS_SOLBOARD_POINT_SET_ACK(GS_SOLBOARD_POINT_SET_ACK ACK)
	{
		if (m_i32CharKind != ACK.i32CharKind)
			return;

		SetPointInfo(ACK.i32UserCount, ACK.i16Point, ACK.i16Average);
	}

	/// <summary>
	/// Records the send time for the one-second scroll limit in OnScrollDelegate, whichever path
	/// sent the request.
	/// </summary>
	public void Send_GS_SOLBOARD_TALK_LIST_GET_REQ(long i64LastID, bool bIsBest, bool bIsRefresh)
	{
		GS_SOLBOARD_TALK_LIST_GET_REQ TalkPacket = new GS_SOLBOARD_TALK_LIST_GET_REQ();
		TalkPacket.i32CharKind = m_i32CharKind;
		TalkPacket.i64LastTalkID = i64LastID;
		TalkPacket.i8LanguageType = (byte)NrTSingleton<LanguageManager>.Instance.GetUserSelectLangType();
		TalkPacket.bIsBest = bIsBest;
		TalkPacket.bIsRefresh = bIsRefresh;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SOLBOARD_TALK_LIST_GET_REQ, TalkPacket);

		m_lastRequestListTime = Time.realtimeSinceStartup;
	}

	// 서버에서 응답.
	public void Set_GS_SOLBOARD_TALK_LIST_GET_ACK(GS_SOLBOARD_TALK_LIST_GET_ACK ACK, NkDeserializePacket kDeserializePacket)
	{
		if (m_i32CharKind != ACK.i32CharKind)
			return;

		// The tab comes from the reply rather than from the click, so the list and the selected
		// tab follow what the server returned.
		m_bIsBestTab = ACK.bIsBest;

		// A refresh drops all rows, the paging cursor and the best-row count before the new page
		// is added.
		if (ACK.bIsRefresh)
		{
			m_nlbSolTalk.Clear();
			m_lastID = 0;
			m_bestTalkCount = 0;
		}

		// Rows are read one after another from the deserializer, exactly i8ListCount of them, in
		// the order they are packed after the header.
		for (int i = 0; i < ACK.i8ListCount; i++)
		{
			SOLBOARD_TALK_LIST info = kDeserializePacket.GetPacket<SOLBOARD_TALK_LIST>();
			AddListItem(info);
		}
		m_nlbSolTalk.RepositionItems();

		// The flag blocks the tab's ButtonClick from going back through OnClickToolBar while the
		// selection is set in code.
		m_bIsNotEventToolBar = true;
		m_tbTalkTypeToolBar.SetSelectTabIndex( m_bIsBestTab ? (int)eSOLBOARD_TOOLBAR.BEST : (int)eSOLBOARD_TOOLBAR.NORMAL );
		m_bIsNotEventToolBar = false;
	}

	/// <summary>
	/// The info reply always starts a fresh board on the best tab, resetting the cursor, the
	/// best-row count and the rows before filling the ratings and the first page.
	/// </summary>
	public void Set_GS_SOLBOARD_INFO_GET_ACK(GS_SOLBOARD_INFO_GET_ACK ACK, NkDeserializePacket kDeserializePacket)
	{
		if (m_i32CharKind != ACK.i32CharKind)
			return;

		m_bIsBestTab = true;
		m_lastID = 0;
		m_bestTalkCount = 0;
		m_nlbSolTalk.Clear();
		m_bIsNotEventToolBar = true;
		m_tbTalkTypeToolBar.SetSelectTabIndex((int)eSOLBOARD_TOOLBAR.BEST);
		m_bIsNotEventToolBar = false;

		SetPointInfo(ACK.i32UserCount, ACK.i16Point, ACK.i16Average);

		for (int i = 0; i < ACK.i8ListCount; i++)
		{
			SOLBOARD_TALK_LIST info = kDeserializePacket.GetPacket<SOLBOARD_TALK_LIST>();
			AddListItem(info);
		}
		m_nlbSolTalk.RepositionItems();
	}

	/// <summary>
	/// Only a result of 0 changes the view. The row is found by matching the talk ID stored on its
	/// like button, which is then disabled and shown with the server's new like count.
	/// </summary>
	public void Set_GS_SOLBOARD_TALK_LIKE_SET_ACK(GS_SOLBOARD_TALK_LIKE_SET_ACK ACK)
	{
		if (ACK.i32Result != 0)
			return;

		for (int i = 0; i < m_nlbSolTalk.Count; i++)
		{
			UIListItemContainer comItem = m_nlbSolTalk.GetItem(i);
			if (comItem == null)
				continue;

			UIButton btnLike = comItem.GetElement(LIST_LIKE_BUTTON_NUM) as UIButton;
			if (null == btnLike)
				continue;

			SOLBOARD_TALK_LIST info = btnLike.data as SOLBOARD_TALK_LIST;
			if (info == null || info.i64TalkID != ACK.i64TalkID)
				continue;

			btnLike.SetEnabled(false);

			Label labelLike = comItem.GetElement(LIST_LIKE_LABEL_NUM) as Label;
			// A row without a like label stops the search; its button has already been disabled.
			if (null == labelLike)
				return;

			labelLike.Text = ACK.i32RecommendCount.ToString();
			break;
		}
	}

	/// <summary>
	/// Tab indexes of the talk toolbar, matched against panel indexes in OnClickToolBar and used by
	/// the reply handlers to select a tab.
	/// </summary>
	public enum eSOLBOARD_TOOLBAR : int
	{
		BEST = 0,
		NORMAL = 1,

	}
}

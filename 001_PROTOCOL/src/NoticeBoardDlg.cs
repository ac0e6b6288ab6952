/*
 * Shows a notice board dialog that downloads a JSON list of notices and events over HTTP, groups
 * them by type and shows them. AfterShow locks input, raises the loading flag and calls
 * SendRequestData, which feeds the response text to SetNoticeBoardData. That method parses and
 * sorts the entries, then SetNoticeInfo fills the event list and the two notice buttons. Choosing
 * an event (SetISelectmage) requests its image, and the image callback clears the loading flag and
 * unlocks input. Update shows and spins the loading icon while the flag is set, and after ten
 * seconds it clears the flag and unlocks input anyway.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Net;
using System.IO;
using UnityForms;
using SimpleJSON;


public class NoticeBoardDlg : Form
{
    public enum NOTICE_TYPE
    {
        NOTICE = 1,
        EVENT = 2,
    }

    public class NoticeData
    {
        public int BoardID = 0;
        public int byType = 0; // 1.Notice, 2.Event
        public string strTitle = string.Empty;
        public string strImgURL = string.Empty;
        public string LinkURL = string.Empty;

        /// <summary>
        /// Reads one JSON object; a BoardID or Type that fails to parse leaves the field at 0, and
        /// the string fields take the node values as they are.
        /// </summary>
        public NoticeData(JSONNode noticedata)
        {
            int iInt = 0;
            int.TryParse(noticedata["BoardID"].Value.ToString(), out iInt);
            BoardID = iInt;

            iInt = 0;
            int.TryParse(noticedata["Type"].Value.ToString(), out iInt);
            byType = iInt;

            strTitle = noticedata["Title"].Value.ToString();
            strImgURL = noticedata["ImageUrl"].Value.ToString();
            LinkURL = noticedata["LinkUrl"].Value.ToString();
        }

        public string ToString()
        {
            return string.Format("BoardID : {0} \n Type : {1} \n Title : {2} \n ImageUrl : {3} \n LinkUrl ={4} ", BoardID, byType, strTitle, strImgURL, LinkURL);
        }
    }

    NewListBox m_BannerList;
    DrawTexture m_dtContent;
    DrawTexture m_dtBG;
    DrawTexture m_dtLoadingBG;
    DrawTexture m_dtLoading;

    Button m_btnLink;
    Button[] m_btnNotice;  //하단 1,2 컨텐츠
    Button m_btnClose;
    Label[] m_lbNotice;

    /// <summary>
    /// Lists of parsed entries keyed by byType; only keys 1 (event list) and 2 (notice buttons) are
    /// ever shown, and entries with other types are stored but ignored.
    /// </summary>
    private Dictionary<int, List<NoticeData>> dicNoticeData = new Dictionary<int, List<NoticeData>>();
    NoticeData m_SelectData;

    //ui 하단에 뜨는 배너 2개
    private const int NOTICE_BUTTON_MAX = 2;
    /// <summary>
    /// Set from AfterShow until the image callback, SetISelectmage's no-image branch or the
    /// ten-second timeout in Update clears it; Update uses it to drive the spinner.
    /// </summary>
    bool m_bRequestLoading = false;
    /// <summary>
    /// Real time in seconds when loading began, compared against Time.realtimeSinceStartup for the
    /// ten-second timeout.
    /// </summary>
    float m_bRequestTime = 0;
    public override void InitializeComponent()
    {
        UIBaseFileManager fileManager = NrTSingleton<UIBaseFileManager>.Instance;
        Form ui = this;
        Scale = true;
        fileManager.LoadFileAll(ref ui, "Main/DLG_NoticeBoard", G_ID.NOTICE_BOARD, true);
        DonotDepthChange(UIPanelManager.NOTIFY_UI_DEPTH - 2.0f);
    }

    public override void SetComponent()
    {
        // Both arrays have NOTICE_BUTTON_MAX slots, and index i of each pairs a label with its
        // button.
        m_btnNotice = new Button[NOTICE_BUTTON_MAX];
        m_lbNotice = new Label[NOTICE_BUTTON_MAX];

        // 컨트롤들의 초기화가 들어갈 부분
        m_BannerList = GetControl("NLB_BannerList") as NewListBox;
        m_BannerList.AddValueChangedDelegate(Click_EventList);
        m_dtContent = GetControl("DT_Content") as DrawTexture;
        m_dtBG = GetControl("DT_BG") as DrawTexture;

        m_btnLink = GetControl("BTN_LinkContent") as Button;
        m_btnLink.AddValueChangedDelegate(Click_Content);

        m_btnNotice[0] = GetControl("BTN_Notice01") as Button;
        m_btnNotice[0].AddValueChangedDelegate(Click_Notice);
        m_btnNotice[1] = GetControl("BTN_Notice02") as Button;
        m_btnNotice[1].AddValueChangedDelegate(Click_Notice);

        m_btnClose = GetControl("BTN_Close") as Button;
        m_btnClose.AddValueChangedDelegate(CloseForm);

        m_lbNotice[0] = GetControl("LB_Notice01") as Label;
        m_lbNotice[1] = GetControl("LB_Notice02") as Label;

        m_dtLoadingBG = GetControl("DT_LoadingBG") as DrawTexture;
        if (m_dtLoadingBG != null)
        {
            m_dtLoadingBG.SetLocationZ(m_dtLoadingBG.GetLocation().z - 1.0f);
        }
        m_dtLoading = GetControl("DT_LoadingIcon") as DrawTexture;
        if (m_dtLoading != null)
        {
            m_dtLoading.SetLocationZ(m_dtLoading.GetLocation().z - 1.0f);
        }

        Texture2D bgTexture = CResources.Load("mobile/texture/loading/loading_bg_mobile") as Texture2D;
        if (bgTexture != null)
        {
            m_dtBG.SetTexture2D(bgTexture);
        }

        SetScreenCenter();
    }

    private void SetNoticeInfo()
    {
        // Rebuilds the event list from scratch so repeated calls do not stack items.
        m_BannerList.Clear();

        if (dicNoticeData.ContainsKey((int)NOTICE_TYPE.EVENT))
        {
            for (int i = 0; i < dicNoticeData[(int)NOTICE_TYPE.EVENT].Count; i++)
            {
                NoticeData noticeData = dicNoticeData[(int)NOTICE_TYPE.EVENT][i];
                if (noticeData == null)
                    continue;

                NewListItem item = new NewListItem(m_BannerList.ColumnNum, true);
                item.SetListItemData(0, noticeData.strTitle, null, null, null, true);
                item.Data = noticeData;
                m_BannerList.Add(item);
            }

            // The first event becomes the selection, and its image is requested straight away;
            // with no event data, SetISelectmage still runs so the loading state ends.
            m_BannerList.SetSelectedItem(0);
            m_BannerList.RepositionItems();

            if (dicNoticeData[(int)NOTICE_TYPE.EVENT].Count > 0)
            {
                m_SelectData = dicNoticeData[(int)NOTICE_TYPE.EVENT][0];
            }

            SetISelectmage();

        }
        else
        {
            SetISelectmage();
        }

        if (dicNoticeData.ContainsKey((int)NOTICE_TYPE.NOTICE))
        {
            // At most two notices are shown; with fewer, the remaining slots keep whatever text
            // and data they already had, and an unfilled button's click does nothing.
            for (int i = 0; i < NOTICE_BUTTON_MAX; i++)
            {
                if (dicNoticeData[(int)NOTICE_TYPE.NOTICE].Count <= i)
                    continue;

                NoticeData noticeData = dicNoticeData[(int)NOTICE_TYPE.NOTICE][i];

                if (noticeData == null)
                    continue;

                m_lbNotice[i].Text = noticeData.strTitle;
                m_btnNotice[i].Data = noticeData;
            }
        }
    }

    public override void Update()
    {
        base.Update();
        //요청이 10초가 넘어가면 Input Lock 해제한다.
        if (m_bRequestLoading && m_bRequestTime + 10.0f <= Time.realtimeSinceStartup)
        {
            TsLog.LogError("Time Over Time request Time : {0} RealTime ={1}", m_bRequestTime, Time.realtimeSinceStartup);
            NkInputManager.IsInputMode = true;
            m_dtLoading.Visible = false;
            m_dtLoadingBG.Visible = false;
            m_bRequestLoading = false;
        }

        if (m_bRequestLoading)
        {
            m_dtLoading.Visible = true;
            m_dtLoadingBG.Visible = true;
            // Turns the icon 5 units every frame, so the spin speed depends on frame rate.
            m_dtLoading.Rotate(5.0f);
        }
        else
        {
            //돌아가는 로딩화면이 안보여진다면 갱신이 필요없다.
            if (m_dtLoading.Visible == true)
            {
                m_dtLoading.Visible = false;
                m_dtLoadingBG.Visible = false;
            }
        }
    }

    public override void AfterShow()
    {
        base.AfterShow();
        //로딩중일때 로딩 아이콘 처리

        m_bRequestLoading = true;
        m_bRequestTime = Time.realtimeSinceStartup;

        NkInputManager.IsInputMode = false;
        // The call blocks: the HTTP request, parsing and list setup all finish before AfterShow
        // returns.
        SendRequestData();
    }

    //비교함수
    private int CompareItem(NoticeData a, NoticeData b)
    {

        // Sorts in descending BoardID order; for IDs 3, 7, 5 the list becomes 7, 5, 3.
        if (a.BoardID < b.BoardID)
        {
            return 1;
        }
        else if (a.BoardID > b.BoardID)
        {
            return -1;
        }

        return 0;
    }
    public void SendRequestData()
    {
        string strPageURL = string.Empty;
        string strTotalData = string.Empty;

        //구성원 국내/해외에 따라 분리 합니다.
        strPageURL = string.Format("{0}://{1}/mobilenotice/noticeboard.aspx", NrTSingleton<NrGlobalReference>.Instance.IsLocalServiceArea() ? "http" : "http", NrGlobalReference.strWebPageDomain);

        try
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strPageURL);
            request.UserAgent = "Mozilla/5.0 (Linux; Android 7.1.2; Nexus 5X Build/N2G47Z)";
            // Five-second timeout on the request; on timeout or any other exception strTotalData
            // stays empty, and SetNoticeBoardData then closes the form.
            request.Timeout = 5000;
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Stream dataStream = response.GetResponseStream();
            StreamReader reader = new StreamReader(dataStream);
            strTotalData = reader.ReadToEnd();
            dataStream.Close();
            response.Close();
        }
        catch (System.Exception excception)
        {
            TsLog.LogError("RequestNoticeData Error : {0}", excception.Message);
        }

        //이벤트 로직
        SetNoticeBoardData(strTotalData);
    }

    public void SetNoticeBoardData(string strResult)
    {
        JSONNode noticeTotalData = JSON.Parse(strResult);

        //데이터가 있는지 없는지 체크다.
        if (noticeTotalData == null || string.IsNullOrEmpty(strResult))
        {
            CloseForm(null);
            return;
        }

        // Each element is wrapped in a NoticeData and appended to its type's list; the dictionary
        // is not cleared here, so entries add to any lists already present.
        for (int i = 0; i < noticeTotalData.Count; i++)
        {
            JSONNode noticeData = noticeTotalData[i];
            if (noticeData == null)
            {
                Debug.LogWarning("NoticeBoard Data is null");
                continue;
            }

            NoticeData Data = new NoticeData(noticeData);
            if (!dicNoticeData.ContainsKey(Data.byType))
            {
                dicNoticeData.Add(Data.byType, new List<NoticeData>());
            }

            dicNoticeData[Data.byType].Add(Data);
        }

        // 순서정렬
        foreach (List<NoticeData> values in dicNoticeData.Values)
        {
            // Each type's list is sorted separately, so the first event shown and the two notices
            // are those with the highest BoardIDs.
            values.Sort(CompareItem);
        }

        SetNoticeInfo();
    }

    public void Click_EventList(IUIObject obj)
    {
        NewListBox lst = obj as NewListBox;

        if (null == obj || null == lst)
            return;

        IUIListObject Item = lst.SelectedItem;

        UIListItemContainer item = Item as UIListItemContainer;

        if (null == item)
            return;

        // Cleared first so that an item without data leaves nothing selected, and SetISelectmage
        // then only ends loading instead of fetching an image.
        m_SelectData = null;

        if (item.data != null)
        {
            m_SelectData = item.Data as NoticeData;
        }

        SetISelectmage();

    }

    public void Click_Notice(IUIObject obj)
    {
        Button button = obj as Button;

        string strLinkURL = string.Empty;

        if (button != null)
        {
            if (button.data != null)
            {
                // Buttons filled by SetNoticeInfo carry a NoticeData; the link opens through the
                // platform layer only when it is non-empty.
                NoticeData noticeData = button.data as NoticeData;

                if (noticeData != null)
                {
                    strLinkURL = noticeData.LinkURL;
                }
                else
                {
                    TsLog.LogError("Content Data is NULL");
                }
            }

            if (!string.IsNullOrEmpty(strLinkURL))
                NrTSingleton<NrPlatform>.Instance.OpenURL(strLinkURL);
        }
    }

    public void Click_Content(IUIObject obj)
    {
        Button button = obj as Button;

        string strLinkURL = string.Empty;

        if (button != null)
        {
            // The selected event takes priority over any data on the button itself; the button's
            // own data is used only when nothing is selected.
            if (m_SelectData != null)
            {
                strLinkURL = m_SelectData.LinkURL;
            }
            else if (button.data != null)
            {
                NoticeData noticeData = button.data as NoticeData;

                if (noticeData != null)
                {
                    strLinkURL = noticeData.LinkURL;
                }
                else
                {
                    TsLog.LogError("Content Data is NULL");
                }
            }
            else
            {
                TsLog.LogError("SelectData and Data is NULL!!!");
            }
        }

        if (!string.IsNullOrEmpty(strLinkURL))
            NrTSingleton<NrPlatform>.Instance.OpenURL(strLinkURL);
    }

    private void ReqWebUserImageCallback(Texture2D texture2D, object _param)
    {
        if (texture2D != null)
        {
            // A null texture clears the content image, so a failed download does not leave the
            // previous event's picture showing.
            m_dtContent.SetTexture2D(texture2D);
        }
        else
        {
            m_dtContent.SetTexture2D(null);
        }

        // Loading ends here whether or not the image arrived, which hides the spinner on the next
        // Update.
        m_bRequestLoading = false;
        NkInputManager.IsInputMode = true;
    }

    //이벤트보드일때 처리
    private void SetISelectmage()
    {
        if (m_SelectData != null && !string.IsNullOrEmpty(m_SelectData.strImgURL))
        {
            // The stored URL is unescaped before the request goes to the web file cache, which
            // answers through ReqWebUserImageCallback.
            string strImgURL = WWW.UnEscapeURL(m_SelectData.strImgURL);
            Teldetec.Memory.WebFileCache.RequestRGBAImageWebFile(strImgURL, ReqWebUserImageCallback, null);
        }
        else
        {
            // Without an image to load, loading ends at once so input is not left locked until the
            // timeout.
            m_bRequestLoading = false;
            NkInputManager.IsInputMode = true;
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        // Unlocks input in case the dialog closes while a request or image load is still pending.
        NkInputManager.IsInputMode = true;
    }

}

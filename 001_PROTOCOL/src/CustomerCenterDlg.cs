/*
 * Shows the in-game customer center dialog: a dated header, an FAQ list and answer-rate figures,
 * plus four buttons that open support pages. After the dialog is shown it asks the client logic
 * for an OTP key. ResopnseAuthKeyOTP takes such a key and fetches the customer center data over
 * HTTP with a blocking call. It hands the body to SetCustomerCenterData, which parses the JSON,
 * merges and sorts the entries, and calls ShowFAQ to fill the list box and hide the loading
 * overlay. Each button stores a view type in m_ViewType and requests another OTP, and SetOTP later
 * switches on that stored value to decide which page to open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using UnityEngine;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;
using SERVICE;
using SimpleJSON;

public class CustomerCenterDlg : Form
{
	[Serializable]
	public class UI
	{
		public Label LB_Date;
		public Label LB_Percent;
		public Label LB_Num;
		public Button BTN_Close;
		public Button BT_01;
		public Button BT_02;
		public Button BT_03;
		public Button BT_04;

		public DrawTexture DT_LoadingBG;
		public DrawTexture DT_LoadingIcon;

		public NewListBox NLB_CustomerCenter;
	}
	public UI ui = new UI();

	/// <summary>
	/// Selects what SetOTP opens. Each of the four buttons sets it just after requesting an OTP, so
	/// the value read by SetOTP is the one from the most recent click, or 0 if no button was
	/// pressed.
	/// </summary>
	private byte				m_ViewType = 0; 
	private string				m_strOTP = String.Empty;
	public GameObject			go_LoadingPage;

	/// <summary>
	/// Filled from the second element of the customer center JSON in SetCustomerCenterData and read
	/// by ShowFAQ for the count and percent labels.
	/// </summary>
	private CustomerCenterDlg.RatingData			ratingData;
	public class RatingData
	{
		public int     i32TotalCount;
		public int     i32RatingCount;
		public int     i32Rate;

		/// <summary>
		/// TryParse leaves a field at 0 when the key is missing or not numeric, so a malformed node
		/// gives zero counts instead of throwing.
		/// </summary>
		public RatingData(JSONNode noticedata)
		{
			Int32.TryParse(noticedata["TotalCount"].Value.ToString(), out i32TotalCount);
			Int32.TryParse(noticedata["RatingCount"].Value.ToString(), out i32RatingCount);
			Int32.TryParse(noticedata["Rate"].Value.ToString(), out i32Rate);
		}

		public override string ToString()
		{
			return string.Format("TotalCount : {0} \n RatingCount : {1} \n Rate : {2} ",
				i32TotalCount, i32RatingCount, i32Rate);
		}
	}

	private bool				m_bRequestLoading = false;
	private float				m_bRequestTime = 0.0f;

	/// <summary>
	/// Entries gathered from every SetCustomerCenterData call. A new entry is added only when no
	/// stored entry has the same CenterID.
	/// </summary>
	private List<ConstomerCenterData> listNoticeData = new List<ConstomerCenterData>();

	public class ConstomerCenterData
	{
		public Int32	CenterID;
		public Int32	byType;
		public string	strTitle = String.Empty;
		public string	strContents = String.Empty;
		public string	LinkURL = String.Empty;
		public string	strTypeName = String.Empty;

		/// <summary>
		/// Missing numeric keys parse to 0, the same as in RatingData, while the string fields take
		/// whatever Value the node returns.
		/// </summary>
		public ConstomerCenterData(JSONNode noticedata)
		{
			Int32.TryParse(noticedata["CenterID"].Value.ToString(), out CenterID);
			Int32.TryParse(noticedata["Type"].Value.ToString(), out byType);
			strTitle = noticedata["Title"].Value.ToString();
			strContents = noticedata["Contents"].Value.ToString();
			LinkURL = noticedata["LinkUrl"].Value.ToString();
			strTypeName = noticedata["TypeName"].Value.ToString();
		}

		public override string ToString()
		{
			return string.Format("CenterID : {0} \n Type : {1} \n Title : {2} \n Contents : {3} \n LinkUrl ={4} \n TypeName : {5} ",
				CenterID, byType, strTitle, strContents, LinkURL, strTypeName);
		}
	}

	public override void InitializeComponent()
	{
		Form form = this as Form;
		this.Scale = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form,
			"Main/DLG_CustomerCenter",
			G_ID.CUSTOMER_CENTER_DLG,
			false);
		this.Draggable = false;
	}

	public override void SetComponent()
	{
		ui.LB_Date = GetControl("LB_Date") as Label;
		// The header shows the due date derived from the current time, formatted as year, month
		// and day followed by the weekday text from GetDayText.
		DateTime duetime = PublicMethod.GetDueDate(PublicMethod.GetCurTime());
		ui.LB_Date.Text = string.Format(string.Format("{0}년 {1}월 {2}일({3})",
			duetime.Year, duetime.Month, duetime.Day, GetDayText((int)duetime.DayOfWeek)));

		ui.LB_Percent = GetControl("LB_Percent") as Label;
		// This percent and the count text below are overwritten by ShowFAQ with the received
		// rating figures.
		ui.LB_Percent.Text = "95%";
		ui.LB_Num = GetControl("LB_Num") as Label;
		ui.LB_Num.Text = "100건 중 96건"; 			

		ui.BTN_Close = GetControl("BTN_Close") as Button;
		ui.BTN_Close.AddValueChangedDelegate(OnClick_Close);

		ui.BT_01 = GetControl("BT_01") as Button;  
		ui.BT_01.AddValueChangedDelegate(OnClick_BT_01);

		ui.BT_02 = GetControl("BT_02") as Button;  
		ui.BT_02.AddValueChangedDelegate(OnClick_BT_02);

		ui.BT_03 = GetControl("BT_03") as Button;  
		ui.BT_03.AddValueChangedDelegate(OnClick_BT_03);

		ui.BT_04 = GetControl("BT_04") as Button;  
		ui.BT_04.AddValueChangedDelegate(OnClick_BT_04);

		ui.NLB_CustomerCenter = GetControl("NLB_CustomerCenter") as NewListBox;
					
		// Both loading textures are re-parented under this object so that ShowFAQ can hide the
		// whole overlay with a single SetActive(false).
		go_LoadingPage = new GameObject("goLoadingPage");
		go_LoadingPage.transform.parent = InteractivePanel.transform;

		ui.DT_LoadingBG = GetControl("DT_LoadingBG") as DrawTexture;
		ui.DT_LoadingBG.transform.parent = go_LoadingPage.transform;
		ui.DT_LoadingIcon = GetControl("DT_LoadingIcon") as DrawTexture;
		ui.DT_LoadingIcon.transform.parent = go_LoadingPage.transform;
		
		ShowBlackBG(0.5f);
		SetScreenCenter();
		Show();
	}

	public override void Update()
	{
		base.Update();
	}

	public override void OnClose()
	{
		// Sends the answer-count request before the base class closes the form, so it still runs
		// while this dialog is being torn down.
		RequestCustomerAnswerCount();
		base.OnClose();
	}

	public override void AfterShow()
	{
		base.AfterShow();
		// Marks the start of a request and records its start time, right before the first OTP
		// request for the customer center data.
		m_bRequestLoading = true;
		m_bRequestTime = Time.realtimeSinceStartup;
		RequestOTPAuthKey();
	}

	public void RequestOTPAuthKey()
	{
		NrTSingleton<NkClientLogic>.Instance.RequestOTPAuthKey(eOTPRequestType.REQUEST_CUSTOMER_CENTER);
	}
	public void ResopnseAuthKeyOTP(string OTP, string strCharName)
	{
		string strURL = string.Empty;
		string strRes = "";
		// Uses http only for the local service area and https otherwise. The OTP travels as the
		// otp query parameter of the customer center page.
		strURL = string.Format("{0}://{1}/customer/customer_center.aspx?otp={2}", NrTSingleton<NrGlobalReference>.Instance.IsLocalServiceArea()? "http": "https", NrGlobalReference.strWebPageDomain, OTP);
		try
		{
			// GetResponse is synchronous, so the calling thread waits for the reply for up to the
			// 5000 ms timeout.
			HttpWebRequest requestHttpWebRequest = (HttpWebRequest)WebRequest.Create(strURL);
			requestHttpWebRequest.UserAgent = "Mozilla/5.0 (Linux; Android 7.1.2; Nexus 5X Build/N2G47Z)";
			requestHttpWebRequest.Timeout = 5000;
			HttpWebResponse httpWebResponse = (HttpWebResponse)requestHttpWebRequest.GetResponse();
			Stream ResponseStream = httpWebResponse.GetResponseStream();
			StreamReader streamReader = new StreamReader(ResponseStream);

			strRes = streamReader.ReadToEnd();
			ResponseStream.Close();
			httpWebResponse.Close();
		}
		catch (Exception e)
		{
			// After any failure strRes is still empty, so SetCustomerCenterData below takes its
			// empty-input branch and closes the form.
			TsLog.LogError("RequestNoticeData Error : {0}", e.Message);
		}

		SetCustomerCenterData(strRes);
	}

	public void OnClick_Close(IUIObject obj)
	{
		Close();
	}

	public void OnClick_BT_01(IUIObject obj)
	{
		// Each button pairs a REQUEST_CUSTOMER_REPLY OTP request with a view type: BT_01 uses 3,
		// BT_02 uses 0, BT_03 uses 2 and BT_04 uses 1.
		NrTSingleton<NkClientLogic>.Instance.RequestOTPAuthKey(eOTPRequestType.REQUEST_CUSTOMER_REPLY);
		m_ViewType = 3;
	}
	public void OnClick_BT_02(IUIObject obj)
	{
		NrTSingleton<NkClientLogic>.Instance.RequestOTPAuthKey(eOTPRequestType.REQUEST_CUSTOMER_REPLY);
		m_ViewType = 0;
	}
	public void OnClick_BT_03(IUIObject obj)
	{
		NrTSingleton<NkClientLogic>.Instance.RequestOTPAuthKey(eOTPRequestType.REQUEST_CUSTOMER_REPLY);
		m_ViewType = 2;
	}
	public void OnClick_BT_04(IUIObject obj)
	{
		NrTSingleton<NkClientLogic>.Instance.RequestOTPAuthKey(eOTPRequestType.REQUEST_CUSTOMER_REPLY);
		m_ViewType = 1;
	}

	public void OnClickLink(IUIObject obj)
	{
		// Reads the string data attached to the clicked control; when that data is not a string
		// the cast yields null and no URL is opened.
		string url = (obj as IEZDragDrop).Data as string;

		if (url != null)
			Application.OpenURL(url);
	}

	public void SetOTP(string OTP, string strCharName)
	{
		string szAppVersion = string.Empty;
		if (NrTSingleton<NrPlatform>.Instance.IsAndroid)
		{
			szAppVersion = NrTSingleton<NrPlatform>.Instance.APP_VERSION_AND;
		}
		else if (NrTSingleton<NrPlatform>.Instance.IsIPhone)
		{
			szAppVersion = NrTSingleton<NrPlatform>.Instance.APP_VERSION_IOS;
		}

		m_strOTP = OTP;
		
		// Views 0, 2 and 3 call OnGameQuestion with 0, 1 and 2 respectively. View 1 opens the auth
		// page in the external browser. Any other value only stores the OTP.
		switch(m_ViewType)
		{
		case 0:
			{
				NrMobileNoticeWeb nrMobileNoticeWeb = new NrMobileNoticeWeb();
				nrMobileNoticeWeb.OnGameQuestion(m_strOTP, strCharName, 0);
				NrTSingleton<FiveRocksEventManager>.Instance.Placement("CS_Ticket");
			}
			break;
		case 1:
			{
				if (NrTSingleton<NrPlatform>.Instance.IsAndroid)
				{
					szAppVersion = NrTSingleton<NrPlatform>.Instance.APP_VERSION_AND;
				}
				else if (NrTSingleton<NrPlatform>.Instance.IsIPhone)
				{              
					szAppVersion = NrTSingleton<NrPlatform>.Instance.APP_VERSION_IOS;
				}

				// HpOS is left empty on iPhone. EscapeUriString percent-encodes characters such as
				// spaces, so a device model "Nexus 5X" is sent as "Nexus%205X".
				string strURL = string.Format("{0}://{1}/customer/auth.aspx?otp={2}&GameVer={3}&HpType={4}&HpOS={5}&CharacterName={6}&image=Y"
					, NrTSingleton<NrGlobalReference>.Instance.IsLocalServiceArea() ? "http" : "https"
					, NrGlobalReference.strWebPageDomain, m_strOTP, szAppVersion, SystemInfo.deviceModel, NrTSingleton<NrPlatform>.Instance.IsIPhone ? string.Empty : SystemInfo.operatingSystem, strCharName);
				Application.OpenURL(Uri.EscapeUriString(strURL));
				NrTSingleton<FiveRocksEventManager>.Instance.Placement("CS_Report");
			}
			break;
		case 2:
			{
				NrMobileNoticeWeb nrMobileNoticeWeb = new NrMobileNoticeWeb();
				nrMobileNoticeWeb.OnGameQuestion(m_strOTP, strCharName, 1);
				NrTSingleton<FiveRocksEventManager>.Instance.Placement("CS_Payment");
			}
			break;
		case 3:
			{
				NrMobileNoticeWeb nrMobileNoticeWeb = new NrMobileNoticeWeb();
				nrMobileNoticeWeb.OnGameQuestion(m_strOTP, strCharName, 2);
			}
			break;
		}
	}

	void RequestCustomerAnswerCount()
	{
		if (NrTSingleton<NkCharManager>.Instance.GetMyCharInfo() == null)
		{
			// 유저의 캐릭터 정보가 업으면 작동을 안해야한다.
			return;
		}

		GS_INQUIRE_ANSWER_COUNT_REQ req = new GS_INQUIRE_ANSWER_COUNT_REQ();
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_INQUIRE_ANSWER_COUNT_REQ, req);
	}

	void ShowFAQ()
	{
		// The box is cleared first, so every call rebuilds it from the whole merged and sorted
		// list.
		ui.NLB_CustomerCenter.Clear();

		foreach(var info in listNoticeData)
		{
			NewListItem NewItem = new NewListItem(ui.NLB_CustomerCenter.ColumnNum);
			NewItem.SetListItemData(1, info.strTitle, null, null, null, true);
			NewItem.SetListItemData(2, info.strContents, null, null, null, true);
			// Column 4 holds the link button. It is hidden for entries without a URL; otherwise it
			// gets the interface text and the URL with OnClickLink as its handler.
			if (info.LinkURL == String.Empty)
			{
				NewItem.SetListItemData(4, false);
			}
			else
			{
				NewItem.SetListItemData(4, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5416"), info.LinkURL, OnClickLink, null, true);
			}

			
			// Columns 5 and 6 show the texture and label for the entry's type, where types 1 to 4
			// are mapped and any other type gets an empty texture name and the text for an empty
			// key.
			NewItem.SetListItemData(5, GetTextureName_NoticeTitle(info.byType));
			NewItem.SetListItemData(6, GetText_NoticeTitle(info.byType));

			NewItem.Data = info.LinkURL;

			ui.NLB_CustomerCenter.Add(NewItem);
		}

		ui.NLB_CustomerCenter.RepositionItems();

		string strText = string.Empty;
		// Fills the count1 and count2 placeholders of the interface text with the total and rated
		// counts. The percent label then shows Rate followed by "%".
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5424"), "count1", ratingData.i32TotalCount, "count2", ratingData.i32RatingCount);
		ui.LB_Num.Text = strText;
		ui.LB_Percent.Text = string.Format("{0}%", ratingData.i32Rate);
		go_LoadingPage.SetActive(false);
	}

	/// <summary>
	/// Maps the weekday to an interface text key. A value outside Sunday through Saturday leaves
	/// the key empty and looks that up.
	/// </summary>
	string GetDayText(int dayofWeek)
	{
		string strText = string.Empty;
		switch((DayOfWeek)dayofWeek)
		{
		case DayOfWeek.Sunday:
			{
				strText = "2243";
			}
			break;
		case DayOfWeek.Monday:
			{
				strText = "2244";
			}
			break;
		case DayOfWeek.Tuesday:
			{
				strText = "2245";
			}
			break;
		case DayOfWeek.Wednesday:
			{
				strText = "2246";
			}
			break;
		case DayOfWeek.Thursday:
			{
				strText = "2247";
			}
			break;
		case DayOfWeek.Friday:
			{
				strText = "2248";
			}
			break;
		case DayOfWeek.Saturday:
			{
				strText = "2249";
			}
			break;
		}

		return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(strText);
	}

	string GetText_NoticeTitle(int index)
	{
		string strText = string.Empty;
		switch(index)
		{
		case 1: { strText = "368"; } break;
		case 2: { strText = "5405"; } break;
		case 3: { strText = "5407"; } break;
		case 4: { strText = "5406"; } break;
		}

		return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(strText);
	}

	string GetTextureName_NoticeTitle(int index)
	{
		string strName = string.Empty;
		switch(index)
		{
		case 1: { strName = "Win_I_ChatColor05"; } break;
		case 2: { strName = "Win_I_ChatColor07"; } break;
		case 3: { strName = "Win_I_ChatColor08"; } break;
		case 4: { strName = "Win_Web_BtnBlue_01"; } break;
		}

		return strName;
	}

	public void SetCustomerCenterData(string strResult)
	{
		// The input is checked both for a failed parse and for being empty or null. In either case
		// the form is closed without touching the list.
		JSONNode jsonNode = SimpleJSON.JSON.Parse(strResult);

		if (jsonNode == null || string.IsNullOrEmpty(strResult) == true)
		{
			CloseForm(null);   
			return;
		}

		// Expected shape: element 0 is an array of FAQ entries and element 1 is an array whose
		// first node holds the rating counts.
		if (jsonNode.Count > 0)
		{
			var childNode = jsonNode[0];
			if (childNode == null)
			{
				Debug.LogWarning("NoticeBoard Data is null");
			}
			else
			{
				for (int i=0; i < childNode.Count; i++)
				{
					var noticeinfo = childNode[i];
					if (noticeinfo == null)
					{
						Debug.LogWarning("NoticeBoard Data is null");
						continue;
					}
					ConstomerCenterData Noticeinfo = new ConstomerCenterData(noticeinfo);

					// If CenterID 12 is already stored, a second entry with ID 12 from this or a
					// later response is dropped, and the first copy's title and contents stay.
					if (listNoticeData.Find(x => x.CenterID == Noticeinfo.CenterID) == null)
					{
						listNoticeData.Add(Noticeinfo);
					}
				}
			}
		}

		if (jsonNode.Count > 1)
		{
			var childNode = jsonNode[1];
			if (childNode == null)
			{
				Debug.LogWarning("NoticeBoard Data is null");
			}
			else
			{
				// Only the first node of the second element is used for the rating figures.
				ratingData = new RatingData(childNode[0]);
			}
		}


		// The list is sorted after merging so that entries from earlier calls and new entries end
		// up in one order.
		listNoticeData.Sort(CompareItem);
		ShowFAQ();

	}
	
	/// <summary>
	/// Returns 1 when a has the smaller ID. For IDs 7 and 3, CompareItem(7, 3) returns -1, so 7 is
	/// placed before 3, and equal IDs compare as 0.
	/// </summary>
	int CompareItem(ConstomerCenterData a, ConstomerCenterData b)
	{
		// 내림차순으로 바꾼다.
		if (a.CenterID < b.CenterID)
		{
			return 1;
		}
		else if (a.CenterID > b.CenterID)
		{
			return -1;
		}

		return 0;
	}
}

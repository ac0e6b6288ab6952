/*
 * Runs the loading and patch screen: two progress bars with percent labels (total and current
 * file), a start button, an intro-movie button that opens the playlist dialog, and an optional
 * language dropdown. Callers report progress through SetTotalProgress or UpdateTotalProgress.
 * ShowStartButton then swaps the bars for the start button, and after that both progress methods
 * return at once. A small state enum decides whether ContinuePlayMovie moves to the next movie. It
 * also decides whether Update sends the progress text or a completion line to the platform's movie
 * overlay on mobile.
 */
using Teldetec.Framework.Stage;
using UnityEngine;
using UnityForms;

public class Mobile_NewDownloadDlg : Form
{
	/// <summary>
	/// NONE is set by InitComponent. PLAY (SetContinueMovie) lets PlayMovie() and ContinuePlayMovie
	/// act and makes Update send progress text. END (SetStopMovie) makes Update send the completion
	/// line.
	/// </summary>
	private enum eCONTINUEMOVIE
	{
		NONE,
		PLAY,
		END
	}

	private const float LOADINGSIZE_HEIGHT = 10f;

	private DrawTexture textureBG_Img;

	private DrawTexture textureBG_Img1;

	private DrawTexture ProgressBar_ProgressBar1;

	private DrawTexture ProgressBar_ProgressBar2;

	private Label m_Percent;

	private Label m_FilePercent;

	private Button btnGameStart;

	private Button BT_PlayMovie;

	private DrawTexture DT_IntroMovie;

	private Label LB_Open;

	private DrawTexture DT_CameraBG;

	/// <summary>
	/// Ends up as the unscaled width of the second bar, since InitializeComponent assigns it twice.
	/// It is the full-bar length that progress fractions multiply.
	/// </summary>
	private float m_fSize;

	/// <summary>
	/// Unscaled width times 1.2, matching the 1.2 horizontal scale on both bars; SetLoadingSize
	/// uses it to centre them.
	/// </summary>
	private float m_fMaxSize;

	/// <summary>
	/// Time of the last "Check File..." animation step; 0 means the animation has not started.
	/// </summary>
	private float m_fTextTime;

	private int m_nTextCount;

	/// <summary>
	/// Total progress fraction, kept within 0..1; m_fSubValue is the current file's fraction.
	/// </summary>
	private float m_fValue;

	private float m_fSubValue;

	/// <summary>
	/// Index of the last movie requested, which ContinuePlayMovie advances.
	/// </summary>
	private int PlayMovieNum;

	private eCONTINUEMOVIE m_eContinueMovie = eCONTINUEMOVIE.NONE;

	private DrawTexture m_dtMultLangBG;

	private DropDownList m_dtMultLangDropDownList;

	/// <summary>
	/// Last delta accepted by UpdateTotalProgress, so each call adds only the new part.
	/// </summary>
	private float oldDelta;

	public Mobile_NewDownloadDlg()
	{
	}

	/// <summary>
	/// Controls must be created here before SetComponent positions them. The first
	/// SetTotalProgress(0,0) call starts the text animation and shows everything; the lines after
	/// it hide it all again until real progress arrives. Language controls exist only when the
	/// multi-language system is on, so those fields may stay null.
	/// </summary>
	public override void InitializeComponent()
	{
		UIBaseFileManager instance = NrTSingleton<UIBaseFileManager>.Instance;
		Form form = this;
		instance.LoadFile(ref form, "Login/dlg_newloadingpage", G_ID.MOBILE_NEW_DOWNLOAD);
		instance.CreateControl(ref textureBG_Img, "DrawTexture_DrawTexture0");
		instance.CreateControl(ref textureBG_Img1, "DrawTexture_DrawTexture1");
		instance.CreateControl(ref ProgressBar_ProgressBar1, "DrawTexture1");
		instance.CreateControl(ref ProgressBar_ProgressBar2, "DrawTexture2");
		instance.CreateControl(ref m_Percent, "Label_Label3");
		instance.CreateControl(ref m_FilePercent, "Label_Label4");
		instance.CreateControl(ref btnGameStart, "Button_GameStart");
		instance.CreateControl(ref DT_CameraBG, "DT_CameraBG");
		instance.CreateControl(ref BT_PlayMovie, "BT_PlayMovie");
		instance.CreateControl(ref DT_IntroMovie, "DT_IntroMovie");
		instance.CreateControl(ref LB_Open, "Label_Opening");
		BT_PlayMovie.AddValueChangedDelegate(OnClickPlayMovie);
		ProgressBar_ProgressBar1.transform.localScale = new Vector3(1.2f, 1f, 1f);
		m_fSize = ProgressBar_ProgressBar1.GetSize().x;
		m_fMaxSize = ProgressBar_ProgressBar1.GetSize().x * 1.2f;
		ProgressBar_ProgressBar1.SetTextureUVs(new Vector2(0f, 943f), new Vector2(0f, 30f));
		ProgressBar_ProgressBar2.transform.localScale = new Vector3(1.2f, 1f, 1f);
		m_fSize = ProgressBar_ProgressBar2.GetSize().x;
		m_fMaxSize = ProgressBar_ProgressBar2.GetSize().x * 1.2f;
		ProgressBar_ProgressBar2.SetTextureUVs(new Vector2(0f, 943f), new Vector2(0f, 30f));
		NrMainSystem.CheckAndSetReLoginMainCamera();
		SetTotalProgress(0f, 0f, string.Empty);
		m_Percent.Visible = false;
		m_FilePercent.Visible = false;
		textureBG_Img.Visible = false;
		textureBG_Img1.Visible = false;
		ProgressBar_ProgressBar1.Visible = false;
		ProgressBar_ProgressBar2.Visible = false;
		ShowSceneType = FormsManager.FORM_TYPE_MAIN;
		btnGameStart.SetLocation(GUICamera.width / 2f - btnGameStart.GetSize().x / 2f, GUICamera.height - 110f);
		btnGameStart.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText("2014"));
		btnGameStart.AddValueChangedDelegate(On_Click_GameStart);
		btnGameStart.Visible = false;
		if (NrTSingleton<LanguageManager>.Instance.UseMultiLangSystem)
		{
			instance.CreateControl(ref m_dtMultLangDropDownList, "DDL_Language");
			instance.CreateControl(ref m_dtMultLangBG, "DT_DDLG_BG");
			NrTSingleton<CommonUtil>.Instance.SetMultiLangDDL(ref m_dtMultLangDropDownList, OnChangeMultiLangType);
			SelectMultiLangCountry();
		}
	}

	public override void SetComponent()
	{
		InitComponent();
	}

	/// <summary>
	/// Stretches the form over the whole screen and shows layer 1 (the movie button). It also
	/// resets the movie state to NONE.
	/// </summary>
	private void InitComponent()
	{
		SetSize(GUICamera.width, GUICamera.height);
		SetLocation(0f, 0f);
		DT_IntroMovie.SetLocation(0, 0);
		LB_Open.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText("57");
		SetLoadingSize(10f);
		// Any open platform-select form is closed when this screen opens.
		if (NrTSingleton<FormsManager>.Instance.IsForm(G_ID.LOGIN_SELECT_PLATFORM))
		{
			Form form = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.LOGIN_SELECT_PLATFORM);
			if (form != null)
			{
				NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.LOGIN_SELECT_PLATFORM);
			}
		}
		showPlayMovie(true);
		setPlayMovieLocation(10f);
		m_eContinueMovie = eCONTINUEMOVIE.NONE;
	}

	private void OnClickPlayMovie(IUIObject obj)
	{
		if (!NrTSingleton<FormsManager>.Instance.IsForm(G_ID.MOBILE_MOVIEPLAYLIST_DLG))
		{
			NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MOBILE_MOVIEPLAYLIST_DLG);
		}
	}

	/// <summary>
	/// Replays PlayMovieNum only while the state is PLAY.
	/// </summary>
	public void PlayMovie()
	{
		if (m_eContinueMovie != eCONTINUEMOVIE.PLAY)
		{
			return;
		}
		PlayMovie(PlayMovieNum);
	}

	/// <summary>
	/// The URL is the protocol root path, then "GameDrama/", then the entry's m_strMovieUrl, then
	/// ".mp4".
	/// </summary>
	public void PlayMovie(int movieIndex)
	{
		if (NrTSingleton<NrTableMovieUrlManager>.Instance.GetMovieList() == null)
		{
			return;
		}
		// Stored before playback so that ContinuePlayMovie and PlayMovie() work from this index.
		PlayMovieNum = movieIndex;
		string protocolRootPath = TsBundle.Option.GetProtocolRootPath((TsBundle.Protocol)1);
		string movieURL = string.Format("{0}GameDrama/", protocolRootPath);
		NmMainFrameWork.PlayMovieURL(movieURL + NrTSingleton<NrTableMovieUrlManager>.Instance.GetMovieList()[movieIndex].m_strMovieUrl + ".mp4", true, false);
	}

	public void ContinuePlayMovie()
	{
		if (m_eContinueMovie == eCONTINUEMOVIE.PLAY)
		{
			// Wraps to the start: with 3 movies, index 2 becomes 3 and then 0.
			PlayMovieNum++;
			if (PlayMovieNum >= NrTSingleton<NrTableMovieUrlManager>.Instance.GetMovieList().Count)
			{
				PlayMovieNum = 0;
			}
			PlayMovie();
		}
	}

	/// <summary>
	/// x centres the scaled bar width; for example, width 1280 and m_fMaxSize 600 give x = 340. The
	/// file bar sits 47.5 above the total bar. Each background is 12 wider and starts 6 to the
	/// left.
	/// </summary>
	public void SetLoadingSize(float fHeight = 0f)
	{
		float x = (GUICamera.width - m_fMaxSize) / 2f;
		ProgressBar_ProgressBar1.SetLocation(x, GUICamera.height - 62.5f - fHeight, -0.03f);
		ProgressBar_ProgressBar2.SetLocation(x, GUICamera.height - 110f - fHeight, -0.03f);
		m_Percent.SetLocation(ProgressBar_ProgressBar1.GetLocationX(), ProgressBar_ProgressBar1.GetLocationY());
		m_Percent.Text = "0%";
		m_FilePercent.SetLocation(ProgressBar_ProgressBar2.GetLocationX(), ProgressBar_ProgressBar2.GetLocationY());
		m_FilePercent.Text = "0%";
		textureBG_Img.SetSize(m_fMaxSize + 12f, textureBG_Img.GetSize().y);
		textureBG_Img.SetLocation(x - 6f, GUICamera.height - 68f - fHeight, -0.012f);
		textureBG_Img1.SetSize(m_fMaxSize + 12f, textureBG_Img1.GetSize().y);
		textureBG_Img1.SetLocation(x - 6f, GUICamera.height - 115.5f - fHeight, -0.012f);
	}

	/// <summary>
	/// Shows the caller's text in the total label and redraws both bars from the stored fractions
	/// without changing them. It also resets the animation so that it restarts from the full text.
	/// </summary>
	public void SetText(string strText)
	{
		m_Percent.Visible = true;
		m_FilePercent.Visible = true;
		ProgressBar_ProgressBar1.Visible = true;
		textureBG_Img.Visible = true;
		textureBG_Img1.Visible = true;
		m_Percent.Text = strText;
		m_FilePercent.Text = string.Empty;
		float num = m_fSize * m_fValue;
		if (num < 0f)
		{
			num = 0f;
		}
		ProgressBar_ProgressBar1.SetSize(m_fSize * m_fValue, ProgressBar_ProgressBar1.GetSize().y);
		// The texture region's width follows the drawn width, so the bar image is cropped as it
		// grows.
		ProgressBar_ProgressBar1.SetTextureUVs(new Vector2(0f, 943f), new Vector2(num, 30f));
		num = m_fSize * m_fSubValue;
		if (num < 0f)
		{
			num = 0f;
		}
		ProgressBar_ProgressBar2.SetSize(m_fSize * m_fSubValue, ProgressBar_ProgressBar2.GetSize().y);
		ProgressBar_ProgressBar2.SetTextureUVs(new Vector2(0f, 943f), new Vector2(num, 30f));
		m_fTextTime = 0f;
		m_nTextCount = 0;
	}

	/// <summary>
	/// The first call shows the full text. After that, each step more than 0.1 s apart shows one
	/// more leading character, so "Check File..." (13 characters) runs through 1–12 characters and
	/// then back to the full text.
	/// </summary>
	public void SetTextChange()
	{
		string text = "Check File...";
		if (m_fTextTime == 0f)
		{
			m_Percent.Text = text;
			m_fTextTime = Time.realtimeSinceStartup;
			m_nTextCount = 0;
		}
		else if (Time.realtimeSinceStartup - m_fTextTime > 0.1f)
		{
			m_nTextCount++;
			if (text.Length <= m_nTextCount)
			{
				m_nTextCount = 0;
				m_Percent.Text = text;
			}
			else
			{
				text = text.Remove(m_nTextCount);
				m_Percent.Text = text;
			}
			m_fTextTime = Time.realtimeSinceStartup;
		}
	}

	/// <summary>
	/// Both fractions are clamped to 0..1. A total of 0 runs the "Check File..." animation;
	/// otherwise the percent is truncated, so 0.456 gives "45%".
	/// </summary>
	public void SetTotalProgress(float delta, float fSubDelta, string strText)
	{
		if (btnGameStart.Visible)
		{
			return;
		}
		m_Percent.Visible = true;
		m_FilePercent.Visible = true;
		textureBG_Img.Visible = true;
		textureBG_Img1.Visible = true;
		ProgressBar_ProgressBar1.Visible = true;
		ProgressBar_ProgressBar2.Visible = true;
		DT_IntroMovie.Visible = true;
		if (delta < 0f)
		{
			delta = 0f;
		}
		if (delta > 1f)
		{
			delta = 1f;
		}
		if (fSubDelta < 0f)
		{
			fSubDelta = 0f;
		}
		if (fSubDelta > 1f)
		{
			fSubDelta = 1f;
		}
		m_fValue = delta;
		m_fSubValue = fSubDelta;
		if (m_fValue <= 0f)
		{
			SetTextChange();
		}
		else
		{
			m_Percent.Text = ((int)(m_fValue * 100f)).ToString() + "%";
		}
		if (m_fSubValue < 0f)
		{
			m_FilePercent.Text = string.Empty;
		}
		else
		{
			m_FilePercent.Text = strText;
		}
		float num = m_fSize * m_fValue;
		if (num < 0f)
		{
			num = 0f;
		}
		ProgressBar_ProgressBar1.SetSize(m_fSize * m_fValue, ProgressBar_ProgressBar1.GetSize().y);
		ProgressBar_ProgressBar1.SetTextureUVs(new Vector2(0f, 943f), new Vector2(num, 30f));
		num = m_fSize * m_fSubValue;
		if (num < 0f)
		{
			num = 0f;
		}
		ProgressBar_ProgressBar2.SetSize(m_fSize * m_fSubValue, ProgressBar_ProgressBar2.GetSize().y);
		ProgressBar_ProgressBar2.SetTextureUVs(new Vector2(0f, 943f), new Vector2(num, 30f));
	}

	/// <summary>
	/// Treats delta as a running value and adds (delta − oldDelta) / totalCount to the total. For
	/// example, with totalCount 4, oldDelta 0.2 and delta 0.6, the total grows by 0.1.
	/// </summary>
	public void UpdateTotalProgress(float delta, float fSubdelta, long totalCount, string strText)
	{
		if (btnGameStart.Visible)
		{
			return;
		}
		m_Percent.Visible = true;
		m_FilePercent.Visible = true;
		ProgressBar_ProgressBar1.Visible = true;
		ProgressBar_ProgressBar2.Visible = true;
		textureBG_Img.Visible = true;
		textureBG_Img1.Visible = true;
		DT_IntroMovie.Visible = true;
		if (delta < 0f)
		{
			delta = 0f;
		}
		if (delta > 1f)
		{
			delta = 1f;
		}
		// A delta of 0 only animates the text; the bars, m_fValue and oldDelta stay as they are.
		if (delta == 0f)
		{
			SetTextChange();
			return;
		}
		if (fSubdelta < 0f)
		{
			fSubdelta = 0f;
		}
		if (fSubdelta > 1f)
		{
			fSubdelta = 1f;
		}
		if (delta == 0f)
		{
			oldDelta = 0f;
		}
		float num = delta - oldDelta;
		// A jump of 1 or more is ignored entirely, and oldDelta is not updated.
		if (1f <= num)
		{
			return;
		}
		num /= (float)totalCount;
		float num2 = m_fValue + num;
		// The accumulated total is capped at 1.
		if (1f <= num2)
		{
			num2 = 1f;
		}
		m_fValue = num2;
		m_Percent.Text = ((int)(m_fValue * 100f)).ToString() + "%";
		m_FilePercent.Text = strText;
		float num3 = m_fSize * m_fValue;
		if (num3 < 0f)
		{
			num3 = 0f;
		}
		ProgressBar_ProgressBar1.SetSize(m_fSize * m_fValue, ProgressBar_ProgressBar1.GetSize().y);
		ProgressBar_ProgressBar1.SetTextureUVs(new Vector2(0f, 943f), new Vector2(num3, 30f));
		m_fSubValue = fSubdelta;
		num3 = m_fSize * m_fSubValue;
		if (num3 < 0f)
		{
			num3 = 0f;
		}
		ProgressBar_ProgressBar2.SetSize(m_fSize * m_fSubValue, ProgressBar_ProgressBar2.GetSize().y);
		ProgressBar_ProgressBar2.SetTextureUVs(new Vector2(0f, 943f), new Vector2(num3, 30f));
		oldDelta = delta;
	}

	public void SetContinueMovie()
	{
		m_eContinueMovie = eCONTINUEMOVIE.PLAY;
	}

	public void SetStopMovie()
	{
		m_eContinueMovie = eCONTINUEMOVIE.END;
	}

	public override void Update()
	{
		if (NrTSingleton<NrPlatform>.Instance.IsMobile && m_FilePercent != null && m_Percent != null)
		{
			string text = string.Empty;
			if (m_FilePercent.Visible)
			{
				text = m_FilePercent.Text;
			}
			if (m_Percent.Visible)
			{
				text = text + "\nTotal : " + m_Percent.Text;
			}
			if (m_eContinueMovie == eCONTINUEMOVIE.PLAY)
			{
				NrTSingleton<NrPlatform>.Instance.SetMovieText(text);
			}
			if (m_eContinueMovie == eCONTINUEMOVIE.END)
			{
				NrTSingleton<NrPlatform>.Instance.SetMovieText(" - PATCH COMPLETED - ");
			}
		}
	}

	private void On_Click_GameStart(IUIObject a_oObject)
	{
		// Leaves this screen for the login stage.
		GameMessage.Private.FacadeHandler.MoveStage(Scene.Type.LOGIN);
	}

	/// <summary>
	/// Passing true shows only the start button and hides layer 1 as well. From then on, progress
	/// calls return early because they check the button's visibility.
	/// </summary>
	public void ShowStartButton(bool bShow = true)
	{
		btnGameStart.Visible = bShow;
		m_Percent.Visible = !bShow;
		m_FilePercent.Visible = !bShow;
		ProgressBar_ProgressBar1.Visible = !bShow;
		ProgressBar_ProgressBar2.Visible = !bShow;
		textureBG_Img.Visible = !bShow;
		textureBG_Img1.Visible = !bShow;
		DT_IntroMovie.Visible = !bShow;
		if (bShow)
		{
			showPlayMovie(isShow: false);
		}
	}

	public override void OnClose()
	{
		base.OnClose();
	}

	private void showPlayMovie(bool isShow)
	{
		// Toggles layer 1; the camera background is hidden in either case.
		base.SetShowLayer(1, isShow);
		DT_CameraBG.Visible = false;
	}

	private void setPlayMovieLocation(float fHeight)
	{
		// Everything is anchored to the right edge with a 10-pixel margin and raised by fHeight.
		DT_CameraBG.SetLocation(GUICamera.width - DT_CameraBG.GetSize().x, -1f);
		BT_PlayMovie.SetLocation(GUICamera.width - BT_PlayMovie.GetSize().x - 10f, GUICamera.height - 230f - fHeight);
		DT_IntroMovie.SetLocation(GUICamera.width - DT_IntroMovie.GetSize().x - 10f, GUICamera.height - 230f - fHeight);
		LB_Open.SetLocation(GUICamera.width - LB_Open.GetSize().x - 10f, GUICamera.height - 150f - fHeight);
	}

	/// <summary>
	/// Reserves the language that GetLangTypeByOrder picks and selects it in the dropdown.
	/// </summary>
	private void SelectMultiLangCountry()
	{
		if (!(m_dtMultLangDropDownList == null))
		{
			string langTypeByOrder = NrTSingleton<LanguageManager>.Instance.GetLangTypeByOrder();
			NrTSingleton<LanguageManager>.Instance.ReserveLangType = langTypeByOrder;
			m_dtMultLangDropDownList.SetIndex(NrTSingleton<CommonUtil>.Instance.GetLangIndex(langTypeByOrder));
		}
	}

	private void OnChangeMultiLangType(IUIObject obj)
	{
		// The selected item's Data must be a ListItem whose Key converts to an int LANG_TYPE. That
		// type's name is stored as ReserveLangType.
		if (NrTSingleton<LanguageManager>.Instance.UseMultiLangSystem && !(m_dtMultLangDropDownList == null) && !(m_dtMultLangDropDownList.SelectedItem == null) && m_dtMultLangDropDownList.SelectedItem.Data != null)
		{
			ListItem listItem = m_dtMultLangDropDownList.SelectedItem.Data as ListItem;
			if (listItem == null)
			{
				Debug.LogError("ERROR, Mobile_NewDownloadDlg.cs. SaveMultiLangType(), selectItem is null");
				return;
			}
			int langType = (int)listItem.Key;
			NrTSingleton<LanguageManager>.Instance.ReserveLangType = ((LANG_TYPE)langType).ToString();
		}
	}
}

/*
 * Runs a resource patch from inside the game and reports its progress. Init looks up the stage and
 * sets the local cache root and the HTTP root. Start checks the resources version, hands both
 * paths and a handler to the NPatch launcher, and starts a coroutine that waits while the launcher
 * runs. Update is polled to close login dialogs, feed progress to the download dialog, and react
 * to success or error. The nested handler answers launcher callbacks, and the message box classes
 * share static flags with it so a paused check step can resume. Start dereferences m_AStage, which
 * only Init assigns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using Teldetec;
using Teldetec.Framework.CoTask;
using Teldetec.Framework.Stage;
using UnityEngine;
using UnityForms;
using omniata;
using GameMessage.Private;
using NPatch;

public class StageNPatchManager : NrTSingleton<StageNPatchManager>
{
	/// <summary>
	/// Start sets this true once the launcher is started. Update clears it on success, and so does
	/// MB_PatchError.OnOK. While it is true, Update keeps closing the platform-select and rating
	/// dialogs, and while it is false IsNpatchRunning returns false.
	/// </summary>
	public bool b_StageNPatch;
	private AStage m_AStage;
	private string m_strLocalFilePath = string.Empty;
	private string m_strWebPath = string.Empty;
	/// <summary>
	/// This is in megabytes. SetPlatformPath multiplies it by 1024*1024, so 500 gives 524,288,000
	/// bytes for Caching.maximumAvailableDiskSpace.
	/// </summary>
	private int UNITY_CACHE_SIZE = 500;
	/// <summary>
	/// GetSDCardCapacity is compared against this in both _FinalPatchListComplete and OnCheckStart.
	/// A lower value shows the capacity error box. The unit is whatever GetSDCardCapacity returns.
	/// </summary>
	public long LIMIT_CAPACITY = 600;
	/// <summary>
	/// Start resets this to false and the first successful finish in Update sets it true, so the
	/// end event is measured once per run.
	/// </summary>
	private bool bPatchEnd;
	/// <summary>
	/// The code reaches the single instance through
	/// NrTSingleton&lt;StageNPatchManager&gt;.Instance.
	/// </summary>
	private StageNPatchManager ()
	{
		Debug.Log ("Generating StageNPatchManager");	
	}

	/// <summary>
	/// With Scene.Type.NONE nothing changes, so m_AStage and both paths keep their previous values.
	/// </summary>
	public void Init (Scene.Type stype)
	{
		if (stype != Scene.Type.NONE) {
			m_AStage = FacadeHandler.GetStage (stype);

			SetPlatformPath ();
		}
	}

	public void Start ()
	{
		Debug.Log ("Starting StageNPatchManager");

		Mobile_NewDownloadDlg _loadingDlg = null;

		// The dialog is loaded only when it is not already a form. If it already exists,
		// _loadingDlg stays null and the "Check File..." text below is skipped.
		if (!NrTSingleton<FormsManager>.Instance.IsForm (G_ID.MOBILE_NEW_DOWNLOAD)) {
			_loadingDlg = (Mobile_NewDownloadDlg)NrTSingleton<FormsManager>.Instance.LoadForm (G_ID.MOBILE_NEW_DOWNLOAD);
		}

		string strMemDebugLog_Refresh = string.Format ("{0} OnEnter OnEnter Memory = {1}MB", GetType ().FullName, NrMainSystem.Instance.AppMemory);
		
		NrTSingleton<NrPlatform>.Instance.FileLog (strMemDebugLog_Refresh);
		TsLog.LogWarning (strMemDebugLog_Refresh);		


		// This is switched on before the launcher starts, so bundle loads go through the custom
		// cache that SetPlatformPath initialised.
		TsCaching.useCustomCacheOnly = true;


		int version = 0;

		if (!int.TryParse (NrTSingleton<NrGlobalReference>.Instance.ResourcesVer, out version)) {

			
		
			Debug.LogError ("NPatch Version" + NrTSingleton<NrGlobalReference>.Instance.ResourcesVer + "== " + version);

			if (NrTSingleton<NrPlatform>.Instance.IsAndroid) 
			{
				NrMainSystem.Instance.QuitGame ();
			}
			else if (NrTSingleton<NrPlatform>.Instance.IsIPhone)
			{
				NrTSingleton<NrMainSystem>.Instance.m_ReLogin = false;
				NrTSingleton<NrMainSystem>.Instance.m_Login_BG = true;
				NrTSingleton<NrGlobalReference>.Instance.localWWW = true;
				NrTSingleton<NrMainSystem>.Instance.ReLogin();
			}
			return;
		}

		string webPath = string.Format ("http://{0}", NrTSingleton<NrGlobalReference>.Instance.GetCurrentServiceAreaInfo ().szOriginalDataCDNPath);

		Debug.LogError ("======================== WebPath url : " + webPath );

		// The arguments are the local cache root from SetPlatformPath, the web root, a fresh
		// handler (so its per-instance movie flag starts false), and the parsed version.
		NPatchLauncherBehaviour.PatchStart
				(m_strLocalFilePath, 
				 webPath,
				 new NPatchLauncherHandler_forInGame (), false,
				 version, false, string.Empty);

		b_StageNPatch = true;

		//로그인 로그인__플랫폼 선택 DLG를 닫아주고 있음

		Login_Select_PlatformDLG platformDLG = NrTSingleton<FormsManager>.Instance.GetForm (G_ID.LOGIN_SELECT_PLATFORM) as Login_Select_PlatformDLG;

		if (platformDLG != null) {
			platformDLG.Close ();
			Debug.Log ("StageNPatchManager - Login_Select_PlatformDLG close");
		}

		if (_loadingDlg != null) {
			_loadingDlg.SetText ("Check File...");
		}

		// This sends the "loading_start" step. The matching complete step is the same method
		// called with false.
		DownloadOmniataLog (true);

		// The coroutine only yields while the launcher runs. All monitoring and the reaction to
		// the result happen in Update.
		m_AStage.StartTaskPararell (_PatchWorkflow ());

		bPatchEnd = false;

		// The launcher's full-patch level picks which start event name is measured. The end events
		// in Update follow the same split.
		if (NPatch.Launcher.Instance.IsFullPatchLevel == false) {
			NrTSingleton<MATEventManager>.Instance.MeasureEvent ("Content DL Start");
		} else {
			NrTSingleton<MATEventManager>.Instance.MeasureEvent ("Add Content DL start"); //게임 전체 패치 시
		}
	}

	/// <summary>
	/// This is expected to be called every frame. It does nothing until the launcher behaviour
	/// exists.
	/// </summary>
	public void Update ()
	{
		if (NPatchLauncherBehaviour.Instance == null) {
			return;
		}

		//로그인 로그인__플랫폼 선택 DLG를 닫아주고 있음
		if (b_StageNPatch) {

			Login_Select_PlatformDLG platformDLG = NrTSingleton<FormsManager>.Instance.GetForm (G_ID.LOGIN_SELECT_PLATFORM) as Login_Select_PlatformDLG;
		
			if (platformDLG != null) {
				platformDLG.Close ();
			}

			LoginRating _ratingdlg = NrTSingleton<FormsManager>.Instance.GetForm (G_ID.LOGINRATING_DLG) as LoginRating;
			
			if (_ratingdlg != null) {
				_ratingdlg.Close ();
			}
		}

		// A finished run with an empty ErrorString counts as success. Any other text leads to the
		// patch error box.
		if (NPatchLauncherBehaviour.Instance.IsFinish) {
			if (NPatchLauncherBehaviour.Instance.ErrorString == string.Empty) {

				// EndNPATCHDownLoad is told whether any pack was installed. A packInstallSize of 0
				// passes false.
				if (NPatch.Launcher.Instance._status.packInstallSize > 0) {
					FacadeHandler.EndNPATCHDownLoad (true);
				} else {
					FacadeHandler.EndNPATCHDownLoad (false);
				}

				// The end event needs a non-zero total size and fires only while bPatchEnd is
				// still false.
				if (NPatch.Launcher.Instance._status.totalSize > 0) {
					if(!bPatchEnd )
					{
						if (NPatch.Launcher.Instance.IsFullPatchLevel == false) {
							NrTSingleton<MATEventManager>.Instance.MeasureEvent ("Content DL end");
						} else {
							NrTSingleton<MATEventManager>.Instance.MeasureEvent ("Add Content DL end"); //게임 전체 패치 시
						}
					}
				}
		 
				// Both flags are set on every successful finished frame. bPatchEnd is what stops
				// the end event from repeating.
				bPatchEnd = true;

				b_StageNPatch = false;
			} else {

				// 패치 도중 실패 시, Alert 처리
				MB_PatchError msg = new MB_PatchError ();
						
				msg.OK = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("40");
						
				string strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("2");
						
				if (NPatchLauncherBehaviour.Instance != null) {
							
					// The launcher's error level is appended in brackets. For example, a preload
					// text "T" and level 3 give "T[3]".
					strMsg = string.Format ("{0}[{1}]", strMsg, NPatchLauncherBehaviour.Instance.ErrorLevel);
				}	
						
				string strMssage = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("41");
						
				// Show takes the message first and the title second, so text "41" becomes the
				// message and strMsg the title.
				msg.Show (strMssage, strMsg, StageNPatchManager.MessageBox.Type.OK);
			}
		} else {

			Mobile_NewDownloadDlg _loadingDlg = null;

			_loadingDlg = (Mobile_NewDownloadDlg)NrTSingleton<FormsManager>.Instance.GetForm (G_ID.MOBILE_NEW_DOWNLOAD);

			if (_loadingDlg != null) {

				float overallProgress = 0f;



				float descriptionProgress = 0f;

				// Progress is cleared each frame before the two ratios are recomputed.
				_loadingDlg.SetTotalProgress (0f, 0f, string.Empty);

				// A zero in either size gives 0 instead of dividing by zero. Otherwise the ratio
				// is processed over total, for example 30 of 120 gives 0.25.
				if (NPatch.Launcher.Instance._status.totalSize == 0 ||
				          NPatch.Launcher.Instance._status.totalProcessedSize == 0)
				{
					overallProgress = 0;
				} else {
					overallProgress = (float)NPatch.Launcher.Instance._status.totalProcessedSize / 
						(float)NPatch.Launcher.Instance._status.totalSize;
				}

				if (NPatch.Launcher.Instance._status.taskProcessedSize == 0 ||
				          NPatch.Launcher.Instance._status.taskSize == 0)
				{
					descriptionProgress = 0;
				} else {
					descriptionProgress = (float)NPatch.Launcher.Instance._status.taskProcessedSize / 
						(float)NPatch.Launcher.Instance._status.taskSize;
				}

				// While the launcher runs, the ratios go to SetTotalProgress. Otherwise
				// UpdateTotalProgress also receives the current task size.
				if (NPatch.Launcher.Instance.IsRunning) {
					_loadingDlg.SetTotalProgress (overallProgress, descriptionProgress, NPatch.Launcher.Instance._status.taskStatus);
				} else {
					_loadingDlg.UpdateTotalProgress (overallProgress, descriptionProgress, NPatch.Launcher.Instance._status.taskSize, NPatch.Launcher.Instance._status.taskStatus);
				}
			}
		}
	}

	/// <summary>
	/// This yields 0 each frame until IsRunning turns false, and does no work after that.
	/// </summary>
	private IEnumerator _PatchWorkflow ()
	{
		while (NPatch.Launcher.Instance.IsRunning) {
			yield return 0;
		}
	}

	/// <summary>
	/// In the editor the root is basePath/Mobile/, and on iPhone and Android it is the file dir
	/// plus /at2/cacheroot/. Any other platform asserts and leaves the path empty. The result
	/// becomes the FILE protocol root and the custom cache root.
	/// </summary>
	public void SetPlatformPath ()
	{
		string nPatchLauncherPath = string.Empty;

		if (NrTSingleton<NrPlatform>.Instance.IsEditor) {
			nPatchLauncherPath = string.Format ("{0}/Mobile/", NrTSingleton<NrGlobalReference>.Instance.basePath);
		} else if (NrTSingleton<NrPlatform>.Instance.IsIPhone) {
			nPatchLauncherPath = string.Format ("{0}/at2/cacheroot/", NrTSingleton<NrPlatform>.Instance.GetFileDir ());
		} else if (NrTSingleton<NrPlatform>.Instance.IsAndroid) {
			nPatchLauncherPath = string.Format ("{0}/at2/cacheroot/", NrTSingleton<NrPlatform>.Instance.GetFileDir ());
		} else {
			TsLog.Assert (false, "Unknown Platform");
		}

		m_strLocalFilePath = nPatchLauncherPath;

		TsBundle.Option.SetProtocolRootPath (TsBundle.Protocol.FILE, nPatchLauncherPath);

		Debug.LogWarning ("StageNPatchLauncher : " + nPatchLauncherPath);
		
		// The HTTP root is read back from TsBundle, not set here. It must already be configured
		// before this runs.
		m_strWebPath = TsBundle.Option.GetProtocolRootPath (TsBundle.Protocol.HTTP);
		
		TsLog.LogWarning ("HttpPath[{0}] Cachepath[{1}]", m_strWebPath, nPatchLauncherPath);
		
		NrTSingleton<NrPlatform>.Instance.FileLog ("HttpPath = " + m_strWebPath + ", CacheDpath = " + nPatchLauncherPath);

		NrTSingleton<NrGlobalReference>.Instance.localWWW = true;
		NrTSingleton<NrGlobalReference>.Instance.useCache = true;

		TsCaching.InitiailzeCustomCaching (m_strWebPath, nPatchLauncherPath);
		
		Caching.maximumAvailableDiskSpace = (1024 * 1024) * UNITY_CACHE_SIZE;

		//로그인 버전 정보
		if (NrTSingleton<NrPlatform>.Instance.IsAndroid) {
			// Here iPad counts as iOS for the login version. DownloadOmniataLog checks only
			// IsAndroid and IsIPhone.
			NrTSingleton<NrGlobalReference>.Instance.STR_MOBILE_VER = NrTSingleton<NrPlatform>.Instance.APP_VERSION_AND;
		} else if (NrTSingleton<NrPlatform>.Instance.IsIPhone || NrTSingleton<NrPlatform>.Instance.IsIPad ()) {
			NrTSingleton<NrGlobalReference>.Instance.STR_MOBILE_VER = NrTSingleton<NrPlatform>.Instance.APP_VERSION_IOS;
		}
	}

	/// <summary>
	/// This returns true only when Start has flagged the patch, the launcher is running, and it
	/// reports a positive total size.
	/// </summary>
	public bool IsNpatchRunning ()
	{
		if (b_StageNPatch == false) {
			return false;
		}

		if (NPatch.Launcher.Instance.IsRunning == false) {

			return false;
		}

		if (NPatch.Launcher.Instance._status.totalSize <= 0) {

			return false;
		}

		return true;
	}

	/// <summary>
	/// This check is skipped in the editor. Low capacity takes precedence, so the Wi-Fi warning
	/// appears only when capacity is sufficient. Both boxes use the default texts from their
	/// constructors.
	/// </summary>
	private void _FinalPatchListComplete (TsBundle.IDownloadedItem wItem, object obj)
	{
		//최종 패치리스트
		if (NrTSingleton<NrPlatform>.Instance.IsEditor == false) {
			
			if (NrTSingleton<NrPlatform>.Instance.GetSDCardCapacity () < LIMIT_CAPACITY) {
				
				MessageBox.Show <MB_CapacityError> ();
				
			} else if (NrTSingleton<NrPlatform>.Instance.IsWifiConnect () == false) {
				MessageBox.Show <MB_WifiWarning> ();
			}
		}
	}

	/// <summary>
	/// ts is the whole seconds since the Unix epoch, with both sides taken in local time and then
	/// cast to int. The version key is added only on Android or iPhone. If the StageSystemCheck
	/// object or its OmniataComponent is missing, nothing is sent.
	/// </summary>
	public static void DownloadOmniataLog(bool bStart)
	{
		DateTime nowTime = DateTime.Now.ToLocalTime();
		TimeSpan timeSpan = nowTime - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
		int timeStamp = (int)timeSpan.TotalSeconds;
		Dictionary<string, string> param1 = new Dictionary<string, string>();	
		param1.Add("ts", timeStamp.ToString());

		if(bStart)
		{
			param1.Add( "step", "loading_start" );				
		}
		else
		{
			param1.Add( "step", "loading_complete" );				
		}

		param1.Add( "device", SystemInfo.deviceUniqueIdentifier );				

		if(NrTSingleton<NrPlatform>.Instance.IsAndroid)
		{
			param1.Add( "version", NrTSingleton<NrPlatform>.Instance.APP_VERSION_AND );
		}
		else if(NrTSingleton<NrPlatform>.Instance.IsIPhone)
		{
			param1.Add( "version", NrTSingleton<NrPlatform>.Instance.APP_VERSION_IOS );		
		}
		
		GameObject obj = StageSystemCheck.pkGoOminiata;
		if (obj != null)
		{						
			OmniataComponent omniataComp = obj.GetComponent<OmniataComponent>();			
			if (omniataComp != null)
			{				
				omniataComp.TrackLoad( param1 );
			}		
		}
	}

	// Alert Message 완료 이벤트 처리 함수

	private void _OnMessageBoxOk (IntroMsgBoxDlg a_cthis, object a_oObject)
	{
		NrTSingleton<NrMainSystem>.Instance.QuitGame ();
		
		TsLog.LogError ("StageNPatch - Reset");		
	}

	private void Exit (IntroMsgBoxDlg a_cthis, object a_oObject)
	{	
		NrTSingleton<NrMainSystem>.Instance.QuitGame ();
	}

	/// <summary>
	/// The static flags are shared with MB_WifiWarning across all handler instances, and
	/// OnCheckStart reads them on each poll.
	/// </summary>
	private class NPatchLauncherHandler_forInGame : LauncherHandler
	{
		private bool m_isIntroMovie;
		/// <summary>
		/// Once this is true, OnCheckStart stops showing prompts and only polls _isClosedMsgBox.
		/// </summary>
		public static bool _isShowMsgBox = false;
		public static bool _isClosedMsgBox = false;
		public static bool _isWifiOK;

		public void OnProcess (string prcess, float ftotal, float fSub, int nTotal)
		{			
		}

		public override void SetEdgeURL (ref string url_root)
		{
			string originalURL = string.Format("http://{0}",NrTSingleton<NrGlobalReference>.Instance.GetCurrentServiceAreaInfo().
			                                   szOriginalDataCDNPath);
			if(TsBundle.Option.GetProtocolRootPath(TsBundle.Protocol.HTTP) ==  originalURL)
			{
				url_root = TsBundle.Option.GetProtocolRootPath(TsBundle.Protocol.HTTP);
			}
			else
			{
				url_root = string.Format("http://{0}",NrTSingleton<NrGlobalReference>.Instance.GetCurrentServiceAreaInfo().
				                         szEdgeDataCDNPath);
			}

			Debug.LogError ("======================== url HTTP  : " + TsBundle.Option.GetProtocolRootPath(TsBundle.Protocol.HTTP)  + " ===== " + originalURL);
			Debug.LogError ("======================== url : " + url_root );
		}


		/// <summary>
		/// In the editor, or on a device with Wi-Fi, this returns RETURN at once, even after
		/// showing the capacity box. Without Wi-Fi it shows the warning, sets _isShowMsgBox, and
		/// returns WAIT on each call until the box closes. It then returns RETURN if OK set
		/// _isWifiOK, or EXIT otherwise.
		/// </summary>
		public override Launcher.Task.TaskResult OnCheckStart ()
		{
			if (_isShowMsgBox == false) 
			{
				if (NrTSingleton<NrPlatform>.Instance.IsEditor == false) {
					
					if (NrTSingleton<NrPlatform>.Instance.GetSDCardCapacity () < NrTSingleton<StageNPatchManager>.Instance.LIMIT_CAPACITY) {

						StageNPatchManager.MessageBox msg = new StageNPatchManager.MB_CapacityError ();
				
						msg.OK = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("8");
				
						msg.Show (NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("6"), 
					          NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("8"), 
					          StageNPatchManager.MessageBox.Type.OK);
					}

					if (NrTSingleton<NrPlatform>.Instance.IsWifiConnect () == false) 
					{					

						MessageBox msg = new StageNPatchManager.MB_WifiWarning ();

						string strWifi = string.Empty;
						// The download size is divided twice by 1024 and truncated, with a floor
						// of 1. For example, 524,288 bytes becomes 0 and then 1, and 5,242,880
						// becomes 5. The result replaces "count" in text "5".
						int downloadTotalSizeMB = (int)(NPatch.Launcher.Instance._status.totalDownloadSize / 1024 / 1024);

						if (0 >= downloadTotalSizeMB) {
							downloadTotalSizeMB = 1;
						}
				        
						NrTSingleton<CTextParser>.Instance.ReplaceParam (ref strWifi,
			                    NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText("5"),
						        "count", 
				                downloadTotalSizeMB);
				        
						msg.Show (strWifi,
				                  NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("8"),
				                  StageNPatchManager.MessageBox.Type.OK);
					} else {
						_isWifiOK = true;
						return Launcher.Task.TaskResult.RETURN;
					}
				} else {
					_isWifiOK = true;
					return Launcher.Task.TaskResult.RETURN;
				}

				_isShowMsgBox = true;
			}

			if (_isClosedMsgBox) {

				if (_isWifiOK) {
					return Launcher.Task.TaskResult.RETURN;
				}
				return Launcher.Task.TaskResult.EXIT;

			} else {
				return Launcher.Task.TaskResult.WAIT;
			}
		}


		/// <summary>
		/// The first oversize pack switches the loading dialog to the continuing movie.
		/// m_isIntroMovie keeps later packs from restarting it within this handler instance.
		/// </summary>
		public override void OnStartDownloadPack (string fileName, int order, bool isOverSize = false)
		{
			if( isOverSize && !m_isIntroMovie)		// 매 ststus를 갖고 있는 것보다 조금 부하가 덜 걸릴거 같아서...
			{
				m_isIntroMovie = true;
				Mobile_NewDownloadDlg _loadingDlg = (Mobile_NewDownloadDlg)NrTSingleton<FormsManager>.
					Instance.
					GetForm (G_ID.MOBILE_NEW_DOWNLOAD);
				
				if (_loadingDlg != null) {
					_loadingDlg.SetContinueMovie();
					_loadingDlg.PlayMovie();
				}
			}

			NPatch.Logger.WriteLog (string.Format("Download start : {0}", fileName));

			// Each downloaded pack sends a per-file tracking event, and OnStartInstallPack does
			// the same for installs.
			FileDownloadOmniataLog (fileName);
		}

		public override void OnStartInstallPack (string fileName, int order)
		{
			NPatch.Logger.WriteLog (string.Format("Install start : {0}", fileName));
			FileDownloadOmniataLog (fileName);
		}

		public override void OnEndPrepack ()
		{
		}

		/// <summary>
		/// This refreshes audio volumes and disables downloaded ambient and environment audio on
		/// single-core devices. It then reports the end with installed set to true.
		/// </summary>
		public void OnFinish ()
		{				
			TsAudio.RefreshAllAudioVolumes ();
			
			if (SystemInfo.processorCount == 1) {
				TsAudio.SetDisableDownloadAudio (EAudioType.AMBIENT, true);
				TsAudio.SetDisableDownloadAudio (EAudioType.ENVIRONMENT, true);
			}

			//패치 완료 시
			FacadeHandler.EndNPATCHDownLoad (true);
		}

		/// <summary>
		/// ts is computed as in DownloadOmniataLog. account_id comes from the local character's
		/// m_SN. The tracker is found by the object name "OmniataManager", and the event is skipped
		/// if that object or its component is absent.
		/// </summary>
		public static	void FileDownloadOmniataLog(string strPath)
		{
			DateTime nowTime = DateTime.Now.ToLocalTime();
			TimeSpan timeSpan = nowTime - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
			int timeStamp = (int)timeSpan.TotalSeconds;
			Dictionary<string, string> param1 = new Dictionary<string, string>();	
			param1.Add("ts", timeStamp.ToString());
			param1.Add( "file_name", strPath );			

			NrMyCharInfo _MyCharInfo = NkCharManager.Instance.GetMyCharInfo ();

			param1.Add( "account_id", _MyCharInfo.m_SN.ToString() );

			GameObject obj = GameObject.Find("OmniataManager");
		
			if (obj != null)
			{						
				OmniataComponent omniataComp = obj.GetComponent<OmniataComponent>();			
			
				if (omniataComp != null)
				{				
					omniataComp.Track("om_funnel_load", param1 );
				}		
			}
		}	
	}

	/// <summary>
	/// This wraps IntroMsgBoxDlg. The result from Show is IDLE once the dialog is loaded, or NONE
	/// if loading failed. OK or CANCEL is set only later by the button callbacks, so callers learn
	/// the click through the OnOK and OnCancel overrides.
	/// </summary>
	private class MessageBox
	{
		public enum Type
		{
			OK,
			OKCANCEL,
		}

		public enum Result
		{
			NONE = -2,
			IDLE = -1,
			CANCEL = 0,
			OK = 1,
		}

		private Result _Result = Result.NONE;

		public MessageBox ()
		{
			Title = "Set Title!";
			Message = "Set Message!";
			OK = "OK";
			CANCEL = "CANCEL";
			MBType = Type.OK;
		}

		/// <summary>
		/// This shows a subclass with the title, message and button texts set in its constructor.
		/// </summary>
		public static void Show<T> () where T : MessageBox, new()
		{
			new T ().Show ();
		}

		public string Title { get; set; }

		public string Message { get; set; }

		public string OK { get; set; }

		public string CANCEL { get; set; }

		public Type MBType { get; set; }

		/// <summary>
		/// The parameter order is message then title, which is the reverse of the dialog's SetMsg
		/// order.
		/// </summary>
		public Result Show (string msg, string title, Type eType)
		{
			Message = msg;
			Title = title;
			MBType = eType;

			return Show ();
		}

		public virtual Result Show ()
		{	
			IntroMsgBoxDlg _MsgBoxDlg = (IntroMsgBoxDlg)NrTSingleton<FormsManager>.Instance.LoadForm (G_ID.INTRO_MSGBOX_DLG);
		
			if (_MsgBoxDlg != null) {
				_MsgBoxDlg.SetClose (false);
				_Result = Result.IDLE;
		
				if (MBType == Type.OK) {
					_MsgBoxDlg. SetBtnChangeName (OK);

					_MsgBoxDlg.SetMsg (_onOK, this, Title, Message, eMsgType.MB_OK);
				} else if (MBType == Type.OKCANCEL) {

					_MsgBoxDlg.SetBtnChangeName (OK, CANCEL);

					_MsgBoxDlg.SetMsg (_onOK, this, _onCancel, this, Title, Message, eMsgType.MB_OK_CANCEL);
				}

				// The dialog is centred on the GUI camera. For example, a width of 1280 and a
				// dialog width of 400 give 640 - 200 = 440.
				float fx = (GUICamera.width / 2) - (_MsgBoxDlg.GetSize ().x / 2);
				float fy = (GUICamera.height / 2) - (_MsgBoxDlg.GetSize ().y / 2);

				_MsgBoxDlg.SetLocation ((int)fx,
									(int)fy);		
			}
	
			return _Result;
		}

		/// <summary>
		/// Each callback records the result first and then runs the virtual hook that subclasses
		/// override.
		/// </summary>
		private void _onOK (IntroMsgBoxDlg msgBox, object arg)
		{
			_Result = Result.OK;
			OnOK ();
		}

		private void _onCancel (IntroMsgBoxDlg msgBox, object arg)
		{
			_Result = Result.CANCEL;
			OnCancel ();
		}

		public virtual void OnOK ()
		{
		}

		public virtual void OnCancel ()
		{
		}
	}

	class MB_BadNetwork : MessageBox
	{
		public MB_BadNetwork ()
		{
			Title = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("8");
			Message = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("4");
			OK = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("7");
		}

		/// <summary>
		/// Confirming this box quits the game.
		/// </summary>
		public override void OnOK ()
		{
			NrMainSystem.Instance.QuitGame ();
		}
	}

	class MB_CapacityError : MessageBox
	{
		public MB_CapacityError ()
		{
			Title = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("8");
			Message = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("6");
			OK = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("8");
		}

		/// <summary>
		/// Confirming the capacity error quits the game.
		/// </summary>
		public override void OnOK ()
		{
			NrMainSystem.Instance.QuitGame ();
		}
	}

	class MB_WifiWarning : MessageBox
	{
		public MB_WifiWarning ()
		{
			Title = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("8");
			Message = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("5");
			OK = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("8");
			CANCEL = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("9");
		}

		/// <summary>
		/// OK sets both flags, so the next OnCheckStart poll returns RETURN.
		/// </summary>
		public override void OnOK ()
		{
			NPatchLauncherHandler_forInGame._isWifiOK = true;
			NPatchLauncherHandler_forInGame._isClosedMsgBox = true;
		}

		/// <summary>
		/// Only the closed flag is set, so OnCheckStart would return EXIT, and the game also quits.
		/// </summary>
		public override void OnCancel ()
		{
			NPatchLauncherHandler_forInGame._isClosedMsgBox = true;
			
			NrMainSystem.Instance.QuitGame ();
		}
	}

	class MB_PatchError : MessageBox
	{
		public MB_PatchError ()
		{
			Title = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("2");
			Message = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("39");
			OK = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("8");
			CANCEL = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("9");
		}

		/// <summary>
		/// b_StageNPatch is cleared before LOGIN_SELECT_PLATFORM is shown. Otherwise Update would
		/// close that form again on the next frame. m_ReLogin is cleared again after ReLogin.
		/// </summary>
		public override void OnOK ()
		{
			//다시시작
			TsLog.LogError ("StageNPatch - CHANGE");

			NrTSingleton<NrMainSystem>.Instance.m_ReLogin = false;
			NrTSingleton<NrMainSystem>.Instance.m_Login_BG = true;
			NrTSingleton<NrGlobalReference>.Instance.localWWW = true;
			
			NrTSingleton<StageNPatchManager>.Instance.b_StageNPatch = false;
			
			NrTSingleton<NrMainSystem>.Instance.ReLogin ();
			NrTSingleton<NrMainSystem>.Instance.m_ReLogin = false;
			
			NrTSingleton<FormsManager>.Instance.ShowForm (G_ID.LOGIN_SELECT_PLATFORM);
		}
	}

	private class MB_NeedNewApp : MessageBox
	{
		public MB_NeedNewApp ()
		{
			Title = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("2");
			Message = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText ("1");
		}

		/// <summary>
		/// This builds the update page address from strWebPageDomain and MOBILEID and opens it in
		/// the system browser.
		/// </summary>
		public override void OnOK ()
		{
			string url = string.Format ("http://{0}/mobile/updateurl.aspx?code={1}", NrGlobalReference.strWebPageDomain, NrGlobalReference.MOBILEID);
			Application.OpenURL (url);
		}

	}
}

using Teldetec.Framework.Stage;
using UnityEngine;
using UnityForms;

/// <summary>
/// The start object the first scene carries. Awake readies the packet handlers and the tables,
/// Start enters the first stage (system check with the patch, then login), and Update drives the
/// frame: network and other callbacks, the stages with their co-tasks, and the forms.
/// </summary>
public class NmMainFrameWork : MonoBehaviour
{
	private static NmMainFrameWork s_kMainFrameWork;

	// The camera of the login screens; stages turn it off once their own scene is up.
	public static Camera loginCamera;

	// The splash image shown until the first stage has loaded.
	public static GameObject frameWorkGuiTexture;

	public static NmMainFrameWork GetMainFrameWork()
	{
		return s_kMainFrameWork;
	}

	public static void PlayMovieURL(string strURL, bool bShowControl, bool bCancelOnInput, bool bLocalFile = false)
	{
		TsLog.Log("PlayMovieURL {0} (no movie is shown on this host)", strURL);
	}

	public static void DeleteImage()
	{
		if (frameWorkGuiTexture != null)
		{
			Object.Destroy(frameWorkGuiTexture);
			frameWorkGuiTexture = null;
		}
	}

	private void Awake()
	{
		s_kMainFrameWork = this;
		Object.DontDestroyOnLoad(gameObject);

		GameObject goCamera = new GameObject("LoginCamera");
		loginCamera = goCamera.AddComponent<Camera>();
		// The scene's camera that draws the forms; the code finds it by this name.
		GameObject goUICamera = new GameObject("UI Camera");
		goUICamera.AddComponent<Camera>();
		frameWorkGuiTexture = new GameObject("FrameWorkGuiTexture");
		frameWorkGuiTexture.AddComponent<GUITexture>();

		// On Android the social platform is Google Play Games (the sign-out on a failed link casts to it).
		if (NrTSingleton<NrPlatform>.Instance.IsAndroid)
		{
			GooglePlayGames.PlayGamesPlatform.Activate();
		}
		PROTOCOL.NrReceiveGame.RegisterReceivePacketFunction();
		if (!NrTSingleton<TableDataLoad>.Instance.LoadBaseTables())
		{
			TsLog.LogError("NmMainFrameWork: some tables did not load");
		}
	}

	private void Start()
	{
		GameMessage.Private.FacadeHandler.MoveStage(Scene.Type.SYSTEMCHECK);
	}

	private void Update()
	{
		NrTSingleton<NrUpdateProcessor>.Instance.Update();
		StageSystem.Update();
		NrTSingleton<FormsManager>.Instance.Update();
	}
}

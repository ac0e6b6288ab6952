using Teldetec.Framework.Stage;

/// <summary>
/// The loading screen between stages: whether it shows, the change of scene it is for, the loading steps and the progress.
/// </summary>
public static class NrLoadPageScreen
{
	private static bool s_bShow;
	private static Scene.Type s_eFromScene = Scene.Type.NONE;
	private static Scene.Type s_eToScene = Scene.Type.NONE;
	private static int s_iMainStep;
	private static int s_iLoadingItemCnt;
	private static float s_fProgress;

	public static bool IsShow
	{
		get { return s_bShow; }
	}

	public static float Progress
	{
		get { return s_fProgress; }
	}

	public static void ShowHideLoadingImg(bool bShow)
	{
		s_bShow = bShow;
		if (!bShow)
		{
			s_iLoadingItemCnt = 0;
			s_fProgress = 0f;
		}
	}

	public static void DecideLoadingType(Scene.Type eCurScene, Scene.Type eNextScene)
	{
		s_eFromScene = eCurScene;
		s_eToScene = eNextScene;
	}

	public static void StepUpMain(int iStep)
	{
		s_iMainStep += iStep;
	}

	public static void AddLoadingItemCnt(int iCount)
	{
		s_iLoadingItemCnt += iCount;
	}

	public static void IncreaseProgress(float fAmount)
	{
		s_fProgress += fAmount;
	}
}

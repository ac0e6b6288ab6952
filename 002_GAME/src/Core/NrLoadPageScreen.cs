/*
 * Loading-screen state kept as static counters that callers add to: main step, loading item count
 * and progress; hiding the screen zeroes the count and progress, while the step keeps growing.
 */
using Teldetec.Framework.Stage;

/// <summary>
/// The loading screen between stages: its loading steps and the progress.
/// </summary>
public static class NrLoadPageScreen
{
	private static int s_iMainStep;
	private static int s_iLoadingItemCnt;
	private static float s_fProgress;

	public static void ShowHideLoadingImg(bool bShow)
	{
		if (!bShow)
		{
			s_iLoadingItemCnt = 0;
			s_fProgress = 0f;
		}
	}

	public static void DecideLoadingType(Scene.Type eCurScene, Scene.Type eNextScene)
	{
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
		// No bound is applied; progress just accumulates.
		s_fProgress += fAmount;
	}
}

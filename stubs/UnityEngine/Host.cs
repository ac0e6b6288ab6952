// Engine stand-in: the host's frame step (what the Unity player loop does each frame).
namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>One frame: time advances, then every live script gets Start (once), Update, its coroutine steps and LateUpdate; objects destroyed during the frame go at its end.</summary>
		public static void Frame(float deltaSeconds)
		{
			Time.Advance(deltaSeconds);
			MonoBehaviour.RunFrame();
			Object.FlushDestroyed();
		}
	}
}

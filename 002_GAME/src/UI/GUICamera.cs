using UnityEngine;

/// <summary>
/// The camera the UI is drawn with: the UI's size in its own units and the layer it draws.
/// </summary>
public class GUICamera
{
	public static float width = 1280f;

	public static float height = 720f;

	public static int UILayer = 8;

	/// <summary>
	/// A screen pixel as a point of the UI plane (origin top-left, y growing downwards as negative).
	/// </summary>
	public static Vector3 ScreenToGUIPoint(Vector2 screenPos)
	{
		float sx = (Screen.width > 0) ? (width / (float)Screen.width) : 1f;
		float sy = (Screen.height > 0) ? (height / (float)Screen.height) : 1f;
		return new Vector3(screenPos.x * sx, (screenPos.y - (float)Screen.height) * sy, 0f);
	}
}

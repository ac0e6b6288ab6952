using UnityEngine;

/// <summary>The game's view of the pointer; while IsInputMode is off the game ignores it.</summary>
public static class NkInputManager
{
	public static bool IsInputMode = true;

	public static Vector3 mousePosition
	{
		get { return Input.mousePosition; }
	}

	public static bool GetMouseButton(int iButton)
	{
		return IsInputMode && Input.GetMouseButton(iButton);
	}

	public static bool GetMouseButtonDown(int iButton)
	{
		return IsInputMode && Input.GetMouseButtonDown(iButton);
	}

	public static bool GetMouseButtonUp(int iButton)
	{
		return IsInputMode && Input.GetMouseButtonUp(iButton);
	}
}

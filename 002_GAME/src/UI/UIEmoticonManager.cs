using UnityEngine;

/// <summary>
/// Emoticons hung over objects in the world (e.g. a rank mark over a character).
/// </summary>
public class UIEmoticonManager
{
	private UIEmoticonManager()
	{
	}

	/// <summary>
	/// Hangs the emoticon of a key under the root, above it by offset, scaled for text.
	/// </summary>
	public GameObject MakeEmoticon(Transform root, string key, float height, float width, float offset, Vector3 textScale)
	{
		GameObject emoticon = new GameObject(key);
		emoticon.transform.parent = root;
		emoticon.transform.localPosition = new Vector3(0f, height + offset, 0f);
		emoticon.transform.localScale = textScale;
		return emoticon;
	}
}

using UnityEngine;

/// <summary>
/// The game's resource loads: a data file as a TextAsset, anything else (textures) as the
/// engine's blank art; LoadClone gives a new instance of a prefab.
/// </summary>
public static class CResources
{
	public static Object Load(string strPath)
	{
		Object kAsset = Resources.Load(strPath);
		if (kAsset != null)
		{
			return kAsset;
		}
		return Resources.Load(strPath, typeof(Texture2D));
	}

	public static Object LoadClone(string strPath)
	{
		Object kPrefab = Resources.Load(strPath, typeof(GameObject));
		return kPrefab == null ? null : Object.Instantiate(kPrefab);
	}
}

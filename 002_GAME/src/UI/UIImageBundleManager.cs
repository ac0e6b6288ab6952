using System.Collections.Generic;
using TsBundle;
using UnityEngine;
using UnityForms;

/// <summary>
/// Textures the UI loads from bundles (backgrounds, character pictures), kept by key until deleted.
/// </summary>
public class UIImageBundleManager
{
	public delegate void BundleImageCallback(WWWItem item, object param);

	private Dictionary<string, Texture2D> m_Textures = new Dictionary<string, Texture2D>();

	private UIImageBundleManager()
	{
	}

	public Texture2D GetTexture(string key)
	{
		Texture2D texture;
		if (key != null && this.m_Textures.TryGetValue(key, out texture))
		{
			return texture;
		}
		return null;
	}

	public void AddTexture(string key, Texture2D texture)
	{
		this.m_Textures[key] = texture;
	}

	public void DeleteTexture(string key)
	{
		this.m_Textures.Remove(key);
	}

	public void DeleteTexture()
	{
		this.m_Textures.Clear();
	}

	/// <summary>
	/// Loads the bundle of a UI picture; the callback gets the downloaded item and the path as its
	/// param (callers store the texture under that path).
	/// </summary>
	public void RequestBundleImage(string path, BundleImageCallback callback)
	{
		this.Request(path + NrTSingleton<UIDataManager>.Instance.AddFilePath, path, callback);
	}

	/// <summary>
	/// Loads a character picture of a kind (portrait, small...) by its image key.
	/// </summary>
	public void RequestCharImage(string imageKey, eCharImageType type, BundleImageCallback callback)
	{
		this.Request(string.Format("UI/Soldier/{0}/{1}{2}", type, imageKey, NrTSingleton<UIDataManager>.Instance.AddFilePath), imageKey, callback);
	}

	private void Request(string bundlePath, object param, BundleImageCallback callback)
	{
		WWWItem item = Holder.TryGetOrCreateBundle(bundlePath, Option.IndependentFromStageStackName);
		item.SetItemType(ItemType.Texture);
		item.SetCallback(delegate(WWWItem done, object obj)
		{
			if (callback != null)
			{
				callback(done, obj);
			}
		}, param);
		TsImmortal.bundleService.RequestDownloadCoroutine(item, DownGroup.UI, false);
	}
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TsBundle
{
	// Callers hand in methods taking a WWWItem or an IDownloadedItem; both bind to this.
	public delegate void PostProcPerItem(WWWItem wItem, object obj);

	// How the caller wants the asset handled; names kept as the callers use them.
	public enum ItemType
	{
		ASSET,
		ASSETBUNDLE,
		ASSET_BUNDLE,
		Bundle,
		EFFECT,
		ENUM_UNITY_ASSET,
		GameObject,
		ITEMTYPE_FX,
		MAIN,
		MAIN_ASSET,
		NGUI_ASSET,
		NON_ARCHIVED,
		PREFAB,
		Texture,
		USER_GAMEOBJ,
		__WWW_ASSET
	}

	// The download queue a request goes into; names kept as the callers use them.
	public enum DownGroup
	{
		NONE,
		DEFAULT,
		A,
		DialogBody,
		DonwloadTypeLowBackgroundSerial,
		FORM,
		GROUP_UI,
		Low,
		MAIN,
		NON_PENDING,
		RES,
		RUNTIME,
		SOLO,
		UI,
		View,
		_64x32
	}

	public enum Protocol
	{
		HTTP = 0,
		LOCAL = 1,
		FILE = 2
	}

	public interface IDownloadedItem
	{
		Object mainAsset { get; }
		bool isCanceled { get; }
		string assetPath { get; }
		bool canAccessAssetBundle { get; }
		AssetBundle GetSafeBundle();
	}

	/// <summary>
	/// One asset to download. Its download completes on a later frame: the asset is the file under
	/// Resources when there is one, otherwise a blank placeholder (a texture for texture requests,
	/// a GameObject for anything else).
	/// </summary>
	public class WWWItem : IDownloadedItem
	{
		private readonly string m_strAssetPath;
		private readonly string m_strStackName;
		private ItemType m_eItemType = ItemType.ASSET;
		private PostProcPerItem m_kCallback;
		private object m_kCallbackParam;
		private AssetBundle m_kBundle;
		private bool m_bCanceled;

		public WWWItem(string strAssetPath, string strStackName)
		{
			m_strAssetPath = strAssetPath;
			m_strStackName = strStackName;
		}

		public string assetPath
		{
			get { return m_strAssetPath; }
		}

		public string stackName
		{
			get { return m_strStackName; }
		}

		public bool isCanceled
		{
			get { return m_bCanceled; }
		}

		public bool canAccessAssetBundle
		{
			get { return m_kBundle != null && !m_bCanceled; }
		}

		public Object mainAsset
		{
			get { return m_kBundle == null ? null : m_kBundle.mainAsset; }
		}

		public AssetBundle GetSafeBundle()
		{
			return m_bCanceled ? null : m_kBundle;
		}

		public void SetItemType(ItemType eItemType)
		{
			m_eItemType = eItemType;
		}

		public void SetCallback(PostProcPerItem kCallback, object kParam = null)
		{
			m_kCallback = kCallback;
			m_kCallbackParam = kParam;
		}

		/// <summary>Completes the download, then runs the callback and parameter set when it was asked for.</summary>
		internal IEnumerator Download()
		{
			PostProcPerItem kCallback = m_kCallback;
			object kParam = m_kCallbackParam;
			yield return null;
			if (m_kBundle == null)
			{
				m_kBundle = new AssetBundle(LoadAsset());
			}
			if (kCallback != null)
			{
				kCallback(this, kParam);
			}
		}

		private Object LoadAsset()
		{
			string strPath = m_strAssetPath;
			if (!string.IsNullOrEmpty(Option.extAsset) && strPath.EndsWith(Option.extAsset))
			{
				strPath = strPath.Substring(0, strPath.Length - Option.extAsset.Length);
			}
			Object kAsset = Resources.Load(strPath);
			if (kAsset != null)
			{
				return kAsset;
			}
			return Resources.Load(strPath, IsTexture() ? typeof(Texture2D) : typeof(UnityEngine.GameObject));
		}

		private bool IsTexture()
		{
			switch (m_eItemType)
			{
			case ItemType.Texture:
				return true;
			case ItemType.GameObject:
			case ItemType.EFFECT:
			case ItemType.ITEMTYPE_FX:
			case ItemType.PREFAB:
			case ItemType.USER_GAMEOBJ:
				return false;
			}
			string strLower = m_strAssetPath.ToLowerInvariant();
			return !(strLower.Contains("effect") || strLower.Contains("fx_") || strLower.Contains("char/") || strLower.Contains("prefab"));
		}
	}

	/// <summary>The items asked for so far, one per asset path.</summary>
	public static class Holder
	{
		private static readonly Dictionary<string, WWWItem> s_kItems = new Dictionary<string, WWWItem>();

		public static WWWItem TryGetOrCreateBundle(string strAssetPath, string strStackName)
		{
			WWWItem kItem;
			if (!s_kItems.TryGetValue(strAssetPath, out kItem))
			{
				kItem = new WWWItem(strAssetPath, strStackName);
				s_kItems.Add(strAssetPath, kItem);
			}
			return kItem;
		}

		/// <summary>Forgets the items of one stack (their assets are freed with them).</summary>
		public static void RemoveStack(string strStackName)
		{
			List<string> kRemove = new List<string>();
			foreach (KeyValuePair<string, WWWItem> kPair in s_kItems)
			{
				if (kPair.Value.stackName == strStackName)
				{
					kRemove.Add(kPair.Key);
				}
			}
			foreach (string strKey in kRemove)
			{
				s_kItems.Remove(strKey);
			}
		}
	}

	public static class Option
	{
		public static string extAsset = ".assetbundle";
		public static string IndependentFromStageStackName = "IndependentFromStage";

		private static readonly Dictionary<Protocol, string> s_kRootPaths = new Dictionary<Protocol, string>();

		public static string GetProtocolRootPath(Protocol eProtocol)
		{
			string strPath;
			if (s_kRootPaths.TryGetValue(eProtocol, out strPath))
			{
				return strPath;
			}
			switch (eProtocol)
			{
			case Protocol.HTTP:
				return string.Format("http://{0}/", NrTSingleton<NrGlobalReference>.Instance.GetCurrentServiceAreaInfo().szOriginalDataCDNPath);
			case Protocol.LOCAL:
				return NrTSingleton<NrGlobalReference>.Instance.basePath + "/";
			default:
				return Application.persistentDataPath + "/";
			}
		}

		public static void SetProtocolRootPath(Protocol eProtocol, string strPath)
		{
			s_kRootPaths[eProtocol] = strPath;
		}
	}

	/// <summary>The download service: each request runs as a coroutine that completes on a later frame, as a download does.</summary>
	public class Service
	{
		private class Runner : MonoBehaviour
		{
		}

		private Runner m_kRunner;

		public void RequestDownloadCoroutine(WWWItem kItem)
		{
			RequestDownloadCoroutine(kItem, DownGroup.DEFAULT, true);
		}

		public void RequestDownloadCoroutine(WWWItem kItem, DownGroup eGroup, bool bUnloadAfterPostProcess)
		{
			if (m_kRunner == null)
			{
				GameObject go = new GameObject("TsBundle.Service");
				Object.DontDestroyOnLoad(go);
				m_kRunner = go.AddComponent<Runner>();
			}
			m_kRunner.StartCoroutine(kItem.Download());
		}
	}
}

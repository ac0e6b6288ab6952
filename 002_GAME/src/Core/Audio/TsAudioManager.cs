using UnityEngine;

/// <summary>
/// The sound clips by category/group/name. A request completes at once with a blank clip item and
/// runs its callback; nothing is heard.
/// </summary>
public class TsAudioContainer
{
	private bool m_bDownloadComplete;

	public bool IsDownloadComplete
	{
		get { return m_bDownloadComplete; }
	}

	/// <summary>Reads the clip list; after it the container can hand out clips.</summary>
	public void LoadXML()
	{
		m_bDownloadComplete = true;
	}

	public void RequestAudioClip(string strCategory, string strGroup, string strName, TsBundle.PostProcPerItem kCallback)
	{
		RequestAudioClip(strCategory, strGroup, strName, kCallback, NkBundleCallBack.AudioBundleStackName, false);
	}

	public void RequestAudioClip(string strCategory, string strGroup, string strName, TsBundle.PostProcPerItem kCallback, string strStackName, bool bDontUnload)
	{
		string strPath = string.Format("Audio/{0}/{1}/{2}", strCategory, strGroup, strName);
		if (string.IsNullOrEmpty(strStackName))
		{
			strStackName = NkBundleCallBack.AudioBundleStackName;
		}
		TsBundle.WWWItem kItem = TsBundle.Holder.TryGetOrCreateBundle(strPath + TsBundle.Option.extAsset, strStackName);
		kItem.SetItemType(TsBundle.ItemType.ASSET);
		kItem.SetCallback(kCallback, strPath);
		TsImmortal.bundleService.RequestDownloadCoroutine(kItem, TsBundle.DownGroup.DEFAULT, !bDontUnload);
	}
}

public class TsAudioManager : NrTSingleton<TsAudioManager>
{
	public const string MINI_SOUND = "MiniSound";

	private readonly TsAudioContainer m_kContainer = new TsAudioContainer();

	private TsAudioManager()
	{
		m_kContainer.LoadXML();
	}

	public static TsAudioContainer Container
	{
		get { return Instance.AudioContainer; }
	}

	public TsAudioContainer AudioContainer
	{
		get { return m_kContainer; }
	}
}

/// <summary>Callbacks for downloaded clips.</summary>
public static class NrAudioClipDownloaded
{
	/// <summary>Plays the clip as soon as it is there (a one-shot object under BugFixAudio.PlayOnceRoot).</summary>
	public static void OnEventAudioClipDownloadedImmedatePlay(TsBundle.IDownloadedItem wItem, object obj)
	{
		if (wItem == null || wItem.isCanceled)
		{
			return;
		}
		GameObject goSound = new GameObject(wItem.assetPath);
		goSound.transform.parent = BugFixAudio.PlayOnceRoot.transform;
		Object.Destroy(goSound);
	}
}

public static class NrSound
{
	public static void ImmedatePlay(string strCategory, string strGroup, string strName)
	{
		ImmedatePlay(strCategory, strGroup, strName, false);
	}

	public static void ImmedatePlay(string strCategory, string strGroup, string strName, bool bDontUnload)
	{
		TsAudioManager.Container.RequestAudioClip(strCategory, strGroup, strName, NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay, NkBundleCallBack.AudioBundleStackName, bDontUnload);
	}
}

/// <summary>The parent of the one-shot sound objects, so a dialog can stop them all at once.</summary>
public static class BugFixAudio
{
	private static GameObject s_goPlayOnceRoot;

	public static GameObject PlayOnceRoot
	{
		get
		{
			if (s_goPlayOnceRoot == null)
			{
				s_goPlayOnceRoot = new GameObject("PlayOnceRoot");
			}
			return s_goPlayOnceRoot;
		}
	}
}

/// <summary>A sound carried by a UI effect object; Play starts it.</summary>
public class TsAudioAdapterUI : MonoBehaviour
{
	public string m_strCategory = "UI_SFX";
	public string m_strGroup = string.Empty;
	public string m_strName = string.Empty;

	public void Play()
	{
		NrSound.ImmedatePlay(m_strCategory, m_strGroup, m_strName);
	}
}

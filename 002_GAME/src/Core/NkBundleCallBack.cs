/// <summary>
/// Requests assets into named stacks and clears a stack at once. RequestBundleCallBackRunTime wraps
/// the caller's ref-taking callback in the item's own callback, so the downloaded item and the
/// parameter given at request time reach it together.
/// </summary>
public class NkBundleParam
{
	public delegate void funcParamBundleCallBack(ref TsBundle.IDownloadedItem bundle, object paramobj);
}

/// <summary>Asset requests by stack: each stack (UI, characters, NPCs, sounds, effects) can be dropped at once.</summary>
public class NkBundleCallBack : NrTSingleton<NkBundleCallBack>
{
	public static string UIBundleStackName = "UIBundleStack";
	public static string BattlePreLoadingChar = "BattlePreLoadingChar";
	public static string NPCBundleStackName = "NPCBundleStack";
	public static string AudioBundleStackName = "AudioBundleStack";
	public static string EffectBundleStackName = "EffectBundleStack";

	private NkBundleCallBack()
	{
	}

	/// <summary>Requests the asset now; the callback gets the item with the given parameter.</summary>
	public void RequestBundleCallBackRunTime(string strPath, string strStackName, NkBundleParam.funcParamBundleCallBack kCallback, object kParam, bool bUnloadAfterPostProcess = true)
	{
		TsBundle.WWWItem kItem = TsBundle.Holder.TryGetOrCreateBundle(strPath + TsBundle.Option.extAsset, strStackName);
		kItem.SetItemType(TsBundle.ItemType.ASSET);
		kItem.SetCallback(delegate(TsBundle.WWWItem wItem, object obj)
		{
			// The item is copied into a local so it can go by ref; a callee that replaces it
			// changes only this local, and a null kCallback leaves the download with nothing to
			// call.
			TsBundle.IDownloadedItem kDownloaded = wItem;
			if (kCallback != null)
			{
				kCallback(ref kDownloaded, obj);
			}
		}, kParam);
		TsImmortal.bundleService.RequestDownloadCoroutine(kItem, TsBundle.DownGroup.RUNTIME, bUnloadAfterPostProcess);
	}

	public void ClearAudioBundleStack()
	{
		// AudioBundleStackName is also the default stack of TsAudioContainer's clip requests.
		TsBundle.Holder.RemoveStack(AudioBundleStackName);
	}

	public void ClearEffectBundleStack()
	{
		TsBundle.Holder.RemoveStack(EffectBundleStackName);
	}
}

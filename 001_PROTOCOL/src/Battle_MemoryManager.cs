/*
 * Checks app and virtual memory during battle against two tiers of thresholds that are chosen
 * once, from device RAM, when the singleton is built. Going past the lower tier flushes textures,
 * audio and effect bundles. Going past the higher tier also disables new effects, posts a notice
 * and sets IsBattleMemoryMNG, so the notice is shown only once until init clears the flag.
 * SettingBack turns effects back on.
 */
using UnityEngine;

public class Battle_MemoryManager : NrTSingleton<Battle_MemoryManager>
{
	public bool IsBattleMemoryMNG;

	private long MAX_MEMORY_SIZE;

	private long LIMIT_MEMORY_SIZE;

	private long MAX_VIRTUAL_MEMORY_SIZE;

	private long LIMIT_VIRTUAL_MEMORY_SIZE;

	private Battle_MemoryManager()
	{
		int num = SystemInfo.systemMemorySize;
		// Devices reporting under 1050 get limits half the size of those used otherwise.
		if (num < 1050)
		{
			this.MAX_MEMORY_SIZE = 400L;
			this.LIMIT_MEMORY_SIZE = 440L;
			this.MAX_VIRTUAL_MEMORY_SIZE = 1500L;
			this.LIMIT_VIRTUAL_MEMORY_SIZE = 1600L;
		}
		else
		{
			this.MAX_MEMORY_SIZE = 800L;
			this.LIMIT_MEMORY_SIZE = 880L;
			this.MAX_VIRTUAL_MEMORY_SIZE = 3000L;
			this.LIMIT_VIRTUAL_MEMORY_SIZE = 3200L;
		}
	}

	public void init()
	{
		this.IsBattleMemoryMNG = false;
	}

	public void AllCleanUp()
	{
		Debug.Log("Battle - memory stack - All Clean !!");
		NrTSingleton<UIImageBundleManager>.Instance.DeleteTexture();
		NrTSingleton<NkBundleCallBack>.Instance.ClearAudioBundleStack();
		NrTSingleton<NkBundleCallBack>.Instance.ClearEffectBundleStack();
		NrTSingleton<NrMainSystem>.Instance.CleanUpImmediate();
	}

	public void CheckMemory()
	{
		if (NrTSingleton<NrMainSystem>.Instance.AppMemory > this.MAX_MEMORY_SIZE || NrTSingleton<NrPlatform>.Instance.GetVirtualMemory() > this.MAX_VIRTUAL_MEMORY_SIZE)
		{
			this.AllCleanUp();
		}
		// This runs even when cleanup just ran, so both tiers can act in one call.
		if (NrTSingleton<NrMainSystem>.Instance.AppMemory > this.LIMIT_MEMORY_SIZE || NrTSingleton<NrPlatform>.Instance.GetVirtualMemory() > this.LIMIT_VIRTUAL_MEMORY_SIZE)
		{
			if (this.IsBattleMemoryMNG)
			{
				return;
			}
			if (!NrTSingleton<NkEffectManager>.Instance.DontMakeEffect)
			{
				NrTSingleton<NkEffectManager>.Instance.DontMakeEffect = true;
			}
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("884"), SYSTEM_MESSAGE_TYPE.LOBBY_MSG);
			Debug.Log("Battle - memory setting - Low");
			this.IsBattleMemoryMNG = true;
		}
	}

	public void SettingBack()
	{
		// IsBattleMemoryMNG stays set; only init clears it.
		NrTSingleton<NkEffectManager>.Instance.DontMakeEffect = false;
	}
}

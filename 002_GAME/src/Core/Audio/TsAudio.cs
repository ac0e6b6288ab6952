using System.Collections.Generic;

/// <summary>
/// Mute and volume state per kind of sound. Nothing is heard on this host; the state is kept so
/// mute/restore pairs behave as in the game.
/// </summary>
public static class TsAudio
{
	private static readonly HashSet<EAudioType> s_kMuted = new HashSet<EAudioType>();
	private static readonly HashSet<EAudioType> s_kDisabledDownload = new HashSet<EAudioType>();
	private static readonly Stack<HashSet<EAudioType>> s_kStored = new Stack<HashSet<EAudioType>>();

	public static void SetMuteAudioType(EAudioType eType, bool bMute)
	{
		if (bMute)
		{
			s_kMuted.Add(eType);
		}
		else
		{
			s_kMuted.Remove(eType);
		}
	}

	/// <summary>Mutes (or unmutes) every kind except the one given.</summary>
	public static void SetExceptMuteAllAudio(EAudioType eExcept, bool bMute)
	{
		foreach (EAudioType eType in System.Enum.GetValues(typeof(EAudioType)))
		{
			if (eType != eExcept)
			{
				SetMuteAudioType(eType, bMute);
			}
		}
	}

	public static void StoreMuteAllAudio()
	{
		s_kStored.Push(new HashSet<EAudioType>(s_kMuted));
	}

	public static void RestoreMuteAllAudio()
	{
		if (s_kStored.Count > 0)
		{
			s_kMuted.Clear();
			s_kMuted.UnionWith(s_kStored.Pop());
		}
	}

	public static void SetDisableDownloadAudio(EAudioType eType, bool bDisable)
	{
		if (bDisable)
		{
			s_kDisabledDownload.Add(eType);
		}
		else
		{
			s_kDisabledDownload.Remove(eType);
		}
	}

	// The playing sources would take the new mute/volume state here; no source plays on this host.
	public static void RefreshMuteAudio(EAudioType eType)
	{
	}

	public static void RefreshAllMuteAudio()
	{
	}

	public static void RefreshAllAudioVolumes()
	{
	}
}

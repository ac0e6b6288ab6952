/*
 * Looks up the arena point row for a win count, keyed by the count's decimal text, and returns a
 * new object holding only its ADDPOINT and WINCOUNT.
 */
using UnityEngine;
using TsLibs;

internal class NrArenaResultManager : NrTSingleton<NrArenaResultManager>
{
	private NrArenaResultManager()
	{

	}

	public TABLE_ARENA_POINT_DATA GetArenaPoint(int WinCount)
	{
		TABLE_ARENA_POINT_DATA kData = NrTSingleton<NrBaseTableManager>.Instance.GetArenaPointInfo(WinCount.ToString());

		if (kData == null)
		{
			Debug.Log("Nullptr : NrArenaResultManager(GetArenaResultData)");
			return null;
		}

		return new TABLE_ARENA_POINT_DATA { ADDPOINT = kData.ADDPOINT, WINCOUNT = kData.WINCOUNT };
	}
}

using System.Collections;
using Teldetec.Framework.Stage;

/// <summary>
/// The maps of the map table: each map's unique (as the server names it), index (as the tables
/// name it) and name, and whether a stage's map is in the table.
/// </summary>
public class MapManager
{
	private MapManager()
	{
	}

	private static MAP_INFO GetMapInfoFromUnique(int iMapUnique)
	{
		ICollection kRows = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<MAP_INFO>();
		if (kRows == null)
		{
			return null;
		}
		foreach (MAP_INFO kInfo in kRows)
		{
			if (kInfo.MAP_UNIQUE == iMapUnique)
			{
				return kInfo;
			}
		}
		return null;
	}

	/// <summary>-1 for an unknown unique.</summary>
	public int GetMapIndexFromUnique(int iMapUnique)
	{
		MAP_INFO kInfo = GetMapInfoFromUnique(iMapUnique);
		return (kInfo == null) ? -1 : kInfo.MAP_IDX;
	}

	/// <summary>Empty for an unknown map.</summary>
	public string GetMapName(int iMapIndex)
	{
		MAP_INFO kInfo = NrTSingleton<NrBaseTableManager>.Instance.GetMapInfo(iMapIndex.ToString());
		return (kInfo == null) ? string.Empty : NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(kInfo.TEXTKEY);
	}

	public string GetMapNameFromUnique(int iMapUnique)
	{
		MAP_INFO kInfo = GetMapInfoFromUnique(iMapUnique);
		return (kInfo == null) ? string.Empty : NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(kInfo.TEXTKEY);
	}

	/// <summary>
	/// The stage may load the map's resources; false when the map table has no such map.
	/// </summary>
	public bool LoadCurrentMapResource(int iMapIndex, AStage kStage)
	{
		if (NrTSingleton<NrBaseTableManager>.Instance.GetMapInfo(iMapIndex.ToString()) == null)
		{
			return false;
		}
		return true;
	}

	/// <summary>A special map loaded for a stage (the wedding room) is dropped: nothing is kept of it.</summary>
	public void ClearExtraMapInfo()
	{
	}
}

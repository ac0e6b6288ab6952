using System.Collections;
using Teldetec.Framework.Stage;

/// <summary>
/// The maps of the map table: each map's unique (as the server names it), index (as the tables
/// name it) and name; and the map whose resources are loaded now, which may be a special map (the
/// wedding room) that is dropped again afterwards.
/// </summary>
public class MapManager
{
	private int m_iCurrentMapIndex = -1;
	private bool m_bExtraMap = false;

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
	/// Makes the map the one whose resources the stage loads; false when the map table has no such
	/// map. The map counts as extra until ClearExtraMapInfo.
	/// </summary>
	public bool LoadCurrentMapResource(int iMapIndex, AStage kStage)
	{
		if (NrTSingleton<NrBaseTableManager>.Instance.GetMapInfo(iMapIndex.ToString()) == null)
		{
			return false;
		}
		m_iCurrentMapIndex = iMapIndex;
		m_bExtraMap = true;
		return true;
	}

	/// <summary>Forgets a special map loaded for a stage.</summary>
	public void ClearExtraMapInfo()
	{
		if (m_bExtraMap)
		{
			m_iCurrentMapIndex = -1;
			m_bExtraMap = false;
		}
	}
}

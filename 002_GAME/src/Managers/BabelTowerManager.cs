using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The tower's floor data (by floor, sub floor and floor type), its hidden bosses (by stage) and
/// the guild boss floors, as the tower tables filed them.
/// </summary>
public class BabelTowerManager
{
	private short m_i16EnterFloorType;
	private short m_i16EnterFloor;
	private short m_i16EnterSubFloor;

	private BabelTowerManager()
	{
	}

	public BABELTOWER_DATA GetBabelTowerData(short i16Floor, short i16SubFloor, short i16FloorType)
	{
		ICollection kRows = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<BABELTOWER_DATA>();
		if (kRows == null)
		{
			return null;
		}
		foreach (BABELTOWER_DATA kData in kRows)
		{
			if (kData.m_nFloor == i16Floor && kData.m_nSubFloor == i16SubFloor && kData.m_nFloorType == i16FloorType)
			{
				return kData;
			}
		}
		return null;
	}

	/// <summary>The hidden boss of a hidden stage, or null.</summary>
	public BABEL_HIDDENBOSS GetBabelTowerHiddenData(short i16HiddenStage)
	{
		return GetBabelTowerHiddenListData().Find(x => x.i16HiddenStage == i16HiddenStage);
	}

	/// <summary>Every hidden boss, lowest stage first.</summary>
	public List<BABEL_HIDDENBOSS> GetBabelTowerHiddenListData()
	{
		List<BABEL_HIDDENBOSS> lstHidden = new List<BABEL_HIDDENBOSS>();
		ICollection kRows = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<BABEL_HIDDENBOSS>();
		if (kRows != null)
		{
			foreach (BABEL_HIDDENBOSS kData in kRows)
			{
				lstHidden.Add(kData);
			}
		}
		lstHidden.Sort((a, b) => a.i16HiddenStage.CompareTo(b.i16HiddenStage));
		return lstHidden;
	}

	public BABEL_GUILDBOSS GetBabelGuildBossinfo(short i16Floor)
	{
		ICollection kRows = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<BABEL_GUILDBOSS>();
		if (kRows == null)
		{
			return null;
		}
		foreach (BABEL_GUILDBOSS kData in kRows)
		{
			if (kData.m_nFloor == i16Floor)
			{
				return kData;
			}
		}
		return null;
	}

	/// <summary>Whether the player has the activity points the floor takes.</summary>
	public bool IsEnableBattleUseActivityPoint(short i16Floor, short i16SubFloor, short i16FloorType)
	{
		BABELTOWER_DATA kData = GetBabelTowerData(i16Floor, i16SubFloor, i16FloorType);
		if (kData == null)
		{
			return false;
		}
		return NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.IsEnableBattleUseActivityPoint(kData.m_nWillSpend);
	}

	/// <summary>The tower stage last entered (its lobby answer); the main window opens on it.</summary>
	public void SetEnterBabelTowerInfo(short i16FloorType, short i16Floor, short i16SubFloor)
	{
		m_i16EnterFloorType = i16FloorType;
		m_i16EnterFloor = i16Floor;
		m_i16EnterSubFloor = i16SubFloor;
	}

	/// <summary>0 until a tower stage was entered.</summary>
	public short GetEnterFloorType()	{ return m_i16EnterFloorType; }
	public short GetEnterFloor()		{ return m_i16EnterFloor; }
	public short GetEnterSubFloor()		{ return m_i16EnterSubFloor; }
}

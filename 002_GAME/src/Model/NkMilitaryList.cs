/*
 * Keeps the own soldiers' groups sent to mines, expeditions and kings war, MAX_MILITARY of each
 * kind, in arrays indexed directly by group unique. Every group object is made once in the
 * constructor and only reset by Init, so a group reference handed out stays the same object across
 * resets. A group's soldiers come either one at a time through AddSoldier or all at once from the
 * ready list through SetSolCount, which keeps the soldiers whose position type matches the
 * subclass and whose military unique matches the group. Lookups give null for a unique outside
 * 1..MAX_MILITARY, and the plain Get methods also give null for a group with neither soldiers nor
 * a legion.
 */
using System.Collections.Generic;

/// <summary>
/// A military group of the own soldiers sent out (mine, expedition or kings war): its unique,
/// state and the soldiers in it.
/// </summary>
public abstract class NkMilitaryInfo
{
	/// <summary>
	/// The group's number, 1..MAX_MILITARY as NkMilitaryList makes them; SetSolCount compares it
	/// with each soldier's military unique.
	/// </summary>
	protected byte m_ui8MilitaryUnique;
	protected long m_i64LegionID;
	/// <summary>
	/// Kept equal to m_kSolList.Count by AddSoldier and SetSolCount; IsValid reads this count
	/// rather than the list.
	/// </summary>
	protected int m_i32SolCount;
	protected List<NkSoldierInfo> m_kSolList = new List<NkSoldierInfo>();

	public NkMilitaryInfo(byte ui8MilitaryUnique)
	{
		m_ui8MilitaryUnique = ui8MilitaryUnique;
	}

	/// <summary>
	/// The soldier position type of this kind of group; the subclasses return 2, 6 and 8, the same
	/// values NkSoldierInfo.IsMilitarySolPosType tests.
	/// </summary>
	protected abstract byte GetSolPosType();

	public void Init()
	{
		m_i64LegionID = 0L;
		m_i32SolCount = 0;
		m_kSolList.Clear();
	}

	public bool IsValid()
	{
		// A group that has a legion ID but no soldiers yet still counts as valid.
		return m_i32SolCount > 0 || m_i64LegionID > 0L;
	}

	public void AddSoldier(NkSoldierInfo kSolInfo)
	{
		// Null is ignored, and so is the same object given a second time.
		if (kSolInfo == null || m_kSolList.Contains(kSolInfo))
			return;
		m_kSolList.Add(kSolInfo);
		m_i32SolCount = m_kSolList.Count;
	}

	/// <summary>
	/// Recounts the group from the ready list: the soldiers whose position is this group.
	/// </summary>
	public void SetSolCount()
	{
		// The list is rebuilt rather than merged, so a soldier added earlier by AddSoldier that no
		// longer matches is dropped here.
		m_kSolList.Clear();
		foreach (NkSoldierInfo kSolInfo in NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList().GetList().Values)
		{
			// Both values must match: a soldier with position type 2 and military unique 3 lands
			// only in mine group 3, never in expedition group 3.
			if (kSolInfo.GetSolPosType() == GetSolPosType() && kSolInfo.GetMilitaryUnique() == m_ui8MilitaryUnique)
				m_kSolList.Add(kSolInfo);
		}
		m_i32SolCount = m_kSolList.Count;
	}

	public void SetMilitaryLegionID(long i64LegionID)
	{
		m_i64LegionID = i64LegionID;
	}

	public void SetMilitaryLegionActionID(long i64LegionActionID)
	{
	}

	public void SetMilitaryStatus(int i32Status)
	{
	}
}

public class NkMineMilitaryInfo : NkMilitaryInfo
{
	public NkMineMilitaryInfo(byte ui8MilitaryUnique) : base(ui8MilitaryUnique) { }
	protected override byte GetSolPosType() { return 2; }
}

public class NkExpeditionMilitaryInfo : NkMilitaryInfo
{
	public NkExpeditionMilitaryInfo(byte ui8MilitaryUnique) : base(ui8MilitaryUnique) { }
	protected override byte GetSolPosType() { return 6; }
}

public class NkKingsWarMilitaryInfo : NkMilitaryInfo
{
	public NkKingsWarMilitaryInfo(byte ui8MilitaryUnique) : base(ui8MilitaryUnique) { }
	protected override byte GetSolPosType() { return 8; }
}

/// <summary>
/// The own military groups, MAX_MILITARY of each kind by unique (1..MAX_MILITARY). A group counts
/// as known (Get...) once it holds soldiers or a legion; Get Valid... hands out any group in range.
/// </summary>
public class NkMilitaryList
{
	public const int MAX_MILITARY = 10;

	/// <summary>
	/// One slot longer than MAX_MILITARY so a unique indexes the array directly; slot 0 stays null
	/// and InRange keeps every lookup off it.
	/// </summary>
	private NkMineMilitaryInfo[] m_kMine = new NkMineMilitaryInfo[MAX_MILITARY + 1];
	private NkExpeditionMilitaryInfo[] m_kExpedition = new NkExpeditionMilitaryInfo[MAX_MILITARY + 1];
	private NkKingsWarMilitaryInfo[] m_kKingsWar = new NkKingsWarMilitaryInfo[MAX_MILITARY + 1];

	public NkMilitaryList()
	{
		for (int i = 1; i <= MAX_MILITARY; i++)
		{
			m_kMine[i] = new NkMineMilitaryInfo((byte)i);
			m_kExpedition[i] = new NkExpeditionMilitaryInfo((byte)i);
			m_kKingsWar[i] = new NkKingsWarMilitaryInfo((byte)i);
		}
	}

	public void Init()
	{
		// Only clears each group; the group objects themselves stay.
		for (int i = 1; i <= MAX_MILITARY; i++)
		{
			m_kMine[i].Init();
			m_kExpedition[i].Init();
			m_kKingsWar[i].Init();
		}
	}

	private static bool InRange(int nUnique)
	{
		return nUnique >= 1 && nUnique <= MAX_MILITARY;
	}

	/// <summary>
	/// Gives the group even when it is empty, so a caller can fill it before it becomes valid.
	/// </summary>
	public NkMineMilitaryInfo GetValidMineMilitaryInfo(int nUnique)
	{
		return InRange(nUnique) ? m_kMine[nUnique] : null;
	}

	public NkExpeditionMilitaryInfo GetValidExpeditionMilitaryInfo(int nUnique)
	{
		return InRange(nUnique) ? m_kExpedition[nUnique] : null;
	}

	public NkMineMilitaryInfo GetMineMilitaryInfo(int nUnique)
	{
		NkMineMilitaryInfo kInfo = GetValidMineMilitaryInfo(nUnique);
		return (kInfo != null && kInfo.IsValid()) ? kInfo : null;
	}

	public NkExpeditionMilitaryInfo GetExpeditionMilitaryInfo(int nUnique)
	{
		NkExpeditionMilitaryInfo kInfo = GetValidExpeditionMilitaryInfo(nUnique);
		return (kInfo != null && kInfo.IsValid()) ? kInfo : null;
	}

	public NkKingsWarMilitaryInfo GetKingsWarMilitaryInfo(int nUnique)
	{
		// Kings war groups have no Valid accessor, so the range check is done here directly.
		NkKingsWarMilitaryInfo kInfo = InRange(nUnique) ? m_kKingsWar[nUnique] : null;
		return (kInfo != null && kInfo.IsValid()) ? kInfo : null;
	}

	/// <summary>
	/// kInfo is used without a null check, so the caller must pass a group from one of the lookups
	/// above.
	/// </summary>
	public void AddMineMilitarySoldier(NkMineMilitaryInfo kInfo, ref NkSoldierInfo kSolInfo)
	{
		kInfo.AddSoldier(kSolInfo);
	}

	public void AddExpeditionMilitarySoldier(NkExpeditionMilitaryInfo kInfo, ref NkSoldierInfo kSolInfo)
	{
		kInfo.AddSoldier(kSolInfo);
	}

	public void AddKingsWarMilitarySoldier(NkKingsWarMilitaryInfo kInfo, ref NkSoldierInfo kSolInfo)
	{
		kInfo.AddSoldier(kSolInfo);
	}
}

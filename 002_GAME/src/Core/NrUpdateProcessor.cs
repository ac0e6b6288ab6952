/*
 * Keeps two sets of per-frame Action callbacks and runs them all on each Update: a flat list, then
 * lists grouped by an integer socket id. Adding a callback already in its list does nothing, so it
 * still runs once per frame. A socket's group is dropped when its last callback is removed.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Per-frame callbacks outside the stages (the network connections register here); NmMainFrameWork
/// runs them every frame. A dummy character's callback is kept under its socket id.
/// </summary>
public class NrUpdateProcessor : NrTSingleton<NrUpdateProcessor>
{
	private readonly List<Action> m_kUpdates = new List<Action>();
	private readonly Dictionary<int, List<Action>> m_kDummyCharUpdates = new Dictionary<int, List<Action>>();

	private NrUpdateProcessor()
	{
	}

	public void AddUpdate(Action kUpdate)
	{
		if (!m_kUpdates.Contains(kUpdate))
		{
			m_kUpdates.Add(kUpdate);
		}
	}

	public void DellUpdate(Action kUpdate)
	{
		m_kUpdates.Remove(kUpdate);
	}

	public void AddUpdateDummyChar(Action kUpdate, int iSocketID)
	{
		List<Action> kList;
		if (!m_kDummyCharUpdates.TryGetValue(iSocketID, out kList))
		{
			kList = new List<Action>();
			m_kDummyCharUpdates.Add(iSocketID, kList);
		}
		if (!kList.Contains(kUpdate))
		{
			kList.Add(kUpdate);
		}
	}

	public void DellUpdateDummyChar(Action kUpdate, int iSocketID)
	{
		List<Action> kList;
		if (m_kDummyCharUpdates.TryGetValue(iSocketID, out kList))
		{
			kList.Remove(kUpdate);
			if (kList.Count == 0)
			{
				m_kDummyCharUpdates.Remove(iSocketID);
			}
		}
	}

	public void Update()
	{
		// ToArray copies let a callback add or remove callbacks mid-pass; one removed during the
		// pass still runs this frame, and one added waits for the next.
		foreach (Action kUpdate in m_kUpdates.ToArray())
		{
			kUpdate();
		}
		foreach (List<Action> kList in new List<List<Action>>(m_kDummyCharUpdates.Values))
		{
			foreach (Action kUpdate in kList.ToArray())
			{
				kUpdate();
			}
		}
	}
}

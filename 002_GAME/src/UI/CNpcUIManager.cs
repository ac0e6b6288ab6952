using System.Collections.Generic;

/// <summary>
/// The NPCs whose talk is offered: an NPC's talk can be taken away (by its unique) until the
/// manager is initialized again.
/// </summary>
public class CNpcUIManager
{
	private HashSet<int> m_DeletedTalk = new HashSet<int>();

	private CNpcUIManager()
	{
	}

	public void Initialize()
	{
		this.m_DeletedTalk.Clear();
	}

	public void DeleteNPCTalk(int npcUnique)
	{
		this.m_DeletedTalk.Add(npcUnique);
	}
}

/*
 * Loads NPC auto-move rows and keeps them in a singleton manager. Each row becomes an NPCAUTOMOVE
 * registered by its char kind in two parallel stores: a list that keeps first-seen order and a
 * dictionary for lookups. Callers read the ordered list or resolve a char kind's text through
 * NrTextMgr.
 */
using UnityEngine;
using TsLibs;
using System;
using System.Collections.Generic;

//------------------------------------------
// class Table_NpcAutoMove
public class Table_NpcAutoMove : NrTableBase
{
	public Table_NpcAutoMove() : base( CDefinePath.NPCAUTOMOVE_URL )
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach(TsDataReader.Row dataRow in dr)
		{
			NPCAUTOMOVE npcAutoMoveData = new NPCAUTOMOVE();

			npcAutoMoveData.SetData(dataRow);

			NrTSingleton<NPCAUTOMOVE_Manager>.Instance.SetNpcAutoMoveData(npcAutoMoveData);
			
		}

		return true;
	}

};
public class NPCAUTOMOVE_Manager : NrTSingleton<NPCAUTOMOVE_Manager>
{
	private List<int> m_NpcAutoMoveList;
	private Dictionary<int, NPCAUTOMOVE> m_NpcAutoMoveDic;

	private NPCAUTOMOVE_Manager()
	{
		m_NpcAutoMoveList = new List<int>();
		m_NpcAutoMoveDic = new Dictionary <int, NPCAUTOMOVE>();
	}

	public bool SetNpcAutoMoveData(NPCAUTOMOVE NpcAutoMoveData)
	{
		if(m_NpcAutoMoveList == null)
			return false;

		// A repeated char kind is rejected with false, so the first row for it wins and the list
		// and dictionary stay in step.
		if(m_NpcAutoMoveList.Contains(NpcAutoMoveData.GetCharKind()))
			return false;

		m_NpcAutoMoveList.Add(NpcAutoMoveData.GetCharKind());
		m_NpcAutoMoveDic.Add(NpcAutoMoveData.GetCharKind(),NpcAutoMoveData);
		return true;
	}

	public List<int> GetNpcAutoMoveList()
	{
		if(m_NpcAutoMoveList == null)
			return null;

		return m_NpcAutoMoveList;

	}

	public string GetTextKey(int CHARKIND)
	{
		if(m_NpcAutoMoveDic.ContainsKey(CHARKIND))
		{
			return NrTSingleton<NrTextMgr>.Instance.GetTextFromCharInfo(m_NpcAutoMoveDic[CHARKIND].TextKey);
			
		}

		// Unknown char kinds give an empty string rather than throwing.
		return string.Empty;
	}
}

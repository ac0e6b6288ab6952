using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class NpcTalkUI_DLG : Form
{
	private string m_TalkText;

	private int m_NpcID0;

	private int m_NpcID1;

	private IUIObject m_BtnClickNext;

	private E_NPC_TALK_STEP m_Step;

	public int NPCCharUnique;

	public void Clear()
	{
	}

	public void SetTalkText(string talkText)
	{
		this.m_TalkText = talkText;
	}

	public void SetNpcID(int npcID0, int npcID1)
	{
		this.m_NpcID0 = npcID0;
		this.m_NpcID1 = npcID1;
	}

	public void BtnClickNext(IUIObject btnClickNext)
	{
		this.m_BtnClickNext = btnClickNext;
	}

	public void SetStep(E_NPC_TALK_STEP step)
	{
		this.m_Step = step;
	}
}

using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class CommunityUI_DLG : Form
{
	private long m_Friend0;

	private bool m_Friend1;

	private eCOMMUNITYDLG_SHOWTYPE m_CommunityData;

	private byte m_Show;

	public eCOMMUNITYDLG_SHOWTYPE CurShowType;

	public void UpdateFriend(long friend0, bool friend1)
	{
		this.m_Friend0 = friend0;
		this.m_Friend1 = friend1;
	}

	public void SetBnt_ItemAll()
	{
	}

	public void RequestCommunityData(eCOMMUNITYDLG_SHOWTYPE requestCommunityData)
	{
		this.m_CommunityData = requestCommunityData;
	}

	public void Show(byte value)
	{
		this.m_Show = value;
	}

	public void UpdatePage()
	{
	}

	public void HideSort()
	{
	}
}

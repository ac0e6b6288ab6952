using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class DLG_FPS : Form
{
	private int m_MapCharInfo0;

	private int m_MapCharInfo1;

	private int m_MapCharInfo2;

	private int m_UserInfo0;

	private int m_UserInfo1;

	private long m_UserInfo2;

	private long m_UserInfo3;

	public void SetMapCharInfo(int mapCharInfo0, int mapCharInfo1, int mapCharInfo2)
	{
		this.m_MapCharInfo0 = mapCharInfo0;
		this.m_MapCharInfo1 = mapCharInfo1;
		this.m_MapCharInfo2 = mapCharInfo2;
	}

	public void SetUserInfo(int userInfo0, int userInfo1, long userInfo2, long userInfo3)
	{
		this.m_UserInfo0 = userInfo0;
		this.m_UserInfo1 = userInfo1;
		this.m_UserInfo2 = userInfo2;
		this.m_UserInfo3 = userInfo3;
	}
}

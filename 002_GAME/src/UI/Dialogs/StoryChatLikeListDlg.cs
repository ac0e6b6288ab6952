using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class StoryChatLikeListDlg : Form
{
	private StoryChatLike_Info[] m_StoryChatLikeList;

	public void SetStoryChatLikeList(StoryChatLike_Info[] storyChatLikeList)
	{
		this.m_StoryChatLikeList = storyChatLikeList;
	}
}

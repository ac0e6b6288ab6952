using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class ItemSellDlg : Form
{
	private GAME.ITEM m_ArtifactBreak0;

	private int m_ArtifactBreak1;

	private int m_ArtifactBreak2;

	private int m_ArtifactBreak3;

	private GAME.ITEM m_ItemBreak0;

	private int m_ItemBreak1;

	private int m_ItemBreak2;

	private int m_ItemBreak3;

	public void SetArtifactBreak(GAME.ITEM artifactBreak0, int artifactBreak1, int artifactBreak2, int artifactBreak3)
	{
		this.m_ArtifactBreak0 = artifactBreak0;
		this.m_ArtifactBreak1 = artifactBreak1;
		this.m_ArtifactBreak2 = artifactBreak2;
		this.m_ArtifactBreak3 = artifactBreak3;
	}

	public void SetItemBreak(GAME.ITEM itemBreak0, int itemBreak1, int itemBreak2, int itemBreak3)
	{
		this.m_ItemBreak0 = itemBreak0;
		this.m_ItemBreak1 = itemBreak1;
		this.m_ItemBreak2 = itemBreak2;
		this.m_ItemBreak3 = itemBreak3;
	}
}

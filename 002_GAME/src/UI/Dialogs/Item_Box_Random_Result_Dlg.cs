using System;
using System.Collections.Generic;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// The items a box (or a sweep battle) gave: a box use or an item list replaces them, sweep
/// rewards add up one by one.
/// </summary>
public class Item_Box_Random_Result_Dlg : Form
{
	private List<ITEM> m_kItems = new List<ITEM>();

	public void SetData(GS_BOX_USE_ACK data)
	{
		m_kItems.Clear();
		for (int i = 0; i < data.m_nGetItemUnique.Length && i < data.m_nGetItemNum.Length; ++i)
		{
			if (data.m_nGetItemUnique[i] > 0 && data.m_nGetItemNum[i] > 0)
				AddItem(data.m_nGetItemUnique[i], data.m_nGetItemNum[i]);
		}
	}

	public void SetData(ITEM[] items)
	{
		m_kItems.Clear();
		m_kItems.AddRange(items);
	}

	public void SetData(GS_SWEEPBATTLE_REWARD_DATA data)
	{
		AddItem(data.i32RewardItemUnique, data.i32RewardItemNum);
	}

	public void ShowSweepBattleResult()
	{
		this.Show();
	}

	private void AddItem(int i32ItemUnique, int i32ItemNum)
	{
		ITEM kItem = new ITEM();
		kItem.m_nItemUnique = i32ItemUnique;
		kItem.m_nItemNum = i32ItemNum;
		m_kItems.Add(kItem);
	}
}

/*
 * Shows a draggable, always-on-top text panel whose scroll label holds one of three reports:
 * collected demigod soldier stat entries, a special-stat block, or scenario data. Common stat
 * entries build up in m_lstDemiGodCommonState, and the whole list is re-rendered after each add.
 * ShowDemiGodSoldierSpecialState appends its block after that list's text and then empties the
 * list, so a special-stat call closes the current batch.
 */
using UnityEngine;
using UnityForms;
using PROTOCOL.GAME;
using System.Collections.Generic;

public class DLG_Board : Form 
{
	ScrollLabel m_slText;

	/// <summary>
	/// Each entry pairs a type byte, where 0 or 1 selects the label appended to the name, with the
	/// stat record.
	/// </summary>
	List<KeyValuePair<byte, SOLDIER_STAT>> m_lstDemiGodCommonState = new List<KeyValuePair<byte, SOLDIER_STAT>>();


	public DLG_Board()
	{ }

	public override void	InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll( ref form, "DLG_Board", G_ID.DLG_BOARD_SINGLE );

		this.TopMost = true;
		this.ChangeSceneDestory = false;
		this.InteractivePanel.draggable = true;

		this.SetLocation( this.GetLocationX(), this.GetLocationY(), 90.0f );
	}

	public override void		SetComponent()
	{
		m_slText = GetControl("ScrollLabel_ScrollLabel2") as ScrollLabel;

		// Clears the scroll label once the control has been found, so the panel opens empty.
		Initialize();
	}

	public override void		Update()
	{
		base.Update();
	}

	void Initialize()
	{
		string strText = string.Empty;
		m_slText.SetScrollLabel(strText);
	}

	public void ShowDemiGodSoldierCommonState(byte _ui8Type, SOLDIER_STAT _CommonStat)
	{
		m_lstDemiGodCommonState.Add(new KeyValuePair<byte, SOLDIER_STAT>(_ui8Type, _CommonStat));
		m_slText.SetScrollLabel(GetDemiGodCommonStat());
	}

	public void ShowDemiGodSoldierSpecialState(SOLDIER_SPECIAL_STAT _SpecialStat)
	{
		// The text is built before Clear so the collected common entries still appear above the
		// special block.
		string strText = GetDemiGodCommonStat();
		m_lstDemiGodCommonState.Clear();


		string strKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetName(_SpecialStat.i32Kind);
		strKind += "(스폐셜 스텟)";

		strText += string.Format( "NAME : {0}\n" +
		                          " - Immune Boss Skill Count : {1}\n" +
		                          " - Increase Wepon Active : {2}\n" +
		                          " - Increase Defenceon Active : {3}\n" +
		                          " - Decrease Critical Rate : {4}\n" +
		                          " - Increase PVP Damage : {5}\n" +
		                          " - Increase Boss Damage : {6}\n" +
		                          " - Decrease PVP Damage : {7}\n" +
		                          " - Decrease Monster Damage : {8}\n ",strKind, _SpecialStat.i32ImmuneBossSkillCount, 
		                          _SpecialStat.i32IncreaseWeponActive, 
		                          _SpecialStat.i32IncreaseDefenceonActive,
		                          _SpecialStat.i32DecreaseCriticalRate,
		                          _SpecialStat.fIncreasePVPDamage,
		                          _SpecialStat.fIncreaseBossDamage,
		                          _SpecialStat.fDecreasePVPDamage,
		                          _SpecialStat.fDecreaseMonsterDamage);

		m_slText.SetScrollLabel(strText);
	}

	public void ShowScenarioData(int _i32ScenarioIndex, int _i32EcoUnique)
	{
		string strText = string.Format( "ScenarioIndex\n" +
		                                " - {0}\n\n" +
		                                "EcoUnique\n" +
		                                " - {1}\n", _i32ScenarioIndex, _i32EcoUnique );

		// The font size is set to 20 here, and nothing in this class resets it for the other
		// reports.
		m_slText.FontSize = 20;
		m_slText.SetScrollLabel(strText);
	}



	// Private
	string GetDemiGodCommonStat()
	{
		string strText = string.Empty;
		string strLabel = string.Empty;
		string strName = string.Empty;

		for(int i = 0; i < m_lstDemiGodCommonState.Count; ++i)
		{
			// A key other than 0 or 1 matches no case, so strLabel keeps the previous entry's
			// label, or stays empty for the first entry.
			switch(m_lstDemiGodCommonState[i].Key)
			{
			case 0:
				strLabel = "(용병 스텟)";
				break;
			case 1:
				strLabel = "(버프 스텟)";
				break;
			}

			strName = NrTSingleton<NrCharKindInfoManager>.Instance.GetName(m_lstDemiGodCommonState[i].Value.m_Kind);

			// Passes the kind name joined with the label to the stat record's ToString overload,
			// and puts a blank line after each entry.
			strText += m_lstDemiGodCommonState[i].Value.ToString((strName + strLabel)) + "\n\n";
		}

		return strText;
	}


}

/*
 * Shows a draggable, always-on-top panel that, while the battle scene or soldier batch scene is
 * active, rewrites one soldier's stats into a label every frame and keeps a scroll label listing
 * that character's active buff skills. Callers choose the subject with SetSelectBattleChar or
 * SetSelectSol. The battle char starts as a new object, so the soldier ID path is used only once
 * the battle char is set to null. The buff text is rebuilt only when the character or its set of
 * buff skills changes. The scroll label's Data holds the sol ID of the last printed list.
 */
using System;
using UnityEngine;
using UnityForms;

public class DLG_BattleCharInfo : Form
{
	Label m_lbSolInfo;
	ScrollLabel m_slActiveBuff;

	long m_i64SelectSolID = 0L;
	NkBattleChar m_SelectBattleChar = new NkBattleChar();

	/// <summary>
	/// Maps each skill unique to its text key for the last printed buff list; SetBuffInfo compares
	/// the current slots against it to decide whether to rebuild.
	/// </summary>
	System.Collections.Generic.Dictionary<int, string> m_dicActiveBuff = new System.Collections.Generic.Dictionary<int, string> { };

	public DLG_BattleCharInfo()
	{ }

	public override void	InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll( ref form, "DLG_BattleCharInfo", G_ID.DLG_BATTLECHARINFO );

		this.TopMost = true;
		this.ChangeSceneDestory = false;
		this.InteractivePanel.draggable = true;

		this.SetLocation( this.GetLocationX(), this.GetLocationY(), 90.0f );
	}
		
	public override void		SetComponent()
	{
		m_lbSolInfo = GetControl("Label_Label6") as Label;
		m_slActiveBuff = GetControl("ScrollLabel_ScrollLabel7") as ScrollLabel;			
	}

	public override void		Update()
	{
		base.Update();
		if(TsSceneSwitcher.Instance.CurrentSceneType == TsSceneSwitcher.ESceneType.BattleScene ||
		   TsSceneSwitcher.Instance.CurrentSceneType == TsSceneSwitcher.ESceneType.SoldierBatchScene)
		{
			SetCharInfo(m_i64SelectSolID);
			SetBuffInfo();
		}

		// Pins the z depth to 90 every frame, putting it back if anything else moved the panel.
		if(GetLocation().z != 90.0f)
			this.SetLocation( this.GetLocationX(), this.GetLocationY(), 90.0f );
	}		

	public void SetSelectSol(long nSolID)
	{
		m_i64SelectSolID = nSolID;
	}

	public void SetSelectBattleChar(NkBattleChar pkSelectChar)
	{
		m_SelectBattleChar = pkSelectChar;
	}

	/// <summary>
	/// Layer 1 is hidden first so that an earlier soldier's stats do not stay visible when no
	/// soldier info is found this frame.
	/// </summary>
	void SetCharInfo(long nSolID)
	{
		// Default Init
		SetShowLayer( 1, false );

		NkSoldierInfo pkSoldierInfo = null;
		if(m_SelectBattleChar != null)
		{
			pkSoldierInfo = m_SelectBattleChar.GetSoldierInfo();			
		}
		else
		{
			// The fallback reads char 1's person info; if that char is not a NrCharUser the method
			// returns with the layer still hidden.
			NrCharUser pkCharUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
			if(pkCharUser == null)
				return;

			pkSoldierInfo = pkCharUser.GetPersonInfo().GetSoldierInfoFromSolID(nSolID);
		}

		if(pkSoldierInfo == null)
			return;
		
		// Set ShowLayer
		SetShowLayer( 1, true );

		// Set Info
		string strInfo = string.Empty;
		strInfo += string.Format("SolID : {0}\n",				pkSoldierInfo.GetSolID() );
		strInfo += string.Format("CharName : {0}\n", 			pkSoldierInfo.GetName() );
		strInfo += string.Format("MaxHP : {0}\n", 				pkSoldierInfo.GetMaxHP() );
		strInfo += string.Format("CurrentHP : {0}\n", 			pkSoldierInfo.GetHP() );
		strInfo += string.Format("MinDamage : {0}\n", 			pkSoldierInfo.GetMinDamage() );
		strInfo += string.Format("MaxDamage : {0}\n", 	  		pkSoldierInfo.GetMaxDamage() );
		strInfo += string.Format("MagicDefense : {0}\n",  		pkSoldierInfo.GetMagicDefense() );
		strInfo += string.Format("PhysicalDefense : {0}\n", 	pkSoldierInfo.GetPhysicalDefense() );

		m_lbSolInfo.SetText(strInfo);
	}

	void SetBuffInfo()
	{
		if(m_SelectBattleChar == null)
			return;

		Int64 nLastDataSolID = 0;
		// Data is null before the first print, so nLastDataSolID stays 0; a char whose sol ID is 0
		// would then take the compare path rather than a full rebuild.
		if(m_slActiveBuff.Data != null)
			nLastDataSolID = (Int64)m_slActiveBuff.Data;

		BATTLESKILL_BASE pkBaseSkill = null;
		// For the same char, the list is rebuilt only when a slot holds a skill not yet listed,
		// or a listed skill is no longer held.
		if(m_SelectBattleChar.GetSolID() == nLastDataSolID )
		{
			System.Collections.Generic.HashSet<int> setCurrent = new System.Collections.Generic.HashSet<int>();
			// Example: slots hold skills 5, 5 and 7 and the dictionary holds {5, 7}, so setCurrent
			// is {5, 7}, the counts match and nothing is rebuilt; if 7 leaves the slots, 1 differs
			// from 2 and the list is reprinted.
			for(int i=0; i < 30; ++i)
			{
				pkBaseSkill = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(m_SelectBattleChar.m_BattleSkillBufData[i].BSkillBufSkillUnique);
				if(pkBaseSkill == null)
					continue;

				setCurrent.Add(pkBaseSkill.m_nSkillUnique);
				if(m_dicActiveBuff.ContainsKey(pkBaseSkill.m_nSkillUnique) == false)
				{
					PrintActiveBuff(m_SelectBattleChar.GetSolID() );
					return;
				}
			}
			if(setCurrent.Count != m_dicActiveBuff.Count)
				PrintActiveBuff(m_SelectBattleChar.GetSolID() );
		}
		else
		{
			PrintActiveBuff(m_SelectBattleChar.GetSolID() );
		}
	}

	void PrintActiveBuff(Int64 _i64SolID)
	{
		// Reset
		int nCount = 0;
		string strInfo = string.Empty;			
		m_dicActiveBuff.Clear();

		// Active Skill
		BATTLESKILL_BASE pkBaseSkill = null;
		for(int i = 0; i < 30; ++i )
		{
			// Base Skill
			pkBaseSkill = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(m_SelectBattleChar.m_BattleSkillBufData[i].BSkillBufSkillUnique);
			if(pkBaseSkill == null)
				continue;

			// Two slots holding the same skill unique are listed once.
			m_dicActiveBuff[pkBaseSkill.m_nSkillUnique] = pkBaseSkill.m_strTextKey;
		}
			
		// Set ActiveBuff
		foreach(string strTextKey in m_dicActiveBuff.Values)
		{
			// Only non-null keys get a number, so the numbering stays contiguous.
			if(strTextKey == null)
				continue;

			strInfo += ( ++nCount ) + " : " + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(strTextKey) + "\n";
		}

		m_slActiveBuff.SetScrollLabel(strInfo);
		// The stored sol ID is what SetBuffInfo reads on the next frame to detect a change of
		// character.
		m_slActiveBuff.Data = _i64SolID;
	}		
}

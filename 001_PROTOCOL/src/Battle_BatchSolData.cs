/*
 * Holds display widgets and identifiers for one soldier entry as public fields, with no behavior
 * of its own.
 */
using UnityEngine;
using System;
using UnityForms;

class Battle_BatchSolData{

    public DrawTexture m_DT_SolFrame;    
    public DrawTexture m_DT_SolImg;    
    public ItemTexture m_IT_ActiveSol;
    public DrawTexture m_DT_FinishSol;
    public DrawTexture m_DT_StunIconSol;
	public DrawTexture m_DT_DieSol;     
    public DrawTexture m_DT_DieMark;	
    public DrawTexture m_DT_DemiGodIcon;    
    /// <summary>
    /// Starts null, and the two IDs below start at zero, until other code assigns them.
    /// </summary>
    public Battle_Target m_BattleTarget = null;    
    public Int64 m_i64SolID = 0;
    public Int32 m_i32CharKind = 0;
}

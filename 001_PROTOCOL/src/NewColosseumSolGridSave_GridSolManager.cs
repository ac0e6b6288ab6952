/*
 * Drives a 3x3 placement grid in which each of nine cells pairs a set of dialog controls with at
 * most one colosseum soldier entry. The manager builds the nine cells up front. SetComponent must
 * run before any other call, because it binds each cell's controls by numbered name, gives the
 * cell its position 1 to 9, hides it and sizes its click colliders. Placing a soldier through
 * SetGridSol or Swap goes through the cell's SetData, which shows the portrait, hooks the click
 * handler and stamps the entry as BATTLE at that cell's position. Clicking a filled cell opens the
 * shared skill panel and starts a drag texture for that soldier.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One grid cell: the controls it draws with, the soldier entry it holds (null when empty) and its
/// fixed position.
/// </summary>
public class NewColosseumGridSolData
{
    public NewColosseumSoldierInfo m_NewColoSolInfo;

    public UnityForms.DrawTexture m_DT_3x3SolNum;
    public UnityForms.DrawTexture m_DT_3x3Power;
    public UnityForms.DrawTexture m_DT_3x3Grid;
    public UnityForms.DrawTexture m_DT_3x3Face; 
    public UnityForms.Label m_LB_3x3SolNum;
    public UnityForms.Label m_LB_3x3Power;
    /// <summary>
    /// Set once by SetComponent to the cell's 1-based slot (1 to 9); SetData copies it into any
    /// soldier placed here.
    /// </summary>
    public byte m_ui8Position;
    #region _CONTROL_FUNCTION_
    /// <summary>
    /// A cell counts as valid only when it holds an entry whose soldier data is itself valid.
    /// </summary>
    public bool IsValid()
    {
        if (AvaliableManager.IsNullptr(m_NewColoSolInfo))
        {
            return false;
        }

        if (!m_NewColoSolInfo.IsValid())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Unhooks the click handler and hides the portrait, power and number controls, then drops the
    /// reference; the entry's own batch type, position and attack order are not touched here.
    /// </summary>
    public void Clear()
    {
        m_DT_3x3Face.Data = null;
        m_DT_3x3Face.Visible = false;
        m_DT_3x3Face.RemoveMouseDownDelegate(OnClickGridSol);
        m_DT_3x3Face.Visible = false;

        m_DT_3x3Power.Visible = false;
        m_LB_3x3Power.Visible = false;

        m_DT_3x3SolNum.Visible = false;
        m_LB_3x3SolNum.Visible = false;

        m_NewColoSolInfo = null;
    }

    public bool IsEmpty()
    {
        if (!IsValid())
        {
            return false;
        }
        return ( null == m_NewColoSolInfo );
    }

    /// <summary>
    /// Returns false and changes nothing for a null entry. Otherwise it loads the costume-aware
    /// head portrait and stores the entry as the portrait's Data, so the click handler can find it.
    /// It then shows the attack-order number and marks the entry BATTLE with this cell's position,
    /// so the entry's Position follows the cell it was last put in.
    /// </summary>
    public bool SetData(NewColosseumSoldierInfo NewColoSolInfo)
    {
        if (AvaliableManager.IsNullptr(NewColoSolInfo))
        {
            return false;
        }

        m_DT_3x3Face.Visible = true;
        string strPortrait = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(NewColoSolInfo.SoldierInfo);
        m_DT_3x3Face.SetTexture(UnityForms.eCharImageType.HEAD, NewColoSolInfo.SoldierInfo.GetCharKind(), 0, strPortrait);

        m_DT_3x3Face.AddMouseDownDelegate(OnClickGridSol);
        m_DT_3x3Face.Data = NewColoSolInfo;

        m_DT_3x3SolNum.Visible = true;
        m_LB_3x3SolNum.Visible = true;
        m_LB_3x3SolNum.SetText(NewColoSolInfo.AttackOrder.ToString());

        m_NewColoSolInfo = NewColoSolInfo;
        m_NewColoSolInfo.BatchType = eNEWCOLOSSEUM_BATCH_TYPE.BATTLE;
        m_NewColoSolInfo.Position = m_ui8Position;
        m_NewColoSolInfo.AttackOrder = NewColoSolInfo.AttackOrder;
        return true;
    }

    /// <summary>
    /// Only the label changes; the entry's AttackOrder is not written here.
    /// </summary>
    public void SetAttackOrder(byte ui8AttackOrder)
    {
        m_LB_3x3SolNum.SetText(ui8AttackOrder.ToString());
    }

    /// <summary>
    /// Both the portrait and the grid background get colliders, so either one can receive clicks.
    /// </summary>
    public void SetGridCollider()
    {
        SetCollider(m_DT_3x3Face);
        SetCollider(m_DT_3x3Grid);
    }

    /// <summary>
    /// Adds a BoxCollider when none exists and fits it to the control, with the center offset by
    /// half the size to the right and downward. For an 80 by 60 control the size is 80 x 60 and the
    /// center is (40, -30, 0).
    /// </summary>
    void SetCollider(AutoSpriteControlBase Control)
    {
        BoxCollider Collider = Control.GetComponent<BoxCollider>();
        if (null == Collider)
        {
            Collider = Control.gameObject.AddComponent<BoxCollider>();
        }

        if (null == Collider)
        {
            return;
        }

        Collider.size = new Vector3(Control.width, Control.height, Control.transform.localPosition.z);
        Collider.center = new Vector3(Control.width * 0.5f, -Control.height * 0.5f, 0);
    }

    /// <summary>
    /// Reads the soldier back from the portrait's Data set by SetData; a cleared cell has null Data
    /// and returns early.
    /// </summary>
    void OnClickGridSol(IUIObject Obj)
    {
        if (AvaliableManager.IsNullptr(Obj.Data))
        {
            return;
        }

        NewColosseumSoldierInfo ColoSol = AvaliableManager.GetObject<NewColosseumSoldierInfo>(Obj.Data);
        if (AvaliableManager.IsNullptr(ColoSol))
        {
            return;
        }

        if (!ColoSol.IsValid())
        {
            return;
        }

        // Only BATTLE soldiers placed in the grid open the skill panel and start a drag.
        if (eNEWCOLOSSEUM_BATCH_TYPE.BATTLE != ColoSol.BatchType)
        {
            return;
        }
                
        // SkillData is reached through the dialog type, so all cells share one panel and each
        // click replaces what it shows.
        NewColosseumSolGridSaveDlg.SkillData.SetVisible(true);
        NewColosseumSolGridSaveDlg.SkillData.SetData(ColoSol);

        NewColosseumSolGridSaveClickTexture.CreateMovingTexture(ColoSol);
    }
    #endregion
}

/// <summary>
/// Owns the nine grid cells; index 0 to 8 in every method maps to position 1 to 9.
/// </summary>
public class NewColosseumSolGridSave_GridSolManager
{
    List<NewColosseumGridSolData> m_GridSolList = new List<NewColosseumGridSolData>();


    public NewColosseumSolGridSave_GridSolManager()
    {
        
        // Creates exactly nine cells, the count that SetComponent indexes into.
        for (int i = 9, x = 0; x < i; ++x )
        {
            m_GridSolList.Add( new NewColosseumGridSolData());
        }
    }

    #region _CONTROL_FUNCTION_

    public void SetComponent(NewColosseumSolGridSaveDlg SolGridSaveDlg)
    {
        if (AvaliableManager.IsNullptr(SolGridSaveDlg))
        {
            return;
        }

        // The name suffix is the 1-based slot padded to two digits, so x = 0 binds
        // "DT_SolNumSlot01" and x = 8 binds "DT_SolNumSlot09".
        for (int i = 9, x = 0; x < i; ++x)
        {
            NewColosseumGridSolData GridSol = m_GridSolList[x];
            
            if (AvaliableManager.IsNullptr(GridSol))
            {
                continue;
            }

            GridSol.m_DT_3x3SolNum = SolGridSaveDlg.GetControl<UnityForms.DrawTexture>(string.Format("DT_SolNumSlot{0:D2}", x + 1));
            GridSol.m_DT_3x3Power = SolGridSaveDlg.GetControl<UnityForms.DrawTexture>(string.Format("DT_3x3PowerBG{0:D2}", x+1));
            GridSol.m_DT_3x3Face = SolGridSaveDlg.GetControl<UnityForms.DrawTexture>(string.Format("DT_3x3SolFace_{0:D2}", x + 1));
            GridSol.m_DT_3x3Grid = SolGridSaveDlg.GetControl<UnityForms.DrawTexture>(string.Format("DT_3x3GridBG_{0:D2}", x + 1));

            GridSol.m_LB_3x3SolNum = SolGridSaveDlg.GetControl<UnityForms.Label>(string.Format("LB_SolNum{0:D2}", x + 1));
            GridSol.m_LB_3x3Power = SolGridSaveDlg.GetControl<UnityForms.Label>(string.Format("LB_3x3SolPower{0:D2}", x+1));
            GridSol.m_ui8Position = (byte)(x + 1);
            // Clear and SetGridCollider both touch the controls, so they must follow the lookups
            // above.
            GridSol.Clear();
            GridSol.SetGridCollider();
        }

    }

    public void Clear()
    {
        for (int i = 0; i < m_GridSolList.Count; ++i)
        {
            Delete(i);
        }
    }

    /// <summary>
    /// Ignores out-of-range indexes; a valid index empties that cell through its Clear.
    /// </summary>
    public void Delete(int i32Index)
    {
        if (0 > i32Index || m_GridSolList.Count <= i32Index)
        {
            return;
        }

        m_GridSolList[i32Index].Clear();
    }

    /// <summary>
    /// Pushes each placed entry's current AttackOrder into its cell label, for use after orders
    /// have changed on the entries directly; empty cells are skipped.
    /// </summary>
    public void UpdateAttackOrder()
    {
        for (int i = 0; i < m_GridSolList.Count; ++i)
        {
            if (null == m_GridSolList[i].m_NewColoSolInfo)
            {
                continue;
            }
            m_GridSolList[i].SetAttackOrder(m_GridSolList[i].m_NewColoSolInfo.AttackOrder);
        }
    }

    /// <summary>
    /// Rejects out-of-range indexes and missing or invalid entries. The entry is placed through
    /// SetData, which overwrites its batch type and position.
    /// </summary>
    public bool SetGridSol(int i32Index ,NewColosseumSoldierInfo NewColoSolInfo)
    {
        if (0 > i32Index || m_GridSolList.Count <= i32Index)
        {
            return false;
        }

        if (AvaliableManager.IsNullptr(NewColoSolInfo) || !NewColoSolInfo.IsValid())
        {
            return false;
        }

        m_GridSolList[i32Index].SetData(NewColoSolInfo);
        return true;
    }

    public NewColosseumGridSolData GetGridData(int i32Index)
    {
        if (0 > i32Index || m_GridSolList.Count <= i32Index)
        {
            return null;
        }

        return m_GridSolList[i32Index];
    }

    /// <summary>
    /// Finds the cell whose entry has the same SolID, comparing by ID rather than by reference;
    /// returns null for invalid input or when no cell matches.
    /// </summary>
    public NewColosseumGridSolData GetGridData(NewColosseumSoldierInfo NewColoSolInfo)
    {
        if (null == NewColoSolInfo)
        {
            return null;
        }

        if (!NewColoSolInfo.IsValid())
        {
            return null;
        }

                
        for (int i = 0; i < m_GridSolList.Count; ++i)
        {
            if (null == m_GridSolList[i].m_NewColoSolInfo)
            {
                continue;
            }

            if (!m_GridSolList[i].m_NewColoSolInfo.IsValid())
            {
                continue;
            }

            if (NewColoSolInfo.SoldierInfo.GetSolID() == m_GridSolList[i].m_NewColoSolInfo.SoldierInfo.GetSolID())
            {
                return m_GridSolList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Moves or exchanges the entries of two cells. If only one cell is filled, its entry moves
    /// over with SetData, taking the target's position, and the source cell is cleared. If both are
    /// filled, the attack orders are exchanged first and then the entries, so each cell keeps its
    /// attack order. With A (order 1) on the left and B (order 2) on the right, A ends on the right
    /// with order 2 and B on the left with order 1.
    /// </summary>
    public void Swap(NewColosseumGridSolData Lhs, NewColosseumGridSolData Rhs)
    {
        if (null == Lhs.m_NewColoSolInfo && null == Rhs.m_NewColoSolInfo)
        {
            return;
        }

        if (null != Lhs.m_NewColoSolInfo && null == Rhs.m_NewColoSolInfo)
        {
            Rhs.SetData(Lhs.m_NewColoSolInfo);
            Lhs.Clear();
        }
        else if (null == Lhs.m_NewColoSolInfo && null != Rhs.m_NewColoSolInfo)
        {
            Lhs.SetData(Rhs.m_NewColoSolInfo);
            Rhs.Clear();    
        }
        else
        {
            // Rhs's entry is saved first because Rhs.SetData replaces it.
            NewColosseumSoldierInfo TempSol = Rhs.m_NewColoSolInfo;
            byte ui8AttOrder = Rhs.m_NewColoSolInfo.AttackOrder;
            Rhs.m_NewColoSolInfo.AttackOrder = Lhs.m_NewColoSolInfo.AttackOrder;
            Lhs.m_NewColoSolInfo.AttackOrder = ui8AttOrder;
            Rhs.SetData(Lhs.m_NewColoSolInfo);
            Lhs.SetData(TempSol);
        }
    }

    #endregion
}

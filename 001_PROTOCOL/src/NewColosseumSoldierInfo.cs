/*
 * Wraps one soldier with its colosseum arrangement: batch type, grid or wait position, attack
 * order and a help-soldier flag. The managers create, query and rearrange these objects in place
 * rather than copying them.
 */
using UnityEngine;

/// <summary>
/// Starts as READY with position and attack order 0 until a batch or a grid cell places it.
/// </summary>
public class NewColosseumSoldierInfo
{
    NkSoldierInfo m_SoldierInfo;
    eNEWCOLOSSEUM_BATCH_TYPE m_eBatchType = eNEWCOLOSSEUM_BATCH_TYPE.READY;
    byte m_ui8Position;
    bool m_bIsHelpSoldier;
    byte m_ui8AttackOrder;


    public NewColosseumSoldierInfo() { }
    #region _PROPERTY_

    public eNEWCOLOSSEUM_BATCH_TYPE BatchType
    {
        set { m_eBatchType = value; }
        get { return m_eBatchType; }
    }

    public NkSoldierInfo SoldierInfo
    {
        set { m_SoldierInfo = value; }
        get { return m_SoldierInfo; }
    }

    public byte Position
    {
        set { m_ui8Position = value; }
        get { return m_ui8Position; }
    }

    public bool IsHelpSoldier
    {
        set { m_bIsHelpSoldier = value; }
        get { return m_bIsHelpSoldier; }
    }

    public byte AttackOrder
    {
        set { m_ui8AttackOrder = value; }
        get { return m_ui8AttackOrder; }
    }
    #endregion

    #region _CONTROL_FUNCTION_

    /// <summary>
    /// Valid only when it wraps soldier data that is itself valid; the managers skip invalid
    /// entries.
    /// </summary>
    public bool IsValid()
    {
        if (AvaliableManager.IsNullptr(m_SoldierInfo)) 
        {
            return false;
        }

        if (!m_SoldierInfo.IsValid())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Copies batch type, position and attack order from a valid source. The soldier data and the
    /// help flag stay as they were, and a null or invalid source changes nothing.
    /// </summary>
    public void SetData(NewColosseumSoldierInfo NewColoSolInfo)
    {
        if (null == NewColoSolInfo)
        {
            return;
        }

        if (!NewColoSolInfo.IsValid())
        {
            return;
        }

        m_eBatchType = NewColoSolInfo.BatchType;
        m_ui8Position = NewColoSolInfo.Position;
        m_ui8AttackOrder = NewColoSolInfo.AttackOrder;
    }

    /// <summary>
    /// Exchanges soldier data, batch type, position and attack order with the other entry through a
    /// temporary copy; the help flag is not exchanged.
    /// </summary>
    public void Swap(NewColosseumSoldierInfo NewColoSolInfo)
    {
        if (null == NewColoSolInfo)
        {
            return;
        }

        NewColosseumSoldierInfo TempData = new NewColosseumSoldierInfo();
        TempData.Position = NewColoSolInfo.Position;
        TempData.BatchType = NewColoSolInfo.BatchType;
        TempData.AttackOrder = NewColoSolInfo.AttackOrder;
        TempData.SoldierInfo = NewColoSolInfo.SoldierInfo;

        NewColoSolInfo.Position = m_ui8Position;
        NewColoSolInfo.BatchType = m_eBatchType;
        NewColoSolInfo.AttackOrder = m_ui8AttackOrder;
        NewColoSolInfo.m_SoldierInfo = m_SoldierInfo;

        m_SoldierInfo = TempData.SoldierInfo;
        m_ui8AttackOrder = TempData.AttackOrder;
        m_eBatchType = TempData.BatchType;
        m_ui8Position = TempData.Position;
    }

    /// <summary>
    /// Returns the entry to READY with position and order 0 but keeps its soldier data, so it stays
    /// valid and remains in the managers' lists.
    /// </summary>
    public void Clear()
    {
        m_eBatchType = eNEWCOLOSSEUM_BATCH_TYPE.READY;
        m_ui8Position = 0;
        m_ui8AttackOrder = 0;
    }
    #endregion

}

/*
 * Arranges colosseum soldiers into a battle grid, a row of wait slots and a scrolling ready list,
 * then sends the arrangement for one save slot. State is split across three managers: the soldier
 * manager holds each soldier's batch type, position and attack order, the grid manager holds grid
 * cells, and the wait manager holds wait slots. Each placement or removal updates them together,
 * then repaints the ready-list rows and the counter labels. SetComponent binds the controls, loads
 * the last saved arrangement and opens the companion slot dialog, whose selected index OnClickSave
 * reads. Switching the ready list between own and help soldiers reuses rows in place and parks
 * surplus rows in a side list that OnClose destroys.
 */
using System;
using System.Collections.Generic;
using GAME;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// Dialog form; controls are looked up by layout name, so the names in SetComponent must match the
/// loaded layout file.
/// </summary>
public class NewColosseumSolGridSaveDlg : Form
{
    // Resource
    private NewColosseumSolGridSaveSlotDlg m_SaveSlotDlg;

    // UI Objects
    private NewListBox m_nlbReadySol;

    private Label m_lbTotalPower;
    /// <summary>
    /// Bound to the control named "LB_Notice" and used as the wait-slot counter.
    /// </summary>
    private Label m_lbWaitCount;
    private Label m_lbBattleCount;
    private Label m_lbHelpSolCount;
    /// <summary>
    /// Only its local position is read, as the anchor for the slot dialog in GetSlotDLGPos.
    /// </summary>
    private DrawTexture m_dtSlotArea;
    private DrawTexture m_dtBackground;
    private DrawTexture m_dtTotalPowerBG;

    private Button m_btSave;
    private Button m_btClear;
    private Button m_btAutoBatch;
    /// <summary>
    /// Toggles the ready list between own soldiers and help soldiers via ChangeSolListType.
    /// </summary>
    private Button m_btSolListType;

    // Managers
    private NewColosseumSolGridSave_GridSolManager m_GridSolManager = new NewColosseumSolGridSave_GridSolManager();
    private NewColosseumSolGridSave_WaitSolManager m_WaitSolManager = new NewColosseumSolGridSave_WaitSolManager();
    /// <summary>
    /// Holds the batch type and attack order of every soldier; the grid and wait managers only hold
    /// their cells, so both must be kept in step with this one.
    /// </summary>
    private NewColosseumSolGridSave_SoldierManager m_SoldierManager = new NewColosseumSolGridSave_SoldierManager();
    /// <summary>
    /// Rows taken out when the list shows help soldiers; they are added back when it returns to own
    /// soldiers, and OnClose destroys any still parked.
    /// </summary>
    private List<UIListItemContainer> m_RemoveSoldierList = new List<UIListItemContainer>(); // 출전목록에서 제거된 병력

    /// <summary>
    /// Starts at the enum default, MY_SOL, which matches InitRaadySolItemList skipping help
    /// soldiers.
    /// </summary>
    private eNEWCOLOSSEUM_SOL_LIST_TYPE m_eCurrentSolListType;

    private enum eNEWCOLOSSEUM_SOL_LIST_TYPE
    {
        eNEWCOLOSSEUM_SOL_LIST_MY_SOL = 0,
        eNEWCOLOSSEUM_SOL_LIST_HELP_SOL = 1,
    }

    /// <summary>
    /// Static, so every instance shares one panel object; its labels are rebound to this dialog's
    /// controls each time SetComponent runs.
    /// </summary>
    private static NewColosseumSolSkillData m_SkillData = new NewColosseumSolSkillData();
    public static NewColosseumSolSkillData SkillData { get { return m_SkillData; } }

    /// <summary>
    /// Loads the dialog layout from the UI file; SetComponent then looks up controls from it.
    /// </summary>
    public override void InitializeComponent()
    {
        Scale = true;

        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewColosseum/DLG_NewColosseum_SolGridSave", G_ID.NEWCOLOSSEUM_SOLGRIDSAVE_DLG, false, true);
    }

    /// <summary>
    /// Controls must be bound before InitSolItemListAll runs, because that method fills the list
    /// box and the counter labels.
    /// </summary>
    public override void SetComponent()
    {
        SetScreenCenter();
        ShowBlackBG();

        // Passes null as the dim background's value-changed delegate.
        BLACK_BG.SetValueChangedDelegate(null);

        // The grid and wait managers receive this form before anything is loaded into them.
        m_GridSolManager.SetComponent(this);
        m_WaitSolManager.SetComponent(this);

        m_nlbReadySol = GetControl<NewListBox>("NLB_NewColosseum_SolList");
        m_nlbReadySol.Reserve = true;

        m_dtSlotArea = GetControl<DrawTexture>("DT_SolSaveSlotArea");
        m_dtBackground = GetControl<DrawTexture>("DT_ImgBox");
        m_dtTotalPowerBG = GetControl<DrawTexture>("DT_3x3SolPowerBG");

        m_lbTotalPower = GetControl<Label>("LB_3x3SolPower");
        m_lbBattleCount = GetControl<Label>("LB_SolCount02");
        m_lbWaitCount = GetControl<Label>("LB_Notice");
        m_lbHelpSolCount = GetControl<Label>("LB_HelpSolCount02");

        m_btSave = GetControl<Button>("Btn_Save");
        m_btClear = GetControl<Button>("Btn_Refresh");
        m_btAutoBatch = GetControl<Button>("Btn_AutoGrid");
        m_btSolListType = GetControl<Button>("Btn_HelpSol");

        m_dtBackground.SetTextureFromBundle("ui/pvp/pvp_bg");

        m_btSolListType.AddValueChangedDelegate(OnClickSolListTypeChange);
        m_btAutoBatch.AddValueChangedDelegate(OnClickAutoBatch);
        m_btClear.AddValueChangedDelegate(OnClickClear);
        m_btSave.AddValueChangedDelegate(OnClickSave);

        m_SkillData.m_lbCharName = GetControl<Label>("LB_CharName");
        m_SkillData.m_lbCharType = GetControl<Label>("LB_CharType");
        m_SkillData.m_lbCharSkill = GetControl<Label>("LB_Skill");
        m_SkillData.m_lbCharMythSkill = GetControl<Label>("LB_MythSkill");
        // The skill panel stays hidden until a ready soldier is clicked in OnClickReadySol.
        m_SkillData.SetVisible(false);

        m_lbTotalPower.Visible = false;
        m_dtTotalPowerBG.Visible = false;

        // Builds the lists from the last saved slot before the slot dialog is opened.
        InitSolItemListAll();
        LoadSlotDlg();
    }

    /// <summary>
    /// Releasing the button hides the skill panel. Both while the button is held and on release,
    /// list dragging is enabled only when the cursor lies inside the list's collider rectangle.
    /// </summary>
    public override void Update()
    {
        if (NkInputManager.GetMouseButtonUp(0))
        {
            m_SkillData.SetVisible(false);
            m_nlbReadySol.ListDrag = IsInsideNLB(m_nlbReadySol);
        }

        if (NkInputManager.GetMouseButton(0))
        {
            m_nlbReadySol.ListDrag = IsInsideNLB(m_nlbReadySol);
        }

        base.Update();
    }

	/// <summary>
	/// Closes the slot dialog first, then destroys the rows parked by ChangeSolListType, since they
	/// are no longer in the list box.
	/// </summary>
	public override void OnClose()
	{		
		CloseSlotDlg();

        for (int i = 0; i < m_RemoveSoldierList.Count; i++) {
            UnityEngine.Object.Destroy (m_RemoveSoldierList [i].gameObject);
        }
        m_RemoveSoldierList.Clear ();

		base.OnClose();
	}

    /// <summary>
    /// Adds the slot area's local position to the interactive panel's local position and negates y.
    /// Example: slot area (100, -50, 0) plus panel (10, 20, 0) gives (110, -30, 0), which is
    /// returned as (110, 30, 0).
    /// </summary>
    public Vector3 GetSlotDLGPos()
    {
        float fX = m_dtSlotArea.transform.localPosition.x + InteractivePanel.transform.localPosition.x;
        float fY = m_dtSlotArea.transform.localPosition.y + InteractivePanel.transform.localPosition.y;
        float fZ = m_dtSlotArea.transform.localPosition.z + InteractivePanel.transform.localPosition.z; ;
        return new Vector3(fX, -fY, fZ);
    }

    /// <summary>
    /// Drops a soldier onto grid cell i32GridIndex. If the soldier is already in the grid, the two
    /// cells swap. Otherwise the soldier replaces the cell's occupant, subject to the help-soldier
    /// and battle-count limits. The counters refresh on every path past the input checks.
    /// </summary>
    public void SetGridSol(int i32GridIndex, NewColosseumSoldierInfo NewColoSolInfo)
    {
        // Cells are indexed 0 to 8; any other index is ignored.
        int i32MaxBatchLimit = 9;

        if (0 > i32GridIndex || i32MaxBatchLimit <= i32GridIndex)
            return;

        if (AvaliableManager.IsNullptr(NewColoSolInfo))
            return;

        if (false == NewColoSolInfo.IsValid())
            return;

        // GridData is the target cell; UpdateGridData is the cell already holding this soldier, or
        // null if the soldier is not in the grid.
        NewColosseumGridSolData GridData = m_GridSolManager.GetGridData(i32GridIndex);
        NewColosseumGridSolData UpdateGridData = m_GridSolManager.GetGridData(NewColoSolInfo);

        //Swap
        if (null != GridData && null != UpdateGridData)
        {
            // Dropping a soldier onto its own cell changes nothing.
            if (GridData.m_ui8Position == UpdateGridData.m_ui8Position)
                return;

            m_GridSolManager.Swap(GridData, UpdateGridData);
        }
        else if (null != GridData && null == UpdateGridData)
        {
            // The soldier comes from the ready list or a wait slot, and PrevGridColoSolInfo is
            // whoever occupies the target cell, possibly nobody.
            NewColosseumSoldierInfo PrevGridColoSolInfo = GridData.m_NewColoSolInfo;

            // 지원병력 배치 조건
            if (NewColoSolInfo.IsHelpSoldier && NewColoSolInfo.BatchType == eNEWCOLOSSEUM_BATCH_TYPE.READY)
            {
                if (null != PrevGridColoSolInfo)
                {
                    bool bIsChange = false;

                    // A ready help soldier may displace the occupant only if the occupant is also
                    // a help soldier or the help limit still has room.
                    if (PrevGridColoSolInfo.IsHelpSoldier || m_SoldierManager.IsCanInsertHelpSol())
                        bIsChange = true;
                    
                    if (bIsChange)
                    {
                        // The newcomer takes over the displaced soldier's attack order, so the
                        // grid's order sequence keeps no gap.
                        NewColoSolInfo.AttackOrder = PrevGridColoSolInfo.AttackOrder;

                        GridData.Clear();
                        PrevGridColoSolInfo.Clear();
                    }
                }

                // Checked again after the occupant may have been cleared; if it fails, the method
                // returns before placing and before the counters refresh.
                if (false == m_SoldierManager.IsCanInsertHelpSol())
                {
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1126"));
                    return;
                }
            }
            else if (null != PrevGridColoSolInfo)
            {
                NewColoSolInfo.AttackOrder = PrevGridColoSolInfo.AttackOrder;

                GridData.Clear();
                PrevGridColoSolInfo.Clear();
            }

            // The battle-count limit is checked only after any occupant has been removed.
            if (false == m_SoldierManager.IsCanInsert(eNEWCOLOSSEUM_BATCH_TYPE.BATTLE))
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1127"));
                return;
            }

            // An attack order of 0 means none is assigned yet, so the next free order is taken.
            if (NewColoSolInfo.AttackOrder == 0)
                NewColoSolInfo.AttackOrder = m_SoldierManager.GetNextAttackOrder();

            // 대기목록에서 넘어올 경우
            if (NewColoSolInfo.BatchType == eNEWCOLOSSEUM_BATCH_TYPE.WAIT)
            {
                // Position is one-based, so a soldier at wait Position 3 frees wait slot 2. The
                // displaced grid occupant, possibly null, is put into that freed slot, which makes
                // the move a grid/wait exchange.
                byte ui8WaitSolPos = (byte)(NewColoSolInfo.Position - 1);
                m_WaitSolManager.Delete(ui8WaitSolPos);
                m_WaitSolManager.SetWaitSol(ui8WaitSolPos, PrevGridColoSolInfo);
            }

            m_GridSolManager.SetGridSol(i32GridIndex, NewColoSolInfo);
            // Refreshes the batch type of any entry duplicating this soldier, which drives the
            // DUPLI rows in the ready list.
            m_SoldierManager.UpdateDuplicateBatchType(NewColoSolInfo);
        }

        // Repaints the ready list even when no cell changed, for example when GridData is null.
        UpdateRaadySolItem();

        int i32WaitCount = m_SoldierManager.GetSolCount(eNEWCOLOSSEUM_BATCH_TYPE.WAIT);
        SetWaitCount(i32WaitCount);

        int i32BattleCount = m_SoldierManager.GetSolCount(eNEWCOLOSSEUM_BATCH_TYPE.BATTLE);
        SetBattleCount(i32BattleCount);

        int i32HelpCount = m_SoldierManager.GetInsertHelpSolCount();
        SetHelpSolCount(i32HelpCount);
    }

    /// <summary>
    /// Drops a soldier onto the wait slot represented by Obj. WaitSolInfo is the soldier already in
    /// that slot. PrevWaitSolInfo is the soldier in the wait slot the dragged soldier came from,
    /// looked up by Position - 1.
    /// </summary>
    public void SetWaitSol(Transform Obj, NewColosseumSoldierInfo NewColoSolInfo)
    {
        if (AvaliableManager.IsNullptr(NewColoSolInfo))
            return;

        if (false == NewColoSolInfo.IsValid())
            return;

        NewColosseumSoldierInfo WaitSolInfo= m_WaitSolManager.GetWaitSol(Obj);
        NewColosseumSoldierInfo PrevWaitSolInfo = m_WaitSolManager.GetWaitSol(NewColoSolInfo.Position - 1);

        // 삭제할 경우
        if (eNEWCOLOSSEUM_BATCH_TYPE.BATTLE == NewColoSolInfo.BatchType)
            PrevWaitSolInfo = null;

        //Swap
        if (null != WaitSolInfo && null != PrevWaitSolInfo)
        {
            // Dropping onto the same wait slot changes nothing.
            if (WaitSolInfo.Position == PrevWaitSolInfo.Position)
                return;

            // Both slots are occupied wait slots, so the two soldiers trade places.
            m_WaitSolManager.Swap(WaitSolInfo, PrevWaitSolInfo);
        }
        else if (null == WaitSolInfo && null != PrevWaitSolInfo)
        {
            // Moves a wait soldier into an empty wait slot by emptying its old slot first.
            byte ui8PrevWaitSolPos = (byte)(PrevWaitSolInfo.Position - 1);
            m_WaitSolManager.Delete(ui8PrevWaitSolPos);
            m_WaitSolManager.SetWaitSol(Obj, NewColoSolInfo);
        }
        else
        {
            // The dragged soldier comes from the ready list or the grid. The target slot may be
            // occupied or empty.
            if (null != WaitSolInfo)
            {
                // 지원병력 배치 조건
                if (NewColoSolInfo.IsHelpSoldier && NewColoSolInfo.BatchType == eNEWCOLOSSEUM_BATCH_TYPE.READY)
                {
                    // A ready help soldier may replace a non-help occupant only while the help
                    // limit has room; replacing another help soldier needs no check.
                    if (false == WaitSolInfo.IsHelpSoldier)
                    {
                        if (false == m_SoldierManager.IsCanInsertHelpSol())
                            return;
                    }
                }

                // The occupant leaves its wait slot and its batch state is cleared before its
                // possible reuse below.
                m_WaitSolManager.Delete(WaitSolInfo.Position - 1);
				
                WaitSolInfo.Clear();

                // 출전목록에서 넘어 올 경우에만 공격 순서를 계승받음
                if (eNEWCOLOSSEUM_BATCH_TYPE.BATTLE == NewColoSolInfo.BatchType) 
                {
                    // The displaced wait soldier moves into the grid cell the dragged soldier left
                    // and keeps that cell's attack order, so a grid-to-wait drop becomes an
                    // exchange.
                    WaitSolInfo.AttackOrder = NewColoSolInfo.AttackOrder;
                    m_GridSolManager.SetGridSol(NewColoSolInfo.Position - 1, WaitSolInfo);
                }
            }
            else
            {
                // 지원병력 배치 조건
                if (NewColoSolInfo.IsHelpSoldier && NewColoSolInfo.BatchType == eNEWCOLOSSEUM_BATCH_TYPE.READY)
                {
                    if (false == m_SoldierManager.IsCanInsertHelpSol())
                        return;
                }
                
                // 출전목록에서 넘어온 경우 출전목록에서 삭제
                if (eNEWCOLOSSEUM_BATCH_TYPE.BATTLE == NewColoSolInfo.BatchType) 
                    DeleteGridSol(NewColoSolInfo);
            }

            // Stores the soldier in the target slot on every path of this branch that did not
            // return early.
            m_WaitSolManager.SetWaitSol(Obj, NewColoSolInfo);
            m_SoldierManager.UpdateDuplicateBatchType(NewColoSolInfo);
        }

        UpdateRaadySolItem();

        int i32WaitCount = m_SoldierManager.GetSolCount(eNEWCOLOSSEUM_BATCH_TYPE.WAIT);
        SetWaitCount(i32WaitCount);

        int i32BattleCount = m_SoldierManager.GetSolCount(eNEWCOLOSSEUM_BATCH_TYPE.BATTLE);
        SetBattleCount(i32BattleCount);

        int i32HelpCount = m_SoldierManager.GetInsertHelpSolCount();
        SetHelpSolCount(i32HelpCount);
    }

    /// <summary>
    /// Removes a soldier from the grid or the wait slots according to its batch type. READY and
    /// DUPLI soldiers cause only a ready-list repaint.
    /// </summary>
    public void DeleteSol(NewColosseumSoldierInfo NewColoSolInfo)
    {
        if (AvaliableManager.IsNullptr(NewColoSolInfo))
            return;

        switch (NewColoSolInfo.BatchType)
        {
            case eNEWCOLOSSEUM_BATCH_TYPE.BATTLE:
                DeleteGridSol(NewColoSolInfo);
                break;
            case eNEWCOLOSSEUM_BATCH_TYPE.WAIT:
                DeleteWaitSol(NewColoSolInfo);
                break;
        }

        UpdateRaadySolItem();
    }

    /// <summary>
    /// Reloads everything from save slot i8SlotIndex. All managers are emptied first, so nothing
    /// from the previous arrangement survives. Each stored Position is one-based and becomes index
    /// Position - 1.
    /// </summary>
    public void UpdateSolItemListAll(byte i8SlotIndex)
    {
        m_SoldierManager.Clear();

        m_GridSolManager.Clear();
        m_WaitSolManager.Clear();

        UpdateNewColosseumSoldierinfo(i8SlotIndex);

        // Grid Sol
        List<NewColosseumSoldierInfo> TempGridSolList = m_SoldierManager.GetSolList(eNEWCOLOSSEUM_BATCH_TYPE.BATTLE);

        for (int i = 0; i < TempGridSolList.Count; ++i)
        {
            // Set
            m_GridSolManager.SetGridSol(TempGridSolList[i].Position - 1, TempGridSolList[i]);
            // Update Duplicate
            m_SoldierManager.UpdateDuplicateBatchType(TempGridSolList[i]);
        }

        // Wait Sol
        List<NewColosseumSoldierInfo> TempWaitSolList = m_SoldierManager.GetSolList(eNEWCOLOSSEUM_BATCH_TYPE.WAIT);

        for (int i = 0; i < TempWaitSolList.Count; ++i)
        {
            // Set
            m_WaitSolManager.SetWaitSol(TempWaitSolList[i].Position - 1, TempWaitSolList[i]);
            // Update Duplicate
            m_SoldierManager.UpdateDuplicateBatchType(TempWaitSolList[i]);
        }

        // Update Ready Scroll List
        UpdateRaadySolItem();

        int i32BattleCount = m_SoldierManager.GetSolCount(eNEWCOLOSSEUM_BATCH_TYPE.BATTLE);
        SetBattleCount(i32BattleCount);

        int i32WaitCount = m_SoldierManager.GetSolCount(eNEWCOLOSSEUM_BATCH_TYPE.WAIT);
        SetWaitCount(i32WaitCount);
    }

    #region Hepler
    /// <summary>
    /// Returns default(T), which is null for control classes, when no control has that name or when
    /// the control is not of type T.
    /// </summary>
    public T GetControl<T>(string strName)
    {
        T Result = default(T);

        IUIObject TargetUIObject = base.GetControl(strName);

        if (AvaliableManager.IsNullptr(TargetUIObject))
            return Result;

        if (AvaliableManager.IsSameType<T>(TargetUIObject))
        {
            // The cast goes through object because T has no constraint that would allow a direct
            // conversion from IUIObject.
            Result = (T)(object) TargetUIObject;
            return Result;
        }

        return Result;
    }

    /// <summary>
    /// Builds a rectangle the size of the list's box collider, centred on the list's world
    /// position, and tests the mouse ray origin against it. Example: position (0, 0) and size (200,
    /// 400) give x from -100 to 100 and y from -200 to 200. Returns false when the collider is not
    /// a BoxCollider.
    /// </summary>
    private bool IsInsideNLB(NewListBox nlbTarget)
    {
        Vector3 NLBPos = nlbTarget.transform.position;
        BoxCollider ParentBoxCol = nlbTarget.collider as BoxCollider;

        if (null == ParentBoxCol)
            return false;

        Rect ParentRect = new Rect();
        ParentRect.x = NLBPos.x - ParentBoxCol.size.x * 0.5f;
        ParentRect.y = NLBPos.y - ParentBoxCol.size.y * 0.5f;
        ParentRect.width = ParentBoxCol.size.x;
        ParentRect.height = ParentBoxCol.size.y;

        Vector2 CursorPos = Vector2.zero;

        CursorPos.x = ArebaSolGridSave_MovingTexture.GetMousePoint().origin.x;
        CursorPos.y = ArebaSolGridSave_MovingTexture.GetMousePoint().origin.y;

        if (ParentRect.Contains(CursorPos))
            return true;            

        return false;
    }
    #endregion

    /// <summary>
    /// Loads the slot dialog only once; later calls keep the existing reference.
    /// </summary>
    public void LoadSlotDlg()
    {
        if (null == m_SaveSlotDlg)
            m_SaveSlotDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NEWCOLOSSEUMSOLGRIDSAVE_SLOT_DLG) as NewColosseumSolGridSaveSlotDlg;
    }

    /// <summary>
    /// The form is fetched from the FormsManager rather than taken from the field, so an open slot
    /// dialog is closed even when the field is null.
    /// </summary>
    private void CloseSlotDlg()
    {
        m_SaveSlotDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWCOLOSSEUMSOLGRIDSAVE_SLOT_DLG) as NewColosseumSolGridSaveSlotDlg;

        if (false == AvaliableManager.IsNullptr(m_SaveSlotDlg))
        {
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.NEWCOLOSSEUMSOLGRIDSAVE_SLOT_DLG);
            m_SaveSlotDlg = null;
        }
    }

    // 전투목록 소환수 카운트
    private void SetBattleCount(int i32BatchCount)
    {
        // Three battle places, the same limit used by OnClickAutoBatch and the save loop.
        int i32MaxBatchCount = 3;

        string strTemp = string.Empty;

        // Example: two battle soldiers fill count1 = 2 and count2 = 3 into interface text 3183.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3183"), "count1", i32BatchCount, "count2", i32MaxBatchCount);

        m_lbBattleCount.SetText(strTemp);
    }

    // 대기목록 카운트
    private void SetWaitCount(int i32BatchCount)
    {
        int i32MaxBatchCount = NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(eNEWCOLOSSEUM_CONSTANT.NCCON_BATCH_WAIT_SOLDIER_ADD_COUNT);           
        
        // -1 from the constant table leaves the label unchanged.
        if (-1 == i32MaxBatchCount)
            return;

        string strTemp = string.Empty;

        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4370"), "count1", i32BatchCount, "count2", i32MaxBatchCount);

        m_lbWaitCount.SetText(strTemp);
    }

    // 지원병력 카운트
    private void SetHelpSolCount(int i32BatchCount)
    {
        int i32MaxBatchCount = NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(eNEWCOLOSSEUM_CONSTANT.NCCON_MAX_HELP_SOLDIER);

        // Same -1 rule as the wait counter; the help counter reuses interface text 3183 with the
        // configured maximum.
        if (-1 == i32MaxBatchCount)
            return;

        string strTemp = string.Empty;

        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3183"), "count1", i32BatchCount, "count2", i32MaxBatchCount);

        m_lbHelpSolCount.SetText(strTemp);
    }

    /// <summary>
    /// Sums the fight power of each valid battle soldier in a 64-bit total, then writes the result,
    /// converted by ANNUALIZED.Convert, into interface text 3804.
    /// </summary>
    private void SetBattleSolTotalPower()
    {
        Int64 i64TotalPower = 0;
        List<NewColosseumSoldierInfo> VecBattleSolList = m_SoldierManager.GetSolList(eNEWCOLOSSEUM_BATCH_TYPE.BATTLE);

        for (int i = 0; i < VecBattleSolList.Count; ++i)
        {			
			if(false == VecBattleSolList[i].IsValid())
				continue;
            i64TotalPower += VecBattleSolList[i].SoldierInfo.GetFightPower();
        }

        string strTemp = string.Empty;

        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3804"), "count", ANNUALIZED.Convert(i64TotalPower));

        m_lbTotalPower.SetText(strTemp);
    }

    #region Event
    //UI Event callbacks
    private void OnClickReadySol(IUIObject Obj)
    {
        if (AvaliableManager.IsNullptr(((IEZDragDrop)Obj).Data))
            return;

        NkSoldierInfo SolInfo = AvaliableManager.GetObject<NkSoldierInfo>(((IEZDragDrop)Obj).Data);

        if (AvaliableManager.IsNullptr(SolInfo))
            return;

        if (false == SolInfo.IsValid())
            return;

        NewColosseumSoldierInfo NewColoSolInfo = m_SoldierManager.GetSoldierInfo(SolInfo.GetSolID());

        if (AvaliableManager.IsNullptr(NewColoSolInfo))
            return;

        if (false == NewColoSolInfo.IsValid())
            return;

        if (AvaliableManager.IsNullptr(m_SkillData))
            return;

        if (eNEWCOLOSSEUM_BATCH_TYPE.READY != NewColoSolInfo.BatchType)
            return;

        m_SkillData.SetVisible(true);
        m_SkillData.SetData(NewColoSolInfo);

        NewColosseumSolGridSaveClickTexture.CreateMovingTexture(NewColoSolInfo);
    }

    /// <summary>
    /// Validates the arrangement and sends it for the slot selected in the slot dialog. Any failed
    /// rule returns without sending the built request. Some failures also clear the whole
    /// arrangement first.
    /// </summary>
    private void OnClickSave(IUIObject Obj)
    {
        NrMyCharInfo CharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

        if (AvaliableManager.IsNullptr(CharInfo))
            return;

        if (AvaliableManager.IsNullptr(m_SaveSlotDlg))
            return;

        byte i8SaveSloptIndex = m_SaveSlotDlg.GetSlotIndex();

        // Only slot indices 0 to 3 are accepted.
        if (0 > i8SaveSloptIndex || 4 <= i8SaveSloptIndex)
            return;

        GS_NEWCOLOSSEUM_BATCH_SET_REQ BatchSetReq = new GS_NEWCOLOSSEUM_BATCH_SET_REQ();
        BatchSetReq.BatchData.ui8SlotIndex = i8SaveSloptIndex;

        List<NewColosseumSoldierInfo> BattleBatchSolList = m_SoldierManager.GetBattleBatchSolList();
        List<NewColosseumSoldierInfo> WaitBatchSolList = m_SoldierManager.GetWaitBatchSolList();

        // 지원 병력 넘음
        int MaxHelpSoldierValue = NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(eNEWCOLOSSEUM_CONSTANT.NCCON_MAX_HELP_SOLDIER);

        if (MaxHelpSoldierValue == -1)
            return;

        // Too many help soldiers clears the arrangement and shows a notice instead of saving.
        if (MaxHelpSoldierValue < m_SoldierManager.GetInsertHelpSolCount())
        {
            OnClickClear(null);
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("603"));
            return;
        }
        

        List<int> SaveAttackOrderList = new List<int>();

        // 공격순서 중복
        for (int i = 0; i < BattleBatchSolList.Count; i++)
        {
            if (false == SaveAttackOrderList.Contains(BattleBatchSolList[i].AttackOrder))
                SaveAttackOrderList.Add(BattleBatchSolList[i].AttackOrder);
            else
            {
                OnClickClear(null);
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("603"));
                return;
            }
        }
        
        // k counts only the entries actually written, so a skipped invalid soldier leaves no gap.
        // Example: valid, invalid, valid fill entries 0 and 1.
        int k = 0;

        for (int i = 0; i < BattleBatchSolList.Count; i++)
        {
            if (3 <= i)
                break;

            if (i + 1 > BattleBatchSolList.Count)
                continue;

            if (false == BattleBatchSolList[i].IsValid())
                continue;

            int nKind = BattleBatchSolList[i].SoldierInfo.GetCharKind();
            // A restricted soldier kind aborts the whole save with a notice.
            if (NrTSingleton<NewColosseumManager>.Instance.IsLimitSoldier(nKind))
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("603"));
                return;
            }

            // A negative soldier ID is accepted only for a character kind that CharInfo reports as
            // a GM help kind.
            if (0 > BattleBatchSolList[i].SoldierInfo.GetSolID() && false == CharInfo.IsNewColosseumGmHelpCharKind(nKind))
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("603"));
                return;
            }
            
            BatchSetReq.BatchData.i64BattleSolID[k] = BattleBatchSolList[i].SoldierInfo.GetSolID();
            BatchSetReq.BatchData.ui8BattleSolPosition[k] = BattleBatchSolList[i].Position;
            BatchSetReq.BatchData.ui8BattleSolAttackOrder[k] = BattleBatchSolList[i].AttackOrder;

            // The entry is written before this check. An attack order above 3 clears the
            // arrangement and sends a request carrying only the slot index in place of the built
            // one.
            if(3 < BattleBatchSolList[i].AttackOrder)
            {
                OnClickClear(null);
                GS_NEWCOLOSSEUM_BATCH_SET_REQ BatchSetReq_tmp = new GS_NEWCOLOSSEUM_BATCH_SET_REQ();
                BatchSetReq_tmp.BatchData.ui8SlotIndex = i8SaveSloptIndex;
                PROTOCOL.SendPacket.GetInstance().SendObject(2912, BatchSetReq_tmp);
                return;
            }
            
            k++;
        }

        // 대기 병력
        k = 0;

        if (0 < WaitBatchSolList.Count)
        {
            // Scans up to ten wait entries. Indices past the list length are skipped, not ended,
            // so the loop always runs ten times.
            for (int i = 0; i < 10; ++i)
            {
                if (i + 1 > WaitBatchSolList.Count)
                    continue;

                if (false == WaitBatchSolList[i].IsValid())
                    continue;
                int nKind = WaitBatchSolList[i].SoldierInfo.GetCharKind();
                if (NrTSingleton<NewColosseumManager>.Instance.IsLimitSoldier(nKind))
                {
                    // A restricted wait soldier aborts the save without any message.
                    return;
                }

                if (0 > WaitBatchSolList[i].SoldierInfo.GetSolID() && false == CharInfo.IsNewColosseumGmHelpCharKind(nKind))
                {
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("603"));
                    return;
                }

                BatchSetReq.BatchData.i64WaitSolID[k] = WaitBatchSolList[i].SoldierInfo.GetSolID();
                k++;
            }
        }

        PROTOCOL.SendPacket.GetInstance().SendObject(2912, BatchSetReq);
    }

    /// <summary>
    /// Empties all three managers and repaints the ready list and the battle and wait counters.
    /// </summary>
    private void OnClickClear(IUIObject Obj)
    {
        ClearBatchData();

        //Ready Sol
        UpdateRaadySolItem();

        int i32BattleCount = m_SoldierManager.GetSolCount(eNEWCOLOSSEUM_BATCH_TYPE.BATTLE);
        SetBattleCount(i32BattleCount);

        int i32WaitCount = m_SoldierManager.GetSolCount(eNEWCOLOSSEUM_BATCH_TYPE.WAIT);
        SetWaitCount(i32WaitCount);
    }

    /// <summary>
    /// Clears the arrangement, then fills it in list order, skipping invalid, DUPLI and help
    /// soldiers. Example: a wait constant of 5 gives a limit of 8. The first three eligible
    /// soldiers go to grid cells 0 to 2 with fresh attack orders, the next five go to wait slots 0
    /// to 4, and the ninth stops the loop.
    /// </summary>
    private void OnClickAutoBatch(IUIObject Obj)
    {
        ClearBatchData();

        int i32BattleCount = 0;
        int i32MaxBatchCount = 3;
        int i32WaitBatchCount = NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(eNEWCOLOSSEUM_CONSTANT.NCCON_BATCH_WAIT_SOLDIER_ADD_COUNT);
        
        // Without the wait constant nothing is placed, although the arrangement has already been
        // cleared.
        if (-1 == i32WaitBatchCount)
            return;

        int i32MaxPossibleBatchCount = i32MaxBatchCount + i32WaitBatchCount;

        List<NewColosseumSoldierInfo> ReadySolList = m_SoldierManager.GetSolList();

        for (int i = 0; i < ReadySolList.Count; i++)
        {
			if(false == ReadySolList[i].IsValid())
				continue;
			
            if (eNEWCOLOSSEUM_BATCH_TYPE.DUPLI == ReadySolList[i].BatchType)
                continue;

            if (ReadySolList[i].IsHelpSoldier)
                continue;

            if (i32MaxBatchCount > i32BattleCount)
            {
                ReadySolList[i].AttackOrder = m_SoldierManager.GetNextAttackOrder();
                m_GridSolManager.SetGridSol(i32BattleCount, ReadySolList[i]);
                m_SoldierManager.UpdateDuplicateBatchType(ReadySolList[i]);
            }
            else
            {
                if (i32MaxPossibleBatchCount <= i32BattleCount)
                    break;

                // Once the three battle places are filled, the running count maps to wait slots:
                // count 3 gives slot 0, count 7 gives slot 4.
                int i32WaitSolPos = i32BattleCount - i32MaxBatchCount;
                m_WaitSolManager.SetWaitSol(i32WaitSolPos, ReadySolList[i]);
                m_SoldierManager.UpdateDuplicateBatchType(ReadySolList[i]);
            }

            ++i32BattleCount;
        }

        //Ready Sol
        UpdateRaadySolItem();

        int i32BattleSolCount = m_SoldierManager.GetSolCount(eNEWCOLOSSEUM_BATCH_TYPE.BATTLE);
        SetBattleCount(i32BattleSolCount);

        int i32WaitSolCount = m_SoldierManager.GetSolCount(eNEWCOLOSSEUM_BATCH_TYPE.WAIT);
        SetWaitCount(i32WaitSolCount);
    }

    /// <summary>
    /// Switches which soldiers the list rows show, then repaints their batch-state markers.
    /// </summary>
    private void OnClickSolListTypeChange(IUIObject Obj)
    {
        ChangeSolListType();
        UpdateRaadySolItem();
    }
    #endregion

    #region Callback
    /// <summary>
    /// Rebuilds the row at i32Index from the full soldier list; an index past the list's end is
    /// ignored.
    /// </summary>
    private void ReadySolScrollCallBack(IUIObject Obj, int i32Index)
    {
        List<NewColosseumSoldierInfo> vTempList = m_SoldierManager.GetSolList();

        if (vTempList.Count <= i32Index)
            return;

        m_nlbReadySol.UpdateContents(i32Index, GetReadySolItem(vTempList[i32Index]));
    }
    #endregion

    #region UI Control
    /// <summary>
    /// Requires the player's character info. Loads the last saved slot, then builds the ready list,
    /// the wait slots and the grid, in that order.
    /// </summary>
    private void InitSolItemListAll()
    {
        NrMyCharInfo CharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

        if (AvaliableManager.IsNullptr(CharInfo))
            return;

        UpdateNewColosseumSoldierinfo(NrTSingleton<NewColosseumManager>.Instance.GetLastBatchIndex());

        //출전 목록
        InitRaadySolItemList();
            
        // 대기 병력
        InitWaitSolItemList();

        // 전투 목록
        InitBattleSol();

        int i32HelpCount = m_SoldierManager.GetInsertHelpSolCount();
        SetHelpSolCount(i32HelpCount);
    }

    /// <summary>
    /// Help soldiers are left out because the list starts in own-soldier mode; ChangeSolListType
    /// adds them later.
    /// </summary>
    private void InitRaadySolItemList()
    {
        List<NewColosseumSoldierInfo> vTempList = m_SoldierManager.GetSolList();

        for (int i = 0; i < vTempList.Count; i++)
        {
            if (vTempList[i].IsHelpSoldier)
                continue;

            NewListItem ItemList = GetReadySolItem(vTempList[i]);

            if (AvaliableManager.IsNullptr(ItemList))
                continue;

            m_nlbReadySol.Add(ItemList);
        }

        m_nlbReadySol.RepositionItems();
    }

    /// <summary>
    /// Creates exactly one wait entry per allowed slot, empty or filled. Example: a limit of 5 with
    /// soldiers at positions 2 and 4 gives empty, soldier, empty, soldier, empty.
    /// </summary>
    private void InitWaitSolItemList()
    {
        List<NewColosseumSoldierInfo> vTempWaitSolList = m_SoldierManager.GetSolList(eNEWCOLOSSEUM_BATCH_TYPE.WAIT);
        int i32WaitMaxSolCount = NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(eNEWCOLOSSEUM_CONSTANT.NCCON_BATCH_WAIT_SOLDIER_ADD_COUNT);

        // If there are more wait soldiers than slots, or the constant is -1, no wait entries are
        // created.
        if (i32WaitMaxSolCount < vTempWaitSolList.Count)
            return;

        vTempWaitSolList.Sort(delegate(NewColosseumSoldierInfo Lhs, NewColosseumSoldierInfo Rhs)
        {
            return Lhs.Position.CompareTo(Rhs.Position);
        });

        for (int i = 0; i < i32WaitMaxSolCount; ++i)
        {
            if (0 == vTempWaitSolList.Count)
                m_WaitSolManager.InsertEmptyData();
            else
            {
                // Matches only the head of the sorted list. Positions must be distinct and lie
                // within 1 to the limit, or the head never matches and the soldiers after it are
                // not placed.
                if (i == vTempWaitSolList[0].Position - 1)
                {
                    m_WaitSolManager.InsertWaitSol(vTempWaitSolList[0]);
                    vTempWaitSolList.RemoveAt(0);
                }
                else
                    m_WaitSolManager.InsertEmptyData();
            }
        }

        int i32WaitCount = m_SoldierManager.GetSolCount(eNEWCOLOSSEUM_BATCH_TYPE.WAIT);
        SetWaitCount(i32WaitCount);
    }

    /// <summary>
    /// Puts each stored battle soldier into cell Position - 1, then refreshes the battle counter.
    /// </summary>
    private void InitBattleSol()
    {
        List<NewColosseumSoldierInfo> vTempBattleSolList = m_SoldierManager.GetSolList(eNEWCOLOSSEUM_BATCH_TYPE.BATTLE);

        for (int i = 0; i < vTempBattleSolList.Count; i++)
        {
            int i32ItemIndex = vTempBattleSolList[i].Position - 1;
            m_GridSolManager.SetGridSol(i32ItemIndex, vTempBattleSolList[i]);
        }

        int i32BattleCount = m_SoldierManager.GetSolCount(eNEWCOLOSSEUM_BATCH_TYPE.BATTLE);
        SetBattleCount(i32BattleCount);
    }
    #endregion

    #region Item Update
    /// <summary>
    /// Repaints every row's markers from the soldier manager's current batch types. Row elements
    /// are 2 costume icon, 3 state label, 4 duplicate image, 5 duplicate label and 6 artifact icon.
    /// Rows whose data is not a valid soldier known to the manager are skipped.
    /// </summary>
    private void UpdateRaadySolItem()
    {
        for (int i = 0; i < m_nlbReadySol.Count; ++i)
        {
            if (AvaliableManager.IsNullptr(m_nlbReadySol.GetItem(i).Data))
                continue;

            NkSoldierInfo SolInfo = AvaliableManager.GetObject<NkSoldierInfo>(m_nlbReadySol.GetItem(i).Data);

            if (AvaliableManager.IsNullptr(SolInfo))
                continue;

            if (false == SolInfo.IsValid())
                continue;

            NewColosseumSoldierInfo NewColoSolInfo = m_SoldierManager.GetSoldierInfo(SolInfo.GetSolID());

            if (AvaliableManager.IsNullptr(NewColoSolInfo))
                continue;

            DrawTexture dtCostumeIcon = AvaliableManager.GetObject<DrawTexture>(m_nlbReadySol.GetItem(i).GetElement(2));
            DrawTexture dtDuplicateImage = AvaliableManager.GetObject<DrawTexture>(m_nlbReadySol.GetItem(i).GetElement(4));
            Label lbSolState = AvaliableManager.GetObject<Label>(m_nlbReadySol.GetItem(i).GetElement(3));
            Label lbSolDuplicate = AvaliableManager.GetObject<Label>(m_nlbReadySol.GetItem(i).GetElement(5));
            DrawTexture dtArtifactIcon = AvaliableManager.GetObject<DrawTexture>(m_nlbReadySol.GetItem(i).GetElement(6));

            dtArtifactIcon.Visible = SolInfo.IsArtifact();

            switch (NewColoSolInfo.BatchType)
            {
                case eNEWCOLOSSEUM_BATCH_TYPE.BATTLE:
                case eNEWCOLOSSEUM_BATCH_TYPE.WAIT:
                    dtDuplicateImage.Visible = false;
                    lbSolDuplicate.Visible = false;
                    dtCostumeIcon.Visible = true;
                    lbSolState.Visible = true;
                    lbSolState.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4405");
                    break;
                case eNEWCOLOSSEUM_BATCH_TYPE.READY:
                    dtDuplicateImage.Visible = false;
                    lbSolDuplicate.Visible = false;
                    dtCostumeIcon.Visible = false;
                    lbSolState.Visible = false;
                    break;
                case eNEWCOLOSSEUM_BATCH_TYPE.DUPLI:
                    dtDuplicateImage.Visible = true;
                    lbSolDuplicate.Visible = true;
                    lbSolDuplicate.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4408");                   
                    dtCostumeIcon.Visible = false;
                    lbSolState.Visible = false;
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Loads the saved arrangement for the given slot into the soldier manager. It does nothing if
    /// the character info or that slot's data is missing.
    /// </summary>
    private void  UpdateNewColosseumSoldierinfo(byte i8SlotIndex)
    {
        NrMyCharInfo MyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

        if (AvaliableManager.IsNullptr(MyCharInfo))
            return;

        NEWCOLOSSEUM_BATCH_DATA NewColosseumBatchData = MyCharInfo.GetNewColosseumBatchData(i8SlotIndex);

        if (AvaliableManager.IsNullptr(NewColosseumBatchData))
            return;

        m_SoldierManager.UpdateNewColosseumSoldier(NewColosseumBatchData);
    }
    #endregion

    #region Solider Control
    // 출전목록에 따른 병사 제거
    private void DeleteGridSol(NewColosseumSoldierInfo NewColoSolInfo)
    {
        if (AvaliableManager.IsNullptr(NewColoSolInfo))
            return;

        if (false == NewColoSolInfo.IsValid())
            return;

        // Delete Grid Sol
        byte ui8GridSolPos = (byte)(NewColoSolInfo.Position - 1);
        m_GridSolManager.Delete(ui8GridSolPos);
        m_SoldierManager.ReparrangeAttckOrder(NewColoSolInfo);
        m_GridSolManager.UpdateAttackOrder();

        NewColoSolInfo.Clear();
        m_SoldierManager.UpdateDuplicateBatchType(NewColoSolInfo);

        int i32BattleCount = m_SoldierManager.GetSolCount(eNEWCOLOSSEUM_BATCH_TYPE.BATTLE);
        SetBattleCount(i32BattleCount);
    }

    // 대기목록에 따른 병사 제거
    private void DeleteWaitSol(NewColosseumSoldierInfo NewColoSolInfo)
    {
        if (AvaliableManager.IsNullptr(NewColoSolInfo))
            return;

        if (false == NewColoSolInfo.IsValid())
            return;

        // Delete Wait Sol
        byte ui8WaitSolPos = (byte)(NewColoSolInfo.Position - 1);
        m_WaitSolManager.Delete(ui8WaitSolPos);

        NewColoSolInfo.Clear();
        m_SoldierManager.UpdateDuplicateBatchType(NewColoSolInfo);

        int i32WaitCount = m_SoldierManager.GetSolCount(eNEWCOLOSSEUM_BATCH_TYPE.WAIT);
        SetWaitCount(i32WaitCount);
    }

    // 병사 캐릭터 배치 정보 초기화
    private void ClearBatchData()
    {
        m_SoldierManager.Clear();

        //Grid
        m_GridSolManager.Clear();

        //WaitSol
        m_WaitSolManager.Clear();
    }
    #endregion

    #region Item Control
    /// <summary>
    /// Builds one ready-list row. Element 1 is the portrait, wired to OnClickReadySol. The row's
    /// Data holds the soldier info, which UpdateRaadySolItem uses to find the soldier again by its
    /// ID. Returns null for a null or invalid soldier.
    /// </summary>
    private NewListItem GetReadySolItem(NewColosseumSoldierInfo NewColoSolInfo)
    {
        if (AvaliableManager.IsNullptr(NewColoSolInfo))
            return null;

        if (false == NewColoSolInfo.IsValid())
            return null;

        NewListItem ItemList = new NewListItem(m_nlbReadySol.ColumnNum, true);
        NkListSolInfo ListSolInfo = new NkListSolInfo();

        // 오른쪽 병사 리스트 아이템
        ListSolInfo.ExPlusGrade = NrTSingleton<ExPlusEvolutionManager>.Instance.Get_ExPlusEvolutionGrade(NewColoSolInfo.SoldierInfo);
        ListSolInfo.SolCharKind = NewColoSolInfo.SoldierInfo.GetCharKind();
        ListSolInfo.SolGrade = NewColoSolInfo.SoldierInfo.GetGrade();
        ListSolInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(NewColoSolInfo.SoldierInfo);
        ItemList.SetListItemData(1, ListSolInfo, NewColoSolInfo.SoldierInfo, null, OnClickReadySol);
        ItemList.Data = NewColoSolInfo.SoldierInfo;

        // Sets the same markers as UpdateRaadySolItem so a new row starts in the correct state.
        switch (NewColoSolInfo.BatchType)
        {
            case eNEWCOLOSSEUM_BATCH_TYPE.BATTLE:
            case eNEWCOLOSSEUM_BATCH_TYPE.WAIT:
                ItemList.SetListItemData(2, true);
                ItemList.SetListItemData(3, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4405"), null, null, null, true);
                ItemList.SetListItemData(4, false);
                ItemList.SetListItemData(5, false);
                break;
            case eNEWCOLOSSEUM_BATCH_TYPE.READY:
                ItemList.SetListItemData(2, false);
                ItemList.SetListItemData(3, false);
                ItemList.SetListItemData(4, false);
                ItemList.SetListItemData(5, false);
                break;
            case eNEWCOLOSSEUM_BATCH_TYPE.DUPLI:
                ItemList.SetListItemData(2, false);
                ItemList.SetListItemData(3, false);
                ItemList.SetListItemData(4, true);
                ItemList.SetListItemData(5, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4408"), null, null, null, true);
                break;
            default:
                break;
        }

        // The artifact icon appears only for own soldiers that have an artifact; in help mode it
        // is always hidden.
        switch (m_eCurrentSolListType)
        {
            case eNEWCOLOSSEUM_SOL_LIST_TYPE.eNEWCOLOSSEUM_SOL_LIST_MY_SOL:
                if (NewColoSolInfo.SoldierInfo.IsArtifact())
                {
                    ItemList.SetListItemData(6, "Main_B_Artifacts02", null, null, null, true);
                    ItemList.SetListItemData(6, true);
                }
                else
                    ItemList.SetListItemData(6, false);
                break;
            case eNEWCOLOSSEUM_SOL_LIST_TYPE.eNEWCOLOSSEUM_SOL_LIST_HELP_SOL:
                ItemList.SetListItemData(6, false);
                break;
            default:
                break;
        }

        ItemList.SetListItemData(7, false);
        ItemList.SetListItemData(8, false);

        // 용병잠금
        ItemList.SetListItemData(9, false);

        // Element 11 shows a nature icon only when the manager supplies a texture loader for this
        // soldier.
        UIBaseInfoLoader ImageIconLoader = NrTSingleton<DemigodManager>.Instance.Get_NatureUpdateIconTexture(NewColoSolInfo.SoldierInfo);
        if (null == ImageIconLoader)
            ItemList.SetListItemData(11, false);
        else
            ItemList.SetListItemData(11, ImageIconLoader, null, null, null);

        return ItemList;
    }
    #endregion

    /// <summary>
    /// Toggles between own and help soldiers by reusing rows. Rows below both list lengths get a
    /// new portrait and data in place. Example: 5 own and 2 help soldiers, switching to help,
    /// rewrites rows 0 and 1 and parks rows 2 to 4. Switching back rewrites rows 0 and 1 and
    /// re-adds the three parked rows.
    /// </summary>
    private void ChangeSolListType()
    {
        // The switch is refused with a notice while the list box reports reserved items.
        if (0 != m_nlbReadySol.GetReserverItemCount())
        {
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("508"));
            return;
        }

        List<NewColosseumSoldierInfo> VecHelpSoldierList = m_SoldierManager.GetHelpSoldierList();
        List<NewColosseumSoldierInfo> VecUserSoldierList = m_SoldierManager.GetUserSoldierList();
        List<NewColosseumSoldierInfo> VecCurrentSolList = null;
        bool bIsAddItem = false;

        switch (m_eCurrentSolListType)
        {
            case eNEWCOLOSSEUM_SOL_LIST_TYPE.eNEWCOLOSSEUM_SOL_LIST_MY_SOL:
                m_btSolListType.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3198"));
                m_eCurrentSolListType = eNEWCOLOSSEUM_SOL_LIST_TYPE.eNEWCOLOSSEUM_SOL_LIST_HELP_SOL;
                VecCurrentSolList = VecHelpSoldierList;
                bIsAddItem = false;
                break;
            case eNEWCOLOSSEUM_SOL_LIST_TYPE.eNEWCOLOSSEUM_SOL_LIST_HELP_SOL:
                m_btSolListType.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4442"));
                m_eCurrentSolListType = eNEWCOLOSSEUM_SOL_LIST_TYPE.eNEWCOLOSSEUM_SOL_LIST_MY_SOL;
                VecCurrentSolList = VecUserSoldierList;
                bIsAddItem = true;
                break;
            default:
                return;
        }

        int i32UserSolCount = VecUserSoldierList.Count;
        int i32HelpSolCount = VecHelpSoldierList.Count;

        // Rows at indices at or beyond the own-soldier count exist only in help mode. They are
        // removed when returning to own soldiers and built fresh when entering help mode.
        for (int i = 0; i < i32HelpSolCount; ++i)
        {
            if (i >= i32UserSolCount)
            {
                if (bIsAddItem)
                    m_nlbReadySol.RemoveItem(i32UserSolCount);
                else
                {
                    NewListItem ItemList = GetReadySolItem(VecCurrentSolList[i]);

                    if (null == ItemList)
                        continue;

                    m_nlbReadySol.Add(ItemList);
                }
            }
            else
            {
                UIListItemContainer ItemList = m_nlbReadySol.GetItem(i);
                if (null == ItemList)
                    continue;

                ItemTexture itemIcon = ItemList.GetElement(1) as ItemTexture;
                if (null == itemIcon)
                    continue;

                NewColosseumSoldierInfo WantedInfo = VecCurrentSolList[i];

                if (null == WantedInfo)
                    continue;

                NkListSolInfo ListSolInfo = new NkListSolInfo();
                ListSolInfo.SolGrade = WantedInfo.SoldierInfo.GetGrade();
                ListSolInfo.SolCharKind = WantedInfo.SoldierInfo.GetCharKind();
                ListSolInfo.ExPlusGrade = NrTSingleton<ExPlusEvolutionManager>.Instance.Get_ExPlusEvolutionGrade(WantedInfo.SoldierInfo);
                ListSolInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(WantedInfo.SoldierInfo);
                itemIcon.SetSolImageTexure(eCharImageType.SMALL, ListSolInfo);
                itemIcon.Data = WantedInfo.SoldierInfo;
                ItemList.data = WantedInfo.SoldierInfo;
                
            }
        }

        // A positive difference is the number of own-soldier rows that must be parked or restored;
        // a zero or negative difference skips the loop.
        int count = i32UserSolCount - i32HelpSolCount;

        for (int i = 0; i < count; ++i )
        {
            if (bIsAddItem)
            {
                if (m_RemoveSoldierList.Count <= i)
                    continue;

                UIListItemContainer item = m_RemoveSoldierList[i];
                if (null == item)
                    continue;

                m_nlbReadySol.AddItem(item);
            }
            else
            {
                UIListItemContainer item = m_nlbReadySol.GetItem(i32HelpSolCount);
                if (null == item)
                    continue;

                // The row is taken out without being destroyed, kept in m_RemoveSoldierList and
                // hidden, so it can be re-added intact later.
                m_nlbReadySol.RemoveItem(i32HelpSolCount, false);

                m_RemoveSoldierList.Add(item);
                item.Visible = bIsAddItem;
            }
        }

        // All parked rows are back in the list, so the list is emptied to keep OnClose from
        // destroying rows that are still shown.
        if (bIsAddItem)
            m_RemoveSoldierList.Clear();

        m_nlbReadySol.RepositionItems();
        // Repositions the rows and scrolls back to the top after the rows have been swapped.
        m_nlbReadySol.ScrollToItem(0, 0);
    }
}

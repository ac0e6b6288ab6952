/*
 * Drives the top strip of the arena battle screen: ten slots showing the opposing defence soldiers
 * in attack order, with active, finished, dead, stun and attack-target markers, plus the exit
 * message box and a downloaded wait-count effect. SetComponent binds the slot controls and
 * per-slot effect holders, then Initialize fills the slots from the player's arena target info and
 * loads or fetches the sibling batch-sol and control dialogs. Battle code then calls the
 * Set*Control methods with an ally side: ADVANTAGE is forwarded to the batch-sol dialog, other
 * sides update this form's slots, matched by char kind. bESC carries whether the exit box was
 * opened from the escape path through to its yes/no handlers.
 */
using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

public class Battle_Arena_Control_TopDlg : Form
{
    private Label m_LB_Turninfo;
    private Button m_BTN_Exit;
    private Label m_LB_ArenaRepeat;
    private Label m_LB_PlayerName;
    /// <summary>
    /// Sibling dialogs resolved in Initialize; they may stay null if the cast fails, so every
    /// forwarding method checks them first.
    /// </summary>
    private Battle_Arena_BatchSolDlg m_Arena_BatchSol_DLG;
    private Battle_Arena_ControlDlg m_Arena_Control_DLG;

    /// <summary>
    /// Instance of the downloaded wait effect; it stays null until LoadCompleteWaitEffect runs.
    /// </summary>
    private GameObject m_objWaitEffect;
    /// <summary>
    /// Remembers that OnWaitEffect was requested, so a download that finishes later still activates
    /// the effect.
    /// </summary>
    private bool m_bIsOnWaitEffect = false;
    /// <summary>
    /// Compared with Time.timeScale each frame so the animation speeds are rewritten only when the
    /// scale changes.
    /// </summary>
    private float m_fLastTimeScale = 0f;

    /// <summary>
    /// One holder per slot; the effect loaded for slot i is parented under entry i, and toggling
    /// the holder shows or hides that slot's active marker.
    /// </summary>
    private GameObject[] m_ActiveSolEffect = new GameObject[10];
    /// <summary>
    /// Slot index is display position; m_i32CharKind and the frame's Data hold the char kind used
    /// to match battle events to a slot.
    /// </summary>
    private Battle_BatchSolData[] BatchSolData = new Battle_BatchSolData[10];

    /// <summary>
    /// Target-side slot currently marked active, or -1 when none; set by SetActiveTargetSol and
    /// reset each turn by SetTurnClearTargetSol.
    /// </summary>
    private int m_i32SelectBatchIndex = -1;
    //거신 정보
    private List<GS_BATTLE_DEMIGOD_INFO_SUB> m_DemiGodInfoList = new List<GS_BATTLE_DEMIGOD_INFO_SUB>();

    /// <summary>
    /// BUIDs for which an attack-target request was sent this battle, kept free of duplicates and
    /// read by IsTargetChar.
    /// </summary>
    private List<Int16> m_lstTargetBUID = new List<Int16>();
    
	/// <summary>
	/// True while the exit box was opened through ShowRetreatWithCancel; Show, Initialize,
	/// On_ClickExit and both box handlers clear it.
	/// </summary>
	public bool bESC = false;
    public Battle_Arena_Control_TopDlg() { }

    /// <summary>
    /// Marks the form as main-scene type and loads the layout whose controls SetComponent then
    /// looks up by name.
    /// </summary>
    public override void InitializeComponent()
    {
        base.ShowSceneType = FormsManager.FORM_TYPE_MAIN;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref m_Form, "Battle/DLG_ArenaBattle_Control_Top", G_ID.BATTLE_ARENA_CONTROL_TOP_DLG);
    }
    public override void SetComponent()
    {
        // Control names are a prefix plus a 1-based number from UIDataManager.GetString, so slot 0
        // binds the controls numbered 1 and slot 9 those numbered 10.
        for (int i = 0; i < 10; ++i)
        {
            BatchSolData[i] = new Battle_BatchSolData();
            BatchSolData[i].m_DT_SolFrame = (DrawTexture)GetControl(NrTSingleton<UIDataManager>.Instance.GetString("DT_SolFrame", (i + 1).ToString()));
            BatchSolData[i].m_DT_SolImg = (DrawTexture)GetControl(NrTSingleton<UIDataManager>.Instance.GetString("DT_SolImg", (i + 1).ToString()));
            BatchSolData[i].m_IT_ActiveSol = (ItemTexture)GetControl(NrTSingleton<UIDataManager>.Instance.GetString("IT_ActiveSol", (i + 1).ToString()));
            BatchSolData[i].m_DT_FinishSol = (DrawTexture)GetControl(NrTSingleton<UIDataManager>.Instance.GetString("DT_FinishSol", (i + 1).ToString()));
            BatchSolData[i].m_DT_StunIconSol = (DrawTexture)GetControl(NrTSingleton<UIDataManager>.Instance.GetString("DT_StunIconl", (i + 1).ToString()));
            BatchSolData[i].m_DT_DieSol = (DrawTexture)GetControl(NrTSingleton<UIDataManager>.Instance.GetString("DT_DieSol", (i + 1).ToString()));
            BatchSolData[i].m_DT_DieMark = (DrawTexture)GetControl(NrTSingleton<UIDataManager>.Instance.GetString("DT_DieMark", (i + 1).ToString()));
            BatchSolData[i].m_DT_DemiGodIcon = GetControl(NrTSingleton<UIDataManager>.Instance.GetString("DT_arena_Enemy_Demigod_icon", (i + 1).ToString())) as UnityForms.DrawTexture;
            BatchSolData[i].m_BattleTarget = new Battle_Target();
            BatchSolData[i].m_BattleTarget.m_LB_AttackTarget = (Label)GetControl(NrTSingleton<UIDataManager>.Instance.GetString("LB_AttackTarget", (i + 1).ToString()));
            BatchSolData[i].m_BattleTarget.m_DT_AttackTarget = (DrawTexture)GetControl(NrTSingleton<UIDataManager>.Instance.GetString("DT_AttackTarget", (i + 1).ToString()));
            // Attack-target label and marker start hidden; SetAttackTarget(int, bool) is the only
            // place that shows them.
            BatchSolData[i].m_BattleTarget.m_LB_AttackTarget.Visible = false;
            BatchSolData[i].m_BattleTarget.m_DT_AttackTarget.Visible = false;

            // OnActiveEffect casts its param to int and uses it as the slot index; the
            // AttachEffectKey call below passes i as its last argument.
            BatchSolData[i].m_IT_ActiveSol.AddEffectLoadDelegate(OnActiveEffect);
            // A click on a frame goes to OnAttackSol, which reads the char kind stored in the
            // frame's Data.
            BatchSolData[i].m_DT_SolFrame.AddValueChangedDelegate(OnAttackSol);

            BatchSolData[i].m_DT_DemiGodIcon.Visible = false;

            // The holder exists before the effect loads, so OnActiveEffect always has a parent to
            // attach the effect to.
            m_ActiveSolEffect[i] = new GameObject();
            m_ActiveSolEffect[i].name = "ActiveTargetEffecet";
            m_ActiveSolEffect[i].transform.parent = InteractivePanel.transform;
            NrTSingleton<FormsManager>.Instance.AttachEffectKey("FX_UI_EMERGENCY", BatchSolData[i].m_IT_ActiveSol, BatchSolData[i].m_IT_ActiveSol.GetSize(), i);
        }

        m_LB_Turninfo = GetControl("LB_TurnInfo") as UnityForms.Label;
        m_BTN_Exit = GetControl("BTN_Exit") as UnityForms.Button;
        m_LB_ArenaRepeat = GetControl("LB_ArenaRepeat") as UnityForms.Label;
        m_LB_ArenaRepeat.Visible = false;
        m_LB_PlayerName = GetControl("LB_PlayerName") as UnityForms.Label;

        m_BTN_Exit.AddValueChangedDelegate(On_ClickExit);


        // Runs only after every slot and label is bound, because Initialize writes into
        // BatchSolData and m_LB_PlayerName.
        Initialize();

        // Starts an asynchronous download; the effect appears only when LoadCompleteWaitEffect is
        // called back.
        LoadWaitEffect();
    }

    public override void Update()
    {
        UpdateWaitEffectSpeed();
    }

	void Initialize()
    {
        string name = string.Empty;
        NrMyCharInfo cCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (cCharInfo != null)
        {
            ARENA_MATCH_TARGET_INFO TargetInfo = cCharInfo.GetArena_TargetInfo();
            ARENA_TARGETSOL_INFO TargetData = null;

            if (TargetInfo != null)
            {
                int iBatchIndex = 0;
                // Walks attack orders 0 to 9 and skips orders with no soldier or a char kind of 0
                // or less, so filled slots pack from the left with no gaps; for example, orders 0,
                // 1 and 3 fill slots 0, 1 and 2.
                for (int i = 0; i < 10; ++i)
                {
                    GetArenaTargetSolBatch(ref TargetData, TargetInfo, i);
                    if (TargetData == null)
                        continue;

                    if (TargetData.nCharKind <= 0)
                        continue;

                    // A m_ui8useSkill value of 1 selects a different frame texture from the
                    // default empty frame.
                    if (TargetData.m_ui8useSkill == (byte)1)
                    {
                        BatchSolData[iBatchIndex].m_DT_SolFrame.SetTexture("Win_I_EventSol");
                    }
                    else
                    {
                        BatchSolData[iBatchIndex].m_DT_SolFrame.SetTexture("Win_T_ItemEmpty02");
                    }
                    string strPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(TargetData.nCostumeUnique);
                    BatchSolData[iBatchIndex].m_DT_SolImg.SetTexture(eCharImageType.SMALL, TargetData.nCharKind, 0, strPath);
                    BatchSolData[iBatchIndex].m_i32CharKind = TargetData.nCharKind;
                    // Data carries the char kind for OnAttackSol; empty slots get 0 below, which
                    // OnAttackSol ignores.
                    BatchSolData[iBatchIndex].m_DT_SolFrame.Data = TargetData.nCharKind;
                    
                    

                    GS_BATTLE_DEMIGOD_INFO_SUB DemiGodInfo = GetDemiGodInfoByCharKind(TargetData.nCharKind);
                    if (DemiGodInfo != null)
                    {                        
                        
                    }
                    ++iBatchIndex;                    
                }

                // Slots past the last filled one get the empty frame, a hidden portrait and Data
                // 0, leaving their m_i32CharKind untouched.
                for (int i = iBatchIndex; i < 10; ++i)
                {                    
                    BatchSolData[i].m_DT_SolFrame.SetTexture("Win_T_ItemEmpty02");
                    BatchSolData[i].m_DT_SolImg.Visible = false;
                    BatchSolData[i].m_DT_SolFrame.Data = 0;
                }

                // TargetData holds the result of the final lookup, for order 9; when that is null
                // the player name label receives the empty string.
                if (TargetData != null)
                {
                    // Interface text 4337 with its playername and servername parameters replaced
                    // by the target's name and world name.
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref name, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4337"), "playername", TKString.NEWString(TargetInfo.Name), "servername", TKString.NEWString(TargetInfo.WorldName));    
                }
                
                m_LB_PlayerName.SetText(name);
            }            
        }

        // Hides the finish, die and stun markers on every slot; nothing else resets the die and
        // stun markers.
        SetActiveClearTargetSol();

		// Loads the batch-sol dialog only when it is not already shown; both branches end by
		// fetching it through GetForm.
		if (!NrTSingleton<FormsManager>.Instance.IsShow (G_ID.ARENA_BATTLE_ACTIVE_SOL_DLG)) {
			NrTSingleton<FormsManager>.Instance.LoadForm (G_ID.ARENA_BATTLE_ACTIVE_SOL_DLG);
			m_Arena_BatchSol_DLG = NrTSingleton<FormsManager> .Instance.GetForm(G_ID.ARENA_BATTLE_ACTIVE_SOL_DLG) as Battle_Arena_BatchSolDlg;
		} else {
			m_Arena_BatchSol_DLG = NrTSingleton<FormsManager> .Instance.GetForm(G_ID.ARENA_BATTLE_ACTIVE_SOL_DLG) as Battle_Arena_BatchSolDlg;
		}

		if (!NrTSingleton<FormsManager>.Instance.IsShow (G_ID.ARENA_BATTLE_CONTROL_DLG)) {
			NrTSingleton<FormsManager> .Instance.LoadForm (G_ID.ARENA_BATTLE_CONTROL_DLG);
			m_Arena_Control_DLG = NrTSingleton<FormsManager> .Instance.GetForm(G_ID.ARENA_BATTLE_CONTROL_DLG) as Battle_Arena_ControlDlg;
		} else {
			m_Arena_Control_DLG = NrTSingleton<FormsManager> .Instance.GetForm(G_ID.ARENA_BATTLE_CONTROL_DLG) as Battle_Arena_ControlDlg;
		}
				
		// The speed-play dialog is loaded only when not already shown and gets this form's z plus
		// 1 through DonotDepthChange.
		if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.BATTLE_ARENA_SPEED))
        {
            Battle_arena_speedplay btnDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BATTLE_ARENA_SPEED) as Battle_arena_speedplay;
            if (btnDlg != null)
            {
                float posz = GetLocation().z + 1.0f;
                btnDlg.DonotDepthChange(posz);
            }
        }

        bESC = false;
    }

    public override void OnClose()
    {
        // Destroying each holder also removes the effect parented under it by OnActiveEffect.
        for (int i = 0; i < 10; ++i)
        {
            if(m_ActiveSolEffect[i] != null)
                GameObject.Destroy(m_ActiveSolEffect[i]);
        }

        base.OnClose();
    }

    public void On_ClickRepeat(IUIObject a_cObject)
    {
    }

    public void On_ClickExit(IUIObject a_cObject)
    {
		// A click on the exit button clears bESC, so the box opens without the FromESC parameter.
		bESC = false;
        OpenExitRoomMsgBox();
    }

    public void OnActiveEffect(string effectKey, IUIObject control, GameObject effect, object param)
    {
        // The holder is null once OnClose has destroyed it, in which case a late effect is left
        // unparented.
        int index = (int)param;
        if (m_ActiveSolEffect[index] == null)
            return;

        effect.transform.parent = m_ActiveSolEffect[index].transform;

        m_ActiveSolEffect[index].name = "ActiveTargetEffecet";
        // The holder starts hidden; SetActiveTargetSol turns it on when that slot becomes active.
        m_ActiveSolEffect[index].SetActive(false);
    }

    public void OnAttackSol(IUIObject obj)
    {
        if (obj == null)
            return;

        // Data is the char kind stored by Initialize or SetAdventSoldier; 0 for empty slots skips
        // the lookup.
        int i32CharKind = (int)obj.Data;
        if (i32CharKind > 0)
        {
            NkBattleChar cBattleChar = NrTSingleton<NkBattleCharManager>.Instance.GetCharByKind_Ally(i32CharKind, eBATTLE_ALLY.TARGET);
            if (cBattleChar != null)
            {
                if (cBattleChar != null)
                {
                    // Only a living target-side character can be marked, and only while the target
                    // button count is above 0.
                    if (cBattleChar.GetSoldierInfo().GetHP() > 0 && Battle.BATTLE.GetTargetBtCount() > 0)
                        SetAttackTarget(cBattleChar);
                }
            }
        }
    }
    public void SetAttackTarget(NkBattleChar kTargetChar)
    {
        // Sends the request with the current count, then updates the slot label before
        // SetTargetBtDisCount runs, so the label is computed from the count used for this request.
        if (Battle.BATTLE.GetTargetBtCount() > 0)
        {
            Battle.BATTLE.Send_GS_BATTLE_ARENA_AGGROADD_REQ(kTargetChar.GetBUID(), (short)Battle.BATTLE.GetTargetBtCount());
            Battle.BATTLE.ClickCheckTargetBt();
            SetAttackTarget(kTargetChar.GetCharKindInfo().GetCharKind(), true);
            Battle.BATTLE.SetTargetBtDisCount();

            // The on-field target effect is added on each accepted call, while the BUID list below
            // records each character once.
            NrTSingleton<NkEffectManager>.Instance.AddEffect("FX_ATTACK_TARGET", kTargetChar);
            if (!m_lstTargetBUID.Contains(kTargetChar.GetBUID()))
            {
                m_lstTargetBUID.Add(kTargetChar.GetBUID());
            }
        }
    }

    public void TurnText(int iTurnCount)
    {
        // Beyond the turn label, a turn change clears per-turn markers on both the batch-sol
        // dialog and the top dialog held by FormsManager.
        m_LB_Turninfo.SetText(iTurnCount.ToString());

        Battle_Arena_BatchSolDlg BatchSolDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARENA_BATTLE_ACTIVE_SOL_DLG) as Battle_Arena_BatchSolDlg;
        if (BatchSolDlg != null)
        {
            BatchSolDlg.SetTurnClearSol();
        } 
        
        Battle_Arena_Control_TopDlg TopDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_ARENA_CONTROL_TOP_DLG) as Battle_Arena_Control_TopDlg;
        if (TopDlg != null)
        {
            TopDlg.SetTurnClearTargetSol();
        }       
    }

    public void GetArenaTargetSolBatch(ref ARENA_TARGETSOL_INFO TargetData, ARENA_MATCH_TARGET_INFO TargetInfo, int iOrder)
    {
        // Linear search of the first ten DefenseSolInfo entries for a matching m_ui8AttackOrder;
        // the first match wins, and the result stays null when TargetInfo is null or no entry
        // matches.
        TargetData = null;
        if (TargetInfo != null)
        {
            for (int i = 0; i < 10; ++i)
            {
                if (TargetInfo.DefenseSolInfo[i].m_ui8AttackOrder == iOrder)
                {
                    TargetData = TargetInfo.DefenseSolInfo[i];
                    break;
                }
            }
        }
    }

    public void SetActiveSolControl(eBATTLE_ALLY eAlly, int i32CharKind)
    {
        // On the ADVANTAGE side nothing happens if the char is already active in the batch-sol
        // dialog; otherwise both sides' active markers are cleared before the new one is set and
        // its gauge updated.
        if (eAlly == eBATTLE_ALLY.ADVANTAGE)
        {
            if (m_Arena_BatchSol_DLG != null)
            {
                if (!m_Arena_BatchSol_DLG.GetActiveSol(i32CharKind))
                {
                    SetActiveTargetEffetClear();
                    m_Arena_BatchSol_DLG.SetActiveEffetClear();
                    m_Arena_BatchSol_DLG.SetActiveSol(i32CharKind);
                    if (m_Arena_Control_DLG != null)
                    {
                        m_Arena_Control_DLG.UpdateDemiGodGauge(i32CharKind);
                    }
                }
            }
        }
        else
        {
            // On any other side the gauge is disabled on every call, even when the slot is already
            // active.
            if (m_Arena_Control_DLG != null)
            {
                m_Arena_Control_DLG.DisableDemiGodGauge();
            }
            if (!GetActiveTargetSol(i32CharKind))
            {
                if (m_Arena_BatchSol_DLG != null)
                {
                    m_Arena_BatchSol_DLG.SetActiveEffetClear();
                }
                SetActiveTargetEffetClear();
                SetActiveTargetSol(i32CharKind);
            }
        }
        
    }

    /// <summary>
    /// Hides every holder, then shows the finish marker on the previously selected slot;
    /// m_i32SelectBatchIndex is kept until SetActiveTargetSol overwrites it.
    /// </summary>
    public void SetActiveTargetEffetClear()
    {
        for (int i = 0; i < 10; ++i)
        {
            m_ActiveSolEffect[i].SetActive(false);
        }

        if (m_i32SelectBatchIndex >=0)
            SetActiveEndTargetSol(m_i32SelectBatchIndex, true);
    }

    public void SetDieSolControl(eBATTLE_ALLY eAlly, int i32CharKind, bool bShow)
    {
        // A char kind of 0 or less is ignored, matching empty slots.
        if (i32CharKind <= 0)
            return;

        if (eAlly == eBATTLE_ALLY.ADVANTAGE)
        {
            if (m_Arena_BatchSol_DLG != null)
            {
                m_Arena_BatchSol_DLG.SetDieSol(i32CharKind, bShow);
            }
        }
        else
        {
            SetDieTargetSol(i32CharKind, bShow);
        }
            
    }

    public void SetAbnormalSolControl(eBATTLE_ALLY eAlly, eBATTLE_CHARSTATEATB eATB, int i32CharKind, bool bShow)
    {
        if (i32CharKind <= 0)
            return;

        if (eAlly == eBATTLE_ALLY.ADVANTAGE)
        {
            if (m_Arena_BatchSol_DLG != null)
            {
                m_Arena_BatchSol_DLG.SetAbnormalSol(i32CharKind, bShow, eATB);
            }
        }
        else
        {
            SetAbnormalTargetSol(i32CharKind, bShow, eATB);
        }
    }

    public bool GetActiveTargetSol(int i32CharKind)
    {
        // True only when the first slot holding this kind is the selected one; an unknown kind
        // returns false.
        bool bActive = false;
        for (int i = 0; i < 10; ++i)
        {            
            if (BatchSolData[i].m_i32CharKind == i32CharKind)
            {
                if (m_i32SelectBatchIndex == i)
                {
                    bActive = true;
                }
                    
                break;
            }
        }

        return bActive;
    }


    public void SetActiveTargetSol(int i32CharKind)
    {
        // Shows the new slot's effect, hides its finish marker, turns off the previous selection's
        // effect, then records the new index; a kind found in no slot changes nothing.
        for (int i = 0; i < 10; ++i)
        {
            if (BatchSolData[i].m_i32CharKind == i32CharKind)
            {
                m_ActiveSolEffect[i].SetActive(true);
                SetActiveEndTargetSol(i, false);

                if(m_i32SelectBatchIndex >=0)
                    m_ActiveSolEffect[m_i32SelectBatchIndex].SetActive(false);

                m_i32SelectBatchIndex = i;

                break;
            }
        }
    }

    public void SetActiveEndTargetSol(int iIndex, bool bShow)
    {
        // Guards the slot index before indexing BatchSolData.
        if (iIndex < 0 || iIndex > 10)
            return;

        BatchSolData[iIndex].m_DT_FinishSol.Visible = bShow;
    }

    public void SetDieTargetSol(int i32CharKind, bool bShow)
    {
        if (i32CharKind <= 0)
            return;

        for (int i = 0; i < 10; ++i)
        {
            if (BatchSolData[i].m_i32CharKind == i32CharKind)
            {                
                // Die controls follow bShow; showing them also hides the active effect and stun
                // icon, and hiding them later does not bring either back.
                BatchSolData[i].m_DT_DieSol.Visible = bShow;
                BatchSolData[i].m_DT_DieMark.Visible = bShow;

                if (bShow)
                {
                    m_ActiveSolEffect[i].SetActive(false);
                    BatchSolData[i].m_DT_StunIconSol.Visible = false;
                }                
                       
                break;
            }
        }
    }

    public void SetAbnormalTargetSol(int i32CharKind, bool bShow, eBATTLE_CHARSTATEATB eATB)
    {
        if (i32CharKind <= 0)
            return;

        for (int i = 0; i < 10; ++i)
        {
            if (BatchSolData[i].m_i32CharKind == i32CharKind)
            {
                if (bShow)
                {
                    // AIRSTUN and MADNESS pick their own icon; any other state keeps whatever
                    // texture the icon last had but still makes it visible.
                    switch(eATB)
                    {
                        case eBATTLE_CHARSTATEATB.AIRSTUN:
                            BatchSolData[i].m_DT_StunIconSol.SetTexture("Win_I_ArenaSkillIcon01");
                            break;
                        case eBATTLE_CHARSTATEATB.MADNESS:
                            BatchSolData[i].m_DT_StunIconSol.SetTexture("Win_I_ArenaSkillIcon04");
                            break;
                    }                    
                }                
                BatchSolData[i].m_DT_StunIconSol.Visible = bShow;                
                break;
            }
        }
    }

    public void SetAttackTarget(int i32CharKind, bool bShow)
    {
        if (i32CharKind <= 0)
            return;

        for (int i = 0; i < 10; ++i)
        {
            if (BatchSolData[i].m_i32CharKind == i32CharKind)
            {
                BatchSolData[i].m_BattleTarget.m_LB_AttackTarget.Visible = true;
                BatchSolData[i].m_BattleTarget.m_DT_AttackTarget.Visible = true;
                BATTLE_CONSTANT_Manager manager = BATTLE_CONSTANT_Manager.GetInstance();
                int iMaxAttackCount = (int)manager.GetValue(eBATTLE_CONSTANT.ArenaAggroCount);
                // Shows how many targets have been set, as ArenaAggroCount minus the current count
                // plus 1: with a constant of 3, a count of 3 reads 1 and a count of 1 reads 3.
                BatchSolData[i].m_BattleTarget.m_LB_AttackTarget.SetText((iMaxAttackCount - Battle.BATTLE.GetTargetBtCount() + 1).ToString());

                break;
            }
        }
    }

    public void SetTurnClearTargetSol()
    {
        // Turn reset: all active effects and finish markers are hidden and the selection is
        // cleared, so the next SetActiveTargetSol has no previous slot to turn off.
        for (int i = 0; i < 10; ++i)
        {
            m_ActiveSolEffect[i].SetActive(false);            
            SetActiveEndTargetSol(i, false);            
        }
        m_i32SelectBatchIndex = -1;
    }



    public void SetActiveClearTargetSol()
    {
        for (int i = 0; i < 10; ++i)
        {
            BatchSolData[i].m_DT_FinishSol.Visible = false;            
            BatchSolData[i].m_DT_DieSol.Visible = false;
            BatchSolData[i].m_DT_DieMark.Visible = false;
            BatchSolData[i].m_DT_StunIconSol.Visible = false;
        }
    }

	public override void Show() {
		// Each reopening starts outside the escape path.
		bESC = false;
		base.Show ();
	}

    public void AddArenaAngerlyPoint(int AngerlyPoint)
    {
        // The control dialog methods below are no-ops while the control dialog reference is null.
        if (m_Arena_Control_DLG == null)
            return;

        m_Arena_Control_DLG.AddArenaAngerlyPoint(AngerlyPoint);
    }

    public void AttackOrderCount(int iCount)
    {
        if (m_Arena_Control_DLG == null)
            return;

        m_Arena_Control_DLG.AttackOrderCount(iCount);
    }

    public void SetArenaAngerlyPoint(int AngerlyPoint)
    {
        if (m_Arena_Control_DLG == null)
            return;

        m_Arena_Control_DLG.SetArenaAngerlyPoint(AngerlyPoint);
    }

    public void ArenaRequestRetreat()
    {
        // Retreat is offered only while the room is in BATTLE state.
        if (Battle.BATTLE.GetBattleRoomState() != eBATTLE_ROOM_STATE.BATTLE)
            return;

        if (!Battle.BATTLE.Observer && Battle.BATTLE.GetBattleRoomState() != eBATTLE_ROOM_STATE.BATTLE)
            return;

        OpenExitRoomMsgBox();
    }

    public void OpenExitRoomMsgBox()
    {
        MsgBoxUI msgBox = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;

        string strMessage = string.Empty;
        string strTitle = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1068");

        // Non-observers get message 124 or 125 depending on ExitReservation; observers get a
        // different title, 1767, and message 102.
        if (!Battle.BATTLE.Observer)
        {
            if (Battle.BATTLE.ExitReservation)
            {
                strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("124");
            }
            else
            {
                strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("125");
            }
        }
        else
        {
            strTitle = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1767");
            strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("102");
        }

		string szParam = string.Empty;
		// FromESC is passed as the yes parameter only when the box was opened through
		// ShowRetreatWithCancel.
		if (bESC)
			szParam = "FromESC";
		
        msgBox.SetMsg(new YesDelegate(this.OnRetreatkOK), szParam,
            new NoDelegate(this.OnRetreatkCancle), null, strTitle, strMessage, eMsgType.YES_NO);
    }

    public void OnRetreatkOK(object a_oObject)
    {
		// When the box came from the escape path, EscGame_Cancle is called before the flag is
		// cleared; the close request is sent in either case.
		if (bESC) {
			NrTSingleton<NrMainSystem>.Instance.GetMainCore().EscGame_Cancle();
		}
		bESC = false;
        Battle.BATTLE.Send_GS_BATTLE_CLOSE_REQ();
    }

    public void OnRetreatkCancle(object a_oObject)
    {
		// Cancel clears the escape state the same way as OK but sends nothing.
		if (bESC) {
			NrTSingleton<NrMainSystem>.Instance.GetMainCore().EscGame_Cancle();
		}
		bESC = false;
    }

	public void ShowRetreatWithCancel () {
		// Set before OnClickRetreat so OpenExitRoomMsgBox sees it; if the room is not in BATTLE no
		// box opens and bESC stays true until another path clears it.
		bESC = true;
		OnClickRetreat (null);
	}

    //전장을 이탈한다.
    public void OnClickRetreat(IUIObject obj)
    {
        // Outside BATTLE state the click does nothing, including the input reset and the placement
        // event.
        if (Battle.BATTLE.GetBattleRoomState() != eBATTLE_ROOM_STATE.BATTLE)
            return;

        // Skill input and grid targeting are reset before the box opens, whether or not the player
        // confirms.
        Battle.BATTLE.Init_BattleSkill_Input(true);
        Battle.BATTLE.GRID_MANAGER.ActiveAttackGridCanTarget();
        ArenaRequestRetreat();

        NrTSingleton<FiveRocksEventManager>.Instance.Placement("battle_retreat");
    }

    //거신 정보 추가
    public void AddDemiGodInfo(GS_BATTLE_DEMIGOD_INFO_SUB DemiGodInfo)
    {
        // Entries are unique by i64BaseSolID; a second info for the same base soldier is dropped
        // and the first kept.
        GS_BATTLE_DEMIGOD_INFO_SUB _DemiGodInfo = m_DemiGodInfoList.Find(Lhs => (Lhs.i64BaseSolID == DemiGodInfo.i64BaseSolID));
        if (_DemiGodInfo != null)
            return;

        m_DemiGodInfoList.Add(DemiGodInfo);
    }

    //거신 후보 소환
    public void SetAdventSoldier(Int64 i64SolID, int i32CharKind)
    {
        GS_BATTLE_DEMIGOD_INFO_SUB DemiGodInfo = GetDemiGodInfoBySolID(i64SolID);
        if (DemiGodInfo == null)
            return;

        // Only the demigod kind recorded for that soldier is accepted; any other kind leaves the
        // slots unchanged.
        if (i32CharKind != DemiGodInfo.i32DemiGodCharKind)
            return;

        for (int i = 0; i < 10; ++i)
        {
            if (BatchSolData[i].m_i32CharKind != DemiGodInfo.i32BaseCharKind)
                continue;

            // The first slot with the base kind takes the new kind in its image, frame Data and
            // m_i32CharKind, so later click, die and stun lookups find it under the new kind.
            BatchSolData[i].m_DT_SolImg.SetTexture(eCharImageType.SMALL, i32CharKind, 0, string.Empty);
            BatchSolData[i].m_DT_SolFrame.Data = i32CharKind;
            BatchSolData[i].m_i32CharKind = i32CharKind;
            break;
        }
    }
    private void SetDemiGodIcon(GS_BATTLE_DEMIGOD_INFO_SUB DemiGodInfo)
    {
        // Marks every slot holding the base kind, not just the first; the loop stops once no icon
        // texture is available.
        int i32CharKind = DemiGodInfo.i32BaseCharKind;
        for (int i = 0; i < 10; ++i)
        {
            if (i32CharKind != BatchSolData[i].m_i32CharKind)
                continue;

            UIBaseInfoLoader IconTexture = NrTSingleton<DemigodManager>.Instance.Get_NatureUpdateIconTexture(DemiGodInfo.i32DemiGodCharKind);
            if (IconTexture == null)
                break;

            BatchSolData[i].m_DT_DemiGodIcon.Visible = true;
            BatchSolData[i].m_DT_DemiGodIcon.SetTexture(IconTexture);
        }
    }
    public void OnWaitEffect()
    {
        if (null != m_objWaitEffect)
        {
            // Placed at 45 percent of the GUI camera width and height, the same spot
            // LoadCompleteWaitEffect uses.
            Vector3 vPos = new Vector3(GUICamera.width * 0.45f, GUICamera.height * 0.45f, 0f);
            m_objWaitEffect.transform.position = GetEffectUIPos(vPos);

            m_objWaitEffect.SetActive(true);
        }

        // Set even when the effect is not loaded yet, so LoadCompleteWaitEffect activates it on
        // arrival.
        m_bIsOnWaitEffect = true;
    }

    private void UpdateWaitEffectSpeed()
    {
        if (null == m_objWaitEffect)
            return;

        if (m_fLastTimeScale == Time.timeScale)
            return;

        // Only the first child's Animation is adjusted; without that child or component the method
        // returns and m_fLastTimeScale is not updated, so the check repeats next frame.
        Transform tr = m_objWaitEffect.transform.GetChild(0);
        if (null == tr)
            return;

        Animation anim = tr.GetComponent<Animation>();
        if (null == anim)
            return;

        foreach (AnimationState state in anim)
        {
            // Speed is the inverse of the time scale so the effect keeps real-time pace: at
            // timeScale 2 each state plays at 0.5.
            state.speed = 1f / Time.timeScale;
        }

        m_fLastTimeScale = Time.timeScale;
    }

    private void LoadWaitEffect()
    {
        // Bundle key is the effect path plus the platform file path and asset extension,
        // lowercased.
        string itemKey = string.Format("Effect/Instant/fx_battlecount_ui{0}{1}",
            NrTSingleton<UIDataManager>.Instance.AddFilePath,
            TsBundle.Option.extAsset).ToLower();

        TsBundle.WWWItem item = TsBundle.Holder.TryGetOrCreateBundle(itemKey, TsBundle.Option.IndependentFromStageStackName);
        item.SetItemType(TsBundle.ItemType.ASSETBUNDLE);
        item.SetCallback(LoadCompleteWaitEffect, null);
        TsImmortal.bundleService.RequestDownloadCoroutine(item, TsBundle.DownGroup.DonwloadTypeLowBackgroundSerial, true);
    }

    private void LoadCompleteWaitEffect(TsBundle.IDownloadedItem _Item, object _Obj)
    {
        // A previous instance is destroyed first, so repeated completions never leave two wait
        // effects.
        if (null != m_objWaitEffect)
        {
            GameObject.DestroyImmediate(m_objWaitEffect);
            m_objWaitEffect = null;
        }

        GameObject source = _Item.mainAsset as GameObject;
        if (null == source)
            return;

        m_objWaitEffect = GameObject.Instantiate(source) as GameObject;
        if (null == m_objWaitEffect)
            return;

        // Moved to the UI layer and under InteractivePanel so the GUI camera renders it with this
        // form.
        NkUtil.SetAllChildLayer(m_objWaitEffect, GUICamera.UILayer);

        m_objWaitEffect.transform.parent = InteractivePanel.transform;
        Vector3 vPos = new Vector3(GUICamera.width * 0.45f, GUICamera.height * 0.45f, 0f);
        m_objWaitEffect.transform.position = GetEffectUIPos(vPos);

        // Applies the pending OnWaitEffect request, and the fx_plan_back child is always hidden.
        m_objWaitEffect.SetActive(m_bIsOnWaitEffect);
        NkUtil.SetFindChildActive(m_objWaitEffect, "fx_plan_back", false);

        //PC버전의 경우에서 모바일 버전 쉐이더를 NGUI 예외처리 껄끄러우니 임시로직...
        if (NrTSingleton<NrPlatform>.Instance.IsMobile && NrTSingleton<NrPlatform>.Instance.IsEditor)
        {
            // Shader conversion runs only when both the mobile and editor flags are true.
            NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert(ref m_objWaitEffect);
        }
    }
    
    private GS_BATTLE_DEMIGOD_INFO_SUB GetDemiGodInfoByCharKind(int i32CharKind)
    {
        // First entry whose base kind matches, or null when none does.
        return m_DemiGodInfoList.Find(Lhs => (Lhs.i32BaseCharKind == i32CharKind));
    }
    private GS_BATTLE_DEMIGOD_INFO_SUB GetDemiGodInfoBySolID(Int64 i64SolID)
    {
        // First entry whose base soldier ID matches, or null; SetAdventSoldier relies on the null
        // result to ignore unknown soldiers.
        return m_DemiGodInfoList.Find(Lhs => (Lhs.i64BaseSolID == i64SolID));
    }

    //Target 유저가 선택했는지
    public bool IsTargetChar(Int16 _i16BUID)
    {
        // True once SetAttackTarget has sent a request for this BUID; the list is never cleared in
        // this class.
        return m_lstTargetBUID.Contains(_i16BUID);
    }
}

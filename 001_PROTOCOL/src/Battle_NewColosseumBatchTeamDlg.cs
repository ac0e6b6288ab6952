/*
 * Shows one side's colosseum roster: a player name, a grade icon, a turn counter and a fixed row
 * of soldier slots. InitializeComponent sizes the slot array, SetComponent binds each slot to its
 * numbered controls, and Initialize sets the name, ally side and demigod list. SetSoldierData then
 * gathers that side's valid battle characters into m_BattleSolCharList and fills the slots in
 * order. Slots are matched to characters by char kind and filled from the front. Their attack
 * orders are kept up to date by later calls for summons, deaths and demigod advents.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security;
using System.Text;
using UnityForms;

public class Battle_NewColosseumBatchTeamDlg : UnityForms.Form
{
    /// <summary>
    /// One entry per slot. A slot whose m_i32CharKind is 0 is empty, and the lookups below skip or
    /// stop on that value, so filled slots are expected to sit together from index 0.
    /// </summary>
    Battle_NewColosseumBattleSolData[]                  m_BattleSolData;
    PROTOCOL.GAME.GS_BATTLE_NEWCOLOSSEUM_INFO_NFY       m_BattleInfo;

    Label           m_lbPlayerName;
    DrawTexture     m_dtCurrentUserGrade;
    DrawTexture     m_dtCurrentActionTurn;
    DrawTexture     m_dtFirstTurn;
    Label           m_lbCurrentActionTurn;

    bool            m_bIsMyTeamDlg;
    /// <summary>
    /// Set once SetSoldierData has filled the slots; summon handling does nothing before that.
    /// </summary>
    bool            m_bIsSetBattleSoldierData;

    /// <summary>
    /// Characters of this dialog's ally side, in the order they were found or summoned; GetSoldier
    /// searches it by char kind.
    /// </summary>
    List<NkBattleChar>                                  m_BattleSolCharList = new List<NkBattleChar>();
    List<PROTOCOL.GAME.GS_BATTLE_DEMIGOD_INFO_SUB>      m_DemiGodInfoList   = new List<PROTOCOL.GAME.GS_BATTLE_DEMIGOD_INFO_SUB>();

    /// <summary>
    /// Stays INVALID until Initialize sets it; SetSoldierList and SetSummonBattleSol compare each
    /// character's Ally with it.
    /// </summary>
    eBATTLE_ALLY    m_BattleAlly = eBATTLE_ALLY.eBATTLE_ALLY_INVALID;

    public eBATTLE_ALLY BattleAlly 
    {
        get{ return m_BattleAlly; }
    }

    /// <summary>
    /// Allocates the slot array: a base of 3 slots plus the NEWCOLOSSEUM_CONST_MAX_SOLDIER
    /// constant, where a result of -1 counts as 0. For example, a constant of 2 gives 5 slots. The
    /// slot objects themselves are only created in SetComponent.
    /// </summary>
    public override void InitializeComponent()
    {
        Scale = true;
        TopMost = true;

        ShowSceneType = FormsManager.FORM_TYPE_MAIN;

        int nAddMaxSolCount = NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(GAME.eNEWCOLOSSEUM_CONSTANT.NEWCOLOSSEUM_CONST_MAX_SOLDIER);
        if (-1 == nAddMaxSolCount)
            nAddMaxSolCount = 0;

        int i32MaxSolCount = 3 + nAddMaxSolCount;

        m_BattleSolData = new Battle_NewColosseumBattleSolData[i32MaxSolCount];
    }
    public override void SetComponent()
    {
        m_lbPlayerName = GetControl("LB_PlayerName") as Label;

        m_dtCurrentUserGrade    = GetControl("DT_GradeMark") as DrawTexture;
        m_dtCurrentActionTurn   = GetControl("DT_Turn") as DrawTexture;
        m_dtFirstTurn           = GetControl("DT_FirstTurn") as DrawTexture;
        m_dtFirstTurn.Visible = false;

        m_lbCurrentActionTurn   = GetControl("LB_Turn") as Label;

        for (int i = 0; i < m_BattleSolData.Length; ++i)
        {
            m_BattleSolData[i] = new Battle_NewColosseumBattleSolData();

            // Each control name is built from a base name and the 1-based slot number, so array
            // slot 0 binds the controls numbered 1.
            m_BattleSolData[i].m_lbAttTarget    = GetControl(NrTSingleton<UIDataManager>.Instance.GetString("LB_AttackTarget"  , (i + 1).ToString())) as Label;

            m_BattleSolData[i].m_dtDieSol       = GetControl(NrTSingleton<UIDataManager>.Instance.GetString("DT_DieSol"        , (i + 1).ToString())) as DrawTexture;
            m_BattleSolData[i].m_dtDieMark      = GetControl(NrTSingleton<UIDataManager>.Instance.GetString("DT_DieMark"       , (i + 1).ToString())) as DrawTexture;
            m_BattleSolData[i].m_dtSolFrame     = GetControl(NrTSingleton<UIDataManager>.Instance.GetString("DT_SolFrame"      , (i + 1).ToString())) as DrawTexture;
            m_BattleSolData[i].m_dtSolImage     = GetControl(NrTSingleton<UIDataManager>.Instance.GetString("DT_SolImg"        , (i + 1).ToString())) as DrawTexture;
            m_BattleSolData[i].m_dtStateIcon    = GetControl(NrTSingleton<UIDataManager>.Instance.GetString("DT_StunIconl"     , (i + 1).ToString())) as DrawTexture;
            m_BattleSolData[i].m_dtAttTarget    = GetControl(NrTSingleton<UIDataManager>.Instance.GetString("DT_AttackTarget"  , (i + 1).ToString())) as DrawTexture;
            m_BattleSolData[i].m_dtFinishSol    = GetControl(NrTSingleton<UIDataManager>.Instance.GetString("DT_FinishSol"     , (i + 1).ToString())) as DrawTexture;
            m_BattleSolData[i].m_dtDemiGodIcon  = GetControl(NrTSingleton<UIDataManager>.Instance.GetString("DT_Demigod_icon"  , (i + 1).ToString())) as DrawTexture;

            m_BattleSolData[i].m_itActiveSol    = GetControl(NrTSingleton<UIDataManager>.Instance.GetString("IT_ActiveSol"    , (i + 1).ToString())) as ItemTexture;

            // Placeholder object under the interactive panel; EffectLoadActiveSol checks that it
            // is non-null before placing the loaded effect.
            m_BattleSolData[i].m_ActiveEffect = new GameObject("ActiveTargetEffecet");
            m_BattleSolData[i].m_ActiveEffect.transform.parent = InteractivePanel.transform;

            // The slot index i is passed as the effect parameter, so EffectLoadActiveSol can find
            // the slot that the loaded effect belongs to.
            m_BattleSolData[i].m_itActiveSol.AddEffectLoadDelegate(EffectLoadActiveSol);
            NrTSingleton<FormsManager>.Instance.AttachEffectKey("FX_UI_EMERGENCY", m_BattleSolData[i].m_itActiveSol, m_BattleSolData[i].m_itActiveSol.GetSize(), i);

            // Every per-slot indicator starts hidden; the frame, image and demigod icon keep their
            // loaded state.
            m_BattleSolData[i].m_dtDieSol.Visible       = false;
            m_BattleSolData[i].m_dtDieMark.Visible      = false;
            m_BattleSolData[i].m_dtStateIcon.Visible    = false;
            m_BattleSolData[i].m_dtAttTarget.Visible    = false;
            m_BattleSolData[i].m_dtFinishSol.Visible    = false;
            m_BattleSolData[i].m_itActiveSol.Visible    = false;
            m_BattleSolData[i].m_lbAttTarget.Visible    = false;
        }
    }

    public virtual void Initialize(List<PROTOCOL.GAME.GS_BATTLE_DEMIGOD_INFO_SUB> DemiGodInfoList, 
                            string strName, 
                            byte ui8Grade,
                            eBATTLE_ALLY eBattleAlly,
                            bool bIsMyTeamDlg)
    {
        // An empty name is replaced by "A.I." plus a random number from 10000 to 99998, because
        // Random.Next excludes its upper bound.
        if (string.Empty == strName)
        {
            System.Random random    = new System.Random();
            strName                 = "A.I." + random.Next(10000, 99999).ToString();
        }
        else
        {
            char[] tmpString    = strName.ToCharArray();
            int nLen            = tmpString.Length;

            // Every space is replaced by a '\0' character before the array is turned back into a
            // string.
            for (int i = 0; i < nLen; ++i)
            {
                if (' ' != tmpString[i])
                    continue;

                tmpString[i] = '\0';
            }

            strName = TKString.NEWString(tmpString);
        }

        m_lbPlayerName   .SetText( strName );

        m_bIsMyTeamDlg  = bIsMyTeamDlg;
        m_BattleAlly    = eBattleAlly;

        // The grade byte is cast directly to the grade enum to look up the icon key.
        NEWCOLOSSEUM_GRADE_DATA gradeData = NrTSingleton<NewColosseumManager>.Instance.GetGradeDataByGrade((GAME.eNEWCOLOSSEUM_GRADE)ui8Grade);

        m_dtCurrentUserGrade.SetTexture(gradeData.GetGradeIconKey());
        
        // Keeps the caller's list reference; SetSoldierData and SetSummonBattleSolData search it
        // by base soldier ID.
        m_DemiGodInfoList = DemiGodInfoList;
    }
    /// <summary>
    /// Resets each slot whose character is still found in the roster and is not marked for death.
    /// Empty slots, and slots of dead-reserved characters, keep their current display.
    /// </summary>
    public void ResetBattleSolData()
    {
        for(int i = 0; i < m_BattleSolData.Length; ++i)
        {
            NkBattleChar CurrentChar = GetSoldier(m_BattleSolData[i].m_i32CharKind);

            if (null == CurrentChar)
                continue;

             if (CurrentChar.m_bDeadReaservation)
                continue;

             m_BattleSolData[i].ResetSolData();
        }
    }
    /// <summary>
    /// Hides the active marker of every slot, including empty ones.
    /// </summary>
    public void ResetAction()
    {
        for (int i = 0; i < m_BattleSolData.Length; ++i)
            m_BattleSolData[i].m_itActiveSol.Visible = false;
    }

    /// <summary>
    /// Refreshes the state icon of each valid character in the roster list through SetSoldierState.
    /// </summary>
    public void UpdateBattleSolStateData()
    {
        for (int i = 0; i < m_BattleSolCharList.Count; ++i)
        {
            NkBattleChar pBattleChar = m_BattleSolCharList[i];

            if (AvaliableManager.IsNullptr(pBattleChar))
                continue;

            if (pBattleChar.GetSoldierInfo().IsValid() == false)
                continue;

            SetSoldierState(pBattleChar.GetCharKindInfo().GetCharKind());
        }
    }

    /// <summary>
    /// Finds the slot whose soldier ID equals the base soldier ID and stores the demigod kind
    /// there. Only the own team's dialog redraws the icon, and at most one slot is updated.
    /// </summary>
    public void UpdateDemiGodIcon(PROTOCOL.GAME.GS_BATTLE_DEMIGOD_INFO_SUB DemiGodInfo)
    {
        for (byte i = 0; i < m_BattleSolData.Length; ++i)
        {
            if (m_BattleSolData[i].m_i64SolID != DemiGodInfo.i64BaseSolID)
                continue;

            m_BattleSolData[i].m_i32DemiGodCharKind = DemiGodInfo.i32DemiGodCharKind;

            if (m_bIsMyTeamDlg)
                m_BattleSolData[i].UpdateDemiGodIcon();

            break;
        }
    }

    /// <summary>
    /// The turn number gets a colour prefix looked up by key: one key for the own turn, another
    /// otherwise. The label and its background share the visibility flag.
    /// </summary>
    public void SetCurrentActionTurn(int i32CurrentTurn, bool bIsVisible, bool bIsMyTurn)
    {
        string key = bIsMyTurn ? "2002" : "1401";
        m_lbCurrentActionTurn.Text = string.Format("{0}{1}", NrTSingleton<CTextParser>.Instance.GetTextColor(key), i32CurrentTurn.ToString());

        m_lbCurrentActionTurn.Visible   = bIsVisible;
        m_dtCurrentActionTurn.Visible   = bIsVisible;
    }

    public void SetBattleInfo(PROTOCOL.GAME.GS_BATTLE_NEWCOLOSSEUM_INFO_NFY NFY)
    {
        m_BattleInfo = NFY;
    }

    /// <summary>
    /// Must run after Initialize, because SetSoldierList filters by m_BattleAlly. Characters beyond
    /// the slot count are skipped. Each filled slot gets attack order i + 1 and the matching
    /// demigod kind, or 0 when no demigod entry has the character's soldier ID.
    /// </summary>
    public void SetSoldierData()
    {
        SetSoldierList();

        for (byte i = 0; i < m_BattleSolCharList.Count; ++i)
        {
            if (0 > i)
                continue;

            if (m_BattleSolData.Length <= i)
                continue;

            PROTOCOL.GAME.GS_BATTLE_DEMIGOD_INFO_SUB SubData = m_DemiGodInfoList.Find((PROTOCOL.GAME.GS_BATTLE_DEMIGOD_INFO_SUB Lhs) => { return (Lhs.i64BaseSolID == m_BattleSolCharList[i].GetSolID());});

            if (null != SubData)
                m_BattleSolData[i].SetBattleSoldierData((byte)(i + 1), SubData.i32DemiGodCharKind, m_BattleSolCharList[i], m_bIsMyTeamDlg);
            else
                m_BattleSolData[i].SetBattleSoldierData((byte)(i + 1), 0, m_BattleSolCharList[i], m_bIsMyTeamDlg);

            // Slots from index 3 onward, beyond the base three, are shown as able to act right
            // away.
            if (3 <= i)
                SetSoldierAction(m_BattleSolData[i].m_i32CharKind, true);
        }

        m_bIsSetBattleSoldierData = true;
    }

    /// <summary>
    /// Switches the slot to its dead look, clears every other marker, then renumbers the remaining
    /// attack orders.
    /// </summary>
    public void SetSoldierDie(int i32CharKind)
    {
        Battle_NewColosseumBattleSolData SolData = GetSoldierData(i32CharKind);

        if (null == SolData)
            return;

        SolData.m_dtDieSol.Visible   = true;
        SolData.m_dtDieMark.Visible  = true;

        SolData.m_dtStateIcon.Visible   = false;
        SolData.m_dtFinishSol.Visible   = false;

        SolData.m_itActiveSol.Visible   = false;
        SolData.m_dtAttTarget.Visible   = false;
        SolData.m_lbAttTarget.Visible   = false;

        SortAttackOrder();
    }
    /// <summary>
    /// The die mark and finished overlay show exactly when the slot cannot act, and the active
    /// marker shows when it can.
    /// </summary>
    public void SetSoldierAction(int i32CharKind, bool bIsCanAction)
    {
        Battle_NewColosseumBattleSolData SolData = GetSoldierData(i32CharKind);

        if (null == SolData)
            return;

        SolData.m_dtDieMark.Visible     = !bIsCanAction;
        SolData.m_dtFinishSol.Visible   = !bIsCanAction;
        SolData.m_itActiveSol.Visible   =  bIsCanAction;
    }
    /// <summary>
    /// Hides the state icon, then shows it again only if the character's skill buff data for id 39
    /// is nonzero. Unknown kinds and dead-reserved characters are left untouched.
    /// </summary>
    public void SetSoldierState(int i32CharKind)
    {
        Battle_NewColosseumBattleSolData SolData = GetSoldierData(i32CharKind);

        if (null == SolData)
            return;

        NkBattleChar CurrentChar = GetSoldier(i32CharKind);

        if (null == CurrentChar)
            return;

        if (CurrentChar.m_bDeadReaservation)
            return;

        SolData.m_dtStateIcon.Visible = false;

        if (0 != CurrentChar.GetBattleSkillBuffData(39))
            SolData.m_dtStateIcon.Visible = true;
    }

    /// <summary>
    /// Ignored until the initial roster is set. Takes the first valid character of this side with
    /// the given kind from the manager's array, appends it to the roster list and gives it a free
    /// slot. If none matches, nothing changes.
    /// </summary>
    public void SetSummonBattleSol(int i32CharKind)
    {
        if (false == m_bIsSetBattleSoldierData)
            return;

        NkBattleChar[] COL_CHARS = NrTSingleton<NkBattleCharManager>.Instance.GetCharArray();

        for (int i = 0; i < COL_CHARS.Length; ++i)
        {
            if (null == COL_CHARS[i])
                continue;

            if (m_BattleAlly != COL_CHARS[i].Ally)
                continue;

            NkSoldierInfo SoldierInfo = COL_CHARS[i].GetSoldierInfo();

            if (false == SoldierInfo.IsValid())
                continue;

            if (i32CharKind == COL_CHARS[i].GetCharKindInfo().GetCharKind())
            {
                m_BattleSolCharList.Add(COL_CHARS[i]);

                SetSummonBattleSolData(COL_CHARS[i]);

                return;
            }
        }
    }

    /// <summary>
    /// Returns the label text, so an empty name given to Initialize comes back as the generated
    /// A.I. name.
    /// </summary>
    public string GetUserName()
    {
        return m_lbPlayerName.Text;
    }
    /// <summary>
    /// Returns the panel's local position with y raised by the panel height less 5 units; x and z
    /// are copied unchanged.
    /// </summary>
    public Vector3 GetWaitSoldierDlgPos()
    {
        Vector3 vPos = Vector3.zero;

        vPos.x = InteractivePanel.transform.localPosition.x;
        vPos.y = InteractivePanel.transform.localPosition.y;
        vPos.z = InteractivePanel.transform.localPosition.z;

        float fOffsetY = -5.0f;

        vPos.y += InteractivePanel.height + fOffsetY;
        
        return vPos;
    }
    
    /// <summary>
    /// Appends every non-null character of this side whose soldier info is valid, without clearing
    /// the list first.
    /// </summary>
    private void SetSoldierList()
    {
        NkBattleChar[] COL_CHARS = NrTSingleton<NkBattleCharManager>.Instance.GetCharArray();

        for (int i = 0; i < COL_CHARS.Length; ++i)
        {
            if (null == COL_CHARS[i])
                continue;

            if (m_BattleAlly != COL_CHARS[i].Ally)
                continue;

            NkSoldierInfo SoldierInfo = COL_CHARS[i].GetSoldierInfo();

            if (false == SoldierInfo.IsValid())
                continue;

            m_BattleSolCharList.Add(COL_CHARS[i]);
        }
    }
    
    /// <summary>
    /// A kind already held by a slot is not added twice. Otherwise the first empty slot gets an
    /// attack order one past the highest current order; for example, orders 1, 2, 3 give 4. With no
    /// empty slot, the character gets no slot.
    /// </summary>
    public void SetSummonBattleSolData(NkBattleChar BattleChar)
    {
        if (AvaliableManager.IsNullptr(BattleChar))
            return;

        if (false == m_bIsSetBattleSoldierData)
            return;

        for (byte i = 0; i < m_BattleSolData.Length; ++i)
        {
            if(m_BattleSolData[i].m_i32CharKind == BattleChar.GetCharKindInfo().GetCharKind())
                return;
        }

        for (byte i = 0; i < m_BattleSolData.Length; ++i)
        {
            if (0 != m_BattleSolData[i].m_i32CharKind)
                continue;

            byte ui8LastAttOrder = GetLastAttackOrder();

            PROTOCOL.GAME.GS_BATTLE_DEMIGOD_INFO_SUB SubData = m_DemiGodInfoList.Find((PROTOCOL.GAME.GS_BATTLE_DEMIGOD_INFO_SUB Lhs) => { return (Lhs.i64BaseSolID == BattleChar.GetSolID()); });

            if (null != SubData)
                m_BattleSolData[i].SetBattleSoldierData((byte)(ui8LastAttOrder + 1), SubData.i32DemiGodCharKind, BattleChar, m_bIsMyTeamDlg);
            else
                m_BattleSolData[i].SetBattleSoldierData((byte)(ui8LastAttOrder + 1), 0, BattleChar, m_bIsMyTeamDlg);

            break;
        }
    }

    public void SetFirstTurn()
    {
        m_dtFirstTurn.Visible = true;
    }

    /// <summary>
    /// For a slot whose soldier ID and stored demigod kind both match, swaps the portrait to the
    /// demigod and replaces the slot's char kind. Later lookups by kind for death, action and state
    /// then find the slot under the demigod's kind.
    /// </summary>
    public void SetAdventSoldier(Int64 i64SolID, int i32CharKind)
    {
        for (byte i = 0; i < m_BattleSolData.Length; ++i)
        {
            if (i64SolID != m_BattleSolData[i].m_i64SolID)
                continue;

            if (i32CharKind != m_BattleSolData[i].m_i32DemiGodCharKind)
                continue;

            m_BattleSolData[i].m_dtSolImage.SetTexture(UnityForms.eCharImageType.SMALL, i32CharKind, -1, string.Empty);
            m_BattleSolData[i].m_i32CharKind = m_BattleSolData[i].m_i32DemiGodCharKind;
        }
    }

    /// <summary>
    /// Returns the first roster character with valid soldier info and this kind, or null.
    /// </summary>
    private NkBattleChar GetSoldier(int i32CharKind)
    {
        for (int i = 0; i < m_BattleSolCharList.Count; ++i)
        {
            if (false == m_BattleSolCharList[i].GetSoldierInfo().IsValid())
                continue;

            if (i32CharKind == m_BattleSolCharList[i].GetCharKindInfo().GetCharKind())
                return m_BattleSolCharList[i];
        }
    
        return null;
    }

    /// <summary>
    /// Empty slots are skipped so kind 0 never matches; returns the first slot holding the kind, or
    /// null.
    /// </summary>
    private Battle_NewColosseumBattleSolData GetSoldierData(int i32CharKind)
    {
        for (byte i = 0; i < m_BattleSolData.Length; ++i)
        {
            if (0 == m_BattleSolData[i].m_i32CharKind)
                continue;

            if (i32CharKind == m_BattleSolData[i].m_i32CharKind)
                return m_BattleSolData[i];
        }

        return null;
    }

    /// <summary>
    /// Highest attack order among the slots before the first empty one; 0 when slot 0 is empty.
    /// </summary>
    private byte GetLastAttackOrder()
    {
        byte ui8LastAttOrder = 0;

        for (byte i = 0; i < m_BattleSolData.Length; ++i)
        {
            if (0 == m_BattleSolData[i].m_i32CharKind)
                break;

            byte ui8CurrentOrder = m_BattleSolData[i].m_ui8AttackOrder;

            if (ui8LastAttOrder < ui8CurrentOrder)
                ui8LastAttOrder = ui8CurrentOrder;
        }

        return ui8LastAttOrder;
    }

    /// <summary>
    /// For each dead-reserved character's slot, sets its order and label to 0, and moves later
    /// slots with a higher order down by one. Example: orders 1, 2, 3 with the first slot dying
    /// become 0, 1, 2.
    /// </summary>
    private void SortAttackOrder()
    {
        for (byte i = 0; i < m_BattleSolData.Length; ++i)
        {
            if (0 == m_BattleSolData[i].m_i32CharKind)
                break;

            NkBattleChar BattleChar = GetSoldier(m_BattleSolData[i].m_i32CharKind);

            if (null == BattleChar)
                continue;

            if (false == BattleChar.m_bDeadReaservation)
                continue;

            byte ui8AttOrder = m_BattleSolData[i].m_ui8AttackOrder;

            m_BattleSolData[i].m_ui8AttackOrder = 0;

            m_BattleSolData[i].m_lbAttTarget.Text = (0).ToString();

            // A slot already at 0 was handled by an earlier call, so skipping it stops later
            // orders from dropping twice.
            if (0 == ui8AttOrder)
                continue;

            for (int j = i + 1; j < m_BattleSolData.Length; ++j)
            {
                if (0 == m_BattleSolData[j].m_i32CharKind)
                    break;

                if (ui8AttOrder >= m_BattleSolData[j].m_ui8AttackOrder)
                    continue;

                m_BattleSolData[j].m_ui8AttackOrder--;

                m_BattleSolData[j].m_lbAttTarget.Text = m_BattleSolData[j].m_ui8AttackOrder.ToString();
            }
        }
    }

    /// <summary>
    /// Param is the slot index passed to AttachEffectKey in SetComponent. The loaded effect is
    /// renamed and parented under that slot's active-sol control, and the control's game object is
    /// then deactivated.
    /// </summary>
    void EffectLoadActiveSol(string EffectKey, IUIObject Control, GameObject Effect, object Param)
    {
        if (null == Effect)
            return;

        int i32Index = (int)Param;

        if (null == m_BattleSolData[i32Index])
            return;

        GameObject EffectObject = m_BattleSolData[i32Index].m_ActiveEffect;

        if (null == EffectObject)
            return;

        EffectObject = Effect;

        Transform EffectTransform = m_BattleSolData[i32Index].m_itActiveSol.transform;

        if (null == EffectTransform)
            return;

        EffectObject.name                   = "ActiveTargetEffecet";
        EffectObject.transform.parent       = EffectTransform;

        EffectTransform.gameObject.SetActive(false);
    }
}

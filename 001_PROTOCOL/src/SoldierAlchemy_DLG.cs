/*
 * Drives the alchemy screen, where the player browses soldier kinds that allow alchemy, picks one,
 * and fills up to five element slots with owned soldiers before sending a GS_ELEMENT_SOL_GET_REQ
 * packet. SetComponent binds the controls and requests open-kind data. Set_SoldierList leaves out
 * any kind already stored through Add_SoldierOpenData, so that data must be in place before
 * Set_Init builds the browsable list. Showing a soldier runs Set_MainSoldierInfo, which fills the
 * portrait, skills and gold cost, then resets and auto-fills the slots. The alchemy button is
 * enabled only while the count of accepted slot soldiers matches the count of required slots.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using PROTOCOL;
using PROTOCOL.GAME.ID;
using PROTOCOL.GAME;
using UnityForms;

public class SoldierAlchemy_DLG : Form
{
    /// <summary>
    /// Browsable soldier kinds, in the reverse of the table's enumeration order. Set_SoldierList
    /// rebuilds this list. Get_MainSoldierList hands it out by reference.
    /// </summary>
    private List<CHARKIND_SOLDIERINFO> m_lstSoldierInfo = new List<CHARKIND_SOLDIERINFO>();
    private CHARKIND_SOLDIERINFO m_kCurSelectSoldierInfo = null;
    /// <summary>
    /// Position in m_lstSoldierInfo. Click_Prev and Click_Next keep it within 0..m_nMaxIndex.
    /// </summary>
    private int m_nCurIndex = 0;
    private int m_nMaxIndex = 0;

    /// <summary>
    /// Slot whose selection dialog was opened last. A value of -1 means none, and
    /// Add_ElementSoldier drops any pick made while it is -1.
    /// </summary>
    private int m_nCurSelectElementIndex = 0;
    /// <summary>
    /// Number of slots whose required char kind is above zero. Check_AlchemyEnable compares the
    /// accepted slots against this count.
    /// </summary>
    private int m_nCurElementCount = 0;

    private DrawTexture m_dtSolIMG;
    private DrawTexture m_dtSolWeaponType;

    private Label m_lbSolName;
    private Label m_lbSolName2;
    private ScrollLabel m_slSolDESC;

    private DrawTexture m_dtSkillIcon;
    private Label m_lbSkillName;

    private DrawTexture m_dtMythSkillIconBG;
    private DrawTexture m_dtMythSkillIcon;
    private Label m_lbMythSkillName;

    private Label m_lbNeedGold;

    private Button m_btnNextSol;
    private Button m_btnPrevSol;
    private Button m_btnAlchemy;
    private Button m_btnBack;

    private DrawTexture m_dtBackground;

    /// <summary>
    /// Fixed five slots, matching the five entries that kElement_CharData and the request's
    /// i64SolID are indexed with.
    /// </summary>
    private AlchemyElementSol[] m_arrElementSolInfo = new AlchemyElementSol[5];

    private List<PROTOCOL.SOLGUIDE_DATA> m_lstSoldierOpenData = new List<SOLGUIDE_DATA>();

    /// <summary>
    /// Loads the layout for this dialog ID, then dims the screen behind it and centers the form.
    /// </summary>
    public override void InitializeComponent()
    {
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form,
                                            "Demigod/soldier_alchemy",
                                            G_ID.SOLDIER_ALCHEMY_DLG,
                                            true);

        ShowBlackBG(1.0f);
        SetScreenCenter();
    }

    public override void SetComponent()
    {
        m_dtSolIMG = GetControl("DT_mainSolimage") as DrawTexture;
        m_dtSolIMG.AddValueChangedDelegate(Click_MainSol);

        m_dtSolWeaponType = GetControl("DT_Weapon") as DrawTexture;
        m_lbSolName = GetControl("LB_mainSolName") as Label;
        m_lbSolName2 = GetControl("LB_SOLNAME") as Label;
        m_slSolDESC = GetControl("LB_TEXT") as ScrollLabel;

        m_dtSkillIcon = GetControl("DT_SkillIcon01") as DrawTexture;
        m_dtSkillIcon.AddValueChangedDelegate(Click_SkillIcon);
        m_lbSkillName = GetControl("LB_SkillName01") as Label;

        m_dtMythSkillIconBG = GetControl("DT_SkiqllBG02") as DrawTexture;
        m_dtMythSkillIcon = GetControl("DT_SkillIcon02") as DrawTexture;
        m_dtMythSkillIcon.AddValueChangedDelegate(Click_SkillIcon);
        m_lbMythSkillName = GetControl("LB_SkillName02") as Label;

        m_lbNeedGold = GetControl("LB_Gold") as Label;

        m_btnNextSol = GetControl("BT_Next") as Button;
        m_btnNextSol.AddValueChangedDelegate(Click_Next);

        m_btnPrevSol = GetControl("BT_Back") as Button;
        m_btnPrevSol.AddValueChangedDelegate(Click_Prev);

        m_btnAlchemy = GetControl("BT_Change") as Button;
        m_btnAlchemy.AddValueChangedDelegate(Click_Alchemy);

        m_btnBack = GetControl("Button_BACK") as Button;
        m_btnBack.AddValueChangedDelegate(Click_Back);

        for (int i = 0; i < m_arrElementSolInfo.Length; i++)
        {
            m_arrElementSolInfo[i] = new AlchemyElementSol();

            // Controls are named 1..5, while slots are indexed 0..4, hence the i + 1.
            m_arrElementSolInfo[i].m_dtElementSoldierIMG = GetControl(string.Format("DT_Solimage_{0}", i + 1)) as DrawTexture;
            m_arrElementSolInfo[i].m_dtElementSoldierIMG.AddValueChangedDelegate(Click_ElementSlot);
            // The slot index stored in Data is how Click_ElementSlot knows which slot was clicked.
            m_arrElementSolInfo[i].m_dtElementSoldierIMG.Data = i;
            m_arrElementSolInfo[i].m_lbElementSoldierName = GetControl(string.Format("LB_SolName_{0}", i + 1)) as Label;
            m_arrElementSolInfo[i].m_dtElementSolNameBG1 = GetControl(string.Format("DT_StoneTitle{0}_1", i + 1)) as DrawTexture;
            m_arrElementSolInfo[i].m_dtElementSolNameBG2 = GetControl(string.Format("DT_StoneTitle{0}_2", i + 1)) as DrawTexture;
        }

        m_dtBackground = GetControl("DrawTexture_DrawTexture26") as DrawTexture;
        m_dtBackground.SetTextureFromBundle("UI/alchemy/BG_alchemy");

        GetControl("BT_Help").AddValueChangedDelegate(Click_Help);

        // Sent once when the form is built, so the open data can be stored before Set_Init filters
        // the list. The form starts hidden.
        Request_SoldierOpenInfo();

        Hide();
    }

    /// <summary>
    /// Resets navigation and slot state. If no eligible soldier remains after filtering, the dialog
    /// closes itself. Otherwise it shows the empty default state instead of a soldier, so the user
    /// starts by picking one.
    /// </summary>
    public void Set_Init()
    {
        m_nCurIndex = 0;
        m_nMaxIndex = 0;
        m_nCurSelectElementIndex = -1;
        m_nCurElementCount = 0;

        if (!Set_SoldierList())
        {
            Close();
            return;
        }

        SetMainDefaultInfo();
    }

    /// <summary>
    /// When run as a Unity coroutine, each yield return null resumes on the next frame. After three
    /// frames it opens the selection dialog; the null argument is fine because Click_MainSol
    /// ignores it.
    /// </summary>
    IEnumerator OpenSOLDIER_ALCHEMY_SELECTCo()
    {
        yield return null;
        yield return null;
        yield return null;

        Click_MainSol(null);
    }

    /// <summary>
    /// Clears any pending slot pick before redrawing the current soldier, because
    /// Set_MainSoldierInfo resets every slot.
    /// </summary>
    public void Refresh()
    {
        m_nCurSelectElementIndex = -1;
        Set_MainSoldierInfo();
    }

    /// <summary>
    /// Looks up the list position by base char kind. If nothing matches, m_nCurIndex keeps its old
    /// value and that soldier is redrawn.
    /// </summary>
    public void Select_MainSolInfo(int i32CharKind)
    {
        for (int i = 0; i < m_lstSoldierInfo.Count; ++i)
        {
            if (m_lstSoldierInfo[i].i32BaseCharKind == i32CharKind)
            {
                m_nCurIndex = i;
                break;
            }
        }

        Refresh();
    }

    /// <summary>
    /// Returns false when the table is missing or no kind passes both filters; Set_Init treats that
    /// as a reason to close. Example: the table yields A, B, C, and B is in the open data. The list
    /// becomes C, A, with m_nMaxIndex = 1.
    /// </summary>
    private bool Set_SoldierList()
    {
        var col = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col(NrTableData.eResourceType.SOLDIER_INFO);

        if (col == null)
        {
            return false;
        }

        m_lstSoldierInfo.Clear();

        foreach (var data in col)
        {
            CHARKIND_SOLDIERINFO info = data as CHARKIND_SOLDIERINFO;

            if (!NrTSingleton<NrTableSolGuideManager>.Instance.GetCharKindAlchemy(info.i32BaseCharKind))
            {
                continue;
            }
            if (Is_SoldierOpenCharKind(info.i32BaseCharKind))
            {
                continue;
            }

            m_lstSoldierInfo.Add(info);
        }

        int nCount = m_lstSoldierInfo.Count;

        if (nCount == 0)
        {
            return false;
        }

        // Reversing the list changes which kind sits at index 0 and the order Prev/Next walk
        // through.
        m_lstSoldierInfo.Reverse();

        m_nCurIndex = 0;
        m_nMaxIndex = m_lstSoldierInfo.Count - 1;
        return true;
    }

    /// <summary>
    /// Blank state used before any soldier is chosen. Skill Data values are set to 0 so
    /// Click_SkillIcon ignores clicks on them.
    /// </summary>
    public void SetMainDefaultInfo()
    {
        GetControl("LB_SELECT").Visible = true;
        GetControl("LB_SELECT_B").Visible = true;

        m_dtSolIMG.SetTexture(string.Empty);
        m_dtSolWeaponType.Visible = false;

        m_lbSolName.SetText(string.Empty);
        m_lbSolName2.SetText(string.Empty);
        m_slSolDESC.SetScrollLabel(string.Empty);

        m_dtSkillIcon.Visible = false;
        m_dtSkillIcon.SetTexture("Win_T_ItemEmpty");
        m_dtSkillIcon.Data = 0;
        m_lbSkillName.SetText(string.Empty);

        // 신화 스킬은 없음으로 초기화
        bool bIsVisible = false;
        m_dtMythSkillIcon.Data = 0;
        m_dtMythSkillIcon.Visible = bIsVisible;
        m_lbMythSkillName.Visible = bIsVisible;
        m_dtMythSkillIconBG.Visible = bIsVisible;

        m_lbNeedGold.SetText(ANNUALIZED.Convert(0));

        Init_ElementSoldierInfo();

        // This runs after Init_ElementSoldierInfo, which may call Check_AlchemyEnable and enable
        // the button. Disabling it last keeps the default state from allowing alchemy.
        m_btnAlchemy.SetEnabled(false);
    }

    /// <summary>
    /// Quietly does nothing when the index is out of range or the char kind info cannot be found,
    /// leaving the previous display in place.
    /// </summary>
    public void Set_MainSoldierInfo()
    {
        if (m_nCurIndex < 0 || m_nCurIndex >= m_lstSoldierInfo.Count)
        {
            return;
        }

        m_kCurSelectSoldierInfo = m_lstSoldierInfo[m_nCurIndex] as CHARKIND_SOLDIERINFO;

        if (m_kCurSelectSoldierInfo == null)
        {
            return;
        }

        NrCharKindInfo charKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfoFromCode
            (m_kCurSelectSoldierInfo.CharCode);

        if (charKindInfo == null)
        {
            return;
        }

        GetControl("LB_SELECT").Visible = false;
        GetControl("LB_SELECT_B").Visible = false;

        // The rank passed for the portrait and to the slot checks is the table rank minus one.
        // Example: bBaseRank 10 becomes 9.
        m_dtSolIMG.SetTexture(eCharImageType.F_BIG, m_kCurSelectSoldierInfo.i32BaseCharKind, (byte)(m_kCurSelectSoldierInfo.bBaseRank - 1), string.Empty);
        m_dtSolWeaponType.Visible = true;
        m_dtSolWeaponType.SetTextureKey(charKindInfo.GetWeaponTextureKey());

        m_lbSolName.SetText(charKindInfo.GetName());
        m_lbSolName2.SetText(charKindInfo.GetName());
        m_slSolDESC.SetScrollLabel(charKindInfo.GetDesc());

        m_dtSkillIcon.Visible = true;
        SOL_GUIDE solGuide = NrTSingleton<NrTableSolGuideManager>.Instance.GetSolGuild(m_kCurSelectSoldierInfo.i32BaseCharKind);
        BATTLESKILL_BASE battleSkillData = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(solGuide.m_i32SkillUnique);

        if (battleSkillData != null)
        {
            UIBaseInfoLoader IconTexture = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillIconTexture(battleSkillData.m_nSkillUnique);
            m_dtSkillIcon.SetTexture(IconTexture);
            // The skill unique stored in Data is read back by Click_SkillIcon. The else branch
            // stores 0, which that handler rejects.
            m_dtSkillIcon.Data = battleSkillData.m_nSkillUnique;

            m_lbSkillName.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(battleSkillData.m_strTextKey));
        }
        else
        {
            m_dtSkillIcon.SetTexture("Win_T_ItemEmpty");
            m_dtSkillIcon.Data = 0;

            m_lbSkillName.SetText(string.Empty);
        }

        // 신화 스킬
        bool bIsVisible = false;
        // The myth skill shows only if one exists, the base rank is at least 10, and
        // IsMythEvolutionSkillLimit is off. Example: a rank 9 soldier with a myth skill keeps it
        // hidden.
        BATTLESKILL_BASE mythSkillData = charKindInfo.GetMythBattleSkill();

        if (mythSkillData == null)
        {
            bIsVisible = false;
        }
        else if (m_kCurSelectSoldierInfo.bBaseRank < 10)
        {
            bIsVisible = false;
        }
        else if (NrTSingleton<ContentsLimitManager>.Instance.IsMythEvolutionSkillLimit())
        {
            bIsVisible = false;
        }
        else
        {
            bIsVisible = true;
        }

        // Data is cleared before the visibility check, so a hidden icon never carries the previous
        // soldier's skill unique.
        m_dtMythSkillIcon.Data = 0;
        m_dtMythSkillIcon.Visible = bIsVisible;
        m_lbMythSkillName.Visible = bIsVisible;
        m_dtMythSkillIconBG.Visible = bIsVisible;

        if (bIsVisible)
        {
            UIBaseInfoLoader IconTexture = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillIconTexture(mythSkillData.m_nSkillUnique);
            m_dtMythSkillIcon.Data = mythSkillData.m_nSkillUnique;
            m_dtMythSkillIcon.SetTexture(IconTexture);

            string skillNamePre = string.Empty;
            // The myth skill's name is substituted into the "skillname" parameter of an interface
            // text template.
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref skillNamePre, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1293"), "skillname",
                NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(mythSkillData.m_strTextKey));

            m_lbMythSkillName.SetText(skillNamePre);
        }

        m_lbNeedGold.SetText(ANNUALIZED.Convert(m_kCurSelectSoldierInfo.i64NeedMoney));

        Init_ElementSoldierInfo();
    }

    /// <summary>
    /// Rebuilds all five slots for the current soldier. Each slot is reset, then any required slot
    /// with a char kind above zero is counted. DemigodManager.Check_ElementEnable is asked for an
    /// owned soldier of that kind at the zero-based rank; a non-null result is placed in the slot
    /// at once.
    /// </summary>
    private void Init_ElementSoldierInfo()
    {
        if (m_kCurSelectSoldierInfo == null)
        {
            return;
        }

        m_nCurSelectElementIndex = -1;
        m_nCurElementCount = 0;

        NkSoldierInfo kEquipSolinfo = null;
        ELEMENT_CHAR elementChar = null;

        for (int i = 0; i < 5; i++)
        {
            elementChar = m_kCurSelectSoldierInfo.kElement_CharData[i];
            if (elementChar.GetCharCharKind() > 0)
            {
                m_nCurElementCount++;
            }

            m_arrElementSolInfo[i].SetInit(elementChar, null);

            kEquipSolinfo = NrTSingleton<DemigodManager>.Instance.Check_ElementEnable(
                eALCHEMY_TYPE.eALCHEMY_TYPE_NORAML,
                elementChar.GetCharCharKind(),
                (byte)(elementChar.Element_Rank - 1),
                0);

            if (kEquipSolinfo != null)
            {
                Add_ElementSoldier(i, kEquipSolinfo);
            }
        }

        Check_AlchemyEnable();
    }

    /// <summary>
    /// Entry point for the soldier chosen in the selection dialog. It is placed in the slot
    /// recorded by Click_ElementSlot.
    /// </summary>
    public void Set_ElementSoldier(NkSoldierInfo kElementSolInfo)
    {
        if (kElementSolInfo == null)
        {
            return;
        }

        Add_ElementSoldier(m_nCurSelectElementIndex, kElementSolInfo);
    }

    private void Add_ElementSoldier(int nIndex, NkSoldierInfo kElementSolInfo)
    {
        if (kElementSolInfo == null)
        {
            return;
        }

        // Any of the five slots that the screen builds and Init_ElementSoldierInfo walks can be
        // filled here. An index outside them is dropped without any message.
        if (nIndex < 0 || nIndex >= m_arrElementSolInfo.Length)
        {
            return;
        }

        // Each slot assignment rechecks the button, so auto-fill and manual picks both update it.
        m_arrElementSolInfo[nIndex].SetElementSolInfo(eALCHEMY_TYPE.eALCHEMY_TYPE_NORAML, kElementSolInfo);

        Check_AlchemyEnable();
    }

    /// <summary>
    /// Only slots holding a soldier whose ElementOK is set are counted. Example: 3 required slots
    /// with 2 accepted gives 2 ≠ 3, so the button is disabled. With no required slots and none
    /// filled, 0 equals 0 and the button is enabled.
    /// </summary>
    private void Check_AlchemyEnable()
    {
        bool bEnable = true;
        int nOKCount = 0;

        for (int i = 0; i < 5; i++)
        {
            if (m_arrElementSolInfo[i].GetElementSolInfo() == null)
            {
                continue;
            }

            if (m_arrElementSolInfo[i].ElementOK)
            {
                nOKCount++;
            }
        }

        bEnable = (nOKCount == m_nCurElementCount);
        m_btnAlchemy.SetEnabled(bEnable);
    }

    /// <summary>
    /// Only opens an OK/Cancel box. The request is built in OnOK_Alchemy, which runs when the user
    /// confirms.
    /// </summary>
    private void Click_Alchemy(IUIObject obj)
    {
        if (m_kCurSelectSoldierInfo == null)
        {
            return;
        }

        string strTitle = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4689");
        string strContext = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4690");

        MsgBoxUI msgBox = (MsgBoxUI)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG);
        msgBox.SetMsg(new YesDelegate(OnOK_Alchemy), null, strTitle, strContext, eMsgType.MB_OK_CANCEL, 2);
    }

    private void OnOK_Alchemy(object a_oObject)
    {
        if (m_kCurSelectSoldierInfo == null)
        {
            return;
        }

        // Gold is checked against i64NeedMoney at confirm time, not when the button was enabled.
        // On a shortfall it shows the money failure notice and sends nothing.
        if (NrTSingleton<NkCharManager>.Instance.Is_Money(m_kCurSelectSoldierInfo.i64NeedMoney) == false)
        {
            NrTSingleton<DemigodManager>.Instance.ShowNotify_AlchemyFail(eRESULT.R_FAIL_MONEY, null);
            return;
        }

        GS_ELEMENT_SOL_GET_REQ kInfo = new GS_ELEMENT_SOL_GET_REQ();
        kInfo.i64PersonID = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID;
        kInfo.i32CharKind = m_kCurSelectSoldierInfo.i32BaseCharKind;

        // Every one of the five slots contributes an ID, in slot order, whether or not that slot
        // is required.
        for (int i = 0; i < 5; ++i)
        {
            kInfo.i64SolID[i] = m_arrElementSolInfo[i].GetElementSolID();
        }

        SendPacket.GetInstance().SendObject((int)eGAME_PACKET_ID.GS_ELEMENT_SOL_GET_REQ, kInfo);
    }

    /// <summary>
    /// Stops at index 0 instead of wrapping around. Click_Next likewise stops at m_nMaxIndex, so a
    /// one-entry list never moves.
    /// </summary>
    private void Click_Prev(IUIObject obj)
    {
        if (m_nCurIndex == 0)
        {
            return;
        }

        m_nCurIndex--;

        Set_MainSoldierInfo();
    }

    private void Click_Next(IUIObject obj)
    {
        if (m_nCurIndex >= m_nMaxIndex)
        {
            return;
        }

        m_nCurIndex++;

        Set_MainSoldierInfo();
    }

    private void Click_Back(IUIObject obj)
    {
        // When IsAlchemySelect is off, leaving returns the player to the NPC talk dialog. In both
        // cases this form closes.
        if (!NrTSingleton<ContentsLimitManager>.Instance.IsAlchemySelect())
        {
            NpcTalkUI_DLG npcTalkDlg = (NpcTalkUI_DLG)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NPC_TALK_DLG);
            npcTalkDlg.SetNpcID(p_nCharKind, 0);
            npcTalkDlg.Show();
        }
        Close();
    }

    private void Click_SkillIcon(IUIObject obj)
    {
        if (obj == null || obj.Data == null)
        {
            return;
        }

        if (m_kCurSelectSoldierInfo == null)
        {
            return;
        }

        // Data holds a skill unique from Set_MainSoldierInfo; 0 marks an empty or hidden icon and
        // is rejected below.
        int nSkillUnique = (int)obj.Data;

        if (nSkillUnique <= 0)
        {
            return;
        }

        BATTLESKILL_BASE battleSkillData = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(nSkillUnique);
        SolDetail_Skill_Dlg Skill_Dlg = (SolDetail_Skill_Dlg)NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.SOLDETAIL_SKILL_DLG);

        if (Skill_Dlg != null)
        {
            Skill_Dlg.SetSkillData(
                battleSkillData.m_nSkillUnique,
                battleSkillData.m_nSkillUnique,
                battleSkillData.IsMythSkillType(),
                false,
                1);
        }
    }

    private void Click_ElementSlot(IUIObject obj)
    {
        if (obj == null || obj.Data == null)
        {
            return;
        }

        if (m_kCurSelectSoldierInfo == null)
        {
            return;
        }

        // Data is the slot index assigned in SetComponent. It is also used to read the slot's
        // required kind and rank from kElement_CharData.
        int nIndex = (int)obj.Data;

        SolMilitarySelectDlg kSolDlg = (SolMilitarySelectDlg)NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.SOL_MILITARY_SELECT_DLG);

        if (kSolDlg != null)
        {
            kSolDlg.SetLoadType(SolMilitarySelectDlg.LoadType.ALCHEMY_ELEMENT);
            kSolDlg.SetLocationByForm(this);
            kSolDlg.SetAlchemyElement(
                eALCHEMY_TYPE.eALCHEMY_TYPE_NORAML,
                m_arrElementSolInfo[nIndex].GetElementSolInfo(),
                m_kCurSelectSoldierInfo.kElement_CharData[nIndex].GetCharCharKind(),
                (byte)(m_kCurSelectSoldierInfo.kElement_CharData[nIndex].Element_Rank - 1),
                0,
                false);
            kSolDlg.SetFocus();
            kSolDlg.SolSortType = 1;
            kSolDlg.SetSortList();
        }

        // Recorded after the dialog is opened, so a later Set_ElementSoldier call lands in this
        // slot.
        m_nCurSelectElementIndex = nIndex;
    }

    #region 주인공 범주 리스트 Dlg
    private void Click_MainSol(IUIObject obj)
    {
        // Returns early if the selection dialog is already showing, so repeated clicks do not load
        // or re-initialise it.
        if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.SOLDIER_ALCHEMY_SELECT_DLG)) return;
        SoldierAlchemySelect_DLG kSelectDlg = (SoldierAlchemySelect_DLG)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLDIER_ALCHEMY_SELECT_DLG);

        if (kSelectDlg != null)
        {
            kSelectDlg.Set_Init(SoldierAlchemySelect_DLG.eALCHEMY_SELECT_TYPE.SOLDIER);
        }
    }
    #endregion

    void Click_Help(IUIObject Obj)
    {
        GameHelpList_Dlg dlg = (GameHelpList_Dlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.GAMEHELP_LIST_DLG);

        if (dlg != null)
        {
            dlg.SetViewType(GAME.eHELP_LIST.SOLDIER_ALCHEMY.ToString());
        }
    }

    #region 신화 장군 오픈 정보
    private void Request_SoldierOpenInfo()
    {
        GS_SOLGUIDE_INFO_REQ kinfo = new GS_SOLGUIDE_INFO_REQ();
        // The request asks for all char kinds, using char kind 0 and this element type value.
        kinfo.i8ElementType = 2;
        kinfo.i32CharKind = 0;

        PROTOCOL.SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_SOLGUIDE_INFO_REQ, kinfo);
    }

    public void Clear_SoldierOpenData()
    {
        m_lstSoldierOpenData.Clear();
    }

    /// <summary>
    /// Replaces the entry with the same char kind instead of adding a second one, so each kind
    /// appears at most once.
    /// </summary>
    public void Add_SoldierOpenData(SOLGUIDE_DATA kData)
    {
        for (int i = 0; i < m_lstSoldierOpenData.Count; i++)
        {
            if (m_lstSoldierOpenData[i].i32CharKind == kData.i32CharKind)
            {
                m_lstSoldierOpenData[i] = kData;
                return;
            }
        }

        m_lstSoldierOpenData.Add(kData);
    }

    /// <summary>
    /// A match here removes the kind from the browsable list in Set_SoldierList.
    /// </summary>
    public bool Is_SoldierOpenCharKind(int nCharKind)
    {
        for (int i = 0; i < m_lstSoldierOpenData.Count; i++)
        {
            if (m_lstSoldierOpenData[i].i32CharKind == nCharKind)
            {
                return true;
            }
        }

        return false;
    }
    #endregion

    #region __CHAMPION_RANK__
    /// <summary>
    /// Returns the live list, not a copy, so changes made by a caller also change what this dialog
    /// navigates.
    /// </summary>
    public List<CHARKIND_SOLDIERINFO> Get_MainSoldierList()
    {
        return m_lstSoldierInfo;
    }
    #endregion
}

/*
 * Shows a paged grid of heroes that a selection ticket item can grant. SetData stores the ticket's
 * item unique and a flag. InitData then rebuilds the season-keyed lists from the ticket table,
 * fills the season and sort drop-downs, sorts the current list and draws the current page into 27
 * slots. Key 0 holds every accepted entry and each other key holds one season, so each entry
 * object sits in two lists. The season, sort and arrow handlers change the shared season, page and
 * sort fields and redraw, and clicking a slot maps it back to a list entry and opens the hero
 * detail dialog.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using UnityForms;

public class SelectTicket_Dlg : Form
{
    /// <summary>
    /// Slots shown per page and the page stride used by SetViewSelectTicket and GetSlotListData, so
    /// changing it changes which list entry a slot maps to.
    /// </summary>
    const int MAX_SLOT_COUNT = 27;

    DropDownList m_DropDownList_Season = null;
    DropDownList m_DropDownList_Setorder = null;

    Button m_Button_BT_back = null;
    Button m_Button_Bt_LeftArr = null;
    Button m_Button_BT_RightArr = null;

    Box m_Box_Box = null;

    // 선택권 아이템 유니크 값
    int m_nItemUnique;

    /// <summary>
    /// Grid cells, index 0 to 26 on the current page; each cell's button carries its own index as
    /// data so OnSelectSlot can find the entry.
    /// </summary>
    SELECTTICKET_SLOT[] m_Slot;

    /// <summary>
    /// When true, the back button only closes this dialog instead of also showing the ticket
    /// organize dialog.
    /// </summary>
    bool _special;

    /// <summary>
    /// Season key into dicSlotData; 0 means the all-seasons list, and real seasons start at 1.
    /// </summary>
    byte m_bCurrentSeason;
    /// <summary>
    /// 1-based page number; page p starts at list index (p - 1) * 27.
    /// </summary>
    byte m_bCurrentPage;
    /// <summary>
    /// Recomputed on every redraw from the shown list's size, so the right arrow uses the entry
    /// count of the list drawn last.
    /// </summary>
    byte m_bMaxPage;

    SolGuideSlot m_eSolSortType;

    /// <summary>
    /// Season-to-hero-list map built by SetSelectTicket; the same SelectSolData objects are shared
    /// between key 0 and their own season key.
    /// </summary>
    Dictionary<byte, List<SelectSolData>> dicSlotData = new Dictionary<byte, List<SelectSolData>>();

    public SelectTicket_Dlg()
    {
        // Only the array is allocated here; the cells get their controls in SetComponent, so they
        // are unusable before that runs.
        m_Slot = new SELECTTICKET_SLOT[MAX_SLOT_COUNT];
    }

    public override void InitializeComponent()
    {
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "SelectTicket/DLG_SelectSolHire", G_ID.SELECT_TICKET_DLG);
    }

    public override void SetComponent()
    {
        m_DropDownList_Season = GetControl("DDL_Season") as DropDownList;
        m_DropDownList_Season.Reserve = false;
        m_DropDownList_Setorder = GetControl("DDL_Setorder") as DropDownList;
        m_DropDownList_Setorder.Reserve = false;

        for (int i = 0; i < MAX_SLOT_COUNT; ++i)
        {
            m_Slot[i] = new SELECTTICKET_SLOT();
            // Control names are built from a prefix and the 1-based slot number, so cell 0 binds
            // to the controls for slot 1.
            m_Slot[i].BT_Slot    = GetControl(NrTSingleton<UIDataManager>.Instance.GetString("BT_Slot", (i + 1).ToString())) as Button;
            m_Slot[i].IT_Slot    = GetControl(NrTSingleton<UIDataManager>.Instance.GetString("IT_SOL", (i + 1).ToString())) as ItemTexture;

            m_Slot[i].BT_Slot.AddValueChangedDelegate(OnSelectSlot);
            // Stores the 0-based cell index that OnSelectSlot reads back with Convert.ToInt32.
            m_Slot[i].BT_Slot.data = i;
            m_Slot[i].BT_Slot.DeleteSpriteText();
        }

        m_Button_BT_back = GetControl("BT_back") as Button;
        m_Button_Bt_LeftArr = GetControl("Bt_LeftArr") as Button;
        m_Button_BT_RightArr = GetControl("BT_RightArr") as Button;
        
        m_Box_Box = GetControl("Box_Box19") as Box;

        m_DropDownList_Season.AddValueChangedDelegate(Change_Season);
        m_DropDownList_Setorder.AddValueChangedDelegate(Change_Setorder);

        m_Button_Bt_LeftArr.AddValueChangedDelegate(On_ClickLeftArr);
        m_Button_BT_RightArr.AddValueChangedDelegate(On_ClickRightArr);
        m_Button_BT_back.AddValueChangedDelegate(OnClickBack);

        Draggable = false;
        SetScreenCenter();
        ShowBlackBG(0.5f);
    }

    /// <summary>
    /// The item unique has to be set before InitData runs, since SetSelectTicket reads it to filter
    /// ticket entries by group.
    /// </summary>
    public void SetData(int itemUnique, bool special = false)
    {
        m_nItemUnique = itemUnique;
        _special = special;

        InitData();
    }

    public int GetTicketUnique()
    {
        return m_nItemUnique;
    }

    public override void CloseForm(IUIObject obj)
    {
        base.CloseForm(obj);
    }

    /// <summary>
    /// 영웅 슬롯 클릭시
    /// </summary>
    /// <param name="obj"></param>
    void OnSelectSlot(IUIObject obj)
    {
        if (obj == null)
            return;

        // Cell index 0 to 26 on the current page; GetSlotListData adds the page offset, e.g. cell
        // 4 on page 2 gives list index 31.
        int nIndex = Convert.ToInt32(obj.Data);
        SelectSolData SlotData = GetSlotListData(nIndex);

        if (SlotData == null)
        {
            TsLog.LogWarning(" Sol Guide Slot Not Data Button {0}", nIndex);
            return;
        }

        // Opens the detail dialog only when it isn't already showing, and does nothing for entries
        // whose kind is 0.
        if (false == NrTSingleton<FormsManager>.Instance.IsShow(G_ID.SOLDETAIL_INFO_DLG) &&
            SlotData != null)
        {
            if (SlotData.i32KindInfo != 0)
            {
                SolDetail_Info_Dlg sol = (SolDetail_Info_Dlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLDETAIL_INFO_DLG);
                if (sol.Visible == false)
                    sol.Show();
                sol.SetSelectSolKind(SlotData.i32KindInfo);
            }
        }
    }

    /// <summary>
    /// 시즌 리스트 선택시
    /// </summary>
    /// <param name="obj"></param>
    void Change_Season(IUIObject obj)
    {
        ListItem li = ((ControlBase)m_DropDownList_Season.SelectedItem).Data as ListItem;
        // Redraws only when a different season is picked, resetting to page 1 and re-sorting that
        // season's list with the current sort type.
        if (m_bCurrentSeason != (byte)li.Key)
        {
            m_bCurrentSeason = (byte)li.Key;
            m_bCurrentPage = 1;
            SetSelectTicketSolSort(m_bCurrentSeason, m_eSolSortType);
            SetViewSelectTicket(m_bCurrentSeason, m_bCurrentPage);
        }
    }

    /// <summary>
    /// 정렬방식 선택시
    /// </summary>
    /// <param name="obj"></param>
    void Change_Setorder(IUIObject obj)
    {
        ListItem li = ((ListItem)((ControlBase)m_DropDownList_Setorder.SelectedItem).Data);
        // Keeps the current page but re-sorts the current season's list, since a season's list is
        // sorted only when it is about to be shown.
        if (m_eSolSortType != (SolGuideSlot)li.Key)
        {
            m_eSolSortType = (SolGuideSlot)li.Key;
            SetSelectTicketSolSort(m_bCurrentSeason, m_eSolSortType);
            SetViewSelectTicket(m_bCurrentSeason, m_bCurrentPage);
        }
    }

    /// <summary>
    /// 뉴질 지원 헤딩 슬롯
    /// </summary>
    /// <param name="a_cObject"></param>
    public void On_ClickLeftArr(IUIObject a_cObject)
    {
        // The page never drops below 1; the grid is redrawn even when the page didn't change.
        if (m_bCurrentPage > 1 )
            --m_bCurrentPage;

        SetViewSelectTicket(m_bCurrentSeason, m_bCurrentPage);
    }

    /// <summary>
    /// 뉴질 지원 다음 슬롯
    /// </summary>
    /// <param name="a_cObject"></param>
    public void On_ClickRightArr(IUIObject a_cObject)
    {
        // Stops at the max page computed by the last redraw.
        if (m_bCurrentPage < m_bMaxPage )
            ++m_bCurrentPage;

        SetViewSelectTicket(m_bCurrentSeason, m_bCurrentPage);
    }

    public void OnClickBack(object a_oObject)
    {
        Close();

        if (!_special)
        {
            NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.ITEM_TICKET_ORGANIZE_DLG);
        }
    }

    /// <summary>
    /// 시즌 리스트
    /// </summary>
    void SetDropDownList_Season()
    {
        // View area is sized to the number of season keys, the all-seasons key included.
        m_DropDownList_Season.SetViewArea(dicSlotData.Count);
        m_DropDownList_Season.Clear();

        // Resets the view state so InitData draws the all-seasons list from page 1.
        m_bCurrentSeason = 0;       // 초기화
        m_bCurrentPage = 1;         // 초기화
        m_bMaxPage = 1;

        string str = string.Empty;
        foreach (byte Season in dicSlotData.Keys)  
        {
            ListItem li = new ListItem();

            li.Key = Season;
            // Key 0 gets the fixed all-seasons text; other keys get a text with the season number
            // put in for its count parameter.
            if (Season == 0)            // 모든 시즌
            {
                str = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1943");        
                li.SetColumnStr(0, str);
                m_DropDownList_Season.Add(li);
            }
            else                        // 그 외  시즌
            {
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2302"), "count",Season.ToString());
                li.SetColumnStr(0, str);
                m_DropDownList_Season.Add(li);
            }
        }

        m_DropDownList_Season.RepositionItems();
        m_DropDownList_Season.SetFirstItem();
    }

    /// <summary>
    /// 정렬 리스트
    /// </summary>
    void SetDropDownList_Setorder()
    {
        // Three sort choices; the first one added, grade ascending, matches the sort type set at
        // the end.
        m_DropDownList_Setorder.SetViewArea(3);
        m_DropDownList_Setorder.Clear();

        ListItem liName = new ListItem();

        liName.Key = SolGuideSlot.SLOTTYPE_GRADE_ASCENDING;
        liName.SetColumnStr(0, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1891"));
        m_DropDownList_Setorder.Add(liName);

        ListItem liAscend = new ListItem();

        liAscend.Key = SolGuideSlot.SLOTTYPE_GRADE_DESCENDING;
        liAscend.SetColumnStr(0, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1892"));
        m_DropDownList_Setorder.Add(liAscend);

        ListItem liDescend = new ListItem();

        liDescend.Key = SolGuideSlot.SLOTTYPE_NAME;
        liDescend.SetColumnStr(0, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1890"));
        m_DropDownList_Setorder.Add(liDescend);

        m_DropDownList_Setorder.RepositionItems();
        m_DropDownList_Setorder.SetFirstItem();

        m_eSolSortType = SolGuideSlot.SLOTTYPE_GRADE_ASCENDING;
    }

    public void ChageClickText()
    {        
        // Page indicator text built from current page, a slash and max page, such as 2/3 for page
        // 2 of 3.
        string str = NrTSingleton<UIDataManager>.Instance.GetString( m_bCurrentPage.ToString(), "/", m_bMaxPage.ToString());
        m_Box_Box.SetText(str);
    }

    public override void InitData()
    {
        // Order matters: the lists must exist before the season drop-down reads their keys, and
        // SetDropDownList_Season resets the season and page that the sort and draw calls then use.
        SetSelectTicket();
        SetDropDownList_Season();
        SetDropDownList_Setorder();

        m_eSolSortType = SolGuideSlot.SLOTTYPE_GRADE_ASCENDING;
        SetSelectTicketSolSort(m_bCurrentSeason, m_eSolSortType);
        SetViewSelectTicket(m_bCurrentSeason, m_bCurrentPage);        
    }

    /// <summary>
    /// 선택권 NDT파일에서 셋팅
    /// </summary>
    public void SetSelectTicket()
    {
        NrCharKindInfo CharKindInfo = null;
        int nSeason = 0;
        
        // Clears and then replaces the map, so earlier lists are dropped and each InitData
        // rebuilds them from the table.
        dicSlotData.Clear();    // 초기화
        dicSlotData = new Dictionary<byte, List<SelectSolData>>();

        List<SELECTSOL_TICKET> ListSelectTicket = NrTSingleton<NrTableSelectSolTicketManager>.Instance.GetValue();
        if (ListSelectTicket == null)
            return;

        for (int i = 0; i < ListSelectTicket.Count; ++i)
        {
            nSeason = 0;

            SELECTSOL_TICKET TicketData = ListSelectTicket[i];
            if (TicketData == null)
                continue;

            CharKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(TicketData.m_i32CharKind);
            if (CharKindInfo == null)
                continue;

            // Season comes from the character data at grade minus one and is then shifted up by
            // one, which keeps real seasons off key 0; e.g. GetSeason returning 2 files the entry
            // under key 3.
            nSeason = (int)CharKindInfo.GetSeason((byte)(TicketData.m_i32SolGrade - 1));

            ++nSeason;

            // Entries whose season or character kind is limited by ContentsLimitManager are left
            // out of all lists.
            if (NrTSingleton<ContentsLimitManager>.Instance.IsSolGuide_Season(nSeason) == true)
                continue;

            if(NrTSingleton<ContentsLimitManager>.Instance.IsSolGuideCharKindInfo(TicketData.m_i32CharKind))
                continue;
            
            // Group filter: an entry with a group above 0 is dropped when this ticket's item has a
            // positive first param naming a different group; a param of 0 or a missing item
            // accepts every group.
            if (TicketData.m_i32GroupUnique > 0)
            {
                ITEMINFO item = NrTSingleton<ItemManager>.Instance.GetItemInfo(m_nItemUnique);
                if (item != null)
                {
                    if (item.m_nParam[0] > 0 && item.m_nParam[0] != TicketData.m_i32GroupUnique)
                        continue;
                }
            }

            SelectSolData slotData = null;
            if (CharKindInfo != null)
            {
                // The ticket's skill level is stored in the field named i32SkillText.
                slotData = new SelectSolData(CharKindInfo.GetName(), TicketData.m_i32CharKind, (byte)TicketData.m_i32SolGrade, nSeason, TicketData.m_i32Level, TicketData.m_i32SkillLevel);
            }
            else
            {
                slotData = new SelectSolData(" ", 0, 0, 0, 0, 0);
            }

            // The same object goes into both lists, so it appears under all seasons and under its
            // own season.
            SetGuideTableData(0, slotData);            // 모든 시즌 추가
            SetGuideTableData((byte)nSeason, slotData);   // 해당 시즌 추가
        }
    }

    /// <summary>
    /// Season Guid Table 에 리스트 만듬
    /// </summary>
    /// <param name="bSeason">시즌</param>
    /// <param name="SlotData">데이터</param>
    void SetGuideTableData(byte bSeason, SelectSolData SlotData)
    {
        List<SelectSolData> ListSolData = null;         // Value

        // The first entry for a season creates its list and later ones append, keeping table order
        // until a sort runs.
        if (dicSlotData.ContainsKey(bSeason))
        {
            dicSlotData.TryGetValue(bSeason, out ListSolData);
            if (ListSolData == null)
            {
                ListSolData = new List<SelectSolData>();    // Value 만들기
                ListSolData.Add(SlotData);
                dicSlotData.Add(bSeason, ListSolData);      // Table 추가
            }
            else
            {
                ListSolData.Add(SlotData);                  // Table 추가
            }
        }
        else
        {
            ListSolData = new List<SelectSolData>();        // Value 만들기
            ListSolData.Add(SlotData);
            dicSlotData.Add(bSeason, ListSolData);          // Table 추가
        }
    }

    /// <summary>
    /// 선택권 슬롯 셋팅
    /// </summary>
    /// <param name="bSeason"></param>
    /// <param name="bPage"></param>
    void SetViewSelectTicket(byte bSeason, byte bPage)
    {
        List<SelectSolData> ListSolData = null;
        NrCharKindInfo CharKindInfo = null;

        if (dicSlotData.ContainsKey(bSeason))
        {
            dicSlotData.TryGetValue(bSeason, out ListSolData);

            // Index of the first entry on the page; e.g. page 2 starts at 27.
            int nIndex = (bPage - 1) * MAX_SLOT_COUNT;
            int nMaxDataCount = ListSolData.Count;

            // Page count rounds up: 60 entries give 60 / 27 = 2 with remainder 6, so 3 pages,
            // while an empty list gives 0.
            m_bMaxPage = (byte)(nMaxDataCount / 27);
            if (nMaxDataCount % 27 > 0)
                m_bMaxPage++;

            for (int i = 0; i < MAX_SLOT_COUNT; ++i)
            {
                // Cells past the end of the list are cleared and show the empty texture.
                if (nMaxDataCount > nIndex)
                {
                    CharKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(ListSolData[nIndex].i32KindInfo);
                    if (CharKindInfo != null)
                    {
                        // The picture is chosen from the kind and grade minus one, the same grade
                        // offset used for the season lookup.
                        m_Slot[i].IT_Slot.SetSolImageTexure( eCharImageType.SELECTION, CharKindInfo.GetCharKind(), ListSolData[nIndex].bSolGrade - 1);
                    }
                    else
                    {
                        m_Slot[i].IT_Slot.SetTexture("Win_T_ItemEmpty");
                    }
                }
                else
                {
                    m_Slot[i].IT_Slot.ClearData();
                    m_Slot[i].IT_Slot.SetTexture("Win_T_ItemEmpty");
                }

                nIndex++;
            }
        }
        else
        {
            // A missing season key leaves the grid as it was, yet the page text is still updated
            // below.
            TsLog.LogWarning("!!!!!!!!!!!!!!! Not NDT File");
        }

        ChageClickText();
    }

    public SelectSolData GetSlotListData(int nClickIndex)
    {
        List<SelectSolData> ListSolData = null;         // Value
        SelectSolData slotData = null;

        if (dicSlotData.ContainsKey(m_bCurrentSeason))
        {
            dicSlotData.TryGetValue(m_bCurrentSeason, out ListSolData);

            if (ListSolData == null)
                return null;

            // Same mapping as SetViewSelectTicket; with 30 entries, cell 10 on page 2 gives index
            // 37, past the end, so null is returned.
            int nIndex = (m_bCurrentPage - 1) * MAX_SLOT_COUNT + nClickIndex;

            if (ListSolData.Count > nIndex)
            {
                slotData = ListSolData[nIndex];
            }
        }

        return slotData;
    }

    void SetSelectTicketSolSort(byte bSeason, SolGuideSlot eSortType)
    {
        
        List<SelectSolData> ListSolData = null;         // Value

        if (dicSlotData.ContainsKey(bSeason))
        {
            // Always sorts by name first, then the grade sorts reorder the whole list; List.Sort
            // is not stable, so name order is not kept among equal grades, and ties are broken by
            // kind instead.
            dicSlotData.TryGetValue(bSeason, out ListSolData);

            //리스트 정렬 이름순으로 정렬
            ListSolData.Sort(CompareSolName);
            
            if (ListSolData == null)
            {
                TsLog.LogWarning("!!!!!!!!!!!!!!!!!!! Not Data List {0}, {1}", bSeason, eSortType);
                return;
            }

            switch (eSortType)
            {
                // The name sort keeps the order from the name sort above.
                case SolGuideSlot.SLOTTYPE_NAME:
                    break; 
                case SolGuideSlot.SLOTTYPE_GRADE_ASCENDING:       // 오름차순
                    ListSolData.Sort(CompareSolGradeAscend);
                    break;
                case SolGuideSlot.SLOTTYPE_GRADE_DESCENDING:      // 내림차순
                    ListSolData.Sort(CompareSolGradeDescend);
                    break;
                default:       
                    TsLog.LogWarning("!!!!!!!!!!!!! Sort Type Error {0}", eSortType);
                    break;
            }
        }
    }

    int CompareSolName(SelectSolData a, SelectSolData b)
    {
        // Plain string CompareTo, which compares by the current culture.
        return a.strSolName.CompareTo(b.strSolName);
    }

    int CompareSolGradeAscend(SelectSolData a, SelectSolData b)
    {
        // Higher grade comes first, so a grade-3 entry sorts before a grade-1 entry; equal grades
        // put the larger kind first.
        if (a.bSolGrade < b.bSolGrade)
            return 1;

        else if (a.bSolGrade == b.bSolGrade)
        {
            if (a.i32KindInfo < b.i32KindInfo)
                return 1;
            else if (a.i32KindInfo > b.i32KindInfo)
                return -1;
            else
                return 0;
        }
        else
        {
            return -1;
        }       
    }

    int CompareSolGradeDescend(SelectSolData a, SelectSolData b)
    {
        // Lower grade comes first; equal grades put the larger kind first, as in
        // CompareSolGradeAscend.
        if (a.bSolGrade > b.bSolGrade)
            return 1;

        else if (a.bSolGrade == b.bSolGrade)
        {
            if (a.i32KindInfo < b.i32KindInfo)
                return 1;
            else if (a.i32KindInfo > b.i32KindInfo)
                return -1;
            else
                return 0;
        }
        else
        {
            return -1;
        }
    }
}

/// <summary>
/// One hero row for the grid; the constructor copies its arguments, with the grade kept 1-based as
/// the draw code expects.
/// </summary>
public class SelectSolData
{
    public string strSolName = string.Empty;
    public int i32KindInfo;
    public byte bSolGrade;
    public int i32Season;
    public int i32Level;
    public int i32SkillText;

    public SelectSolData(string strName, int KindInfo, byte Grade, int Season, int Level, int SkillText)
    {
        i32KindInfo = KindInfo;
        bSolGrade = Grade;
        i32Season = Season;
        strSolName = strName;
        i32Level = Level;
        i32SkillText = SkillText;
    }

    // KindIndo에 맞는 슬롯 데이터 가져오기
    public static SelectSolData GetSelectSlotData(int i32CharKind, byte Grade)
    {
        NrCharKindInfo CharKindint = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(i32CharKind);
        if (CharKindint == null)
            return null;

        SELECTSOL_TICKET TicketData = NrTSingleton<NrTableSelectSolTicketManager>.Instance.GetSolGuild(i32CharKind);
        if (TicketData == null || NrTSingleton<ContentsLimitManager>.Instance.IsSolGuide_Season(CharKindint.GetSeason((byte)(TicketData.m_i32SolGrade))) == true)
            return null;
    
        return null;
    }
}

/*
 * Shows the King's War per-castle status list in a paged list box. Rows arrive as
 * KINGSWAR_GUILD_CURRENTSTATUS_INFO entries through AddInfo. Show then works out the page count
 * and calls SetList, which redraws every stored row, and SetBuff. Page 1 is requested when the
 * components are set, and further pages of five are requested each time the list is scrolled to
 * its end. All countdowns share one realtime baseline, m_InfoSettingTime. UpdateTime rewrites the
 * row status labels every frame through GetTextFromState, which moves a row's troop state forward
 * locally when its time runs out.
 */
using UnityEngine;
using UnityForms;
using System.Collections.Generic;
using PROTOCOL.GAME;
using PROTOCOL;
using PROTOCOL.GAME.ID;
using GAME;

public class KingsWar_Condition_DLG : UnityForms.Form
{
    /// <summary>
    /// Rows per page; used as the size of each page request and to derive m_MaxPage from the
    /// server's total count.
    /// </summary>
    const int ONE_PAGE_COUNT = 5;
    /// <summary>
    /// Upper bound of troops per side. Rows show counts as count1 of count2 with this value as
    /// count2, and a side that has not joined may place troops only while its count is below it.
    /// </summary>
    const int MILITARY_SOLDIER_COUNT_MAX = 9;

    /// <summary>
    /// m_i32Page is the last page passed to Show; m_MaxPage is the page count derived from the
    /// total.
    /// </summary>
    int m_i32Page = 0;
    int m_MaxPage = 0;
    /// <summary>
    /// Guild ID read only by RefreshList; it is taken from NewGuildManager in SetComponent and can
    /// be replaced through SetGuildID.
    /// </summary>
    long m_GuildID = 0;
    /// <summary>
    /// Realtime baseline, in seconds since startup, for every row's countdown. Zero means it is not
    /// yet set, and the first SetList sets it.
    /// </summary>
    float m_InfoSettingTime = 0f;

    NewListBox m_nlbCurrentStatus = null;
    DrawTexture m_DT_GuildEffectInfoBG01 = null;
    DrawTexture m_DT_GuildEffectInfoBG02 = null;
	Button m_btKingsWarBattleRecord = null;
    Button m_Btn_GuildEffect = null;
    Label m_lbGuildEffect = null;
    Label m_LB_GuildEffectInfo = null;
    Label m_LB_KingswarRecord = null;
    Label m_LB_Time02 = null;

    /// <summary>
    /// Rows gathered across all received pages; SetList rebuilds the whole list box from this list
    /// each time.
    /// </summary>
    List<PROTOCOL.KINGSWAR_GUILD_CURRENTSTATUS_INFO> m_listCurrentStatus = new List<PROTOCOL.KINGSWAR_GUILD_CURRENTSTATUS_INFO>();
    /// <summary>
    /// Pages that have already triggered a next-page request, so reaching the end of the list many
    /// times sends each request once; cleared when page 1 arrives or by InitList.
    /// </summary>
    List<int> m_RequestPageNum = new List<int>();
    /// <summary>
    /// Element index of each row's editable comment TextField, addressed directly rather than
    /// through KingsWar_Condition_LIST.
    /// </summary>
    const int CommentIndex = 17;

    public override void InitializeComponent()
    {
        Form form = this;
        Scale = true;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "kingsWar/dlg_kingswar_condition", G_ID.KINGSWAR_CONDITION_DLG, false, true);
        ShowBlackBG(1f);
        SetScreenCenter();
	}
	/// <summary>
	/// Binds the controls, hides the buff info popup, and sends the first status request.
	/// </summary>
	public override void SetComponent ()
	{
		//guildList
        m_nlbCurrentStatus = GetControl("NLB_Kingswar_Condition") as NewListBox;
        ((UIScrollList)m_nlbCurrentStatus).Reserve = false;
        // Scrolling drives paging through OnScrollDelegate.
        m_nlbCurrentStatus.SlidePosChangeDelegate += OnScrollDelegate;
		m_nlbCurrentStatus.Clear();
        //KingsWar BattleRecord
		m_btKingsWarBattleRecord = GetControl("BT_KingswarRecord") as Button;
		m_btKingsWarBattleRecord.Click += OnClickKingsWarBattleRecord;
		m_btKingsWarBattleRecord.SetLocationZ(m_btKingsWarBattleRecord.GetLocation().z - 0.5f);

        //buffInfo
        m_GuildID = NrTSingleton<NewGuildManager>.Instance.GetGuildID();
        m_DT_GuildEffectInfoBG01 = GetControl("DT_GuildEffectInfoBG01") as DrawTexture;
        m_DT_GuildEffectInfoBG02 = GetControl("DT_GuildEffectInfoBG02") as DrawTexture;
        // The buff info popup is made of two backgrounds and a label; it starts hidden and
        // OnClickBuffInfo shows or hides all three together.
        m_DT_GuildEffectInfoBG01.Visible = false;
        m_DT_GuildEffectInfoBG02.Visible = false;
        m_LB_GuildEffectInfo = GetControl("LB_GuildEffectInfo") as Label;
        // The record button was already shifted by -0.5 in z, so these three popup parts end up a
        // full unit below its layout z, all at one depth.
        m_DT_GuildEffectInfoBG01.SetLocationZ(m_btKingsWarBattleRecord.GetLocation().z - 0.5f);
        m_DT_GuildEffectInfoBG02.SetLocationZ(m_btKingsWarBattleRecord.GetLocation().z - 0.5f);
        m_LB_GuildEffectInfo.SetLocationZ(m_btKingsWarBattleRecord.GetLocation().z - 0.5f);
        m_LB_GuildEffectInfo.Visible = false;
        m_Btn_GuildEffect = GetControl("Btn_GuildEffect") as Button;
        m_Btn_GuildEffect.AddValueChangedDelegate(OnClickBuffInfo);

		m_LB_Time02= GetControl("LB_Time02") as Label;
        m_LB_KingswarRecord = GetControl("LB_KingswarRecord") as Label;
        m_LB_KingswarRecord.SetLocationZ(m_LB_KingswarRecord.GetLocation().z - 0.5f);
        m_lbGuildEffect = GetControl("LB_GuildEffect02") as Label;

        // Page 1 with guild ID 0, the same ID OnScrollDelegate passes; RefreshList passes
        // m_GuildID instead.
        NrTSingleton<KingsWarManager>.Instance.Send_GS_KINGSWAR_GUILD_CURRENTSTATUS_INFO_GET_REQ(1, ONE_PAGE_COUNT, 0);
	}

    /// <summary>
    /// Resets paging, the countdown baseline and the stored rows. Rows already in the list box stay
    /// until the next SetList clears it.
    /// </summary>
    public void InitList()
    {
        m_i32Page = 0;
        m_MaxPage = 0;
        m_InfoSettingTime = 0f;
        m_listCurrentStatus.Clear();
        m_RequestPageNum.Clear();
    }
    public void SetGuildID(long Guild)
    {
        m_GuildID = Guild;
    }
    public void Show(int page, int totalcount)
    {
        // A fresh page 1 starts a new listing, so earlier next-page requests are forgotten and can
        // be sent again.
        if (1 == page)
        {
            m_RequestPageNum.Clear();
        }

        m_i32Page = page;
        // The page count is the ceiling of totalcount / ONE_PAGE_COUNT. For example, 12 rows give
        // 12 / 5 = 2, plus one for the remainder of 2, so 3 pages; 10 rows give exactly 2 and 0
        // rows give 0.
        m_MaxPage = (int)(totalcount / ONE_PAGE_COUNT);

        if ((totalcount % ONE_PAGE_COUNT) != 0.0f)
        {
            m_MaxPage++;
        }

        // SetList redraws all gathered rows, not only the page just received.
        SetList();
        SetBuff();
    }
	public override void Update()
	{
        // Row countdowns are refreshed before the base form update on every frame.
        UpdateTime();
		base.Update ();

        // The header countdown comes from the main King's War dialog; while that dialog is not
        // found, the label keeps its last text.
        KingsWar_Main_DLG kingsWarMainDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KINGSWAR_MAIN_DLG) as KingsWar_Main_DLG;
        if (null != kingsWarMainDlg)
        {
            long leftTime = kingsWarMainDlg.m_KingswarLeftTime;
            if (0 >= leftTime)
            {
                m_LB_Time02.SetText(string.Empty);
            }
            else
            {
                // Hours are taken modulo 24, so whole days drop out. For 90061 seconds: 25 % 24 =
                // 1 hour, 1501 % 60 = 1 minute and 1 second, shown as 01, 01, 01.
                string strHour = string.Format("{0:D2}", leftTime / 60 / 60 % 24);
                string strMin = string.Format("{0:D2}", leftTime / 60 % 60);
                string strSec = string.Format("{0:D2}", leftTime % 60);
                string strTime = string.Empty;

                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTime, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1527"), "hour", strHour, "min", strMin, "sec", strSec);
                m_LB_Time02.SetText(strTime);
            }
        }
	}
    /// <summary>
    /// Stores a received row. Once the baseline is set, i64LeftTime is raised by the seconds
    /// already elapsed since it, so that later subtraction from the shared baseline gives back the
    /// server value. Example: with the baseline at 100 s, a row arriving at 130 s with 60 s left is
    /// stored as 90, and GetTextFromState at 130 s shows 90 - 30 = 60.
    /// </summary>
    public void AddInfo(PROTOCOL.KINGSWAR_GUILD_CURRENTSTATUS_INFO info)
    {
        if (0 < m_InfoSettingTime)
        {
            info.i64LeftTime += (long)(Time.realtimeSinceStartup - m_InfoSettingTime);
        }

        m_listCurrentStatus.Add(info);
    }
    /// <summary>
    /// Fills the guild effect labels from the state of castle 13 held by the main dialog; nothing
    /// changes if the dialog or that castle's data is missing.
    /// </summary>
    public void SetBuff()
    {
        KingsWar_Main_DLG kingsWarMainDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KINGSWAR_MAIN_DLG) as KingsWar_Main_DLG;
        if (null == kingsWarMainDlg)
            return;

        PROTOCOL.GAME.KINGSWAR_CASTLE_STATE kingsWarCastleState = kingsWarMainDlg.GetCastleData(13);
        if (null == kingsWarCastleState)
            return;

        string text = string.Empty;

        // Text 3864 is used when the castle's defending guild is the player's own, and 3863
        // otherwise; both take the large castle buff count as "count".
        if (true == kingsWarCastleState.DefenceGuildInfo.IsMyGuild())
        {
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3864"), "count", kingsWarMainDlg.GetLargeCastleBuffNum().ToString());
        }
        else
        {
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3863"), "count", kingsWarMainDlg.GetLargeCastleBuffNum().ToString());
        }

        m_lbGuildEffect.SetText(text);

        text = string.Empty;

        // The popup label is filled with a fixed count of 50.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3972"), "count", 50);
        m_LB_GuildEffectInfo.SetText(text);
    }
	/// <summary>
	/// Rebuilds the list box from m_listCurrentStatus, one row per entry, then applies guild marks
	/// and comment length limits. Only the first call sets the countdown baseline, and later calls
	/// keep it, so the times adjusted by AddInfo stay consistent.
	/// </summary>
	public void SetList()
	{
        if (0 >= m_InfoSettingTime)
        {
            m_InfoSettingTime = Time.realtimeSinceStartup;
        }

        string strMilitaryCount = string.Empty;
        int i = 0;
		m_nlbCurrentStatus.Clear();

        foreach (PROTOCOL.KINGSWAR_GUILD_CURRENTSTATUS_INFO iter in m_listCurrentStatus)
		{
            NewListItem cell = new NewListItem(m_nlbCurrentStatus.ColumnNum, true);
            // Without a valid defending guild, the row shows placeholder text 3865 and a full
            // count of MILITARY_SOLDIER_COUNT_MAX out of MILITARY_SOLDIER_COUNT_MAX.
            int defenceMilitaryCount = MILITARY_SOLDIER_COUNT_MAX;//수비군 최대수 

            string szValue = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3865");
            if (true == iter.DefenceNameInfo.IsValid())
            {
                szValue = iter.DefenceNameInfo.GetUIGuildName();
                defenceMilitaryCount = iter.byDefenceMilitaryCount;
            }

            // 수비길드정보
            cell.SetListItemData((int)KingsWar_Condition_LIST.OFFENSE_GUILD_NAME, szValue);
            // The row's info object is attached to the button so the click handler can read it
            // back through IEZDragDrop.Data.
            cell.SetListItemData((int)KingsWar_Condition_LIST.DEFINE_GUILD_ATTACKTROOP_BUTTON, string.Empty, iter, OnClickDefenceMilitaryInfo);
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMilitaryCount, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3838"), "count1", defenceMilitaryCount, "count2", MILITARY_SOLDIER_COUNT_MAX);
            cell.SetListItemData((int)KingsWar_Condition_LIST.DEFINE_GUILD_ATTACKTROOP_TEXT, strMilitaryCount);

            // 성
            cell.SetListItemData((int)KingsWar_Condition_LIST.CASTLENAME_LABEL, NrTSingleton<KingsWarManager>.Instance.GetCastleName((short)iter.i64CastleID));
            cell.SetListItemData((int)KingsWar_Condition_LIST.LEATHERLABEL, string.Empty);
            cell.SetListItemData((int)KingsWar_Condition_LIST.LEATHERNAMELABEL, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3837"));

            // 코멘트
            NrCharUser myChar = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
            NrPersonInfoBase myInfo = myChar.GetPersonInfo();

            long myPersonID = myInfo.GetPersonID();
            string comment = TKString.NEWString(iter.szComment);

            // For rows involving the player's guild, an empty comment is replaced by default text
            // 3839; other rows show the comment as received.
            if (iter.DefenceNameInfo.IsMyGuild() == true || iter.AttackNameInfo.IsMyGuild() == true)
            {
                if (comment == "" || comment == string.Empty)
                {
                    comment = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3839");
                }
            }

            if (iter.DefenceNameInfo.IsMyGuild() == true || iter.AttackNameInfo.IsMyGuild() == true)
            {
                // Comment editing is offered only on rows involving the player's guild, and only
                // when the row's leader flag is set or the player is master or sub-master.
                if (true == iter.bIsLeader || true == NrTSingleton<NewGuildManager>.Instance.IsMaster(myPersonID) || true == NrTSingleton<NewGuildManager>.Instance.IsSubMaster(myPersonID))
                {
                    // Editable rows get a confirm control wired to OnClickCommentBnt. The editable
                    // field at CommentIndex starts hidden while the comment is shown on
                    // AGREE_BUTTON.
                    cell.SetListItemData((int)KingsWar_Condition_LIST.OK_TEXT, string.Empty, iter, OnClickCommentBnt);

                    cell.SetListItemData(CommentIndex, false);
                    // The list box count before this row is added equals the row's own index,
                    // because the box was cleared above; SetCommentText parses it back to redraw
                    // this row.
                    cell.SetListItemData((int)KingsWar_Condition_LIST.AGREE_BUTTON, comment, m_nlbCurrentStatus.Count.ToString());
                    // Clicking LEATHERLABEL passes the cell itself to SetCommentText, which swaps
                    // the static comment for the editable field.
                    cell.SetListItemData((int)KingsWar_Condition_LIST.LEATHERLABEL, string.Empty, cell, SetCommentText);
                }
                else
                {
                    cell.SetListItemData((int)KingsWar_Condition_LIST.OK_TEXT, false);

                    cell.SetListItemData(CommentIndex, false);
                    cell.SetListItemData((int)KingsWar_Condition_LIST.AGREE_BUTTON, comment);
                }
            }
            else
            {
                cell.SetListItemData((int)KingsWar_Condition_LIST.OK_TEXT, false);

                cell.SetListItemData(CommentIndex, false);
                cell.SetListItemData((int)KingsWar_Condition_LIST.AGREE_BUTTON, comment);
            }

			// Employed and default rows show an attacking side and a placement button; occupancy
			// rows instead show the local character's name and no button setup.
			if((int)ENUM_CODE.KINGSWAR_STATUS_TYPE_EMPLOYED == iter.byCurrentStatusType || (int)ENUM_CODE.KINGSWAR_STATUS_TYPE_DEFAULT == iter.byCurrentStatusType)
			{		
                if (true == iter.AttackNameInfo.IsValid())
                {
                    //공격길드정보
                    cell.SetListItemData((int)KingsWar_Condition_LIST.OUR_GUILD_NAME, iter.AttackNameInfo.GetUIGuildName());
                    cell.SetListItemData((int)KingsWar_Condition_LIST.OFFENSE_GUILD_ATTACKTROOP_BUTTON, string.Empty, iter, OnClickAttackMilitaryInfo);
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMilitaryCount, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3838"), "count1", iter.byAttackMilitaryCount, "count2", MILITARY_SOLDIER_COUNT_MAX);
                    cell.SetListItemData((int)KingsWar_Condition_LIST.OFFENSE_GUILD_ATTACKTROOP_TEXT, strMilitaryCount);
                }
                else
                {
                    cell.SetListItemData((int)KingsWar_Condition_LIST.OUR_GUILD_NAME, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1632"));
                    cell.SetListItemData((int)KingsWar_Condition_LIST.OFFENSE_GUILD_ATTACKTROOP_TEXT, string.Empty);
                }

                //공격하기 버튼
				strMilitaryCount = GetTextFromState(iter);

                bool enableAttack = true;
                bool troopBusy = false;

                // While the troop is attacking, getting ready or entering, placement is disabled
                // and the status text goes to COMMITTEXTBOX.
                if ((int)ENUM_CODE.ENUM_LEGION_MILITARY_ATTACK == iter.byMilitaryState 
                    || (int)ENUM_CODE.ENUM_LEGION_MILITARY_READY == iter.byMilitaryState
                    || (int)ENUM_CODE.ENUM_LEGION_MILITARY_TROOP_READY == iter.byMilitaryState
                    || (int)ENUM_CODE.ENUM_LEGION_MILITARY_TROOP_IN == iter.byMilitaryState
                    )
                {
                    enableAttack = false;
                    troopBusy = true;

                    cell.SetListItemData((int)KingsWar_Condition_LIST.COMMITBUTTON, string.Empty);
                    cell.SetListItemData((int)KingsWar_Condition_LIST.COMMITTEXTBOX, strMilitaryCount);
                }
				else if(false == iter.bJoinMilitary)
				{
                    if (true == iter.AttackNameInfo.IsMyGuild())
					{
						enableAttack = iter.byAttackMilitaryCount < MILITARY_SOLDIER_COUNT_MAX;
					}
					else if(true == iter.DefenceNameInfo.IsMyGuild())
					{
						enableAttack = iter.byDefenceMilitaryCount < MILITARY_SOLDIER_COUNT_MAX;
					}
				}
				else if(true == iter.bJoinMilitary)
				{
                    enableAttack = true;
				}

                // ATTACKTROOP_BATCH receives the enable flag, caption 3912, the blue tile image,
                // and OnClickMilitaryBatch together with the row info.
                cell.SetListItemData((int)KingsWar_Condition_LIST.ATTACKTROOP_BATCH, enableAttack);
                UIBaseInfoLoader kLoader = NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary("Win_B_NewTileBtnBlue");
                cell.SetListItemData2((int)KingsWar_Condition_LIST.ATTACKTROOP_BATCH, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3912"));
                cell.SetListItemData((int)KingsWar_Condition_LIST.ATTACKTROOP_BATCH, kLoader, iter,OnClickMilitaryBatch);
                // Otherwise, in the EMPLOYED and DEFAULT states the status text goes in COMMITBUTTON and
                // COMMITTEXTBOX is cleared. UpdateTime later swaps them depending on the troop
                // state.
                if (false == troopBusy)
                {
                    cell.SetListItemData((int)KingsWar_Condition_LIST.COMMITBUTTON, strMilitaryCount);
                    cell.SetListItemData((int)KingsWar_Condition_LIST.COMMITTEXTBOX, string.Empty);
                }
            }
			else if((int)ENUM_CODE.KINGSWAR_STATUS_TYPE_OCCUPANCY == iter.byCurrentStatusType)
			{
				// Occupancy rows show the local character's name in the guild name slot and put
				// the state text in COMMITTEXTBOX.
				cell.SetListItemData((int)KingsWar_Condition_LIST.OUR_GUILD_NAME, NrTSingleton<NkCharManager>.Instance.GetChar(1).GetCharName());
				strMilitaryCount = GetTextFromState(iter);
                cell.SetListItemData((int)KingsWar_Condition_LIST.COMMITBUTTON, string.Empty);
				cell.SetListItemData((int)KingsWar_Condition_LIST.COMMITTEXTBOX, strMilitaryCount);
			}
            // The row's data is the info object itself; UpdateTime, SetListAttackGuildMark and the
            // comment handlers find each row's entry through it.
            cell.Data = iter;
            m_nlbCurrentStatus.Add(cell);
			i ++;
		}

        // Marks are applied only after all rows are added, because the method walks the list box
        // items.
        SetListAttackGuildMark();
        m_nlbCurrentStatus.RepositionItems();

        SetCommentTextField();
	}

    /// <summary>
    /// Returns the label for the row's troop state and appends the remaining time for the three
    /// timed states. States not listed in the switch give an empty string.
    /// </summary>
    public string GetTextFromState(PROTOCOL.KINGSWAR_GUILD_CURRENTSTATUS_INFO info) //상황.
    {
        string strState = string.Empty;
        string strTime = string.Empty;
        string strFinal = string.Empty;
       
        
        switch (info.byMilitaryState)
        {
            case (int)ENUM_CODE.ENUM_LLEGION_MILITARY_ENTERPRI_WAIT:
                {
                    strState = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5359");
                    break;
                }
            case (int)ENUM_CODE.ENUM_LLEGION_MILITARY_ENTERPRI:
                {
                    strState = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1525");
                    break;
                }
            case (int)ENUM_CODE.ENUM_LEGION_MILITARY_READY: //대기중.
            case (int)ENUM_CODE.ENUM_LEGION_MILITARY_TROOP_READY:
                 {
                    strState = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1623");
                    break;
                }
            case (int)ENUM_CODE.ENUM_LEGION_MILITARY_TROOP_PROGRESS:
            case (int)ENUM_CODE.ENUM_LEGION_MILITARY_TROOP_STANBY:
                {
                    strState = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1622");
                    break;
                }
            case (int)ENUM_CODE.ENUM_LEGION_MILITARY_ATTACK:
                {
                    strState = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1526");
                    break;
                }
            case (int)ENUM_CODE.ENUM_LEGION_MILITARY_TROOP_IN:
                {
                    strState = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1661");
                    break;
                }
        }

        strFinal = strState;

        // Only enterprise wait, enterprise and attack are timed. Their remaining seconds are the
        // stored left time minus the seconds elapsed since the shared baseline.
        if ((int)ENUM_CODE.ENUM_LLEGION_MILITARY_ENTERPRI_WAIT == info.byMilitaryState
            || (int)ENUM_CODE.ENUM_LLEGION_MILITARY_ENTERPRI == info.byMilitaryState
            || (int)ENUM_CODE.ENUM_LEGION_MILITARY_ATTACK == info.byMilitaryState)
        {
            //남은시간.
            long remainTime = info.i64LeftTime - (long)(Time.realtimeSinceStartup - m_InfoSettingTime);
            
            if (0 <= remainTime)
            {
                // Example: 3725 seconds give 1 hour, 2 minutes and 5 seconds. Unlike the header
                // countdown, these numbers are not zero-padded.
                long hour = (long)(remainTime / 60 / 60 % 24);
                long min = (long)(remainTime / 60 % 60);
                long sec = (long)(remainTime % 60);

                string strTimeFormat = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1527");

                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTime, strTimeFormat, "hour", hour.ToString(), "min", min.ToString(), "sec", sec.ToString()); //strdate 포멧으로 숫자 넣기
                strFinal = string.Format("{0} {1}", strState, strTime);
            }
            else if ((int)ENUM_CODE.KINGSWAR_STATUS_TYPE_DEFAULT == info.byCurrentStatusType || (int)ENUM_CODE.KINGSWAR_STATUS_TYPE_EMPLOYED == info.byCurrentStatusType)
            {
                if ((int)ENUM_CODE.ENUM_LLEGION_MILITARY_ENTERPRI_WAIT == info.byMilitaryState)
                {
                    info.byMilitaryState = (int)ENUM_CODE.ENUM_LLEGION_MILITARY_ENTERPRI;
                    // The left time is extended by the constant times 60. Because the baseline
                    // does not move, the new window starts where the old one ended: 60 s stored
                    // plus a constant of 5 gives 360, about 300 s after the wait expired.
                    info.i64LeftTime += MINE_CONSTANT_Manager.GetInstance().GetValue(eMINE_CONSTANT.eMINE_CONSTANT_ENTERPRI_COMPLETE_REST_TIME) * 60;
                }
                else if ((int)ENUM_CODE.ENUM_LLEGION_MILITARY_ENTERPRI == info.byMilitaryState)
                {
                    info.byMilitaryState = (int)ENUM_CODE.ENUM_LEGION_MILITARY_TROOP_READY;
                }
                else if ((int)ENUM_CODE.ENUM_LEGION_MILITARY_ATTACK == info.byMilitaryState)
                {
                    info.byMilitaryState = (int)ENUM_CODE.ENUM_LEGION_MILITARY_TROOP_IN;
                }
            }
            else if ((int)ENUM_CODE.KINGSWAR_STATUS_TYPE_OCCUPANCY == info.byCurrentStatusType)
            {
                // On occupancy rows the player's own defending guild goes straight to troop-in
                // from enterprise or attack. Other guilds go from enterprise to troop ready and
                // from attack to troop-in. Enterprise wait is not moved forward here.
                if (true == info.DefenceNameInfo.IsMyGuild())
                {
                    if ((int)ENUM_CODE.ENUM_LLEGION_MILITARY_ENTERPRI == info.byMilitaryState || (int)ENUM_CODE.ENUM_LEGION_MILITARY_ATTACK == info.byMilitaryState)
                    {
                        info.byMilitaryState = (int)ENUM_CODE.ENUM_LEGION_MILITARY_TROOP_IN;
                    }
                }
                else
                {
                    if ((int)ENUM_CODE.ENUM_LLEGION_MILITARY_ENTERPRI == info.byMilitaryState)
                    {
                        info.byMilitaryState = (int)ENUM_CODE.ENUM_LEGION_MILITARY_TROOP_READY; 
                    }
                    else if ((int)ENUM_CODE.ENUM_LEGION_MILITARY_ATTACK == info.byMilitaryState)
                    {
                        info.byMilitaryState = (int)ENUM_CODE.ENUM_LEGION_MILITARY_TROOP_IN;
                    }
                }
            }
        }

		return strFinal;
    }

    /// <summary>
    /// Limits each row's comment field to 100 characters. It stops at the first row whose
    /// CommentIndex element is not a TextField.
    /// </summary>
    void SetCommentTextField()
    {
        UIListItemContainer item = null;

        for (int i = 0; i < m_nlbCurrentStatus.Count; ++i)
        {
            item = m_nlbCurrentStatus.GetItem(i);

            if (item != null)
            {
                TextField Field = item.GetElement(CommentIndex) as TextField;
                if (Field == null)
                {
                    return;
                }

                Field.maxLength = 100;
            }
        }
    }


	/// <summary>
	/// Runs every frame from Update and rewrites the two status labels of every row, filling one
	/// and clearing the other. Rows whose stored left time is zero or less are skipped and keep
	/// what SetList drew. A countdown that has expired usually still has a positive stored time, so
	/// it keeps updating.
	/// </summary>
	public void UpdateTime()
	{
		for(int i = 0; i <  m_nlbCurrentStatus.Count; i ++)
		{
			IUIListObject item = m_nlbCurrentStatus.GetItem(i);
            PROTOCOL.KINGSWAR_GUILD_CURRENTSTATUS_INFO info = (item as IEZDragDrop).Data as PROTOCOL.KINGSWAR_GUILD_CURRENTSTATUS_INFO;
			if(null != info)
			{
				if(0 >= info.i64LeftTime)
				{
					continue;
				}
			
				string strState = string.Empty;
				string strMilitary = string.Empty;

				if((int)ENUM_CODE.KINGSWAR_STATUS_TYPE_EMPLOYED == info.byCurrentStatusType || (int)ENUM_CODE.KINGSWAR_STATUS_TYPE_DEFAULT == info.byCurrentStatusType)
				{		
                    // Reaching a busy state hides the placement button, even if SetList enabled
                    // it.
                    if ((int)ENUM_CODE.ENUM_LEGION_MILITARY_ATTACK == info.byMilitaryState
                        || (int)ENUM_CODE.ENUM_LEGION_MILITARY_TROOP_IN == info.byMilitaryState
                        || (int)ENUM_CODE.ENUM_LEGION_MILITARY_TROOP_READY == info.byMilitaryState
                        || (int)ENUM_CODE.ENUM_LEGION_MILITARY_READY == info.byMilitaryState)
					{
						strMilitary = string.Empty;
						strState = GetTextFromState(info);
	                    
                        UIButton btnAttack = (item as UIListItemContainer).GetElement((int)KingsWar_Condition_LIST.ATTACKTROOP_BATCH) as UIButton;
                        if (null != btnAttack && true == btnAttack.Visible)
                        {
                            btnAttack.Visible = false;
                        }
					}
					else
					{
						strMilitary = GetTextFromState(info);
						strState = string.Empty;
					}
				}
				else if((int)ENUM_CODE.KINGSWAR_STATUS_TYPE_OCCUPANCY == info.byCurrentStatusType)
				{
                    // Occupancy rows always hide the button. If the row has no such button, both
                    // labels are cleared.
                    UIButton btnAttack = (item as UIListItemContainer).GetElement((int)KingsWar_Condition_LIST.ATTACKTROOP_BATCH) as UIButton;
                    if (null != btnAttack)
					{
                        btnAttack.Visible = false;
						strMilitary = string.Empty;
						strState = GetTextFromState(info);
					}
                }

                //군대 출입 상황
                Label MilitaryCondition = (item as UIListItemContainer).GetElement((int)KingsWar_Condition_LIST.COMMITBUTTON) as Label;
                if (null != MilitaryCondition)
                {
                    MilitaryCondition.Text = strMilitary;
                }

				//군대 남은시간(현재상태)
				Label TotalScore = (item as UIListItemContainer).GetElement((int)KingsWar_Condition_LIST.COMMITTEXTBOX) as Label;
				if(null != TotalScore)
				{
					TotalScore.Text = strState;
				}
			}
		}
	}
    /// <summary>
    /// Sets each row's two image slots from its info. On employed and default rows, the offense
    /// slot shows the attacking guild's mark or a cancel icon, and the other slot shows the
    /// defending guild's mark or the King's War icon. On occupancy rows, the offense slot shows the
    /// local character's face image instead.
    /// </summary>
    public void SetListAttackGuildMark()
    {
        for (int i = 0; i < m_nlbCurrentStatus.Count; ++i)
        {
            IUIListObject iter = m_nlbCurrentStatus.GetItem(i);
            if (null == iter)
                continue;

            PROTOCOL.KINGSWAR_GUILD_CURRENTSTATUS_INFO info = (iter as IEZDragDrop).Data as PROTOCOL.KINGSWAR_GUILD_CURRENTSTATUS_INFO;
            if (null == info)
                continue;

            if ((int)ENUM_CODE.KINGSWAR_STATUS_TYPE_EMPLOYED == info.byCurrentStatusType || (int)ENUM_CODE.KINGSWAR_STATUS_TYPE_DEFAULT == info.byCurrentStatusType)
            {
                DrawTexture OurGuildMarkTexture = (iter as UIListItemContainer).GetElement((int)KingsWar_Condition_LIST.OUR_CHARIMAGE_CHAR_IMAGETEXTURE) as DrawTexture;
                DrawTexture OffenseGuildMarkTexture = (iter as UIListItemContainer).GetElement((int)KingsWar_Condition_LIST.OFFENSE_GUILD_IMAGETEXTURE) as DrawTexture;
                
                if (null != OffenseGuildMarkTexture && info.AttackNameInfo.IsValid())
                {
                    info.AttackNameInfo.SetGuildMark(OffenseGuildMarkTexture);
                }
                else
                {
                    OffenseGuildMarkTexture.SetTexture("Win_I_Cancel");
                }

                if (null != OurGuildMarkTexture && info.DefenceNameInfo.IsValid())
                {
                    info.DefenceNameInfo.SetGuildMark(OurGuildMarkTexture);
                }
                else
                {
                    OurGuildMarkTexture.SetTexture("Win_I_KingsWarBtn");
                }
            }
			else if((int)ENUM_CODE.KINGSWAR_STATUS_TYPE_OCCUPANCY == info.byCurrentStatusType)
			{
                DrawTexture OurGuildMarkTexture = (iter as UIListItemContainer).GetElement((int)KingsWar_Condition_LIST.OFFENSE_GUILD_IMAGETEXTURE) as DrawTexture;
                DrawTexture DeflineGuilMarkTexture = (iter as UIListItemContainer).GetElement((int)KingsWar_Condition_LIST.OUR_CHARIMAGE_CHAR_IMAGETEXTURE) as DrawTexture;
                
				NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
                if (null != OurGuildMarkTexture)
				{
                    OurGuildMarkTexture.SetTexture(UnityForms.eCharImageType.EXPAND, myCharInfo.GetImgFaceCharKind());
				}

                if (null != DeflineGuilMarkTexture && info.DefenceNameInfo.IsValid())
                {
                    info.DefenceNameInfo.SetGuildMark(DeflineGuilMarkTexture);
                }
                else
                {
                    DeflineGuilMarkTexture.SetTexture("Win_I_KingsWarBtn");
                }
            }
        }
    }	
	/// <summary>
	/// Requests page 1 again with the stored guild ID; does nothing when that ID is not above zero.
	/// </summary>
	public void RefreshList()
	{
        if ( 0 >= m_GuildID )
        {
            return;
        }

        NrTSingleton<KingsWarManager>.Instance.Send_GS_KINGSWAR_GUILD_CURRENTSTATUS_INFO_GET_REQ(1, ONE_PAGE_COUNT, m_GuildID);
	}
    /// <summary>
    /// Asks for the troop details of the row's castle in ATTACK mode.
    /// </summary>
    public void OnClickAttackMilitaryInfo(IUIObject obj)
    {
        PROTOCOL.KINGSWAR_GUILD_CURRENTSTATUS_INFO data = (obj as IEZDragDrop).Data as PROTOCOL.KINGSWAR_GUILD_CURRENTSTATUS_INFO;
        if (null == data)
        {
            return;
        }

        SendMilitaryInfo((short)data.i64CastleID, KingsWar_SearchDetailInfo_DLG.KINGSWAR_SEARCHDETAIL_SHOWMODE.ATTACK);
    }       
    /// <summary>
    /// Same as the attack handler, but in DEFENCE mode.
    /// </summary>
    public void OnClickDefenceMilitaryInfo(IUIObject obj)
    {
        PROTOCOL.KINGSWAR_GUILD_CURRENTSTATUS_INFO data = (obj as IEZDragDrop).Data as PROTOCOL.KINGSWAR_GUILD_CURRENTSTATUS_INFO;
        if (null == data)
        {
            return;
        }

        SendMilitaryInfo((short)data.i64CastleID, KingsWar_SearchDetailInfo_DLG.KINGSWAR_SEARCHDETAIL_SHOWMODE.DEFENCE);
    }
    /// <summary>
    /// Loads the search detail dialog before sending; if it cannot be loaded, no request is sent.
    /// The request uses MYGUILD mode.
    /// </summary>
    public void OnClickMilitaryBatch(IUIObject obj)
    {
        PROTOCOL.KINGSWAR_GUILD_CURRENTSTATUS_INFO data = (obj as IEZDragDrop).Data as PROTOCOL.KINGSWAR_GUILD_CURRENTSTATUS_INFO;
        if (null == data)
        {
            return;
        }

        KingsWar_SearchDetailInfo_DLG kingsWarSearchDetailInfoDialog = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.KINGSWAR_SEARCHDETAIL_DLG) as KingsWar_SearchDetailInfo_DLG;
        if (null == kingsWarSearchDetailInfoDialog)
        {
            return;
        }

        SendMilitaryInfo((short)data.i64CastleID, KingsWar_SearchDetailInfo_DLG.KINGSWAR_SEARCHDETAIL_SHOWMODE.MYGUILD);
    }
    /// <summary>
    /// Uses BG01's visibility as the shared state and flips all three popup parts together.
    /// </summary>
    public void OnClickBuffInfo(IUIObject obj)
    {
        if (true == m_DT_GuildEffectInfoBG01.Visible)
        {
            m_DT_GuildEffectInfoBG01.Visible = false;
            m_DT_GuildEffectInfoBG02.Visible = false;
            m_LB_GuildEffectInfo.Visible = false;
        }
        else
        {
            m_DT_GuildEffectInfoBG01.Visible = true;
            m_DT_GuildEffectInfoBG02.Visible = true;
            m_LB_GuildEffectInfo.Visible = true;
        }
    }

    /// <summary>
    /// The castle ID is narrowed to short and the show mode to byte to fit the request fields.
    /// </summary>
    void SendMilitaryInfo(short castleID, KingsWar_SearchDetailInfo_DLG.KINGSWAR_SEARCHDETAIL_SHOWMODE showMode)
    {
        GS_KINGSWAR_MILITARY_SOLINFO_REQ Info = new GS_KINGSWAR_MILITARY_SOLINFO_REQ();
        Info.i16CastleID = castleID;
        Info.bShowMode = (byte)showMode;

        PROTOCOL.SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_KINGSWAR_MILITARY_SOLINFO_REQ, Info);
    }

    /// <summary>
    /// Requests the next page only when the list is scrolled to its end, more pages remain, and
    /// this page has not already triggered a request. The page is recorded before the guild check,
    /// so without a guild it stays marked until page 1 arrives again or InitList runs.
    /// </summary>
    public void OnScrollDelegate(IUIObject obj)
    {
        if (m_nlbCurrentStatus.ScrollPosition < 1f)
            return;
       
        if (m_i32Page >= m_MaxPage)
        {
            return;
        }

        if (m_RequestPageNum.Contains(m_i32Page))
        {
            return;
        }

        m_RequestPageNum.Add(m_i32Page);

		if( 0 >= NrTSingleton<NewGuildManager>.Instance.GetGuildID() )
		{
            return;
		}

		// The next page is requested with guild ID 0, matching the first request.
		NrTSingleton<KingsWarManager>.Instance.Send_GS_KINGSWAR_GUILD_CURRENTSTATUS_INFO_GET_REQ((m_i32Page + 1), ONE_PAGE_COUNT, 0 );
    }

    public void OnClickKingsWarBattleRecord(IUIObject obj)
    {
        NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.KINGSWARRECORD_DLG);
    }

    /// <summary>
    /// Requires a legion ID above zero, finds the row carrying this same info object, and compares
    /// its field text with the stored comment; nothing happens if the text is unchanged. A changed
    /// comment opens an OK/Cancel box that passes the info on to CallBackLegionCommentMsg.
    /// </summary>
    public void OnClickCommentBnt(IUIObject obj)
    {
        PROTOCOL.KINGSWAR_GUILD_CURRENTSTATUS_INFO info = (obj as IEZDragDrop).Data as PROTOCOL.KINGSWAR_GUILD_CURRENTSTATUS_INFO;
        if (null == info)
        {
            return;
        }

        if(0 >= info.i64LegionID)
        {
            return;
        }

        UIListItemContainer item = null;

        for (int i = 0; i < m_nlbCurrentStatus.Count; ++i)
        {
            item = m_nlbCurrentStatus.GetItem(i);
            if (item == null)
            {
                continue;
            }
            if (((ControlBase)item).data != info)
            {
                continue;
            }

            break;
        }

        if (item == null)
        {
            return;
        }

        TextField Field = item.GetElement(CommentIndex) as TextField;
        if (Field == null)
        {
            return;
        }


        string comment = Field.GetText();
        if(comment == TKString.NEWString(info.szComment))
        {
            return;
        }

        MsgBoxUI msgBox = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
        if (null == msgBox)
        {
            return;
        }
      
        msgBox.SetMsg(new YesDelegate(CallBackLegionCommentMsg), info, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3579"), NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("371"), eMsgType.MB_OK_CANCEL, 2);
        msgBox.Show();
    }

    /// <summary>
    /// Runs after confirmation. It looks up the row and text again, since the field may have
    /// changed while the box was open, and sends only if the text still differs from the stored
    /// comment.
    /// </summary>
    public void CallBackLegionCommentMsg(object obj)
    {
        PROTOCOL.KINGSWAR_GUILD_CURRENTSTATUS_INFO info = obj as PROTOCOL.KINGSWAR_GUILD_CURRENTSTATUS_INFO;
        if (null == info)
        {
            return;
        }

        UIListItemContainer item = null;

        for (int i = 0; i < m_nlbCurrentStatus.Count; ++i)
        {
            item = m_nlbCurrentStatus.GetItem(i);
            if (item == null)
            {
                continue;
            }
            if (((ControlBase)item).data != info)
            {
                continue;
            }

            break;
        }

        if (item == null)
        {
            return;
        }

        TextField Field = item.GetElement(CommentIndex) as TextField;
        if (Field == null)
        {
            return;
        }

        string comment = Field.GetText();
        if (comment == TKString.NEWString(info.szComment))
        {
            return;
        }

        GS_LEGION_COMMENT_SET_REQ req = new GS_LEGION_COMMENT_SET_REQ();

        // The request identifies the comment by military mode, the castle ID as data ID, and the
        // legion ID; the text is copied into the request's character buffer.
        req.i8LegionMode = (byte)ENUM_CODE.LEGION_COMMENT_INFO_MODE_MILITARY;
        req.i16DataID = (short)info.i64CastleID;
        req.i64LegionID = info.i64LegionID;
        TKString.StringChar(comment, ref req.szComment);
        
        PROTOCOL.SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_LEGION_COMMENT_SET_REQ, req);
    }

    /// <summary>
    /// Switches a row to edit mode. The AGREE_BUTTON entry's realData is copied into the field at
    /// CommentIndex, which is then shown while AGREE_BUTTON is hidden. The entry's data string, the
    /// row index stored by SetList, is parsed to redraw that row in place.
    /// </summary>
    public void SetCommentText(IUIObject obj)
    {
        NewListItem item = (obj as IEZDragDrop).Data as NewListItem;
        NewListItem.NewListItemData commentData = item.GetData((int)KingsWar_Condition_LIST.AGREE_BUTTON);

        string field = commentData.realData as string;
        item.SetListItemData(CommentIndex, field);
        item.SetListItemData(CommentIndex, true);
        item.SetListItemData((int)KingsWar_Condition_LIST.AGREE_BUTTON, false);

        field = null;
        field = commentData.data as string;

        m_nlbCurrentStatus.UpdateContents(int.Parse(field), item);
    }
}

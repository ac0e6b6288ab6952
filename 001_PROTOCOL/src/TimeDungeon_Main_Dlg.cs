/*
 * Drives a dialog that lists the open time dungeons, shows the selected one's remaining plays,
 * level and two reward slots, and hands the selection to soldier placement on start. Data comes in
 * through AddTimeDungeonInfoData and AddTimeDungeonPlayData into two dictionaries keyed by dungeon
 * unique. UpdateTimeDungeonData then resets the selection and rebuilds every panel from them.
 * While the form is open, Update refreshes the remaining-time texts about every five time units.
 * Once any dungeon's end time has passed, it sends one info request and sets a flag that pauses
 * refresh and blocks starting until InitSelectList clears it. The chosen dungeon and level live in
 * one shared enter-info object that the start, level and reward code all read.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityForms;
using GAME;
using PROTOCOL;
using Teldetec.Memory;

public class TimeDungeon_Main_Dlg : UnityForms.Form
{
    /// <summary>
    /// Open dungeons keyed by unique. After AddTimeDungeonInfoData, each entry's
    /// i64TimeDungeonLeftTime holds an absolute end time on the PublicMethod.GetCurTime clock, not
    /// a remaining duration.
    /// </summary>
    private Dictionary<byte, TIMEDUNGEON_OPENINFO> m_DicTimeDungeonOpenData = null;
    /// <summary>
    /// Per-dungeon play count and last played level, keyed by unique. A dungeon missing here counts
    /// as zero plays.
    /// </summary>
    private Dictionary<byte, TIMEDUNGEON_PLAYINFO> m_DicTimeDungeonPlayData = null;



    private UnityForms.NewListBox m_NLB_Timedungeon_List = null;
    private UnityForms.Label m_LB_Difficulty = null;
    private UnityForms.Button m_BT_Difficulty = null;
    /// <summary>
    /// Two reward icon and label slots, filled in parallel from index 0 and 1 of the selected
    /// dungeon's reward arrays.
    /// </summary>
    private UnityForms.ItemTexture[] m_IT_reward = null;
    private UnityForms.Label[] m_LB_Reward = null;
    private UnityForms.Button m_BT_Start = null;
    private UnityForms.Label m_LB_Dungeon_Count = null;
    private UnityForms.Button m_BT_Close = null;
    private UnityForms.Label m_LB_Explain = null;
    private UnityForms.Button m_BT_SolPlase = null;
    private UnityForms.Button m_BT_HeroInfo = null;
    private UnityForms.Label m_LB_Timedungeon_Num = null;

    /// <summary>
    /// The current selection of dungeon unique and level. A unique of zero or less means nothing is
    /// selected, and SetTimeDungeonDetailInfo then does nothing.
    /// </summary>
    private TIMEDUNGEON_ENTERINFO m_cTimeDungeon_EnterData = null;
    private UnityForms.DrawTexture m_nDT_Timedungeon = null;

    /// <summary>
    /// Levels the user picked per dungeon through SetTImeDungeonLevel. InitSelectList clears this
    /// list, so a pick lasts only until the next UpdateTimeDungeonData.
    /// </summary>
    List<TIMEDUNGEON_ENTERINFO> m_ListTimeDungeonLevel_UserSave = null;

    /// <summary>
    /// GetCurTime value at the last periodic refresh in Update.
    /// </summary>
    private long m_i64UpdateTime = 0;
    /// <summary>
    /// List index of the selected row. InitSelectList does not reset it, so UpdateTimeDungeonData
    /// can reselect the same position after rebuilding.
    /// </summary>
    private int m_i32SelectIDX = 0;

    /// <summary>
    /// Set once an info request has been sent for an expired dungeon. While it is true, Update
    /// skips refreshes and the start button only shows a message; InitSelectList clears it.
    /// </summary>
    private bool m_isTimeDungeonInfoToServer = false;

	/// <summary>
	/// Loads the dialog layout under G_ID.TIMEDUNGEON_MAIN_DLG; SetComponent then looks up its
	/// controls by name.
	/// </summary>
	public override void InitializeComponent() 
	{
        TsPlatform.FileLog("TimeDungeon_Main_Dlg");
        UnityForms.Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "TimeDungeon/dlg_timedungeon_main", G_ID.TIMEDUNGEON_MAIN_DLG, true);
	}

    public override void SetComponent()
    {		
		// The dictionaries and enter data are created before the controls are looked up, because
		// InitComponent at the end clears the list and calls Init on the enter data.
		m_DicTimeDungeonOpenData = new Dictionary<byte, TIMEDUNGEON_OPENINFO>();
        m_DicTimeDungeonPlayData = new Dictionary<byte, TIMEDUNGEON_PLAYINFO>();
		
		m_cTimeDungeon_EnterData = new TIMEDUNGEON_ENTERINFO();
        m_ListTimeDungeonLevel_UserSave = new List<TIMEDUNGEON_ENTERINFO>();

		m_BT_Close = GetControl("BT_Close") as UnityForms.Button;
		m_BT_Close.AddValueChangedDelegate(base.CloseForm);

		m_LB_Explain = GetControl("LB_Explain") as UnityForms.Label;

		m_NLB_Timedungeon_List = GetControl("NLB_Timedungeon_List") as UnityForms.NewListBox;
		m_NLB_Timedungeon_List.AddValueChangedDelegate(OnClickTImeDungeonList);

		m_LB_Difficulty = GetControl("LB_Difficulty") as UnityForms.Label;

		m_BT_Difficulty = GetControl("BT_Difficulty") as UnityForms.Button;

        m_nDT_Timedungeon = GetControl("DT_Timedungeon") as UnityForms.DrawTexture;

		m_BT_Difficulty.AddValueChangedDelegate(OnClickTimeDungeonLevel);

		// Control names use a 1-based, zero-padded suffix, so i = 0 finds IT_reward01 and
		// LB_RewardName01.
		m_IT_reward = new UnityForms.ItemTexture[2];
		m_LB_Reward = new UnityForms.Label[2];

		for(int i = 0; i < 2; ++i)
        {
			m_IT_reward[i] = GetControl(string.Format("IT_reward0{0}", i+1)) as UnityForms.ItemTexture;
			m_LB_Reward[i] = GetControl(string.Format("LB_RewardName0{0}", i + 1)) as UnityForms.Label;
        }
		
		m_BT_Start = GetControl("BT_Start") as UnityForms.Button;
		m_BT_Start.AddValueChangedDelegate(OnClickTimeDungeonStart);

		m_LB_Dungeon_Count = GetControl("LB_Dungeon_Count") as UnityForms.Label;

		m_BT_SolPlase = GetControl("BT_SolPlase") as UnityForms.Button;
		m_BT_SolPlase.AddValueChangedDelegate(OnClickSolPlase);

		m_BT_HeroInfo = GetControl("BT_HeroInfo") as UnityForms.Button;
		m_BT_HeroInfo.AddValueChangedDelegate(OnClickSoldierInfo);

		m_LB_Timedungeon_Num = GetControl("LB_Timedungeon_Num") as UnityForms.Label;

        // The background is the item texture of item 70401, the same item whose inventory count
        // gates starting.
        UIBaseInfoLoader BackGound = NrTSingleton<ItemManager>.Instance.GetItemTexture(70401);
        m_nDT_Timedungeon.SetTexture(BackGound);

        base.SetScreenCenter();
        base.ShowBlackBG(0.5f);

        InitComponent();
    }

	public override void Update()
	{
        // Nothing is refreshed until open data has arrived.
        if (m_DicTimeDungeonOpenData == null || m_DicTimeDungeonOpenData.Count <= 0)
            return;

        if (m_isTimeDungeonInfoToServer)
            return;

		// Refresh when more than 5 units of GetCurTime have passed. With a last refresh at 100,
		// the next one runs at 106, not at 105.
		if (PublicMethod.GetCurTime() > (m_i64UpdateTime + 5))
        {			
			m_i64UpdateTime = PublicMethod.GetCurTime();

            // A content limit on time dungeons closes this dialog.
            if (NrTSingleton<ContentsLimitManager>.Instance.IsLImitTimeDungeon() == true)
            {
                this.Close();
            }

			UpdateTimeDungeonTime();		
		}
	}

	void InitComponent()
	{
		InitSelectList();
	}

	void OnClickTimeDungeonStart(IUIObject obj)
	{
        // Start is refused with a message while the info request sent by UpdateTimeDungeonTime is
        // outstanding.
        if (m_isTimeDungeonInfoToServer)
        {
            string msg3 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1277");
            Main_UI_SystemMessage.ADDMessage(msg3, SYSTEM_MESSAGE_TYPE.INFO_MESSAGE);
            return;
        }		

        // At least one of item 70401 must be in the inventory; the refusal message names that item
        // through the targetname parameter.
        int nTimeDungeonTicketCount = NkUserInventory.instance.GetItemCnt(70401);
		if (0 >= nTimeDungeonTicketCount)
        {
			string szMsgTmp = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szMsgTmp, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("168"), "targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(70401));
			Main_UI_SystemMessage.ADDMessage(szMsgTmp, SYSTEM_MESSAGE_TYPE.INFO_MESSAGE);

			return;
		}

		// A dungeon absent from play data counts as 0 plays. Without base data the max stays 0,
		// and 0 >= 0 refuses the start; with max 3 and 3 plays the start is also refused.
		int nTimeDungeonPlayCount = 0;
		int nTimeDungoenMaxCount = 0;

        if (m_DicTimeDungeonPlayData.ContainsKey(m_cTimeDungeon_EnterData.i8TimeDungeionUnique) == true)
        {
            nTimeDungeonPlayCount = m_DicTimeDungeonPlayData[m_cTimeDungeon_EnterData.i8TimeDungeionUnique].i8TimeDungeonPlayCount;
        }

        TIMEDUNGEON_BASE TTimeDungeonBaseData = NrTSingleton<TimeDungeonManager>.Instance.GetTimeDungeonBaseData(m_cTimeDungeon_EnterData.i8TimeDungeionUnique);

        if (TTimeDungeonBaseData != null)
        {
            nTimeDungoenMaxCount = TTimeDungeonBaseData.i8TimeDungeon_MaxCount;
        }

		if (nTimeDungeonPlayCount >= nTimeDungoenMaxCount)
        {
			string msg2 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1278");
			Main_UI_SystemMessage.ADDMessage(msg2, SYSTEM_MESSAGE_TYPE.INFO_MESSAGE);

			return;
		}
        // Both placement paths below run with the batch mode set to time dungeon.
        SoldierBatch.SOLDIER_BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_TIMEDUNGEON;
        // When 3D placement is limited, the SoldierBatchDlg form is used. The enter data is handed
        // over only when that form had to be loaded here, not when it was already open.
        if (NrTSingleton<ContentsLimitManager>.Instance.IsLimit3DBatch() == true)
        {
            SoldierBatchDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLDIER_BATCH_DLG) as SoldierBatchDlg;

            if (dlg == null)
            {
                dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLDIER_BATCH_DLG) as SoldierBatchDlg;

                if (dlg != null)
                {
                    dlg.SetDataFromTimeDungeon(m_cTimeDungeon_EnterData);
                }
            }
        }
        else
        {
            // Otherwise the same enter-data object, not a new one, is stored in the static field
            // before the placement scene is pushed.
            SoldierBatch.TIMEDUNGEONENTERINFO_SOLDERIBATCH = m_cTimeDungeon_EnterData;
            GameMessage.Private.FacadeHandler.PushStage(Teldetec.Framework.Stage.Scene.Type.SOLDIERBATCH);
        }
	}

	

	/// <summary>
	/// Builds the rows on the first call and refreshes them in place on later calls. Each row uses
	/// element 1 for the background from the bundle path ui/etc/&lt;BGKey&gt;, element 2 for a mark
	/// shown only for play-available dungeons, 4 for the title, 5 for the status and 6 for the
	/// remaining time. item.Data carries the dungeon unique that the other methods read back.
	/// </summary>
	void SetTimeDungeonList()
	{
		if (0 >= m_NLB_Timedungeon_List.Count)
		{
			m_NLB_Timedungeon_List.Clear();

			foreach (TIMEDUNGEON_OPENINFO TimeDungeonInfoData in m_DicTimeDungeonOpenData.Values)
			{
				if (TimeDungeonInfoData == null)
					continue;
				
				// Uniques of zero or less, and dungeons without base data, get no row.
				if (0 >= TimeDungeonInfoData.i8TimeDungeonUnique)
					continue;

				UnityForms.NewListItem item = new UnityForms.NewListItem(m_NLB_Timedungeon_List.ColumnNum, true, string.Empty);

				TIMEDUNGEON_BASE TimeDungeonBaseData = NrTSingleton<TimeDungeonManager>.Instance.GetTimeDungeonBaseData(TimeDungeonInfoData.i8TimeDungeonUnique);
				if (TimeDungeonBaseData == null) 
					continue;
				
				item.SetListItemData(1, string.Format("ui/etc/{0}", TimeDungeonBaseData.strTimeDungeon_BGKey), true);
				
				long LimitTime = 0;
				
				LimitTime = TimeDungeonInfoData.i64TimeDungeonLeftTime;
				
				// Both now and the stored end time go through GetDueDate, so their difference is
				// the remaining span.
				System.DateTime Now = PublicMethod.GetDueDate(PublicMethod.GetCurTime());
				System.DateTime Due = PublicMethod.GetDueDate(LimitTime);
				
				System.TimeSpan TimerSpan = Due - Now;
				
				string strRet1 = string.Empty;
				string strRet2 = string.Empty;
				
				string strLeftTime = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("849");//남은시간
				
				// Under one hour the minutes never show less than 1: 40 seconds left gives hour 0,
				// min 1. Only the Hours and Minutes parts reach the text, so 1 day 2 hours 5
				// minutes shows hour 2, min 5.
				int nMinutes = TimerSpan.Minutes;
				if (TimerSpan.Days == 0
					&& TimerSpan.Hours == 0
					&& nMinutes <= 1)
				{
					nMinutes = 1;
				}
				
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strRet2, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1135"), "hour", TimerSpan.Hours, "min", nMinutes);
				
				string strTimeLimit = string.Empty;
				string strTimeDungeonStatus = string.Empty;
				// Only the PLAYING and PLAY_AVAILABLE states get status and time text; any other
				// state leaves both empty. PLAYING rows hide the mark and PLAY_AVAILABLE rows show
				// it.
				if (TimeDungeonInfoData.i8TimeDungeonState == (byte)eTIMEDUNGEON_STATE.TIMEDUNGEON_PLAYING)
				{
					item.SetListItemData(2, false);
					item.SetListItemData(4, NrTSingleton<CTextParser>.Instance.GetTextColor("1002") + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(TimeDungeonBaseData.i32TimeDungeon_Title_TextKey.ToString()));
					strTimeDungeonStatus = NrTSingleton<CTextParser>.Instance.GetTextColor("1002") + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5739");
					strTimeLimit = NrTSingleton<CTextParser>.Instance.GetTextColor("1107") + strRet2 ;
				}
				else if (TimeDungeonInfoData.i8TimeDungeonState == (byte)eTIMEDUNGEON_STATE.TIMEDUNGEON_PLAY_AVAILABLE)
				{
					item.SetListItemData(2, true);
					item.SetListItemData(4, NrTSingleton<CTextParser>.Instance.GetTextColor("1103") + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(TimeDungeonBaseData.i32TimeDungeon_Title_TextKey.ToString()));
					strTimeDungeonStatus = NrTSingleton<CTextParser>.Instance.GetTextColor("1103") + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5740");
					strTimeLimit = NrTSingleton<CTextParser>.Instance.GetTextColor("1401") + strRet2;
				}
				
				item.SetListItemData(5, strTimeDungeonStatus);
				
				item.SetListItemData(6, strTimeLimit);

				item.Data = TimeDungeonInfoData.i8TimeDungeonUnique;
				m_NLB_Timedungeon_List.Add(item);
			}
		}
		else
		{
			// Refresh path: rows are matched to open data by the unique in item.Data, so the rows
			// keep the order in which they were first built.
			UnityForms.DrawTexture texture;
			UnityForms.Label title;
			UnityForms.Label status;
			UnityForms.Label time;
			
			
			foreach (TIMEDUNGEON_OPENINFO TimeDungeonInfoData in m_DicTimeDungeonOpenData.Values)
			{
				if (TimeDungeonInfoData == null)
					continue;
				
				if (0 >= TimeDungeonInfoData.i8TimeDungeonUnique)
					continue;
				
				for (int i = 0; i < m_NLB_Timedungeon_List.Count; i++)
				{
					UIListItemContainer item = m_NLB_Timedungeon_List.GetItem(i);
					if(null == item)
						continue;
					
					byte nTimeDungeonUnique = (byte)item.Data;
					if (0 >= nTimeDungeonUnique)
						continue;
					
					if (nTimeDungeonUnique != TimeDungeonInfoData.i8TimeDungeonUnique)
						continue;
					
					TIMEDUNGEON_BASE TimeDungeonBaseData = NrTSingleton<TimeDungeonManager>.Instance.GetTimeDungeonBaseData(TimeDungeonInfoData.i8TimeDungeonUnique);
					if (TimeDungeonBaseData == null) 
						continue;

					// A row missing any expected element is skipped and keeps its old text.
					texture = item.GetElement(1) as UnityForms.DrawTexture;
					if (texture == null)
						continue;

					texture.SetTextureFromBundle(string.Format("ui/etc/{0}", TimeDungeonBaseData.strTimeDungeon_BGKey));

					UnityForms.DrawTexture mark = item.GetElement(2) as UnityForms.DrawTexture;
					if (mark == null)
						continue;


					title = item.GetElement(4) as UnityForms.Label;
					if (title == null)
						continue;
					
					status = item.GetElement(5) as UnityForms.Label;
					if (status == null)
						continue;

					time = item.GetElement(6) as UnityForms.Label;
					if (time == null)
						continue;

					long LimitTime = 0;
					
					LimitTime = TimeDungeonInfoData.i64TimeDungeonLeftTime;

					System.DateTime Now = PublicMethod.GetDueDate(PublicMethod.GetCurTime());
					System.DateTime Due = PublicMethod.GetDueDate(LimitTime);
					System.TimeSpan TimerSpan = Due - Now;
					
					string strRet1 = string.Empty;
					string strRet2 = string.Empty;
					
					string strLeftTime = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("849");//남은시간
					
					int nMinutes = TimerSpan.Minutes;
					if (TimerSpan.Days == 0
						&& TimerSpan.Hours == 0
						&& nMinutes <= 1)
					{
						nMinutes = 1;
					}
					
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strRet2, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1135"), "hour", TimerSpan.Hours, "min", nMinutes);
					
					string strTimeLimit = string.Empty;
					string strTimeDungeonStatus = string.Empty;
					string strTitleDesc = string.Empty;

					if (TimeDungeonInfoData.i8TimeDungeonState == (byte)eTIMEDUNGEON_STATE.TIMEDUNGEON_PLAYING)
					{
						strTitleDesc = NrTSingleton<CTextParser>.Instance.GetTextColor("1002") + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(TimeDungeonBaseData.i32TimeDungeon_Title_TextKey.ToString());
						strTimeDungeonStatus = NrTSingleton<CTextParser>.Instance.GetTextColor("1002") + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5739");
						mark.Visible = false;
						strTimeLimit = NrTSingleton<CTextParser>.Instance.GetTextColor("1107") + strRet2 ;
					}
					else if (TimeDungeonInfoData.i8TimeDungeonState == (byte)eTIMEDUNGEON_STATE.TIMEDUNGEON_PLAY_AVAILABLE)
					{
						strTitleDesc = NrTSingleton<CTextParser>.Instance.GetTextColor("1103") + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(TimeDungeonBaseData.i32TimeDungeon_Title_TextKey.ToString());
						strTimeDungeonStatus = NrTSingleton<CTextParser>.Instance.GetTextColor("1103") + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5740");
						mark.Visible = true;
						strTimeLimit = NrTSingleton<CTextParser>.Instance.GetTextColor("1401") + strRet2;
					}

					title.SetText(strTitleDesc);
					status.SetText(strTimeDungeonStatus);
					
					time.SetText(strTimeLimit);
				}
			}
		}

		m_NLB_Timedungeon_List.RepositionItems();
	}

	/// <summary>
	/// Full refresh in panel order: list, detail and buttons, level label, rewards, then the item
	/// count.
	/// </summary>
	void SetTimeDungeonInfo()
	{
		SetTimeDungeonList();
		SetTimeDungeonDetailInfo();
		SetTimeDungeonLevelInfo();
        SetTimeDungeonRewardData();
		SetTimeDungeonTicketCount();
	}

	void OnClickTImeDungeonList(IUIObject obj)
	{
		// Selecting a row disables both buttons first; SetTimeDungeonDetailInfo re-enables them
		// only when the dungeon is PLAYING.
		if (m_NLB_Timedungeon_List.SelectedItem == null)
			return;

		byte i8TimeDungeonUnique = (byte)m_NLB_Timedungeon_List.SelectedItem.Data;

		if (0 >= i8TimeDungeonUnique)
			return;

		m_BT_Start.SetEnabled(false);
		m_BT_Difficulty.SetEnabled(false);

		m_i32SelectIDX = m_NLB_Timedungeon_List.SelectedItem.index;
		m_cTimeDungeon_EnterData.i8TimeDungeionUnique = i8TimeDungeonUnique;
        // The level comes from GetTImeDungeonLevel_UserSave, so returning to a dungeon restores
        // the level picked for it earlier.
        m_cTimeDungeon_EnterData.i8TimeDungeionLevel = GetTImeDungeonLevel_UserSave(i8TimeDungeonUnique);
		
        

		SetTimeDungeonDetailInfo();
		SetTimeDungeonLevelInfo();
        SetTimeDungeonRewardData();
	}

	void OnClickTimeDungeonLevel(IUIObject obj)
	{
		// Reuses the level selection form if it is already loaded, otherwise loads it, and passes
		// it the selected unique.
		TimeDungeon_LevelSelect_Dlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.TIMEDUNGEON_LEVELSELECT_DLG) as TimeDungeon_LevelSelect_Dlg;

		if (dlg == null)
		{
			dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.TIMEDUNGEON_LEVELSELECT_DLG) as TimeDungeon_LevelSelect_Dlg;
		}

		if (dlg != null)
		{
			dlg.SetTimeDungeonData(m_cTimeDungeon_EnterData.i8TimeDungeionUnique);
		}
	}

	/// <summary>
	/// Resets the selection state: both buttons off, rows removed, enter data reset through Init,
	/// picked levels dropped and the pending-request flag cleared. m_i32SelectIDX is kept.
	/// </summary>
	void InitSelectList()
	{
		//선택 정보 리셋
		m_BT_Start.SetEnabled(false);
		m_BT_Difficulty.SetEnabled(false);

		m_NLB_Timedungeon_List.Clear();
		m_cTimeDungeon_EnterData.Init();

		m_ListTimeDungeonLevel_UserSave.Clear();

        m_isTimeDungeonInfoToServer = false;
	}

	void SetTimeDungeonDetailInfo()
	{
		if (0 >= m_cTimeDungeon_EnterData.i8TimeDungeionUnique)
			return;

		TIMEDUNGEON_OPENINFO TimeDungeonOpenData = m_DicTimeDungeonOpenData[m_cTimeDungeon_EnterData.i8TimeDungeionUnique];

		if (TimeDungeonOpenData == null)
			return;

		// Remaining-plays label: with max 3 and 1 play, Count is 2 and Count2 is 3.
		int nTimeDungeonPlayCount = 0;
		int nTimeDungoenMaxCount = 0;

        if (m_DicTimeDungeonPlayData.ContainsKey(m_cTimeDungeon_EnterData.i8TimeDungeionUnique) == true)
        {
            nTimeDungeonPlayCount = m_DicTimeDungeonPlayData[m_cTimeDungeon_EnterData.i8TimeDungeionUnique].i8TimeDungeonPlayCount;
        }

		TIMEDUNGEON_BASE TTimeDungeonBaseData = NrTSingleton<TimeDungeonManager>.Instance.GetTimeDungeonBaseData(m_cTimeDungeon_EnterData.i8TimeDungeionUnique);

		if (TTimeDungeonBaseData == null)
			return;

        if (TTimeDungeonBaseData != null)
        {
            nTimeDungoenMaxCount = TTimeDungeonBaseData.i8TimeDungeon_MaxCount;
        }
		
		string strTmp = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(
			ref strTmp, 
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("568"),
			"Count", 
			TTimeDungeonBaseData.i8TimeDungeon_MaxCount - nTimeDungeonPlayCount,
			"Count2",
			TTimeDungeonBaseData.i8TimeDungeon_MaxCount
		);
		m_LB_Dungeon_Count.SetText(strTmp);

		m_LB_Explain.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(TTimeDungeonBaseData.i32TimeDungeon_Explain_TextKey.ToString()));

		// Both buttons are enabled only for a PLAYING dungeon; PLAY_AVAILABLE and any other state
		// leave them off.
		m_BT_Difficulty.SetEnabled(false);
		m_BT_Start.SetEnabled(false);
        if ((eTIMEDUNGEON_STATE)TimeDungeonOpenData.i8TimeDungeonState == eTIMEDUNGEON_STATE.TIMEDUNGEON_PLAYING)
		{			
			m_BT_Start.SetEnabled(true);
			m_BT_Difficulty.SetEnabled(true);
		}
	}

	void SetTimeDungeonLevelInfo()
	{
		// Shows the current level number through the count parameter of text 5394.
		string strTemp = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(
			ref strTemp,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5394"),
			"count",
			(int)m_cTimeDungeon_EnterData.i8TimeDungeionLevel
		);
		
		m_LB_Difficulty.SetText(strTemp);
	}

	/// <summary>
	/// Periodic refresh called from Update. It only edits existing rows, never adds any, and looks
	/// up open data by each row's unique.
	/// </summary>
	private void UpdateTimeDungeonTime()
	{
		UnityForms.DrawTexture texture;
		UnityForms.Label bg;
		UnityForms.Label title;
		UnityForms.Label time;
		UnityForms.Label state;
		UnityForms.DrawTexture mark;

        bool bTimeReset = false;

		for (int i = 0; i < m_NLB_Timedungeon_List.Count; i++)
		{
			UIListItemContainer item = m_NLB_Timedungeon_List.GetItem(i);
			
			byte nTimeDungeonUnique = (byte)item.Data ;
			if (0 >= nTimeDungeonUnique)
				continue;

			TIMEDUNGEON_OPENINFO TimeDungeonInfoData = m_DicTimeDungeonOpenData[nTimeDungeonUnique];

			if (TimeDungeonInfoData == null)
				continue;

			TIMEDUNGEON_BASE TimeDungeonBaseData = NrTSingleton<TimeDungeonManager>.Instance.GetTimeDungeonBaseData(TimeDungeonInfoData.i8TimeDungeonUnique);
			if (TimeDungeonBaseData == null) 
				continue;

			texture = item.GetElement(1) as UnityForms.DrawTexture;
			if (texture == null)
				continue;

			texture.SetTextureFromBundle(string.Format("ui/etc/{0}", TimeDungeonBaseData.strTimeDungeon_BGKey));

			mark = item.GetElement(2) as UnityForms.DrawTexture;
			if (mark == null)
				continue;
			
			bg = item.GetElement(4) as UnityForms.Label;
			if (bg == null)
				continue;
			
			state = item.GetElement(5) as UnityForms.Label;
			if (state == null)
				continue;
			
			time = item.GetElement(6) as UnityForms.Label;
			if (time == null)
				continue;
			
			long LimitTime = 0;
			
			LimitTime = TimeDungeonInfoData.i64TimeDungeonLeftTime;
			
			System.DateTime Now = PublicMethod.GetDueDate(PublicMethod.GetCurTime());
			System.DateTime Due = PublicMethod.GetDueDate(LimitTime);
			
			System.TimeSpan TimerSpan = Due - Now;


            // Compares absolute times: with an end time of 4600, the request trigger fires once
            // GetCurTime reaches 4600.
            if (PublicMethod.GetCurTime() >= LimitTime)
            {
                bTimeReset = true;
            }
			


			string strRet1 = string.Empty;
			string strRet2 = string.Empty;
			
			string strLeftTime = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("849");//남은시간
			
			int nMinutes = TimerSpan.Minutes;
			if (TimerSpan.Days == 0
				&& TimerSpan.Hours == 0
				&& nMinutes <= 1)
			{
				nMinutes = 1;
			}
			
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strRet2, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1135"), "hour", TimerSpan.Hours, "min", nMinutes);
			
			string strTimeLimit = string.Empty;
			string strTimeDungeonStatus = string.Empty;

            string strTitleDesc = string.Empty;

            
			if (TimeDungeonInfoData.i8TimeDungeonState == (byte)eTIMEDUNGEON_STATE.TIMEDUNGEON_PLAYING)
			{
                strTitleDesc = NrTSingleton<CTextParser>.Instance.GetTextColor("1002") + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(TimeDungeonBaseData.i32TimeDungeon_Title_TextKey.ToString());
				strTimeDungeonStatus = NrTSingleton<CTextParser>.Instance.GetTextColor("1002") + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5739");
                mark.Visible = false;
				strTimeLimit = NrTSingleton<CTextParser>.Instance.GetTextColor("1107") + strRet2 ;
			}
			else if (TimeDungeonInfoData.i8TimeDungeonState == (byte)eTIMEDUNGEON_STATE.TIMEDUNGEON_PLAY_AVAILABLE)
			{
                strTitleDesc = NrTSingleton<CTextParser>.Instance.GetTextColor("1103") + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(TimeDungeonBaseData.i32TimeDungeon_Title_TextKey.ToString());
				strTimeDungeonStatus = NrTSingleton<CTextParser>.Instance.GetTextColor("1103") + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5740");
                mark.Visible = true;
				strTimeLimit = NrTSingleton<CTextParser>.Instance.GetTextColor("1401") + strRet2;
			}
			bg.SetText(strTitleDesc);
			state.SetText(strTimeDungeonStatus);
			
			time.SetText(strTimeLimit);
		}

        // One request is sent for all expired dungeons, and the flag stays set until
        // InitSelectList runs.
        if (bTimeReset == true && m_isTimeDungeonInfoToServer == false)
        {
            m_isTimeDungeonInfoToServer = true;
            NrTSingleton<TimeDungeonManager>.Instance.Send_GS_TIMEDUNGEON_INFO_REQ();
        }

		SetTimeDungeonTicketCount();
	}

	private void SetTimeDungeonRewardData()
	{
        // Both slots read the same detail entry for the selected unique and level; slot i uses
        // index i of the reward unique and count arrays. Without a detail entry, the slots keep
        // what they showed before.
        for (int i = 0; i < 2; ++i)
        {           
            TIMEDUNGEON_DETAIL TimeDungeonDetailData = NrTSingleton<TimeDungeonManager>.Instance.GetTimeDungeonDetailData(m_cTimeDungeon_EnterData.i8TimeDungeionUnique, m_cTimeDungeon_EnterData.i8TimeDungeionLevel);

            if (TimeDungeonDetailData == null)
            {
                continue;
            }

            GAME.ITEM item = new GAME.ITEM();

            item.m_nItemUnique = TimeDungeonDetailData.arri32TimeDungeonRewardItemUnique[i];
            item.m_nItemNum = TimeDungeonDetailData.arri32TimeDungeonRewardItemNum[i];


            m_IT_reward[i].SetItemTexture(item);

            string strTmp = string.Empty;
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTmp, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1697")
                , "itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(TimeDungeonDetailData.arri32TimeDungeonRewardItemUnique[i])
                , "count", TimeDungeonDetailData.arri32TimeDungeonRewardItemNum[i]);

            m_LB_Reward[i].SetText(strTmp);
        }
	}

	void OnClickSolPlase(IUIObject _Obj)
	{
        // Opens the saved-formation dialog in time-dungeon mode. The mode is first written to
        // PlayerPrefs under the batch-mode key; then the soldiers of that mode's last start slot
        // are loaded into the dialog's current info and applied through OnClickBatch.
        SoldierBatch.SOLDIER_BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_TIMEDUNGEON;

        PlayerPrefs.SetInt(SoldierGridSave_CurrentInfo.GetBatchModePlayerPrefsKey(), (int)SoldierBatch.SOLDIER_BATCH_MODE);
        NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.SOLGRIDSAVE_DLG);
        SoldierGridSaveDlg soldierGridSaveDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLGRIDSAVE_DLG) as SoldierGridSaveDlg;
        if (soldierGridSaveDlg != null) {
            int slot = SoldierBatch_SlotBatch.GetLastStartSlot(SoldierBatch.SOLDIER_BATCH_MODE);
            soldierGridSaveDlg.GetCurrentInfo().AddRangeCurSoldierList(SoldierBatch.SMART_MILITARY_BATCH.GetCurSoldierInfoListBySlot(SoldierBatch.SOLDIER_BATCH_MODE, slot));
            soldierGridSaveDlg.OnClickBatch(slot, false);
        }
	}

	void OnClickSoldierInfo(IUIObject obj)
	{
        // Only shows the unit info form; no selection is passed to it.
        NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.UNIT_INFO_DLG);
	}

	/// <summary>
	/// Upserts the picked level for a dungeon. An existing entry has its level overwritten;
	/// otherwise a new entry filled through Set is appended, so the list holds at most one entry
	/// per unique. The argument is the shared enter data, which is why a new object is stored
	/// rather than the argument itself.
	/// </summary>
	private void SetTImeDungeonLevel_UserSave(TIMEDUNGEON_ENTERINFO f_cTimeDungeonEnterData)
	{
		foreach (TIMEDUNGEON_ENTERINFO data in m_ListTimeDungeonLevel_UserSave)
		{
			if (data == null)
				continue;

			if (data.i8TimeDungeionUnique != f_cTimeDungeonEnterData.i8TimeDungeionUnique)
				continue;

			data.i8TimeDungeionLevel = f_cTimeDungeonEnterData.i8TimeDungeionLevel;
			return;
		}

		TIMEDUNGEON_ENTERINFO data2 = new TIMEDUNGEON_ENTERINFO();

		data2.Set(f_cTimeDungeonEnterData);
		
		m_ListTimeDungeonLevel_UserSave.Add(data2);
	}

	/// <summary>
	/// Level lookup order: the user's pick in this dialog, then the last played level from play
	/// data, then 1. With no pick and a last level of 3, this returns 3.
	/// </summary>
	private byte GetTImeDungeonLevel_UserSave(byte f_i8TimeDungeonUnqiue)
	{
		foreach (TIMEDUNGEON_ENTERINFO data in m_ListTimeDungeonLevel_UserSave)
		{
			if (data == null)
				continue;

			if (data.i8TimeDungeionUnique != f_i8TimeDungeonUnqiue)
				continue;

			return data.i8TimeDungeionLevel;
		}

		if (m_DicTimeDungeonPlayData.ContainsKey(f_i8TimeDungeonUnqiue))
		{
			return m_DicTimeDungeonPlayData[f_i8TimeDungeonUnqiue].i8LastTimeDungeonLevel;
		}

		return 1;
	}

	/// <summary>
	/// Shows the inventory count of item 70401, or 0 when the count is not positive.
	/// </summary>
	void SetTimeDungeonTicketCount()
	{
		int nTimeDungeonTicketCount = 0;

        if (NkUserInventory.instance.GetItemCnt(70401) > 0)
        {
			nTimeDungeonTicketCount = NkUserInventory.instance.GetItemCnt(70401);
		}

		string strTmp = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(
			ref strTmp,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("571"),
			"Count",
			nTimeDungeonTicketCount
		);
		m_LB_Timedungeon_Num.SetText(strTmp);
	}

	/// <summary>
	/// Stores server open data, replacing any entry with the same unique.
	/// </summary>
	public void AddTimeDungeonInfoData(TIMEDUNGEON_OPENINFO f_cTImeDungeonOpenData)
	{
		if (m_DicTimeDungeonOpenData == null)
        {
			m_DicTimeDungeonOpenData = new Dictionary<byte, TIMEDUNGEON_OPENINFO>();
        }

        // Turns the remaining time into an absolute end time by adding now: 3600 left at time 1000
        // becomes 4600. The passed object itself is changed, so passing the same object twice adds
        // now twice.
        f_cTImeDungeonOpenData.i64TimeDungeonLeftTime += PublicMethod.GetCurTime();

		if (m_DicTimeDungeonOpenData.ContainsKey(f_cTImeDungeonOpenData.i8TimeDungeonUnique))
        {
            m_DicTimeDungeonOpenData[f_cTImeDungeonOpenData.i8TimeDungeonUnique] = f_cTImeDungeonOpenData;
        }
        else
        {
            m_DicTimeDungeonOpenData.Add(f_cTImeDungeonOpenData.i8TimeDungeonUnique, f_cTImeDungeonOpenData);
        }
	}

    /// <summary>
    /// Stores play data by unique, replacing any existing entry; unlike open data, no time is
    /// adjusted here.
    /// </summary>
    public void AddTimeDungeonPlayData(TIMEDUNGEON_PLAYINFO f_cTimeDungeonPlayData)
	{
        if (m_DicTimeDungeonPlayData == null)
        {
            m_DicTimeDungeonPlayData = new Dictionary<byte, TIMEDUNGEON_PLAYINFO>();
        }

        if (m_DicTimeDungeonPlayData.ContainsKey(f_cTimeDungeonPlayData.i8TimeDungeonUnique))
        {
            m_DicTimeDungeonPlayData[f_cTimeDungeonPlayData.i8TimeDungeonUnique] = f_cTimeDungeonPlayData;
        }
        else
        {
            m_DicTimeDungeonPlayData.Add(f_cTimeDungeonPlayData.i8TimeDungeonUnique, f_cTimeDungeonPlayData);
        }
	}

	public void UpdateTimeDungeonData()
	{
		// InitSelectList empties the list, so SetTimeDungeonList below takes its build path.
		InitSelectList();

		// An index larger than the dictionary count falls back to 0.
		if (m_i32SelectIDX > m_DicTimeDungeonOpenData.Count)
		{
			m_i32SelectIDX = 0;
		}

		int i32Count = 0;

		// Picks the m_i32SelectIDX-th non-null open entry; null values do not advance the count.
		// Index 1 over the values A, null, B selects B.
		foreach (TIMEDUNGEON_OPENINFO data in m_DicTimeDungeonOpenData.Values)
		{
			if (data == null)
				continue;
			
			if (i32Count != m_i32SelectIDX)
			{
				++i32Count;
				continue;
			}

            m_cTimeDungeon_EnterData.i8TimeDungeionUnique = data.i8TimeDungeonUnique;
            m_cTimeDungeon_EnterData.i8TimeDungeionLevel = GetTImeDungeonLevel_UserSave(data.i8TimeDungeonUnique);

			break;
		}

		SetTimeDungeonInfo();
		// The selection is applied only after SetTimeDungeonInfo has built the rows.
		m_NLB_Timedungeon_List.SetSelectedItem(m_i32SelectIDX);
	}

	/// <summary>
	/// Takes a picked level: stores it in the enter data, remembers it for this dungeon, then
	/// refreshes only the level label and the rewards.
	/// </summary>
	public void SetTImeDungeonLevel(byte f_i8TImeDungeonLevel)
	{
		m_cTimeDungeon_EnterData.i8TimeDungeionLevel = f_i8TImeDungeonLevel;

        SetTImeDungeonLevel_UserSave(m_cTimeDungeon_EnterData);

		SetTimeDungeonLevelInfo();
        SetTimeDungeonRewardData();
	}

}

/*
 * Shows the details of one adventure episode: its title, summary, portrait, reward list, required
 * morale and experience, and in hard mode the remaining plays and resets. SetNewEpisode fills the
 * controls and stores the episode, quest and mode that every button handler reads later. The
 * battle buttons each build an ADVENTURE_ROOM_INFO. When the speed checkbox is ticked they copy it
 * into AdventureManager's shared RoomInfo and open the auto-sell box; otherwise they request the
 * battle at once. The start button walks the character to the quest NPC, or offers a warp to the
 * quest map. The arrow buttons reload this dialog for the neighbouring episode.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityForms;
using Teldetec.Framework.Stage;
using System.Collections.Generic;

#pragma warning disable 109

/// <summary>
/// SetComponent must run before SetNewEpisode or any handler, because every control field is null
/// until it is bound there.
/// </summary>
public class NewEpisodeCheckDlg : Form
{
    Label						m_EpisodeNum;
    Label						m_EpisodeName;
	Label						m_EpisodeSummary;

    DrawTexture                 m_BackImage;
    DrawTexture                 m_Image;
    Button						m_Start;
    Button                      m_btClose;
	/// <summary>
	/// Stored by SetNewEpisode even when that call returns early, so Refresh and the handlers
	/// always see the last values passed in.
	/// </summary>
	Adventure.AdventureInfo m_CurrentAdventureInfo	= null;
	/// <summary>
	/// May be null. ClickStart then falls back to the adventure's own map and destination, and
	/// SetNewEpisode to its monster portrait.
	/// </summary>
	CQuest m_CurrentQuest							= null;

	/// <summary>
	/// Used only as the loop bound for ViewStarReward in SetNewEpisode.
	/// </summary>
	int	m_nMaxStarNum								= 3;
    /// <summary>
    /// Number of reward slots read from ADVENTURE_INFO; arrRewardItemUnique and arrRewardItemNum
    /// need at least this many entries.
    /// </summary>
    int m_nMaxCurrNum                               = 10;
    Label	                    m_lSpeed_Itemnum;
    Label                       m_lPoint;
    Label                       m_lClear;
    Label                       m_lSpeedHelp;
    Label                       m_lExp;
	Label						m_lHelpText;
	Label						m_lRepeat_Level;
	Label						m_lbPlayCountText;
	Label						m_lbPlayCount;

	Label						m_lbTitle;
	Label						m_lbAchExp;

    Button                      m_btAutoClear;
    Button                      m_btRepeatBattle;
    Button                      m_btBattle;
    Button                      m_btClear;
    Button						m_btSpeedHelp;
	Button						m_btReset;

    DrawTexture                 m_dtLock01;
    DrawTexture                 m_dtLock02;
    DrawTexture                 m_dtLock03;
    DrawTexture                 m_dtStar1;
    DrawTexture                 m_dtStar2;
    DrawTexture                 m_dtStar3;
	DrawTexture					m_dtHelpText;
	DrawTexture					m_dtHardBG;
    DrawTexture                 m_dtStarBG1;
    DrawTexture                 m_dtStarBG2;
    DrawTexture                 m_dtStarBG3;
    DrawTexture                 m_dtInfoBG01;
    DrawTexture                 m_dtInfoBG02;
    DrawTexture                 m_dtRightEpisode;
    CheckBox                    m_cbSpeedUse;
    NewListBox                  m_nlbRewardItem_Info;

    /// <summary>
    /// Written by ClickStart just before it shows the warp box, and read by MapWarp when the player
    /// accepts.
    /// </summary>
    int                         m_nAutoMoveMapIndex     = 0;
    int                         m_nAutoMoveGateIndex    = 0;

    Button                      m_btnOneBattle;
    Button                      m_btnSweepBattle;
    Button                      m_btnRepeatBattle;

    CheckBox                    m_cbSpeedBattle;
    CheckBox                    m_cbFriend_Auto;
	Button						m_btMovePrevEpisode;
	Button						m_btMoveNextEpisode;

	/// <summary>
	/// Stays MAX until SetNewEpisode is first called, so the hard-mode checks fail until then.
	/// </summary>
	GAME.eADVENTURE_MODE		m_eCurrentAdventureMode			= GAME.eADVENTURE_MODE.MAX;

	/// <summary>
	/// Window IDs registered by ShowUIGuideFix, each added once; HideTouch flags every listed guide
	/// form to close.
	/// </summary>
	private List<int> guideWinIDList = new List<int>();

	/// <summary>
	/// Setting this alone does not redraw anything; call Refresh afterwards to rebuild the controls
	/// for the new mode.
	/// </summary>
	public GAME.eADVENTURE_MODE AdventureMode
	{
		get { return m_eCurrentAdventureMode; }
		set { m_eCurrentAdventureMode = value; }
	}

    /// <summary>
    /// Loads the dialog layout, dims the background by half on mobile, and pins the depth to this
    /// form's Z minus the adventure manager's mode-change offset.
    /// </summary>
    public override void InitializeComponent()
    {
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "QuestList/DLG_NewEpisode_Check", G_ID.NEW_EPISODE_CHECK_DLG, true);

        if (NrTSingleton<NrPlatform>.Instance.IsMobile)
        {
            this.ShowBlackBG(0.5f);
        }
        this.DonotDepthChange(this.GetLocationZ() - NrTSingleton<AdventureManager>.Instance.ModeChageDepth);
    }

    /// <summary>
    /// Binds each control by its layout name, attaches the click handlers and sets starting
    /// visibility. It then loads the saved friend-auto and fast-battle choices into the two
    /// checkboxes.
    /// </summary>
    public override void SetComponent()
    {
        m_EpisodeNum = GetControl("Label_EpisodeNum") as Label;
        m_EpisodeName = GetControl("Label_EpisodeName") as Label;
        m_EpisodeSummary = GetControl("Label_Summary") as Label;
		
        m_BackImage = GetControl("DrawTexture_NPCFaceBG") as DrawTexture;
        m_Image = GetControl("DrawTexture_NPCFace") as DrawTexture;
        m_Start = GetControl("Button_StartBTN") as Button;
        m_Start.AddValueChangedDelegate(ClickStart);

        m_btClose = GetControl("Button_Exit") as Button;
        m_btClose.AddValueChangedDelegate(CloseForm);

        m_lSpeed_Itemnum = GetControl("LB_speed_ItemNum") as Label;
        m_lPoint = GetControl("LB_point") as Label;
        m_lSpeedHelp = GetControl("LB_Sweep_Info") as Label;
        // The sweep help text and its backgrounds start hidden; OnClickSpeedHelp toggles all three
        // together.
        m_lSpeedHelp.Visible = false;

        m_lExp = GetControl("LB_exp") as Label;
        // Looks up the same control name as m_lSpeedHelp, so the Z change here applies to whatever
        // that name resolves to.
        m_lHelpText = GetControl("LB_Sweep_Info") as Label;
        m_lHelpText.SetLocationZ(-21f);
		
		m_lRepeat_Level = GetControl("LB_repeat_level") as Label;
		// Shown by SetNewEpisode only when the quest group is locked.
		m_lRepeat_Level.Visible = false;

        m_btAutoClear = GetControl("BT_auto_clear") as Button;
        m_btRepeatBattle = GetControl("BT_repeat_Battle") as Button;
        m_btBattle = GetControl("BT_Battle") as Button;
        
        m_btClear = GetControl("BT_Clear") as Button;
        m_lClear = GetControl("LB_Clear") as Label;
        m_lClear.SetLocationZ(-20f);

        m_dtLock01 = GetControl("DT_Lock01") as DrawTexture;
        m_dtLock01.SetLocationZ(-20f);

        m_dtLock02 = GetControl("DT_Lock02") as DrawTexture;
        m_dtLock02.SetLocationZ(-20f);

        m_dtLock03 = GetControl("DT_Lock03") as DrawTexture;
        m_dtLock03.SetLocationZ(-20f);

        m_dtStar1 = GetControl("DT_Star1") as DrawTexture;
        m_dtStar2 = GetControl("DT_Star2") as DrawTexture;
        m_dtStar3 = GetControl("DT_Star3") as DrawTexture;
        m_dtStarBG1 = GetControl("DT_Star1_BG") as DrawTexture;
        m_dtStarBG2 = GetControl("DT_Star2_BG") as DrawTexture;
        m_dtStarBG3 = GetControl("DT_Star3_BG") as DrawTexture;

        m_dtInfoBG01 = GetControl("DT_Sweep_InfoBG01") as DrawTexture;
        m_dtInfoBG01.Visible = false;
        m_dtInfoBG02 = GetControl("DT_Sweep_InfoBG02") as DrawTexture;
        m_dtInfoBG02.Visible = false;

        // Same control name as m_dtInfoBG01, raised to Z -21 so it draws above the Z -20 lock and
        // clear overlays.
        m_dtHelpText = GetControl("DT_Sweep_InfoBG01") as DrawTexture;
        m_dtHelpText.SetLocationZ(-21f);

		m_dtRightEpisode = GetControl("DT_Right_Episode_01") as DrawTexture;

        m_cbFriend_Auto = GetControl("CB_Friend_Auto") as CheckBox;
        m_nlbRewardItem_Info = GetControl("NLB_Adventure_Repeat_Item") as NewListBox;

        m_btnOneBattle = GetControl("BT_Battle") as Button;
        m_btnSweepBattle = GetControl("BT_Sweep") as Button;
        // Same name as m_btRepeatBattle, so the repeat handler is attached through this field.
        m_btnRepeatBattle = GetControl("BT_repeat_Battle") as Button;
        m_btSpeedHelp = GetControl("BT_speed_Info") as Button;

        m_btSpeedHelp.AddValueChangedDelegate(OnClickSpeedHelp);
		m_btAutoClear.AddValueChangedDelegate(OnClickAutoBattle);
		m_btnOneBattle.AddValueChangedDelegate(OnClickOneBattle);
		m_btnSweepBattle.AddValueChangedDelegate(OnClickSweepBattle);
		m_btnRepeatBattle.AddValueChangedDelegate(OnClickRepeatBattle);

        m_cbSpeedBattle         = GetControl("CB_speed_Use") as CheckBox;
    
        this.SetScreenCenter();

        m_BackImage.SetTextureFromBundle("UI/Adventure/EpisodeBG");

        // SetValueChangedDelegate is used on the checkboxes, so each fires only the handler that
        // saves its preference.
        m_cbFriend_Auto.SetValueChangedDelegate(new EZValueChangedDelegate(BattleAutoFriendUse_Click));
        m_cbSpeedBattle.SetValueChangedDelegate(new EZValueChangedDelegate(BattleFast_Click));

		// 어드벤쳐 재도전
		m_lbTitle				= GetControl("Label_TItle_02") as Label;
		m_lbAchExp				= GetControl("LB_Ach_exp") as Label;

		m_lbPlayCount			= GetControl("LB_Battle_Count02") as Label;
		m_lbPlayCountText		= GetControl("LB_Battle_Count01") as Label;

		m_btReset				= GetControl("BT_Reset") as Button;
		m_btReset.AddValueChangedDelegate(OnClickReset);
		// The reset button stays disabled until UpdateAdventureHardControl enables it for a
		// hard-mode episode.
		m_btReset.controlIsEnabled = false;

		m_dtHardBG				= GetControl("DT_Repeat_speed_BG2_C68_C70") as DrawTexture;
		m_dtHardBG.Visible		= false;
		
        // Reads the saved preferences only if character info already exists; otherwise both
        // checkboxes keep the layout defaults.
        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (kMyCharInfo != null)
        {
            m_cbFriend_Auto.SetCheckState(kMyCharInfo.GetBattleFriendAuto_Pref(GAME.eBATTLEFRIENDAUTO.ADVENTURE));
            m_cbSpeedBattle.SetCheckState(kMyCharInfo.GetBattleFast_Pref(GAME.eBATTLEFRIENDAUTO.ADVENTURE));
        }

		m_btMovePrevEpisode		= GetControl("BT_Left_Episode_01") as Button;
		m_btMoveNextEpisode		= GetControl("BT_Right_Episode_01") as Button;

		// The sign in Data tells OnClickMoveEpisode which way to go: -1 asks for the previous
		// episode, +1 for the next.
		m_btMovePrevEpisode.Data	= -1;
		m_btMoveNextEpisode.Data	= +1;

		m_btMovePrevEpisode.AddValueChangedDelegate(OnClickMoveEpisode);
		m_btMoveNextEpisode.AddValueChangedDelegate(OnClickMoveEpisode);
    }
	
	/// <summary>
	/// Rebuilds everything from the stored episode, quest and mode, for example after the play or
	/// reset counts change.
	/// </summary>
	public void Refresh()
	{
		SetNewEpisode(m_CurrentAdventureInfo, m_CurrentQuest, m_eCurrentAdventureMode);
	}

    /// <summary>
    /// Stores the three arguments, then redraws the dialog. It stops early with nothing redrawn if
    /// there is no character info, no episode, or no ADVENTURE_INFO for this mode and group. After
    /// that it sets lock and mode controls, header texts, portrait, start-button text, reward rows,
    /// morale, stars and experience, in that order.
    /// </summary>
    public void SetNewEpisode(Adventure.AdventureInfo _AdventureInfo, CQuest _Quest, GAME.eADVENTURE_MODE _eAdventureMode)
    {
        NrMyCharInfo kChar = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (kChar == null)
        {
            return;
        }
		// Assigned before the null checks below, so a null episode still replaces the stored one.
		m_CurrentQuest				= _Quest;
		m_CurrentAdventureInfo		= _AdventureInfo;
		m_eCurrentAdventureMode		= _eAdventureMode;

		if( null == m_CurrentAdventureInfo )
		{
			return;
		}

		// Per-mode table data (rewards, morale cost, monster level) for the group; the same group
		// unique can have different data in each mode.
		ADVENTURE_INFO kAdventure	= NrTSingleton<AdventureManager>.Instance.GetAdventureInfo(m_eCurrentAdventureMode, m_CurrentAdventureInfo.questGroupUnique);
		if( null == kAdventure )
		{
			return;
		}

        QUEST_CONST.E_QUEST_GROUP_STATE eGroupState = NrTSingleton<NkQuestManager>.Instance.QuestGroupClearCheck(m_CurrentAdventureInfo.questGroupUnique);
		// A locked group hides the clear label and the three lock images and shows the required
		// monster level instead.
		if( eGroupState == QUEST_CONST.E_QUEST_GROUP_STATE.LOCK )
		{
			m_lClear.Visible = false;
			m_dtLock01.Visible = false;
			m_dtLock02.Visible = false;
			m_dtLock03.Visible = false;
			m_lRepeat_Level.Visible = true;
		}
		
        string value		    = string.Empty;
		// Reset to visible on every call because an earlier call for another episode may have
		// hidden them.
		m_dtRightEpisode.Visible	= true;
		m_btMoveNextEpisode.Visible	= true;
		//< Mode 에 따른 처리
		if(_eAdventureMode == GAME.eADVENTURE_MODE.HARD )
		{
			// Layer 3 is shown with a reason text when normal mode is not fully cleared or this
			// chapter is not cleared. The else-if below covers an uncleared previous episode.
			if(	!NrTSingleton<AdventureManager>.Instance.IsAllClear(GAME.eADVENTURE_MODE.NORMAL) ||
				!NrTSingleton<AdventureManager>.Instance.IsChapterClear( _eAdventureMode, _AdventureInfo.questGroupUnique ) )
			{
				SetShowLayer(3, true);
				m_lClear.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5207");
			}
			else if( false == NrTSingleton<AdventureManager>.Instance.isPrevEpisodeClear( _eAdventureMode, _AdventureInfo.questGroupUnique))
			{
				SetShowLayer(3, true);
				m_lClear.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5259");
			}

			// Integer division gives the act number; for example group 30205 gives act 3.
			int nActIndex = _AdventureInfo.questGroupUnique/10000;
			// Checked after the tests above, so if this act is limited its text replaces any text
			// already written to m_lClear.
			if( NrTSingleton<ContentsLimitManager>.Instance.IsLimitAdventureRepeatHardAct(nActIndex))
			{
				SetShowLayer(3, true);
				m_lClear.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5274");
			}

			// Hides the next-episode arrow when the next episode's act is limited, so the player
			// cannot step into it.
			ADVENTURE_INFO kNextAdventuer = NrTSingleton<AdventureManager>.Instance.GetNextAdventureInfo(m_eCurrentAdventureMode, _AdventureInfo.questGroupUnique);
			if( null != kNextAdventuer )
			{
				int nNextActIndex	= kNextAdventuer.i32QuestUnique/10000;
				// 다음 것 룩하기
				if( NrTSingleton<ContentsLimitManager>.Instance.IsLimitAdventureRepeatHardAct(nNextActIndex) )
				{
					m_dtRightEpisode.Visible	= false;
					m_btMoveNextEpisode.Visible	= false;
				}
			}

			m_lbTitle.Text		= NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5203");
			m_btReset.Visible	= true;
			m_dtHardBG.Visible	= true;

			UpdateAdventureHardControl();
		}
		else
		{

			// Normal mode has no play count or reset, so those controls are hidden here; hard mode
			// sets them in UpdateAdventureHardControl.
			m_lbPlayCount.Visible		= false;
			m_lbPlayCountText.Visible	= false;

			m_lbTitle.Text		= NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4994");
			m_btReset.Visible	= false;
			m_dtHardBG.Visible	= false;
		}
		
        // value is filled by ReplaceParam and then reused as the output buffer for the later texts
        // in this method.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref value, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4985"), "count", kAdventure.i32WriteMonsterLv);
        m_lRepeat_Level.SetText(value);

        // The header labels are left unchanged when no quest group is found for this unique.
        CQuestGroup questGroup = NrTSingleton<NkQuestManager>.Instance.GetQuestGroupByGroupUnique(m_CurrentAdventureInfo.questGroupUnique);
        if (questGroup != null)
        {
            string text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("75");
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref value, text, "count", questGroup.GetPage());

            m_EpisodeNum.Text = value;
            m_EpisodeName.Text = questGroup.GetGroupTitle();
            text = NrTSingleton<NrTextMgr>.Instance.GetTextFromQuest_Title(questGroup.GetGroupUnique() + "_Group_Sum");
            if (text != null)
            {
                m_EpisodeSummary.Visible = true;
                m_EpisodeSummary.Text = text;
            }
            else
            {
                m_EpisodeSummary.Visible = false;
            }
        }
        NrCharKindInfo kChKind = null;
        // The quest's NPC portrait is used only when the stored quest belongs to this group;
        // otherwise the adventure's monster is shown.
        if (m_CurrentQuest != null && m_CurrentQuest.GetQuestGroupUnique() == m_CurrentAdventureInfo.questGroupUnique)
        {
            kChKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(m_CurrentQuest.GetQuestCommon().i32QuestCharKind);
            if (kChKind == null)
            {
                return;
            }

            m_Image.SetTexture(UnityForms.eCharImageType.FULL, kChKind.GetCharKind(), -1, string.Empty);
        }
        else
        {
            // If either lookup finds no character kind the method returns here, before the
            // start-button text, reward list, counts and stars are updated.
            kChKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfoFromCode(m_CurrentAdventureInfo.monsterCode);
            if (kChKind == null)
            {
                return;
            }

            m_Image.SetTexture(UnityForms.eCharImageType.FULL, kChKind.GetCharKind(), -1, string.Empty);
        }
		
		// Cleared so the start-button text is built from an empty buffer.
		value = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref value, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("93"), "targetname", kChKind.GetName());
        m_Start.Text = value;

        //보상 보상 아이템 셋팅.   
        m_nlbRewardItem_Info.Clear();

        //반복 Goid
        if (0 != kAdventure.i32RewardGold)
        {
            // A gold reward, when non-zero, is listed first as its own row with a fixed item
            // unique. Columns are 1 icon, 2 tooltip click target, 3 converted count.
            UnityForms.NewListItem item = new UnityForms.NewListItem(m_nlbRewardItem_Info.ColumnNum, true, string.Empty);
            GAME.ITEM temp = new GAME.ITEM();
            temp.m_nItemUnique = 70304;
            temp.m_nItemNum = kAdventure.i32RewardGold;

            item.SetListItemData(1, temp, null, null, null);
            item.SetListItemData(2, string.Empty, temp, new EZValueChangedDelegate(ClickItemToolTip), null);
            item.SetListItemData(3, ANNUALIZED.Convert(kAdventure.i32RewardGold).ToString());

            m_nlbRewardItem_Info.Add(item);
        }

        // Slots whose unique is 0 or less are skipped, so gaps in the reward arrays leave no empty
        // rows.
        for (int i = 0; i < m_nMaxCurrNum; i++)
        {
            if (kAdventure.arrRewardItemUnique[i] > 0)
            {
                UnityForms.NewListItem item = new UnityForms.NewListItem(m_nlbRewardItem_Info.ColumnNum, true, string.Empty);
                GAME.ITEM temp = new GAME.ITEM();
                temp.m_nItemUnique = kAdventure.arrRewardItemUnique[i];
                temp.m_nItemNum = kAdventure.arrRewardItemNum[i];

                item.SetListItemData(1, temp, null, null, null);
                item.SetListItemData(2, string.Empty, temp, new EZValueChangedDelegate(ClickItemToolTip), null);
                item.SetListItemData(3, ANNUALIZED.Convert(kAdventure.arrRewardItemNum[i]).ToString());

                m_nlbRewardItem_Info.Add(item);
            }
        }
        // Called once after all rows are added so the list is laid out a single time.
        m_nlbRewardItem_Info.RepositionItems();

        m_lSpeed_Itemnum.SetText(string.Empty);

		// 어드벤쳐 재도전 경험치
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref value, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5232"), "count", kAdventure.i32AchExp);
		m_lbAchExp.Text = value;
			
        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (kMyCharInfo != null)
        {
            // Counts of zero or below are both shown as "0".
            long lValue = kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.MORALE_USE_CNT);
            if (0 >= lValue)
            {
                m_lSpeed_Itemnum.SetText("0");
            }
            else
            {
                m_lSpeed_Itemnum.SetText(lValue.ToString());
            }
        }

        //모랄 최대 체력.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref value, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4773"), "count1", kAdventure.i32NeedMoreale);
        m_lPoint.SetText(value);

        // Passes -1, which hides every star and star background because no clear data is available
        // here.
        for (int i = 0; i < m_nMaxStarNum; ++i)
        {
            ViewStarReward(i, -1);	//	Clear정보가 없다 무조건 Off
        }
  
        //요구경험치setText
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref value, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4833"), "exp", ANNUALIZED.Convert(kAdventure.i32RewardExp));
        m_lExp.SetText(value);
    }
	
	/// <summary>
	/// Hard mode only. It shows remaining plays as allowed minus played, enables the reset button
	/// and labels it with resets left out of the maximum. For example, allowed 5 and played 2 gives
	/// 3 of 5; max resets 3 with 1 used gives "(2/3)".
	/// </summary>
	public void UpdateAdventureHardControl()
	{
		if( GAME.eADVENTURE_MODE.HARD != m_eCurrentAdventureMode )
		{
			return;
		}

		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if( null == kMyCharInfo)
		{
			return;
		}
		// 현재 횟수.
		int nPlayCountAllow = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.eADVENTURE_HARD_PLAY_COUNT);

		// Read from the shared character info again rather than from the kMyCharInfo checked
		// above.
		int nPlayCount		= NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().GetPlayerAdventure_PlayCount( (byte)m_eCurrentAdventureMode, m_CurrentAdventureInfo.questGroupUnique );
		string arg			= string.Empty;

		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref arg, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("603"), "count1", nPlayCountAllow-nPlayCount, "count2", nPlayCountAllow );
		m_lbPlayCount.Text	= arg;

		// Enabled whenever this runs, even when every reset has been used; AdventureResetDlg
		// receives the episode and mode.
		m_btReset.controlIsEnabled = true;

		if( NrTSingleton<AdventureManager>.Instance.IsPlayCountOver(m_eCurrentAdventureMode, m_CurrentAdventureInfo.questGroupUnique, 1 ))
		{
			// Once the play count is over the limit for one more play, a colour code is put in
			// front of the text to mark it.
			m_lbPlayCount.Text	= NrTSingleton<CTextParser>.Instance.GetTextColor("1401") + m_lbPlayCount.Text;
		}

		// 리셋 횟수.

		int nResetMaxCount = NrTSingleton<AdventureManager>.Instance.GetMaxResetCount();
		// With no stored play info for this group, every reset counts as still available.
		int nResetCount = nResetMaxCount;

		GAME.USER_ADVENTURE_PLAY_INFO kPlayInfo = kMyCharInfo.GetPlayerAdventure_PlayInfo( (byte)m_eCurrentAdventureMode, m_CurrentAdventureInfo.questGroupUnique );
		if( null != kPlayInfo )
		{
			nResetCount -= kPlayInfo.ui8ResetCount;
		}
		

		m_btReset.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("476") + " ("+nResetCount+"/"+nResetMaxCount+")";
	}

    /// <summary>
    /// Yes-callback of the warp box that ClickStart shows. It warps using the gate and map saved
    /// there, then closes this dialog, the adventure dialog and any open path-finding dialog.
    /// </summary>
    void MapWarp(object obj)
    {
        NrTSingleton<NkClientLogic>.Instance.SetWarp(true, m_nAutoMoveGateIndex, m_nAutoMoveMapIndex);
		CloseForm(null);
		if( NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ADVENTURE_DLG) != null )
		{
			NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ADVENTURE_DLG).CloseForm(null);
		}
		// 만만의 하나 패스파인딩중이었다...
		if( NrTSingleton<FormsManager>.Instance.IsShow( G_ID.PATH_FIND_DLG) )
		{
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.PATH_FIND_DLG);
		}
    }

    /// <summary>
    /// Saves the friend-auto checkbox as 1 or 0 under the adventure category on each change.
    /// </summary>
    void BattleAutoFriendUse_Click(IUIObject obj)
    {
        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (kMyCharInfo != null)
        {
            kMyCharInfo.SetBattleFriendAuto_Pref(GAME.eBATTLEFRIENDAUTO.ADVENTURE, (m_cbFriend_Auto.IsChecked() ? 1 : 0));
        }
    }

    /// <summary>
    /// Saves the fast-battle checkbox as 1 or 0 under the adventure category.
    /// </summary>
    void BattleFast_Click(IUIObject obj)
    {
        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (kMyCharInfo != null)
        {
            kMyCharInfo.SetBattleFast_Pref(GAME.eBATTLEFRIENDAUTO.ADVENTURE, (m_cbSpeedBattle.IsChecked() ? 1 : 0));
        }
    }

    private int _challengeQuestUnique = -1;

    /// <summary>
    /// Sends the character toward the episode's start point. It hides any UI guide and fires the
    /// button-click event, then needs the local character (ID 1) with a mover and a movable state.
    /// It then works out the target map and path point.
    /// </summary>
    void ClickStart(IUIObject obj)
    {
        if (m_UIGuideProcessor != null)
        {
            m_UIGuideProcessor.HideUIGuide();
        }

        // The event is keyed by this window's G_ID name and the clicked object's name.
        NrTSingleton<EventConditionHandler>.Instance.ButtonClick.Value.Set(((G_ID)WindowID).ToString(), ((GameObject)obj.gameObject).name);
        NrTSingleton<EventConditionHandler>.Instance.ButtonClick.OnTrigger();
        
        NrCharBase kCharMy = NrTSingleton<NkCharManager>.Instance.GetChar(1);
        if (null == kCharMy)
            return;
        if (!NrTSingleton<NkClientLogic>.Instance.IsMovable())
        {
            return;
        }
	#region//AUTOPATH

        // Clears the auto-path data before a new route is computed.
        NrTSingleton<NrAutoPath>.Instance.ResetData();

        Vector3 vPos = Vector3.zero;
        Vector2 vDest = Vector2.zero;
        if (null == kCharMy.m_kCharMove)
        {
            return;
        }
        // With a quest, the target map is its castle, and the giver NPC's position is searched
        // among client NPCs on that map.
        int nQuestMap = 0;
        if (m_CurrentQuest != null)
        {
            nQuestMap = m_CurrentQuest.GetQuestCommon().iCastleUnique;
            
            NrCharKindInfo kChKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfoFromCode(m_CurrentQuest.GetQuestCommon().GiveQuestCharCode);
            if (kChKind != null)
            {
                // 스타트맵의 로컬 NPC 검사
                NrClientNpcPosList kClientList = NrTSingleton<NkQuestManager>.Instance.GetClientNpcPosList(nQuestMap);
                if (kClientList != null)
                {
                    // Only NPCs whose start and end conditions currently allow them are
                    // considered. If several match, the last one in the list sets the path.
                    for (int i = 0; i < kClientList.ClientNpcPosList.Count; i++)
                    {
                        NrClientNpcInfo kClientInfo = kClientList.ClientNpcPosList[i];
                        if (kClientInfo == null)
                            continue;

                        // 조건 만족한 것중에
                        if (false == NrTSingleton<NkQuestManager>.Instance.ClinetNpcCreateCheck(kClientInfo.kStartCon, kClientInfo.kEndCon))
                            continue;

                        // Both the character code and the map must match; an NPC with the right
                        // code on another map is ignored.
                        if (kChKind.GetCode() == kClientInfo.strCharCode && nQuestMap == kClientInfo.i32MapIndex)
                        {
                            NrCharBase kChar = NrTSingleton<NkCharManager>.Instance.GetChar(1);
                            if( kChar != null && kChar.m_kCharMove != null )
                            {
                                vPos = kChar.m_kCharMove.FindFirstPath(nQuestMap, (short)kClientInfo.fFixPosX, (short)kClientInfo.fFixPosY, false);
                                vDest.x = kClientInfo.fFixPosX;
                                vDest.y = kClientInfo.fFixPosY;
                            }
                        }
                    }
                }
                // A zero vector means no client NPC path was found, so the NPC position table is
                // used as the fallback.
                if (vPos == Vector3.zero)
                {
                    NrNpcPos kNpcPos = NrTSingleton<NrNpcPosManager>.Instance.GetNpcPos(kChKind.GetPosKey(), kChKind.GetCharKind(), nQuestMap);
                    if (kNpcPos != null && kCharMy.m_kCharMove != null)
                    {
                        vPos = kCharMy.m_kCharMove.FindFirstPath(kNpcPos.nMapIndex, (short)kNpcPos.kPos.x, (short)kNpcPos.kPos.z, false);
                        vDest.x = kNpcPos.kPos.x;
                        vDest.y = kNpcPos.kPos.z;
                    }
                }
            }
        }
        else
        {
            // Without a quest, the adventure's map and destination are used. If ShowDownLoadUI
            // below returns false, the map still needs downloading and the method stops.
            nQuestMap = m_CurrentAdventureInfo.mapIndex;
            vPos = kCharMy.m_kCharMove.FindFirstPath(nQuestMap, (short)m_CurrentAdventureInfo.destX, (short)m_CurrentAdventureInfo.destY, false);
            vDest.x = m_CurrentAdventureInfo.destX;
            vDest.y = m_CurrentAdventureInfo.destY;
        }
        // 루트 맵의 리소스가 다 다운로드 되었는지 체크 하고 되지 않았으면 다운로드 UI 처리 한다.
        if (false == NrTSingleton<NkClientLogic>.Instance.ShowDownLoadUI(0, nQuestMap))
        {
            return;
        }
	#endregion
        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if( null == kMyCharInfo )
		{
			return;
		}

        // Walking is used only on the same map and outside the battle scene; any other case goes
        // to the warp prompt below.
        int nCurMap = kMyCharInfo.m_kCharMapInfo.MapIndex;
        if (nQuestMap == nCurMap && Scene.CurScene != Scene.Type.BATTLE)
        {
            // The server is asked to path to the first path point only when one was found; a zero
            // vector sends nothing.
            if (vPos != Vector3.zero)
            {
				PROTOCOL.GAME.GS_CHAR_FINDPATH_REQ kPacket = new PROTOCOL.GAME.GS_CHAR_FINDPATH_REQ();
				kPacket.DestPos.x = vPos.x;
				kPacket.DestPos.y = vPos.y;
				kPacket.DestPos.z = vPos.z;
				PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_CHAR_FINDPATH_REQ, kPacket);
				TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "QUEST", "AUTOMOVE", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
            }
            if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.PATH_FIND_DLG))
            {
                NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.PATH_FIND_DLG);
            }
			
			// Both this dialog and the adventure dialog close once the walk starts.
			CloseForm(null);
			NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ADVENTURE_DLG).CloseForm(null);
        }
        else
        {
            // An empty map name skips the prompt, so a map without a name gets no warp and no
            // auto-move state.
            string mapName = NrTSingleton<MapManager>.Instance.GetMapName(nQuestMap);
            if (mapName != string.Empty)
            {
                MsgBoxUI kMsgBox = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
                if (kMsgBox == null)
                    return;

                System.Collections.ICollection gateInfo = NrTSingleton<NrBaseTableManager>.Instance.GetGateInfo_Col();
                if (gateInfo == null)
                    return;
                int nGateIndex = 0;

                // If several gates lead to the target map, the last one found wins; with none the
                // gate index stays 0.
                foreach (GATE_INFO info in gateInfo)
                {
                    if (nQuestMap == info.DST_MAP_IDX)
                    {
                        nGateIndex = info.GATE_IDX;
                    }
                }
                string Msg = string.Empty;
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref Msg, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("4"), "mapname", mapName);

                kMsgBox.SetMsg(new YesDelegate(this.MapWarp), nGateIndex, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("3"), Msg, eMsgType.MB_OK_CANCEL, 2);
                kMsgBox.SetButtonOKText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("109"));
                kMsgBox.SetButtonCancelText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("11"));

                // Saved here so MapWarp can use them, and handed to the quest manager with the
                // destination so auto-move can continue after the warp.
                m_nAutoMoveMapIndex     = nQuestMap;
                m_nAutoMoveGateIndex    = nGateIndex;
                 
                NrTSingleton<NkQuestManager>.Instance.AutoMoveMapIndex = m_nAutoMoveMapIndex;
                NrTSingleton<NkQuestManager>.Instance.AutoMove = true;
                NrTSingleton<NkQuestManager>.Instance.AutoMoveDestPos = vDest;                
            }
        }
        // Reached on both the walk and warp branches; the early returns above skip it.
        HideTouch(true);
    }

	/// <summary>
	/// Requests one auto battle. IsCanBattle vets the info first. With fast battle ticked, the same
	/// values go into the shared RoomInfo with force-close off, and the auto-sell box opens instead
	/// of a direct request.
	/// </summary>
	void OnClickAutoBattle(IUIObject _Obj)
	{
		ADVENTURE_ROOM_INFO kInfo		= new ADVENTURE_ROOM_INFO();
		kInfo.eBattleType				= eADVENTURE_BATTLE_TYPE.eBATTLE_TYPE_AUTO;
		kInfo.i32QuestUnique			= m_CurrentAdventureInfo.questGroupUnique;	// Group ID
		kInfo.i32BattleCount			= 1;
		kInfo.bIsSpeedBattle			= m_cbSpeedBattle.IsChecked();
		kInfo.bIsFriendBattle			= m_cbFriend_Auto.IsChecked();
		kInfo.ui8Difficulty				= (byte)m_eCurrentAdventureMode;

		if( false == NrTSingleton<AdventureManager>.Instance.IsCanBattle(kInfo) ) return;

		if( m_cbSpeedBattle.IsChecked() )
		{
			//전투속도 업.
			NrTSingleton<AdventureManager>.Instance.RoomInfo.eBattleType		= eADVENTURE_BATTLE_TYPE.eBATTLE_TYPE_AUTO;
			NrTSingleton<AdventureManager>.Instance.RoomInfo.i32BattleCount		= 1;
			NrTSingleton<AdventureManager>.Instance.RoomInfo.i32QuestUnique		= m_CurrentAdventureInfo.questGroupUnique;
			NrTSingleton<AdventureManager>.Instance.RoomInfo.bIsSpeedBattle		= m_cbSpeedBattle.IsChecked();
			NrTSingleton<AdventureManager>.Instance.RoomInfo.bIsFriendBattle	= m_cbFriend_Auto.IsChecked();
			NrTSingleton<AdventureManager>.Instance.RoomInfo.bIsForceClose		= false;
			NrTSingleton<AdventureManager>.Instance.RoomInfo.ui8Difficulty		= (byte)m_eCurrentAdventureMode;

			LoadAutoSell();
		}
		else
		{
			NrTSingleton<AdventureManager>.Instance.RequestAdventureBattle(kInfo);
		}
	}

	/// <summary>
	/// Single battle with a count of 1. On the fast-battle path RoomInfo's friend flag is set to
	/// false whatever the checkbox says.
	/// </summary>
	void OnClickOneBattle(IUIObject _Obj)
	{
		ADVENTURE_ROOM_INFO kInfo		= new ADVENTURE_ROOM_INFO();
		kInfo.eBattleType				= eADVENTURE_BATTLE_TYPE.eBATTLE_TYPE_ONE;
		kInfo.i32QuestUnique			= m_CurrentAdventureInfo.questGroupUnique;	// Group ID
		kInfo.i32BattleCount			= 1; // 싱글 임으로 그냥 1
		kInfo.bIsSpeedBattle			= m_cbSpeedBattle.IsChecked();
		kInfo.ui8Difficulty				= (byte)m_eCurrentAdventureMode;

		if( false == NrTSingleton<AdventureManager>.Instance.IsCanBattle(kInfo) ) return;

		if( m_cbSpeedBattle.IsChecked() )
		{
			//전투속도 업.
			NrTSingleton<AdventureManager>.Instance.RoomInfo.eBattleType		= eADVENTURE_BATTLE_TYPE.eBATTLE_TYPE_ONE;
			NrTSingleton<AdventureManager>.Instance.RoomInfo.i32QuestUnique		= m_CurrentAdventureInfo.questGroupUnique;	// Group ID
			NrTSingleton<AdventureManager>.Instance.RoomInfo.i32BattleCount		= 1; // 싱글 임으로 그냥 1
			NrTSingleton<AdventureManager>.Instance.RoomInfo.bIsSpeedBattle		= m_cbSpeedBattle.IsChecked();
			NrTSingleton<AdventureManager>.Instance.RoomInfo.bIsForceClose		= false;
			NrTSingleton<AdventureManager>.Instance.RoomInfo.bIsFriendBattle	= false;
			NrTSingleton<AdventureManager>.Instance.RoomInfo.ui8Difficulty		= (byte)m_eCurrentAdventureMode;

			LoadAutoSell();
		}
		else
		{
			NrTSingleton<AdventureManager>.Instance.RequestAdventureBattle(kInfo);
		}
	}

	/// <summary>
	/// Repeat battle with the largest count the player can pay for. The count is current morale
	/// divided by the episode's morale cost, for example 25 / 10 = 2. It returns quietly when
	/// morale or cost is zero or less.
	/// </summary>
	void OnClickRepeatBattle(IUIObject _Obj)
	{
		// 사전 체크
		NrMyCharInfo kMyChar = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if( null == kMyChar )
		{
			return;
		}

		// 현재 모랄체력
		int nCurrentPoint			= kMyChar.Adventure_RepeatPoint;
		// Zero or negative morale returns with no message; the message below is shown only when
		// morale is positive but below the cost.
		if( 0 >= nCurrentPoint )
		{
			return;
		}

		ADVENTURE_INFO adventure	= NrTSingleton<AdventureManager>.Instance.GetAdventureInfo(m_eCurrentAdventureMode, m_CurrentAdventureInfo.questGroupUnique);
		if( null == adventure )
		{
			return;
		}

		if( 0 >= adventure.i32NeedMoreale )
		{
			return;
		}

		// 체력 / 필요 체력
		int nMaxNum	= nCurrentPoint / adventure.i32NeedMoreale;
		// Integer division already gives 0 when morale is below the cost, for example 7 / 10.
		if( 0 >= nMaxNum )
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1146")/*체력이 부족합니다.*/, SYSTEM_MESSAGE_TYPE.QUEST_ERROR_MESSAGE);
			return;
		}
		
		// In hard mode the repeat count is also capped by the remaining hard plays, clamped at 0
		// (e.g. 5 allowed, 2 played = 3). The smaller of that and the morale-based count above
		// is used.
		if( GAME.eADVENTURE_MODE.HARD == m_eCurrentAdventureMode )
		{
			// Both start at 0 so a negative result is clamped by Math.Max below.
			int nAvailableNum = 0, nMaxPlayCount = 0;

			nMaxPlayCount		= COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.eADVENTURE_HARD_PLAY_COUNT);
			nAvailableNum		= nMaxPlayCount - kMyChar.GetPlayerAdventure_PlayCount( (byte)m_eCurrentAdventureMode, m_CurrentAdventureInfo.questGroupUnique );
			nAvailableNum		= Math.Max(0, nAvailableNum);

			nMaxNum = Math.Min(nMaxNum, nAvailableNum);
		}

		// 최대 반복 횟수
		if( 0 >= nMaxNum )
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1177"), SYSTEM_MESSAGE_TYPE.QUEST_ERROR_MESSAGE);
			return;
		}

		// Only built once the count is known to be at least 1.
		ADVENTURE_ROOM_INFO kInfo		= new ADVENTURE_ROOM_INFO();
		kInfo.eBattleType				= eADVENTURE_BATTLE_TYPE.eBATTLE_TYPE_REPEAT;
		kInfo.i32QuestUnique			= m_CurrentAdventureInfo.questGroupUnique;	// Group ID
		kInfo.i32BattleCount			= nMaxNum;
		kInfo.bIsSpeedBattle			= m_cbSpeedBattle.IsChecked();
		kInfo.bIsFriendBattle			= m_cbFriend_Auto.IsChecked();
		kInfo.ui8Difficulty				= (byte)m_eCurrentAdventureMode;

		if( false == NrTSingleton<AdventureManager>.Instance.IsCanBattle(kInfo) ) return;

		// Same fast-battle split as the single and auto handlers, but carrying the computed repeat
		// count.
		if( m_cbSpeedBattle.IsChecked() )
		{
			//전투속도 업.
			NrTSingleton<AdventureManager>.Instance.RoomInfo.eBattleType		= eADVENTURE_BATTLE_TYPE.eBATTLE_TYPE_REPEAT;
			NrTSingleton<AdventureManager>.Instance.RoomInfo.i32BattleCount		= nMaxNum;
			NrTSingleton<AdventureManager>.Instance.RoomInfo.i32QuestUnique		= m_CurrentAdventureInfo.questGroupUnique;
			NrTSingleton<AdventureManager>.Instance.RoomInfo.bIsSpeedBattle		= m_cbSpeedBattle.IsChecked();
			NrTSingleton<AdventureManager>.Instance.RoomInfo.bIsFriendBattle	= m_cbFriend_Auto.IsChecked();
			NrTSingleton<AdventureManager>.Instance.RoomInfo.bIsForceClose		= false;
			NrTSingleton<AdventureManager>.Instance.RoomInfo.ui8Difficulty		= (byte)m_eCurrentAdventureMode;
			LoadAutoSell();
		}
		else
		{
			NrTSingleton<AdventureManager>.Instance.RequestAdventureBattle(kInfo);
		}
	}

	/// <summary>
	/// Sweep does not fight here. After IsCanBattle passes it opens the sweep dialog, reusing one
	/// already loaded, and passes the mode and group.
	/// </summary>
	void OnClickSweepBattle(IUIObject _Obj)
	{
		ADVENTURE_ROOM_INFO kInfo		= new ADVENTURE_ROOM_INFO();
		kInfo.eBattleType				= eADVENTURE_BATTLE_TYPE.eBATTLE_TYPE_SWEEP;
		kInfo.i32QuestUnique			= m_CurrentAdventureInfo.questGroupUnique;	// Group ID
		kInfo.i32BattleCount			= 1; // 싱글 임으로 그냥 1
		kInfo.ui8Difficulty				= (byte)m_eCurrentAdventureMode;

		if( false == NrTSingleton<AdventureManager>.Instance.IsCanBattle(kInfo) ) return;

		AdventureSweepDlg Dlg			= (NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ADVENTURE_SWEEP_DLG) as AdventureSweepDlg);
        if (Dlg == null)
            Dlg = (NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ADVENTURE_SWEEP_DLG) as AdventureSweepDlg);

        if (Dlg == null)
            return;

		Dlg.Initialize(m_eCurrentAdventureMode, m_CurrentAdventureInfo.questGroupUnique);
	}
	
	/// <summary>
	/// Toggles the two help backgrounds and the help label together, using the first background's
	/// visibility as the state.
	/// </summary>
	void OnClickSpeedHelp(IUIObject _Obj)
	{
		if (!m_dtInfoBG01.Visible)
        {
            m_dtInfoBG01.Visible = true;
            m_dtInfoBG02.Visible = true;
            m_lSpeedHelp.Visible = true;
        }
		else
        {
            m_dtInfoBG01.Visible = false;
            m_dtInfoBG02.Visible = false;
            m_lSpeedHelp.Visible = false;
        }
	}
	
    /// <summary>
    /// Opens the auto-sell box in adventure mode unless it is already loaded, so repeated clicks do
    /// not reconfigure an open box.
    /// </summary>
    void LoadAutoSell()
    {
        MsgBoxAutoSellUI dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MSGBOX_AUTO_SELL) as MsgBoxAutoSellUI;
		if( dlg != null )
		{
			return;	
		}
        dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_AUTO_SELL) as MsgBoxAutoSellUI;
        dlg.SetLoadData(true, true, false, MsgBoxAutoSellUI.eMODE.ADVENTURE, false );
    }

    /// <summary>
    /// count is the number of earned stars. -1 hides all six images, 0 shows only the three
    /// backgrounds, and 2 shows the backgrounds plus the first two stars. Nothing happens when no
    /// episode is set.
    /// </summary>
    void ViewStarReward(int index, int count)
    {
        if (m_CurrentAdventureInfo == null)
            return;

        m_dtStar1.Visible = (count > 0) ? true : false;
        m_dtStar2.Visible = (count > 1) ? true : false;
        m_dtStar3.Visible = (count > 2) ? true : false;
         
        m_dtStarBG1.Visible = (count >= 0) ? true : false;
        m_dtStarBG2.Visible = (count >= 0) ? true : false;
        m_dtStarBG3.Visible = (count >= 0) ? true : false;
    }
    
    /// <summary>
    /// Opens the item tooltip for the GAME.ITEM stored in the clicked control's Data, as set for
    /// column 2 of each reward row.
    /// </summary>
    void ClickItemToolTip(IUIObject item)
    {
        if (null == item || null == item.Data)
            return;
		
		GAME.ITEM temp = (GAME.ITEM)item.Data;
        ItemTooltipDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
        dlg.Set_Tooltip((G_ID)WindowID, temp, null, false);
    }

	/// <summary>
	/// Opens the reset dialog for this episode in hard mode, but only when that dialog is not
	/// already loaded.
	/// </summary>
	void OnClickReset( IUIObject _Obj )
	{
		if( GAME.eADVENTURE_MODE.HARD != m_eCurrentAdventureMode )
		{
			return;
		}
		
		if( null == NrTSingleton<FormsManager>.Instance.GetForm( G_ID.ADVENTURE_RESET_DLG) )
		{
			AdventureResetDlg Dlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.ADVENTURE_RESET_DLG ) as AdventureResetDlg;
	        if (Dlg == null)
	            return;
			
			Dlg.SetData(m_eCurrentAdventureMode, m_CurrentAdventureInfo.questGroupUnique);
			
			return;
		}
	}

	/// <summary>
	/// Moves to the previous or next episode in the current mode, going by the sign of the button's
	/// Data. When the episode is on another page of the adventure dialog, that dialog is reopened
	/// on that page first.
	/// </summary>
	void OnClickMoveEpisode( IUIObject _Obj )
	{
		Button btButton = _Obj as Button;
		if( null == btButton )
		{
			return;
		}
		int nDirection	= (int)btButton.Data;
		if( 0 == nDirection )
		{
			return;
		}

		ADVENTURE_INFO kAdventureInfo	= null;
		// Negative means previous and positive means next; no neighbour in that direction ends the
		// click.
		if( 0 > nDirection )
		{
			kAdventureInfo	= NrTSingleton<AdventureManager>.Instance.GetPrevAdventureInfo(m_eCurrentAdventureMode, m_CurrentAdventureInfo.questGroupUnique);
		}
		else
		{
			kAdventureInfo	= NrTSingleton<AdventureManager>.Instance.GetNextAdventureInfo(m_eCurrentAdventureMode, m_CurrentAdventureInfo.questGroupUnique);
		}

		if( null == kAdventureInfo )
		{
			return;
		}

		// Adventure 창 현재 페이지가 다른 페이지 면 변경한다.
		AdventureDlg Dlg					= NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ADVENTURE_DLG) as AdventureDlg;
		// The adventure dialog must be open, since its current quest is passed to the new episode.
		if( null == Dlg )
		{
			return;
		}

		// Page index of the target episode, compared with the adventure dialog's stored static
		// page.
		int nPageToMove = NrTSingleton<NkAdventureManager>.Instance.GetAdventureIndexFromQuestUnique(kAdventureInfo.i32QuestUnique);
		// For a different page the adventure dialog is closed and reloaded on the new page, and
		// this dialog closes too.
		if( nPageToMove != AdventureDlg.GetAdventurePage() )
		{
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ADVENTURE_DLG);
			AdventureDlg.SetAdventurePage(nPageToMove);
			
			Dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ADVENTURE_DLG ) as AdventureDlg;
			if( null == Dlg )
			{
				return;
			}

			Dlg.DrawAdventure();

			// 페이지 변경으로 창을 리로드 하므로 창 닫음
			this.Close();
		}

		// Looked up from the page index even when the page did not change.
		Adventure kAdventure	= NrTSingleton<NkAdventureManager>.Instance.GetAdventureFromIndex(nPageToMove);
		if( null == kAdventure )
		{
			return;
		}

		Adventure.AdventureInfo kInfo	= kAdventure.GetAdventureInfoByUnqiue(kAdventureInfo.i32QuestUnique);
		if( null == kInfo )
		{
			return;
		}
		
		// Loading this dialog's form ID again gives the dialog that displays the target episode,
		// filled with the adventure dialog's current quest and this dialog's mode.
		NewEpisodeCheckDlg kChk = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.NEW_EPISODE_CHECK_DLG) as NewEpisodeCheckDlg;
		if(null!=kChk)
		{
			kChk.SetNewEpisode( kInfo, Dlg.GetCurrentQuest(), m_eCurrentAdventureMode );
		}
	}

	/// <summary>
	/// Always deactivates the touch marker. With closeUI true it also flags every registered guide
	/// form to close and drops the marker reference, so the next ShowUIGuideFix creates a new one.
	/// </summary>
	void HideTouch(bool closeUI)
	{
		if( null != _Touch && _Touch.gameObject != null )
			_Touch.gameObject.SetActive(false);

		// false keeps the marker object and the guide forms as they are.
		if( false == closeUI )
			return;

		if (guideWinIDList == null) return;
		foreach (int guideWinID in guideWinIDList)
		{
			UI_UIGuide kGuideDlg = NrTSingleton<FormsManager>.Instance.GetForm((G_ID)guideWinID) as UI_UIGuide;
			if (kGuideDlg == null)
				continue;

			kGuideDlg.CloseUI = true;
		}

		_Touch = null;
	}

	private UIButton _Touch;

	/// <summary>
	/// Same as ShowUIGuideFix with no position offset.
	/// </summary>
	public void ShowUIGuide(string param1, string param2, int winID)
	{
		ShowUIGuideFix(param1, param2, winID, string.Empty);
	}

	/// <summary>
	/// Places a touch marker on a named control. param1 must be four comma-separated parts: control
	/// name, anchor number, X rotation and Y rotation. An optional param3 "x,y" is an offset
	/// subtracted from the control's position. For example, param1 "BT_Battle,0,0,0" puts an
	/// unrotated marker on the battle button.
	/// </summary>
	public void ShowUIGuideFix(string param1, string param2, int winID, string param3)
	{
		if (string.IsNullOrEmpty(param1))
			return;

		// The window ID is recorded before param1 is checked, so HideTouch also closes guides
		// whose marker failed to appear.
		if (guideWinIDList != null && !guideWinIDList.Contains(winID))
			guideWinIDList.Add(winID);

		// Any count other than four parts returns with no marker shown.
		string[] strs = param1.Split(',');
		if (strs == null || strs.Length != 4)
			return;

		IUIObject targetControl = GetControl(strs[0]);
		if (targetControl == null)
			return;

		// One marker object is reused across calls until HideTouch(true) clears it.
		if (_Touch == null)
			_Touch = UICreateControl.Button("touch", "Main_I_Touch01", 196, 154);

		if (_Touch == null)
			return;

		// int.Parse and float.Parse below throw on non-numeric parts; the format is not checked
		// before parsing.
		int anchor = int.Parse(strs[1]);
		_Touch.SetAnchor((SpriteRoot.ANCHOR_METHOD)anchor);
		_Touch.PlayAni(true);
		_Touch.gameObject.SetActive(true);
		_Touch.gameObject.transform.parent = targetControl.gameObject.transform;

		// Both offsets stay 0 when param3 is empty.
		float paramX = 0f;
		float paramY = 0f;
		if (!string.IsNullOrEmpty(param3))
		{
			string[] pos = param3.Split(',');
			paramX = float.Parse(pos[0]);
			paramY = float.Parse(pos[1]);
		}

		// Moved 3 units toward negative Z from the target so it draws in front of the control it
		// marks.
		_Touch.transform.position = new Vector3(targetControl.transform.position.x - paramX, targetControl.transform.position.y - paramY, targetControl.transform.position.z - 3f);

		// Only X and Y rotations are set; the marker's current Z rotation is kept.
		float degreeX = float.Parse(strs[2]);
		float degreeY = float.Parse(strs[3]);
		_Touch.transform.eulerAngles = new Vector3(degreeX, degreeY, _Touch.transform.eulerAngles.z);

		// FormData 자동 추가시 붙는 Box Collider 제거
		BoxCollider boxCollider = _Touch.gameObject.GetComponent<BoxCollider>();
		if (null != boxCollider)
		{
			GameObject.Destroy(boxCollider);
		}
	}
}

/*
 * Shows the outcome of an adventure battle and, after a win, a four-card special reward pick
 * before the result screen. ReceiveBattleResult reads the server packet and stores stars, gold,
 * soldiers, items and a copy of the room info. On a win it goes through InitializeSpecialReward,
 * the card-deck bundle callback, RequestSelectSpecialReward, ReceiveSpecialRewardData,
 * SetSpecialReward and the reveal bundle callback, then OnClickSpecialRewardExit; on a loss it
 * goes straight to SetBattleResult. Update polls several timestamp fields, where float.MaxValue
 * means disarmed, to drive auto-select, request retry, auto-exit and the stage-clear timeout. It
 * also moves the layers from result-load to stage-close, where LoadRepeatForm may chain into the
 * next repeat battle.
 */
using UnityEngine;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using Teldetec.Framework.Stage;
using GAME;
using UnityForms;

public class Battle_Adventure_ResultDlg : Form
{
    /// <summary>
    /// Update polls this while the dialog is in the result-load layer; once it reads true, the
    /// dialog switches to the stage-close layer.
    /// </summary>
    public bool IsSceneChange { get { return m_bIsSceneChange; } set { m_bIsSceneChange = true; } }
    /// <summary>
    /// Once this is true and the result delay in Update has expired, Update asks the client logic
    /// to clear the middle stage and arms a 20-second timeout.
    /// </summary>
    public bool IsReceiveBattleClose { get { return m_bIsReceiveBattleClose; } set { m_bIsReceiveBattleClose = value; } }

    /// <summary>
    /// Closes the system message UI first, then loads the repeat-result layout into this form.
    /// ChangeSceneDestory is false, so the dialog outlives a scene change; the scene change is what
    /// later moves it to the stage-close layer. Dragging is off and the depth is pinned just under
    /// the direct UI depth.
    /// </summary>
    public override void InitializeComponent()
    {
        Main_UI_SystemMessage.CloseUI();

        Form form = this as Form;
        form.TopMost = true;
        form.Scale = false;

        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Battle/RESULT/DLG_Battle_NewResult_AdventureRepeat", G_ID.BATTLE_ADVENTURE_NESULT_REPEATE_DLG, false);

        ShowSceneType = FormsManager.FORM_TYPE_MAIN;
        ChangeSceneDestory = false;

        Draggable = false;

        DonotDepthChange(UIPanelManager.DIRECT_UI_DEPTH - 4);
    }

    /// <summary>
    /// One entry per star, sized by ConstData.i32MaxStarCount (3); index i is bound to the layout
    /// control for star i+1 in SetComponent.
    /// </summary>
    UnityForms.DrawTexture[] m_arrStar = new UnityForms.DrawTexture[(int)ConstData.i32MaxStarCount];
    UnityForms.DrawTexture[] m_arrStarBG = new UnityForms.DrawTexture[(int)ConstData.i32MaxStarCount];

    UnityForms.DrawTexture m_dtBackground = null;
    UnityForms.DrawTexture m_dtBattleLock = null;
    UnityForms.DrawTexture m_dtBattleResult = null;

    UnityForms.ListBox m_lsbAcquiredItem = null;
    UnityForms.NewListBox m_nlbSoldierExp = null;

    UnityForms.Label m_lbClose = null;
    UnityForms.Label m_lbLoading = null;

    UnityForms.Label m_lbTotalExp = null;
    UnityForms.Label m_lbExpExplain = null;

    UnityForms.Label m_lbSpecialRewardNotify = null;
    UnityForms.Label m_lbSpecialRewardExplain = null;

    /// <summary>
    /// One label per reward card, created in code in SetComponent and later reparented under the
    /// card objects of the instantiated reward effects.
    /// </summary>
    UnityForms.Label[] m_lbSpecialRewardCount = null;
    UnityForms.Label[] m_lbSpecialRewardItemCount = null;

    UnityForms.Button m_btClose = null;
    UnityForms.Button m_btNextBattle = null;
    UnityForms.Button m_btPrevBattle = null;
    UnityForms.Button m_btRepeatBattle = null;
    UnityForms.Button m_btSpecialRewardButton = null;

    UnityForms.Toolbar m_tbSoldierExp = null;

    GameObject m_objStar = null;

    GameObject m_objSpecialReward = null;
    GameObject m_objSpecialRewardItem = null;

    /// <summary>
    /// Copy of AdventureManager.RoomInfo taken in ReceiveBattleResult; Update, the button handlers
    /// and LoadRepeatForm all read it, so they rely on a result packet having been received first.
    /// </summary>
    ADVENTURE_ROOM_INFO m_RoomInfo = null;

    /// <summary>
    /// Stays MODE_MAX until ReceiveBattleResult sets it from the packet's difficulty; it selects
    /// hard-mode star art and the special reward table.
    /// </summary>
    eADVENTURE_MODE m_eAdventureMode = eADVENTURE_MODE.MODE_MAX;
    eLAYER_SHOW_MODE m_eLayerShowMode = eLAYER_SHOW_MODE.eLAYER_SHOW_BATTLE_NONE;
    eSOLDIER_VIEW_TYPE m_eSoldierViewType = eSOLDIER_VIEW_TYPE.eSOLDIER_VIEW_LEVEL_EXP;

    List<GS_BATTLE_RESULT_ITEM> m_lstAcquiredItem = new List<GS_BATTLE_RESULT_ITEM>();

    Dictionary<long, GS_BATTLE_NEWRESULT_SOLDIER_EX> m_dicSoldierData = new Dictionary<long, GS_BATTLE_NEWRESULT_SOLDIER_EX>();

    /// <summary>
    /// Four indices copied from the result packet; GetSpecialReward uses them, together with the
    /// mode and reward unique, to look up the reward set shown on the cards.
    /// </summary>
    byte[] m_arrSpecialRewardIndex = new byte[4];

    /// <summary>
    /// Zero makes RequestSelectSpecialReward a no-op; set from the result packet and overwritten by
    /// the reward ack.
    /// </summary>
    int m_i32SpecialRewardUnique = 0;
    /// <summary>
    /// Index of the product the server actually granted, taken from the reward ack; -1 until then,
    /// and SetSpecialReward treats an index outside 0..3 as an error.
    /// </summary>
    int m_i32SpecialRewardReceiveIndex = -1;
    /// <summary>
    /// Card the player picked, or -1 if none yet. OnClickSpecialRewardExit returns early while it
    /// is negative, and ShuffleSpecialRewardItem places the granted product at this slot.
    /// </summary>
    int m_i32SpecialRewardSelectIndex = -1;
    int m_i32RewardGold = 0;
    int m_i32SpecialRewardGold = 0;
    byte m_i32StarCount = 0;

    /// <summary>
    /// Each of these timers holds an absolute Time.realtimeSinceStartup deadline that Update
    /// compares against; float.MaxValue keeps it from ever firing.
    /// </summary>
    float m_fBattleResultDelayTime = float.MaxValue;
    float m_fSpecialRewardRequestTime = float.MaxValue;
    float m_fSpecialRewardAutoExitTime = float.MaxValue;
    float m_fSpecialRewardAutoSelectTime = float.MaxValue;

    bool m_bIsVipBonus = false;
    bool m_bIsBattleWin = false;
    /// <summary>
    /// True only when this result's star count beats the stars already recorded for the quest. The
    /// animated star bundle is then loaded and the static star textures are made transparent so
    /// they do not overlap it.
    /// </summary>
    bool m_bOnStarEffect = false;
    bool m_bIsSceneChange = false;
    /// <summary>
    /// Marks that the clear-middle-stage request has been sent, so the next expiry of the result
    /// delay is treated as a timeout and forces SetFailedBattleOpen.
    /// </summary>
    bool m_bIsClearMiddleStage = false;
    bool m_bIsReceiveBattleClose = false;
    /// <summary>
    /// Set by the first reward ack; it blocks duplicate acks in ReceiveSpecialRewardData and stops
    /// the request retry in Update.
    /// </summary>
    bool m_bIsReceiveSpecialReward = false;

    /// <summary>
    /// Layer numbers are the indices passed to SetShowLayer; times are in seconds and are added to
    /// Time.realtimeSinceStartup.
    /// </summary>
    private class ConstData
    {
        public const int i32QuestLoadFali = 0;
        /// <summary>
        /// Column offset for the right-hand soldier in a two-soldier list row: the left soldier's
        /// portrait goes to column 1 and the right one's to column 10.
        /// </summary>
        public const int i32SoldierItemIndexGap = 9;
        public const int i32BackgroundLayer = 5;
        public const int i32BattleSelectLayer = 3;
        public const int i32SpecialRewardLayer = 2;
        public const int i32MaxStarCount = 3;
        public const int i32MaxSpecialRewardCount = 4;
        public const float fMaxDefeatDelayTime = 4.0f;
        public const float fMaxEffectLoadFailDelayTime = 5.0f;
        public const float fMaxSpecialRewardRequestTime = 3.0f;
        public const float fMaxSpecialRewardAutoExitTime = 2.0f;
        public const float fMaxClearMiddleStageDelayTime = 20.0f;
        public const float fMaxSpecialRewardAutoSelectTime = 1.0f;
    }

    /// <summary>
    /// Holds the first packet received for a soldier, plus experience from later packets for the
    /// same soldier id, which ReceiveSoldier accumulates as special reward experience.
    /// </summary>
    private class GS_BATTLE_NEWRESULT_SOLDIER_EX
    {
        public GS_BATTLE_NEWRESULT_SOLDIER SoldierData = null;
        public int i32SpecialRewardLevelExp = 0;
        public int i32SpecialRewardEvolutionExp = 0;
    }

    enum eLAYER_SHOW_MODE
    {
        eLAYER_SHOW_BATTLE_NONE,
        eLAYER_SHOW_SPECIAL_REWARD,
        eLAYER_SHOW_BATTLE_STAGE_CLOSE,
        eLAYER_SHOW_BATTLE_RESULT_LOAD,
    };

    enum eSOLDIER_VIEW_TYPE
    {
        eSOLDIER_VIEW_LEVEL_EXP,
        eSOLDIER_VIEW_EVOLUTION_EXP,
    };

    /// <summary>
    /// A soldier at an even position creates a new list row; one at an odd position reuses the
    /// previous row and fills its right half.
    /// </summary>
    enum eSOLDIER_CREATE_TYPE
    {
        eSOLDIER_CREATE_CREATE,
        eSOLDIER_CREATE_REUSE,
    };

    /// <summary>
    /// Binds fields to layout controls by name, so it must run after InitializeComponent has loaded
    /// the layout. It also sets up the item list columns and the experience tabs, and creates the
    /// reward card labels.
    /// </summary>
    public override void SetComponent()
    {
        // Names are zero-padded from 1: i = 0 binds "DT_Star01" and "DT_Star_BG01".
        for (int i = 0; i < ConstData.i32MaxStarCount; ++i)
        {
            m_arrStar[i] = new DrawTexture();
            m_arrStar[i] = GetControl(string.Format("DT_Star{0:D2}", i + 1)) as DrawTexture;
            m_arrStarBG[i] = new DrawTexture();
            m_arrStarBG[i] = GetControl(string.Format("DT_Star_BG{0:D2}", i + 1)) as DrawTexture;
        }

        m_dtBackground = GetControl("DrawTexture_BG") as DrawTexture;
        m_dtBattleLock = GetControl("DT_Lock") as DrawTexture;
        m_dtBattleResult = GetControl("DrawTexture_DrawTexture1_C") as DrawTexture;
        // Centres the 525-pixel-wide result banner: x = width / 2 - 262, so on a 1280-wide camera
        // it starts at 378.
        m_dtBattleResult.SetLocation(GUICamera.width / 2f - 262f, 0);
        m_dtBattleResult.SetSize(525f, 144f);

        m_nlbSoldierExp = GetControl("NewListBox_SolGetEXP") as NewListBox;

        // Six columns per row. Columns 0 to 2 are the background, the frame and the icon;
        // InsertAcquiredGold and InsertAcquiredItem put the name or gold text in column 3 and the
        // item count in column 5.
        m_lsbAcquiredItem = GetControl("ListBox_RootItemList") as ListBox;
        m_lsbAcquiredItem.Reserve = false;
        m_lsbAcquiredItem.UseColumnRect = true;
        m_lsbAcquiredItem.ColumnNum = 6;
        m_lsbAcquiredItem.LineHeight = 100f;
        m_lsbAcquiredItem.itemSpacing = 2f;
        m_lsbAcquiredItem.SetColumnRect(0, 0, 0, 530, 100);
        m_lsbAcquiredItem.SetColumnRect(1, 13, 13, 74, 74);
        m_lsbAcquiredItem.SetColumnRect(2, 20, 20, 60, 60);
        m_lsbAcquiredItem.SetColumnRect(3, 101, 17, 300, 30, SpriteText.Anchor_Pos.Middle_Left, 28f);
        m_lsbAcquiredItem.SetColumnRect(4, 101, 53, 300, 30, SpriteText.Anchor_Pos.Middle_Left, 28f);
        m_lsbAcquiredItem.SetColumnRect(5, 423, 32, 150, 36, SpriteText.Anchor_Pos.Middle_Left, 32f);

        m_btClose = GetControl("Button_ok") as Button;
        m_btNextBattle = GetControl("Button_up") as Button;
        m_btPrevBattle = GetControl("Button_down") as Button;
        m_btRepeatBattle = GetControl("Button_repeat") as Button;
        m_btSpecialRewardButton = GetControl("Button_ok2") as Button;

        m_btClose.AddValueChangedDelegate(OnClickClose);
        m_btNextBattle.AddValueChangedDelegate(OnClickNextBattle);
        m_btPrevBattle.AddValueChangedDelegate(OnClickPrevBattle);
        m_btRepeatBattle.AddValueChangedDelegate(OnClickRepeatBattle);
        m_btSpecialRewardButton.AddValueChangedDelegate(OnClickSpecialRewardExit);

        m_lbClose = GetControl("Label_close") as Label;
        m_lbLoading = GetControl("Label_Loading") as Label;

        m_lbTotalExp = GetControl("Label_GetEXPNUM") as Label;
        m_lbExpExplain = GetControl("Label_GetEXP") as Label;

        m_lbSpecialRewardNotify = GetControl("Label_Notify") as Label;
        m_lbSpecialRewardExplain = GetControl("Label_RewardExplain") as Label;

        // Each tab's Data carries its view type, which OnClickExpTab reads back to rebuild the
        // soldier list.
        m_tbSoldierExp = GetControl("ToolBar_EXP") as Toolbar;
        m_tbSoldierExp.Visible = false;
        m_tbSoldierExp.Control_Tab[0].Data = eSOLDIER_VIEW_TYPE.eSOLDIER_VIEW_LEVEL_EXP;
        m_tbSoldierExp.Control_Tab[1].Data = eSOLDIER_VIEW_TYPE.eSOLDIER_VIEW_EVOLUTION_EXP;
        m_tbSoldierExp.Control_Tab[0].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("232");
        m_tbSoldierExp.Control_Tab[1].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("440");
        m_tbSoldierExp.Control_Tab[0].ButtonClick += OnClickExpTab;
        m_tbSoldierExp.Control_Tab[1].ButtonClick += OnClickExpTab;

        NkUtil.SetAllChildLayer(m_tbSoldierExp.gameObject, GUICamera.UILayer);

        // These labels are not in the layout. They start hidden and are only shown once a bundle
        // callback parents them to a card.
        m_lbSpecialRewardCount = new Label[ConstData.i32MaxSpecialRewardCount];
        m_lbSpecialRewardItemCount = new Label[ConstData.i32MaxSpecialRewardCount];

        for (int i = 0; i < m_lbSpecialRewardCount.Length; ++i)
        {
            string strName = string.Format("ItemName{0}", i + 1);

            m_lbSpecialRewardCount[i] = UICreateControl.Label(strName, strName, false, 257f, 28f, SpriteText.Font_Effect.Stroke, SpriteText.Anchor_Pos.Upper_Center,
                SpriteText.Alignment_Type.LEFT, Color.white, false, false);

            m_lbSpecialRewardCount[i].Visible = false;

            strName = string.Format("ItemNameGet{0}", i + 1);

            m_lbSpecialRewardItemCount[i] = UICreateControl.Label(strName, strName, false, 257f, 28f, SpriteText.Font_Effect.Stroke, SpriteText.Anchor_Pos.Upper_Center,
                SpriteText.Alignment_Type.LEFT, Color.white, false, false);

            m_lbSpecialRewardItemCount[i].Hide(true);
        }

        // The loading texture is stretched over the whole screen as a backdrop; if it fails to
        // load, the layout's own background is left as is.
        Texture loadtexture = (Texture)CResources.Load(NrTSingleton<UIDataManager>.Instance.FilePath + "Texture/Loading/0_mobile");
        if (loadtexture != null)
        {
            m_dtBackground.SetTexture(loadtexture);
            m_dtBackground.SetSize(GUICamera.width, GUICamera.height);
        }

        SetScreenCenterMoveLayerExcept((int)ConstData.i32BackgroundLayer);

    }

    /// <summary>
    /// Runs each frame and checks its deadlines independently, so several can act in one frame. The
    /// result delay first triggers the clear-middle-stage request and, on a second expiry, gives up
    /// on it.
    /// </summary>
    public override void Update()
    {
        if (Time.realtimeSinceStartup > m_fBattleResultDelayTime)
        {
            // Reached only on a second expiry, 20 s after the clear-middle-stage request; the
            // delay is disarmed before SetFailedBattleOpen so this branch runs once.
            if (m_bIsClearMiddleStage == true)
            {
                m_fBattleResultDelayTime = float.MaxValue;

                SetFailedBattleOpen();

                Debug.LogError("S c e n e : " + Scene.CurScene);
                Debug.LogError("Pre  Work : " + StageHelper.CommonTasks.IsEndOfPrework);
            }

            // First expiry after the server's battle close: the request is sent once and the same
            // timer is reused as the 20-second timeout.
            if (m_bIsReceiveBattleClose == true && m_bIsClearMiddleStage == false)
            {
                m_bIsClearMiddleStage = true;

                NrTSingleton<NkClientLogic>.Instance.SetClearMiddleStage();
                m_fBattleResultDelayTime = Time.realtimeSinceStartup + ConstData.fMaxClearMiddleStageDelayTime;
            }
        }

        switch (m_eLayerShowMode)
        {
            case eLAYER_SHOW_MODE.eLAYER_SHOW_BATTLE_RESULT_LOAD:
                // The result-load layer waits for the scene change before moving to stage close;
                // speed battles also send the automatic item sell request at that moment.
                if (m_bIsSceneChange == true)
                {
                    SetLayerShowMode(eLAYER_SHOW_MODE.eLAYER_SHOW_BATTLE_STAGE_CLOSE);

                    if (m_RoomInfo.bIsSpeedBattle == true)
                        RequestItemSell();
                }
                break;
            case eLAYER_SHOW_MODE.eLAYER_SHOW_BATTLE_STAGE_CLOSE:
                // Called on every frame in this mode; LoadRepeatForm returns early unless a repeat
                // battle is active and its loader is not already shown.
                LoadRepeatForm();
                break;
        }

        // Armed for 2 s after the reward reveal; OnClickSpecialRewardExit disarms it itself, so it
        // fires at most once per arming.
        if (Time.realtimeSinceStartup > m_fSpecialRewardAutoExitTime)
        {
            OnClickSpecialRewardExit(null);
        }

        if (Time.realtimeSinceStartup > m_fSpecialRewardAutoSelectTime)
        {
            // Disarmed before the request so the random auto-pick, used in repeat battles, is sent
            // only once.
            m_fSpecialRewardAutoSelectTime = float.MaxValue;

            RequestSelectSpecialReward(Random.Range(0, ConstData.i32MaxSpecialRewardCount - 1));
        }

        // Until the ack arrives, the request is resent whenever its 3-second deadline passes.
        // RequestSelectSpecialReward re-arms that deadline, so it repeats every 3 s; it stays
        // disarmed until the first pick.
        if (m_bIsReceiveSpecialReward == false)
        {
            if (Time.realtimeSinceStartup > m_fSpecialRewardRequestTime)
            {
                RequestSelectSpecialReward(m_i32SpecialRewardSelectIndex);
            }
        }
    }

    public override void OnClose()
    {
        // Destroys the star and reward effect objects and closes any message box still showing,
        // such as one opened by LoadMsgBox, which is set to survive scene changes.
        RemoveGameObject();

        if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.MSGBOX_DLG) == true)
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.MSGBOX_DLG);

        base.OnClose();
    }
    public void SetFailedBattleOpen()
    {
        // The repeat battle is closed before the layer switch. The stage-close branch checks
        // IsRepeatBattle to decide whether to show the battle select layer and the close button.
        NrTSingleton<AdventureManager>.Instance.CloseRepeatBattle();

        SetLayerShowMode(eLAYER_SHOW_MODE.eLAYER_SHOW_BATTLE_STAGE_CLOSE);
    }

    /// <summary>
    /// Plays the win or lose sound and banner, fills the soldier and item lists, shows the
    /// result-load layer and arms the result delay. A defeat passes 4 s, a failed reward-effect
    /// load 5 s and the reward exit 0, which Update sees expire on the next frame.
    /// </summary>
    void SetBattleResult(float _fDelayTime)
    {
        if (m_bIsBattleWin)
        {
            NrSound.ImmedatePlay("UI_SFX", "BATTLE", "WIN", true);
            m_dtBattleResult.SetTexture("Bat_I_ResultWin");
            SetResultStar();
        }
        else
        {
            NrSound.ImmedatePlay("UI_SFX", "BATTLE", "LOSE", true);
            m_dtBattleResult.SetTexture("Bat_I_ResultLose");
        }

        SetSoldier();
        SetAcquiredItem();
        SetLayerShowMode(eLAYER_SHOW_MODE.eLAYER_SHOW_BATTLE_RESULT_LOAD);

        m_fBattleResultDelayTime = Time.realtimeSinceStartup + _fDelayTime;
    }

    void SetResultStar()
    {
		// No star effect is requested with zero stars or when the stars do not beat the stored
		// record.
		if( 0 == m_i32StarCount) return;

        if (false == m_bOnStarEffect)
            return;

        string strEffectFile = "fx_ui_result_star_";

        switch (m_eAdventureMode)
        {
            case eADVENTURE_MODE.MODE_HARD:
                strEffectFile += "hard_";
                break;
        }

        // Builds the bundle path from the mode and star count: two stars in normal mode gives
        // "Effect/Instant/fx_ui_result_star_02", and in hard mode
        // "Effect/Instant/fx_ui_result_star_hard_02".
        string strEffect = string.Format("Effect/Instant/" + strEffectFile + "{0:D2}", m_i32StarCount);
        string strEffectUrl = string.Format("{0}{1}", strEffect, NrTSingleton<UIDataManager>.Instance.AddFilePath);

        TsBundle.WWWItem wItem = TsBundle.Holder.TryGetOrCreateBundle(strEffectUrl + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);
        wItem.SetItemType(TsBundle.ItemType.ASSETBUNDLE);
        // The download is asynchronous; LoadCompleateStar instantiates the effect when it arrives.
        wItem.SetCallback(LoadCompleateStar, null);

        TsImmortal.bundleService.RequestDownloadCoroutine(wItem, TsBundle.DownGroup.FORM, true);
    }

    /// <summary>
    /// Rebuilds the soldier list and the total experience for the current view type, so
    /// OnClickExpTab can call it again. It puts two soldiers in each row.
    /// </summary>
    void SetSoldier()
    {
        m_nlbSoldierExp.Clear();

        long i64Exp = 0;

        int i32Index = 0;

        NewListItem newItem = null;

        // The explanation text is set inside the loop, so with no soldiers it keeps its previous
        // text and the total shows 0.
        foreach (GS_BATTLE_NEWRESULT_SOLDIER_EX result in m_dicSoldierData.Values)
        {
            switch (m_eSoldierViewType)
            {
                case eSOLDIER_VIEW_TYPE.eSOLDIER_VIEW_LEVEL_EXP:
                    // Each soldier's total is the battle experience plus any special reward
                    // experience merged in by ReceiveSoldier.
                    i64Exp += result.SoldierData.i32AddExp + result.i32SpecialRewardLevelExp;
                    m_lbExpExplain.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1486");
                    break;
                case eSOLDIER_VIEW_TYPE.eSOLDIER_VIEW_EVOLUTION_EXP:
                    i64Exp += result.SoldierData.nAddEvolutionExp + result.i32SpecialRewardEvolutionExp;
                    m_lbExpExplain.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("440");
                    break;
            }

            eSOLDIER_CREATE_TYPE eType = (eSOLDIER_CREATE_TYPE)(i32Index % 2);

            ++i32Index;

            if (eSOLDIER_CREATE_TYPE.eSOLDIER_CREATE_CREATE == eType)
            {
                newItem = new NewListItem(m_nlbSoldierExp.ColumnNum, true, string.Empty);
                InsertSoldier(newItem, result, m_eSoldierViewType, eType);

                // With an odd count the last soldier is alone, so the right-half columns 10 to 16
                // are hidden and the row is added here. With 3 soldiers, position 0 creates row A,
                // position 1 fills and adds A, and position 2 creates row B; 3 equals the count,
                // so B is added now.
                if (i32Index == m_dicSoldierData.Values.Count && m_dicSoldierData.Values.Count % 2 == 1)
                {
                    newItem.SetListItemData(10, false);
                    newItem.SetListItemData(11, false);
                    newItem.SetListItemData(12, false);
                    newItem.SetListItemData(13, false);
                    newItem.SetListItemData(14, false);
                    newItem.SetListItemData(15, false);
                    newItem.SetListItemData(16, false);

                    m_nlbSoldierExp.Add(newItem);
                }
            }
            else
            {
                // Writes into the row created on the previous pass, offset by 9 columns, and only
                // then adds that row to the list.
                InsertSoldier(newItem, result, m_eSoldierViewType, eType);
                m_nlbSoldierExp.Add(newItem);
            }
        }

        m_nlbSoldierExp.RepositionItems();

        m_lbTotalExp.Text = ANNUALIZED.Convert(i64Exp);
    }

    /// <summary>
    /// Adds the gold row first, which includes mileage converted to gold, then the items. The
    /// mileage item is skipped here because GetAcquiredGold has already counted it.
    /// </summary>
    void SetAcquiredItem()
    {
        int i32RewardGold = GetAcquiredGold();

        if (0 < i32RewardGold)
        {
            InsertAcquiredGold(i32RewardGold);
        }

        int i32MileageUnique = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.BATTLE_REWARD_MILEAGE);

        // Walks the list from the end, so items appear in the reverse of their arrival order;
        // entries without an ITEM are skipped.
        for (int i = m_lstAcquiredItem.Count - 1; i >= 0; --i)
        {
            ITEM Item = m_lstAcquiredItem[i].m_sItem;

            if (Item == null)
                continue;

            if (i32MileageUnique == Item.m_nItemUnique)
                continue;

            InsertAcquiredItem(Item, m_lstAcquiredItem[i].ItemNum);
        }

        m_lsbAcquiredItem.RepositionItems();
    }

    /// <summary>
    /// With the star effect, the static stars are made transparent because the effect draws them.
    /// Otherwise the first m_i32StarCount stars are shown; for a count of 2, stars 0 and 1 show and
    /// star 2 hides. Star backgrounds follow the count in both cases.
    /// </summary>
    void SetStarVisible()
    {
        for (int i = 0; i < m_arrStar.Length; ++i)
        {
            if (true == m_bOnStarEffect)
            {
                m_arrStar[i].SetTexture("Com_I_Transparent");
            }
            else
            {
                if (i < m_i32StarCount)
                    m_arrStar[i].Visible = true;
                else
                    m_arrStar[i].Visible = false;
            }

            if (i < m_i32StarCount)
                m_arrStarBG[i].Visible = true;
            else
                m_arrStarBG[i].Visible = false;
        }

        // Hard mode swaps the visible static stars to the hard-mode art; stars drawn by the effect
        // are left alone.
        if (false == m_bOnStarEffect)
        {
            switch (m_eAdventureMode)
            {
                case eADVENTURE_MODE.MODE_HARD:
                    for (int i = 0; i < m_arrStar.Length; ++i)
                    {
                        if (m_arrStar[i].Visible == true)
                            m_arrStar[i].SetTexture("Win_Result_Star_Hard_01");
                    }
                    break;
            }
        }
    }

    void SetLayerShowMode(eLAYER_SHOW_MODE _eLayerShowMode)
    {
        // Layer 0 is hidden for every mode before the mode-specific layers are set.
        SetShowLayer(0, false);

        m_eLayerShowMode = _eLayerShowMode;

        switch (_eLayerShowMode)
        {
            // Only the background and the reward card layer are visible while the player picks a
            // card.
            case eLAYER_SHOW_MODE.eLAYER_SHOW_SPECIAL_REWARD:
                SetShowLayer(1, false);
                SetShowLayer(4, false);
                SetShowLayer((int)ConstData.i32BackgroundLayer, true);
                SetShowLayer((int)ConstData.i32BattleSelectLayer, false);
                SetShowLayer((int)ConstData.i32SpecialRewardLayer, true);
                break;
            // Shows the result layers but not the battle select layer, and hides the close button
            // until the stage closes.
            case eLAYER_SHOW_MODE.eLAYER_SHOW_BATTLE_RESULT_LOAD:
                SetShowLayer(1, true);
                SetShowLayer(4, true);
                SetShowLayer((int)ConstData.i32BackgroundLayer, true);
                SetShowLayer((int)ConstData.i32BattleSelectLayer, false);
                SetShowLayer((int)ConstData.i32SpecialRewardLayer, false);
                SetStarVisible();
                m_btClose.Visible = false;
                m_lbClose.Visible = false;
                break;
            // Outside a repeat battle the select layer and close button appear so the player can
            // choose the next step. During a repeat they stay hidden and LoadRepeatForm takes over
            // from Update.
            case eLAYER_SHOW_MODE.eLAYER_SHOW_BATTLE_STAGE_CLOSE:
                SetShowLayer(1, true);
                SetShowLayer(4, true);
                SetShowLayer((int)ConstData.i32BackgroundLayer, true);
                SetShowLayer((int)ConstData.i32SpecialRewardLayer, false);
                SetStarVisible();
                m_btClose.Visible = false;
                m_lbClose.Visible = false;

                bool bIsRepeatBattle = NrTSingleton<AdventureManager>.Instance.IsRepeatBattle();
                if (false == bIsRepeatBattle)
                {
                    SetShowLayer((int)ConstData.i32BattleSelectLayer, true);
                    m_btClose.Visible = true;
                    m_lbClose.Visible = true;
                    m_lbLoading.Visible = false;
                    m_dtBattleLock.Visible = false;
                }

                // Disarming the result delay stops the clear-middle-stage handling in Update from
                // running after the stage has closed.
                m_fBattleResultDelayTime = float.MaxValue;

                break;
        }
    }

    /// <summary>
    /// Fills one half of a soldier row. Columns are offset by 9 for the right half, so the name
    /// goes to column 3 on the left and column 12 on the right. If any lookup fails the method
    /// returns and that half stays empty.
    /// </summary>
    void InsertSoldier(NewListItem _Item, GS_BATTLE_NEWRESULT_SOLDIER_EX _SoldierDataEx, eSOLDIER_VIEW_TYPE _eSoldierViewType, eSOLDIER_CREATE_TYPE _eSoldierCreateType)
    {
        if (_Item == null)
            return;

        if (_SoldierDataEx == null)
            return;

        GS_BATTLE_NEWRESULT_SOLDIER Soldier = _SoldierDataEx.SoldierData;

        if (Soldier == null)
            return;
        NkSoldierInfo SoldierInfo = NrTSingleton<NkCharManager>.Instance.GetCharSoldierInfo(1, Soldier.SolID);

        if (SoldierInfo == null)
            return;
        NrCharKindInfo kindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(SoldierInfo.GetCharKind());

        if (kindInfo == null)
            return;

        int i32IndexGap = 0;

        if (_eSoldierCreateType == eSOLDIER_CREATE_TYPE.eSOLDIER_CREATE_REUSE)
            i32IndexGap = (int)ConstData.i32SoldierItemIndexGap;

        NrPersonInfoUser personInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);

        if (personInfo == null)
            return;

        // The player's own portrait texture replaces the normal frame and portrait only when
        // GetPortraitLeaderSol finds a match for this kind.
        Texture2D texLeaderSolPortrait = GetPortraitLeaderSol(kindInfo.GetCharKind());
        if (null != texLeaderSolPortrait)
        {
            _Item.SetListItemData(1 + i32IndexGap, texLeaderSolPortrait);
        }
        else
        {
            UIBaseInfoLoader uiLegendFrame = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendFrame(Soldier.CharKind, Soldier.SolGrade);
            if (null != uiLegendFrame)
            {
                _Item.SetListItemData(1 + i32IndexGap, uiLegendFrame);
            }

            NkListSolInfo listSolInfo = new NkListSolInfo();
            listSolInfo.ExPlusGrade = Soldier.ExPlusGrade;
            listSolInfo.SolCharKind = Soldier.CharKind;
            listSolInfo.SolGrade = Soldier.SolGrade;
            listSolInfo.SolLevel = Soldier.i16Level;

            listSolInfo.ShowLevel = true;

            // The costume portrait is used only when the costume belongs to this soldier kind and
            // is worn.
            if (NrTSingleton<NrCharCostumeTableManager>.Instance.IsCostumeUniqueEqualSolKind(Soldier.i32CostumeUnique, Soldier.CharKind) == true && Soldier.bCostumeOn == true)
            {
                listSolInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(Soldier.i32CostumeUnique);
            }

            _Item.SetListItemData(2 + i32IndexGap, listSolInfo);
        }

        string strName = string.Empty;

        // Non-user kinds use their kind name, and the user character uses the player's name; the
        // legend lookup below may then change either.
        if (false == NrTSingleton<NrCharKindInfoManager>.Instance.IsUserCharKind(Soldier.CharKind))
        {
            strName = kindInfo.GetName();
        }
        else
        {
            strName = personInfo.GetCharName();
        }
        // 레젼드 영웅 이름 셋팅.
        strName = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendName(Soldier.CharKind, Soldier.SolGrade, strName);

        _Item.SetListItemData(3 + i32IndexGap, strName, null, null, null, true, SpriteText.Font_Effect.NONE);

        string strLevel = string.Empty;
        // Builds the "level / max level" text by replacing count1 with the current level and
        // count2 with the maximum level.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strLevel, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("167"), "count1", Soldier.i16Level, "count2", SoldierInfo.GetSolMaxLevel());
        _Item.SetListItemData(8 + i32IndexGap, strLevel, null, null, null, true, SpriteText.Font_Effect.NONE);

        int i32AddExp = 0;
        int i32Percent = 0;
        int i32SpecialRewardExp = 0;
        string strProgressExp = string.Empty;
        string strGetExp = string.Empty;

        // The gauge width is 163 times the progress fraction, so 0.5 gives 81.5, and the percent
        // text is (int)(0.5 * 100) = 50.
        switch (_eSoldierViewType)
        {
            case eSOLDIER_VIEW_TYPE.eSOLDIER_VIEW_LEVEL_EXP:
                // At the maximum level, or the maximum grade in the evolution view, a fixed text
                // replaces the experience gained.
                if (SoldierInfo.GetSolMaxLevel() <= Soldier.i16Level)
                    strGetExp = "1373";

                i32AddExp = Soldier.i32AddExp;

                i32SpecialRewardExp = _SoldierDataEx.i32SpecialRewardLevelExp;
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strProgressExp, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("672"),
                    "Count", (int)(SoldierInfo.GetExpPercent() * 100));
                _Item.SetListItemData(5 + i32IndexGap, "Com_T_GauWaPr4",
                    163f * SoldierInfo.GetExpPercent(), null, null, true, SpriteText.Font_Effect.NONE);
                break;
            case eSOLDIER_VIEW_TYPE.eSOLDIER_VIEW_EVOLUTION_EXP:
                if (SoldierInfo.IsMaxGrade())
                    strGetExp = "484";

                i32AddExp = Soldier.nAddEvolutionExp;

                i32SpecialRewardExp = _SoldierDataEx.i32SpecialRewardEvolutionExp;
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strProgressExp, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("672"),
                    "Count", (int)(SoldierInfo.GetEvolutionExpPercent() * 100));
                _Item.SetListItemData(5 + i32IndexGap, "Com_T_LoadGauPr",
                    163f * SoldierInfo.GetEvolutionExpPercent(), null, null, true, SpriteText.Font_Effect.NONE);
                break;
        }

        // The text for column 7 is chosen in order: the maximum-reached text, then base plus
        // special reward experience when the special part is positive, otherwise base experience
        // only.
        if (string.Empty != strGetExp)
        {
            _Item.SetListItemData(7 + i32IndexGap, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(strGetExp), null, null, null, true, SpriteText.Font_Effect.NONE);
        }
        else if (0 < i32SpecialRewardExp)
        {
            string strDefaultExp = string.Empty;

            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strDefaultExp, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1801"),
                "exp", ANNUALIZED.Convert(i32AddExp));

            string strSpecialExp = string.Empty;

            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strSpecialExp, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1802"),
                "exp", ANNUALIZED.Convert(i32SpecialRewardExp));

            _Item.SetListItemData(7 + i32IndexGap, strDefaultExp + strSpecialExp, null, null, null, true, SpriteText.Font_Effect.NONE);
        }
        else
        {
            string strDefaultExp = string.Empty;

            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strDefaultExp, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1801"),
                "exp", ANNUALIZED.Convert(i32AddExp));

            _Item.SetListItemData(7 + i32IndexGap, strDefaultExp, null, null, null, true, SpriteText.Font_Effect.NONE);
        }

        _Item.SetListItemData(6 + i32IndexGap, false);
    }

    /// <summary>
    /// The gold row uses a fixed icon texture in column 2 in place of an item icon.
    /// </summary>
    void InsertAcquiredGold(int _i32Gold)
    {
        ListItem listItem = new ListItem();

        if (null == listItem)
            return;

        listItem.SetColumnGUIContent(0, string.Empty, "Main_T_AreaBg3");
        listItem.SetColumnGUIContent(1, string.Empty, "Win_I_CPortFrame");
        listItem.SetColumnGUIContent(2, string.Empty, "Main_I_ExtraI01");

        string strGold = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strGold, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1721"), "gold", ANNUALIZED.Convert(_i32Gold));

        listItem.SetColumnStr(3, strGold);

        m_lsbAcquiredItem.Add(listItem);
    }

    /// <summary>
    /// The icon comes from the ITEM itself, the name goes in column 3 and the count text in column
    /// 5.
    /// </summary>
    void InsertAcquiredItem(ITEM _AcquitedItem, int _i32ItemCount)
    {
        ListItem listItem = new ListItem();

        if (null == listItem)
            return;

        listItem.SetColumnGUIContent(0, string.Empty, "Main_T_AreaBg3");
        listItem.SetColumnGUIContent(1, string.Empty, "Win_I_CPortFrame");
        listItem.SetColumnGUIContent(2, _AcquitedItem);

        string strItemName = string.Empty;

        strItemName = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(_AcquitedItem);

        listItem.SetColumnStr(3, strItemName);

        string strItemNum = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strItemNum, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1804"), "itemnum", ANNUALIZED.Convert(_i32ItemCount));

        listItem.SetColumnStr(5, strItemNum);

        m_lsbAcquiredItem.Add(listItem);
    }

    /// <summary>
    /// Each reference is nulled after destroying, so calling this again, as OnClose does after
    /// OnClickClose, is harmless.
    /// </summary>
    void RemoveGameObject()
    {
        if (null != m_objSpecialReward)
        {
            Object.DestroyObject(m_objSpecialReward);
            m_objSpecialReward = null;
        }

        if (null != m_objSpecialRewardItem)
        {
            Object.DestroyObject(m_objSpecialRewardItem);
            m_objSpecialRewardItem = null;
        }

        if (null != m_objStar)
        {
            Object.DestroyObject(m_objStar);
            m_objStar = null;
        }
    }

    /// <summary>
    /// Starts the next repeat battle from a copy of the room info, so m_RoomInfo is not changed.
    /// Count battles lower the remaining count in the copy, for example 5 to 4. Continue battles
    /// advance the copy to the next quest and stop the repeat when there is none.
    /// </summary>
    void LoadRepeatForm()
    {
        if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.BATTLE_ADVENTURE_REPEAT_LOAD_DLG) == true)
            return;

        if (false == NrTSingleton<AdventureManager>.Instance.IsRepeatBattle())
            return;

        ADVENTURE_ROOM_INFO RoomInfo = new ADVENTURE_ROOM_INFO();
        RoomInfo.Set(m_RoomInfo);

        // The lowered count only feeds the room-state check below.
        if (RoomInfo.eBattleType == eADVENTURE_BATTLE_TYPE.REPEAT_COUNT_BATTLE)
        {
            RoomInfo.i32BattleCount = RoomInfo.i32BattleCount - 1;
        }
        else if (RoomInfo.eBattleType == eADVENTURE_BATTLE_TYPE.REPEAT_CONTINUE_BATTLE)
        {
            ADVENTURE_INFO AdventureInfo = NrTSingleton<AdventureManager>.Instance.GetNextAdventureInfo((GAME.eADVENTURE_MODE)RoomInfo.ui8Difficulty, RoomInfo.i32QuestUnique);
            if (null != AdventureInfo)
            {
                RoomInfo.i32QuestUnique = AdventureInfo.i32QuestUnique;
            }
            else
            {
                SetFailedBattleOpen();
                return;
            }

        }

        // Any state other than open ends the repeat. Only continue battles explain why with a
        // message box; count battles end without one.
        eADVENTURE_ROOM_OPEN_STATE eOpenState = NrTSingleton<AdventureManager>.Instance.GetRoomOpenState(RoomInfo);
        if (eADVENTURE_ROOM_OPEN_STATE.eADVENTURE_ROOM_OPEN_STATE_OPEN != eOpenState)
        {
            if (RoomInfo.eBattleType == eADVENTURE_BATTLE_TYPE.REPEAT_CONTINUE_BATTLE)
            {
                switch (eOpenState)
                {
                    case eADVENTURE_ROOM_OPEN_STATE.eADVENTURE_ROOM_OPEN_STATE_SHAORT_MORALE:
                        LoadMsgBox(NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("503"));
                        break;
                    case eADVENTURE_ROOM_OPEN_STATE.eADVENTURE_ROOM_OPEN_STATE_NOT_CLEAR_QUEST:
                        LoadMsgBox(NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("508"));
                        break;
                    case eADVENTURE_ROOM_OPEN_STATE.eADVENTURE_ROOM_OPEN_STATE_PLAY_COUNT_OVER:
                        LoadMsgBox(NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("527"));
                        break;
                    case eADVENTURE_ROOM_OPEN_STATE.eADVENTURE_ROOM_OPEN_STATE_LIMIT_ACT:
                        LoadMsgBox(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5274"));
                        break;
                }
            }
            SetFailedBattleOpen();
            return;
        }

        // An existing loader form means the hand-off has already happened, so nothing is loaded
        // twice.
        Battle_Adventure_Repeat_LoadDlg RepeatLoadForm =
            NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_ADVENTURE_REPEAT_LOAD_DLG) as Battle_Adventure_Repeat_LoadDlg;
        if (RepeatLoadForm != null)
            return;

        RepeatLoadForm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BATTLE_ADVENTURE_REPEAT_LOAD_DLG) as Battle_Adventure_Repeat_LoadDlg;

        if (null == RepeatLoadForm)
            return;

        // Closes any open message box before handing this dialog to the repeat loader.
        if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.MSGBOX_DLG) == true)
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.MSGBOX_DLG);

        RepeatLoadForm.SetRepeatResultForm(this, m_RoomInfo);
    }

    /// <summary>
    /// Adds the base gold, the special reward gold and the mileage converted to gold. With 1000
    /// base, 200 special and 5 mileage at 100 each, it returns 1700. Only the last mileage entry in
    /// the list is counted because of the break.
    /// </summary>
    int GetAcquiredGold()
    {
        int i32RewardGold = m_i32RewardGold + m_i32SpecialRewardGold;

        int i32MileageTo = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.MILEAGE_UNIT_PRISESILVER);
        int i32MileageUnique = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.BATTLE_REWARD_MILEAGE);

        for (int i = m_lstAcquiredItem.Count - 1; i >= 0; --i)
        {
            ITEM Item = m_lstAcquiredItem[i].m_sItem;

            if (Item == null)
                continue;

            if (i32MileageUnique != Item.m_nItemUnique)
                continue;

            i32RewardGold += m_lstAcquiredItem[i].ItemNum * i32MileageTo;
            break;
        }
        return i32RewardGold;
    }

    /// <summary>
    /// Returns the player's custom portrait only when it is enabled and the kind matches the user
    /// character's kind; otherwise it returns null and InsertSoldier uses the normal portrait.
    /// </summary>
    Texture2D GetPortraitLeaderSol(int _i32CharKind)
    {
        NrMyCharInfo MyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

        if (null == MyCharInfo)
            return null;

        if (false == MyCharInfo.UserPortrait)
            return null;

        NrCharUser UserCharInfo = (NrTSingleton<NkCharManager>.Instance.GetChar(1)) as NrCharUser;

        if (null == UserCharInfo)
            return null;

        if (UserCharInfo.GetCharKind() == _i32CharKind)
            return MyCharInfo.UserPortraitTexture;

        return null;
    }

    /// <summary>
    /// Any missing bundle, asset or instance ends the callback silently, which leaves the
    /// transparent static stars in place.
    /// </summary>
    void LoadCompleateStar(TsBundle.WWWItem _Item, object _Param)
    {
        if (null == _Item.GetSafeBundle())
            return;

        if (null == _Item.GetSafeBundle().mainAsset)
            return;

        GameObject objMainAsset = _Item.GetSafeBundle().mainAsset as GameObject;

        if (null == objMainAsset)
            return;

        m_objStar = Object.Instantiate(objMainAsset) as GameObject;

        if (null == m_objStar)
            return;

        // The effect is parented under the middle star, index 1, at a fixed local offset, so it
        // moves with the star controls.
        m_objStar.transform.parent = m_arrStar[1].transform;
        NkUtil.SetAllChildLayer(m_objStar, GUICamera.UILayer);
        Vector3 v3Pos = Vector3.zero;
        v3Pos.x = 28.6f;
        v3Pos.y = -244.3f;
        m_objStar.transform.localPosition = v3Pos;

        // Shader conversion runs only when running in the editor with the mobile platform flag
        // set.
        if (true == NrTSingleton<NrPlatform>.Instance.IsMobile && true == NrTSingleton<NrPlatform>.Instance.IsEditor)
        {
            NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert(ref m_objStar);
        }
    }

    /// <summary>
    /// If a message box is already open, the new message is dropped rather than replacing it. The
    /// loaded box survives scene changes.
    /// </summary>
    void LoadMsgBox(string _strContent)
    {
        MsgBoxUI MsgForm = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MSGBOX_DLG) as MsgBoxUI;

        if (MsgForm != null)
            return;

        MsgForm = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;

        if (null == MsgForm)
            return;

        MsgForm.SetMsg(null, null, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("504"), _strContent, eMsgType.MB_OK, 2);

        MsgForm.ChangeSceneDestory = false;
    }

    /// <summary>
    /// Stores the reward unique, switches to the card layer and requests the card deck bundle;
    /// LoadCompleateSpecialReward continues once it arrives.
    /// </summary>
    void InitializeSpecialReward(int _i32SpecialRewardUnique)
    {
        m_i32SpecialRewardUnique = _i32SpecialRewardUnique;

        SetLayerShowMode(eLAYER_SHOW_MODE.eLAYER_SHOW_SPECIAL_REWARD);

        TsBundle.WWWItem wItem = NkEffectManager.CreateWItem("FX_REWARD");
        wItem.SetItemType(TsBundle.ItemType.ASSETBUNDLE);
        wItem.SetCallback(LoadCompleateSpecialReward, null);
        TsImmortal.bundleService.RequestDownloadCoroutine(wItem, TsBundle.DownGroup.FORM, true);

        m_lbSpecialRewardNotify.Visible = false;
        m_lbSpecialRewardExplain.Visible = false;
    }

    /// <summary>
    /// Shows the granted reward after the ack arrives. bIsError stays true only when the reward set
    /// exists, the picked index is within 0..3 and the granted index yields a product; any failure
    /// skips straight to the result screen.
    /// </summary>
    void SetSpecialReward()
    {
        bool bIsError = true;

        BATTLE_SREWARD BattleSpecialReward =
            NrTSingleton<AdventureManager>.Instance.GetSpecialReward(m_eAdventureMode, m_i32SpecialRewardUnique, m_arrSpecialRewardIndex);

        if (null == BattleSpecialReward)
            bIsError = false;

        if (0 > m_i32SpecialRewardSelectIndex || ConstData.i32MaxSpecialRewardCount <= m_i32SpecialRewardSelectIndex)
            bIsError = false;

        SREWARD_PRODUCT Product = null;

        if (null != BattleSpecialReward && 0 <= m_i32SpecialRewardReceiveIndex && ConstData.i32MaxSpecialRewardCount > m_i32SpecialRewardReceiveIndex)
            Product = BattleSpecialReward.m_sRewardProduct[m_i32SpecialRewardReceiveIndex];

        if (null == Product)
            bIsError = false;

        if (false == bIsError)
        {
            OnClickSpecialRewardExit(null);
            return;
        }

        // Removes the card deck, including its "fx_selecttext" child, before the reveal effect is
        // loaded.
        if (null != m_objSpecialReward)
        {
            Transform transSelectText = NkUtil.GetChild(m_objSpecialReward.transform, "fx_selecttext");

            if (null != transSelectText)
            {
                Object.DestroyImmediate(transSelectText.gameObject);
            }

            Object.DestroyImmediate(m_objSpecialReward);
            m_objSpecialReward = null;
        }

        // The VIP bonus doubles the shown amount: a money reward of 500 appears as 1000. The gold
        // type instead shows the real amount from the ack.
        float fRewarCount = 1.0f;

        if (m_bIsVipBonus)
            fRewarCount = fRewarCount + 1.0f;

        string strContent = string.Empty;

        switch (Product.m_nRewardType)
        {
            case (int)eBATTLE_SREWARD_TYPE.ADVENTURE_SREWARD_TYPE_MONEY:
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strContent, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1826"),
                  "count", Product.m_nRewardValue1 * fRewarCount);
                m_lbSpecialRewardExplain.SetText(strContent);
                break;
            case (int)eBATTLE_SREWARD_TYPE.ADVENTURE_SREWARD_TYPE_ITEM:
                string strItemName = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(Product.m_nRewardValue1);
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strContent, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1827"),
                    "itemname", strItemName, "num", Product.m_nRewardValue2 * fRewarCount);
                m_lbSpecialRewardExplain.SetText(strContent);
                break;
            case (int)eBATTLE_SREWARD_TYPE.ADVENTURE_SREWARD_TYPE_GOLD:
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strContent, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1911"), "money", m_i32SpecialRewardGold);
                m_lbSpecialRewardExplain.SetText(strContent);
                break;
        }

        m_lbSpecialRewardNotify.Visible = false;
        m_lbSpecialRewardExplain.SetCharacterSize(50f);

        // LoadCompleateSpecialRewardItem finishes the reveal when this bundle arrives.
        TsBundle.WWWItem wItem = NkEffectManager.CreateWItem("FX_REWARDGET");
        wItem.SetItemType(TsBundle.ItemType.ASSETBUNDLE);
        wItem.SetCallback(LoadCompleateSpecialRewardItem, null);
        TsImmortal.bundleService.RequestDownloadCoroutine(wItem, TsBundle.DownGroup.FORM, true);
    }

    /// <summary>
    /// Loads a card face from Texture/Battle_Result/ using the product's texture key, adding
    /// "_mobile" on mobile: key "card" loads FilePath + "Texture/Battle_Result/card_mobile". It
    /// registers the texture with the image bundle manager and then applies it. In Unity, reading
    /// renderer.material gives a per-object material instance.
    /// </summary>
    void SetSpecialRewardItemTexture(GameObject _objCard, string strTextureKey)
    {
        if (null == _objCard)
            return;

        MeshRenderer Mr = _objCard.GetComponent<MeshRenderer>();

        if (null == Mr)
            return;

        Material material = Mr.material;

        if (null == material)
            return;

        string strMobile = string.Empty;

        if (true == NrTSingleton<NrPlatform>.Instance.IsMobile)
            strMobile = "_mobile";

        Texture2D texture = (Texture2D)Resources.Load(string.Format("{0}{1}{2}" + strMobile, NrTSingleton<UIDataManager>.Instance.FilePath, "Texture/Battle_Result/", strTextureKey));

        if (null == texture)
            return;

        NrTSingleton<UIImageBundleManager>.Instance.AddTexture(strTextureKey, texture);

        material.mainTexture = texture;

        if (null != _objCard.renderer)
        {
            _objCard.renderer.sharedMaterial = material;
        }
    }

    /// <summary>
    /// Sets the card face and its text, prefixed with a colour code: items show "name xCount",
    /// money "label xValue1" and gold "label +Value1". Other reward types leave the label
    /// unchanged.
    /// </summary>
    void SetSpecialRewardItem(GameObject _objCard, SREWARD_PRODUCT _SpecialRewardProduct, UnityForms.Label _lbSpecialItemCount)
    {
        if (null == _SpecialRewardProduct)
            return;

        SetSpecialRewardItemTexture(_objCard, _SpecialRewardProduct.m_stRewardTexture);

        switch ((eBATTLE_SREWARD_TYPE)_SpecialRewardProduct.m_nRewardType)
        {
            case eBATTLE_SREWARD_TYPE.ADVENTURE_SREWARD_TYPE_ITEM:
                _lbSpecialItemCount.SetText(string.Format("{0}{1} x{2}", NrTSingleton<CTextParser>.Instance.GetTextColor("1002"),
                    NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(_SpecialRewardProduct.m_nRewardValue1), _SpecialRewardProduct.m_nRewardValue2));
                break;
            case eBATTLE_SREWARD_TYPE.ADVENTURE_SREWARD_TYPE_MONEY:
                _lbSpecialItemCount.SetText(string.Format("{0}{1} x{2}", NrTSingleton<CTextParser>.Instance.GetTextColor("1002"),
                    NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("232"), _SpecialRewardProduct.m_nRewardValue1));
                break;
            case eBATTLE_SREWARD_TYPE.ADVENTURE_SREWARD_TYPE_GOLD:
                _lbSpecialItemCount.SetText(string.Format("{0}{1} +{2}", NrTSingleton<CTextParser>.Instance.GetTextColor("1002"),
                    NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("676"), _SpecialRewardProduct.m_nRewardValue1));
                break;
        }
    }

    /// <summary>
    /// Puts the granted product under the card the player picked and shuffles the other three into
    /// the remaining slots. With products [A,B,C,D], granted 2 and picked 0: [A,B,D] is shuffled,
    /// for example to [D,A,B]. Slot 0 becomes C and slots 1 to 3 become D, A, B. With an invalid
    /// granted index the list is left unchanged.
    /// </summary>
    void ShuffleSpecialRewardItem(List<SREWARD_PRODUCT> _lstRewardProduct)
    {
        if (0 > m_i32SpecialRewardReceiveIndex || m_i32SpecialRewardReceiveIndex >= _lstRewardProduct.Count)
            return;

        List<SREWARD_PRODUCT> lstProduct = new List<SREWARD_PRODUCT>();

        for (int i = 0; i < _lstRewardProduct.Count; ++i)
        {
            if (i == m_i32SpecialRewardReceiveIndex)
                continue;

            lstProduct.Add(_lstRewardProduct[i]);
        }

        // Fisher-Yates shuffle over the non-granted products.
        for (int i = lstProduct.Count - 1; i > 0; --i)
        {
            int j = Random.Range(0, i + 1);
            SREWARD_PRODUCT Temp = lstProduct[i];
            lstProduct[i] = lstProduct[j];
            lstProduct[j] = Temp;
        }

        // The picked index is not checked here; SetSpecialReward has already checked that it is
        // within 0..3 before the reveal bundle is requested.
        _lstRewardProduct[m_i32SpecialRewardSelectIndex] = _lstRewardProduct[m_i32SpecialRewardReceiveIndex];

        for (int i = 0; i < _lstRewardProduct.Count; ++i)
        {
            if (i == m_i32SpecialRewardSelectIndex)
                continue;

            if (0 >= lstProduct.Count)
                continue;

            _lstRewardProduct[i] = lstProduct[0];
            lstProduct.RemoveAt(0);
        }
    }

    /// <summary>
    /// Sets up the face-down card deck. If the bundle or the reward set is missing, the pick is
    /// skipped and the result screen shows after 5 s.
    /// </summary>
    void LoadCompleateSpecialReward(TsBundle.WWWItem _Item, object _Param)
    {
        bool Flag = true;

        if (null == _Item)
            Flag = false;
        else if (null == _Item.GetSafeBundle())
            Flag = false;
        else if (null == _Item.GetSafeBundle().mainAsset)
            Flag = false;

        GameObject objMainAsset = (Flag) ? _Item.GetSafeBundle().mainAsset as GameObject : null;

        if (null == objMainAsset)
            Flag = false;

        BATTLE_SREWARD BattleSpecialReward =
            NrTSingleton<AdventureManager>.Instance.GetSpecialReward(m_eAdventureMode, m_i32SpecialRewardUnique, m_arrSpecialRewardIndex);

        if (null == BattleSpecialReward)
            Flag = false;

        if (false == Flag)
        {
            SetBattleResult(ConstData.fMaxEffectLoadFailDelayTime);
            return;
        }

        Vector2 v2Pos = Vector2.zero;
        // Centres the notify label horizontally. Its y depends on the screen width: 1024 gives
        // 760, 960 gives 660 and any other width 630.
        v2Pos.x = (GUICamera.width - m_lbSpecialRewardNotify.width) / 2;

        if (UnityEngine.Screen.width == 1024) v2Pos.y = 760;
        else if (UnityEngine.Screen.width == 960) v2Pos.y = 660;
        else v2Pos.y = 630;
		
        m_lbSpecialRewardNotify.SetLocation(v2Pos.x, v2Pos.y);
        m_lbSpecialRewardNotify.Visible = true;

        m_objSpecialReward = Object.Instantiate(objMainAsset) as GameObject;
        NkUtil.SetAllChildLayer(m_objSpecialReward, GUICamera.UILayer);
        Vector3 v3Pos = GetEffectUIPos(new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f));
        m_objSpecialReward.transform.position = v3Pos;

        Vector3 v3Scale = Vector3.zero;
        Vector3 v3Angle = Vector3.zero;
        Vector3 v3LocalPosition = new Vector3(0.162f, 0, 0);

        for (int i = 0; i < ConstData.i32MaxSpecialRewardCount; ++i)
        {
            Transform transCard = NkUtil.GetChild(m_objSpecialReward.transform, string.Format("card{0}", i + 1));

            if (null == transCard)
                continue;

            // Each card gets an NmSpecialReward component bound to this dialog and its index 0 to
            // 3, and starts on its "card0N_off" animation.
            NmSpecialReward SpecialRewardComp = transCard.gameObject.GetComponent<NmSpecialReward>();
            if (null == SpecialRewardComp)
                SpecialRewardComp = transCard.gameObject.AddComponent<NmSpecialReward>();

            Animation anim = transCard.gameObject.GetComponent<Animation>();
            if (anim != null)
            {
                anim.Stop();
                anim.Play(string.Format("card0{0}_off", i + 1));
            }

            SpecialRewardComp.SetData(this, i);

            Transform transProductItem = NkUtil.GetChild(m_objSpecialReward.transform, string.Format("card0{0}up", i + 1));
            if (null != transProductItem)
            {
                SetSpecialRewardItem(transProductItem.gameObject, BattleSpecialReward.m_sRewardProduct[i], m_lbSpecialRewardCount[i]);
            }

            Transform transProductText = NkUtil.GetChild(m_objSpecialReward.transform, string.Format("card0{0}down", i + 1));
            if (null != transProductText)
            {
                m_lbSpecialRewardCount[i].Visible = true;
                m_lbSpecialRewardCount[i].gameObject.transform.parent = transProductText;
                // The first non-zero angle and scale found among the reparented labels are copied
                // to all four labels, along with a fixed local position.
                if (Vector3.zero == v3Angle)
                {
                    v3Angle = m_lbSpecialRewardCount[i].gameObject.transform.localEulerAngles;
                }

                if (Vector3.zero == v3Scale)
                {
                    v3Scale = m_lbSpecialRewardCount[i].gameObject.transform.localScale;
                }
            }
        }

        for (int i = 0; i < ConstData.i32MaxSpecialRewardCount; ++i)
        {
            m_lbSpecialRewardCount[i].gameObject.transform.localScale = v3Scale;
            m_lbSpecialRewardCount[i].gameObject.transform.localPosition = v3LocalPosition;
            m_lbSpecialRewardCount[i].gameObject.transform.localEulerAngles = v3Angle;
        }

        // The "x2" marker is shown only with the VIP bonus, matching the doubled amount in
        // SetSpecialReward.
        Transform transDouble = NkUtil.GetChild(m_objSpecialReward.transform, "x2");
        if (null != transDouble)
            transDouble.gameObject.SetActive(m_bIsVipBonus);

        if (true == NrTSingleton<NrPlatform>.Instance.IsMobile && true == NrTSingleton<NrPlatform>.Instance.IsEditor)
        {
            NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert(ref m_objSpecialReward);
        }

        // In repeat battles a card is picked automatically one second after the reward animation:
        // with a 3-second clip that is 4 s. It falls back to a 5 s clip length, or 10 s if there
        // is no "reward" child.
        if (NrTSingleton<AdventureManager>.Instance.IsRepeatBattle())
        {
            Transform transReward = NkUtil.GetChild(m_objSpecialReward.transform, "reward");
            if (null != transReward)
            {
                float fClipLength = (null != transReward.animation.clip) ? transReward.animation.clip.length : 5.0f;
                m_fSpecialRewardAutoSelectTime = Time.realtimeSinceStartup + fClipLength + 1f;
            }
            else
            {
                m_fSpecialRewardAutoSelectTime = Time.realtimeSinceStartup + 10f;
            }
        }

    }

    /// <summary>
    /// Instantiates the reveal effect, fills each card face from the shuffled product list and
    /// plays the flip animation for the picked card. It then arms the 2-second auto-exit. Any load
    /// failure exits straight to the result screen.
    /// </summary>
    void LoadCompleateSpecialRewardItem(TsBundle.WWWItem _Item, object _Param)
    {
        bool Flag = true;

        if (null == _Item.GetSafeBundle())
            Flag = false;
        else if (null == _Item.GetSafeBundle().mainAsset)
            Flag = false;

        GameObject objMainAsset = (Flag) ? _Item.GetSafeBundle().mainAsset as GameObject : null;

        if (null == objMainAsset)
            Flag = false;

        m_objSpecialRewardItem = (Flag) ? Object.Instantiate(objMainAsset) as GameObject : null;
        if (null == m_objSpecialRewardItem)
            Flag = false;
        if (false == Flag)
        {
            OnClickSpecialRewardExit(null);
            return;
        }
        NkUtil.SetAllChildLayer(m_objSpecialRewardItem, GUICamera.UILayer);
        Vector3 v3Pos = GetEffectUIPos(new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f));
        m_objSpecialRewardItem.transform.position = v3Pos;

        BATTLE_SREWARD BattleSpecialReward =
            NrTSingleton<AdventureManager>.Instance.GetSpecialReward(m_eAdventureMode, m_i32SpecialRewardUnique, m_arrSpecialRewardIndex);

        if (null == BattleSpecialReward)
        {
            Object.DestroyImmediate(objMainAsset);
            objMainAsset = null;
            Flag = false;
        }

        if (false == Flag)
        {
            OnClickSpecialRewardExit(null);
            return;
        }

        List<SREWARD_PRODUCT> lstRewardProduct = new List<SREWARD_PRODUCT>();

        for (int i = 0; i < ConstData.i32MaxSpecialRewardCount; ++i)
        {
            lstRewardProduct.Add(BattleSpecialReward.m_sRewardProduct[i]);
        }

        ShuffleSpecialRewardItem(lstRewardProduct);

        Vector3 v3LocalPosition = new Vector3(-130f, 0, 0);

        Vector3 v3Angle = Vector3.zero;
        Vector3 v3Scale = Vector3.zero;

        for (int i = 0; i < ConstData.i32MaxSpecialRewardCount; ++i)
        {
            Transform transProductItem = NkUtil.GetChild(m_objSpecialRewardItem.transform, string.Format("card0{0}up", i + 1));
            if (null != transProductItem)
            {
                SetSpecialRewardItem(transProductItem.gameObject, lstRewardProduct[i], m_lbSpecialRewardItemCount[i]);
            }

            Transform transDummy = NkUtil.GetChild(m_objSpecialRewardItem.transform, string.Format("fx_dummy0{0}", i + 1));
            if (null != transDummy)
            {
                // Forces the dummy's z scale to 1 before the count label is parented to it; x and
                // y are kept.
                transDummy.transform.localScale = new Vector3(transDummy.transform.localScale.x, transDummy.transform.localScale.y, 1);
                m_lbSpecialRewardItemCount[i].Hide(false);
                m_lbSpecialRewardItemCount[i].gameObject.transform.parent = transDummy;
                if (Vector3.zero == v3Angle)
                {
                    v3Angle = m_lbSpecialRewardItemCount[i].gameObject.transform.localEulerAngles;
                }

                if (Vector3.zero == v3Scale)
                {
                    v3Scale = m_lbSpecialRewardItemCount[i].gameObject.transform.localScale;
                }
            }
        }

        for (int i = 0; i < ConstData.i32MaxSpecialRewardCount; ++i)
        {
            m_lbSpecialRewardItemCount[i].gameObject.transform.localScale = v3Scale;
            m_lbSpecialRewardItemCount[i].gameObject.transform.localPosition = v3LocalPosition;
            m_lbSpecialRewardItemCount[i].gameObject.transform.localEulerAngles = v3Angle;
        }

        Transform transReward = NkUtil.GetChild(m_objSpecialRewardItem.transform, "reward");
        if (null != transReward)
        {
            Animation anim = transReward.gameObject.GetComponent<Animation>();
            if (null != anim)
            {
                anim.Stop();
                // Animation names are 1-based: a pick at index 0 plays "fx_get_card1".
                anim.Play(string.Format("fx_get_card{0}", m_i32SpecialRewardSelectIndex + 1));
            }
        }

        Transform transDouble = NkUtil.GetChild(m_objSpecialRewardItem.transform, "x2");

        if (null != transDouble)
            transDouble.gameObject.SetActive(m_bIsVipBonus);

        if (true == NrTSingleton<NrPlatform>.Instance.IsMobile && true == NrTSingleton<NrPlatform>.Instance.IsEditor)
        {
            NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert(ref m_objSpecialRewardItem);
        }

        m_fSpecialRewardAutoExitTime = Time.realtimeSinceStartup + (ConstData.fMaxSpecialRewardAutoExitTime);

        // The exit button and the reward explanation appear only after the reveal is set up.
        m_btSpecialRewardButton.Visible = true;
        m_lbSpecialRewardExplain.Visible = true;
    }

    // Event Process
    void OnClickClose(IUIObject _Obj)
    {
        // Closing is ignored in the tutorial scene.
        if (Scene.CurScene == Scene.Type.TUTORIAL)
            return;
        RemoveGameObject();

        NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BATTLE_ADVENTURE_NESULT_REPEATE_DLG);

        // Opens the adventure dialog on the page that holds this quest, loading the form if it is
        // not already open.
        int i32AdventurePage = NrTSingleton<NkAdventureManager>.Instance.GetAdventureIndexFromQuestUnique(m_RoomInfo.i32QuestUnique);
        AdventureDlg.SetAdventurePage(i32AdventurePage);

        AdventureDlg AdventureForm = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ADVENTURE_DLG) as AdventureDlg;
        if (null == AdventureForm)
            AdventureForm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ADVENTURE_DLG) as AdventureDlg;

        if (null != AdventureForm)
            AdventureForm.DrawAdventure();

        if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.MSGBOX_DLG) == true)
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.MSGBOX_DLG);
    }

    void OnClickExpTab(IUIObject _Obj)
    {
        // The tab's Data was set to a view type in SetComponent; the list is rebuilt for that
        // type.
        m_eSoldierViewType = (eSOLDIER_VIEW_TYPE)((IEZDragDrop)_Obj).Data;
        SetSoldier();
    }

    void OnClickNextBattle(IUIObject _Obj)
    {
        // Does nothing when there is no next quest; a failed battle request ends the repeat and
        // shows the stage-close layer.
        ADVENTURE_INFO AdventureInfo = NrTSingleton<AdventureManager>.Instance.GetNextAdventureInfo((GAME.eADVENTURE_MODE)m_RoomInfo.ui8Difficulty, m_RoomInfo.i32QuestUnique);
        if (null == AdventureInfo)
            return;

        if (false == RequestBattleOpen(AdventureInfo.i32QuestUnique))
        {
            SetFailedBattleOpen();
        }
    }

    void OnClickPrevBattle(IUIObject _Obj)
    {
        // Same as the next-battle handler but for the previous quest.
        ADVENTURE_INFO AdventureInfo = NrTSingleton<AdventureManager>.Instance.GetPrevAdventureInfo((GAME.eADVENTURE_MODE)m_RoomInfo.ui8Difficulty, m_RoomInfo.i32QuestUnique);

        if (null == AdventureInfo)
            return;

        if (false == RequestBattleOpen(AdventureInfo.i32QuestUnique))
        {
            SetFailedBattleOpen();
        }
    }

    void OnClickRepeatBattle(IUIObject _Obj)
    {
        // Retries the same quest with the stored room settings.
        if (false == RequestBattleOpen(m_RoomInfo.i32QuestUnique))
        {
            SetFailedBattleOpen();
        }
    }

    void OnClickSpecialRewardExit(IUIObject _Obj)
    {
        // Disarmed first so Update stops calling this after an auto or manual exit.
        m_fSpecialRewardAutoExitTime = float.MaxValue;

        // Without a picked card the reward screen stays open.
        if (0 > m_i32SpecialRewardSelectIndex)
            return;

        if (null != m_objSpecialReward)
        {
            Object.DestroyObject(m_objSpecialReward);
            m_objSpecialReward = null;
        }

        if (null != m_objSpecialRewardItem)
        {
            Object.DestroyObject(m_objSpecialRewardItem);
            m_objSpecialRewardItem = null;
        }

        // A delay of 0 lets Update see the result delay expire on the next frame.
        SetBattleResult(0);
    }

    // Network Process
    public void ReceiveBattleResult(NkDeserializePacket _DeserializePacket)
    {
        // Packets must be read in this order: the result header, ui8SoldierCount soldier packets,
        // ui8AcquiredItemCount item packets, then the special reward indices.
        GS_BATTLE_ADVENTURE_RESULT_NFY Result = _DeserializePacket.GetPacket<GS_BATTLE_ADVENTURE_RESULT_NFY>();
        m_bIsVipBonus = Result.bIsVipBonus;
        m_i32StarCount = Result.ui8StarCount;

        m_i32RewardGold = Result.i32RewardGold;

        // The battle counts as won only when ui8WinAlly is 0.
        m_bIsBattleWin = (0 == Result.ui8WinAlly) ? true : false;
        m_eAdventureMode = (eADVENTURE_MODE)Result.ui8Difficulty;

        // Stores the new play count in the player's adventure info, creating an entry if the quest
        // has none yet.
        GAME.USER_ADVENTURE_PLAY_INFO sCurAdventure = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().GetPlayerAdventure_PlayInfo(Result.ui8Difficulty, Result.i32QuestUnique);
        if (null == sCurAdventure)
        {
            sCurAdventure = new USER_ADVENTURE_PLAY_INFO();
            sCurAdventure.i32QuestUnique = Result.i32QuestUnique;
            sCurAdventure.ui8Difficulty = Result.ui8Difficulty;
            sCurAdventure.ui8PlayCount = Result.ui8PlayCount;
        }
        else
        {
            sCurAdventure.ui8PlayCount = Result.ui8PlayCount;
        }

        NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().SetPlayerAdventure_PlayInfo(sCurAdventure);
        StageWorld.BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_ADVENTURE;

        m_RoomInfo = new ADVENTURE_ROOM_INFO();
        m_RoomInfo.Set(NrTSingleton<AdventureManager>.Instance.RoomInfo);

        // A loss during a continue-repeat ends the repeat; the message box is shown unless the
        // server forced the close.
        if (m_RoomInfo.eBattleType == eADVENTURE_BATTLE_TYPE.REPEAT_CONTINUE_BATTLE)
        {
            if (m_bIsBattleWin == false)
            {
                NrTSingleton<AdventureManager>.Instance.CloseRepeatBattle();

                if (false == Result.bIsForceClose)
                    LoadMsgBox(NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("507"));
            }
        }

        int i32StarCount = NrTSingleton<AdventureManager>.Instance.GetAdventureClearStarCount((GAME.eADVENTURE_MODE)m_RoomInfo.ui8Difficulty, m_RoomInfo.i32QuestUnique);
        // The star effect plays only when the new count exceeds the stored clear count: 1 stored
        // and 3 earned enables it, while 3 and 3 does not.
        if (i32StarCount < m_i32StarCount)
        {
            m_bOnStarEffect = true;
        }

        for (int i = 0; i < Result.ui8SoldierCount; ++i)
        {
            GS_BATTLE_NEWRESULT_SOLDIER Soldier = _DeserializePacket.GetPacket<GS_BATTLE_NEWRESULT_SOLDIER>();
            ReceiveSoldier(Soldier);
        }

        for (int i = 0; i < Result.ui8AcquiredItemCount; ++i)
        {
            GS_BATTLE_RESULT_ITEM AcquiredItem = _DeserializePacket.GetPacket<GS_BATTLE_RESULT_ITEM>();

            ReceiveAcquiredItem(AcquiredItem);
        }

        for (int i = 0; i < ConstData.i32MaxSpecialRewardCount; ++i)
        {
            m_arrSpecialRewardIndex[i] = Result.arrSpecialRewardIndex[i];
        }

        // A win goes through the card pick; a loss shows the result after 4 s.
        if (true == m_bIsBattleWin)
        {
            InitializeSpecialReward(Result.i32SpecialRewardUnique);
        }
        else
        {
            SetBattleResult(ConstData.fMaxDefeatDelayTime);
        }
    }

    public void ReceiveSpecialRewardData(NkDeserializePacket _DeserializePacket)
    {
        // Only the first ack is used, because Update may resend the request every 3 s.
        if (true == m_bIsReceiveSpecialReward)
            return;

        m_bIsReceiveSpecialReward = true;

        GS_BATTLE_SREWARD_ACK Result = _DeserializePacket.GetPacket<GS_BATTLE_SREWARD_ACK>();

        m_i32SpecialRewardGold = Result.m_nRewardRealMoney;

        m_i32SpecialRewardUnique = Result.m_nRewardUnique;
        m_i32SpecialRewardReceiveIndex = Result.m_nRewardProductIndex;

        // Soldier packets here repeat soldier ids from the battle, so ReceiveSoldier adds their
        // experience to the special reward fields.
        for (int i = 0; i < Result.m_nRewardNumSoldiers; ++i)
        {
            GS_BATTLE_NEWRESULT_SOLDIER Soldier = _DeserializePacket.GetPacket<GS_BATTLE_NEWRESULT_SOLDIER>();

            ReceiveSoldier(Soldier);
        }

        for (int i = 0; i < Result.m_nRewardNumItems; ++i)
        {
            GS_BATTLE_RESULT_ITEM AcquiredItem = _DeserializePacket.GetPacket<GS_BATTLE_RESULT_ITEM>();

            ReceiveAcquiredItem(AcquiredItem);
        }

        if (!Result.bGiveVal)
        {
            // A notification is queued when bGiveVal is false; the reveal still goes ahead.
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("633"), SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);
        }
        SetSpecialReward();
    }

    public void RequestSelectSpecialReward(int _i32SelectIndex)
    {
        // Without a reward unique there is nothing to request.
        if (0 == m_i32SpecialRewardUnique)
            return;

        // Re-arms the 3-second retry deadline that Update uses until the ack arrives.
        m_fSpecialRewardRequestTime = Time.realtimeSinceStartup + (ConstData.fMaxSpecialRewardRequestTime);
        m_i32SpecialRewardSelectIndex = _i32SelectIndex;

        // The packet carries only the reward unique; the picked index stays local and is used to
        // place the granted product under that card.
        GS_BATTLE_SREWARD_REQ Request = new GS_BATTLE_SREWARD_REQ();
        Request.m_nRewardUnique = m_i32SpecialRewardUnique;
        SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BATTLE_SREWARD_REQ, Request);
    }

    /// <summary>
    /// The first packet for a soldier id becomes the base record; later packets only add
    /// experience. A battle gain of 100 plus a reward packet of 30 shows 130 in the level view.
    /// </summary>
    void ReceiveSoldier(GS_BATTLE_NEWRESULT_SOLDIER _Soldier)
    {
        if (null == _Soldier)
            return;

        if (false == m_dicSoldierData.ContainsKey(_Soldier.SolID))
        {
            GS_BATTLE_NEWRESULT_SOLDIER_EX SoldierData = new GS_BATTLE_NEWRESULT_SOLDIER_EX();
            SoldierData.SoldierData = _Soldier;
            m_dicSoldierData.Add(_Soldier.SolID, SoldierData);
        }
        else
        {
            GS_BATTLE_NEWRESULT_SOLDIER_EX SoldierData = m_dicSoldierData[_Soldier.SolID];
            SoldierData.i32SpecialRewardLevelExp += _Soldier.i32AddExp;
            SoldierData.i32SpecialRewardEvolutionExp += _Soldier.nAddEvolutionExp;
        }
    }

    /// <summary>
    /// Every non-null entry is appended, including duplicates; the mileage item is separated out
    /// later when the lists are drawn.
    /// </summary>
    void ReceiveAcquiredItem(GS_BATTLE_RESULT_ITEM _Item)
    {
        if (null == _Item)
            return;

        m_lstAcquiredItem.Add(_Item);
    }

    /// <summary>
    /// Quest 0 means no quest and fails at once. Otherwise a copy of the room info with the new
    /// quest is sent, so m_RoomInfo is not changed.
    /// </summary>
    bool RequestBattleOpen(int i32QuestUnique)
    {
        if (0 == i32QuestUnique)
            return false;

        ADVENTURE_ROOM_INFO RoomInfo = new ADVENTURE_ROOM_INFO();
        RoomInfo.Set(m_RoomInfo);
        RoomInfo.i32QuestUnique = i32QuestUnique;

        return NrTSingleton<AdventureManager>.Instance.RequestAdventureBattle(RoomInfo);
    }

    /// <summary>
    /// Sends an automatic sell request after a speed battle when either saved sell rank or sell
    /// grade is above 0. Both values are cast to short for the packet.
    /// </summary>
    void RequestItemSell()
    {
        if (false == m_RoomInfo.bIsSpeedBattle)
            return;

        int i16AutoSellRank = PlayerPrefs.GetInt(NrPrefsKey.AUTOSELLRANK, 0);
        int i16AutoSellGrade = PlayerPrefs.GetInt(NrPrefsKey.AUTOSELLGRADE, 0);
        if (0 < i16AutoSellRank || 0 < i16AutoSellGrade)
        {
            GS_ITEM_SELL_AUTO_BABEL_REQ SellReq = new GS_ITEM_SELL_AUTO_BABEL_REQ();
            SellReq.i16BabelAutoSellRank = (short)i16AutoSellRank;
            SellReq.i16BabelAutoSellGrade = (short)i16AutoSellGrade;

            SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ITEM_SELL_AUTO_BABEL_REQ, SellReq);
        }

    }
}

/*
 * Builds the full-screen lobby form. InitializeComponent loads the "Main/DLG_Lobby" layout and
 * destroys the interactive panel's BoxCollider if it has one. SetComponent looks up the controls
 * by name, wires their click handlers, fits the layers to the screen size and sets up the
 * event-dungeon controls. InitData then refreshes the bookmark badges, recomputes the lock state
 * and badge of every content slot, and sends a ranking-open request. The partial files share the
 * control fields and m_dicContentsLimit, so SetComponent's lookups must be done before InitData,
 * whose refresh code writes to those controls; the click handlers read the lock state that
 * InitData stores.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityForms;
using System;
using GAME;

public partial class LobbyMain_DLG : Form
{
    /// <summary>
    /// Layer indices, passed as ints to MoveLayer and SetShowLayer. BG is 0, and the vertical loop
    /// in Set_LayerLocation walks from BOOKMARK up to but not including MAX, so a layer added
    /// before MAX is moved along with the others.
    /// </summary>
    public enum eLOBBY_MAIN_LAYERS
    {
        BG = 0,
        BOOKMARK,
        CHAT,
        WORLD,
        CONTENTS,
        NOTICE,
        ALERT,
        LOCK,
        ABYSS,

        MAX,
    }

    //---------------------------------------
    private const string REWARD_ICON_TEXTUREKEY = "Win_I_Reward";
    /// <summary>
    /// Badge textures; wherever both a reward and a notice apply, the reward key is the one used.
    /// </summary>
    private const string NOTICE_ICON_TEXTUREKEY = "Win_I_Notice04";

    private const float BG_WIDTH = 1280.0f;
    /// <summary>
    /// Fixed background height. SetComponent stretches the background width to the camera but keeps
    /// this height and centres it vertically.
    /// </summary>
    private const float BG_HEIGHT = 960.0f;

    DrawTexture m_dtLobbyBG;

    // Bookmark
    Button m_btnSoldier;
    Button m_btnMission;
    Button m_btnInventory;
    Button m_btnFriend;
    Button m_btnGuild;

    // 장비 강화
    Button m_btnEquipUpgrade;
    Label m_lbEquipUpgrade;

    // Notice
    Box m_bxSoldierNotice;
    Box m_bxBattleNotice;
    Box m_bxGuildNotice;
    Box m_bxCommunityNotice;

    // 월드맵 이동버튼
    Button m_btnChat;
    Box m_bxChatNotice;
    Button m_btnWorldMove;

    /// <summary>
    /// Per-content lock flag, true when the content's buttons should show a lock message instead of
    /// entering. Set_LobbyContentsLimit writes the entry, Update_LobbyContentsNotice hides badges
    /// of locked content, and several click handlers index it directly, so the key must exist
    /// before any of them reads it.
    /// </summary>
    Dictionary<eLOBBY_MAIN_CONTENTS, bool> m_dicContentsLimit = new Dictionary<eLOBBY_MAIN_CONTENTS, bool>();

    /// <summary>
    /// Most contents have two buttons bound to the same handler; Set_LobbyContentsLimit stores the
    /// same lock message in the Data of both.
    /// </summary>
    Button m_btnDailyDungeon;
    Button m_btnDailyDungeon2;
    Button m_btnNewExploration;
    Button m_btnNewExploration2;
    Button m_btnBabelTower;
    Button m_btnBabelTower2;
    Button m_btnAbyss;
    Button m_btnAbyss2;
    Button m_btnMythRaid;
    Button m_btnMythRaid2;
    Button m_btnHunt;
    Button m_btnHunt2;
    Button m_btnAdventureStory;
    Button m_btnAdventureStory2;


    Button m_btnEvent;
    Button m_btnEvent2;

    Button m_btnPvp;
    Button m_btnPvp2;
    
    /// <summary>
    /// Its position is read by GetEventLabelPosition; it is never shown or hidden here.
    /// </summary>
    FlashLabel m_lbEventLabelPosition = null;
    // 천공의 섬 Notice
    DrawTexture m_dtHuntNotice;
    // 대전투 Notice
    DrawTexture m_dtDailyDungeonNotice;
    // 신화 레이드 등장
    DrawTexture m_dtMythRaidNotice;
    //이벤트
    Box m_bxEventNotice;
    Box m_bxEventReward_Notice;
    //신 탐험
    DrawTexture m_dtNewExplorationNotice;
    // 모험
    DrawTexture m_dtAdventureNotice;
    // 바벨
    DrawTexture m_dtBabelAbyssNotice;

    //pvp
    DrawTexture m_dtPvPNotice;
    // 바벨 시즌 점검중
    DrawTexture m_dtBabelTowerLimit;
    // 천공의 섬 시즌 점검중
    DrawTexture m_dtHuntLimit;
    // 대전투 시즌 점검중
    DrawTexture m_dtDailyDungeonLimit;
    // 신화 시즌 점검중
    DrawTexture m_dtMythRaidLimit;
    // 신탐험 시즌 점검중
    DrawTexture m_dtNewExplorationLimit;
    // 모험 점검중
    DrawTexture m_dtAdventureLimit;
    DrawTexture m_dtAbyssLimit;    
    // PVP 시즌 점검중
    DrawTexture m_dtPvpLimit;

    /// <summary>
    /// Content slots walked in order from BABELTOWER to MAX by Set_LimitInit; these values are the
    /// keys of m_dicContentsLimit.
    /// </summary>
    public enum eLOBBY_MAIN_CONTENTS
    {
        BABELTOWER = 0,
        HUNT,
        DAILYDUNGEON,
        MYTHRAID,
        EVENT,
        NEWEXPLORATION,
        ADVENTURE,
        ABYSS,
        PVP,
        MAX,
    }

    //채팅창
    DrawTexture m_DT_ChatBubble_01;
    /// <summary>
    /// The three chat preview controls are filled and shown by AddChat and moved by SetLayerChat.
    /// </summary>
    ChatLabel m_LB_Chat_01;
    DrawTexture m_DT_ChatBubbleTale_01;

    Label m_LB_EventDungeon;
    DrawTexture m_DT_Event_Label;
    Button m_Btn_Event01;

    Label m_LB_EventDungeon2;
    Button m_Btn_Event02;


    //---------------------------------------
    public override void InitializeComponent()
    {
        Form _dlg = this;

        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref _dlg, "Main/DLG_Lobby", G_ID.LOBBY_DLG, true);
        
		// 스케일로 자동으로 올려주는 옵션
		Scale = true;

        ShowSceneType = FormsManager.FORM_TYPE_MAIN;
        DonotDepthChange(UIPanelManager.UI_DEPTH);
        ChangeSceneDestory = false;

        // 로비 UI는 전체 화면으로 Touch 영역에 있어서, 해당 UI 위에 있는 컨트롤이 터치가 안먹는 문제가 존재합니다.
        // 컨트롤 담당으로 OnTouch 가 없다면.. 막는 코드 추가
        if (this.InteractivePanel != null && this.InteractivePanel.gameObject != null)
        {
            BoxCollider interactiveObj = this.InteractivePanel.gameObject.GetComponent<BoxCollider>();
            if (interactiveObj != null)
            {
                UnityEngine.Object.Destroy(interactiveObj);
            }
        }
    }

    /// <summary>
    /// Every lookup here uses an 'as' cast, so each control name must exist in the layout with the
    /// expected type, or the next call on the null field throws.
    /// </summary>
    public override void SetComponent()
    {
        // 로비 배경
        m_dtLobbyBG = GetControl("DT_BG") as DrawTexture;
        m_dtLobbyBG.SetTextureFromBundle("ui/uibutton/LobbyBG");
        m_dtLobbyBG.SetSize(GUICamera.width, BG_HEIGHT);
        // Example: a camera height of 1080 gives y = (1080 - 960) * 0.5 = 60, which centres the
        // background. A camera shorter than 960 gives a negative y, so the background overflows
        // evenly at the top and bottom.
        m_dtLobbyBG.SetLocation(0.0f, (GUICamera.height - BG_HEIGHT) * 0.5f);

        // Link
        SetComponents_BookMark();

        SetComponents_Contents();

        SetComponents_Notice();
        // Runs after the lookups because SetLayerChat, called from here, moves the chat controls
        // fetched in SetComponents_Contents.
        Set_LayerLocation();
        SetComponents_EventDungeon();
    }

    void SetComponents_BookMark()
    {
        m_btnSoldier = GetControl("Btn_Soldier") as Button;
        m_btnSoldier.AddValueChangedDelegate(Click_Soldier);

        m_btnMission = GetControl("Btn_Misson") as Button;
        m_btnMission.AddValueChangedDelegate(Click_Mission);

        m_btnGuild = GetControl("Btn_Guild") as Button;
        m_btnGuild.AddValueChangedDelegate(Click_Guild);

        m_btnInventory = GetControl("Btn_Inventory") as Button;
        m_btnInventory.AddValueChangedDelegate(Click_Inventory);

        m_btnFriend = GetControl("Btn_Friend") as Button;
        m_btnFriend.AddValueChangedDelegate(Click_Friend);


        m_btnEquipUpgrade = GetControl("Btn_EquipmentUpgrade") as Button;
        m_btnEquipUpgrade.AddValueChangedDelegate(Click_EquipUpgrade);
        m_lbEquipUpgrade = GetControl("LB_EquipmentUpgrade") as Label;
        // The equipment-upgrade button gets a handler, but it and its label start hidden here.
        m_btnEquipUpgrade.Visible = false;
        m_lbEquipUpgrade.Visible = false;

        // Set_BookMarkNotice drives these boxes: HERO drives the soldier box, MISSION drives box
        // 02 (the battle field), COMMUNITY drives box 03 and NEWGUILD drives box 04.
        m_bxSoldierNotice = GetControl("Box_Notice01") as Box;
        m_bxBattleNotice = GetControl("Box_Notice02") as Box;
        m_bxCommunityNotice = GetControl("Box_Notice03") as Box;
        m_bxGuildNotice = GetControl("Box_Notice04") as Box;

        m_btnWorldMove = GetControl("Btn_World") as Button;
        m_btnWorldMove.AddValueChangedDelegate(Click_WorldMove);
    }

    void SetComponents_Contents()
    {
        m_lbEventLabelPosition = GetControl("FL_EventLabel") as FlashLabel;

        m_btnChat = GetControl("Btn_Chat") as Button;
        m_btnChat.AddValueChangedDelegate(Click_Chat);
        m_bxChatNotice = GetControl("Box_ChatNotice") as Box;
        // Stays hidden until Update_ChatNotice(true) is called; Click_Chat hides it again.
        m_bxChatNotice.Visible = false;

        // Both buttons of a pair share one handler, which receives the clicked button so that
        // Check_LimitNorify can read that button's Data.
        m_btnDailyDungeon = GetControl("Btn_DailyDungeon") as Button;
        m_btnDailyDungeon.AddValueChangedDelegate(Click_DailyDungeon);
        m_btnDailyDungeon2 = GetControl("Btn_DailyDungeon2") as Button;
        m_btnDailyDungeon2.AddValueChangedDelegate(Click_DailyDungeon);

        m_btnNewExploration = GetControl("Btn_NewExploration") as Button;
        m_btnNewExploration.AddValueChangedDelegate(Click_NewExploration);
        m_btnNewExploration2 = GetControl("Btn_NewExploration2") as Button;
        m_btnNewExploration2.AddValueChangedDelegate(Click_NewExploration);

        m_btnBabelTower = GetControl("Btn_Tower") as Button;
        m_btnBabelTower.AddValueChangedDelegate(Click_BabelTower);
        m_btnBabelTower2 = GetControl("Btn_Tower2") as Button;
        m_btnBabelTower2.AddValueChangedDelegate(Click_BabelTower);

        m_btnAbyss = GetControl("Btn_Abyss") as Button;
        m_btnAbyss.AddValueChangedDelegate(Click_Abyss);
        m_btnAbyss2 = GetControl("Btn_Abyss2") as Button;
        m_btnAbyss2.AddValueChangedDelegate(Click_Abyss);

        m_btnMythRaid = GetControl("Btn_Raid") as Button;
        m_btnMythRaid.AddValueChangedDelegate(Click_MythRaid);
        m_btnMythRaid2 = GetControl("Btn_Raid2") as Button;
        m_btnMythRaid2.AddValueChangedDelegate(Click_MythRaid);


        m_btnHunt = GetControl("Btn_Hunt") as Button;
        m_btnHunt.AddValueChangedDelegate(Click_Hunt);
        m_btnHunt2 = GetControl("Btn_Hunt2") as Button;
        m_btnHunt2.AddValueChangedDelegate(Click_Hunt);
        
        m_btnAdventureStory = GetControl("Btn_AdventureStory") as Button;
        m_btnAdventureStory.AddValueChangedDelegate(Click_AdventureStory);
        m_btnAdventureStory2 = GetControl("Btn_AdventureStory2") as Button;
        m_btnAdventureStory2.AddValueChangedDelegate(Click_AdventureStory);

        m_btnEvent = GetControl("Btn_Event") as Button;
        m_btnEvent.AddValueChangedDelegate(Click_Event);
        m_btnEvent2 = GetControl("Btn_Event2") as Button;
        m_btnEvent2.AddValueChangedDelegate(Click_Event);

        m_btnPvp = GetControl("Btn_PvP") as Button;
        m_btnPvp.AddValueChangedDelegate(Click_PvpSelect);
        m_btnPvp2 = GetControl("Btn_PvP2") as Button;
        m_btnPvp2.AddValueChangedDelegate(Click_PvpSelect);

        m_DT_ChatBubble_01 = GetControl("DT_ChatBubble_01") as DrawTexture;
        // Each chat preview control is set 0.1 lower on z than its layout value. The bubble and
        // tail start hidden until AddChat shows all three controls.
        m_DT_ChatBubble_01.SetLocationZ(m_DT_ChatBubble_01.GetLocation().z - 0.1f);
        m_DT_ChatBubble_01.Visible = false;

        m_LB_Chat_01 = GetControl("LB_Chat_01") as ChatLabel;
        m_LB_Chat_01.SetLocationZ(m_LB_Chat_01.GetLocation().z - 0.1f);

        m_DT_ChatBubbleTale_01 = GetControl("DT_ChatBubbleTale_01") as DrawTexture;
        m_DT_ChatBubbleTale_01.SetLocationZ(m_DT_ChatBubbleTale_01.GetLocation().z - 0.1f);
        m_DT_ChatBubbleTale_01.Visible = false;
    }

    void SetComponents_Notice()
    {
        // Lobby Contents Notice 갱신
        m_dtHuntNotice = GetControl("DT_Alert01") as DrawTexture;
        // These badges are shown by Update_LobbyContentsNotice; the lock marks below are shown by
        // Set_LobbyContentsLimit.
        m_dtDailyDungeonNotice = GetControl("DT_Alert02") as DrawTexture;
        m_dtMythRaidNotice = GetControl("DT_Alert03") as DrawTexture;

        m_bxEventNotice = GetControl("BOX_Alert04") as Box;
        m_bxEventReward_Notice = GetControl("BOX_Alert05") as Box;
        m_dtNewExplorationNotice = GetControl("DT_Alert05") as DrawTexture;
        m_dtAdventureNotice = GetControl("DT_Alert06") as DrawTexture;
        m_dtBabelAbyssNotice = GetControl("DT_Alert07") as DrawTexture;

        m_dtPvPNotice = GetControl("DT_Alert08") as DrawTexture;

        // 바벨 시즌 점검중
        m_dtBabelTowerLimit = GetControl("DT_LockMark01") as DrawTexture;
        // 천공의 섬 시즌 점검중
        m_dtHuntLimit = GetControl("DT_LockMark02") as DrawTexture;
        // 대전투 시즌 점검중
        m_dtDailyDungeonLimit = GetControl("DT_LockMark03") as DrawTexture;
        // 신화 시즌 점검중
        m_dtMythRaidLimit = GetControl("DT_LockMark04") as DrawTexture;
        // 신탐험 시즌 점검중
        m_dtNewExplorationLimit = GetControl("DT_LockMark05") as DrawTexture;
        // 모험 점검중
        m_dtAdventureLimit = GetControl("DT_LockMark06") as DrawTexture;
        // 바벨 최상층 점검중
        m_dtAbyssLimit = GetControl("DT_LockMark07") as DrawTexture;
        // PVP 시즌 점검중
        m_dtPvpLimit = GetControl("DT_LockMark08") as DrawTexture;
    }

    public override void InitData()
    {
        Set_Init();
    }

    /// <summary>
    /// Nothing is refreshed per frame; badges and locks change only when the refresh methods are
    /// called.
    /// </summary>
    public override void Update()
    {
    }

    //---------------------------------------
    void Set_Init()
    {
        // Link
        int nIndex = 0;
        for (nIndex = 0; nIndex < 9; ++nIndex)
        {
            // Casts the values 0 to 8 to BookmarkDlg.TYPE. Set_BookMarkNotice does nothing for a
            // value its switch does not list.
            Set_BookMarkNotice((BookmarkDlg.TYPE)nIndex);
        }

        // Rebuilds the lock dictionary and each content badge from scratch.
        Set_LimitInit();
        Send_GS_RANKING_OPEM_REQ();
    }

    /// <summary>
    /// Spreads the lobby over screens larger than the form. Example: camera 1600 x 1080, form 1280
    /// x 960. x_size is 320, so the right-side layers move 160 right. y_size is 120, so BOOKMARK
    /// moves 110 toward the bottom and every other layer but BG 60. A width difference of at most 10, or a
    /// height difference under 10, is ignored.
    /// </summary>
    void Set_LayerLocation()
    {        
        float x_size = GUICamera.width - GetSizeX();

        if (x_size > 10.0f)
        {
            // Only CONTENTS, ALERT, LOCK and ABYSS move right; BOOKMARK, CHAT, WORLD and NOTICE
            // keep their x position.
            MoveLayer((int)eLOBBY_MAIN_LAYERS.CONTENTS, ChildLocation.RIGHT, x_size * 0.5f);
            MoveLayer((int)eLOBBY_MAIN_LAYERS.ALERT, ChildLocation.RIGHT, x_size * 0.5f);
            MoveLayer((int)eLOBBY_MAIN_LAYERS.LOCK, ChildLocation.RIGHT, x_size * 0.5f);
            MoveLayer((int)eLOBBY_MAIN_LAYERS.ABYSS, ChildLocation.RIGHT, x_size * 0.5f);            
        }

        float y_size = GUICamera.height - GetSizeY();
        // A camera less than 10 taller than the form returns here, so neither the vertical layer
        // shift nor SetLayerChat runs.
        if (y_size < 10.0f)
        {
            return;
        }

        // Every layer but BG, which SetComponent already centres, shifts by half the extra height
        // to stay centred. BOOKMARK shifts all but 10 so it stays near the bottom edge.
        for (int nIndex = (int)eLOBBY_MAIN_LAYERS.BOOKMARK; nIndex < (int)eLOBBY_MAIN_LAYERS.MAX; nIndex++)
        {
            if (nIndex == (int)eLOBBY_MAIN_LAYERS.BOOKMARK)
            {
                MoveLayer(nIndex, ChildLocation.BOTTOM, y_size - 10.0f);
                continue;
            }

            MoveLayer(nIndex, ChildLocation.BOTTOM, y_size * 0.5f);
        }
        // The chat preview controls are moved separately by the same half height; SetLayerChat
        // repeats the height check itself.
        SetLayerChat();
    
    }
}

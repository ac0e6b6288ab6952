/*
 * Builds a PvP selection screen with two entries, colosseum and arena, each reachable through a
 * pair of buttons. InitializeComponent stores the texture bundle paths that SetComponent later
 * applies, so it must run first. SetComponent wires the buttons and then calls Set_BattleButtons,
 * which records which entries are locked in m_dicContentsLock and shows their lock layers. It then
 * calls NoticeCheck, which reads that dictionary, so the lock pass has to come first. The button
 * handlers do not open the next screen themselves; each sends a request packet to the server.
 */
using System.Collections.Generic;
using GAME;
using UnityForms;
using UnityEngine;

public class PvpSelectDlg : Form
{
    private const string REWARD_ICON_TEXTUREKEY = "Win_I_Reward";
    private const string NOTICE_ICON_TEXTUREKEY = "Win_I_Notice04";

    /// <summary>
    /// Values 3 and 4 are the layer indices passed straight to SetShowLayer and SetLayerZ, and they
    /// also serve as keys in m_dicContentsLock.
    /// </summary>
    private enum eBATTLE_LAYER_TYPE
    {
        NONE,
        PVP_LOCK = 3,
        BATTLE_LOCK = 4,
        MAX,
    }

    /// <summary>
    /// Holds an entry only for locked content; a missing key means unlocked.
    /// </summary>
    Dictionary<int, bool> m_dicContentsLock = new Dictionary<int, bool>();

    private DrawTexture m_txColosseumBG;
    private DrawTexture m_txArenaBG;
    private DrawTexture m_txColosseumReward;
    private DrawTexture m_txArenaReward;
    private DrawTexture m_txBG;

    private Button m_btnColosseum;
    private Button m_btnColosseum2;
    private Button m_btnArena;
    private Button m_btnArena2;

    private Label m_lbColosseumLock;
    private Label m_lbArenaLock;

    string m_Colosseum_img;
    string m_Arena_img;
    string m_BG_img;

    public override void InitializeComponent()
    {
        Form form = this;
        Scale = true;
        form.AlwaysUpdate = true;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Main/DLG_PvPSelect", G_ID.PVPSELECT_DLG, false, true);

        //전체 배경
        ShowBlackBG(1f);

        //콜로세움 랭킹
        m_Colosseum_img = "ui/pvp/colosseumselect";

        //아레나 랭킹
        m_Arena_img = "ui/pvp/arenaselect";

        //배경
        m_BG_img = "ui/pvp/plunder_main";
    }

    public override void SetComponent()
    {
        m_txColosseumBG = GetControl("DT_Image_Colosseum") as DrawTexture;
        m_txArenaBG = GetControl("DT_Image_Arena") as DrawTexture;
        m_txBG = GetControl("DT_ImageBG") as DrawTexture;

        m_txColosseumReward = GetControl("DT_ColosseumReward") as DrawTexture;
        // The reward icons start hidden, so NoticeCheck only ever has to turn them on.
        m_txColosseumReward.Visible = false;
        m_txArenaReward = GetControl("DT_ArenaReward") as DrawTexture;
        m_txArenaReward.Visible = false;

        m_lbColosseumLock = GetControl("LB_ColosseumLock") as Label;
        m_lbArenaLock = GetControl("LB_ArenaLock") as Label;

        m_btnColosseum = GetControl("BT_Colosseum1") as Button;
        m_btnColosseum.AddValueChangedDelegate(Click_NewColosseum);

        m_btnColosseum2 = GetControl("BT_Colosseum2") as Button;
        m_btnColosseum2.AddValueChangedDelegate(Click_NewColosseum);

        m_btnArena = GetControl("BT_Arena1") as Button;
        m_btnArena.AddValueChangedDelegate(Click_Arena);

        m_btnArena2 = GetControl("BT_Arena2") as Button;
        m_btnArena2.AddValueChangedDelegate(Click_Arena);

        m_txColosseumBG.SetTextureFromBundle(m_Colosseum_img);
        m_txArenaBG.SetTextureFromBundle(m_Arena_img);
        m_txBG.SetTextureFromBundle(m_BG_img);

        //버튼성 타입 설정
        Set_BattleButtons();

        NoticeCheck();

        SetScreenCenter();
    }

    public void NoticeCheck()
    {
        //Arena보상 존재 여부
        bool bArenaReward = false;
        bool bNotice = false;

        // If there is no character info, both icons stay hidden as SetComponent left them.
        NrMyCharInfo kCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (kCharInfo != null)
        {
            //추가 : 신규 콜로세움 보상
            if (!Is_Lock(eBATTLE_LAYER_TYPE.PVP_LOCK)
                && !NrTSingleton<ContentsLimitManager>.Instance.IsLimitNewColosseum()
                && kCharInfo.IsCanGetNewColosseumReward)
            {
                m_txColosseumReward.Visible = true;
            }

            if (!Is_Lock(eBATTLE_LAYER_TYPE.BATTLE_LOCK)
                && NrTSingleton<ContentsLimitManager>.Instance.IsArenaMode()
                && !NrTSingleton<ContentsLimitManager>.Instance.IsLimitArena())
            {
                // A zero ArenaReward counts as a reward to collect, and the reward texture takes
                // priority over the notice texture. For example, ArenaReward 0 with 3 tickets
                // shows the reward icon. ArenaReward 1 with 0 tickets hides the icon, even though
                // the notice texture is still assigned.
                if (kCharInfo.ArenaReward == 0)
                {
                    bArenaReward = true;
                }

                if (kCharInfo.Arena_TicketNum > 0)
                {
                    bNotice = true;
                }
            }

            m_txArenaReward.Visible = (bNotice | bArenaReward);
            m_txArenaReward.SetTexture(bArenaReward ? REWARD_ICON_TEXTUREKEY : NOTICE_ICON_TEXTUREKEY);
        }
    }

    /// <summary>
    /// Returns false for any type that Set_LockButtons has not registered.
    /// </summary>
    private bool Is_Lock(eBATTLE_LAYER_TYPE eLayer)
    {
        if (!m_dicContentsLock.ContainsKey((int)eLayer))
        {
            return false;
        }

        return m_dicContentsLock[(int)eLayer];
    }

    //버튼성 타입 설정
    private void Set_BattleButtons()
    {
        // Both lock layers are hidden and the dictionary is cleared first, so a repeat call starts
        // from an unlocked state. This also keeps the Add in Set_LockButtons from meeting a
        // duplicate key.
        SetShowLayer((int)eBATTLE_LAYER_TYPE.PVP_LOCK, false);
        SetShowLayer((int)eBATTLE_LAYER_TYPE.BATTLE_LOCK, false);

        m_dicContentsLock.Clear();

        NrMyCharInfo kMyInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (kMyInfo == null)
        {
            return;
        }

        bool bLimit = false;
        bool bPatchLevelMax = true;

        bPatchLevelMax = NPatch.Launcher.Instance.IsPatchLevelMax();

        // The colosseum entry counts as content-limited only when both the infinity battle and the
        // new colosseum limits are on.
        bLimit = NrTSingleton<ContentsLimitManager>.Instance.IsLimitInfiBattle()
            && NrTSingleton<ContentsLimitManager>.Instance.IsLimitNewColosseum();

        int nlevel = (NrTSingleton<ContentsLimitManager>.Instance.IsLimitNewColosseum()) ? NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.PLAYERACHIEVEMENT_CONTENTTYPE_COLISEUM) :
            NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.PLAYERACHIEVEMENT_CONTENTTYPE_NEWCOLISEUM);

        // Locks the colosseum entry if content is limited, the patch level is not at maximum, or
        // the player's achievement level is below the required level. For example, level 5 against
        // a required 10 locks it with a level message for 10.
        if (bLimit || !bPatchLevelMax || (NrTSingleton<PlayerAchievement_Manager>.Instance.GetPlayerAchieveLevel() < nlevel))
        {
            Set_LockButtons(eBATTLE_LAYER_TYPE.PVP_LOCK, bLimit, nlevel, bPatchLevelMax);
        }

        // Outside arena mode the arena entry gets no lock entry, so its lock layer stays hidden
        // and Is_Lock reports it unlocked.
        if (NrTSingleton<ContentsLimitManager>.Instance.IsArenaMode())
        {
            bLimit = NrTSingleton<ContentsLimitManager>.Instance.IsLimitArena();

            if (!NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.PLAYERACHIEVEMENT_CONTENTTYPE_PVP) ||
                !bPatchLevelMax || bLimit)
            {
                Set_LockButtons(eBATTLE_LAYER_TYPE.BATTLE_LOCK, bLimit,
                    NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.PLAYERACHIEVEMENT_CONTENTTYPE_PVP),
                    bPatchLevelMax);
            }
        }
    }

    /// <summary>
    /// Picks one message by priority: the patch-level text first, then the limit text, then the
    /// required-level text.
    /// </summary>
    private void Set_LockButtons(eBATTLE_LAYER_TYPE eType, bool bLimit, int nlevel, bool bPatchLevelMax)
    {
        string Text = string.Empty;
        if (false == bPatchLevelMax)
        {
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref Text,
                NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3718"));
        }
        else if (bLimit)
        {
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref Text,
                NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3516"));
        }
        else
        {

            // Fills the "level" parameter of the notify text with the required level.
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref Text,
                NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("996"), "level", nlevel.ToString());
        }

        int nTagertLayer = (int)eType;
        SetShowLayer(nTagertLayer, true);
        SetLayerZ(nTagertLayer, -0.4f);

        // Add throws if this type is already present; Set_BattleButtons avoids that by clearing
        // the dictionary first and locking each type at most once.
        m_dicContentsLock.Add((int)eType, true);
        switch (eType)
        {
            case eBATTLE_LAYER_TYPE.PVP_LOCK:
                m_lbColosseumLock.SetText(Text);
                break;
            case eBATTLE_LAYER_TYPE.BATTLE_LOCK:
                m_lbArenaLock.SetText(Text);
                break;
        }
    }

    //아레나 버튼
    private void Click_Arena(IUIObject _obj)
    {
        PROTOCOL.GAME.GS_ARENA_RANK_GET_REQ kPacket = new PROTOCOL.GAME.GS_ARENA_RANK_GET_REQ();
        // Requests arena rankings with person ID 0; the screen that follows depends on the
        // server's reply.
        kPacket.i64PersonID = 0L;
        PROTOCOL.SendPacket.GetInstance().SendObject((short)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ARENA_RANK_GET_REQ, kPacket);
    }

    //신규 콜로세움 버튼
    private void Click_NewColosseum(IUIObject _obj)
    {
        // Sends nothing when the new colosseum is content-limited or the achievement check does
        // not allow it.
        if (NrTSingleton<ContentsLimitManager>.Instance.IsLimitNewColosseum() ||
            NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.PLAYERACHIEVEMENT_CONTENTTYPE_NEWCOLISEUM) == false)
        {
            return;
        }

        PROTOCOL.GAME.GS_NEWCOLOSSEUM_INFO_REQ kPacket = new PROTOCOL.GAME.GS_NEWCOLOSSEUM_INFO_REQ();

        PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWCOLOSSEUM_INFO_REQ, kPacket);
    }
}

/*
 * Shows one castle's squad layout in a nine-slot grid, with each slot's soldiers, two potion slots
 * and the attack, quick-attack, return and position-change buttons. Refresh asks the server for
 * the layout. SetLegionInfo, AddUserInfo and AddSolInfo then fill the fields and
 * m_dicMilitaryInfo, and SetUserIconTexture draws the grid. Clicking a slot goes through
 * SetSelectUser, which updates the text, buttons, potions and soldier icons. AddUserInfo must run
 * before AddSolInfo for the same squad, because soldiers are attached only to a squad already in
 * the dictionary. When a defended castle has no squads, SetEcoMode fills the grid from the
 * castle's eco table instead.
 */
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;
public class KingsWar_SearchDetailInfo_DLG : Form
{
    /// <summary>
    /// The arrays and loops below use the literal values 9 and 2, which match these limits.
    /// </summary>
    private const int MAX_USER_COUNT = 9;
    private const int MAX_MILITARY_ITEM_COUNT = 2;
    private const int MAX_SOL_BATCH_COUNT = 9;
    /// <summary>
    /// Sent back to the server in Refresh and overwritten from each ACK in SetLegionInfo.
    /// </summary>
    private KingsWar_SearchDetailInfo_DLG.KINGSWAR_SEARCHDETAIL_SHOWMODE m_eShowMode;
    private eLEGION_STATE m_eLegionState;
    private long m_i64LegionID;
    private long m_i64GuildID;
    private bool m_bIsAttack;
    /// <summary>
    /// Set in SetLegionInfo when the shown guild ID equals the player's guild ID. SetSelectUser
    /// uses it to offer the start button on empty slots.
    /// </summary>
    private bool m_isMyGuild;
    /// <summary>
    /// Grid slot (batch index) of the last selected squad. OnClickItemSlot, SendPotionData and
    /// SetMilitaryItem use it to find the squad whose potions are shown.
    /// </summary>
    private int m_SelectedIndex;
    /// <summary>
    /// True while slot clicks swap squads instead of selecting them. OnClickMilitaryPosChangeMode
    /// toggles it.
    /// </summary>
    private bool m_isChangePosMode;
    private string strChangeModeDownloadFilePath = string.Format("{0}", "UI/Mine/fx_mineface_ui" + NrTSingleton<UIDataManager>.Instance.AddFilePath);
    private string strAttackBGPath = "ui/kingswar/KingsWar_AtkBG";
    private string strDefenseBGPath = "ui/kingswar/KingsWar_DefBG";
    /// <summary>
    /// Squads keyed by batch index 0 to 8. Each key is also the grid slot where that squad is
    /// drawn, so the key and UserInfoData.ui8BatchIndex must be kept equal.
    /// </summary>
    private Dictionary<int, KingsWarMilitaryUserInfo> m_dicMilitaryInfo = new Dictionary<int, KingsWarMilitaryUserInfo>();
    /// <summary>
    /// Eco groups keyed by the grid slot they were placed in, in the order SetEcoMode met them in
    /// the castle's eco list.
    /// </summary>
    private Dictionary<int, ECO> m_dicEcoGroupInfo = new Dictionary<int, ECO>();
    private KingsWarCastleInfo m_CastleInfo = new KingsWarCastleInfo();
    /// <summary>
    /// First slot picked in position-change mode, or -1 when no first pick is pending.
    /// </summary>
    private int m_ChangePosFirstIndex = -1;
    public enum KINGSWAR_SEARCHDETAIL_SHOWMODE
    {
        MYGUILD = 0,
        ATTACK,
        DEFENCE
    }
    private DrawTexture m_dtBG;
    private Button m_btStart;
    private Button m_btStartNow;
    private Button m_btReturn;
    private Button m_btChange;
    private Label m_lbChange;
    private Label m_lbBattleScore;
    private Label m_lbTitle;
    private Label m_lbUserInfor;
    private Label m_lbGuildName;
    private ItemTexture[] m_itSmallUser = new ItemTexture[9];
    private Button[] m_btSmallUser = new Button[9];
    private Label[] m_lbSmallUserNum = new Label[9];
    private DrawTexture[] m_dtSelectedUser = new DrawTexture[9];
    private DrawTexture[] m_dtMyUser = new DrawTexture[9];
    private DrawTexture[] m_DT_Crown = new DrawTexture[9];
    private ItemTexture[] m_itSolInfo = new ItemTexture[9];
    private DrawTexture[] m_dtSolInfoBG = new DrawTexture[9];
    private Button[] m_btItemSlot = new Button[2];
    private DrawTexture[] m_dtItemSlot = new DrawTexture[2];
    private Label[] m_lbItemNum = new Label[2];
    /// <summary>
    /// Loads the dialog layout, centres it and dims the screen behind it at half opacity.
    /// </summary>
    public override void InitializeComponent()
    {
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "KingsWar/DLG_KingswarSearchDetailInfo", G_ID.KINGSWAR_SEARCHDETAIL_DLG, false);
        this.SetScreenCenter();
        base.ShowBlackBG(0.5f);
    }
    /// <summary>
    /// Binds every control by its layout name and wires the click handlers. It must run before
    /// Init, which touches these controls.
    /// </summary>
    public override void SetComponent()
    {
        this.m_dtBG = (base.GetControl("DT_BG") as DrawTexture);
        this.m_btStart = (base.GetControl("BT_Start") as Button);
        this.m_btStart.Click = new EZValueChangedDelegate(this.OnClickMilitaryAttack);
        this.m_btStartNow = (base.GetControl("BT_StartNow") as Button);
        this.m_btStartNow.Click = new EZValueChangedDelegate(this.OnClickMilitarySmartAttack);
        this.m_btReturn = (base.GetControl("BT_End") as Button);
        this.m_btReturn.Click = new EZValueChangedDelegate(this.OnClickMilitaryReturn);
        this.m_btChange = (base.GetControl("BT_Change") as Button);
        this.m_btChange.Click = new EZValueChangedDelegate(this.OnClickMilitaryPosChangeMode);
        this.m_lbChange = (base.GetControl("LB_BattleScore_C") as Label);
        this.m_lbBattleScore = (base.GetControl("LB_BattleScore") as Label);
        this.m_lbTitle = (base.GetControl("LB_Title") as Label);
        this.m_lbTitle.SetText(string.Empty);
        this.m_lbUserInfor = (base.GetControl("LB_UserInform") as Label);
        this.m_lbGuildName = (base.GetControl("LB_GuildName") as Label);
        this.m_lbGuildName.SetText(string.Empty);
        for (int i = 0; i < 9; i++)
        {
            // Slot names are numbered from 01 with two digits. For example, i = 0 looks up
            // "IT_Solface01" and i = 8 looks up "IT_Solface09".
            this.m_itSmallUser[i] = (base.GetControl(string.Format("IT_Solface{0:D2}", i + 1)) as ItemTexture);
            this.m_btSmallUser[i] = (base.GetControl(string.Format("Btn_AtkSol{0:D2}", i + 1)) as Button);
            this.m_lbSmallUserNum[i] = (base.GetControl(string.Format("LB_SolNum{0:D2}", i + 1)) as Label);
            this.m_dtMyUser[i] = (base.GetControl(string.Format("DT_SolSelct{0:D2}", i + 1)) as DrawTexture);
            this.m_dtSelectedUser[i] = (base.GetControl(string.Format("DT_SlotSelect{0:D2}", i + 1)) as DrawTexture);
            this.m_DT_Crown[i] = (base.GetControl(string.Format("DT_Crown{0:D2}", i + 1)) as DrawTexture);
        }
        for (int i = 0; i < 9; i++)
        {
            this.m_itSolInfo[i] = (base.GetControl(string.Format("IT_SolInfo{0:D2}", i + 1)) as ItemTexture);
            this.m_dtSolInfoBG[i] = (base.GetControl(string.Format("DT_SolInfoBG{0:D2}", i + 1)) as DrawTexture);
        }
        for (int i = 0; i < 2; i++)
        {
            this.m_dtItemSlot[i] = (base.GetControl(string.Format("DT_ItemSlot{0:D2}", i + 1)) as DrawTexture);
            this.m_btItemSlot[i] = (base.GetControl(string.Format("BT_ItemSlot{0:D2}", i + 1)) as Button);
            // The slot number (0 or 1) is stored on the button. OnClickItemSlot reads it back to
            // know which potion slot was pressed.
            this.m_btItemSlot[i].data = i;
            this.m_btItemSlot[i].Click = new EZValueChangedDelegate(this.OnClickItemSlot);
            this.m_lbItemNum[i] = (base.GetControl(string.Format("LB_ItemNum{0:D2}", i + 1)) as Label);
        }
        // Init runs first so the grid is empty before the normal selection handler is attached.
        this.Init();
        this.SetUserIconEvent(new EZValueChangedDelegate(this.OnClickUserIcon));
    }
    /// <summary>
    /// Returns the dialog to its empty state: hides the buttons and labels, drops all squad and eco
    /// data, and clears both icon rows.
    /// </summary>
    public void Init()
    {
        this.SetStartButton(false, true, null);
        this.SetPosChangeButton(false);
        this.m_lbBattleScore.Visible = false;
        this.m_lbUserInfor.Visible = false;
        this.m_dicMilitaryInfo.Clear();
        this.m_dicEcoGroupInfo.Clear();
        this.InitUserIcon();
        this.InitSolIcon();
    }
    /// <summary>
    /// Clears every squad portrait and its markers. It also stores the slot number in each button's
    /// Data, which the click handlers read back as the batch index.
    /// </summary>
    public void InitUserIcon()
    {
        for (int i = 0; i < 9; i++)
        {
            this.m_itSmallUser[i].ClearData();
            this.m_btSmallUser[i].Data = i;
            this.m_dtSelectedUser[i].Visible = false;
            this.m_dtMyUser[i].Visible = false;
            this.m_DT_Crown[i].Visible = false;
        }
        this.SetUserIconNoClick();
    }
    public void SetUserIconNoClick()
    {
        for (int i = 0; i < 9; i++)
        {
            this.m_dtSelectedUser[i].Visible = false;
        }
    }
    /// <summary>
    /// Only one selection frame is visible at a time: all frames are hidden first, then only the
    /// given slot is set.
    /// </summary>
    private void SetUserIconClicked(int index, bool visible)
    {
        this.SetUserIconNoClick();
        this.m_dtSelectedUser[index].Visible = visible;
    }
    private void SetUserIconLeader(int index)
    {
    }
    private void SetUserIconEvent(EZValueChangedDelegate func)
    {
        for (int i = 0; i < 9; i++)
        {
            this.m_btSmallUser[i].Click = func;
        }
    }
    /// <summary>
    /// Hides all nine soldier portraits and resets their backgrounds to the empty frame, so a squad
    /// with fewer soldiers leaves no old icons behind.
    /// </summary>
    public void InitSolIcon()
    {
        for (int i = 0; i < 9; i++)
        {
            this.m_itSolInfo[i].Visible = false;
            this.m_dtSolInfoBG[i].SetTexture("Win_T_ItemEmpty");
        }
    }
    /// <summary>
    /// Shows both potion slots as off with a count of 0. Used when an empty grid slot is selected.
    /// </summary>
    private void InitPotionData()
    {
        this.m_dtItemSlot[0].SetTexture("Win_I_BuffOff");
        this.m_dtItemSlot[0].Visible = true;
        this.m_lbItemNum[0].SetText("0");
        this.m_dtItemSlot[1].SetTexture("Win_I_BuffOff");
        this.m_dtItemSlot[1].Visible = true;
        this.m_lbItemNum[1].SetText("0");
    }
    /// <summary>
    /// For each of the two slots: an item with a positive count shows the potion texture, if
    /// KingsWarManager finds it, plus the count. An item with count 0 or less shows the off texture
    /// and "0". No item shows the off texture and the stored count.
    /// </summary>
    public void SetPotionData(KingsWarMilitaryUserInfo info)
    {
        if (info == null)
        {
            return;
        }
        for (int i = 0; i < 2; i++)
        {
            if (info.UserInfoData.nItemUnique[i] > 0)
            {
                if (0 >= info.UserInfoData.nItemNum[i])
                {
                    this.m_dtItemSlot[i].SetTexture("Win_I_BuffOff");
                    this.m_lbItemNum[i].SetText("0");
                    continue;
                }
                else
                {
                    KINGSWAR_POTION_DATA potionData = NrTSingleton<KingsWarManager>.Instance.GetPotionData(info.UserInfoData.nItemUnique[i]);
                    if (potionData != null)
                    {
                        this.m_dtItemSlot[i].SetTexture(potionData.m_strTextureKey);
                    }
                }
            }
            else
            {
                this.m_dtItemSlot[i].SetTexture("Win_I_BuffOff");
            }
            this.m_lbItemNum[i].SetText(info.UserInfoData.nItemNum[i].ToString());
        }
    }
    /// <summary>
    /// A player with no guild (guild ID 0 or less) never sees these buttons, whatever is asked. The
    /// data is stored on the start and return buttons; OnClickMilitaryReturn reads it as the
    /// squad's slot.
    /// </summary>
    private void SetStartButton(bool bVisible, bool isAttackButton = true, object data = null)
    {
        if (NrTSingleton<NewGuildManager>.Instance.GetGuildID() <= 0L)
        {
            bVisible = false;
        }
        this.m_btStart.Visible = bVisible;
        this.m_btReturn.Visible = bVisible;
        this.m_btStartNow.Visible = bVisible;
        this.m_btStart.data = data;
        this.m_btReturn.data = data;
        // Attack mode enables start and quick start and disables return. Return mode is the
        // reverse, used when the player's own squad is selected.
        if (isAttackButton)
        {
            this.m_btStart.SetControlState(UIButton.CONTROL_STATE.NORMAL);
            this.m_btStartNow.SetControlState(UIButton.CONTROL_STATE.NORMAL);
            this.m_btReturn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        }
        else
        {
            this.m_btStart.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            this.m_btStartNow.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            this.m_btReturn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        }
    }
    private void SetPosChangeButton(bool bVisible)
    {
        this.m_btChange.Visible = bVisible;
        this.m_lbChange.Visible = bVisible;
    }
    /// <summary>
    /// Linear search for the first squad with both this person ID and this military unique. Returns
    /// null when none matches.
    /// </summary>
    private KingsWarMilitaryUserInfo GetMilitaryInfo(long PersonID, byte MilitaryUnique)
    {
        foreach (KeyValuePair<int, KingsWarMilitaryUserInfo> current in this.m_dicMilitaryInfo)
        {
            if (current.Value.i64PersonID == PersonID)
            {
                if (current.Value.ui8MilitaryUnique == MilitaryUnique)
                {
                    return current.Value;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Lookup by grid slot. A negative slot, such as the -1 pick marker, or an empty slot gives
    /// null.
    /// </summary>
    private KingsWarMilitaryUserInfo GetMilitaryInfo(int ui8BatchIndex)
    {
        if (ui8BatchIndex < 0)
        {
            return null;
        }
        if (!this.m_dicMilitaryInfo.ContainsKey(ui8BatchIndex))
        {
            return null;
        }
        return this.m_dicMilitaryInfo[ui8BatchIndex];
    }
    /// <summary>
    /// With no castle info there is nothing to ask for, so the dialog closes. Otherwise it requests
    /// the layout for this castle in the current show mode.
    /// </summary>
    public void Refresh()
    {
        if (this.m_CastleInfo == null)
        {
            this.Close();
            return;
        }
        GS_KINGSWAR_MILITARY_SOLINFO_REQ gS_KINGSWAR_MILITARY_SOLINFO_REQ = new GS_KINGSWAR_MILITARY_SOLINFO_REQ();
        gS_KINGSWAR_MILITARY_SOLINFO_REQ.i16CastleID = this.m_CastleInfo.i16CastleID;
        gS_KINGSWAR_MILITARY_SOLINFO_REQ.bShowMode = (byte)this.m_eShowMode;
        SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_KINGSWAR_MILITARY_SOLINFO_REQ, gS_KINGSWAR_MILITARY_SOLINFO_REQ);
    }
    /// <summary>
    /// Takes the header of the layout reply. The title, guild label, background and castle info
    /// change only when the reply names a castle (ID above 0).
    /// </summary>
    public void SetLegionInfo(GS_KINGSWAR_MILITARY_SOLINFO_ACK ACK)
    {
        this.m_eShowMode = (KingsWar_SearchDetailInfo_DLG.KINGSWAR_SEARCHDETAIL_SHOWMODE)ACK.bShowMode;
        this.m_i64LegionID = ACK.i64LegionID;
        this.m_i64GuildID = ACK.i64GuildID;
        this.m_bIsAttack = ACK.IsAttack;
        this.m_eLegionState = (eLEGION_STATE)ACK.ui8LegionState;
        if (ACK.i16CastleID > 0)
        {
            // Only the player's own guild gets the start button here. Other guilds' dialogs keep
            // the hidden state set by Init.
            this.m_isMyGuild = (NrTSingleton<NewGuildManager>.Instance.GetGuildID() == this.m_i64GuildID);
            if (this.m_isMyGuild)
            {
                this.SetStartButton(true, true, null);
            }
            string text = string.Empty;
            if (this.m_bIsAttack)
            {
                this.m_lbTitle.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3803"));
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3810"),
					"targetname",
					TKString.NEWString(ACK.szGuildName)
				});
                this.m_lbGuildName.SetText(text);
                this.m_dtBG.SetTextureFromBundle(this.strAttackBGPath);
            }
            else
            {
                // A defended castle with a guild ID names that guild. One with no guild (ID 0 or
                // less) shows a fixed label instead, on the same defence background.
                if (this.m_i64GuildID > 0L)
                {
                    this.m_lbTitle.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3802"));
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
					{
						NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3860"),
						"targetname",
						TKString.NEWString(ACK.szGuildName)
					});
                    this.m_lbGuildName.SetText(text);
                    this.m_dtBG.SetTextureFromBundle(this.strDefenseBGPath);
                }
                else
                {
                    this.m_lbTitle.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3802"));
                    this.m_lbGuildName.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3858"));
                    this.m_dtBG.SetTextureFromBundle(this.strDefenseBGPath);
                }
            }
            // Replaces the castle info with KingsWarManager's copy. Refresh and the send methods
            // read the castle ID from it.
            this.m_CastleInfo = NrTSingleton<KingsWarManager>.Instance.GetCastleInfo(ACK.i16CastleID);
        }
    }
    public void AddUserInfo(KINGSWAR_MILITARY_USERINFO userInfo)
    {
        // Accepts batch indexes 0 to 8. The icon arrays hold only nine entries, so a higher index
        // would be out of range wherever the squad is drawn.
        if (userInfo == null || userInfo.ui8BatchIndex < 0 || userInfo.ui8BatchIndex >= 9)
        {
            return;
        }
        // The position-change button appears only if the added squad is marked as leader
        // (nLeaderMilitary == 1) and belongs to the current player.
        if (userInfo.nLeaderMilitary == 1 && userInfo.i64PersonID == NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID)
        {
            this.SetPosChangeButton(true);
        }
        KingsWarMilitaryUserInfo kingsWarMilitaryUserInfo = new KingsWarMilitaryUserInfo(false);
        kingsWarMilitaryUserInfo.UserInfoData = userInfo;
        kingsWarMilitaryUserInfo.i64PersonID = userInfo.i64PersonID;
        kingsWarMilitaryUserInfo.ui8MilitaryUnique = userInfo.ui8MilitaryUnique;
        // A second squad with the same batch index replaces the earlier one.
        this.m_dicMilitaryInfo[(int)userInfo.ui8BatchIndex] = kingsWarMilitaryUserInfo;
    }
    /// <summary>
    /// Attaches one soldier to its squad, matched by person ID and military unique. A soldier whose
    /// squad is not yet in the dictionary is dropped.
    /// </summary>
    public void AddSolInfo(KINGSWAR_MILITARY_SOLINFO solInfo)
    {
        if (solInfo == null)
        {
            return;
        }
        KingsWarMilitaryUserInfo militaryInfo = this.GetMilitaryInfo(solInfo.i64PersonID, solInfo.ui8MilitaryUnique);
        if (militaryInfo == null)
        {
            return;
        }
        militaryInfo.AddSolInfo(solInfo);
    }
    /// <summary>
    /// Redraws the whole squad grid. The squad in slot index is selected and crowned; with index
    /// below 0, the first squad met that has a leader soldier is chosen. Squads with no leader
    /// soldier get no portrait.
    /// </summary>
    public void SetUserIconTexture(int index = -1)
    {
        this.InitUserIcon();
        if (this.m_dicMilitaryInfo.Count <= 0)
        {
            // On defence with no squads, the eco groups are drawn instead, unless eco data is
            // already loaded. In every other empty case only the start button is offered.
            if (!this.m_bIsAttack && this.m_dicEcoGroupInfo.Count <= 0)
            {
                this.SetEcoMode();
                return;
            }
            this.SetStartButton(true, true, null);
        }
        long myPersonID = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID;
        bool flag = false;
        foreach (KeyValuePair<int, KingsWarMilitaryUserInfo> current in this.m_dicMilitaryInfo)
        {
            KingsWarMilitaryUserInfo value = current.Value;
            if (value != null)
            {
                if (value.UserInfoData.nLeaderMilitary > 0)
                {
                    this.SetUserIconLeader(value.UserInfoData.ui8BatchIndex);
                }
                KINGSWAR_MILITARY_SOLINFO leaderSol = value.GetLeaderSol();
                if (leaderSol != null)
                {
                    NkListSolInfo nkListSolInfo = new NkListSolInfo();
                    if (NrTSingleton<NewGuildManager>.Instance.GetGuildID() == this.m_i64GuildID)
                    {
                        nkListSolInfo.ShowCombat = true;
                        nkListSolInfo.FightPower = leaderSol.nFightPower;
                        nkListSolInfo.DemiGodFightPower = 0L;
                    }
                    nkListSolInfo.SolLevel = (int)leaderSol.i16Level;
                    nkListSolInfo.SolCharKind = leaderSol.i32Kind;
                    nkListSolInfo.SolGrade = (int)leaderSol.ui8Grade;
                    nkListSolInfo.ShowLevel = false;
                    nkListSolInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(leaderSol.nCostumeUnique);
                    // flag makes sure only one squad is selected and crowned per redraw, even
                    // though every squad is drawn.
                    if (!flag)
                    {
                        if (index < 0 || index == (int)value.UserInfoData.ui8BatchIndex)
                        {
                            this.SetSelectUser((int)value.UserInfoData.ui8BatchIndex);
                            flag = true;
                            this.m_DT_Crown[(int)value.UserInfoData.ui8BatchIndex].Visible = true;
                        }
                    }
                    nkListSolInfo.ShowCombat = false;
                    this.m_itSmallUser[(int)value.UserInfoData.ui8BatchIndex].SetSolImageTexure(eCharImageType.SMALL, nkListSolInfo, false);
                    // Marks the player's own squads so they stand out from guild mates'.
                    if (value.i64PersonID == myPersonID)
                    {
                        this.m_dtMyUser[(int)value.UserInfoData.ui8BatchIndex].Visible = true;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Draws the soldiers of one squad into the nine position slots, using each soldier's
    /// ui8BatchPos as the slot. A null squad leaves all slots empty.
    /// </summary>
    public void SetSolIconTexture(KingsWarMilitaryUserInfo info)
    {
        this.InitSolIcon();
        if (info == null)
        {
            return;
        }
        foreach (KINGSWAR_MILITARY_SOLINFO current in info.SolInfoData)
        {
            NkListSolInfo nkListSolInfo = new NkListSolInfo();
            // The fight power is filled in only when viewing the player's own guild.
            if (NrTSingleton<NewGuildManager>.Instance.GetGuildID() == this.m_i64GuildID)
            {
                nkListSolInfo.ShowCombat = true;
                nkListSolInfo.FightPower = current.nFightPower;
                nkListSolInfo.DemiGodFightPower = 0L;
            }
            nkListSolInfo.SolLevel = (int)current.i16Level;
            nkListSolInfo.SolCharKind = current.i32Kind;
            nkListSolInfo.SolGrade = (int)current.ui8Grade;
            nkListSolInfo.ShowLevel = false;
            nkListSolInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(current.nCostumeUnique);
            this.m_itSolInfo[(int)current.ui8BatchPos].Visible = true;
            this.m_itSolInfo[(int)current.ui8BatchPos].SetSolImageTexure(eCharImageType.SMALL, nkListSolInfo, false);
            // Soldiers with a legend frame for their kind and grade get that frame as their slot
            // background. The others keep the empty frame set by InitSolIcon.
            UIBaseInfoLoader legendFrame = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendFrame(nkListSolInfo.SolCharKind, (int)((byte)nkListSolInfo.SolGrade));
            if (legendFrame != null)
            {
                this.m_dtSolInfoBG[(int)current.ui8BatchPos].SetTexture(legendFrame);
            }
        }
    }
    /// <summary>
    /// Normal selection handler. The slot number stored in the button's Data by InitUserIcon
    /// becomes the selected batch index.
    /// </summary>
    public void OnClickUserIcon(IUIObject obj)
    {
        int index = (int)((IEZDragDrop)obj).Data;
        this.SetSelectUser(index);
    }
    /// <summary>
    /// Makes a slot current. For a filled slot it shows level and name, a state suffix, potions and
    /// battle score, with start or return buttons by owner. For an empty slot it offers placing a
    /// squad there. Both paths end by marking the slot and drawing its soldiers.
    /// </summary>
    public void SetSelectUser(int index)
    {
        this.m_SelectedIndex = index;
        string empty = string.Empty;
        KingsWarMilitaryUserInfo militaryInfo = this.GetMilitaryInfo(index);
        if (militaryInfo != null)
        {
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3808"),
				"count",
				militaryInfo.UserInfoData.i16CharLevel,
				"targetname",
				TKString.NEWString(militaryInfo.UserInfoData.szCharName)
			});
            // State 1 appends one status text. State 2, or a legion that has given up, appends
            // another, so state 1 wins over a given-up legion.
            if (militaryInfo.UserInfoData.nMilitaryState == 1)
            {
                empty = string.Format("{0} ({1})", empty, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1525"));
            }
            else
            {
                if (militaryInfo.UserInfoData.nMilitaryState == 2 || this.m_eLegionState == eLEGION_STATE.GIVEUP)
                {
                    empty = string.Format("{0} ({1})", empty, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1526"));
                }
            }
            // On the player's own squad the buttons switch to return mode, and the slot goes into
            // the return button's data for OnClickMilitaryReturn.
            if (militaryInfo.i64PersonID == NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID)
            {
                this.SetStartButton(true, false, index);
            }
            else
            {
                this.SetStartButton(false, true, null);
            }
            this.SetPotionData(militaryInfo);
            string empty2 = string.Empty;
            // The real total fight power is shown only for the player's own guild; other guilds
            // see a masked value.
            if (this.m_i64GuildID == NrTSingleton<NewGuildManager>.Instance.GetGuildID())
            {
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty2, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3804"),
					"count",
					ANNUALIZED.Convert(militaryInfo.GetTotalFightPower())
				});
            }
            else
            {
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty2, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3804"),
					"count",
					"??????"
				});
            }
            this.m_lbBattleScore.SetText(empty2);
            this.m_lbBattleScore.Visible = true;
        }
        else
        {
            // An empty slot offers the start button, with that slot as data, only for the player's
            // own guild and only outside position-change mode.
            if (!this.m_isChangePosMode && this.m_isMyGuild)
            {
                this.SetStartButton(true, true, index);
            }
            else
            {
                this.SetStartButton(false, true, null);
            }
            this.InitPotionData();
            this.m_lbBattleScore.Visible = false;
        }
        this.m_lbUserInfor.SetText(empty);
        this.m_lbUserInfor.Visible = true;
        this.SetUserIconClicked(index, true);
        this.SetSolIconTexture(militaryInfo);
    }
    /// <summary>
    /// Asks KingsWarManager to send a challenge for this castle with the chosen squad (SELECT). The
    /// quick-start button below sends SMART instead.
    /// </summary>
    public void OnClickMilitaryAttack(IUIObject obj)
    {
        NrTSingleton<KingsWarManager>.Instance.Send_GS_KINGSWAR_CHALLENGE_REQ(this.m_CastleInfo.i16CastleID, eGO_MILITARY_TYPE.SELECT);
    }
    public void OnClickMilitarySmartAttack(IUIObject obj)
    {
        NrTSingleton<KingsWarManager>.Instance.Send_GS_KINGSWAR_CHALLENGE_REQ(this.m_CastleInfo.i16CastleID, eGO_MILITARY_TYPE.SMART);
    }
    /// <summary>
    /// The button's data is the slot set by SetSelectUser. A null value means no own squad is
    /// selected, and nothing happens.
    /// </summary>
    public void OnClickMilitaryReturn(IUIObject obj)
    {
        if (((IEZDragDrop)obj).Data == null)
        {
            return;
        }
        int index = (int)((IEZDragDrop)obj).Data;
        KingsWarMilitaryUserInfo militaryInfo = this.GetMilitaryInfo(index);
        if (militaryInfo == null)
        {
            return;
        }
        // The confirmation text includes the return move time from the KINGSWAR constants.
        // OnStartBackMove runs only when the player confirms, and it gets the squad as its
        // argument.
        long kingsWarConstant = NrTSingleton<KingsWarManager>.Instance.GetKingsWarConstant(eKINGSWAR_CONSTANT.PARTY_RETURN_MOVE_TIME);
        string empty = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("161"),
			"count",
			kingsWarConstant.ToString()
		});
        MsgBoxUI msgBoxUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
        msgBoxUI.SetMsg(new YesDelegate(this.OnStartBackMove), militaryInfo, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("94"), empty, eMsgType.MB_OK_CANCLE, 2);
    }
    /// <summary>
    /// Sends the back-move request. The castle ID is widened into the mine ID field, together with
    /// the squad's military unique, using mode 1.
    /// </summary>
    private void OnStartBackMove(object obj)
    {
        KingsWarMilitaryUserInfo kingsWarMilitaryUserInfo = obj as KingsWarMilitaryUserInfo;
        if (kingsWarMilitaryUserInfo == null)
        {
            return;
        }
        GS_MILITARY_BACKMOVE_REQ gS_MILITARY_BACKMOVE_REQ = new GS_MILITARY_BACKMOVE_REQ();
        gS_MILITARY_BACKMOVE_REQ.i64MineID = (long)this.m_CastleInfo.i16CastleID;
        gS_MILITARY_BACKMOVE_REQ.i8MilitaryUnique = (sbyte)kingsWarMilitaryUserInfo.UserInfoData.ui8MilitaryUnique;
        gS_MILITARY_BACKMOVE_REQ.i8Mode = 1;
        SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MILITARY_BACKMOVE_REQ, gS_MILITARY_BACKMOVE_REQ);
    }
    /// <summary>
    /// Opens the potion list for slot 0 or 1, but only when the selected squad belongs to the
    /// player. The list gets the slot's current item and count.
    /// </summary>
    private void OnClickItemSlot(IUIObject obj)
    {
        if (((IEZDragDrop)obj).Data == null)
        {
            return;
        }
        int index = (int)((IEZDragDrop)obj).Data;
        KingsWarMilitaryUserInfo militaryInfo = this.GetMilitaryInfo(this.m_SelectedIndex);
        if (militaryInfo == null || militaryInfo.i64PersonID != NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID)
        {
            return;
        }
        if (militaryInfo.UserInfoData == null)
        {
            return;
        }
        KingsWar_Battle_PotionList_DLG kingsWar_Battle_PotionList_DLG = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.KINGSWAR_POTION_LIST_DLG) as KingsWar_Battle_PotionList_DLG;
        if (kingsWar_Battle_PotionList_DLG == null)
        {
            return;
        }
        kingsWar_Battle_PotionList_DLG.SetPotionData((eKINGSWAR_POTION_TYPE)index, militaryInfo.UserInfoData.nItemUnique[index], militaryInfo.UserInfoData.nItemNum[index]);
        kingsWar_Battle_PotionList_DLG.Show();
    }
    /// <summary>
    /// Sends a potion change for the selected squad. It sends nothing when the slot holds no
    /// potions and the new count is not positive either, or when the new item and count equal the
    /// current ones. For example, current item 5 with count 3 and new 5 with 3 sends nothing, but
    /// new 5 with 0 sends a request.
    /// </summary>
    public void SendPotionData(eKINGSWAR_POTION_TYPE potionType, int potionUnique, int potionNum)
    {
        KingsWarMilitaryUserInfo militaryInfo = this.GetMilitaryInfo(this.m_SelectedIndex);
        if (militaryInfo == null || militaryInfo.UserInfoData == null)
        {
            return;
        }
        if (militaryInfo.UserInfoData.nItemNum[(int)potionType] <= 0 && potionNum <= 0)
        {
            return;
        }
        if (militaryInfo.UserInfoData.nItemUnique[(int)potionType] == potionUnique && militaryInfo.UserInfoData.nItemNum[(int)potionType] == potionNum)
        {
            return;
        }
        GS_LEGION_MILITARY_ITEM_SET_REQ gS_LEGION_MILITARY_ITEM_SET_REQ = new GS_LEGION_MILITARY_ITEM_SET_REQ();
        gS_LEGION_MILITARY_ITEM_SET_REQ.i64LegionID = this.m_i64LegionID;
        gS_LEGION_MILITARY_ITEM_SET_REQ.uiMilitaryUnique = militaryInfo.UserInfoData.ui8MilitaryUnique;
        gS_LEGION_MILITARY_ITEM_SET_REQ.i32SlotNum = (int)potionType;
        // The previous item and count travel with the new ones, so the request states which slot
        // contents it replaces.
        gS_LEGION_MILITARY_ITEM_SET_REQ.i32PrevItemUnique = militaryInfo.UserInfoData.nItemUnique[(int)potionType];
        gS_LEGION_MILITARY_ITEM_SET_REQ.i32PrevItemNum = militaryInfo.UserInfoData.nItemNum[(int)potionType];
        gS_LEGION_MILITARY_ITEM_SET_REQ.i32UseItemUnique = potionUnique;
        gS_LEGION_MILITARY_ITEM_SET_REQ.i32SlotItemNum = potionNum;
        SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_LEGION_MILITARY_ITEM_SET_REQ, gS_LEGION_MILITARY_ITEM_SET_REQ);
    }
    /// <summary>
    /// Applies a confirmed potion change to the player's own squad. Changes for another legion, an
    /// unknown squad or a slot outside 0 to 1 are ignored.
    /// </summary>
    public void SetMilitaryItem(long i64LegionID, byte uiMilitaryUnique, int i32SlotNum, int i32ItemUnique, int i32ItemNum)
    {
        if (this.m_i64LegionID != i64LegionID)
        {
            return;
        }
        KingsWarMilitaryUserInfo militaryInfo = this.GetMilitaryInfo(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID, uiMilitaryUnique);
        if (militaryInfo == null)
        {
            return;
        }
        if (i32SlotNum < 0 || i32SlotNum >= 2)
        {
            return;
        }
        militaryInfo.UserInfoData.nItemUnique[i32SlotNum] = i32ItemUnique;
        militaryInfo.UserInfoData.nItemNum[i32SlotNum] = i32ItemNum;
        KingsWarMilitaryUserInfo militaryInfo2 = this.GetMilitaryInfo(this.m_SelectedIndex);
        if (militaryInfo2 == null)
        {
            return;
        }
        // The potion row is redrawn only if the updated squad is the one currently selected;
        // otherwise only the stored data changes.
        if (militaryInfo2.i64PersonID == militaryInfo.i64PersonID && militaryInfo2.ui8MilitaryUnique == militaryInfo.ui8MilitaryUnique)
        {
            this.SetPotionData(militaryInfo);
        }
    }
    /// <summary>
    /// Toggles position-change mode. Entering it swaps the slot click handler and attaches an
    /// effect to every slot. Leaving it restores normal selection, removes the effects and asks to
    /// confirm sending the new layout. Both ways clear any pending first pick.
    /// </summary>
    public void OnClickMilitaryPosChangeMode(IUIObject obj)
    {
        if (!this.m_isChangePosMode)
        {
            this.m_isChangePosMode = true;
            this.m_lbChange.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2514"));
            this.SetUserIconEvent(new EZValueChangedDelegate(this.OnClickUserIconChangePos));
            for (int i = 0; i < 9; i++)
            {
                NrTSingleton<FormsManager>.Instance.RequestAttachUIEffect(this.strChangeModeDownloadFilePath, this.m_btSmallUser[i], this.m_btSmallUser[i].GetSize(), null);
                this.m_btSmallUser[i].AddGameObjectDelegate(new EZGameObjectDelegate(this.DrawTextureAddEffectDelegate));
            }
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("93"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MESSAGE);
        }
        else
        {
            this.m_isChangePosMode = false;
            this.m_lbChange.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3807"));
            this.SetUserIconEvent(new EZValueChangedDelegate(this.OnClickUserIcon));
            for (int j = 0; j < 9; j++)
            {
                // The effect attached on entry is found again by its child name "child_effect" and
                // destroyed.
                Transform transform = this.m_btSmallUser[j].transform.FindChild("child_effect");
                if (transform != null)
                {
                    UnityEngine.Object.Destroy(transform.gameObject);
                }
            }
            MsgBoxUI msgBoxUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
            msgBoxUI.SetMsg(new YesDelegate(this.ChangeMilitaryUpdate), null, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2513"), NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("165"), eMsgType.MB_OK_CANCLE, 2);
        }
        this.m_ChangePosFirstIndex = -1;
    }
    /// <summary>
    /// Shrinks each attached effect to 30% and moves it towards the slot's lower right corner.
    /// </summary>
    public void DrawTextureAddEffectDelegate(IUIObject control, GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        obj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        obj.transform.localPosition = new Vector3(45f, -40f, -0.1f);
    }
    /// <summary>
    /// Sends the whole local layout, up to nine entries of person ID, military unique and batch
    /// index each, built from the squads swapped in m_dicMilitaryInfo. The castle ID goes in the
    /// mine ID field with mode 1.
    /// </summary>
    public void ChangeMilitaryUpdate(object obj)
    {
        GS_MILITARY_CHANGE_POS_REQ gS_MILITARY_CHANGE_POS_REQ = new GS_MILITARY_CHANGE_POS_REQ();
        gS_MILITARY_CHANGE_POS_REQ.i64MineID = (long)this.m_CastleInfo.i16CastleID;
        gS_MILITARY_CHANGE_POS_REQ.i8Mode = 1;
        int num = 0;
        foreach (KeyValuePair<int, KingsWarMilitaryUserInfo> current in this.m_dicMilitaryInfo)
        {
            if (current.Value != null)
            {
                if (current.Value.i64PersonID > 0L)
                {
                    if (current.Value.UserInfoData.ui8BatchIndex >= 0)
                    {
                        gS_MILITARY_CHANGE_POS_REQ.i64MilitaryPesonID[num] = current.Value.i64PersonID;
                        gS_MILITARY_CHANGE_POS_REQ.ui8MilitaryUnique[num] = current.Value.UserInfoData.ui8MilitaryUnique;
                        gS_MILITARY_CHANGE_POS_REQ.i8BatchIndex[num] = current.Value.UserInfoData.ui8BatchIndex;
                        num++;
                        if (9 <= num)
                        {
                            break;
                        }
                    }
                }
            }
        }
        SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MILITARY_CHANGE_POS_REQ, gS_MILITARY_CHANGE_POS_REQ);
    }
    /// <summary>
    /// Two-click swap. The first click selects a slot and remembers it, and clicking the same slot
    /// again does nothing. The second click swaps the two slots' squads. For example, A at 2 and B
    /// at 5 become B at 2 and A at 5, and slot 2 is redrawn as selected. With A at 2 and 5 empty, A
    /// moves to 5 and slot 5 is selected.
    /// </summary>
    public void OnClickUserIconChangePos(IUIObject obj)
    {
        int num = (int)((IEZDragDrop)obj).Data;
        if (num == this.m_ChangePosFirstIndex)
        {
            return;
        }
        if (this.m_ChangePosFirstIndex < 0)
        {
            this.SetSelectUser(num);
            this.m_ChangePosFirstIndex = num;
            return;
        }
        KingsWarMilitaryUserInfo militaryInfo = this.GetMilitaryInfo(this.m_ChangePosFirstIndex);
        if (militaryInfo != null)
        {
            // Both entries are removed before either is stored again, so that writing one to its
            // new key cannot overwrite the other.
            this.m_dicMilitaryInfo.Remove(this.m_ChangePosFirstIndex);
        }
        KingsWarMilitaryUserInfo militaryInfo2 = this.GetMilitaryInfo(num);
        if (militaryInfo2 != null)
        {
            this.m_dicMilitaryInfo.Remove(num);
        }
        // Two empty slots have nothing to swap; only the pick is reset.
        if (militaryInfo == null && militaryInfo2 == null)
        {
            this.m_ChangePosFirstIndex = -1;
            return;
        }
        int index = 0;
        if (militaryInfo != null)
        {
            militaryInfo.UserInfoData.ui8BatchIndex = (byte)num;
            this.m_dicMilitaryInfo[(int)militaryInfo.UserInfoData.ui8BatchIndex] = militaryInfo;
            index = (int)militaryInfo.UserInfoData.ui8BatchIndex;
        }
        if (militaryInfo2 != null)
        {
            militaryInfo2.UserInfoData.ui8BatchIndex = (byte)this.m_ChangePosFirstIndex;
            this.m_dicMilitaryInfo[(int)militaryInfo2.UserInfoData.ui8BatchIndex] = militaryInfo2;
            index = (int)militaryInfo2.UserInfoData.ui8BatchIndex;
        }
        this.SetUserIconTexture(index);
        this.m_ChangePosFirstIndex = -1;
    }
    /// <summary>
    /// Fills the grid from the castle's eco list instead of squads. Each eco found in the table
    /// takes the next slot, shown by the portrait of its first character, and clicks go to
    /// OnClickUserIconEco.
    /// </summary>
    public void SetEcoMode()
    {
        this.m_lbGuildName.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3858"));
        this.m_dicEcoGroupInfo.Clear();
        this.SetStartButton(true, true, null);
        this.SetUserIconEvent(new EZValueChangedDelegate(this.OnClickUserIconEco));
        int num = 0;
        foreach (int current in this.m_CastleInfo.DetailData.m_CastleEco)
        {
            ECO eco = NrTSingleton<NrBaseTableManager>.Instance.GetEco(current.ToString());
            if (eco != null)
            {
                this.m_itSmallUser[num].SetSolImageTexure(eCharImageType.SMALL, NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(eco.szCharCode[0]), -1);
                this.m_dtSelectedUser[num].Visible = true;
                this.m_dicEcoGroupInfo.Add(num++, eco);
            }
        }
        // Selects the first slot whose button has data, which shows that slot's eco soldiers right
        // away.
        for (int j = 0; j < 9; j++)
        {
            if (this.m_btSmallUser[j].data != null)
            {
                this.OnClickUserIconEco(this.m_btSmallUser[j]);
                break;
            }
        }
    }
    /// <summary>
    /// Eco click handler. Slots with no stored eco group do nothing; otherwise the slot is marked
    /// and its soldiers drawn.
    /// </summary>
    public void OnClickUserIconEco(IUIObject obj)
    {
        int index = (int)((IEZDragDrop)obj).Data;
        if (!this.m_dicEcoGroupInfo.ContainsKey(index))
        {
            return;
        }
        ECO eCO = this.m_dicEcoGroupInfo[index];
        if (eCO == null)
        {
            return;
        }
        this.SetUserIconClicked(index, true);
        this.SetSolIcon_Eco(eCO);
    }
    /// <summary>
    /// Draws up to six eco characters at their battle positions. Entries outside slots 0 to 8, or
    /// with a code that gives no character kind above 0, are skipped.
    /// </summary>
    private void SetSolIcon_Eco(ECO eco_info)
    {
        this.InitSolIcon();
        if (eco_info == null)
        {
            return;
        }
        for (int i = 0; i < 6; i++)
        {
            if (eco_info.nBattlePos[i] >= 0 && eco_info.nBattlePos[i] < 9 && NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(eco_info.szCharCode[i]) > 0)
            {
                this.m_itSolInfo[eco_info.nBattlePos[i]].Visible = true;
                this.m_itSolInfo[eco_info.nBattlePos[i]].SetSolImageTexure(eCharImageType.SMALL, NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(eco_info.szCharCode[i]), -1);
            }
        }
    }
}

/*
 * Shows the battle state of one castle in the kings' war: both guilds' marks and names, a defender
 * status line, and an attacker status line that counts down the attack time every frame.
 * SetCastleID requests fresh state for a castle, and SetCastleInfo takes a received
 * KINGSWAR_CASTLE_STATE, keeps it with the time it arrived and passes it on to the transmission
 * dialog. The buttons send a military info request in one of three show modes, open the wait or
 * transmission dialog, or close the form. AttackFirstMilitary asks through a message box whether
 * to send a manual or an automatic challenge. Most actions read m_CastleInfo, so one of the two
 * setters has to run first.
 */
using UnityForms;

public class KingsWar_Battle_DLG : Form
{
    Button						    m_Button_cancel;

    Label						    m_LB_Title;
    DrawTexture						m_DT_BGbox;

    Label   						m_LB_AttackerName;
    Label   						m_LB_AttackerInfo;

    Label   						m_LB_DefenderName;
    Label   						m_LB_DefenderInfo;

    Button							m_BT_Attack;

    Button							m_BT_AttackerInfo;
    Button							m_BT_DefenderInfo;

    Button							m_BT_Standby;
    Button                          m_BT_Transmisstion;

    DrawTexture						m_DT_AttackerMark;
    DrawTexture						m_DT_DefenderMark;

    /// <summary>
    /// Cached castle definition. It starts as an empty instance and is replaced by the manager's
    /// lookup in SetCastleID or SetCastleInfo, and its i16CastleID is the ID every outgoing request
    /// uses.
    /// </summary>
    KingsWarCastleInfo				m_CastleInfo = new KingsWarCastleInfo();

    /// <summary>
    /// Seconds left in the attack as received, paired with the realtimeSinceStartup value at that
    /// moment; Update subtracts the time elapsed since then.
    /// </summary>
    long							m_AttackLeftTime;
    float							m_InfoSettingTime;
    /// <summary>
    /// Last received castle state. It is null until SetCastleInfo runs, and while it is null Update
    /// and OnClickTransMission do nothing.
    /// </summary>
    PROTOCOL.GAME.KINGSWAR_CASTLE_STATE m_CastleServerData;
    
#region Function
    public override void InitializeComponent()
    {
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "KingsWar/DLG_kingswar_battle", G_ID.KINGSWAR_BATTLE_DLG, false);

        this.SetScreenCenter();
		ShowBlackBG(0.5f);
    }

    public override void SetComponent()
    {
        m_Button_cancel						= GetControl("Button_cancel")				as Button;
		m_Button_cancel.AddValueChangedDelegate(OnClickCancel);

        m_LB_Title					        = GetControl("LB_Title")					as Label;
		m_DT_BGbox							= GetControl("DT_BGbox")					as DrawTexture;
		m_DT_BGbox.SetTextureFromBundle("UI/kingswar/KingsWar_BattleBG");

		m_LB_AttackerName					= GetControl("LB_AttackerName")				as Label;
		m_LB_AttackerInfo					= GetControl("LB_AttackerInfo")				as Label;
		m_LB_DefenderName					= GetControl("LB_DefenderName")				as Label;
		m_LB_DefenderInfo					= GetControl("LB_DefenderInfo")				as Label;

        // Wiring goes by control name, not method name: BT_Attack opens the own-guild view,
        // BT_AttackerInfo the attack view and BT_DefenderInfo the defence view.
        m_BT_Attack                         = GetControl("BT_Attack")					as Button;
		m_BT_Attack.AddValueChangedDelegate(OnClickMyGuild);

        m_BT_AttackerInfo                   = GetControl("BT_AttackerInfo")				as Button;
		m_BT_AttackerInfo.AddValueChangedDelegate(OnClickAttack);

        m_BT_DefenderInfo                   = GetControl("BT_DefenderInfo")				as Button;
		m_BT_DefenderInfo.AddValueChangedDelegate(OnClickDefence);

		m_BT_Standby						= GetControl("BT_Standby")					as Button;
		m_BT_Standby.AddValueChangedDelegate(OnClickWaitMilitary);

        m_BT_Transmisstion                  = GetControl("BT_Transmission")		        as Button;
		m_BT_Transmisstion.AddValueChangedDelegate(OnClickTransMission);

		m_DT_AttackerMark					= GetControl("DT_AttackerMark")				as DrawTexture;
		m_DT_DefenderMark					= GetControl("DT_DefenderMark")				as DrawTexture;

        InitComponent();
    }

    /// <summary>
    /// Resets both marks to the Win_T_BK texture and clears the name and info labels, so nothing
    /// from a previously shown castle remains; SetCastleInfo calls it before filling in new data.
    /// </summary>
    public void InitComponent()
    {
		m_DT_AttackerMark.SetTexture("Win_T_BK");
		m_LB_AttackerName.SetText(string.Empty);
		m_LB_AttackerInfo.SetText(string.Empty);

		m_DT_DefenderMark.SetTexture("Win_T_BK");
		m_LB_DefenderName.SetText(string.Empty);
		m_LB_DefenderInfo.SetText(string.Empty);
    }

    /// <summary>
    /// Returns -1 when no castle info is held, otherwise the cached castle ID.
    /// </summary>
    public short GetCastleDataID()
    {
        if (m_CastleInfo == null)
        {
            return -1;
        }
        return m_CastleInfo.i16CastleID;
    }

    public void SetCastleID(short CastleDataID)
    {
        // Requests current state from the server and, without waiting for the reply, fills the
        // title from the locally cached castle definition.
        NrTSingleton<KingsWarManager>.Instance.Send_GS_KINGSWAR_CASTLE_STATE_INFO_REQ(CastleDataID);
        m_CastleInfo = NrTSingleton<KingsWarManager>.Instance.GetCastleInfo(CastleDataID);

        m_LB_Title.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(m_CastleInfo.DetailData.m_CastleNameUnique));
    }

    public override void Update()
    {
		if (null == m_CastleServerData)
		{
			return;
		}

		// The state text comes from the data as received, so it changes (for example to 3855 once
		// time runs out) only when SetCastleInfo is called again; the countdown below runs
		// locally.
		string strShowText = GetAttackStateString(m_CastleServerData);

		// Elapsed real time is truncated to whole seconds before it is subtracted, so the label
		// changes once per second.
		long leftTime = m_AttackLeftTime - (long)(UnityEngine.Time.realtimeSinceStartup - m_InfoSettingTime);
		// When the countdown has reached zero, the state text is shown alone, without a time
		// suffix.
		if (leftTime > 0)
		{
			// Example: 3725 seconds left gives sec 3725 % 60 = 05, min 62 % 60 = 02 and hour 1 %
			// 24 = 01. Hours wrap at 24, so 90000 seconds shows as 01, 00, 00.
			string strSec = string.Format("{0:D2}", leftTime % 60L);
			string strMin = string.Format("{0:D2}", ((leftTime / 60L) % 60L));
			string strHour = string.Format("{0:D2}", (leftTime / 60L / 60L % 24L));

			string strLeft = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strLeft,
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1527"),
				"hour", strHour,
				"min", strMin,
				"sec", strSec);

			strShowText = string.Format("{0} {1}", strShowText, strLeft);
		}
		
		m_LB_AttackerInfo.SetText(strShowText);
    }

    public void SetCastleInfo(PROTOCOL.GAME.KINGSWAR_CASTLE_STATE castleData)
    {
        // Defender info line: text 3846 when a defending guild exists, 3858 otherwise.
        InitComponent();

        if (false == castleData.DefenceGuildInfo.IsValid())
        {
            m_LB_DefenderInfo.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3858"));
        }
        else if (castleData.DefenceGuildInfo.IsValid())
        {
            m_LB_DefenderInfo.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3846"));
        }

        m_CastleServerData	= castleData;

        // Storing the receive time together with the raw left time lets Update count down without
        // more server traffic.
        m_InfoSettingTime	= UnityEngine.Time.realtimeSinceStartup;
        m_AttackLeftTime	= castleData.i64AttackLeftTime;

        m_CastleInfo = NrTSingleton<KingsWarManager>.Instance.GetCastleInfo(castleData.i16CastleDataID);
        // Also records this castle in the manager as the last selected one.
        NrTSingleton<KingsWarManager>.Instance.m_LastSelectCastleID = castleData.i16CastleDataID;

        m_LB_Title.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(m_CastleInfo.DetailData.m_CastleNameUnique));
		// Cleared here; Update refills it on the next frame now that m_CastleServerData is set.
		m_LB_AttackerInfo.SetText(string.Empty);

        // Names and marks are filled only for guilds whose info is valid; otherwise the reset
        // values from InitComponent stay.
        if (castleData.DefenceGuildInfo.IsValid())
        {
            GUILD_NAME_INFO_EXTENSION.SetGuildMark(castleData.DefenceGuildInfo, m_DT_DefenderMark);
            m_LB_DefenderName.SetText(GUILD_NAME_INFO_EXTENSION.GetUIGuildName(castleData.DefenceGuildInfo));
			m_LB_DefenderName.Visible = true;
        }

        if (castleData.AttackGuildInfo.IsValid())
        {
			GUILD_NAME_INFO_EXTENSION.SetGuildMark(castleData.AttackGuildInfo, m_DT_AttackerMark);
			m_LB_AttackerName.SetText(GUILD_NAME_INFO_EXTENSION.GetUIGuildName(castleData.AttackGuildInfo));
		}

        // When GetForm returns a transmission dialog, it gets the same data and receive time, so
        // both countdowns share one reference point.
        KingsWar_Transmission_DLG form = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KINGSWAR_TRANSMISSION_DLG) as KingsWar_Transmission_DLG;
        if (null != form)
        {
            form.Set_CastleData(castleData, m_InfoSettingTime);
        }
    }

    /// <summary>
    /// Requires guild membership (a guild ID above zero). Without it, notify text 1033 is shown and
    /// nothing is sent.
    /// </summary>
    public void OnClickMyGuild(IUIObject obj)
    {
        if (NrTSingleton<NewGuildManager>.Instance.GetGuildID() <= 0)
        {
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1033"));
            return;
        }

        SendMilitaryInfo(KingsWar_SearchDetailInfo_DLG.KINGSWAR_SEARCHDETAIL_SHOWMODE.MYGUILD);
    }

    public void OnClickDefence(IUIObject obj)   
    {
        SendMilitaryInfo(KingsWar_SearchDetailInfo_DLG.KINGSWAR_SEARCHDETAIL_SHOWMODE.DEFENCE);
    }

    public void OnClickAttack(IUIObject obj)
    {
        SendMilitaryInfo(KingsWar_SearchDetailInfo_DLG.KINGSWAR_SEARCHDETAIL_SHOWMODE.ATTACK);
    }

    /// <summary>
    /// Builds the military info request for the cached castle; the show mode enum is sent as its
    /// byte value.
    /// </summary>
    void SendMilitaryInfo(KingsWar_SearchDetailInfo_DLG.KINGSWAR_SEARCHDETAIL_SHOWMODE showMode)
    {
        PROTOCOL.GAME.GS_KINGSWAR_MILITARY_SOLINFO_REQ sendData = new PROTOCOL.GAME.GS_KINGSWAR_MILITARY_SOLINFO_REQ();
        sendData.i16CastleID = m_CastleInfo.i16CastleID;
        sendData.bShowMode = (byte)showMode;

        PROTOCOL.SendPacket.GetInstance().SendObject(
			PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_KINGSWAR_MILITARY_SOLINFO_REQ,
			sendData);
    }

    public void OnClickCancel(IUIObject obj)
    {
        Close();
    }

    /// <summary>
    /// Opens the wait dialog for the cached castle, checking first that the cast of the loaded form
    /// is not null.
    /// </summary>
    public void OnClickWaitMilitary(IUIObject obj)
    {
        KingsWar_BattleWait_DLG form = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.KINGSWAR_BATTLE_WAIT_DLG) as KingsWar_BattleWait_DLG;
        if (null != form)
        {
            form.SetCastleID(m_CastleInfo.i16CastleID);
        }
    }

    /// <summary>
    /// Needs received state in which both the attacking and the defending guild are valid;
    /// otherwise text 4073 is shown.
    /// </summary>
    public void OnClickTransMission(IUIObject obj)
    {
        if (null == m_CastleServerData)
        {
            return;
        }

        if (m_CastleServerData.AttackGuildInfo.IsValid() == false ||
            m_CastleServerData.DefenceGuildInfo.IsValid() == false)
        {
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4073"));
            return;
        }

        KingsWar_Transmission_DLG form = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.KINGSWAR_TRANSMISSION_DLG) as KingsWar_Transmission_DLG;
        if (null != form)
        {
            form.Set_CastleData(m_CastleServerData, m_InfoSettingTime);
        }
    }

	/// <summary>
	/// Returns empty when no attacking guild is valid. Otherwise DEFENCE_WIN takes precedence, then
	/// a received left time of zero or less, then the in-progress text.
	/// </summary>
	string GetAttackStateString(PROTOCOL.GAME.KINGSWAR_CASTLE_STATE castleData)
	{
		if (castleData.AttackGuildInfo.IsValid())
		{
            // 수성에 성공하여 공격이 끝난 경우
            if (castleData.i8AttackLegionState == (byte)GAME.eKINGSWAR_LEGION_STATE.DEFENCE_WIN) 
            {
                return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5359");
            }
            else if (castleData.i64AttackLeftTime <= 0) 
            {
                return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3855");
            }
            else 
            {
                return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3856");
            }
		}

		return string.Empty;
	}

	/// <summary>
	/// Does nothing for a player without a guild. The checkbox starts checked when the stored
	/// preference equals 1.
	/// </summary>
	public void AttackFirstMilitary()
	{
		if (NrTSingleton<NewGuildManager>.Instance.GetGuildID() <= 0)
		{
			return;
		}

        MsgBoxUI msgUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
        if( null == msgUI )
            return;

        int KingsWarImmediatly = UnityEngine.PlayerPrefs.GetInt(NrPrefsKey.KINGSWAR_IMMEDIATLY_ATTACK);
        msgUI.SetCheckBoxState(KingsWarImmediatly == 1 ? true : false);

		string strTitle = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3805");
		string strContent = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("392");

		// Yes sends a MANUAL challenge. The No delegate stores the preference as 1 and sends an
		// AUTO challenge, so both buttons send a request.
		msgUI.SetMsg(new YesDelegate(MsgBoxOKEvent), msgUI, 
            new NoDelegate(MsgBoxSMARTOKEvent), null,
            strTitle, strContent, "즉시 진군하기", eMsgType.MB_OK_CANCEL);

        msgUI.SetButtonOKText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3958"));

		msgUI.SetButtonCancelText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3955"));
		msgUI.SetButtonCancelTexture("Win_B_NewBtnOrange");

        msgUI.IsCloseButton(true);
        msgUI.Show();
	}

	void MsgBoxOKEvent(object EventObject)           // 성을공격하다
	{
        NrTSingleton<KingsWarManager>.Instance.Send_GS_KINGSWAR_CHALLENGE_REQ(m_CastleInfo.i16CastleID, GAME.eGO_MILITARY_TYPE.MANUAL);
		
	}

    void MsgBoxSMARTOKEvent(object EventObject)      // 일괄 진군
    {
        UnityEngine.PlayerPrefs.SetInt(NrPrefsKey.KINGSWAR_IMMEDIATLY_ATTACK, 1);            
        NrTSingleton<KingsWarManager>.Instance.Send_GS_KINGSWAR_CHALLENGE_REQ(m_CastleInfo.i16CastleID, GAME.eGO_MILITARY_TYPE.AUTO);
    }

    /// <summary>
    /// Requests state again for the cached castle; m_CastleInfo must already be set.
    /// </summary>
    public void RefreshData()
    {
        NrTSingleton<KingsWarManager>.Instance.Send_GS_KINGSWAR_CASTLE_STATE_INFO_REQ(m_CastleInfo.i16CastleID);
    }

#endregion
}

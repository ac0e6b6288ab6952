/*
 * Lets the player set how others join the guild (automatic entry or master approval) and a minimum
 * power for joining, then sends both settings to the game server in one request. SetComponent
 * looks up the controls in the layout loaded by InitializeComponent and fills them with the
 * current settings from NewGuildManager. The toggle handler and the number-input callback change
 * only the dialog's own fields. OK sends those fields and closes; Cancel closes without sending.
 */
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

public class NewGuildRecruitmentDlg : Form
{
    /// <summary>
    /// Index 0 is the free-join toggle and index 1 the approval toggle; each keeps its eJOIN_TYPE
    /// in Data so the handler can tell them apart.
    /// </summary>
    Toggle[] m_JoinType = new Toggle[2];

    Button m_btOk;
    Button m_btCancel;
    Button m_btPower;
    Label m_lbPower;

    /// <summary>
    /// Pending choices held until OK; closing with Cancel drops them without reaching the server.
    /// </summary>
    bool m_isAutoJoin;
    long m_i64Power;

    public override void InitializeComponent()
    {
        UIBaseFileManager fileManager = NrTSingleton<UIBaseFileManager>.Instance;
        Form form = this;
        form.Scale = true;
        fileManager.LoadFileAll(ref form, "NewGuild/dlg_newguild_RecruitmentManagement", G_ID.NEWGUILD_RECRUITMANAGE_DLG, true);
        SetScreenCenter();
        ShowBlackBG(0.5f);
    }

    public override void SetComponent()
    {
        m_JoinType[0] = GetControl("Toggle_Free") as Toggle;
        m_JoinType[0].SetValueChangedDelegate(OnClickJoinType);
        m_JoinType[0].Data = eJOIN_TYPE.AUTO;

        m_JoinType[1] = GetControl("Toggle_GuildRecruit") as Toggle;
        m_JoinType[1].SetValueChangedDelegate(OnClickJoinType);
        m_JoinType[1].Data = eJOIN_TYPE.MASTER_CHECK;

        m_isAutoJoin = NrTSingleton<NewGuildManager>.Instance.IsAutoJoin();

        if (m_isAutoJoin)
        {
            m_JoinType[0].Value = true;
        }
        else
        {
            m_JoinType[1].Value = true;
        }

        m_btOk = GetControl("Button_Button11") as Button;
        m_btOk.AddValueChangedDelegate(OnClickOk);
        m_btCancel = GetControl("Button_cancel") as Button;
        m_btCancel.AddValueChangedDelegate(OnClickCancel);
        m_btPower = GetControl("Button_numberbutton") as Button;
        m_btPower.AddValueChangedDelegate(OnClickPowerNum);

        m_lbPower = GetControl("Label_power") as Label;
        m_i64Power = NrTSingleton<NewGuildManager>.Instance.GetPowerJoinLimit();
        m_lbPower.Text = ANNUALIZED.Convert(m_i64Power);
    }

    void OnClickJoinType(IUIObject obj)
    {
        Toggle btn = (Toggle)obj;

        if (null == btn) return;

        // Only a toggle being switched on sets the mode; an event with Value false leaves
        // m_isAutoJoin unchanged.
        if (btn.Value)
        {
            m_isAutoJoin = ((eJOIN_TYPE)btn.data == eJOIN_TYPE.AUTO);
        }
    }

    void OnClickOk(IUIObject obj)
    {
        Send_GS_NEWGUILD_JOINCONDITION_SET_REQ();
        Close();   
    }

    void OnClickCancel(IUIObject obj)
    {
        Close();   
    }

    void OnClickPowerNum(IUIObject obj)
    {
        var dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.INPUTNUMBER_DLG) as InputNumberDlg;

        if (null == dlg) return;

        // Only the first callback is supplied, so the number dialog reports back through
        // OnInputPowoer.
        dlg.SetCallback(OnInputPowoer, null, null, null);
    }

    void OnInputPowoer(InputNumberDlg dlg, object a_oObject)
    {
        // The label and the field are both updated, so what is shown matches what OK will send.
        long num = dlg.GetNum();
        m_lbPower.Text = ANNUALIZED.Convert(num);
        m_i64Power = num;
    }

    public void Send_GS_NEWGUILD_JOINCONDITION_SET_REQ()
    {
        GS_NEWGUILD_JOINCONDITION_SET_REQ kPacket = new GS_NEWGUILD_JOINCONDITION_SET_REQ();
        // Both settings go in one packet, so the limit is resent even when only the join type
        // changed.
        kPacket.i64JoinLimitPower = m_i64Power;
        kPacket.bIsAutoJoin = m_isAutoJoin;

        //패킷 전송
        PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWGUILD_JOINCONDITION_SET_REQ, kPacket);
    }
}

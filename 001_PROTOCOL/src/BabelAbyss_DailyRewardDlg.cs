/*
 * Asks whether to collect the daily abyss reward. SetInfo shows the floor number, and the end
 * button sends the reward request and closes the dialog. The dark backdrop has CloseForm removed,
 * so only the two buttons close the dialog.
 */
using UnityEngine;
using System;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

public class BabelAbyss_DailyRewardDlg : Form
{
    private Button m_btEnd;
    private Button m_btCancel;
    private Label m_lbFloorInfo;
    private Int16 m_i16Challengefloor;


    public BabelAbyss_DailyRewardDlg()
    {
    }

    public override void InitializeComponent()
    {
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "BabelAbyss/DLG_BabelAbyss_EndBox", G_ID.DLG_BABELABYSS_END, true);
        base.ShowBlackBG(0.5f);
        base.BLACK_BG.RemoveValueChangedDelegate(CloseForm);
    }

    public override void SetComponent()
    {
        m_btEnd = GetControl("Button_End") as Button;
        m_btEnd.AddValueChangedDelegate(BtClickGetReward);

        m_btCancel = GetControl("Button_Cancel") as Button;
        m_btCancel.AddValueChangedDelegate(BtClickCancel);
        m_lbFloorInfo = GetControl("LB_floor1") as Label;

        // Shifts the form 10 units down on z before it is centered on screen.
        SetLocation(GetLocationX(), GetLocationY(), GetLocation().z - 10.0f);
        SetScreenCenter();
    }

    public void SetInfo(Int16 challengefloor)
    {
        m_i16Challengefloor = challengefloor;
        string text = string.Empty;
        string format = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("640");
        // Shows one below the floor passed in; for example, a challenge floor of 12 is displayed
        // as 11.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, format,
                                                          "floor", m_i16Challengefloor - 1);
        m_lbFloorInfo.SetText(text);
    }



    public void BtClickGetReward(IUIObject obj)
    {
        // The request is sent with no fields set, and the dialog closes without waiting for a
        // reply.
        GS_BABELABYSS_DAILYREWARD_GET_REQ req = new GS_BABELABYSS_DAILYREWARD_GET_REQ();
        PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BABELABYSS_DAILYREWARD_GET_REQ, req);
        Close();
    }

    public void BtClickCancel(IUIObject obj)
    {
        Close();
    }
}

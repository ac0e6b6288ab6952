/*
 * Lets the player queue for a colosseum match in PvP or PvE mode, each offered through two buttons
 * that share one handler. PvP sends the match request at once. PvE first compares the player's
 * grade with a limit taken from the manager's constant data, and at or below that limit it shows
 * an OK/Cancel box whose OK sends the PvE request through the static OnOKPVE. The dialog closes on
 * every path after it queues the match or opens the box. Send_GS_NEWCOLOSSEUM_MATCH_REQ is public
 * and static, so other code can queue a match without creating this dialog.
 */
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityEngine;
using UnityForms;

public class NewColosseumModeSelectDlg : Form
{
    private Button m_btClose;

    private DrawTexture m_dtPVP;

    private DrawTexture m_dtPVE;

    private Button m_btPVP;

    private Button m_btPVP_2;

    private Button m_btPVE;

    private Button m_btPVE_2;

    public override void InitializeComponent()
    {
        base.Scale = true;
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewColosseum/DLG_NewColosseum_ModeSelect", G_ID.NEWCOLOSSEUM_MODESELECT_DLG, false, true);
        base.SetScreenCenter();
        base.ShowBlackBG(0.5f);
    }

    public override void SetComponent()
    {
        this.m_btClose = (base.GetControl("Close_Button") as Button);
        this.m_btClose.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickClose));
        this.m_dtPVP = (base.GetControl("DT_PvP") as DrawTexture);
        this.m_dtPVE = (base.GetControl("DT_PvE") as DrawTexture);
        // Both mode pictures load from the asset bundle by path, so the images change with the
        // bundle contents and not with this code.
        this.m_dtPVP.SetTextureFromBundle("UI/pvp/plunder06");
        this.m_dtPVE.SetTextureFromBundle("UI/pvp/plunder03");
        this.m_btPVP = (base.GetControl("BT_PvP") as Button);
        this.m_btPVP_2 = (base.GetControl("BT_PvP2") as Button);
        this.m_btPVP.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickPVP));
        this.m_btPVP_2.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickPVP));
        this.m_btPVE = (base.GetControl("BT_PvE") as Button);
        this.m_btPVE_2 = (base.GetControl("BT_PvE2") as Button);
        this.m_btPVE.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickPVE));
        this.m_btPVE_2.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickPVE));
    }

    private void OnClickClose(IUIObject Obj)
    {
        this.Close();
    }

    private void OnClickPVP(IUIObject Obj)
    {
        NewColosseumModeSelectDlg.Send_GS_NEWCOLOSSEUM_MATCH_REQ(false);
        this.Close();
    }

    private void OnClickPVE(IUIObject Obj)
    {
        // The constant is reduced by one before the cast. If it is 3, pveLimitGrade is the grade
        // with value 2, and any player whose grade compares as 2 or lower gets the warning box and
        // not the direct request.
        eNEWCOLOSSEUM_GRADE pveLimitGrade = (eNEWCOLOSSEUM_GRADE)(NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(eNEWCOLOSSEUM_CONSTANT.eNEWCOLOSSEUM_CONSTANT_PVE_LIMIT_GRADE) - 1);
        if (NrTSingleton<NewColosseumManager>.Instance.GetNewColosseumGrade() <= pveLimitGrade)
        {
            string textFromInterface = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4447");
            string msg = string.Empty;
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref msg, new object[]
            {
                NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("483"),
                "targetname",
                NrTSingleton<NewColosseumManager>.Instance.GetGradeString(pveLimitGrade)
            });
            MsgBoxUI msgBoxUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
            // The OK callback is static and uses no dialog fields, which matters because the
            // dialog closes on the next line, before the player answers. Cancel has no handler, so
            // choosing it sends nothing.
            msgBoxUI.SetMsg(new YesDelegate(NewColosseumModeSelectDlg.OnOKPVE), null, textFromInterface, msg, eMsgType.MB_OK_CANCEL, 2);
            this.Close();
            return;
        }
        NewColosseumModeSelectDlg.Send_GS_NEWCOLOSSEUM_MATCH_REQ(true);
        this.Close();
    }

    private static void OnOKPVE(object a_oObject)
    {
        NewColosseumModeSelectDlg.Send_GS_NEWCOLOSSEUM_MATCH_REQ(true);
    }

    /// <summary>
    /// The request carries only the mode flag: true queues a PvE match and false a PvP match.
    /// </summary>
    public static void Send_GS_NEWCOLOSSEUM_MATCH_REQ(bool bIsPVE)
    {
        GS_NEWCOLOSSEUM_MATCH_REQ gS_NEWCOLOSSEUM_MATCH_REQ = new GS_NEWCOLOSSEUM_MATCH_REQ();
        gS_NEWCOLOSSEUM_MATCH_REQ.bIsPVE = bIsPVE;
        SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_NEWCOLOSSEUM_MATCH_REQ, gS_NEWCOLOSSEUM_MATCH_REQ);
    }
}

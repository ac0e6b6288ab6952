/*
 * Shows a modal waiting dialog while the client waits for a colosseum match: it counts the time
 * elapsed since SetComponent, spins a loading texture on every Update, and rewrites its
 * explanation text as server results arrive through ReceiveMatchResult. SetPracticeMode turns the
 * same dialog into a practice battle invite by hiding the timer, spinner and cancel button and
 * showing accept and decline buttons, which reply with the requester's ID. m_notSendMatchDel is
 * shared state: ReceiveMatchResult sets it for server moves, battle start and unlisted results,
 * and OnClose then skips the match delete request it otherwise sends. SetComponent has to run
 * before Update, because Update uses the controls and start time that SetComponent sets.
 */
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityEngine;
using UnityForms;

public class NewColosseumMatchNotify : Form
{
    private class ConstData
    {
        public const float fRotateValue = 5f;

        public const int i32NoneState = 0;

        public const int i32RequestState = 1;

        public const int i32SuccessState = 2;

        public const int i32FailState = 3;
    }

    private Label m_lbProgressTime;

    private Label m_lbExplanation;

    private DrawTexture m_dtLoading;

    private Button m_btCancel;

    private Button m_btPracticeCancel;

    private Button m_btPracticeOk;

    private float m_fStartTime;

    private float m_fMatchCheckTime;

    private bool m_notSendMatchDel;

    private long m_i64PracticeReqPersonID;

    /// <summary>
    /// Marks the form topmost, then builds its controls from the named layout file under this
    /// dialog's G_ID.
    /// </summary>
    public override void InitializeComponent()
    {
        Form form = this;
        form.TopMost = true;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewColosseum/DLG_NewColosseum_MatchNotify", G_ID.NEWCOLOSSEUM_MATCH_NOTIFY_DLG, true);
    }

    /// <summary>
    /// Centres the dialog over a half-opaque black backdrop and sets the backdrop's click handler
    /// to null. It then looks up and wires the controls by their layout names, so a renamed control
    /// in the layout file would leave a null field here.
    /// </summary>
    public override void SetComponent()
    {
        base.SetScreenCenter();
        base.ShowBlackBG(0.5f);
        if (null != this.BLACK_BG)
        {
            this.BLACK_BG.SetValueChangedDelegate(null);
        }
        this.m_lbProgressTime = (base.GetControl("LB_TimeCount") as Label);
        this.m_lbExplanation = (base.GetControl("LB_Text") as Label);
        this.m_dtLoading = (base.GetControl("DT_Loding") as DrawTexture);
        this.m_btCancel = (base.GetControl("BT_Cancel") as Button);
        this.m_btCancel.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickCancel));
        this.m_btPracticeCancel = (base.GetControl("BT_Practice_Cancel") as Button);
        this.m_btPracticeCancel.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickPracticeUserCancel));
        // Both practice buttons start hidden and only SetPracticeMode shows them, so a normal
        // match wait offers only the plain cancel button.
        this.m_btPracticeCancel.Hide(true);
        this.m_btPracticeOk = (base.GetControl("BT_Practice_Ok") as Button);
        this.m_btPracticeOk.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickPracticeUserOk));
        this.m_btPracticeOk.Hide(true);
        this.m_lbExplanation.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("148");
        // realtimeSinceStartup ignores Time.timeScale, so the elapsed count keeps running even if
        // game time is paused or slowed.
        this.m_fStartTime = Time.realtimeSinceStartup;
        this.m_fMatchCheckTime = this.m_fStartTime + 300f;
    }

    public override void Update()
    {
        this.UpdateMatchProgressTime();
        this.m_dtLoading.Rotate(5f);
        base.Update();
    }

    private void UpdateMatchProgressTime()
    {
        // The float difference is cast to int before the division and the remainder, so fractions
        // are dropped: 125.7 seconds gives 125, which is 2 minutes and 5 seconds and shows as "02
        // : 05".
        int num = (int)(Time.realtimeSinceStartup - this.m_fStartTime) / 60;
        int num2 = (int)(Time.realtimeSinceStartup - this.m_fStartTime) % 60;
        string str = string.Format("{0:D2}", num);
        string str2 = string.Format("{0:D2}", num2);
        string text = string.Empty;
        text = str + " : " + str2;
        string msg = string.Empty;
        // Puts the formatted time into the "timestring" token of interface text 4411, and the
        // result becomes the label text on every frame.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref msg, new object[]
        {
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4411"),
            "timestring",
            text
        });
        this.m_lbProgressTime.Text = msg;
    }

    private void UpdateMatchCheck()
    {
        if (this.m_fMatchCheckTime > Time.realtimeSinceStartup)
        {
            return;
        }
        this.m_fMatchCheckTime = Time.realtimeSinceStartup + 60f;
        GS_NEWCOLOSSEUM_MATCH_CHECK_REQ gS_NEWCOLOSSEUM_MATCH_CHECK_REQ = new GS_NEWCOLOSSEUM_MATCH_CHECK_REQ();
        SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_NEWCOLOSSEUM_MATCH_CHECK_REQ, gS_NEWCOLOSSEUM_MATCH_CHECK_REQ);
    }

    public void SetPracticeMode(GS_NEWCOLOSSEUM_PRACTICE_BATTLE_REQUEST_BY_OTHER_USER_ACK ACK)
    {
        // Kept so that both practice replies can name the player who sent the invite.
        this.m_i64PracticeReqPersonID = ACK.i64ReqPersonID;
        string msg = string.Empty;
        // Fills the invite message with the requester's name, converted by TKString.NEWString, and
        // their level.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref msg, new object[]
        {
            NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("17"),
            "charname",
            TKString.NEWString(ACK.szReqCharName),
            "level",
            ACK.i32ReqLevel.ToString()
        });
        this.m_lbExplanation.Text = msg;
        // Hides every waiting element, so from here on the dialog only answers the invite.
        this.m_btCancel.Hide(true);
        this.m_dtLoading.Hide(true);
        this.m_lbProgressTime.Hide(true);
        this.m_btPracticeCancel.Hide(false);
        this.m_btPracticeOk.Hide(false);
    }

    private void OnClickCancel(IUIObject Obj)
    {
        this.RequestMatchCancel();
        base.CloseForm(base.InteractivePanel);
    }

    /// <summary>
    /// Maps the server's result code to a dialog state. R_OK changes nothing, the wait codes update
    /// the text, and any unlisted code closes the dialog.
    /// </summary>
    public void ReceiveMatchResult(int i32Result, string charName, byte bMatchGrade)
    {
        switch ((eRESULT)i32Result)
        {
            case eRESULT.R_OK:
                break;
            case eRESULT.R_OK_WAIT_NEWCOLOSSEUM:
                // A match grade of 0 leaves the current text as it is. Otherwise the message names
                // a grade range made from the player's own grade and the matched grade, with the
                // lower grade first.
                if (bMatchGrade > 0)
                {
                    eNEWCOLOSSEUM_GRADE highGrade = NrTSingleton<NewColosseumManager>.Instance.GetHighGrade(NrTSingleton<NewColosseumManager>.Instance.GetNewColosseumGrade(), bMatchGrade);
                    eNEWCOLOSSEUM_GRADE lowGrade = NrTSingleton<NewColosseumManager>.Instance.GetLowGrade(NrTSingleton<NewColosseumManager>.Instance.GetNewColosseumGrade(), bMatchGrade);
                    string msg = string.Empty;
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref msg, new object[]
                    {
                        NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("482"),
                        "targetname1",
                        NrTSingleton<NewColosseumManager>.Instance.GetGradeString(lowGrade),
                        "targetname2",
                        NrTSingleton<NewColosseumManager>.Instance.GetGradeString(highGrade)
                    });
                    this.m_lbExplanation.Text = msg;
                }
                break;
            case eRESULT.R_OK_WAIT_NEWCOLOSSEUM_FRIEND_MATCH:
            {
                string msg2 = string.Empty;
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref msg2, new object[]
                {
                    NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("480"),
                    "targetname",
                    charName
                });
                this.m_lbExplanation.Text = msg2;
                break;
            }
            case eRESULT.R_OK_WAIT_NEWCOLOSSEUM_PLAY_MATCH:
                this.m_lbExplanation.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("477");
                break;
            case eRESULT.R_OK_WAIT_NEWCOLOSSEUM_MOVE_SERVER:
            case eRESULT.R_OK_WAIT_NEWCOLOSSEUM_START_BATTLE:
                this.m_lbExplanation.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("477");
                // The match has moved on past the queue, so when the dialog later closes OnClose
                // must not send a delete request for it.
                this.m_notSendMatchDel = true;
                // The battle starts: on to its scene, where the battle's packets play.
                if (eRESULT.R_OK_WAIT_NEWCOLOSSEUM_START_BATTLE == (eRESULT)i32Result)
                    GameMessage.Private.FacadeHandler.PushStage(Teldetec.Framework.Stage.Scene.Type.BATTLE_NEWCOLOSSEUM);
                break;
            default:
                // The flag is set before CloseForm, so closing on an error or unknown result does
                // not also send a match delete request.
                this.m_notSendMatchDel = true;
                base.CloseForm(base.InteractivePanel);
                break;
        }
    }

    /// <summary>
    /// Sends an empty match delete packet, which asks the server to drop this player's queued
    /// match.
    /// </summary>
    private void RequestMatchCancel()
    {
        GS_NEWCOLOSSEUM_MATCH_DEL_REQ gS_NEWCOLOSSEUM_MATCH_DEL_REQ = new GS_NEWCOLOSSEUM_MATCH_DEL_REQ();
        SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_NEWCOLOSSEUM_MATCH_DEL_REQ, gS_NEWCOLOSSEUM_MATCH_DEL_REQ);
    }

    /// <summary>
    /// Runs the base close logic first, then sends the delete request unless a result handled in
    /// ReceiveMatchResult has set the flag.
    /// </summary>
    public override void OnClose()
    {
        base.OnClose();
        if (this.m_notSendMatchDel)
        {
            return;
        }
        GS_NEWCOLOSSEUM_MATCH_DEL_REQ gS_NEWCOLOSSEUM_MATCH_DEL_REQ = new GS_NEWCOLOSSEUM_MATCH_DEL_REQ();
        SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_NEWCOLOSSEUM_MATCH_DEL_REQ, gS_NEWCOLOSSEUM_MATCH_DEL_REQ);
    }

    /// <summary>
    /// Accepts the invite with bIsOK true. The dialog stays open after this, unlike the decline
    /// path.
    /// </summary>
    private void OnClickPracticeUserOk(IUIObject Obj)
    {
        GS_NEWCOLOSSEUM_PRACTICE_BATTLE_USER_REQ gS_NEWCOLOSSEUM_PRACTICE_BATTLE_USER_REQ = new GS_NEWCOLOSSEUM_PRACTICE_BATTLE_USER_REQ();
        gS_NEWCOLOSSEUM_PRACTICE_BATTLE_USER_REQ.i64ReqPersonID = this.m_i64PracticeReqPersonID;
        gS_NEWCOLOSSEUM_PRACTICE_BATTLE_USER_REQ.bIsOK = true;
        SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_NEWCOLOSSEUM_PRACTICE_BATTLE_USER_REQ, gS_NEWCOLOSSEUM_PRACTICE_BATTLE_USER_REQ);
    }

    /// <summary>
    /// Declines the invite with bIsOK false for the same requester ID, then closes the dialog.
    /// </summary>
    private void OnClickPracticeUserCancel(IUIObject Obj)
    {
        GS_NEWCOLOSSEUM_PRACTICE_BATTLE_USER_REQ gS_NEWCOLOSSEUM_PRACTICE_BATTLE_USER_REQ = new GS_NEWCOLOSSEUM_PRACTICE_BATTLE_USER_REQ();
        gS_NEWCOLOSSEUM_PRACTICE_BATTLE_USER_REQ.i64ReqPersonID = this.m_i64PracticeReqPersonID;
        gS_NEWCOLOSSEUM_PRACTICE_BATTLE_USER_REQ.bIsOK = false;
        SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_NEWCOLOSSEUM_PRACTICE_BATTLE_USER_REQ, gS_NEWCOLOSSEUM_PRACTICE_BATTLE_USER_REQ);
        base.Close();
    }
}

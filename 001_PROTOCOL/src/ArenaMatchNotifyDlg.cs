/*
 * Shows a waiting dialog with a spinning image while an arena match is requested, then either
 * opens the opponent list or closes itself. Initialize sets a deadline, which is shorter when the
 * player already has targets. Once the deadline passes, Update sends a single can-match request
 * and locks the cancel button. The reply state arrives through SetReceiveState and the opponent
 * data through SetMatchData. MatchEnd refuses to close while the state is still the request state.
 */
using UnityEngine;
using UnityForms;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using PROTOCOL;

public class ArenaMatchNotifyDlg : Form
{
    public class DlgData
    {
        /// <summary>
        /// Defaults: wait 3 seconds, turn the spinner 5 units per frame, and use states 1, 2 and 3
        /// for request, success and fail.
        /// </summary>
        public float DelayTime = 3f;

        public float RotateValue = 5f;

        public int RequestState = 1;

        public int SuccessState = 2;

        public int FailState = 3;
    }

    private Button m_btCancel;

    private Label m_lbExplanation;

    private DrawTexture m_dtLoading;

    private int m_ReceiveState;

    private float m_DelayEndTime;

    /// <summary>
    /// Ensures the can-match request is sent only once.
    /// </summary>
    private bool m_RequestMatch;

    private ArenaMatchNotifyDlg.DlgData Data = new ArenaMatchNotifyDlg.DlgData();

    private GS_ARENA_MATCH_ACK m_MatchPacket;

    public ArenaMatchNotifyDlg()
    {
    }

    public override void InitializeComponent()
    {
        UIBaseFileManager instance = NrTSingleton<UIBaseFileManager>.Instance;
        Form form = this;
        instance.LoadFileAll(ref form, "Arena/DLG_Arena_MatchNotify", G_ID.ARENA_MATCH_NOTIFY, true);
        this.ShowSceneType = FormsManager.FORM_TYPE_MAIN;
        this.Initialize();
    }

    public override void SetComponent()
    {
        NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (myCharInfo == null)
        {
            return;
        }
        this.m_dtLoading = (base.GetControl("DT_Loding") as DrawTexture);
        this.m_btCancel = (base.GetControl("BT_Cancel") as Button);
        this.m_btCancel.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickCancel));
        this.m_lbExplanation = (base.GetControl("LB_Text") as Label);
        this.m_lbExplanation.Text = ((!myCharInfo.Arena_ExistTargets) ? NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("148") : NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("460"));
        base.SetScreenCenter();
        base.ShowBlackBG(0.5f);
        if (null != base.BLACK_BG)
        {
            base.BLACK_BG.SetValueChangedDelegate(null);
        }
    }

    public override void Update()
    {
        // Spins the loading image every frame, including before the deadline.
        this.m_dtLoading.Rotate(this.Data.RotateValue);
        if (this.m_DelayEndTime < Time.realtimeSinceStartup)
        {
            if (!this.m_RequestMatch)
            {
                this.m_btCancel.controlIsEnabled = false;
                this.m_lbExplanation.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("481");
                GS_ARENA_CAN_MATCH_REQ packet = new GS_ARENA_CAN_MATCH_REQ();
                SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_ARENA_CAN_MATCH_REQ, packet);
                this.m_RequestMatch = true;
            }
            // Success opens the opponent list, and failure closes the dialog. While the state is
            // still the request state, the dialog keeps waiting.
            if (this.Data.SuccessState == this.m_ReceiveState)
            {
                this.LoadEnemySelect();
            }
            else if (this.Data.FailState == this.m_ReceiveState)
            {
                this.MatchEnd();
            }
        }
        base.Update();
    }

    public void SetReceiveState(int ResultState)
    {
        // Zero means success; any other value counts as failure.
        if (ResultState != 0)
        {
            this.m_ReceiveState = this.Data.FailState;
        }
        else
        {
            this.m_ReceiveState = this.Data.SuccessState;
        }
    }

    public void SetMatchData(GS_ARENA_MATCH_ACK ACK)
    {
        this.m_MatchPacket = ACK;
    }

    private void Initialize()
    {
        this.m_ReceiveState = this.Data.RequestState;
        NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (myCharInfo == null)
        {
            return;
        }
        // With existing targets the wait is halved, for example 1.5 seconds instead of 3.
        this.m_DelayEndTime = ((!myCharInfo.Arena_ExistTargets) ? (Time.realtimeSinceStartup + this.Data.DelayTime) : (Time.realtimeSinceStartup + this.Data.DelayTime * 0.5f));
    }

    private void LoadEnemySelect()
    {
        if (this.m_MatchPacket == null)
        {
            this.MatchEnd();
            return;
        }
        // The list opens only when a match packet has been set; otherwise MatchEnd above closes
        // this dialog.
        ArenaEnemySelectDlg arenaEnemySelectDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARENA_ENEMY_SELECT_DLG) as ArenaEnemySelectDlg;
        if (arenaEnemySelectDlg != null)
        {
            // The dialog closes only when the list form loaded; otherwise the state stays success
            // and Update calls this method again on the next frame.
            arenaEnemySelectDlg.SetData(this.m_MatchPacket);
            this.MatchEnd();
        }
    }

    private void MatchEnd()
    {
        // Closing is blocked until some result state is set.
        if (this.m_ReceiveState == this.Data.RequestState)
        {
            return;
        }
        base.CloseForm(base.InteractivePanel);
    }

    private void OnClickCancel(IUIObject Obj)
    {
        // Sets the fail state first so that MatchEnd is allowed to close the dialog.
        this.m_ReceiveState = this.Data.FailState;
        this.MatchEnd();
    }
}

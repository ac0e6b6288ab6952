/*
 * Shows a centred, non-draggable result box whose title and win, lose and turn texts the caller
 * supplies through SetMsg once the form has loaded; the OK button closes it.
 */
using UnityForms;

public class BabelTower_MacroResultDlg : Form
{
    Label m_lbTitle;
    Label m_lbWinCount;
    Label m_lbLoseCount;
    Label m_lbMyTurnInfo;
    Button m_btnOk;

    public override void InitializeComponent()
    {
        Form form = this;
        Scale = true;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Message/DLG_ResultMsgBox", G_ID.RESULT_TACTICS, false, true);
        ShowBlackBG(0.5f);
        SetScreenCenter();
        Draggable = false;
    }

    public override void SetComponent()
    {
        m_lbTitle = GetControl("Label_title") as Label;
        m_lbWinCount = GetControl("LB_Win") as Label;
        m_lbLoseCount = GetControl("LB_Lose") as Label;
        m_lbMyTurnInfo = GetControl("LB_Turn") as Label;

        m_btnOk = GetControl("Button_cancel2") as Button;
        m_btnOk.AddValueChangedDelegate(OnBtnOKClick);
    }

    /// <summary>
    /// Sets all four labels, so it must be called after SetComponent has bound them.
    /// </summary>
    public void SetMsg(string title, string winMessage, string loseMessage, string turnMessage)
    {
        m_lbTitle.SetText(title);

        m_lbWinCount.SetText(winMessage);

        m_lbLoseCount.SetText(loseMessage);

        m_lbMyTurnInfo.SetText(turnMessage);
    }

    public void OnBtnOKClick(IUIObject obj)
    {
        Close();
    }
}

/*
 * Shows a turn-count banner for five seconds of real time. StartTurnCheck fills and shows the
 * labels and sets a deadline. Update, called each frame, hides them once that deadline passes; a
 * deadline of 0 means nothing is pending.
 */
using UnityEngine;
using System.Security;
using UnityForms;

public class Battle_NewColosseumTurnCheckDlg : UnityForms.Form
{
    class ConstData
    {
        /// <summary>
        /// Seconds the banner stays visible, measured with Time.realtimeSinceStartup.
        /// </summary>
        public const float DisableTime = 5.0f;
    }

    Label           m_lbTurnCount;
    Label           m_lbFirstTurnInfo;
    DrawTexture     m_dtTurnCount;
    DrawTexture     m_dtFirstTurnInfo;

    float           m_fDisableTime      = 0.0f;

    int             m_i32TurnCount      = -1;

    public override void InitializeComponent()
    {
        Scale = true;
        TopMost = true;

        ShowSceneType = FormsManager.FORM_TYPE_MAIN;

        // 폼 파일 로드
        Form frm = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref frm, "Battle/DLG_Newcolosseum_TurnCheck", G_ID.DLG_NEWCOLOSSEUM_TURNCHECK_DLG, false, true);
    }

    public override void SetComponent()
    {
        SetScreenCenter();

        // Centres the form, then moves it by -190 units on y.
        SetLocation(GetLocationX(), GetLocationY() - 190, GetLocationZ());

        m_lbTurnCount   = GetControl("LB_TurnCheck")    as Label;
        m_dtTurnCount   = GetControl("DT_TurnCheckBG")  as DrawTexture;

        m_lbFirstTurnInfo   = GetControl("LB_FirstTurn")    as Label;
        m_dtFirstTurnInfo   = GetControl("DT_FirstTurnBG")  as DrawTexture;
    }

    public override void Update()
    {
        base.Update();

        UpdateTurnCheck();
    }
 
    public void StartTurnCheck(int i32TurnCount, string strUserName = "")
    {
        // Repeating the last shown count does nothing, so calling this again with the same count
        // does not extend the deadline.
        if (m_i32TurnCount == i32TurnCount)
            return;

        if (string.Empty != strUserName)
        {
            string strText = string.Empty;
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4430"), "targetname", strUserName);

            m_lbFirstTurnInfo.SetText(strText);
        }
        else
            m_lbFirstTurnInfo.SetText(string.Empty);


        m_i32TurnCount      = i32TurnCount;

        m_fDisableTime      = ConstData.DisableTime + Time.realtimeSinceStartup;

        m_lbTurnCount.Visible       = true;
        m_dtTurnCount.Visible       = true;

        // The first-turn line and its background appear only for turn counts of 1 or less.
        m_lbFirstTurnInfo.Visible = (1 >= m_i32TurnCount) ? true : false;
        m_dtFirstTurnInfo.Visible = (1 >= m_i32TurnCount) ? true : false;

        string strText2 = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText2, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4428"), "count", i32TurnCount);

        m_lbTurnCount.SetText(strText2);
    }
    
    private void UpdateTurnCheck()
    {
        // A deadline of 0 means no hide is pending; otherwise everything is hidden on the first
        // frame at or past the deadline, and the deadline resets to 0.
        if (0.0f == m_fDisableTime)
            return;

        if ( Time.realtimeSinceStartup < m_fDisableTime)
            return;

        m_fDisableTime = 0.0f;

        m_lbTurnCount.Visible   = false;
        m_dtTurnCount.Visible   = false;

        m_lbFirstTurnInfo.Visible = false;
        m_dtFirstTurnInfo.Visible = false;
    }
}

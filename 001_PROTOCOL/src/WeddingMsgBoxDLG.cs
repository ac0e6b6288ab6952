/*
 * Asks the player to confirm a proposal to a chosen person. A caller stores the target's id and
 * name with SetTargetInfo. Show then fills the prompt with that name. Confirming asks the propose
 * system to send the request by person id and closes the box, while cancelling only closes it.
 */
using UnityEngine;
using System;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.LOGIN;

public class WeddingMsgBoxDLG : Form
{
    /// <summary>
    /// Stays 0 until SetTargetInfo is called; OK sends whatever value is stored.
    /// </summary>
    private long m_i64TargetPersonID = 0;
    private string m_strTargetName;

	public WeddingMsgBoxDLG()
	{
	}
	
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "wedding/DLG_wedding_msgbox", G_ID.WEDDING_MSGBOX_DLG, false);
	}
	
	public override void SetComponent()
	{
        // 베이스 클래스 참조
        base.SetComponent();

        Label Title = GetControl("Label_title") as Label;
        Title.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("110004"));

        Button Confirm_Bt = GetControl("Button_confirm") as Button;
        Confirm_Bt.Click += OnClickOK;

        Button Cancle_Bt = GetControl("Button_cancle") as Button;
        Cancle_Bt.Click += OnClickClose;

        SetScreenCenter();
	}	

    /// <summary>
    /// The prompt is rebuilt on every Show, so SetTargetInfo has to run before Show for the name to
    /// appear.
    /// </summary>
    public override void Show()
    {
        base.Show();

        string  sResult = string.Empty;
        string sText = string.Empty;

        Label Contents = GetControl("Label_confirm") as Label;
        sText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("110008");
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sResult, sText, "param1", m_strTargetName);
        Contents.SetText(sResult);
    }

    public void SetTargetInfo(long i64PersonID, string strName)
    {
        m_i64TargetPersonID = i64PersonID;
        m_strTargetName = strName;
    }

    #region Delegate
    private void OnClickOK(IUIObject obj)
    {
        CWeddingSystem.Instance.GetProposeSystem().RequestByPersonID(m_i64TargetPersonID);

        Close();
    }

    private void OnClickClose(IUIObject obj)
    {
        Close();
    }
    #endregion
}

/*
 * Shows the marriage proposal window in one of three modes chosen by SetInfo. Start lets the
 * sender begin with the cost shown, Send gives the sender a countdown and a cancel button, and
 * Receive gives the target a countdown with yes and no buttons. SetComponent must run before
 * SetInfo, because the mode methods toggle the controls that SetComponent fetches. Close, no and
 * cancel ask the propose system to delete the room as rejected, and yes deletes it as agreed.
 */
using UnityEngine;
using UnityForms;

public class WeddingProposeMainDLG : Form
{	
	/// <summary>
	/// Added to the propose room's create time in Update to find the end of the answer window, in
	/// the same units as GetCurTime.
	/// </summary>
	private const int PROPOSE_WAITING_TIME = 10;

	public enum eFormType
	{
		eFormType_None = 0,
		eFormType_Start,
		eFormType_Send,
		eFormType_Receive,
		eFormType_Max
	}

	/// <summary>
	/// Set by SetInfo. Only the start button uses it, passing it on together with the receiver
	/// name.
	/// </summary>
	private long	m_i64TargetPersonID;
	private string	m_strSenderName;
	private string	m_strReceiveName;

    private Button		m_BtnProposeStart;
	private Button		m_BtnProposeYes;
	private Button		m_BtnProposeNo;
	private Button		m_BtnProposeCancel;

	private Label		m_LabelRemainTime;
	private Label		m_LabelMainMessage;
	private DrawTexture m_DT_RingEffect;
	private Label		m_LabelProposeMoney;
	private DrawTexture m_DT_GOLD;
	private DrawTexture m_DT_SoulGem;

	/// <summary>
	/// Stays None until SetInfo is called. With None or Max, the controls keep the state
	/// SetComponent gave them.
	/// </summary>
	private eFormType	m_eFormType	= eFormType.eFormType_None;
	
    public WeddingProposeMainDLG()
    {
    }
    public override void InitializeComponent()
    {
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "wedding/DLG_Propose_main", G_ID.WEDDING_PROPOSE_MAIN_DLG, false);
    }

    public override void SetComponent()
    {
        base.SetComponent();

        Label TitleLabel	= GetControl("Label_title") as Label;
		TitleLabel.SetText( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("110005") );

        Button closeBtn		= GetControl("Close_Button") as Button;
        closeBtn.Click		+= new EZValueChangedDelegate(OnClickClose);

		m_BtnProposeStart 	= GetControl("Button_ProposeProgress") as Button;
		m_BtnProposeStart.Click += new EZValueChangedDelegate(OnClickProposeStart);
		m_BtnProposeStart.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("110012"));

        m_BtnProposeYes		= GetControl("Button_ProposeYES") as Button;
		m_BtnProposeYes.Click += new EZValueChangedDelegate(OnClickProposeYes);

        m_BtnProposeNo		= GetControl("Button_ProposeNo") as Button;
		m_BtnProposeNo.Click += new EZValueChangedDelegate(OnClickProposeNo);

        m_BtnProposeCancel	= GetControl("Button_ProposeCancel") as Button;
		// Cancel shares the no handler, so a sender who cancels sends a reject delete request.
		m_BtnProposeCancel.Click += new EZValueChangedDelegate(OnClickProposeNo);
		m_BtnProposeCancel.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("110018"));
        
		DrawTexture  drawTexture = GetControl("DrawTexture_Ring") as DrawTexture;
		drawTexture.SetTextureFromBundle("UI/wedding/wedding_ring");

		m_DT_RingEffect = GetControl("DT_Product_Effect") as DrawTexture;
		m_DT_RingEffect.AddEffectLoadDelegate(RingEffectImgCallBack);
		NrTSingleton<FormsManager>.Instance.AttachEffectKey("FX_WEDDINGRING_UI", m_DT_RingEffect, m_DT_RingEffect.GetSize(), null);

		m_LabelRemainTime	= GetControl("Label_ProposeTime") as Label;
		m_LabelMainMessage	= GetControl("Label_Propose1") as Label;
		m_LabelProposeMoney	= GetControl("Label_ProposeMoney") as Label;
		
		// If both the gold and soul costs are positive, the soul amount is written second and is
		// the one shown. Each icon is visible only when its own cost is positive.
		int ProposeMoney = CWeddingSystem.Instance.GetConstantData().GetValue(WeddingConstantData.eCONSTANT_TYPE.eCONSTANT_TYPE_WEDDING_GOLD);

		if(ProposeMoney > 0)
			m_LabelProposeMoney.SetText(ProposeMoney.ToString("n0"));

		int ProposeSoul = CWeddingSystem.Instance.GetConstantData().GetValue(WeddingConstantData.eCONSTANT_TYPE.eCONSTANT_TYPE_WEDDING_SOUL);
		if(ProposeSoul > 0)
			m_LabelProposeMoney.SetText(ProposeSoul.ToString("n0"));

		m_DT_GOLD			= GetControl("DT_GOLD") as DrawTexture;
		m_DT_GOLD.Visible	= (ProposeMoney > 0);
		m_DT_SoulGem		= GetControl("DT_SoulGem") as DrawTexture;
		m_DT_SoulGem.Visible	= (ProposeSoul > 0);

        SetScreenCenter();

		CreateBackBoxCollider();
    }

	public override void Show()
	{
		base.Show();
	}

	public override void Update()
	{
		base.Update();

		CProposeRoom ProposeRoom = CWeddingSystem.Instance.GetProposeSystem().GetProposeRoom();

		// The countdown label is refreshed only while the room is valid; otherwise it keeps its
		// last text.
		if (ProposeRoom.IsValid())
		{
			long EndTime = ProposeRoom.GetCreateTime() + PROPOSE_WAITING_TIME;
			// For example, a room created at 1000 and read at 1004 gives 6. Read at 1015 it gives
			// -5, which is clamped to 0 below.
			long RemainTime = EndTime - PROTOCOL.PublicMethod.GetCurTime();

			if (RemainTime < 0)
				RemainTime = 0;

			string TextStr = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("110016");
			string OutStr = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref OutStr, TextStr, "param1", RemainTime);

			m_LabelRemainTime.SetText(OutStr);
		}
	}
	
	/// <summary>
	/// The names and target are stored before dispatching, because the mode methods read the
	/// receiver or sender name.
	/// </summary>
	public void SetInfo(long i64TargetPersonID, string strSenderName, string strReceiveName, eFormType eType)
	{
		m_i64TargetPersonID = i64TargetPersonID;
		m_strSenderName		= strSenderName;
		m_strReceiveName	= strReceiveName;
		m_eFormType			= eType;

		switch(m_eFormType)
		{
		case eFormType.eFormType_Start:
			SenderRquestStart();
			break;
		case eFormType.eFormType_Send:
			SenderRequestSuccess();
			break;
		case eFormType.eFormType_Receive:
			ReceiveRequestSuccess();
			break;
		}
	}

	/// <summary>
	/// Start mode shows only the start button and the cost label. The icons keep the visibility
	/// that SetComponent set from the costs.
	/// </summary>
	public void SenderRquestStart()
	{
		m_BtnProposeStart.Visible = true;
		m_BtnProposeYes.Visible = false;
		m_BtnProposeNo.Visible = false;
		m_LabelRemainTime.Visible = false;
		m_BtnProposeCancel.Visible = false;

		m_LabelProposeMoney.Visible = true;

		string OutStr = string.Empty;
		string TextStr = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("110015");
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref OutStr, TextStr, "param1", m_strReceiveName);

		m_LabelMainMessage.SetText(OutStr);
	}

	/// <summary>
	/// Send mode: the sender waits with a countdown and a cancel button, and the cost label and
	/// icons are hidden. It shows the same message text as Start mode.
	/// </summary>
	public void SenderRequestSuccess()
	{
		m_BtnProposeStart.Visible = false;
		m_BtnProposeYes.Visible = false;
		m_BtnProposeNo.Visible = false;
		m_LabelRemainTime.Visible = true;
		m_BtnProposeCancel.Visible = true;

		m_LabelProposeMoney.Visible = false;
		m_DT_GOLD.Visible = false;
		m_DT_SoulGem.Visible = false;

		string OutStr = string.Empty;
		string TextStr = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("110015");
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref OutStr, TextStr, "param1", m_strReceiveName);

		m_LabelMainMessage.SetText(OutStr);
	}


	/// <summary>
	/// Receive mode: the target answers with yes or no under a countdown. The message names the
	/// sender rather than the receiver.
	/// </summary>
	public void ReceiveRequestSuccess()
	{
		m_BtnProposeStart.Visible = false;
		m_BtnProposeYes.Visible = true;
		m_BtnProposeNo.Visible = true;
		m_LabelRemainTime.Visible = true;
		m_BtnProposeCancel.Visible = false;

		m_LabelProposeMoney.Visible = false;
		m_DT_GOLD.Visible = false;
		m_DT_SoulGem.Visible = false;

		string OutStr = string.Empty;
		string TextStr = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("110031");
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref OutStr, TextStr, "param1", m_strSenderName);

		m_LabelMainMessage.SetText(OutStr);

	}

	private string GetSenderName()
	{
		return m_strSenderName;
	}

	/// <summary>
	/// Runs once the ring effect has loaded. It moves the effect control to a fixed spot at unit
	/// scale and centres the effect on it, keeping both z values.
	/// </summary>
	public void RingEffectImgCallBack(string effectKey, IUIObject control, GameObject effect, object param)
	{
		m_DT_RingEffect.gameObject.transform.localPosition = new Vector3(372.7f, -320f, m_DT_RingEffect.gameObject.transform.localPosition.z);
		m_DT_RingEffect.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);

		// 이펙트 위치 재설정
		effect.transform.localPosition = new Vector3(0f, 0f, effect.transform.localPosition.z);
		effect.transform.localScale = new Vector3(1f, 1f, 1f);
	}
	
	/// <summary>
	/// Adds a collider to the interactive panel, sized to the whole GUI camera view. Its centre is
	/// shifted by the panel position so that it lines up with the screen. With a 1280 by 720 view
	/// and the panel at (340, -200), the centre is (300, -160).
	/// </summary>
	private void CreateBackBoxCollider()
	{
		BoxCollider clickCheckBox = InteractivePanel.gameObject.AddComponent<BoxCollider>();
		clickCheckBox.size = new Vector3(GUICamera.width, GUICamera.height, 0.0f);
		clickCheckBox.center = new Vector3(GUICamera.width / 2.0f - InteractivePanel.gameObject.transform.localPosition.x, -(GUICamera.height / 2.0f) - InteractivePanel.gameObject.transform.localPosition.y, 0.1f);
	}
	
    void OnClickClose(IUIObject obj)
    {
		// Closing counts as a rejection and sends the same delete request as the no button.
		CWeddingSystem.Instance.GetProposeSystem().DeleteProposeRoomRequest(CProposeSystem.eProposeRoomDeleteType.eProposeRoomDeleteType_Reject);
    }

	void OnClickProposeStart(IUIObject obj)
	{
		// The loaded message box gets the target ID and receiver name before it is shown. If it
		// fails to load, nothing happens.
		WeddingMsgBoxDLG proposeMainDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.WEDDING_MSGBOX_DLG) as WeddingMsgBoxDLG;

		if(proposeMainDlg != null)
		{
			proposeMainDlg.SetTargetInfo(m_i64TargetPersonID, m_strReceiveName);
			proposeMainDlg.Show();
		}
	}

	void OnClickProposeYes(IUIObject obj)
	{
		CWeddingSystem.Instance.GetProposeSystem().DeleteProposeRoomRequest(CProposeSystem.eProposeRoomDeleteType.eProposeRoomDeleteType_Agree);
	}

	void OnClickProposeNo(IUIObject obj)
	{
		CWeddingSystem.Instance.GetProposeSystem().DeleteProposeRoomRequest(CProposeSystem.eProposeRoomDeleteType.eProposeRoomDeleteType_Reject);
	}
}

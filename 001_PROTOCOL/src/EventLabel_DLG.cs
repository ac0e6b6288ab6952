/*
 * Shows queued event messages one at a time as a label that scrolls left. Add_EventMessage puts a
 * message into EventLabelManager and shows this form. Each Update does one of three things: it
 * picks up the current message when nothing is showing, moves the label one step while it has not
 * yet travelled UI_WIDTH, or stops the message. Stopping resets the scroll state, calls
 * DeleteMessageInfoList and hides the label. The form closes itself once nothing is showing and
 * the manager's list is empty.
 */
using UnityEngine;

using UnityForms;

public class EventLabel_DLG : Form
{
	#region Define
	private const float FLOWSPEED = 1f;
	private const float UI_WIDTH = 755f; 
	#endregion


	#region Variable
	float m_fFlowCurDistance = 0f;
	float m_fFlowGoalDistance = 0f;	
	float m_fPosX = 0f;

	private FlashLabel m_flbNotify;
	private UnityForms.DrawTexture m_DT_EventLabelInfoBG;

	string m_strCurShowMessage = string.Empty;
	#endregion
	#region Interface
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "main/DLG_EventLabel", G_ID.EVENTLABEL_DLG, true);

        this.ShowSceneType = FormsManager.FORM_TYPE_MAIN;

        if (Teldetec.Framework.Stage.Scene.CurScene == Teldetec.Framework.Stage.Scene.Type.LOBBY )
        {
            LobbyMain_DLG lobbyMainForm = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.LOBBY_DLG) as LobbyMain_DLG;
            if (null != lobbyMainForm)
            {
                Vector2 pos = lobbyMainForm.GetEventLabelPosition();
                SetLocation(pos.x, pos.y);
            }
        }
        else
        {
            Form lobbyControlForm = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.LOBBY_CONTROL_DLG);
            if (null != lobbyControlForm)
            {
                float posY = lobbyControlForm.GetLocationY();

                SetLocation(base.GetLocation().x, posY - 38f);
            }
        }		
    }


	public override void SetComponent()
	{
		m_flbNotify = GetControl("FL_EventLabel") as FlashLabel;
		m_DT_EventLabelInfoBG = GetControl("DT_EventLabelInfoBG") as UnityForms.DrawTexture;

		// 영역선택불가.
		BoxCollider Collider = InteractivePanel.GetComponent<BoxCollider>();

        if (Collider != null)
            GameObject.DestroyImmediate(Collider);

		
		SetLableComponent(false);
	}

	public override void Show()
	{
		// With an empty message list the form closes instead of opening.
		if (NrTSingleton<EventLabelManager>.Instance.GetMessageListCount() <= 0)
		{
			Close();
			return;
		}		

		base.Show();	
	}


	public override void Close()
	{
		base.Close();		
	}

	public override void Hide()
	{
		base.Hide();
	}


	public override void Update()
	{
		if (string.IsNullOrEmpty(m_strCurShowMessage))
		{
			if (NrTSingleton<EventLabelManager>.Instance.GetMessageListCount() > 0)
			{
				Set_Message();
			}
		}
		else
		{

			if (m_fFlowCurDistance < m_fFlowGoalDistance)
			{
				Flow_Message();
			}
			else
			{
				Stop_Message();
			}
		}


		if(string.IsNullOrEmpty(m_strCurShowMessage) && (NrTSingleton<EventLabelManager>.Instance.GetMessageListCount() <= 0) )
		{
			Close();
		}

		
	}
	#endregion


	#region Message
	public void Set_Message()
	{
		// 표시할 메시지.
		MessageInfo msg = NrTSingleton<EventLabelManager>.Instance.GetCurMessageInfo();
		if (msg == null)
		{
			Stop_Message();
			return;
		}

		if (msg.EndRoop == true)
		{
			Stop_Message();
			return;
		}

		float fTime = Time.realtimeSinceStartup - msg.StartTime;

		// A message with both StartTime and RoopTick set waits RoopTick real seconds after
		// StartTime before it is shown. For example, with StartTime 10 and RoopTick 5, a call at
		// time 12 gives fTime 2 and returns without showing it.
		if (msg.StartTime > 0f && msg.RoopTick > 0f && fTime < msg.RoopTick)		
			return;
		
		m_flbNotify.SetFlashLabel(msg.Message);
		m_flbNotify.Visible = true;

		msg.StartTime = 0f;		

		m_fFlowCurDistance = 0f;
		// At one unit per frame, a message scrolls for 755 frames before Update calls
		// Stop_Message.
		m_fFlowGoalDistance = EventLabel_DLG.UI_WIDTH;

		m_strCurShowMessage = msg.Message;

		SetLableComponent(true);
		 
		NrTSingleton<EventLabelManager>.Instance.SetCurMessageInfo(msg);	
	}

	private void SetLableComponent(bool bActive)
	{
	
		m_DT_EventLabelInfoBG.Visible = bActive;

		if (null != m_flbNotify)
			m_flbNotify.Visible = bActive;		
	}

	public void Flow_Message()
	{
		// The label moves a fixed step per frame, so the scroll speed depends on the frame rate.
		m_fPosX = m_fPosX - 1f;	
		m_fFlowCurDistance += 1f;	

		m_flbNotify.SetLocationX(m_fPosX);
	}

	public void Stop_Message()
	{
		m_fPosX = 0f;
		m_fFlowCurDistance =0f;
		m_fFlowGoalDistance =0f;
		m_strCurShowMessage = string.Empty;
		

		if (null != m_flbNotify)
		{
			m_flbNotify.Visible = false;
			m_flbNotify.SetLocationX(m_fPosX);
		}
		NrTSingleton<EventLabelManager>.Instance.DeleteMessageInfoList();

		SetLableComponent(false);
	}


	public static void Add_EventMessage(string Message, string strColorKey )
	{
		MessageInfo eventMsg = new MessageInfo();

		eventMsg.Message = Message;
		eventMsg.MessageColor = NrTSingleton<CTextParser>.Instance.GetTextColor(strColorKey);	

		NrTSingleton<EventLabelManager>.Instance.AddMessageList(eventMsg);

		// While that dialog is shown, the message stays queued but this form is not shown.
		if(NrTSingleton<FormsManager>.Instance.IsShow(G_ID.RANDOMBOX_SSALOGIN_DLG))
			return;
	
		EventLabel_DLG dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.EVENTLABEL_DLG) as EventLabel_DLG;
		if (dlg == null)
		{
			// The form is created on first use.
			dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.EVENTLABEL_DLG) as EventLabel_DLG;
		}

		dlg.Show();
	}
	#endregion
}

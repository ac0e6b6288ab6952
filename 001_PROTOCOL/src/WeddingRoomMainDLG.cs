/*
 * Shows a wedding room countdown that is driven each frame by the room state. While the room is
 * waiting, the label counts down to the end of the waiting time and the world button is hidden.
 * Once the room has started, it counts down to the room end time and the world button is shown.
 * Clicking the world button deletes the wedding room.
 */
using UnityEngine;
using UnityForms;

public class WeddingRoomMainDLG : Form
{
    private Label  		m_Label_WeddingTime		= null;
    private Label		m_Label_WeddingStart	= null;

    private Button		m_ButtonWorldGo			= null;
    private Label		m_LabelWorldGo			= null;

    public WeddingRoomMainDLG()
    {
    }

    public override void InitializeComponent()
    {
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll( ref form, "wedding/DLG_WeddingRoom_Main", G_ID.WEDROOM_MAIN_DLG, false );
    }

    public override void SetComponent()
    {
        base.SetComponent();		
		
		m_ButtonWorldGo = GetControl("Btn_World") as Button;
		m_ButtonWorldGo.Click += new EZValueChangedDelegate(OnClickGoWorld);
		m_ButtonWorldGo.Visible = false;
		
		m_LabelWorldGo = GetControl("LB_World") as Label;
		m_LabelWorldGo.Visible = false;
		
		m_Label_WeddingStart	= GetControl("Label_WeddingStart") as Label;
		m_Label_WeddingTime		= GetControl("Label_WeddingTime") as Label;
		m_Label_WeddingTime.Visible = true;

        SetScreenCenter();
    }

	public override void Update()
	{
		// Both branches measure from the room's create time. Once the end time has passed, the
		// labels keep their last text. For example, a room created at 5000 with a waiting constant
		// of 300 has 180 remaining at 5120, and that value is passed to ConvertTime.
		if (CWeddingSystem.Instance.GetWeddingRoom().GetRoomState() == CWeddingRoom.eWeddingRoomState.eWeddingRoomState_Waiting)
        {
            int WeddingWaitingTime = CWeddingSystem.Instance.GetConstantData().GetValue(WeddingConstantData.eCONSTANT_TYPE.eCONSTANT_TYPE_WEDDINGWAITING_TIME);
            long StartTime = CWeddingSystem.Instance.GetWeddingRoom().GetCreateTime();
            long CurTime = PROTOCOL.PublicMethod.GetCurTime();

            long EndTime = WeddingWaitingTime + StartTime;

            if(CurTime <= EndTime)
            {
                long RemainTime = EndTime - CurTime;
                
                m_Label_WeddingTime.SetText(PROTOCOL.PublicMethod.ConvertTime(RemainTime));
                
                m_Label_WeddingStart.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("110029"));

                // Visibility is checked first so that it is set only when it changes, not every
                // frame.
                if (IsWorldGoButtonVisible() == true)
                {
                    SetWorldGoButtonVisible(false);
                }
            }        
        }
        else if (CWeddingSystem.Instance.GetWeddingRoom().GetRoomState() == CWeddingRoom.eWeddingRoomState.eWeddingRoomState_Start)
        {
            int WeddingRoomEndTime = CWeddingSystem.Instance.GetConstantData().GetValue(WeddingConstantData.eCONSTANT_TYPE.eCONSTANT_TYPE_WEDDINGROOM_END_TIME);
            long StartTime = CWeddingSystem.Instance.GetWeddingRoom().GetCreateTime();
            long CurTime = PROTOCOL.PublicMethod.GetCurTime();
            
            long EndTime = WeddingRoomEndTime + StartTime;
            
            if (CurTime <= EndTime)
            {
                long RemainTime = EndTime - CurTime;
                
                m_Label_WeddingTime.SetText(PROTOCOL.PublicMethod.ConvertTime(RemainTime));
                
                m_Label_WeddingStart.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("110030"));

                if (IsWorldGoButtonVisible() == false)
                {
                    SetWorldGoButtonVisible(true);
                }
            }
        }
	}

	private bool IsWorldGoButtonVisible()
	{
		return m_ButtonWorldGo.Visible;
	}

	/// <summary>
	/// The button and its label are always shown or hidden together.
	/// </summary>
	private void SetWorldGoButtonVisible(bool bVisible)
	{
        m_ButtonWorldGo.Visible = bVisible;
        m_LabelWorldGo.Visible = bVisible;
	}

	void OnClickGoWorld(IUIObject obj)
	{
		// Deleting the wedding room is the whole effect of the world button here.
		CWeddingSystem.Instance.GetWeddingRoom().Delete();
	}
}

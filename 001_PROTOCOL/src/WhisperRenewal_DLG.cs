/*
 * Drives one whisper chat room's window: it binds the layout's controls, shows the room's messages
 * and members, and sends typed text as whisper chat for that room. The room is picked by its
 * unique id through Set_RoomInfo, and every later lookup goes through WhisperManager with that id.
 * Each frame Update runs the drag logic, which slides the window horizontally only while move mode
 * is checked and saves the final X in ChatManager. In move mode, the chat, emoticon, colour,
 * user-list and invite handlers return at once. A side user-list layer is filled only while it is
 * open.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityForms;
using GameMessage;
using GAME;

public class WhisperRenewal_DLG : Form
{
	/// <summary>
	/// Layer indices passed to SetShowLayer and SetLayerZ; the user list sits on its own layer so
	/// it can be hidden without touching the chat view.
	/// </summary>
	private enum E_WHISPER_LAYER
	{
		CHATWINDOW	= 0,
		USERLIST	= 1,
	}

	/// <summary>
	/// Fraction of the window width allowed to slide past the left screen edge; it sets
	/// MINIMUM_WINDOW_POSX.
	/// </summary>
	private const float SHORT_BALLOON_SIZE		= 0.6f;
	private const int SHORT_BALLOON_POSY		= 50;
	private const int MAX_LINEWIDTH				= 55;
	private const float BUTTON_SIZE				= 50;

	/// <summary>
	/// Horizontal drag limits, computed in SetComponent from the window size and camera width and
	/// used to clamp m_v3ChatWindowPos.x.
	/// </summary>
	private float MINIMUM_WINDOW_POSX;
	private float MAXIMUM_WINDOW_POSX;

	/// <summary>
	/// True while the move checkbox is ticked: it enables dragging and blocks the chat and invite
	/// buttons.
	/// </summary>
	private bool m_bDraggable					= false;
    private bool m_bDragging					= false;
	private bool m_bVisibleUserList				= false;
	
	private int		m_nRoomUnique				= 0;

	/// <summary>
	/// Working window position during a drag; only its x is changed, and it is rebased from
	/// GetLocationX whenever a drag starts.
	/// </summary>
	private Vector3 m_v3ChatWindowPos			= Vector3.zero;
    private Vector3 m_v3DragStartPos			= Vector3.zero;
    private Vector3 m_v3DragDir					= Vector3.zero;
	
	private DrawTexture		m_dtChatBG			= null;

	private Button			m_btnChatEnter		= null;
	private Button			m_btnEmoticon		= null;

	private TextField		m_tfChatInput		= null;
	private Button			m_btnChangeColor	= null;
	private Label			m_lbChatNotice		= null;
	private Label			m_lbWhisperNum		= null;	
	private CheckBox		m_cbChatMove		= null;

	private Button			m_btnChatMinimum	= null;
	private Button			m_btnClose			= null;

	private Button			m_btnMoveBlock		= null;

	private ChatLabel		m_clWhisperList		= null;
	private Button 			m_btnChatUserList	= null;
	private Button			m_btnUserInvite		= null;
	private DrawTexture		m_dtColorSample		= null;
	private Label			m_lbNotice			= null;

	/// <summary>
	/// Per-member slots for the user-list panel: one face and one info label per possible member,
	/// and one invite button fewer.
	/// </summary>
	private ItemTexture[]	m_itWhisperUser		= null;
	private Label[]			m_lbWhisperUserInfo	= null;
	private Button[]		m_btnUserInvitation	= null;
	
	public int RoomUnique
	{
		get{ return m_nRoomUnique; }
	}

	#region Override
	/// <summary>
	/// Loads the layout, keeps the form on top across scene changes, and turns on per-frame updates
	/// so dragging works. The collider matches the panel size, and its centre is offset by half the
	/// width and minus half the height, so it covers a panel whose origin is the top-left corner
	/// with Y growing downward.
	/// </summary>
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll( ref form, "CHAT/DLG_RenewalWhisperChat", G_ID.WHISPERCHAT_WINDOW, false);
		TopMost					= true;
		ChangeSceneDestory		= false;
		AlwaysUpdate			= true;
		
		// Drag 판넬과 BoxCollider초기화
		if ( InteractivePanel != null  )
		{
			BoxCollider boxCol	= InteractivePanel.gameObject.AddComponent< BoxCollider >();	
			boxCol.size			= new Vector3( InteractivePanel.width, InteractivePanel.height, 0.0f);
			boxCol.center		= new Vector3( InteractivePanel.width * 0.5f, -InteractivePanel.height * 0.5f, 0.0f);
		}
		
		SetScreenCenter();
	}

	/// <summary>
	/// Binds the named controls and their handlers, then sets the drag limits and hides the user
	/// list. Set_Init comes last because it needs the colour sample and the location logic ready.
	/// </summary>
	public override void SetComponent()
	{
		m_dtChatBG					= GetControl("DT_ImBoxBG") as DrawTexture;
		m_btnChatEnter				= GetControl("Button_Enter") as Button;
		m_btnChatEnter.AddValueChangedDelegate( Click_ChatEnter );
		
		m_btnEmoticon				= GetControl("Button_ChatEmo") as Button;
		m_btnEmoticon.AddValueChangedDelegate( Click_ChatEmoticon );

		m_tfChatInput				= GetControl("TextField_InputText") as TextField;
		m_tfChatInput.AddFocusDelegate( Focus_ChatText );
		m_tfChatInput.maxLength		= ChatManager.Get_InputMaxLength();
		m_tfChatInput.MaxWidth		= 0f;
		m_tfChatInput.SetDefaultText( string.Empty );
		
		m_btnChangeColor			= GetControl("Btn_ChangeColor") as Button;
		m_btnChangeColor.AddValueChangedDelegate( Click_ColorChange );
		
		m_lbChatNotice				= GetControl("Label_chat") as Label;
		m_lbWhisperNum				= GetControl("LB_WhisperNum") as Label;
		m_cbChatMove				= GetControl("Btn_Move") as CheckBox;
		m_cbChatMove.AddValueChangedDelegate( Click_ChatMove );
		
		m_btnChatMinimum			= GetControl("Btn_Minimum") as Button;
		m_btnChatMinimum.AddValueChangedDelegate( Click_ChatMinimum );
		
		m_btnClose					= GetControl("Btn_Close") as Button;
		m_btnClose.AddValueChangedDelegate( Click_ChatClose );
		
		m_btnMoveBlock				= GetControl("Btn_MoveBlock") as Button;
		m_btnMoveBlock.Visible		= m_bDraggable;
		
		m_v3ChatWindowPos			= GetLocation();
		// The chat label takes the background's width and a zero height.
		Vector2 size				= new Vector2( m_dtChatBG.GetSize().x, 0 );
		m_clWhisperList				= ChatManager.MakeChatLabel( this, "CL_Chat", size );
		m_clWhisperList.clipWhenMoving	= true;
		m_clWhisperList.Visible			= true;
		
		m_btnChatUserList			= GetControl("Btn_ChatUserList") as Button;
		m_btnChatUserList.AddValueChangedDelegate( Click_ChatUserList );
		
		m_btnUserInvite				= GetControl("Btn_UserInvitation") as Button;
		m_btnUserInvite.AddValueChangedDelegate( Click_UserInvite );
		
		m_dtColorSample				= GetControl("DT_ColorSample") as DrawTexture;
		
		m_lbNotice					= GetControl("LB_Notice") as Label;
		
		// With a member count of N there are N faces and labels but only N-1 invite buttons,
		// because the last slot breaks out before a button is bound. Names use a literal leading
		// zero: i=0 gives "IT_SolFace01".
		m_itWhisperUser				= new ItemTexture[NrTDefine.MAX_WHISPER_USER_COUNT];
		m_lbWhisperUserInfo			= new Label[NrTDefine.MAX_WHISPER_USER_COUNT];
		m_btnUserInvitation			= new Button[NrTDefine.MAX_WHISPER_USER_COUNT - 1];
		
	
		for(int i = 0; i < NrTDefine.MAX_WHISPER_USER_COUNT; i++)
		{			
			m_itWhisperUser[i]			= GetControl(string.Format( "IT_SolFace0{0}", i + 1) ) as ItemTexture;
			m_itWhisperUser[i].Visible	= false;	
			
			m_lbWhisperUserInfo[i]		= GetControl(string.Format( "LB_SolInfo0{0}", i + 1) ) as Label;
			m_lbWhisperUserInfo[i].SetText( string.Empty );
			
			// 사용자 초대버튼은 본인의 경우 클릭이 불가능하다.
			if( i == NrTDefine.MAX_WHISPER_USER_COUNT - 1 )
				break;
			
			m_btnUserInvitation[i]	= GetControl(string.Format( "Btn_UserInvitation0{0}", i + 1) ) as Button;
			m_btnUserInvitation[i].AddValueChangedDelegate( Click_UserInvitation );
			m_btnUserInvitation[i].Data = i;
		}
	
		// Example with a 500-wide window: min X is -300, so up to 60% can hang off the left edge;
		// max X is camera width minus 200, so 40% always stays on the right.
		MINIMUM_WINDOW_POSX	= -(GetSize().x * SHORT_BALLOON_SIZE);
		MAXIMUM_WINDOW_POSX	= GUICamera.width - GetSize().x * 0.4f;

		// 판넬 히든 처리
		SetShowLayer( (int)E_WHISPER_LAYER.USERLIST, m_bVisibleUserList );

		Set_Init();
	}

	/// <summary>
	/// The window is placed again and the member count refreshed each time it is shown.
	/// </summary>
	public override void Show()
	{
		base.Show();
		Set_Location();
		Update_UserState();
	}
	
	/// <summary>
	/// Runs every frame because AlwaysUpdate is set in InitializeComponent.
	/// </summary>
	public override void Update()
	{
		Update_ChatWindowPos();	       
	}
	
	/// <summary>
	/// Removes this window's room from WhisperManager when the form closes.
	/// </summary>
	public override void OnClose()
	{
		NrTSingleton<WhisperManager>.Instance.DelRoom( m_nRoomUnique );
	}
	#endregion
	
	/// <summary>
	/// 귓속말 시스템 전체 초기화
	/// </summary>
	private void Set_Init()
	{
		// Puts the user-list layer at a Z half a unit forward of the chat layer.
		SetLayerZ( (int)E_WHISPER_LAYER.USERLIST, -0.5f);

		Set_ChatColor();
		Set_Location();
	}

	/// <summary>
	/// 귓속말 창 위치 세팅
	/// </summary>
	private void Set_Location()
	{
		// Y always stays centred, and X is replaced by the saved drag position whenever
		// ChatManager holds one, so all whisper windows open at the same horizontal place.
		SetScreenCenter();	
		
	    if( NrTSingleton<ChatManager>.Instance.Is_SetChatWindowLocation() )
	    {
	        Vector3 v3Loc = NrTSingleton<ChatManager>.Instance.Get_CurChatWindowLocation();
	        SetLocationX( v3Loc.x );
	    }	
	}

	private void ChatWindow_Reposition()
	{
		// Scrolls the chat list to its end (1 = bottom).
		m_clWhisperList.ScrollListTo( 1f );
	}
	
	/// <summary>
	/// Rebuilds the chat view from the room's stored queue. Each message goes through Push_ChatMsg
	/// again, so messages from others also refresh the last-message notice.
	/// </summary>
	private void Refresh_Chat()
	{
		m_clWhisperList.Clear();

		WhisperRoom room 		= NrTSingleton<WhisperManager>.Instance.GetRoom( m_nRoomUnique );

		foreach( ChatMsg msg in room.GetMsgQueue() )
		{
			Push_ChatMsg( msg.Name, msg.Msg, msg.Color.ToString() );
		}
	}
		
	/// <summary>
	/// 클라이언트 채팅창 최대화 시의 방Unique 갱신
	/// </summary>
	/// <param name="nRoomUnique">Room unique.</param>
	public void Set_RoomInfo( int nRoomUnique )
	{
		m_nRoomUnique		= nRoomUnique;

		// Asks WhisperManager to set the room's other whispers to their mini state (the method
		// name suggests this) before the members and messages for this id are loaded.
		NrTSingleton<WhisperManager>.Instance.Set_AllMiniWhispersExcept( m_nRoomUnique );

		Update_UserState();
		Refresh_Chat();
	}

    private void Update_ChatWindowPos()
    {
        // Outside move mode, the only job here is to close an open user list on any left click.
        if (!m_bDraggable)
        {
            if ( Input.GetMouseButtonDown(0) && m_bVisibleUserList == true )
            {
                m_bVisibleUserList = false;
				SetShowLayer( (int)E_WHISPER_LAYER.USERLIST, m_bVisibleUserList );
            }
            return;
        }

        if ( Input.GetMouseButtonDown(0) )
        {
            // A drag starts only if the cursor is over this form when the button goes down.
            int nTouchedForm = NrTSingleton<FormsManager>.Instance.MouseOverFormID();
            if ( nTouchedForm == WindowID )
            {
                m_bDragging			= true;
                m_v3DragStartPos	= Input.mousePosition;
				m_v3ChatWindowPos.x	= GetLocationX();
            }
        }

        // On release the final position is stored in ChatManager, so Set_Location can restore it
        // for the next window.
        if ( Input.GetMouseButtonUp(0) && m_bDragging )
        {
            m_bDragging			= false;
            m_v3DragStartPos	= Vector3.zero;
            m_v3DragDir			= Vector3.zero;
            
            m_v3ChatWindowPos	= GetLocation();
            NrTSingleton<ChatManager>.Instance.Set_CurChatWindowLocation( m_v3ChatWindowPos.x );
        }

        if ( !m_bDragging )
            return;

        // Delta since the last frame, because the start point is reset at the end of each dragged
        // frame. Example: x at 100, mouse moves 12 px right, new x is 112, then clamped to the
        // limits.
        m_v3DragDir		= Input.mousePosition - m_v3DragStartPos;
        m_v3DragDir.z	= 0f;
        
        m_v3ChatWindowPos.x += m_v3DragDir.x;
        
        if( m_v3ChatWindowPos.x < MINIMUM_WINDOW_POSX )
        {
            m_v3ChatWindowPos.x = MINIMUM_WINDOW_POSX;
        }
        if( m_v3ChatWindowPos.x > MAXIMUM_WINDOW_POSX )
        {
            m_v3ChatWindowPos.x = MAXIMUM_WINDOW_POSX;
        }
        
        SetLocationX(m_v3ChatWindowPos.x);
        m_v3DragStartPos = Input.mousePosition;
    }

	/// <summary>
	/// Appends text such as an emoticon code to both the visible and original content. It does
	/// nothing once the input has reached ChatManager's maximum length.
	/// </summary>
	public void Add_ChatText( string strMsg )
	{
		m_lbChatNotice.Visible = false;
		if ( m_tfChatInput.Text.Length >= ChatManager.Get_InputMaxLength() )
		{
			return;
		}

		m_tfChatInput.Text += strMsg;
		m_tfChatInput.OriginalContent += strMsg;
	}
	
	public void Push_ChatMsg(string strName, string strMsg, string strColor)
	{
		// Turns the colour key into a text colour through the "GetTextColor" message handler.
		string strChatColor = MsgHandler.HandleReturn<string>( "GetTextColor", strColor );
		string str	= string.Empty;
		
		bool isMyChat		= false;
		// Person info 1 is treated as the local player, and its name is compared to the sender's
		// to tell own messages apart.
		NrPersonInfoUser pMyPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);		
		isMyChat = pMyPersonInfo.GetCharName().Equals(strName);
		
		if( !isMyChat )
			Set_LastMessageTime();
		
		// 시스템 메시지 명령줄에서 보낸 메세지
		bool bIsSystem = strName.Equals( NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("94") );		
		strName	= ChatManager.GetChatNameStr( strName, 0, false );
		
		if ( bIsSystem )
		{			
			// System messages ignore the sender's colour and use the SYSTEM chat colour key.
			strChatColor = MsgHandler.HandleReturn<string>( "GetTextColor", ChatManager.GetRenewalChatColorKey ( CHAT_TYPE.SYSTEM ) );
		}
	
		// Builds colour + name + space + colour + message into one line.
		str	= NrTSingleton<UIDataManager>.Instance.GetString( strChatColor, 
																strName, " ", 
																strChatColor, 
																strMsg );

		Push_ChatText( str, null, isMyChat, bIsSystem );
	}
	
	/// <summary>
	/// Forwards to the chat label with the link item; the third argument is always false here.
	/// </summary>
	public void Push_ChatText(string strMsg, ITEM pLinkItem, bool bIsMyChat, bool bIsSystem)
	{
		m_clWhisperList.PushText( strMsg, pLinkItem, false );
	}
	
	public void Update_UserState()
	{
		WhisperRoom pRoom	= NrTSingleton<WhisperManager>.Instance.GetRoom( m_nRoomUnique );
	
		if( pRoom != null )
		{
			List< WhisperUser > whisperUserList = pRoom.GetUsers();

			string str	= string.Empty;
			// The count label ("count1" of "count2") is refreshed even when the panel is closed.
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref str, 
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4153"), 
				"count1", whisperUserList.Count, 
				"count2", NrTDefine.MAX_WHISPER_USER_COUNT );
			
			m_lbWhisperNum.SetText( str );

			// 판넬이 닫혀있으면 리턴
			if( m_bVisibleUserList == false )
				return;
			
			// Slots are reset first, so slots from members who left do not stay on screen.
			Clear_UserList();

			string szUserInfo = string.Empty;
			for( int i = 0; i < whisperUserList.Count; i++ )
			{
				m_itWhisperUser[i].Visible = true;
				m_itWhisperUser[i].SetSolImageTexure( eCharImageType.SMALL, (int)whisperUserList[i].nFaceKind, - 1 );
				
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szUserInfo, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4155"), 
					"username",  	whisperUserList[i].Name, 
					"userstate", 	WhisperManager.GetStatText( whisperUserList[i].byPlayState ) );

				m_lbWhisperUserInfo[i].SetText( szUserInfo );
			
				// Slot 0 has no invite button; for member i, button i-1 is hidden. With 3 members,
				// buttons 0 and 1 are hidden and the rest stay visible for empty slots.
				if( i == 0 )
					continue;
			
				m_btnUserInvitation[i-1].Visible = false;				
			}
		}
	}

	private void Clear_UserList()
	{
		// Hides every face, clears every label and makes every invite button visible again.
		for( int i = 0; i < NrTDefine.MAX_WHISPER_USER_COUNT; i++ )
		{
			m_itWhisperUser[i].Visible = false;
			m_lbWhisperUserInfo[i].SetText( string.Empty );
			
			// 사용자 초대버튼은 본인의 경우 클릭이 불가능하다.
			if( i == NrTDefine.MAX_WHISPER_USER_COUNT - 1 )
				break;
			
			m_btnUserInvitation[i].Visible =  true;
		}
	}

	public void Set_ChatColor()
	{
		string str = string.Empty;
		// Maps WhisperManager's colour code to a sample sprite name; codes not listed choose no
		// sprite name.
		switch( NrTSingleton<WhisperManager>.Instance.ChatColor )
		{
		case "1107":
			str = "Win_I_ChatColor01";
			break;
		case "1303":
			str = "Win_I_ChatColor02";
			break;
		case "1110":
			str = "Win_I_ChatColor03";
			break;
		case "1404":
			str = "Win_I_ChatColor04";
			break;
		case "1304":
			str = "Win_I_ChatColor05";
			break;
		case "1301":
			str = "Win_I_ChatColor06";
			break;
		case "1113":
			str = "Win_I_ChatColor07";
			break;
		case "1114":
			str = "Win_I_ChatColor08";
			break;
		default:
			break;
		}

		// color sample
		m_dtColorSample.SetTexture( str );
	}

	private void Set_LastMessageTime()
	{
		WhisperRoom pRoom	= NrTSingleton<WhisperManager>.Instance.GetRoom( m_nRoomUnique );
		// Fills interface text "2046" with the room's last received time in two-digit fields, e.g.
		// 9:05:03 gives "09", "05", "03". The same string is both template and target.
		DateTime dateTime	= pRoom.ReciveLastMessageTime();
		
		string str			= NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2046");
		
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref str, 
			str,
			"hour", dateTime.Hour.ToString("00"),
			"minute", dateTime.Minute.ToString("00"),
			"second", dateTime.Second.ToString("00"));
		
		m_lbNotice.Text = str;
	}

	/// <summary>
	/// 채팅창 내의 버튼 이벤트
	/// </summary>
	#region Button Event
	private void Click_ChatEnter( IUIObject obj )
	{
		if ( m_bDraggable == true )
            return;
		
		string str	= m_tfChatInput.Text;
		str			= str.Trim();
		// Whitespace-only input is cleared rather than sent; focus is restored except on iPhone.
		if ( str.Length == 0 )
		{
			m_tfChatInput.ClearText();
			if ( !NrTSingleton<NrPlatform>.Instance.IsIPhone )
				m_tfChatInput.SetFocus();
			return;
		}

		WhisperRoom pRoom = NrTSingleton<WhisperManager>.Instance.GetRoom( m_nRoomUnique );
		if ( pRoom == null )
		{
			m_tfChatInput.ClearText();
			if ( !NrTSingleton<NrPlatform>.Instance.IsIPhone )
				m_tfChatInput.SetFocus();
			
			return;
		}
		
		// Sends the untrimmed text as WHISPER chat for this room. The colour code string is parsed
		// to a short, so a non-numeric ChatColor throws here.
		NrTSingleton<ChatManager>.Instance.SendMessage( CHAT_TYPE.WHISPER, m_tfChatInput.Text, false, null, short.Parse(NrTSingleton<WhisperManager>.Instance.ChatColor), 0, m_nRoomUnique );

		m_tfChatInput.ClearText();
		m_tfChatInput.Text = string.Empty;
	}

	private void Click_ChatEmoticon( IUIObject obj )
	{
		if ( m_bDraggable == true )
            return;
		
		EmoticonDlg dlg		= (NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.EMOTICON_DLG ) as EmoticonDlg);
		if ( dlg != null )
		{
			// The emoticon dialog is put 8 units in front and aligned to this window's
			// bottom-right, 1 px in from the right and 65 px up from the bottom.
			dlg.DonotDepthChange( GetLocation().z - 8f );
		        
			dlg.SetLocation( GetLocationX() + GetSizeX() - dlg.GetSizeX() - 1f,  GetLocationY() + GetSizeY() - dlg.GetSizeY() - 65f );
			
			dlg.SetCharType( CHAT_TYPE.NUM );

			dlg.Set_ParentWindowID(WindowID);
			
		}
		// The colour dialog is closed whether or not the emoticon dialog loaded.
		NrTSingleton<WhisperManager>.Instance.Close_ColorChangeDlg();
	}
	
	// 색상 변경력 선택
	private void Click_ColorChange(IUIObject obj)
	{
		if ( m_bDraggable == true )
            return;

		// Places the colour dialog at the colour button's on-screen spot, 5 px higher and 5 units
		// in front of this window.
		Vector3 loc = new Vector3( GetLocation().x + m_btnChangeColor.GetLocation().x, 
			GetLocationY() + m_btnChangeColor.GetLocationY() - 5, GetLocation().z - 5 );
		NrTSingleton<WhisperManager>.Instance.Load_ColorChangeDlg( WindowID, loc );
	}
	
	// 채팅창 이동모드
	private void Click_ChatMove(IUIObject obj)
	{
		if ( obj == null )
			return;
		
		CheckBox checkBox = obj as CheckBox;
		if ( checkBox == null )
			return;
		
		// The move-block button is shown only in move mode.
		m_bDraggable		= checkBox.IsChecked();
		m_btnMoveBlock.Visible	= m_bDraggable;
		
		if ( m_bDraggable )
		{
			// 이동 모드를 만들때 색상변경창은 닫아준다.
			NrTSingleton<WhisperManager>.Instance.Close_ColorChangeDlg();
			
			// 이동모드가 되었다는 시스템메시지 출력
			Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "1070" ) );
		}
	}
	
	// 채팅창 최소화
	private void Click_ChatMinimum(IUIObject obj)
	{		
		// Hands off to the minimized view for this room and closes any open colour dialog.
		NrTSingleton<WhisperManager>.Instance.Show_MiniWhisper( m_nRoomUnique );
		NrTSingleton<WhisperManager>.Instance.Close_ColorChangeDlg();
	}
	
	private void Click_ChatClose(IUIObject obj)
	{
		Close();
	}

	// 대화상대 리스트 출력
	private void Click_ChatUserList(IUIObject obj)
	{
		if ( m_bDraggable == true )
            return;
	
		// The flag must be set before Update_UserState, which returns before filling the slots
		// while the panel is closed.
		m_bVisibleUserList = true;
		SetShowLayer( (int)E_WHISPER_LAYER.USERLIST, m_bVisibleUserList );
		Update_UserState();
	}

	// 사용자 초대
	private void Click_UserInvite(IUIObject obj)
	{
		if ( m_bDraggable == true )
            return;
		
		// A full room shows notice "1061" instead of opening the friends list.
		int nUserCount = NrTSingleton<WhisperManager>.Instance.GetRoomUserCount( m_nRoomUnique );
		if( nUserCount >= NrTDefine.MAX_WHISPER_USER_COUNT )
		{
			// 메시지 : 귓속말 대화는 최대 5명까지만 가능합니다.
			Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1061") );
			return;
		}
		
		WhisperFriendsDlg dlg	= SetChildForm( G_ID.WHISPER_FRIENDS_LIST, ChildLocation.BOTTOM_LEFT ) as WhisperFriendsDlg;
		// The friends list is told which room to invite into and is drawn 5 units in front of this
		// window.
		dlg.RoomUnique			= m_nRoomUnique;
			
		float fDepth			= GetLocation().z - 5f;
		dlg.DonotDepthChange( fDepth );
	}
	
	// 사용자 초대(Sol이미지 클릭)
	private void Click_UserInvitation(IUIObject obj)
	{
		if ( m_bDraggable == true )
            return;
		
		// Same path as Click_UserInvite; the clicked slot button does not change the outcome.
		int nUserCount = NrTSingleton<WhisperManager>.Instance.GetRoomUserCount( m_nRoomUnique );
		if( nUserCount >= NrTDefine.MAX_WHISPER_USER_COUNT )
		{
			// 메시지 : 귓속말 대화는 최대 5명까지만 가능합니다.
			Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1061") );
			return;
		}
		
		WhisperFriendsDlg dlg	= SetChildForm( G_ID.WHISPER_FRIENDS_LIST, ChildLocation.BOTTOM_LEFT ) as WhisperFriendsDlg;
		
		dlg.RoomUnique			= m_nRoomUnique;
		
		float fDepth			= GetLocation().z - 5f;
		dlg.DonotDepthChange( fDepth );
		
	}
	
	private void Focus_ChatText( IKeyFocusable obj )
	{
		// Hides the hint label as soon as the input field gets focus.
		m_lbChatNotice.Visible = false;
	}
	#endregion	

	// 채팅방 리포지션 적용
	private void Complete_ChatList(IUIObject obj)
	{
		ChatWindow_Reposition();
	}
}

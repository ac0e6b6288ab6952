/*
 * Drives the main chat window. Each frame it takes at most one pending chat message from
 * ChatManager and routes it into a full list and a guild-only list. It also copies that message
 * into the mobile chat dialog and the tournament lobby dialog when those forms exist.
 * InitializeComponent loads the layout and SetComponent binds the controls, while Init_ChatType
 * replays stored messages and picks the tab. Two separate states matter: m_eChatType chooses the
 * visible list and filters incoming text, and m_eChatKind chooses where outgoing text goes. While
 * the move checkbox is on, the window can be dragged horizontally, and the input, emoticon,
 * channel, tab and kind handlers all return early.
 */
using System;
using System.Collections.Generic;
using Teldetec.Framework.Stage;
using UnityEngine;
using UnityForms;
public class ChatRenewal_DLG : Form
{
	/// <summary>
	/// Fraction of the window width allowed past the left screen edge; used for
	/// MINIMUM_WINDOW_POSX.
	/// </summary>
	private const float SHORT_BALLOON_SIZE = 0.6f;
	private const float LONG_BALLOON_SIZE = 0.85f;
	private const int SHORT_BALLOON_POSY = 50;
	private const int LONG_BALLOON_POSY = 75;
	private const int MAX_LINEWIDTH = 55;
	/// <summary>
	/// Visible tab type. It starts as WATCH, so the first Set_ChatType call with NORMAL, GUILD or
	/// MYTHRAID gets past its equality check.
	/// </summary>
	private CHAT_TYPE m_eChatType = CHAT_TYPE.WATCH;
	/// <summary>
	/// Channel that Click_ChatEnter sends to. Click_ChatChange cycles it independently of the
	/// visible tab.
	/// </summary>
	private CHAT_TYPE m_eChatKind = CHAT_TYPE.WATCH;
	/// <summary>
	/// Last number entered in the channel dialog; Set_Channel resets it to 1.
	/// </summary>
	private int m_i32ChangeChannel = 1;
	private bool m_bOldTextFieldFocus;
	/// <summary>
	/// True once an item link has been inserted into the input. Add_ItemLinkText then refuses a
	/// second link, and it is cleared after sending.
	/// </summary>
	private bool m_bIsSetLinkItem;
	/// <summary>
	/// Passed to SendMessage to say the outgoing text carries m_plinkItem.
	/// </summary>
	private bool m_buseItemLinkText;
	private GAME.ITEM m_plinkItem = new GAME.ITEM();
	/// <summary>
	/// Horizontal drag bounds, computed from the form size in SetComponent.
	/// </summary>
	private float MINIMUM_WINDOW_POSX;
	private float MAXIMUM_WINDOW_POSX;
	/// <summary>
	/// Set by the move checkbox; m_bDragging is only true between a mouse press over this form and
	/// the release.
	/// </summary>
	private bool m_bDraggable;
	private bool m_bDragging;
	private Vector3 m_v3ChatWindowPos = Vector3.zero;
	private Vector3 m_v3DragStartPos = Vector3.zero;
	private Vector3 m_v3DragDir = Vector3.zero;
	private MiniChat_DLG m_dlgMiniChat;
	private ChatMobileDlg m_dlgMainChat;
	/// <summary>
	/// Guild messages collected by Update and Start_Chat; Start_Chat clears it before replaying.
	/// </summary>
	private List<MainChatMsg> m_lstGuildChat = new List<MainChatMsg>();
	private DrawTexture m_dtChatBG;
	private Button m_btnChatEnter;
	private Button m_btnEmoticon;
	private TextField m_tfChatInput;
	private Button m_btnChangeChannel;
	private Label m_lbMyChannel;
	private Label m_lbChatKind;
	private Button m_btnChatChange1;
	private Button m_btnChatChange2;
	private Label m_lbChatNotice;
	/// <summary>
	/// Indexed by E_CHATTYPE_TAB; each toggle's Data holds the CHAT_TYPE it selects.
	/// </summary>
	private Toggle[] m_tgChatType = new Toggle[2];
	private Label m_lbWholeMode;
	private CheckBox m_cbChatMove;
	private Button m_btnChatMinimum;
	private Button m_btnClose;
	/// <summary>
	/// Full list and guild list; Set_ChatMode shows exactly one of them.
	/// </summary>
	private ChatLabel m_clChatList;
	private ChatLabel m_clGuildChatList;
	private Button m_btnMoveBlock;
	private Label m_lbLastMessageTime;
	/// <summary>
	/// Index into m_tgChatType; MAX equals the array length of 2.
	/// </summary>
	private enum E_CHATTYPE_TAB : int
	{
		NORMAL = 0,
		GUILD,
		MAX
	}
	/// <summary>
	/// Loads the layout and pins the form at the chat depth so it survives scene changes and
	/// updates while hidden. The added BoxCollider matches the interactive panel, with its center
	/// at half width and negative half height. For example, a 400x200 panel gets center (200,
	/// -100), so the box covers the panel downward from its top-left origin.
	/// </summary>
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "CHAT/DLG_RenewalChat", G_ID.CHAT_RENEWAL_DLG, false);
		form.TopMost = true;
		this.DonotDepthChange(UIPanelManager.CHATWINDOW_UI_DEPTH);
		base.ChangeSceneDestory = false;
		base.AlwaysUpdate = true;
		if (null != base.InteractivePanel)
		{
			BoxCollider boxCollider = base.InteractivePanel.gameObject.AddComponent<BoxCollider>();
			boxCollider.size = new Vector3(base.InteractivePanel.width, base.InteractivePanel.height, 0f);
			boxCollider.center = new Vector3(base.InteractivePanel.width * 0.5f, -base.InteractivePanel.height * 0.5f, 0f);
		}
		this.Set_Init();
	}
	/// <summary>
	/// Fetches each named control, attaches the click and focus handlers, and creates both chat
	/// labels. It also records the starting location and horizontal bounds and looks up the mobile
	/// chat form once, which may be null and is checked in Update.
	/// </summary>
	public override void SetComponent()
	{
		this.m_dtChatBG = (base.GetControl("DrawTexture_ChatBG") as DrawTexture);
		this.m_btnChatEnter = (base.GetControl("Button_Enter") as Button);
		this.m_btnChatEnter.AddValueChangedDelegate(new EZValueChangedDelegate(this.Click_ChatEnter));
		this.m_btnEmoticon = (base.GetControl("Button_ChatEmo") as Button);
		this.m_btnEmoticon.AddValueChangedDelegate(new EZValueChangedDelegate(this.Click_ChatEmoticon));
		this.m_tfChatInput = (base.GetControl("TextField_InputText") as TextField);
		this.m_tfChatInput.AddFocusDelegate(new UITextField.FocusDelegate(this.Focus_ChatText));
		this.m_tfChatInput.maxLength = ChatManager.Get_InputMaxLength();
		this.m_tfChatInput.MaxWidth = 0f;
		this.m_tfChatInput.SetDefaultText(string.Empty);
		this.m_tfChatInput.MultiLine = false;
		this.m_btnChangeChannel = (base.GetControl("Btn_Ch") as Button);
		this.m_btnChangeChannel.AddValueChangedDelegate(new EZValueChangedDelegate(this.Click_ChangeChannel));
		this.m_lbMyChannel = (base.GetControl("LB_Channel") as Label);
		this.m_lbChatKind = (base.GetControl("Label_Chatkind") as Label);
		this.m_btnChatChange1 = (base.GetControl("Btn_ChatChange1") as Button);
		this.m_btnChatChange1.AddValueChangedDelegate(new EZValueChangedDelegate(this.Click_ChatChange));
		this.m_btnChatChange2 = (base.GetControl("Button_ChatChange2") as Button);
		this.m_btnChatChange2.AddValueChangedDelegate(new EZValueChangedDelegate(this.Click_ChatChange));
		this.m_lbChatNotice = (base.GetControl("Label_chat") as Label);
		this.m_tgChatType[0] = (base.GetControl("TGL_01") as Toggle);
		this.m_tgChatType[0].Data = CHAT_TYPE.NORMAL;
		this.m_tgChatType[0].SetValueChangedDelegate(new EZValueChangedDelegate(this.Click_ChatType));
		this.m_tgChatType[1] = (base.GetControl("TGL_02") as Toggle);
		this.m_tgChatType[1].Data = CHAT_TYPE.GUILD;
		this.m_tgChatType[1].SetValueChangedDelegate(new EZValueChangedDelegate(this.Click_ChatType));
		this.m_lbWholeMode = (base.GetControl("LB_TGL01") as Label);
		this.m_cbChatMove = (base.GetControl("Btn_Move") as CheckBox);
		this.m_cbChatMove.SetValueChangedDelegate(new EZValueChangedDelegate(this.Click_ChatMove));
		this.m_btnChatMinimum = (base.GetControl("Btn_Minimum") as Button);
		this.m_btnChatMinimum.AddValueChangedDelegate(new EZValueChangedDelegate(this.Click_ChatMinimum));
		this.m_btnClose = (base.GetControl("Btn_Close") as Button);
		this.m_btnClose.AddValueChangedDelegate(new EZValueChangedDelegate(this.Click_ChatClose));
		// Both chat labels take their width from the background texture; the height is passed as
		// 0.
		Vector2 screenSize = new Vector2(this.m_dtChatBG.GetSize().x, 0f);
		this.m_clChatList = ChatManager.MakeChatLabel(this, "CL_Chat", screenSize);
		this.m_clGuildChatList = ChatManager.MakeChatLabel(this, "CL_ChatGuild", screenSize);
		this.m_clChatList.clipWhenMoving = true;
		this.m_clGuildChatList.clipWhenMoving = true;
		this.m_btnMoveBlock = (base.GetControl("Btn_MoveBlock") as Button);
		this.m_btnMoveBlock.Visible = this.m_bDraggable;
		this.m_lbLastMessageTime = (base.GetControl("LB_Notice") as Label);
		this.m_v3ChatWindowPos = base.GetLocation();
		// With a form width of 500, this gives -300, so up to 60% of the window can slide off the
		// left edge.
		this.MINIMUM_WINDOW_POSX = -(base.GetSize().x * ChatRenewal_DLG.SHORT_BALLOON_SIZE);
		// With a GUI width of 1280 and a form width of 500, this gives 1280 - 200 = 1080, which
		// keeps 40% of the window on screen at the right.
		this.MAXIMUM_WINDOW_POSX = GUICamera.width - base.GetSize().x * 0.4f;
		this.m_dlgMainChat = (NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CHAT_MOBILE_DLG) as ChatMobileDlg);
	}
	public override void Update()
	{
		if (this.IsChatFocused() != this.m_bOldTextFieldFocus)
		{
			this.m_bOldTextFieldFocus = this.IsChatFocused();
		}
		// Only one queued message is handled per frame, so a burst is spread across several
		// frames.
		if (0 < NrTSingleton<ChatManager>.Instance.GetChatMsgCount())
		{
			MainChatMsg mainChatMsg = NrTSingleton<ChatManager>.Instance.ChatMsgDequeue();
			if (this.m_dlgMainChat != null)
			{
				ChatLabel chatLable = this.m_dlgMainChat.GetChatLable(CHAT_TYPE.ALL);
				if (null != chatLable)
				{
					// The mobile dialog receives the ChatManager color key. That key is then
					// overwritten with the renewal key below, so this window and the tournament
					// lobby get the renewal color.
					mainChatMsg.color = ChatManager.GetChatColorKey(mainChatMsg.type);
					chatLable.PushText(mainChatMsg.name, mainChatMsg.msg, mainChatMsg.color, mainChatMsg.linkItem, false);
				}
			}
			mainChatMsg.color = ChatManager.GetRenewalChatColorKey(mainChatMsg.type);
			this.Push_ChatText(mainChatMsg.type, mainChatMsg.name, mainChatMsg.msg, mainChatMsg.color, mainChatMsg.linkItem, mainChatMsg.bMyChat);
			if (CHAT_TYPE.GUILD == mainChatMsg.type)
			{
				this.m_lstGuildChat.Add(mainChatMsg);
			}
			TournamentLobbyDlg tournamentLobbyDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.TOURNAMENT_LOBBY_DLG) as TournamentLobbyDlg;
			if (tournamentLobbyDlg != null)
			{
				ChatLabel chatLable2 = tournamentLobbyDlg.GetChatLable(CHAT_TYPE.ALL);
				if (null != chatLable2)
				{
					chatLable2.PushText(mainChatMsg.name, mainChatMsg.msg, mainChatMsg.color, mainChatMsg.linkItem, false);
				}
			}
		}
		// One character speech message per frame. If its character is gone, the message is still
		// dequeued and simply dropped.
		if (0 < NrTSingleton<ChatManager>.Instance.GetCharChatCount())
		{
			CharChat charChat = NrTSingleton<ChatManager>.Instance.CharChatDequeue();
			if (charChat.Character != null)
			{
				charChat.Character.MakeChatText(charChat.msg, true);
			}
		}
		this.Update_ChatWindowPos();
	}
	/// <summary>
	/// Reapplies the saved position and refreshes the last-message time each time the window opens,
	/// and clears the lobby's chat notice.
	/// </summary>
	public override void Show()
	{
		base.Show();
		NrTSingleton<WhisperManager>.Instance.Set_AllMiniWhispers();
		this.Set_Init();
		LobbyMain_DLG lobbyMain_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.LOBBY_DLG) as LobbyMain_DLG;
		if (null != lobbyMain_DLG)
		{
			lobbyMain_DLG.Update_ChatNotice(false);
		}
	}
	/// <summary>
	/// Centers the form first, then overrides only X with the saved drag position, so the vertical
	/// position always stays centered.
	/// </summary>
	private void Set_Init()
	{
		base.SetScreenCenter();
		if (NrTSingleton<ChatManager>.Instance.Is_SetChatWindowLocation())
		{
			Vector3 vector = NrTSingleton<ChatManager>.Instance.Get_CurChatWindowLocation();
			base.SetLocationX(vector.x);
		}
		this.Update_ChatLastReceiveTime();
		// Show_ChatMiniMode sets this back to false.
		NrTSingleton<ChatManager>.Instance.ChatWindowMode = true;
	}
	/// <summary>
	/// Rebuilds both lists and m_lstGuildChat from ChatManager's stored messages, recoloring each
	/// one with the renewal key.
	/// </summary>
	private void Start_Chat()
	{
		this.m_clChatList.Clear();
		this.m_clGuildChatList.Clear();
		this.m_lstGuildChat.Clear();
		for (int i = 0; i < NrTSingleton<ChatManager>.Instance.GetChatMsgListCount(); i++)
		{
			MainChatMsg chatMsgData = NrTSingleton<ChatManager>.Instance.GetChatMsgData(i);
			chatMsgData.color = ChatManager.GetRenewalChatColorKey(chatMsgData.type);
			this.Push_ChatText(chatMsgData.type, chatMsgData.name, chatMsgData.msg, chatMsgData.color, chatMsgData.linkItem, chatMsgData.bMyChat);
			if (CHAT_TYPE.GUILD == chatMsgData.type)
			{
				this.m_lstGuildChat.Add(chatMsgData);
			}
			// Every replayed message also dequeues one entry from the pending queue that Update
			// drains.
			NrTSingleton<ChatManager>.Instance.ChatMsgDequeue();
		}
	}
	/// <summary>
	/// Any type other than GUILD selects the normal tab toggle.
	/// </summary>
	public void Init_ChatType(CHAT_TYPE eChatType)
	{
		ChatRenewal_DLG.E_CHATTYPE_TAB e_CHATTYPE_TAB = ChatRenewal_DLG.E_CHATTYPE_TAB.NORMAL;
		if (eChatType == CHAT_TYPE.GUILD)
		{
			e_CHATTYPE_TAB = ChatRenewal_DLG.E_CHATTYPE_TAB.GUILD;
		}
		this.m_tgChatType[(int)e_CHATTYPE_TAB].Value = true;
		// Start_Chat runs before Set_ChatType, so Push_ChatText filters the replay with the type
		// that was current before this call.
		this.Start_Chat();
		this.Set_ChatType(eChatType);
		this.Set_ChatKindLabel(eChatType);
		NrTSingleton<WhisperManager>.Instance.Set_AllMiniWhispers();
	}
	/// <summary>
	/// Uses MYTHRAID for both tab and kind only inside a PVP or BATTLE scene while myth raid mode
	/// is on; everything else falls back to NORMAL.
	/// </summary>
	public void Change_ChatMode()
	{
		if (Scene.CurScene == Scene.Type.PVP || Scene.CurScene == Scene.Type.BATTLE)
		{
			if (NrTSingleton<ChatManager>.Instance.IsMythRaidMode())
			{
				this.Set_ChatType(CHAT_TYPE.MYTHRAID);
				this.Set_ChatKindLabel(CHAT_TYPE.MYTHRAID);
				return;
			}
		}
		this.Set_ChatType(CHAT_TYPE.NORMAL);
		this.Set_ChatKindLabel(CHAT_TYPE.NORMAL);
	}
	/// <summary>
	/// Returns at once when the type is unchanged, so the guild-control enabling and label refresh
	/// happen only on a real change.
	/// </summary>
	public void Set_ChatType(CHAT_TYPE eChatType)
	{
		if (this.m_eChatType == eChatType)
		{
			return;
		}
		this.m_eChatType = eChatType;
		// Guild controls are enabled only when the character's guild ID is positive.
		if (0L < NrTSingleton<NewGuildManager>.Instance.GetGuildID())
		{
			this.m_btnChatChange1.controlIsEnabled = true;
			this.m_btnChatChange2.controlIsEnabled = true;
			this.m_tgChatType[1].controlIsEnabled = true;
		}
		else
		{
			this.m_btnChatChange1.controlIsEnabled = false;
			this.m_btnChatChange2.controlIsEnabled = false;
			this.m_tgChatType[1].controlIsEnabled = false;
		}
		// The whole-mode label is left untouched when the guild tab is chosen.
		if (this.m_eChatType != CHAT_TYPE.GUILD)
		{
			string text = string.Empty;
			if (this.m_eChatType == CHAT_TYPE.MYTHRAID)
			{
				text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4158");
			}
			else
			{
				text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("120");
			}
			this.m_lbWholeMode.SetText(text);
		}
		this.Set_ChatMode(this.m_eChatType);
		// Set_ChatMode already calls Set_Channel, so the channel label is refreshed twice.
		this.Set_Channel();
	}
	/// <summary>
	/// Fills the channel label by substituting the character's ChatChannel into the "count"
	/// parameter of interface text 327. It hides the change button when the USE_CHATCHANGE sub-data
	/// is positive.
	/// </summary>
	public void Set_Channel()
	{
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		string empty = string.Empty;
		string empty2 = string.Empty;
		empty = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("327");
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty2, new object[]
		{
			empty,
			"count",
			kMyCharInfo.ChatChannel
		});
		this.m_lbMyChannel.Text = empty2;
		this.m_i32ChangeChannel = 1;
		long charSubData = kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.USE_CHATCHANGE);
		if (charSubData > 0L)
		{
			this.m_btnChangeChannel.Visible = false;
		}
		else
		{
			this.m_btnChangeChannel.Visible = true;
		}
	}
	/// <summary>
	/// Reads m_eChatType rather than its argument. GUILD shows the guild list and any other type
	/// shows the full list, and the tab is saved to PlayerPrefs.
	/// </summary>
	private void Set_ChatMode(CHAT_TYPE eType)
	{
		bool flag = CHAT_TYPE.GUILD == this.m_eChatType;
		this.m_clChatList.Visible = !flag;
		this.m_clGuildChatList.Visible = flag;
		PlayerPrefs.SetInt(NrPrefsKey.CHAT_SUB_TAP, (int)this.m_eChatType);
		this.Set_Channel();
	}
	/// <summary>
	/// Stores the kind for every value, but only NORMAL, GUILD and MYTHRAID change the label text;
	/// other kinds keep the previous text.
	/// </summary>
	private void Set_ChatKindLabel(CHAT_TYPE eKind)
	{
		this.m_eChatKind = eKind;
		switch (this.m_eChatKind)
		{
		case CHAT_TYPE.NORMAL:
			this.m_lbChatKind.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("120");
			break;
		case CHAT_TYPE.GUILD:
			this.m_lbChatKind.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("17");
			break;
		case CHAT_TYPE.MYTHRAID:
			this.m_lbChatKind.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4158");
			break;
		default:
			return;
		}
	}
	/// <summary>
	/// A MYTHRAID tab drops NORMAL messages and a NORMAL tab drops MYTHRAID messages; every other
	/// pairing passes. For example, a NORMAL message arriving on the MYTHRAID tab returns here,
	/// without even updating the timestamp.
	/// </summary>
	public void Push_ChatText(CHAT_TYPE eType, string strName, string strMsg, string strColor, GAME.ITEM pLinkItem, bool bIsMyChat)
	{
		if (this.m_eChatType == CHAT_TYPE.MYTHRAID && CHAT_TYPE.NORMAL == eType)
		{
			return;
		}
		if (CHAT_TYPE.NORMAL == this.m_eChatType && eType == CHAT_TYPE.MYTHRAID)
		{
			return;
		}
		// Every accepted message goes to the full list; guild messages are added to the guild list
		// as well.
		this.m_clChatList.PushText(strName, strMsg, strColor, pLinkItem, false);
		if (CHAT_TYPE.GUILD == eType)
		{
			this.m_clGuildChatList.PushText(strName, strMsg, strColor, pLinkItem, false);
		}
		// While this window is hidden, the mini dialog, if one was loaded, shows its new-message
		// notice.
		if (!base.Visible && null != this.m_dlgMiniChat)
		{
			this.m_dlgMiniChat.Update_ChatNotice(true);
		}
		this.Update_ChatLastReceiveTime();
	}
	/// <summary>
	/// Appends to both Text and OriginalContent, clearing the input first when it still shows the
	/// default text.
	/// </summary>
	public void Add_ChatText(string strText)
	{
		this.m_lbChatNotice.Visible = false;
		if (this.m_tfChatInput.Text.Equals(this.m_tfChatInput.GetDefaultText()))
		{
			this.m_tfChatInput.ClearText();
		}
		// Only the length before appending is checked. With a limit of 100 and 99 characters
		// present, a 5-character string is still appended.
		if (this.m_tfChatInput.Text.Length >= ChatManager.Get_InputMaxLength())
		{
			return;
		}
		UnityForms.TextField inputField = this.m_tfChatInput;
		inputField.Text += strText;
		UnityForms.TextField contentField = this.m_tfChatInput;
		contentField.OriginalContent += strText;
	}
	public void Set_InputText(string text)
	{
		this.m_lbChatNotice.Visible = false;
		// Passes UIManager's insert positions by reference so the text field can update them.
		this.m_tfChatInput.SetInputText(text, ref NrTSingleton<UIManager>.Instance.insert, ref NrTSingleton<UIManager>.Instance.areaInsert);
	}
	public void Set_NPCChat(string name)
	{
		// Looks up a string keyed by the NPC name and pushes it as a SYSTEM message with no color
		// key and no link.
		string text = NrTSingleton<UIDataManager>.Instance.GetString(name, " ", string.Empty);
		this.Push_ChatText(CHAT_TYPE.SYSTEM, name, text, string.Empty, null, false);
	}
	/// <summary>
	/// Allows one link per message. Once a link is set, later calls only swap in an item with the
	/// same unique ID and leave the input text alone.
	/// </summary>
	public void Add_ItemLinkText(GAME.ITEM item)
	{
		if (this.m_bIsSetLinkItem)
		{
			if (this.m_plinkItem.m_nItemUnique == item.m_nItemUnique)
			{
				this.m_plinkItem = item;
			}
			return;
		}
		// The item name wrapped in angle brackets is appended to both Text and OriginalContent,
		// and focus moves to the input.
		string str = "<" + NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(item) + ">";
		this.m_buseItemLinkText = true;
		UnityForms.TextField inputField = this.m_tfChatInput;
		inputField.Text += str;
		UnityForms.TextField contentField = this.m_tfChatInput;
		contentField.OriginalContent += str;
		NrTSingleton<UIManager>.Instance.bLinkText = true;
		this.m_tfChatInput.SetFocus();
		this.m_plinkItem = item;
		this.m_bIsSetLinkItem = true;
	}
	/// <summary>
	/// Runs only while draggable. A press starts a drag only if the mouse is over this form, and
	/// the release saves X to ChatManager, which Set_Init reads back.
	/// </summary>
	private void Update_ChatWindowPos()
	{
		if (!this.m_bDraggable)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			G_ID g_ID = (G_ID)NrTSingleton<FormsManager>.Instance.MouseOverFormID();
			if (g_ID == G_ID.CHAT_RENEWAL_DLG)
			{
				this.m_bDragging = true;
				this.m_v3DragStartPos = Input.mousePosition;
				this.m_v3ChatWindowPos.x = base.GetLocationX();
			}
		}
		if (Input.GetMouseButtonUp(0) && this.m_bDragging)
		{
			this.m_bDragging = false;
			this.m_v3DragStartPos = Vector3.zero;
			this.m_v3DragDir = Vector3.zero;
			this.m_v3ChatWindowPos = base.GetLocation();
			NrTSingleton<ChatManager>.Instance.Set_CurChatWindowLocation(this.m_v3ChatWindowPos.x);
		}
		if (!this.m_bDragging)
		{
			return;
		}
		// The delta since the last frame is added straight to X. For example, X at 100 with the
		// mouse moving 30 pixels right gives 130 before clamping.
		this.m_v3DragDir = Input.mousePosition - this.m_v3DragStartPos;
		this.m_v3DragDir.z = 0f;
		this.m_v3ChatWindowPos.x += this.m_v3DragDir.x;
		if (this.m_v3ChatWindowPos.x < this.MINIMUM_WINDOW_POSX)
		{
			this.m_v3ChatWindowPos.x = this.MINIMUM_WINDOW_POSX;
		}
		if (this.m_v3ChatWindowPos.x > this.MAXIMUM_WINDOW_POSX)
		{
			this.m_v3ChatWindowPos.x = this.MAXIMUM_WINDOW_POSX;
		}
		base.SetLocationX(this.m_v3ChatWindowPos.x);
		// Resetting the start point each frame keeps the next delta incremental rather than
		// cumulative.
		this.m_v3DragStartPos = Input.mousePosition;
	}
	/// <summary>
	/// Loads the mini dialog once and reuses it afterward.
	/// </summary>
	public void Show_ChatMiniMode()
	{
		this.Hide();
		if (null == this.m_dlgMiniChat)
		{
			this.m_dlgMiniChat = (NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CHAT_MINI_DLG) as MiniChat_DLG);
		}
		this.m_dlgMiniChat.Show();
		NrTSingleton<ChatManager>.Instance.ChatWindowMode = false;
	}
	/// <summary>
	/// Returns if the label is not bound. Each time part is formatted to two digits, so 9:05:03
	/// becomes "09", "05", "03".
	/// </summary>
	private void Update_ChatLastReceiveTime()
	{
		if (null == this.m_lbLastMessageTime)
		{
			return;
		}
		DateTime dateTime = NrTSingleton<ChatManager>.Instance.Get_LastMessageTime();
		string textFromInterface = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2046");
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref textFromInterface, new object[]
		{
			textFromInterface,
			"hour",
			dateTime.Hour.ToString("00"),
			"minute",
			dateTime.Minute.ToString("00"),
			"second",
			dateTime.Second.ToString("00")
		});
		this.m_lbLastMessageTime.Text = textFromInterface;
	}
	/// <summary>
	/// Sending steps, in order: draggable and chat-block checks, empty-input notice, link
	/// conversion and markup stripping, client commands, then the send itself.
	/// </summary>
	private void Click_ChatEnter(IUIObject obj)
	{
		if (this.m_bDraggable)
		{
			return;
		}
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if (kMyCharInfo == null)
		{
			return;
		}
		long chatBlockDate = NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_nChatBlockDate;
		// A positive block date that the current time has not passed yet blocks sending. The due
		// date's day, hour and minute are shown locally in the chat, and the input is cleared.
		if (0L < chatBlockDate && PROTOCOL.PublicMethod.GetCurTime() <= chatBlockDate)
		{
			DateTime dueDate = PROTOCOL.PublicMethod.GetDueDate(chatBlockDate);
			string textFromNotify = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("312");
			string str = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, new object[]
			{
				textFromNotify,
				"day",
				dueDate.Day,
				"hour",
				dueDate.Hour,
				"min",
				dueDate.Minute
			});
			CHAT_TYPE type = this.m_eChatType;
			NrTSingleton<ChatManager>.Instance.MakeChatText(this, type, kMyCharInfo.ColosseumGrade, str, null);
			this.m_tfChatInput.ClearText();
			return;
		}
		if (this.m_tfChatInput.Text.Length <= 0)
		{
			this.m_lbChatNotice.Visible = true;
			this.m_tfChatInput.ClearText();
			return;
		}
		if (this.m_tfChatInput.Text.Equals(this.m_tfChatInput.GetDefaultText()))
		{
			return;
		}
		string text = this.ConvertLinkText(this.m_tfChatInput.Text);
		// Every "[#" and "RGBA(" is turned into a space before the text reaches command handling
		// or sending.
		if (text.Contains("[#"))
		{
			text = text.Replace("[#", " ");
		}
		if (text.Contains("RGBA("))
		{
			text = text.Replace("RGBA(", " ");
		}
		// When ChatManager handles the text as a client command, nothing is sent.
		bool flag = NrTSingleton<ChatManager>.Instance.ProcessClientCommand(text);
		if (!flag)
		{
			CHAT_TYPE cHAT_TYPE = this.m_eChatKind;
			// A PARTY kind is sent as SYSTEM.
			if (cHAT_TYPE == CHAT_TYPE.PARTY)
			{
				cHAT_TYPE = CHAT_TYPE.SYSTEM;
			}
			// TrimEnd with an empty array trims whitespace; text that is only whitespace is
			// dropped here.
			text = text.TrimEnd(new char[0]);
			if (string.IsNullOrEmpty(text))
			{
				return;
			}
			if (NrTSingleton<ChatManager>.Instance.IsMythRaidMode() && CHAT_TYPE.GUILD != cHAT_TYPE)
			{
				// In myth raid mode every kind except guild goes out as MYTHRAID, with the color
				// parsed from WhisperManager.ChatColor and the battle leader's ID. This branch
				// does not echo the text locally.
				NrTSingleton<ChatManager>.Instance.SendMessage(CHAT_TYPE.MYTHRAID, text, false, null, short.Parse(NrTSingleton<WhisperManager>.Instance.ChatColor), Battle.i64LeaderPersonID, 0);
			}
			else
			{
				// The other branch sends with the current link state and then echoes the message
				// into the window through MakeChatText.
				NrTSingleton<ChatManager>.Instance.SendMessage(cHAT_TYPE, text, this.m_buseItemLinkText, this.m_plinkItem, 0, 0L, 0);
				NrTSingleton<ChatManager>.Instance.MakeChatText(this, cHAT_TYPE, kMyCharInfo.ColosseumGrade, text, this.m_plinkItem);
			}
		}
		string text2 = string.Empty;
		if ("true" == GameMessage.MsgHandler.HandleReturn<string>("ReservedWordManagerIsUse", new object[0]))
		{
			text2 = GameMessage.MsgHandler.HandleReturn<string>("ReservedWordManagerReplaceWord", new object[]
			{
				text
			});
		}
		// Shows notify 797 when the reserved-word replacement contains "*" and no longer contains
		// the original text.
		if (text2.Contains("*") && !text2.Contains(text))
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("797"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
		}
		// All link state is reset together, so m_plinkItem is null only while m_bIsSetLinkItem is
		// false, which is the only case in which Add_ItemLinkText skips reading it.
		this.m_tfChatInput.ClearText();
		this.m_buseItemLinkText = false;
		this.m_bIsSetLinkItem = false;
		this.m_plinkItem = null;
		this.m_tfChatInput.SetDefaultText(string.Empty);
		this.m_lbChatNotice.Visible = true;
	}
	private void Click_ChatEmoticon(IUIObject obj)
	{
		if (this.m_bDraggable)
		{
			return;
		}
		EmoticonDlg emoticonDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.EMOTICON_DLG) as EmoticonDlg;
		if (emoticonDlg != null)
		{
			// The emoticon dialog sits 8 depth units in front, right-aligned 1 pixel inside this
			// form, with its bottom 65 pixels above this form's bottom.
			emoticonDlg.DonotDepthChange(base.GetLocation().z - 8f);
			emoticonDlg.SetLocation(base.GetLocationX() + base.GetSizeX() - emoticonDlg.GetSizeX() - 1f, base.GetLocationY() + base.GetSizeY() - emoticonDlg.GetSizeY() - 65f);
			emoticonDlg.SetCharType(CHAT_TYPE.NORMAL);
		}
	}
	/// <summary>
	/// Blocked in the MYTHRAID tab and once USE_CHATCHANGE sub-data is positive. Otherwise it opens
	/// a number dialog limited to 1 to 300, 16 depth units in front.
	/// </summary>
	private void Click_ChangeChannel(IUIObject obj)
	{
		if (this.m_bDraggable)
		{
			return;
		}
		if (this.m_eChatType == CHAT_TYPE.MYTHRAID)
		{
			return;
		}
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		long charSubData = kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.USE_CHATCHANGE);
		if (charSubData > 0L)
		{
			return;
		}
		Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("190"), SYSTEM_MESSAGE_TYPE.NORMAL_MSG);
		InputNumberDlg inputNumberDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.INPUTNUMBER_DLG) as InputNumberDlg;
		if (inputNumberDlg != null)
		{
			inputNumberDlg.DonotDepthChange(base.GetLocation().z - 16f);
			inputNumberDlg.SetScreenCenter();
			inputNumberDlg.SetCallback(new Action<InputNumberDlg, object>(this.On_Input_ChangeChannel), null, new Action<InputNumberDlg, object>(this.On_Input_CancelChannel), null);
			inputNumberDlg.SetMinMax(1L, 300L);
		}
	}
	/// <summary>
	/// Acts only when a toggle turns on. The normal tab becomes MYTHRAID while myth raid mode is
	/// on.
	/// </summary>
	private void Click_ChatType(IUIObject obj)
	{
		if (this.m_bDraggable)
		{
			return;
		}
		Toggle toggle = (Toggle)obj;
		if (null == toggle)
		{
			return;
		}
		if (toggle.Value)
		{
			CHAT_TYPE cHAT_TYPE = (CHAT_TYPE)toggle.Data;
			if (CHAT_TYPE.NORMAL == cHAT_TYPE && NrTSingleton<ChatManager>.Instance.IsMythRaidMode())
			{
				cHAT_TYPE = CHAT_TYPE.MYTHRAID;
			}
			this.Set_ChatType(cHAT_TYPE);
		}
	}
	/// <summary>
	/// Cycles the outgoing kind: NORMAL or MYTHRAID goes to GUILD, and any other kind goes to
	/// MYTHRAID in myth raid mode or to NORMAL otherwise.
	/// </summary>
	private void Click_ChatChange(IUIObject obj)
	{
		if (this.m_bDraggable)
		{
			return;
		}
		if (CHAT_TYPE.NORMAL == this.m_eChatKind || CHAT_TYPE.MYTHRAID == this.m_eChatKind)
		{
			this.m_eChatKind = CHAT_TYPE.GUILD;
		}
		else if (NrTSingleton<ChatManager>.Instance.IsMythRaidMode())
		{
			this.m_eChatKind = CHAT_TYPE.MYTHRAID;
		}
		else
		{
			this.m_eChatKind = CHAT_TYPE.NORMAL;
		}
		this.Set_ChatKindLabel(this.m_eChatKind);
	}
	/// <summary>
	/// Also shows the move-block button while draggable and posts notify 1070 when dragging is
	/// switched on.
	/// </summary>
	private void Click_ChatMove(IUIObject obj)
	{
		if (null == obj)
		{
			return;
		}
		CheckBox checkBox = obj as CheckBox;
		if (null == checkBox)
		{
			return;
		}
		this.m_bDraggable = checkBox.IsChecked();
		this.m_btnMoveBlock.Visible = this.m_bDraggable;
		if (this.m_bDraggable)
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1070"), SYSTEM_MESSAGE_TYPE.NORMAL_MSG);
		}
	}
	private void Click_ChatMinimum(IUIObject obj)
	{
		this.Show_ChatMiniMode();
	}
	private void Click_ChatClose(IUIObject obj)
	{
		// Closing also closes the mini dialog so neither form stays open.
		this.Close();
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.CHAT_MINI_DLG);
	}
	/// <summary>
	/// The label shows the entered number even when it is rejected. Only 1 through 301 pass;
	/// anything else posts notify 190 and sends no packet.
	/// </summary>
	private void On_Input_ChangeChannel(InputNumberDlg a_cForm, object a_oObject)
	{
		int num = (int)a_cForm.GetNum();
		this.m_lbMyChannel.Text = NrTSingleton<CTextParser>.Instance.GetTextColor("1101") + num;
		this.m_i32ChangeChannel = num;
		int i32Change_ChatChannel = this.m_i32ChangeChannel;
		if (i32Change_ChatChannel < 1 || i32Change_ChatChannel >= 302)
		{
			string textFromNotify = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("190");
			Main_UI_SystemMessage.ADDMessage(textFromNotify, SYSTEM_MESSAGE_TYPE.NORMAL_MSG);
			return;
		}
		PROTOCOL.GAME.GS_CHATCHANNEL_CHANGE_REQ gS_CHATCHANNEL_CHANGE_REQ = new PROTOCOL.GAME.GS_CHATCHANNEL_CHANGE_REQ();
		gS_CHATCHANNEL_CHANGE_REQ.i32Change_ChatChannel = i32Change_ChatChannel;
		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_CHATCHANNEL_CHANGE_REQ, gS_CHATCHANNEL_CHANGE_REQ);
	}
	/// <summary>
	/// Cancelling leaves the channel and label unchanged.
	/// </summary>
	private void On_Input_CancelChannel(InputNumberDlg a_cForm, object a_oObject)
	{
	}
	/// <summary>
	/// Hides the placeholder notice while the input has focus.
	/// </summary>
	private void Focus_ChatText(IKeyFocusable obj)
	{
		this.m_lbChatNotice.Visible = false;
	}
	public string ConvertLinkText(string str)
	{
		string text = str;
		int num = 0;
		int num2 = 0;
		if (str.Contains("[PB"))
		{
			num = str.IndexOf("[PB", num);
			if (num != -1)
			{
				num2 = str.IndexOf("]", num2);
				if (num2 != -1 && num2 < num + 16)
				{
					text = str.Replace("[PB", "{@W[PB");
					text = text.Replace("]", "]}");
				}
			}
		}
		else if (str.Contains("[CB"))
		{
			num = str.IndexOf("[CB", num);
			if (num != -1)
			{
				num2 = str.IndexOf("]", num2);
				if (num2 != -1 && num2 < num + 13)
				{
					text = str.Replace("[CB", "{@C[CB");
					text = text.Replace("]", "]}");
				}
			}
		}
		else if (str.Contains("[IB"))
		{
			num = str.IndexOf("[IB", num);
			if (num != -1)
			{
				num2 = str.IndexOf("]", num2);
				if (num2 != -1 && num2 < num + 13)
				{
					text = str.Replace("[IB", "{@F[IB");
					text = text.Replace("]", "]}");
				}
			}
		}
		return text;
	}
	public bool IsChatFocused()
	{
		// Update compares this result with m_bOldTextFieldFocus every frame.
		return this.m_tfChatInput.IsFocus();
	}
	public CHAT_TYPE Get_SelectTab()
	{
		// Returns the visible tab type, not the outgoing kind.
		return this.m_eChatType;
	}
}

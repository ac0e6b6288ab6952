/*
 * Final confirmation before taking a chosen character with a selection ticket. The caller opens
 * the dialog and calls SetData with a char kind, which fills the question text, or closes the
 * dialog when the kind is unknown. Confirm reads the ticket's item unique from the open
 * SelectTicket_Dlg and finds that item in the inventory. When the item qualifies, it sends a
 * GS_SELECTTICKET_SOL_REQ packet and closes; otherwise it shows a system message and stays open.
 */
using System;
using UnityEngine;
using UnityForms;

//-----------------------------------------------------------------------------
// <summary>
// 선택권 이용시 도감에 숨어있는 용병을 데려오게 하는데 최종확인단계
// </summary>
//-----------------------------------------------------------------------------
public class SelectTicket_Detail_Dlg : Form
{
	#region Private Variables
	
	private Button m_Button_confirm;
	private Button m_Button_cancle;
	
	private Label m_Label_contents;
	
	/// <summary>
	/// Set by SetData and sent as i32SelectCharKind on confirm; it is 0 until SetData runs.
	/// </summary>
	private int m_i32CharKind;
	
	#endregion Private Variables
	
	#region Public Funtions
	
	//---------------------------------------------------------
	public override void InitializeComponent()
	{
		Form _form = this;
		Scale = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref _form, "SelectTicket/DLG_HireConfirm", G_ID.SELECTTICKET_HIRECONFIRM_DLG, false, true);
	}

	//---------------------------------------------------------
	public override void SetComponent()
	{
		m_Label_contents = GetControl("Label_contents") as Label;
		m_Button_confirm = GetControl("Button_confirm") as Button;
		m_Button_cancle = GetControl("Button_cancle") as Button;
		
		m_Button_confirm.AddValueChangedDelegate(On_ClickConfirm);
		m_Button_cancle.AddValueChangedDelegate(On_ClickCancle);
		
		SetScreenCenter();
		ShowBlackBG( 0.5f );
	}
	
	//---------------------------------------------------------
	public void SetData( int i32CharKind )
	{
		m_i32CharKind = i32CharKind; 
		
		NrCharKindInfo kInfo = null;
		kInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo( i32CharKind );
		// An unknown kind shows notify 270 and closes the dialog at once, so no question text is
		// ever shown for it.
		if (kInfo == null)
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270")/*용병을 선택해주시기 바랍니다.*/,
					SYSTEM_MESSAGE_TYPE.QUEST_LEFT_MSG);
			
			CloseNow();
			return;
		}
		
		// 이 용병을 획득할까요?
		String sText = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sText
			, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3325")
			, "charname", kInfo.GetName()
			);
		
		m_Label_contents.SetText(sText);
	}
	
	#endregion Public Funtions
	
	#region EventFunction
	private void On_ClickConfirm(IUIObject a_cObject)
	{
		SelectTicket_Dlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SELECT_TICKET_DLG) as SelectTicket_Dlg;
		if ( dlg == null )
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270")/*용병을 선택해주시기 바랍니다.*/,
					SYSTEM_MESSAGE_TYPE.QUEST_LEFT_MSG);
			
			return;
		}
		
		// There are three outcomes. A unique of 0 or below, or no such item in the inventory,
		// gives notify 455. An item with count 0, or without attribute 134217728, gives notify 366
		// naming the item. Otherwise the packet is sent.
		int i32Unique = dlg.GetTicketUnique();
		if ( i32Unique > 0 )
		{
			GAME.ITEM kItem = NkUserInventory.GetInstance().GetFirstItemByUnique( i32Unique );
			if ( kItem != null )
			{
				if ( kItem.m_nItemNum > 0 )
				{
					ITEMINFO kInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(i32Unique);
					if ( kInfo != null && kInfo.IsItemATB(134217728) )
					{
						PROTOCOL.GAME.GS_SELECTTICKET_SOL_REQ kPacket = new PROTOCOL.GAME.GS_SELECTTICKET_SOL_REQ();
						kPacket.i32SelectCharKind = m_i32CharKind;
						// The packet names the exact inventory item by ID, position type and
						// position, along with its unique.
						kPacket.i64UseItemID = kItem.m_nItemID;
						kPacket.i32UseItemUnique = i32Unique;
						kPacket.i32PosType = kItem.m_nPosType;
						kPacket.i32ItemPos = kItem.m_nItemPos;
						PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SELECTTICKET_SOL_REQ, kPacket);
						
						CloseNow();
						return;
					}
				}
					
				String sText = string.Empty;
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sText
					, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("366")
					, "targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(i32Unique)
					);
					
				Main_UI_SystemMessage.ADDMessage(sText,
						SYSTEM_MESSAGE_TYPE.QUEST_LEFT_MSG);
				return;
			}
		}
		
		Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("455")/*지정하신 대상 아이템을 사용할 수 없습니다.*/,
					SYSTEM_MESSAGE_TYPE.QUEST_LEFT_MSG);
	}
	
	private void On_ClickCancle(IUIObject a_cObject)
	{
		// A null sender is ignored and the dialog stays open.
		if ( null == a_cObject )
			return;
		CloseForm(a_cObject);
	}
	
	public override void CloseForm( IUIObject obj )
	{
		base.CloseForm(obj);
	}
	
	#endregion EventFunction
}

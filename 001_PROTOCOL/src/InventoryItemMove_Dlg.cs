/*
 * A modal dialog for choosing another page in the same inventory tab as the destination for a
 * move, never the page being viewed. Init relies on SetComponent having bound the labels; it takes
 * the tab and current page, picks a default target and shows that page's item count against the
 * slot maximum. The step buttons move the target while skipping the current page and staying
 * within the first and last page. OK rejects a full target page; otherwise it hands the target to
 * the inventory form's MoveItem and closes, while cancelling and closing call that form's
 * InitMultiItem.
 */
using UnityEngine;
using UnityForms;

public class InventoryItemMove_Dlg : Form
{
	private UnityForms.Button m_btOk;
	private UnityForms.Button m_btCancel;

	private UnityForms.Button m_btRight;
	private UnityForms.Button m_btLeft;

	private UnityForms.Label m_lbTitle;
	private UnityForms.Label m_lbInvenCount;
	private UnityForms.Label m_lbItemMoveText;

	private UnityForms.Label m_lbMoveTargetPage;

	private byte m_sCurrentTab;
	private int m_iCurrentPage;
	private int m_iStartPage;
	private int m_iLastPage;

	private int m_iMoveTargetPage;

	#region Initialize

	override public void InitializeComponent()
	{
		UnityForms.Form form = this;
		Scale = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form,
														   "Inventory/DLG_InvenItemMove", G_ID.INVENTORYITEMMOVE_DLG, false, true);


		ShowBlackBG( 0.5f );

		SetScreenCenter();
		Draggable = false;
	}

	public override void SetComponent()
	{
		m_btOk = GetControl( "Button_ok" ) as UnityForms.Button;
		m_btOk.Click += new EZValueChangedDelegate( this.OnClickOK );
		m_btCancel = GetControl( "Button_cancel" ) as UnityForms.Button;
		m_btCancel.Click += new EZValueChangedDelegate( this.OnClickClose );

		// The "Button_Up" control steps the target forward and "Button_Down" steps it back.
		m_btRight = GetControl( "Button_Up" ) as UnityForms.Button;
		m_btRight.Click += new EZValueChangedDelegate( this.OnClickRight );
		m_btLeft = GetControl( "Button_Down" ) as UnityForms.Button;
		m_btLeft.Click += new EZValueChangedDelegate( this.OnClickLeft );

		m_lbTitle = GetControl("Label_title") as UnityForms.Label;
		m_lbTitle.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "3683" );	// 아이템 이동

		m_lbMoveTargetPage = GetControl("Label_Note") as UnityForms.Label;
		m_lbItemMoveText = GetControl("LB_ItemMovetext") as UnityForms.Label;
		m_lbItemMoveText.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox( "465" );// 이동할 페이지를 선택하여 주세요!
		m_lbInvenCount = GetControl("LB_Countinven") as UnityForms.Label;
	}

	/// <summary>
	/// Runs on every close, including after OK, and calls InitMultiItem on the inventory form when
	/// that form is open.
	/// </summary>
	override public void OnClose()
	{
		Inventory_Dlg skillWnd = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.INVENTORY_DLG ) as Inventory_Dlg;
		if (skillWnd != null)
		{	skillWnd.InitMultiItem();			}
		
		base.OnClose();
	}

	#endregion

	#region Init
	public void Init( byte iCurrentTab, int iCurrentPage )
	{
		m_sCurrentTab = iCurrentTab;
		m_iCurrentPage = iCurrentPage;
		m_iStartPage = 1;

		m_iLastPage = NkUserInventory.instance.GetInventoryMaxPage( iCurrentTab );

		// A single page leaves no other page to pick, so setup stops before a target is chosen or
		// the labels are refreshed.
		if ( m_iStartPage == m_iLastPage )
		{
			// error
			Debug.LogError( "ERROR, InventoryItemMove_Dlg.cs, Init(), iStartPage == iLastPage " );
			return;
		}


		// The default target is the next page, or the previous one when the current page is last;
		// with pages 1 to 5, current 1 gives 2, current 5 gives 4 and current 3 gives 4.
		if ( m_iCurrentPage == m_iStartPage )
		{
			m_iMoveTargetPage = m_iStartPage + 1;
		}
		else if ( m_iCurrentPage == m_iLastPage )
		{
			m_iMoveTargetPage = m_iLastPage - 1;
		}
		else
		{
			m_iMoveTargetPage = m_iCurrentPage + 1;
		}


		RefreshCurrentPageInfo();
	}

	void RefreshCurrentPageInfo()
	{

		m_lbMoveTargetPage.Text = m_iMoveTargetPage.ToString();

		#region InvenCount

		int iCount = NkUserInventory.instance.GetItemCountByPage( m_sCurrentTab, m_iMoveTargetPage );
		// A page holding exactly INVENTORY_ITEMSLOT_MAX items gets colour key "1305" in all three
		// states; any other count gets "1002".
		if ( iCount == GAME.ItemDefine.INVENTORY_ITEMSLOT_MAX )
		{
			m_lbInvenCount.ColorText = GameMessage.MsgHandler.HandleReturn<string>("GetTextColor", "1305");
			m_lbInvenCount.NormalColorText = GameMessage.MsgHandler.HandleReturn<string>("GetTextColor", "1305");
			m_lbInvenCount.OverColorText = GameMessage.MsgHandler.HandleReturn<string>("GetTextColor", "1305");
		}
		else
		{
			m_lbInvenCount.ColorText = GameMessage.MsgHandler.HandleReturn<string>("GetTextColor", "1002");
			m_lbInvenCount.NormalColorText = GameMessage.MsgHandler.HandleReturn<string>("GetTextColor", "1002");
			m_lbInvenCount.OverColorText = GameMessage.MsgHandler.HandleReturn<string>("GetTextColor", "1002");
		}

		string sStr = string.Empty;
		// Fills the "count1" and "count2" placeholders of message "466" with the target page's
		// count and the slot maximum.
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref sStr, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox( "466" ),
														"count1", iCount,
														"count2", GAME.ItemDefine.INVENTORY_ITEMSLOT_MAX );

		m_lbInvenCount.Text = sStr;

		#endregion
	}
	#endregion

	#region Notify
	void OnClickOK(IUIObject obj)
	{
		// The count is read again when OK is clicked, so a full target page gets a notice and the
		// dialog stays open.
		int iCount = NkUserInventory.instance.GetItemCountByPage( m_sCurrentTab, m_iMoveTargetPage );
		if ( iCount == GAME.ItemDefine.INVENTORY_ITEMSLOT_MAX )
		{
			Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "932" ) ); // 대상 페이지에 여유가 없어 옮기셨지 못 합니다.    
			return;
		}

		Inventory_Dlg invWnd = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.INVENTORY_DLG ) as Inventory_Dlg;
		if ( invWnd != null )
		{
			invWnd.MoveItem( m_iMoveTargetPage );
		}

		Close();
	}
	void OnClickClose(IUIObject obj)
	{
		Inventory_Dlg skillWnd = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.INVENTORY_DLG ) as Inventory_Dlg;
		if ( skillWnd != null )
		{
			skillWnd.InitMultiItem();			
		}

		Close();
	}

	void OnClickRight(IUIObject obj)
	{
		int iMoveTargetPage = m_iMoveTargetPage + 1;
		// Skipping the current page may jump two steps: with current 3 and target 2, the next
		// target is 4, or no change when the last page is 3.
		if ( iMoveTargetPage == m_iCurrentPage ) ++iMoveTargetPage;
		if ( m_iLastPage < iMoveTargetPage ) return;

		m_iMoveTargetPage = iMoveTargetPage;
		RefreshCurrentPageInfo();
	}
	void OnClickLeft(IUIObject obj)
	{
		// With current 1 and target 2, the candidate becomes 0, which is below the start page, so
		// the target stays at 2.
		int iMoveTargetPage = m_iMoveTargetPage - 1;
		if ( iMoveTargetPage == m_iCurrentPage ) --iMoveTargetPage;
		if ( iMoveTargetPage < m_iStartPage ) return;

		m_iMoveTargetPage = iMoveTargetPage;
		RefreshCurrentPageInfo();
	}
	#endregion
}

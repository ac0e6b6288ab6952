/*
 * Shows a list of item-mall banners one at a time in a popup, with an optional price and buy
 * button. SetItemMallBannerData stores the list and shows the first entry. Each close records the
 * "stop today" choice for the current banner and moves to the next, closing the form once the list
 * is used up. When Show_PopupShop_Banner_Data rejects an entry, the caller calls OnClickClose
 * again to skip it. Buying opens a yes/no message box whose OK handler sends a can-trade check
 * packet and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PROTOCOL;
using UnityEngine;
using UnityForms;
using GAME;
using PROTOCOL.GAME;

public class PoPupShop_Banner_DLG : Form
{
	#region 상수
    const ItemMallItemManager.eItemMall_SellType m_eSellType = ItemMallItemManager.eItemMall_SellType.ITEMMALL;
	#endregion
	#region 멤버 변수
	/// <summary>
	/// Banner queue, replaced by reference in SetItemMallBannerData; starts as an empty list so the
	/// count checks in OnClickClose work before any data arrives.
	/// </summary>
	private List<ITEMMALL_BANNER>	m_ListItemMall_BannerData;

	ITEMMALL_BANNER					m_kItemMall_BannerData;
	/// <summary>
	/// Cursor to the next entry to show. It advances before the entry is validated, so a rejected
	/// entry is consumed and not retried.
	/// </summary>
	int								m_i32ShowIDX;

	DrawTexture						m_DT_Banner;
	CheckBox						m_CB_TodayStop;

	Button							m_BTN_BuyRule;
	Button							m_BTN_Close;

	DrawTexture						m_DT_MoneyType;
	Label							m_LB_Price;
	Button							m_BTN_Buy;
	#endregion
	public override void InitializeComponent()
	{
		Form form = this;
		Scale = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll( ref form, "Item/DLG_ShopBanner", G_ID.POPUPSHOP_BANNER_TODAYBUY_DLG, true );
	}
	public override void SetComponent()
	{
		m_DT_Banner		= GetControl( "DT_Banner" ) as DrawTexture;
		m_CB_TodayStop	= GetControl( "CB_TodayStop" ) as CheckBox;

		m_BTN_BuyRule = GetControl( "BTN_BuyRule" ) as Button;
		m_BTN_BuyRule.AddValueChangedDelegate(OnClickBuyRule);

		m_BTN_Close					= GetControl( "BTN_Close" ) as UnityForms.Button;
		m_BTN_Close.AddValueChangedDelegate( OnClickClose );
		// The close button stays hidden until a banner is actually displayed at the end of
		// Show_PopupShop_Banner_Data.
		m_BTN_Close.Visible = false;


		m_DT_MoneyType = GetControl( "DT_MoneyType" ) as DrawTexture;
		m_LB_Price = GetControl( "LB_Price" ) as Label;

		m_BTN_Buy = GetControl( "BTN_Buy" ) as UnityForms.Button;
		m_BTN_Buy.AddValueChangedDelegate( OnClickBuy ); 
		// Stays disabled until isBuyCondition passes for a shown item.
		m_BTN_Buy.SetEnabled( false );
        
        if( NrTSingleton<NrPlatform>.Instance.IsMobile )
        {
            ShowBlackBG(0.8f);
            // Removes CloseForm from the dimmed background's handlers, so tapping outside does not
            // close the form.
            BLACK_BG.RemoveValueChangedDelegate(this.CloseForm);
        }

		DonotDepthChange( -864.0f);
		
		SetScreenCenter();

		InitComponet();
	}

	void InitComponet()
	{
		m_ListItemMall_BannerData	= new List< ITEMMALL_BANNER >();
		m_kItemMall_BannerData		= new ITEMMALL_BANNER();
	}

	bool Show_PopupShop_Banner_Data()
	{
		// The index is not range-checked here; both callers keep m_i32ShowIDX below Count before
		// calling.
		if ( 0 >= m_ListItemMall_BannerData.Count ) return false;

		m_kItemMall_BannerData = m_ListItemMall_BannerData[ m_i32ShowIDX ];
		m_i32ShowIDX++;

		if ( m_kItemMall_BannerData == null ) return false;
				
		// A zero shop unique means an image-only banner: the price, buy and rule controls are
		// hidden, but the banner is still shown.
		if ( m_kItemMall_BannerData.m_i64Banner_ItemShopUnique == 0 )
		{
			m_DT_MoneyType.Visible	= false;
			m_LB_Price.Visible		= false;
			m_BTN_Buy.Visible		= false;
			m_BTN_BuyRule.Visible	= false;
		}
		else
		{
			// Products that ContentsLimitManager does not allow are skipped.
			if (false == NrTSingleton<ContentsLimitManager>.Instance.IsShopProduct(m_kItemMall_BannerData.m_i64Banner_ItemShopUnique))
                return false;

			ITEM_MALL_ITEM kItemData = NrTSingleton<ItemMallItemManager>.Instance.GetItem( m_kItemMall_BannerData.m_i64Banner_ItemShopUnique );
			
			if ( kItemData == null ) return false;

			// An item whose icon path is the string "0" is treated as not displayable and skipped.
			if ( kItemData.m_strIconPath == "0") return false;
			
			UIBaseInfoLoader uiBaseInfoLoader = NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary(ItemMallItemManager.GetCashTextureName( (eITEMMALL_MONEY_TYPE)kItemData.m_nMoneyType));
			m_DT_MoneyType.SetTexture( uiBaseInfoLoader );
			
			m_LB_Price.SetText( ItemMallItemManager.GetCashPrice( kItemData ) );
			m_DT_MoneyType.Visible	= true;
			m_LB_Price.Visible		= true;

			// Only groups 50 and 51 get the rule button text from interface text "3328"; other
			// groups keep the label they already have.
			if ( kItemData.m_nGroup == 51 ||
				 kItemData.m_nGroup == 50
				)
			{
				m_BTN_BuyRule.SetText( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "3328" ) );
			}
			m_BTN_BuyRule.Visible = true;

			// Price and money type are already set at this point, but a failed buy condition still
			// rejects the whole entry; the next shown entry overwrites them.
			if( !isBuyCondition( kItemData ) ) return false;

			m_BTN_Buy.SetEnabled( true );
			m_BTN_Buy.Visible = true;

		}

		m_DT_Banner.SetFadeTextureFromBundle( TKString.NEWString( m_kItemMall_BannerData.m_strBannerBundleText ) );
		m_BTN_Close.Visible = true;
		return true;
		
	}

	/// <summary>
	/// Voucher items count as buyable only when the remaining voucher time is zero or less. Other
	/// items depend on IsBuyCountLimit returning true.
	/// </summary>
	bool isBuyCondition(ITEM_MALL_ITEM ItemMallData)
	{
		ITEM_VOUCHER_DATA voucherData = NrTSingleton<ItemMallItemManager>.Instance.GetItemVoucherDataFromItemID(ItemMallData.m_Idx);
        if (null != voucherData)
        {
            eVOUCHER_TYPE VoucherType = (eVOUCHER_TYPE)voucherData.ui8VoucherType;
            long nRemainTime = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetVoucherRemainTime(VoucherType, voucherData.i64ItemMallID);
            
			if (0 >= nRemainTime)
            {
                return true;
            }
        }
        else
        {
            if (NrTSingleton<ItemMallItemManager>.Instance.IsBuyCountLimit(ItemMallData))
            {
                return true;
            }
        }
		return false;
	}

	void OnClickBuy( IUIObject obj )
	{
		if ( m_kItemMall_BannerData == null ) return;

		ITEM_MALL_ITEM ItemMallData = NrTSingleton<ItemMallItemManager>.Instance.GetItem( m_kItemMall_BannerData.m_i64Banner_ItemShopUnique );

		if ( ItemMallData == null ) return;

		string strName = string.Empty;

		NrCharUser kMyChar = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
		if ( kMyChar != null )
		{
			NrPersonInfoUser kMyPerson = kMyChar.GetPersonInfo() as NrPersonInfoUser;
			if ( kMyPerson != null )
			{
				strName = kMyPerson.GetCharName();
			}
		}

		string strText = string.Empty;

		MsgBoxUI msgBox = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.MSGBOX_DLG ) as MsgBoxUI;
		if ( msgBox != null )
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox( "78" ),
																		  "charname", strName,
																		  "targetname", NrTSingleton<NrTextMgr>.Instance.GetTextFromItem( ItemMallData.m_strTextKey ) );

			// For group 8 the item text gets its count filled in, and the message is built again
			// with that text, replacing the first one.
			if( ItemMallData.m_nGroup == 8 )
			{
				string strItemCount = string.Empty;
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strItemCount, NrTSingleton<NrTextMgr>.Instance.GetTextFromItem( ItemMallData.m_strTextKey ),
																		  "count", ItemMallData.m_nItemNum );
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox( "78" ),
																		  "charname", strName,
																		  "targetname", strItemCount );
			}

			// OK does not close the box by itself. The box is registered as CheckMsgBox with
			// ItemMallItemManager.
			msgBox.OkEventImmediatelyClose = false;
			NrTSingleton<ItemMallItemManager>.Instance.CheckMsgBox = msgBox;
			
			msgBox.SetMsg( new YesDelegate( MsgBoxOKEvent ), ItemMallData, null, null,
							NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "845" ), strText, eMsgType.YES_NO_2 );

			msgBox.SetLocation( msgBox.GetLocationX(), msgBox.GetLocationY(),-900 );
		}
	}
	
	void MsgBoxOKEvent( object EventObject )
	{
		ITEM_MALL_ITEM ItemMallData = (ITEM_MALL_ITEM)EventObject;
		if ( ItemMallData == null ) return;
		
		// The checks short-circuit, so BuyItem runs only if the product is allowed and the socket
		// is connected. Any failure shows the notify message instead.
		if ( true == NrTSingleton<ContentsLimitManager>.Instance.IsShopProduct( ItemMallData.m_Idx ) &&
			BaseNet_Game.GetInstance().IsSocketConnected() &&
			 true == NrTSingleton<ItemMallItemManager>.Instance.BuyItem( ItemMallData.m_Idx ) )
		{
			NrTSingleton<ItemMallItemManager>.Instance.SetTradeItem( ItemMallData, ItemMallItemManager.eItemMall_SellType.ITEMMALL );
			NrTSingleton<ItemMallItemManager>.Instance.SetLastItemMallType( (GAME.eITEMMALL_MONEY_TYPE)ItemMallData.m_nMoneyType );

			GS_ITEMMALL_CHECK_CAN_TRADE_REQ kRequest = new GS_ITEMMALL_CHECK_CAN_TRADE_REQ();
			kRequest.MallIndex = ItemMallData.m_Idx;
			SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ITEMMALL_CHECK_CAN_TRADE_REQ, kRequest );

			// Closes the whole dialog after a purchase request, so banners still in the queue are
			// not shown.
			Close();
		}
		else
		{
			Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "658" ) );
		}
	}

    void OnClickBuyRule( IUIObject obj )
	{
        NrMobileNoticeWeb siteClass = new NrMobileNoticeWeb();
        siteClass.OnPolicyView();
	}

	public void OnClickClose( IUIObject obj )
	{
		m_BTN_Close.Visible = false;
		m_BTN_Buy.Visible = false;

		// Records "stop today" for the current banner and clears the checkbox, so the next banner
		// starts unchecked.
		if( null != m_kItemMall_BannerData && m_CB_TodayStop.IsChecked() )
		{
			m_CB_TodayStop.SetCheckState( 0 );
			NrTSingleton<ItemMallPoPupShopManager>.Instance.SetItemMallBannerCondition( m_kItemMall_BannerData );
		}

		// Example with 3 banners: showing the first leaves the index at 1, and closes show entries
		// 1 and 2. At the next close 3 > 3 is false, so the form closes.
		if ( 0 < m_ListItemMall_BannerData.Count &&
			m_ListItemMall_BannerData.Count > m_i32ShowIDX )
		{
			bool bResult = Show_PopupShop_Banner_Data();
			if( false == bResult)
			{
                // Each rejected entry consumes one index, so this recursion ends after at most the
                // remaining list length.
                OnClickClose( null );
				return;
			}
		}
		else
		{
			Close();
		}


	}

	public void SetItemMallBannerData( List< ITEMMALL_BANNER > ListItemMallBannerInfo )
	{
        // A null or empty list is ignored and the form is left unchanged.
        if ( ListItemMallBannerInfo == null ||
			0 >= ListItemMallBannerInfo.Count ) return;
        
		m_ListItemMall_BannerData = ListItemMallBannerInfo;
		bool bresult = Show_PopupShop_Banner_Data();
		if( false == bresult )
		{
			// If the first entry is rejected, this skips to the next one, or closes the form at
			// once for a single-entry list.
			OnClickClose( null );
		}
	}

}

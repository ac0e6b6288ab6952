/*
 * Shows the season's colosseum exchange list and lets the player pick an entry, set a quantity and
 * ask the server for the exchange. SetComponent wires the controls and sends the info request. The
 * reply handler stores the season and the per-entry buy counts, then builds the list, so the list
 * stays empty until that reply arrives. Choosing an entry passes its data and already-bought count
 * to the selection sub-panel, which owns the current quantity. The count buttons, max button and
 * number pad all set it through that panel's SetExchangeCount, and Confirm checks the panel before
 * sending the exchange request.
 */
using UnityEngine;
using System.Collections.Generic;

using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityForms;

public class NewColosseumExchangeDlg : Form 
{
	NewListBox m_nlbExchangeItem = null;
	
	Button m_btConfirm = null;
	Button m_btHelp = null;
	Button m_btMaxCount = null;

	Button m_btCountDown = null;
	Button m_btCountUp = null;
	Button m_btNumPad = null;

	DrawTexture m_DrawTexture_DrawTexture22 = null;

	//도움말
	NewColosseumExchangeHelpInfoDlg m_subHelpInfo = new NewColosseumExchangeHelpInfoDlg();
	//교환 장비
	NewColosseumExchangeSelectItemInfoDlg m_subSelectItemInfo = new NewColosseumExchangeSelectItemInfoDlg();	

	//시즌
	short m_i16Season = 0;
	/// <summary>
	/// Keyed by the sub's i32ResourceIndex and looked up with ExchangeData.GetIndex(), holding how
	/// many of each entry were already bought; rebuilt on every info reply.
	/// </summary>
	Dictionary<int, GS_NEWCOLOSSEUM_EXCHANGE_INFO_SUB> m_dicBuyItem = new Dictionary<int, GS_NEWCOLOSSEUM_EXCHANGE_INFO_SUB>();	

	/// <summary>
	/// Loads the layout, centers the form and shows a fully opaque background, then clears the
	/// background's value-changed handler.
	/// </summary>
	public override void InitializeComponent()
	{
		Scale = true;
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewColosseum/dlg_NewColosseum_Exchange", G_ID.NEW_COLOSSEUMZEUS_EXCHANGE_DLG, false , true);

		SetScreenCenter();
		
		ShowBlackBG(1.0f);
		if(null != BLACK_BG)
		{
			BLACK_BG.SetValueChangedDelegate(null);
		}		
	}

	public override void SetComponent()
	{
		//도움말
		m_subHelpInfo.m_dtBackgroundSmall = GetControl("DT_HelpTail01") as DrawTexture;
		m_subHelpInfo.m_dtBackgroundBig = GetControl("DT_HelpBG01") as DrawTexture;
		m_subHelpInfo.m_lbHelpText = GetControl("LB_HelpText01") as Label;
		m_subHelpInfo.Initialize();

		//현재 선택된 장비 (이미지 / 사용할 아이템 수량 / 교환할 아이템 장비 이름 / 필요 아이템 수량 / 제한 구매 횟수 / 텍스트 배경
		m_subSelectItemInfo.m_itEquipment					= GetControl("ImageView_equip") as ItemTexture;
		m_subSelectItemInfo.m_tfCurrentExchangeCount		= GetControl("TextField_Count") as TextField;
		m_subSelectItemInfo.m_lbSelectItemName				= GetControl("LB_Itemname2") as Label;
		m_subSelectItemInfo.m_lbSelectItemNum				= GetControl("LB_itemnum") as Label;
		m_subSelectItemInfo.m_lbLimitExchange				= GetControl("LB_LimitExchange") as Label;
		m_subSelectItemInfo.m_lbExplanation					= GetControl("LB_TextBG") as Label;
		m_subSelectItemInfo.Initialize();

		//교환할 장비 리스트 박스
		m_nlbExchangeItem = GetControl("NLB_NewColosseumSelllist") as NewListBox;
		m_nlbExchangeItem.AddValueChangedDelegate(OnClickExchangeItem);

		//교환 버튼
		m_btConfirm = GetControl("BT_Confirm") as Button;
		m_btConfirm.AddValueChangedDelegate(OnClickConfirm);

		//도움말 버튼
		m_btHelp = GetControl("BT_Help01") as Button;
		m_btHelp.AddValueChangedDelegate(OnClickHelp);
		// Stays hidden until an entry with a limited exchange count is selected;
		// OnClickExchangeItem sets its visibility.
		m_btHelp.Visible = false;

		//현재 선택된 장비의 최대 수량 버튼
		m_btMaxCount = GetControl("BT_MaxCountUp") as Button;
		m_btMaxCount.AddValueChangedDelegate(OnClickMaxCount);
		
		m_btCountDown = GetControl("BT_CountDown") as Button;
		m_btCountDown.AddValueChangedDelegate(OnClickCountChange);
		// Data holds the step sign that OnClickCountChange reads and multiplies by the entry's
		// item count, so one click moves the quantity by a whole exchange.
		m_btCountDown.Data = -1;
		m_btCountUp = GetControl("BT_CountUp") as Button;
		m_btCountUp.AddValueChangedDelegate(OnClickCountChange);
		m_btCountUp.Data = 1;
		m_btNumPad = GetControl("BT_NumPad") as Button;
		m_btNumPad.AddValueChangedDelegate(OnClickNumpad);

		m_DrawTexture_DrawTexture22 = GetControl("DrawTexture_DrawTexture22") as DrawTexture;
		// The texture is hidden when IsItemReformLimit returns false.
		if(NrTSingleton<ContentsLimitManager>.Instance.IsItemReformLimit() == false)
		{
			m_DrawTexture_DrawTexture22.Visible = false;
		}

		//장비 교환 정보 요청
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_NEWCOLOSSEUM_EXCHANGE_INFO_GET_REQ, new GS_NEWCOLOSSEUM_EXCHANGE_INFO_GET_REQ());
	}

	/// <summary>
	/// Inserts or overwrites, so if a reply repeats an index the last sub wins.
	/// </summary>
	public void SetAlreadyButItem(GS_NEWCOLOSSEUM_EXCHANGE_INFO_SUB sub)
	{
		if(m_dicBuyItem.ContainsKey(sub.i32ResourceIndex) == false)
			m_dicBuyItem.Add(sub.i32ResourceIndex, sub);
		else
			m_dicBuyItem[sub.i32ResourceIndex] = sub;
	}

	/// <summary>
	/// Entries never bought report 0.
	/// </summary>
	int GetAlreadyBuyItem(int dataIndex)
	{
		if(m_dicBuyItem.ContainsKey(dataIndex) == false)
			return 0;

		return m_dicBuyItem[dataIndex].i32BuyCount;
	}

	//구매시에 리스트 정보를 재설정 함.
	public void RefreshItemInfo()
	{
		// Re-reads the inventory and buy count for the current selection; does nothing when
		// nothing is selected.
		NEWCOLOSSEUM_EXCHANGE_DATA ExchangeData = m_subSelectItemInfo.m_ExchangeData;
		if(ExchangeData == null)
			return;

		m_subSelectItemInfo.SetItemInfo(ExchangeData, GetAlreadyBuyItem(ExchangeData.GetIndex()));
	}

	/// <summary>
	/// Reads exchange data for m_i16Season, so it must run after the info reply has set the season;
	/// entries whose data is null are skipped.
	/// </summary>
	void SetList()
	{
		m_nlbExchangeItem.Clear();

		List<NEWCOLOSSEUM_EXCHANGE_DATA> listData = NrTSingleton<NewColosseumManager>.Instance.GetAllExchangeData(m_i16Season);
		foreach(NEWCOLOSSEUM_EXCHANGE_DATA _ExchangeData in listData)
		{
			NewListItem Item = GetExchangeItem(_ExchangeData);
			if(Item == null)
				continue;

			m_nlbExchangeItem.Add(Item);
		}


		m_nlbExchangeItem.RepositionItems();
	}

	NewListItem GetExchangeItem(NEWCOLOSSEUM_EXCHANGE_DATA ExchangeData)
	{
		if(AvaliableManager.IsNullptr(ExchangeData) == true)
			return null;

		// Columns filled below: 1 item image, 2 item name followed by the count text, 3 needed
		// item name, 4 needed count. Data keeps the exchange data for selection.
		NewListItem Item = new NewListItem(this.m_nlbExchangeItem.ColumnNum, true, string.Empty);

		//이미지
		ITEM item = new ITEM();
		item.m_nItemUnique = ExchangeData.GetItemUnique();
		Item.SetListItemData(1, item);

		//교환 장비 이름 + 몇개
		string strText = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("889")
													, "count1", ExchangeData.GetItemCount());

		strText = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(ExchangeData.GetItemUnique()) + strText;

		Item.SetListItemData(2, strText);

		//필요 장비 이름
		string strNeedName = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(ExchangeData.GetNeedItemUnique());
		Item.SetListItemData(3, strNeedName);

		//필요 장비 수량
		strText = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("632")
													, "count", ExchangeData.GetNeedItemCount());

		Item.SetListItemData(4, strText);

		Item.Data = ExchangeData;
		return Item;
	}

	void OnClickExchangeItem(IUIObject Obj)
	{
		NewListBox NewList = Obj as NewListBox;
		if(NewList == null || NewList.SelectedItem == null)
			return;

		NEWCOLOSSEUM_EXCHANGE_DATA ExchangeData = NewList.SelectedItem.Data as NEWCOLOSSEUM_EXCHANGE_DATA;
		if(ExchangeData == null)
			return;

		//현재 아이템 선택과 동일 하면 아무런 변화 없음
		if(m_subSelectItemInfo.m_ExchangeData != null && m_subSelectItemInfo.m_ExchangeData.GetIndex() == ExchangeData.GetIndex())
			return;

		// Reselecting the current entry returns early above, so the chosen quantity is not reset
		// to the default.
		m_subSelectItemInfo.SetVisible(true);
		m_subSelectItemInfo.SetItemInfo(ExchangeData, GetAlreadyBuyItem(ExchangeData.GetIndex()));

		//도움말 버튼의 가시화 제어
		m_btHelp.Visible = ExchangeData.IsLimitExchangeCount() ? true : false;
		//도움말 UI는 숨김
		m_subHelpInfo.SetVisible(false);
	}

	void OnClickConfirm(IUIObject Obj)
	{
		if(m_subSelectItemInfo.IsCanExchage() == false)
			return;

		// IsCanExchage checks the purchase limit; the request method then checks quantity and
		// owned items before sending.
		PACKET_NEWCOLOSSEUM_EXCHANGE_REQ();
	}

	void OnClickHelp(IUIObject Obj)
	{
		//도움말 UI, 가시화 제어
		m_subHelpInfo.SetVisible(!m_subHelpInfo.IsVisible());
	}

	void OnClickMaxCount(IUIObject Obj)
	{
		//콜로세움 교환 장비 구매 수량 최대 설정
		int MaxExchangeCount = m_subSelectItemInfo.GetMaxExchangeCount();
		m_subSelectItemInfo.SetExchangeCount(MaxExchangeCount);
	}

	void OnClickCountChange(IUIObject Obj)
	{
		if(m_subSelectItemInfo.m_ExchangeData == null)
			return;

		// Data is a boxed int set in SetComponent; if it is not an int, GetObject returns 0 and
		// the click changes nothing.
		int i32ChangeCount = AvaliableManager.GetObject<int>(((IEZDragDrop)Obj).Data);
		int i32ResultCount = m_subSelectItemInfo.m_i32ExchangeCount;

		//수량 증감
		i32ResultCount += (i32ChangeCount * m_subSelectItemInfo.m_ExchangeData.GetItemCount());

		//최대, 최소
		int MaxCount = m_subSelectItemInfo.GetMaxExchangeCount();
		// Example with item count 2 and a maximum of 6: from 4, Up gives 6; from 6, Up gives 8 and
		// is clamped to 6; from 0, Down gives -2 and is raised to 0.
		i32ResultCount = i32ResultCount > MaxCount ? MaxCount : i32ResultCount;
		if(0 > i32ResultCount)
			i32ResultCount = 0;

		m_subSelectItemInfo.SetExchangeCount(i32ResultCount);
	}

	void OnClickNumpad(IUIObject Obj)
	{
		int iCurNum =  m_subSelectItemInfo.m_i32ExchangeCount;
		int iTotMaxNum = (int)m_subSelectItemInfo.GetMaxExchangeCount();
		
		InputNumberDlg a_kNewForm = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.INPUTNUMBER_DLG) as InputNumberDlg;
		// CallbackCountSet runs when a number is entered and CallbackCloseNumpad when the pad is
		// closed; both close the pad.
		a_kNewForm.SetCallback(CallbackCountSet, null, CallbackCloseNumpad, null);
		// The pad itself limits input to 0 through the current maximum.
		a_kNewForm.SetMinMax(0, iTotMaxNum);
		a_kNewForm.SetNum(iCurNum);
	}

	//직접 입력시에 불림
	void CallbackCountSet(InputNumberDlg InputForm, object Obj)
	{
		// This variable holds the quantity entered in the number pad; only the upper bound is
		// clamped here, and SetExchangeCount rounds it down to a whole number of exchanges.
		int i32ItemUnique = (int)InputForm.GetNum();

		//최대 구매 수량 체크
		int MaxExchangeCount = m_subSelectItemInfo.GetMaxExchangeCount();
		i32ItemUnique = i32ItemUnique > MaxExchangeCount ? MaxExchangeCount : i32ItemUnique;

		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.INPUTNUMBER_DLG);

		//구매 수량 설정
		m_subSelectItemInfo.SetExchangeCount(i32ItemUnique);
	}

	void CallbackCloseNumpad(InputNumberDlg InputForm, object Obj)
	{
		NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.INPUTNUMBER_DLG);
	}	

	#region Protocol
	/// <summary>
	/// Stores the season, clears the old buy counts, then reads i8ListCount subs from the packet in
	/// order before rebuilding the list, so counts are in place when rows and selections use them.
	/// </summary>
	public void Set_GS_NEWCOLOSSEUM_EXCHANGE_INFO_GET_ACK(GS_NEWCOLOSSEUM_EXCHANGE_INFO_GET_ACK ACK, NkDeserializePacket DeserializePacket)
	{
		m_i16Season = ACK.i16Season;

		m_dicBuyItem.Clear();
		for(int i=0; i<ACK.i8ListCount; ++i)
		{
			GS_NEWCOLOSSEUM_EXCHANGE_INFO_SUB sub = DeserializePacket.GetPacket<GS_NEWCOLOSSEUM_EXCHANGE_INFO_SUB>();
			SetAlreadyButItem(sub);
		}

		SetList();
	}

	/// <summary>
	/// Sends nothing when no entry is chosen, the quantity is zero, or the needed items to spend
	/// are zero or more than the player owns.
	/// </summary>
	void PACKET_NEWCOLOSSEUM_EXCHANGE_REQ()
	{		
		if(m_subSelectItemInfo.m_ExchangeData == null || m_subSelectItemInfo.m_i32ExchangeCount <= 0)
			return;

		int UseItemCount = m_subSelectItemInfo.m_i32UseItemCount;
		if(UseItemCount == 0 || UseItemCount > m_subSelectItemInfo.m_i32NeedItemInvenCount)
			return;

		GS_NEWCOLOSSEUM_EXCHANGE_REQ req = new GS_NEWCOLOSSEUM_EXCHANGE_REQ();
		req.i32DataIndex = m_subSelectItemInfo.m_ExchangeData.GetIndex();
		req.i32ItemNum = m_subSelectItemInfo.m_i32ExchangeCount;
		// The already-bought count is sent with the request alongside the entry index and
		// quantity.
		req.i32BuyItemCount = GetAlreadyBuyItem(m_subSelectItemInfo.m_ExchangeData.GetIndex());

		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_NEWCOLOSSEUM_EXCHANGE_REQ, req);
	}
	#endregion
}

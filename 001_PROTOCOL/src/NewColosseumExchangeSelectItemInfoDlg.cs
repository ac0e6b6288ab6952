/*
 * Holds the state of the selected exchange entry and drives its labels: how many needed items the
 * player owns, how many items to receive, and how many needed items that costs. SetItemInfo loads
 * an entry, reads the inventory count, sets the limit label and starts at one exchange's worth.
 * Every quantity change goes through SetExchangeCount, which rounds down to a whole number of
 * exchanges, caps at GetMaxExchangeCount and recomputes the cost. The control fields must be
 * assigned before Initialize.
 */
using UnityEngine;

public class NewColosseumExchangeSelectItemInfoDlg
{
	public UnityForms.TextField m_tfCurrentExchangeCount = null;
	public UnityForms.ItemTexture m_itEquipment = null;
	public UnityForms.Label m_lbSelectItemName = null;
	public UnityForms.Label m_lbSelectItemNum = null;
	public UnityForms.Label m_lbLimitExchange = null;
	public UnityForms.Label m_lbExplanation = null;

	/// <summary>
	/// Owned count of the needed item, read from the inventory in SetItemInfo.
	/// </summary>
	public int m_i32NeedItemInvenCount = 0;
	/// <summary>
	/// Number of items to receive, kept a multiple of the entry's item count.
	/// </summary>
	public int m_i32ExchangeCount = 0;
	/// <summary>
	/// Needed items spent for m_i32ExchangeCount.
	/// </summary>
	public int m_i32UseItemCount = 0;

	public NEWCOLOSSEUM_EXCHANGE_DATA m_ExchangeData = null;
	/// <summary>
	/// Subtracted from the entry's limit to get the remaining exchanges.
	/// </summary>
	public int m_i32AlreadyBuyCount = 0;

	public void Initialize()
	{
		m_itEquipment.AddValueChangedDelegate(OnClickCurrentItem);

		// Hides only the three labels that SetVisible covers; other controls stay as they are.
		SetVisible(false);
	}

	//교환 가능 여부
	public bool IsCanExchage()
	{
		if(m_ExchangeData == null)
			return false;

		if(m_ExchangeData.IsLimitExchangeCount() == false)
			return true;

		int i32Limit = GetLimitExchangeCount();
		// Fails when nothing remains of the limit or the quantity asked for is above what remains.
		if(i32Limit == 0 || m_i32ExchangeCount > i32Limit)
			return false;

		return true;
	}

	public int GetMaxExchangeCount()
	{
		//장비가 선택되지 않았거나 0개일 경우
		if(m_ExchangeData == null || m_ExchangeData.GetNeedItemCount() == 0 || m_i32NeedItemInvenCount == 0)
			return 0;

		// Example: owning 7 needed items at 2 per exchange gives 3 exchanges; with 3 items per
		// exchange that is 9 items.
		int i32Max = (m_i32NeedItemInvenCount / m_ExchangeData.GetNeedItemCount());
		i32Max *= m_ExchangeData.GetItemCount();

		//무제한 구매
		if(m_ExchangeData.IsLimitExchangeCount() == false)
			return i32Max;

		//제한 구매, 남은 교환 가능 횟수 계산
		int i32LimitExchange = GetLimitExchangeCount();
		if(i32LimitExchange != 0)
			i32LimitExchange -= (i32LimitExchange % m_ExchangeData.GetItemCount());

		return i32Max > i32LimitExchange ? i32LimitExchange : i32Max;
	}

	public void SetVisible(bool bIsVisible)
	{
		m_lbSelectItemName.Visible = bIsVisible;
		m_lbSelectItemNum.Visible = bIsVisible;
		m_lbLimitExchange.Visible = bIsVisible;
	}

	public void SetItemInfo(NEWCOLOSSEUM_EXCHANGE_DATA ExchangeData, int i32AlreadyBuyCount)
	{
		if(AvaliableManager.IsNullptr(ExchangeData) == true)
			return;

		m_ExchangeData = ExchangeData;
		m_i32NeedItemInvenCount = NkUserInventory.instance.GetItemCnt(ExchangeData.GetNeedItemUnique());
		m_i32AlreadyBuyCount = i32AlreadyBuyCount;

		SetLimitExchange();

		m_itEquipment.SetItemTexture(ExchangeData.GetItemUnique());
		m_lbExplanation.Text = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(ExchangeData.GetItemUnique());
		m_lbSelectItemName.Text = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(ExchangeData.GetNeedItemUnique());

		SetExchangeCount(ExchangeData.GetItemCount());
	}

	public void SetExchangeCount(int i32ItemCount)
	{
		if(m_ExchangeData == null)
			return;

		if(i32ItemCount != 0)
			i32ItemCount -= (i32ItemCount % m_ExchangeData.GetItemCount());

		m_i32ExchangeCount = GetMaxExchangeCount() < i32ItemCount ? GetMaxExchangeCount() : i32ItemCount;
		m_tfCurrentExchangeCount.Text = m_i32ExchangeCount.ToString();
		
		SetUseItemCount();
	}

	int GetLimitExchangeCount()
	{
		if(m_ExchangeData == null || m_ExchangeData.IsLimitExchangeCount() == false)
			return 0;

		// Remaining count is the entry's limit minus what was already bought, floored at 0;
		// unlimited entries report 0.
		int i32LimitExchange = m_ExchangeData.GetLimitExchange() - m_i32AlreadyBuyCount;
		return i32LimitExchange <= 0 ? 0 : i32LimitExchange;
	}

	void SetUseItemCount()
	{
		m_i32UseItemCount = 0;
		if(m_i32ExchangeCount > 0 && m_ExchangeData != null)
		{
			//ex) 교환 수량 8개 = (2개필요 * (8 / 장비아이템2개 생성))
			m_i32UseItemCount = (m_ExchangeData.GetNeedItemCount() * (m_i32ExchangeCount / m_ExchangeData.GetItemCount()));
		}

		// With no quantity chosen, the label shows the cost of one exchange instead of zero.
		if(m_i32UseItemCount == 0)
			m_i32UseItemCount = m_ExchangeData.GetNeedItemCount();

		string strText = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2272")
														, "count1", m_i32UseItemCount
														, "count2", m_i32NeedItemInvenCount);

		m_lbSelectItemNum.SetText(strText);
	}

	/// <summary>
	/// Called from SetItemInfo after m_i32AlreadyBuyCount is set, so the label shows the remaining
	/// count.
	/// </summary>
	void SetLimitExchange()
	{
		if(m_ExchangeData.IsLimitExchangeCount() == false)
		{
			m_lbLimitExchange.SetText(string.Empty);
			m_lbLimitExchange.Visible = false;
		}
		else
		{
			string strText = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3036")
																	, "count", GetLimitExchangeCount());

			m_lbLimitExchange.SetText(strText);
			m_lbLimitExchange.Visible = true;
		}
	}

	/// <summary>
	/// Opens the item tooltip for a single unit of the item this entry gives.
	/// </summary>
	void OnClickCurrentItem(IUIObject Obj)
	{
		if(AvaliableManager.IsNullptr(m_ExchangeData) == true)
			return;

		GAME.ITEM pkItem = new GAME.ITEM();
		pkItem.Init();
		pkItem.m_nItemUnique = m_ExchangeData.GetItemUnique();
		pkItem.m_nItemNum = 1;

		ItemTooltipDlg a_kNewForm = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
		a_kNewForm.Set_Tooltip(G_ID.NEW_COLOSSEUMZEUS_EXCHANGE_DLG, pkItem, null);
	}
}

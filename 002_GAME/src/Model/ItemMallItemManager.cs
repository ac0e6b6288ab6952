using System;
using System.Collections.Generic;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityForms;

/// <summary>
/// The item mall: its products (item mall table rows, by mall index and by group), what the server
/// puts on sale (GS_ITEMMALL_INFO_ACK: base, mall and regular-shop entries, each with a buy limit),
/// the user's buy counts, voucher products, shop opening times, and the one purchase under way.
/// Money types: 1 real money (store billing), 2 hearts (item 70000), 3 gold.
/// </summary>
public class ItemMallItemManager
{
	public enum eItemMall_SellType
	{
		ITEMMALL
	}

	public const int MONEY_CASH = 1;
	public const int MONEY_HEARTS = 2;
	public const int MONEY_GOLD = 3;
	public const int HEARTS_ITEM_UNIQUE = 70000;

	private Dictionary<long, ITEM_MALL_ITEM> m_kItems = new Dictionary<long, ITEM_MALL_ITEM>();
	private Dictionary<int, List<ITEM_MALL_ITEM>> m_kGroups = new Dictionary<int, List<ITEM_MALL_ITEM>>();

	private List<ITEMMALL_ITEM_BASE_DATA> m_kBaseData = new List<ITEMMALL_ITEM_BASE_DATA>();
	// Mall index -> buy limit (0: none) of what is on sale.
	private Dictionary<long, int> m_kSale = new Dictionary<long, int>();
	private Dictionary<long, int> m_kRegularSale = new Dictionary<long, int>();
	private Dictionary<long, int> m_kBuyCount = new Dictionary<long, int>();
	private Dictionary<long, ITEM_VOUCHER_DATA> m_kVoucher = new Dictionary<long, ITEM_VOUCHER_DATA>();
	private Dictionary<int, ITEMMALL_OPEN_DATA> m_kOpen = new Dictionary<int, ITEMMALL_OPEN_DATA>();

	private ITEM_MALL_ITEM m_kTradeItem;
	private eITEMMALL_MONEY_TYPE m_eLastItemMallType;

	private ItemMallItemManager()
	{
	}

	/// <summary>Set while a purchase is under way; no other purchase starts meanwhile.</summary>
	public bool Trading { get; set; }

	/// <summary>The confirm box of the purchase under way; it closes when the trade goes on or fails.</summary>
	public MsgBoxUI CheckMsgBox { get; set; }

	public int VoucherRefillTime { get; set; }

	// ================================================================ products (table)

	/// <summary>A product row of the table; i32Group &gt;= 0 files it under that group instead of its own.</summary>
	public void Set_Value(ITEM_MALL_ITEM kItem, int i32Group)
	{
		if (kItem == null)
			return;
		ITEM_MALL_ITEM kOld;
		if (m_kItems.TryGetValue(kItem.m_Idx, out kOld))
		{
			foreach (List<ITEM_MALL_ITEM> kList in m_kGroups.Values)
				kList.Remove(kOld);
		}
		m_kItems[kItem.m_Idx] = kItem;
		int nGroup = (i32Group >= 0) ? i32Group : kItem.m_nGroup;
		List<ITEM_MALL_ITEM> kGroup;
		if (!m_kGroups.TryGetValue(nGroup, out kGroup))
		{
			kGroup = new List<ITEM_MALL_ITEM>();
			m_kGroups.Add(nGroup, kGroup);
		}
		kGroup.Add(kItem);
	}

	public ITEM_MALL_ITEM GetItem(long i64MallIndex)
	{
		ITEM_MALL_ITEM kItem;
		m_kItems.TryGetValue(i64MallIndex, out kItem);
		return kItem;
	}

	/// <summary>The products of a group, in table order (empty when none).</summary>
	public List<ITEM_MALL_ITEM> GetGroup(int i32Group)
	{
		List<ITEM_MALL_ITEM> kGroup;
		if (m_kGroups.TryGetValue(i32Group, out kGroup))
			return new List<ITEM_MALL_ITEM>(kGroup);
		return new List<ITEM_MALL_ITEM>();
	}

	// ================================================================ what is on sale (server)

	/// <summary>The products of a group that can be bought now, in table order.</summary>
	public List<ITEM_MALL_ITEM> GetSaleItems(int i32Group)
	{
		return GetGroup(i32Group).FindAll(x => BuyItem(x.m_Idx));
	}

	public void ClearItemMallData()
	{
		m_kSale.Clear();
	}

	public void ClearItemMallItemBaseData()
	{
		m_kBaseData.Clear();
	}

	public void AddItemMallItemBaseData(ITEMMALL_ITEM_BASE_DATA kData)
	{
		m_kBaseData.Add(kData);
	}

	/// <summary>Puts the base entries on sale again, replacing what was on sale.</summary>
	public void RefreshItemMallData()
	{
		m_kSale.Clear();
		foreach (ITEMMALL_ITEM_BASE_DATA kData in m_kBaseData)
			m_kSale[kData.i64ItemMallID] = kData.i32BuyLimitCount;
	}

	public void AddItemMallData(ITEMMALL_DATA kData)
	{
		m_kSale[kData.i64ItemMallID] = kData.i32BuyLimitCount;
	}

	public void ClearItemRegularData()
	{
		m_kRegularSale.Clear();
	}

	public void AddItemRegularData(ITEM_REGULARSHOP_DATA kData)
	{
		m_kRegularSale[kData.i64ItemMallID] = kData.i32BuyLimitCount;
	}

	public void ClearItemMallOpenData()
	{
		m_kOpen.Clear();
	}

	public void AddItemMallOpenData(ITEMMALL_OPEN_DATA kData)
	{
		m_kOpen[kData.i32ItemMallType] = kData;
	}

	public void ClearItemMallBuyCount()
	{
		m_kBuyCount.Clear();
	}

	/// <summary>The user's buy count of a product, as the server gives it (replaces the old one).</summary>
	public void AddItemMallBuyCountInfo(long i64MallIndex, int i32BuyCount)
	{
		m_kBuyCount[i64MallIndex] = i32BuyCount;
	}

	public void ClearItemVoucherData()
	{
		m_kVoucher.Clear();
	}

	public void AddItemVoucherData(ITEM_VOUCHER_DATA kData)
	{
		if (kData != null)
			m_kVoucher[kData.i64ItemMallID] = kData;
	}

	public ITEM_VOUCHER_DATA GetItemVoucherDataFromItemID(long i64MallIndex)
	{
		ITEM_VOUCHER_DATA kData;
		m_kVoucher.TryGetValue(i64MallIndex, out kData);
		return kData;
	}

	/// <summary>Whether the type is one the mall sells vouchers of.</summary>
	public bool IsItemVoucherType(eVOUCHER_TYPE eType)
	{
		if (!Enum.IsDefined(typeof(eVOUCHER_TYPE), eType))
			return false;
		foreach (ITEM_VOUCHER_DATA kData in m_kVoucher.Values)
		{
			if (kData.ui8VoucherType == (byte)eType)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Whether the product can be bought now: a product of the table that is on sale, in a shop that
	/// is open (when the server gave the shop's opening time).
	/// </summary>
	public bool BuyItem(long i64MallIndex)
	{
		ITEM_MALL_ITEM kItem = GetItem(i64MallIndex);
		if (kItem == null)
			return false;
		if (!m_kSale.ContainsKey(i64MallIndex) && !m_kRegularSale.ContainsKey(i64MallIndex))
			return false;
		ITEMMALL_OPEN_DATA kOpen;
		if (m_kOpen.TryGetValue(kItem.m_nGroup, out kOpen))
		{
			long i64Now = PublicMethod.GetCurTime();
			if (i64Now < kOpen.i64StartTime || (kOpen.i64EndTime > 0 && i64Now >= kOpen.i64EndTime))
				return false;
		}
		return true;
	}

	/// <summary>True while the user may still buy the product (no limit, or fewer bought than it).</summary>
	public bool IsBuyCountLimit(ITEM_MALL_ITEM kItem)
	{
		if (kItem == null)
			return false;
		int i32Limit;
		if (!m_kSale.TryGetValue(kItem.m_Idx, out i32Limit) && !m_kRegularSale.TryGetValue(kItem.m_Idx, out i32Limit))
			return true;
		if (i32Limit <= 0)
			return true;
		int i32Count;
		m_kBuyCount.TryGetValue(kItem.m_Idx, out i32Count);
		return i32Count < i32Limit;
	}

	/// <summary>Whether the user has the hearts or gold the product costs; says so when not.</summary>
	public bool CanBuyItemByHeartsOrGold_Notify(ITEM_MALL_ITEM kItem)
	{
		if (kItem == null)
			return false;
		if (kItem.m_nMoneyType == MONEY_HEARTS)
		{
			if (NkUserInventory.GetInstance().Get_First_ItemCnt(HEARTS_ITEM_UNIQUE) < kItem.m_nPrice)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("273"));
				return false;
			}
		}
		else if (kItem.m_nMoneyType == MONEY_GOLD)
		{
			if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money < kItem.m_nPrice)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("89"));
				return false;
			}
		}
		return true;
	}

	// ================================================================ the purchase

	/// <summary>The product the next TradeItem buys (the item mall is the only seller).</summary>
	public void SetTradeItem(ITEM_MALL_ITEM kItem, eItemMall_SellType eSellType)
	{
		m_kTradeItem = kItem;
	}

	public void SetLastItemMallType(eITEMMALL_MONEY_TYPE eType)
	{
		m_eLastItemMallType = eType;
	}

	public eITEMMALL_MONEY_TYPE GetLastItemMallType()
	{
		return m_eLastItemMallType;
	}

	/// <summary>
	/// The server allowed the purchase (GS_ITEMMALL_CHECK_CAN_TRADE_ACK): a real-money product is
	/// paid in the store first; hearts and gold products are bought from the server at once.
	/// </summary>
	public void TradeItem()
	{
		CloseCheckMsgBox();
		ITEM_MALL_ITEM kItem = m_kTradeItem;
		m_kTradeItem = null;
		if (kItem == null)
		{
			Trading = false;
			return;
		}
		if (kItem.m_nMoneyType == MONEY_CASH)
		{
			BillingManager kStore = GetStore();
			if (kStore == null)
			{
				OnStorePurchase(kItem, false);
				return;
			}
			NrTSingleton<NrMainSystem>.Instance.m_bIsBilling = true;
			kStore.BuyProduct(kItem.GetStoreItem(), delegate(string strProductId, bool bPaid)
			{
				OnStorePurchase(kItem, bPaid);
			});
			return;
		}
		SendTradeReq(kItem);
	}

	/// <summary>
	/// The store's answer: a paid product is bought from the server (whose reply consumes the store
	/// purchase); an unpaid one ends the purchase with the failure notice.
	/// </summary>
	private void OnStorePurchase(ITEM_MALL_ITEM kItem, bool bPaid)
	{
		if (bPaid)
		{
			SendTradeReq(kItem);
			return;
		}
		NrTSingleton<NrMainSystem>.Instance.m_bIsBilling = false;
		Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("211"));
		Trading = false;
	}

	private void SendTradeReq(ITEM_MALL_ITEM kItem)
	{
		GS_ITEMMALL_TRADE_REQ kReq = new GS_ITEMMALL_TRADE_REQ();
		kReq.MallIndex = kItem.m_Idx;
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_ITEMMALL_TRADE_REQ, kReq);
	}

	/// <summary>The store of the build's billing type, as the trade reply consumes through it; none for iOS.</summary>
	private static BillingManager GetStore()
	{
		switch (BillingManager.eBillingType)
		{
			case BillingManager.eBillingManager_Type.BillingManager_Google:
				return BillingManager_Google.Instance.GetComponent<BillingManager_Google>();
			case BillingManager.eBillingManager_Type.BillingManager_TStore:
				return BillingManager_TStore.Instance.GetComponent<BillingManager_TStore>();
			case BillingManager.eBillingManager_Type.BillingManager_NStore:
				return BillingManager_NStore.Instance.GetComponent<BillingManager_NStore>();
		}
		return null;
	}

	/// <summary>The server refused the purchase: says why and ends it.</summary>
	public void TradeCheckFail(int nResult, string strReceivers)
	{
		CloseCheckMsgBox();
		m_kTradeItem = null;
		Trading = false;
		switch (nResult)
		{
			case 31:
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("46"));
				break;
			case 77:
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("773"));
				break;
			default:
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("211"));
				break;
		}
		if (!string.IsNullOrEmpty(strReceivers))
			TsLog.LogWarning("Item mall gift to {0} refused: {1}", strReceivers, nResult);
	}

	private void CloseCheckMsgBox()
	{
		if (CheckMsgBox != null)
		{
			CheckMsgBox.Close();
			CheckMsgBox = null;
		}
	}

	/// <summary>Asks the server for a shop's sale list; with bShowDlg the mall opens on it (on i32Mode when not 0).</summary>
	public void Send_GS_ITEMMALL_INFO_REQ(eITEMMALL_TYPE eType, bool bShowDlg, int i32Mode = 0)
	{
		GS_ITEMMALL_INFO_REQ kReq = new GS_ITEMMALL_INFO_REQ();
		kReq.i32ItemMallType = (int)eType;
		kReq.bShowDLG = bShowDlg;
		kReq.i32ItemMallMode = i32Mode;
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_ITEMMALL_INFO_REQ, kReq);
	}

	public void Send_GS_ITEMMALL_INFO_REQ(ItemMallDlg.eMODE eMode)
	{
		Send_GS_ITEMMALL_INFO_REQ(default(eITEMMALL_TYPE), true, (int)eMode);
	}

	// ================================================================ display

	/// <summary>The price as shown: real money with its fraction, hearts and gold grouped.</summary>
	public static string GetCashPrice(ITEM_MALL_ITEM kItem)
	{
		if (kItem == null)
			return string.Empty;
		if (kItem.m_nMoneyType == MONEY_CASH)
			return kItem.m_fPrice.ToString("#,0.##", System.Globalization.CultureInfo.InvariantCulture);
		return ANNUALIZED.Convert(kItem.m_nPrice);
	}

	public static string GetCashTextureName(eITEMMALL_MONEY_TYPE eType)
	{
		if (eType == eITEMMALL_MONEY_TYPE.IMT_VOUCHER)
			return "Win_I_Voucher";
		switch ((int)eType)
		{
			case MONEY_CASH:
				return "Win_I_Cash";
			case MONEY_HEARTS:
				return "Win_I_Hearts";
			case MONEY_GOLD:
				return "Com_I_MoneyIcon";
		}
		return "Com_I_Transparen";
	}
}

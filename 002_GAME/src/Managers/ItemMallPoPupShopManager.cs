using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PROTOCOL;
using PROTOCOL.GAME;

/// <summary>
/// Pop-up shop offers: the rows of the popup_shop table (shown at login or after a purchase),
/// the server's state of each offer, the multi-buy packages, and the shop banners with the
/// "don't show again today" choice kept on the device.
/// </summary>
public class ItemMallPoPupShopManager
{
	/// <summary>When an offer pops up (its ATB in the table).</summary>
	public enum ePoPupShop_Type
	{
		None = 0,
		Login = 1,
		AfterItemBuy = 2,
	}

	private const string BANNER_TODAY_STOP_KEY = "ItemMallBannerStop_";

	private Dictionary<long, POPUPSHOP_DATA> m_dicServerValue = new Dictionary<long, POPUPSHOP_DATA>();
	private List<ITEMMALL_POPUPSHOP_MULTI> m_lstMulti = new List<ITEMMALL_POPUPSHOP_MULTI>();
	private List<ITEMMALL_BANNER> m_lstBanner = new List<ITEMMALL_BANNER>();

	private ItemMallPoPupShopManager()
	{
	}

	private static ICollection GetPoPupShopRows()
	{
		return NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<ITEMMALL_POPUPSHOP>() ?? new ITEMMALL_POPUPSHOP[0];
	}

	/// <summary>The server's record of one offer (bought, shown...), by offer index.</summary>
	public void Set_ServerValue(POPUPSHOP_DATA kData)
	{
		m_dicServerValue[kData.i64Idx] = kData;
	}

	/// <summary>The offer still open for this trigger (not bought yet), or null.</summary>
	public ITEMMALL_POPUPSHOP GetAtbToIDX(ePoPupShop_Type eType)
	{
		foreach (ITEMMALL_POPUPSHOP kShop in GetPoPupShopRows())
		{
			if (kShop.m_ATB == (int)eType && !IsBuy(kShop.m_Idx))
			{
				return kShop;
			}
		}
		return null;
	}

	/// <summary>The offer that follows the purchase of a mall item, or null.</summary>
	public ITEMMALL_POPUPSHOP GetPoPupShop_AfterItemBuyLimit(long i64MallIndex)
	{
		foreach (ITEMMALL_POPUPSHOP kShop in GetPoPupShopRows())
		{
			if (kShop.m_ATB == (int)ePoPupShop_Type.AfterItemBuy && kShop.m_MallIndex == i64MallIndex && !IsBuy(kShop.m_Idx))
			{
				return kShop;
			}
		}
		return null;
	}

	private bool IsBuy(long i64Idx)
	{
		POPUPSHOP_DATA kData;
		return m_dicServerValue.TryGetValue(i64Idx, out kData) && kData.bBuy;
	}

	public void Add_MultiValue(ITEMMALL_POPUPSHOP_MULTI kData)
	{
		m_lstMulti.Add(kData);
	}

	/// <summary>A multi-buy package has already been bought.</summary>
	public bool IsItemMall_Multi_Buy()
	{
		return m_lstMulti.Exists(x => x.bBuy);
	}

	public void InitItemMallBannerData()
	{
		m_lstBanner.Clear();
	}

	public void Add_ItemMallBannerData(ITEMMALL_BANNER kBanner)
	{
		m_lstBanner.Add(kBanner);
	}

	/// <summary>The banners to show, less those stopped for today.</summary>
	public List<ITEMMALL_BANNER> GetItemMallBannerData()
	{
		return m_lstBanner.FindAll(x => PlayerPrefs.GetString(BANNER_TODAY_STOP_KEY + x.m_i64Banner_ItemShopUnique) != Today());
	}

	/// <summary>"Don't show again today" was ticked for this banner.</summary>
	public void SetItemMallBannerCondition(ITEMMALL_BANNER kBanner)
	{
		PlayerPrefs.SetString(BANNER_TODAY_STOP_KEY + kBanner.m_i64Banner_ItemShopUnique, Today());
	}

	private static string Today()
	{
		return PublicMethod.GetDueDate(PublicMethod.GetCurTime()).ToString("yyyyMMdd");
	}
}

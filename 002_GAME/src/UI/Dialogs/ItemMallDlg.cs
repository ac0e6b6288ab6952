using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The item mall: a tab per shop type, named by ItemMallDlg_TapName, and the products of the shown
/// type (the item mall table's rows of that group) that the server puts on sale, each with its
/// price and a buy button; the day's shop banners pop up
/// over it when it opens. Its box page opens the magic box (BoxGacha_DLG) over it, and it keeps the
/// box gacha state that window reads (rewards per box, the win list, the current box).
/// </summary>
public class ItemMallDlg : Form
{
	public enum eMODE
	{
		eMODE_NORMAL,
		eMODE_VOUCHER_HERO
	}

	/// <summary>Told when the mall closes.</summary>
	public static Action CloseCallback;

	public static GAME.eITEMMALL_TYPE FirstTab;

	/// <summary>The shop's tabs, in the order ItemMallDlg_TapName names them.</summary>
	private static readonly GAME.eITEMMALL_TYPE[] TAB_TYPES = new GAME.eITEMMALL_TYPE[]
	{
		GAME.eITEMMALL_TYPE.RECOMMENED,
		GAME.eITEMMALL_TYPE.PERIOD_ITEM,
		GAME.eITEMMALL_TYPE.HERO,
		GAME.eITEMMALL_TYPE.HEART,
		GAME.eITEMMALL_TYPE.GOLD,
		GAME.eITEMMALL_TYPE.ITEMBOX,
		GAME.eITEMMALL_TYPE.PROTECT_ITEM,
		GAME.eITEMMALL_TYPE.EXP_BOOSTER,
		GAME.eITEMMALL_TYPE.MYTH_ELIXIR
	};

	private GAME.eITEMMALL_TYPE m_ShowType;

	private ItemMallDlg.eMODE m_ShowMode;

	private bool m_bShowDirect;

	private int m_UpdateCount;

	private readonly Dictionary<byte, List<BoxGachaRewardInfo>> m_BoxGachaRewardInfo = new Dictionary<byte, List<BoxGachaRewardInfo>>();

	private readonly List<BOXGACHAWIN_INFO> m_BoxGachaWinList = new List<BOXGACHAWIN_INFO>();

	private NowBoxGachaInfo m_NowBoxGachaInfo;

	private NewListBox m_nlbItemMall;

	private Toolbar m_tbTab;

	private bool m_bShowBanner;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Shop/DLG_ItemMall", G_ID.ITEMMALL_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbItemMall = base.GetControl("NLB_ItemMall") as NewListBox;
		this.m_tbTab = base.GetControl("ToolBar_Tap") as Toolbar;
		ItemMallDlg_TapName tapName = new ItemMallDlg_TapName();
		for (int i = 0; i < this.m_tbTab.Count; i++)
		{
			this.m_tbTab.Control_Tab[i].Text = tapName.GetTapName(ItemMallDlg.TAB_TYPES[i]);
			this.m_tbTab.Control_Tab[i].ButtonClick = new EZValueChangedDelegate(this.OnClickTab);
		}
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
		this.m_bShowBanner = true;
	}

	public override void Show()
	{
		base.Show();
		this.SetShowData();
		if (this.m_bShowBanner)
		{
			this.m_bShowBanner = false;
			List<ITEMMALL_BANNER> banners = NrTSingleton<ItemMallPoPupShopManager>.Instance.GetItemMallBannerData();
			if (banners.Count > 0)
			{
				PoPupShop_Banner_DLG bannerDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.POPUPSHOP_BANNER_TODAYBUY_DLG) as PoPupShop_Banner_DLG;
				if (bannerDlg != null)
				{
					bannerDlg.SetItemMallBannerData(banners);
				}
			}
		}
	}

	public GAME.eITEMMALL_TYPE ShowType
	{
		get
		{
			return this.m_ShowType;
		}
	}

	public ItemMallDlg.eMODE ShowMode
	{
		get
		{
			return this.m_ShowMode;
		}
	}

	/// <summary>How often the shown goods were refreshed (UpdateForm / SetShowData).</summary>
	public int UpdateCount
	{
		get
		{
			return this.m_UpdateCount;
		}
	}

	/// <summary>
	/// Shows the products of a type; the server is asked what is on sale when none of them is. The
	/// box page asks for the magic box instead, which opens once its state arrives.
	/// </summary>
	public void SetShowType(GAME.eITEMMALL_TYPE showType)
	{
		this.m_ShowType = showType;
		this.m_tbTab.SetSelectTabIndex(Array.IndexOf(ItemMallDlg.TAB_TYPES, showType));
		if (showType == GAME.eITEMMALL_TYPE.ITEMMALL_TYPE_BOX)
		{
			NrTSingleton<GachaManager>.Instance.OpenGacha();
			NrTSingleton<GachaManager>.Instance.SendGachaInfoToServer();
		}
		else if (NrTSingleton<ItemMallItemManager>.Instance.GetSaleItems((int)showType).Count == 0)
		{
			NrTSingleton<ItemMallItemManager>.Instance.Send_GS_ITEMMALL_INFO_REQ(showType, false);
		}
		this.SetShowData();
	}

	private void OnClickTab(IUIObject obj)
	{
		UIPanelTab tab = obj as UIPanelTab;
		if (tab != null)
		{
			this.SetShowType(ItemMallDlg.TAB_TYPES[tab.index]);
		}
	}

	public void SetShowMode(ItemMallDlg.eMODE showMode, bool bShowDirect)
	{
		this.m_ShowMode = showMode;
		this.m_bShowDirect = bShowDirect;
	}

	/// <summary>
	/// Refreshes the goods of the open mall (buy limits, VIP state, server time changed).
	/// </summary>
	public static void UpdateForm()
	{
		ItemMallDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEMMALL_DLG) as ItemMallDlg;
		if (dlg != null)
		{
			dlg.SetShowData();
		}
	}

	public void SetShowData()
	{
		this.m_UpdateCount++;
		if (this.m_nlbItemMall == null)
		{
			return;
		}
		this.m_nlbItemMall.Clear();
		foreach (ITEM_MALL_ITEM kItem in NrTSingleton<ItemMallItemManager>.Instance.GetSaleItems((int)this.m_ShowType))
		{
			NewListItem item = new NewListItem(this.m_nlbItemMall.ColumnNum, true, string.Empty);
			item.SetListItemData(0, NrTSingleton<NrTextMgr>.Instance.GetTextFromItem(kItem.m_strTextKey) + " x" + kItem.m_nItemNum);
			item.SetListItemData(1, ItemMallItemManager.GetCashPrice(kItem));
			item.SetListItemData(2, NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary(ItemMallItemManager.GetCashTextureName((GAME.eITEMMALL_MONEY_TYPE)kItem.m_nMoneyType)));
			item.SetListItemData(3, string.Empty, kItem, new EZValueChangedDelegate(this.OnClickBuy), null);
			item.Data = kItem;
			this.m_nlbItemMall.Add(item);
		}
		this.m_nlbItemMall.RepositionItems();
	}

	/// <summary>
	/// A product's buy button: the user confirms, as for every mall purchase.
	/// </summary>
	private void OnClickBuy(IUIObject obj)
	{
		ITEM_MALL_ITEM kItem = obj.Data as ITEM_MALL_ITEM;
		ItemMallItemManager kManager = NrTSingleton<ItemMallItemManager>.Instance;
		if (kItem == null || kManager.Trading || !kManager.IsBuyCountLimit(kItem) || !kManager.CanBuyItemByHeartsOrGold_Notify(kItem))
		{
			return;
		}
		string strName = string.Empty;
		NrCharUser kMyChar = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
		if (kMyChar != null && kMyChar.GetPersonInfo() != null)
		{
			strName = kMyChar.GetPersonInfo().GetCharName();
		}
		string strText = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("78"), "charname", strName, "targetname", NrTSingleton<NrTextMgr>.Instance.GetTextFromItem(kItem.m_strTextKey));
		MsgBoxUI msgBox = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		if (msgBox != null)
		{
			kManager.CheckMsgBox = msgBox;
			msgBox.SetMsg(new YesDelegate(this.MsgBoxOKEvent_Buy), kItem, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("845"), strText, eMsgType.OK_CANCEL);
		}
	}

	/// <summary>
	/// The purchase goes to the server's check (GS_ITEMMALL_CHECK_CAN_TRADE_REQ), whose answer pays
	/// and buys it; a product no longer on sale is refused.
	/// </summary>
	private void MsgBoxOKEvent_Buy(object obj)
	{
		ITEM_MALL_ITEM kItem = obj as ITEM_MALL_ITEM;
		ItemMallItemManager kManager = NrTSingleton<ItemMallItemManager>.Instance;
		if (!NrTSingleton<ContentsLimitManager>.Instance.IsShopProduct(kItem.m_Idx) || !BaseNet_Game.GetInstance().IsSocketConnected() || !kManager.BuyItem(kItem.m_Idx))
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("658"));
			return;
		}
		kManager.SetTradeItem(kItem, ItemMallItemManager.eItemMall_SellType.ITEMMALL);
		kManager.SetLastItemMallType((GAME.eITEMMALL_MONEY_TYPE)kItem.m_nMoneyType);
		GS_ITEMMALL_CHECK_CAN_TRADE_REQ kReq = new GS_ITEMMALL_CHECK_CAN_TRADE_REQ();
		kReq.MallIndex = kItem.m_Idx;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ITEMMALL_CHECK_CAN_TRADE_REQ, kReq);
	}

	/// <summary>
	/// A new box started or the boxes were refilled: the old rewards and wins are dropped until
	/// the server sends the new ones.
	/// </summary>
	public void RefreshBoxGachaData()
	{
		this.m_BoxGachaRewardInfo.Clear();
		this.m_BoxGachaWinList.Clear();
	}

	public void AddBoxGachaInfo(byte boxGachaIndex, BoxGachaRewardInfo rewardInfo)
	{
		List<BoxGachaRewardInfo> list;
		if (!this.m_BoxGachaRewardInfo.TryGetValue(boxGachaIndex, out list))
		{
			list = new List<BoxGachaRewardInfo>();
			this.m_BoxGachaRewardInfo.Add(boxGachaIndex, list);
		}
		list.Add(rewardInfo);
	}

	public void AddBoxGachaWinInfo(BOXGACHAWIN_INFO winInfo)
	{
		this.m_BoxGachaWinList.Add(winInfo);
	}

	public Dictionary<byte, List<BoxGachaRewardInfo>> GetBoxGachaRewardInfo()
	{
		return this.m_BoxGachaRewardInfo;
	}

	public List<BOXGACHAWIN_INFO> GetBoxGachaWinList()
	{
		return this.m_BoxGachaWinList;
	}

	public NowBoxGachaInfo GetNowBoxGachaInfo()
	{
		return this.m_NowBoxGachaInfo;
	}

	/// <summary>
	/// The box being played; its total of draws is what BoxGachaInfo counts of its rewards, which
	/// came before in the same reply.
	/// </summary>
	public void SetNowBoxGachaInfo(byte gachaIndex, byte gachaState, int nowSelectNum, long gachaStartTime, int[] needItemUnique, int[] needItemNum, int readyTime, int refreshTime)
	{
		NowBoxGachaInfo info = new NowBoxGachaInfo();
		info.i8BoxGachaIndex = gachaIndex;
		info.eGachaState = (eGACHA_BOXGACHASTATE)gachaState;
		info.i32NowSelectNum = nowSelectNum;
		info.i64GachaStartTime = gachaStartTime;
		Array.Copy(needItemUnique, info.i32NeedItemUnique, NowBoxGachaInfo.MAX_NEED_ITEM);
		Array.Copy(needItemNum, info.i32NeedItemNum, NowBoxGachaInfo.MAX_NEED_ITEM);
		BoxGachaInfo boxGachaInfo = new BoxGachaInfo();
		List<BoxGachaRewardInfo> rewards;
		if (this.m_BoxGachaRewardInfo.TryGetValue(gachaIndex, out rewards))
		{
			rewards.ForEach(boxGachaInfo.AddGachaRewardInfo);
		}
		info.i32TotalSelectNum = boxGachaInfo.GetTotalGachaCount();
		info.i32ReadyTime = readyTime;
		info.i32RefreshTime = refreshTime;
		this.m_NowBoxGachaInfo = info;
		BoxGacha_DLG boxGachaDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BOXGACHA_DLG) as BoxGacha_DLG;
		if (boxGachaDlg == null)
		{
			NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BOXGACHA_DLG);
		}
		else
		{
			boxGachaDlg.UpdateGachaData();
		}
	}

	/// <summary>
	/// Someone drew from a box: the reward of that index is counted once more and the winner
	/// goes to the front of the win list.
	/// </summary>
	public void UpdateBoxGachaData(byte alertType, byte gachaIndex, int gachaCount, byte rewardIndex, string winnerName)
	{
		List<BoxGachaRewardInfo> list;
		if (this.m_BoxGachaRewardInfo.TryGetValue(gachaIndex, out list))
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i] != null && list[i].i8RewardIndex == rewardIndex)
				{
					list[i].i32GachaCount = gachaCount;
				}
			}
		}
		if (this.m_NowBoxGachaInfo != null && this.m_NowBoxGachaInfo.i8BoxGachaIndex == gachaIndex)
		{
			this.m_NowBoxGachaInfo.i32NowSelectNum++;
		}
		BOXGACHAWIN_INFO win = new BOXGACHAWIN_INFO();
		win.i8RewardIndex = rewardIndex;
		if (!string.IsNullOrEmpty(winnerName))
		{
			char[] name = winnerName.ToCharArray();
			Array.Copy(name, win.szCharName, Math.Min(name.Length, win.szCharName.Length));
		}
		this.m_BoxGachaWinList.Insert(0, win);
	}

	public override void OnClose()
	{
		base.OnClose();
		if (ItemMallDlg.CloseCallback != null)
		{
			ItemMallDlg.CloseCallback();
		}
	}
}

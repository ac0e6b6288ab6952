using System.Collections.Generic;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityForms;

/// <summary>
/// The guild hideout: the guild's name, hideout level and exp, fund, weekly contribution level,
/// today's guild coin and collections, the guild storage (its tab blinks when goods come in), the
/// storage log, the fund use history and the contribution rewards; from it the fund donation, the
/// storage hand-out and the collection reset open.
/// </summary>
public class Agit_MainDlg : Form
{
	private Label m_lbGuildName;

	private Label m_lbAgitLevel;

	private Label m_lbAgitExp;

	private Label m_lbGuildFund;

	private Label m_lbContributeLevel;

	private Label m_lbGuildCoin;

	private Label m_lbCollectCount;

	private DrawTexture m_dtInvenBlink;

	private NewListBox m_nlbInven;

	private NewListBox m_nlbInvenLog;

	private NewListBox m_nlbFundUse;

	private NewListBox m_nlbContributeReward;

	private NewGuildInventory m_kInven = new NewGuildInventory();

	private List<GS_NEWGUILD_ITEM_LOG_ACK_SUB> m_kInvenLog = new List<GS_NEWGUILD_ITEM_LOG_ACK_SUB>();

	private List<NEWGUILD_FUND_USE_INFO> m_kFundUseInfo = new List<NEWGUILD_FUND_USE_INFO>();

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewGuild/Agit/DLG_Agit_Main", G_ID.AGIT_MAIN_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbGuildName = base.GetControl("LB_GuildName") as Label;
		this.m_lbAgitLevel = base.GetControl("LB_AgitLevel") as Label;
		this.m_lbAgitExp = base.GetControl("LB_AgitExp") as Label;
		this.m_lbGuildFund = base.GetControl("LB_GuildFund") as Label;
		this.m_lbContributeLevel = base.GetControl("LB_ContributeLevel") as Label;
		this.m_lbGuildCoin = base.GetControl("LB_GuildCoin") as Label;
		this.m_lbCollectCount = base.GetControl("LB_CollectCount") as Label;
		this.m_dtInvenBlink = base.GetControl("DT_InvenBlink") as DrawTexture;
		this.m_nlbInven = base.GetControl("NLB_Inven") as NewListBox;
		this.m_nlbInvenLog = base.GetControl("NLB_InvenLog") as NewListBox;
		this.m_nlbFundUse = base.GetControl("NLB_FundUse") as NewListBox;
		this.m_nlbContributeReward = base.GetControl("NLB_ContributeReward") as NewListBox;
		(base.GetControl("BT_Inven") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickInven));
		(base.GetControl("BT_Fund") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickFund));
		(base.GetControl("BT_Give") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickGive));
		(base.GetControl("BT_CollectReset") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickCollectReset));
		(base.GetControl("BT_ContributeReward") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickContributeReward));
		this.m_dtInvenBlink.Visible = false;
		this.RefreshInfo();
		this.SetContributeRewardList();
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_NEWGUILD_FUND_USE_HISTORY_GET_REQ, new GS_NEWGUILD_FUND_USE_HISTORY_GET_REQ());
	}

	public NewGuildInventory GetInven()
	{
		return this.m_kInven;
	}

	public void RefreshInfo()
	{
		NewGuildManager kGuild = NrTSingleton<NewGuildManager>.Instance;
		this.m_lbGuildName.SetText(kGuild.GetGuildName());
		this.m_lbAgitLevel.SetText(kGuild.GetAgitLevel().ToString());
		this.m_lbAgitExp.SetText(kGuild.GetAgitExp().ToString());
		this.m_lbGuildFund.SetText(ANNUALIZED.Convert(kGuild.GetFund()));
		MEMBER_DAILYRESET_INFO kDaily = kGuild.GetMemberDailyResetInfo();
		this.m_lbGuildCoin.SetText((kDaily != null) ? kDaily.ui8GetTodayGuildCoin.ToString() : "0");
		this.m_lbCollectCount.SetText(NrTSingleton<AgitCollectionManager>.Instance.GetCollectionCount().ToString());
		this.SetContributeLevel();
	}

	/// <summary>
	/// The week's contribution level and the reward level taken of it.
	/// </summary>
	private void SetContributeLevel()
	{
		NewGuildManager kGuild = NrTSingleton<NewGuildManager>.Instance;
		this.m_lbContributeLevel.SetText(kGuild.GetWeeklyContributeLevel() + "/" + kGuild.GetWeeklyContributeRewardLevel());
	}

	/// <summary>
	/// Lists the guild storage, slot by slot.
	/// </summary>
	public void RefreshInven()
	{
		int nPosType = (int)eITEM_POSTYPE.POS_NEWGUILD;
		this.m_nlbInven.Clear();
		for (int i = 0; i < this.m_kInven.GetInventorySlotCount(nPosType); i++)
		{
			ITEM kItem = this.m_kInven.GetItem(nPosType, i);
			if (kItem == null || kItem.m_nItemUnique <= 0)
			{
				continue;
			}
			NewListItem item = new NewListItem(this.m_nlbInven.ColumnNum, true, string.Empty);
			item.SetListItemData(0, NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kItem.m_nItemUnique));
			item.SetListItemData(1, kItem.m_nItemNum.ToString());
			item.Data = kItem;
			this.m_nlbInven.Add(item);
		}
		this.m_nlbInven.RepositionItems();
	}

	public void Refresh_PosType(int nPosType, int nItemPos)
	{
		this.RefreshInven();
	}

	/// <summary>
	/// Goods came into the storage: its tab blinks until it is opened.
	/// </summary>
	public void SetBlinkValueStart(int nPosType)
	{
		this.m_dtInvenBlink.Visible = true;
	}

	public void ClearGuildInvenLog()
	{
		this.m_kInvenLog.Clear();
	}

	public void AddInvenLogData(GS_NEWGUILD_ITEM_LOG_ACK_SUB kLog)
	{
		this.m_kInvenLog.Add(kLog);
	}

	/// <summary>
	/// Draws the storage log, one row per entry: when, who, the item and its count.
	/// </summary>
	public void SetList()
	{
		this.m_nlbInvenLog.Clear();
		foreach (GS_NEWGUILD_ITEM_LOG_ACK_SUB kLog in this.m_kInvenLog)
		{
			NewListItem item = new NewListItem(this.m_nlbInvenLog.ColumnNum, true, string.Empty);
			item.SetListItemData(0, PublicMethod.GetDueDate(kLog.i64Time).ToString("yyyy-MM-dd HH:mm"));
			item.SetListItemData(1, TKString.NEWString(kLog.szCharName));
			item.SetListItemData(2, NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kLog.i32ItemUnique));
			item.SetListItemData(3, kLog.i32ItemNum.ToString());
			item.Data = kLog;
			this.m_nlbInvenLog.Add(item);
		}
		this.m_nlbInvenLog.RepositionItems();
	}

	public void ClearFundUseInfo()
	{
		this.m_kFundUseInfo.Clear();
	}

	public void AddFundUseInfo(NEWGUILD_FUND_USE_INFO kInfo)
	{
		this.m_kFundUseInfo.Add(kInfo);
	}

	/// <summary>
	/// Draws the fund use history, one row per entry: when, who and the fund used.
	/// </summary>
	public void RefreshInfoGold()
	{
		this.m_nlbFundUse.Clear();
		foreach (NEWGUILD_FUND_USE_INFO kInfo in this.m_kFundUseInfo)
		{
			NewListItem item = new NewListItem(this.m_nlbFundUse.ColumnNum, true, string.Empty);
			item.SetListItemData(0, PublicMethod.GetDueDate(kInfo.i64Time).ToString("yyyy-MM-dd HH:mm"));
			item.SetListItemData(1, TKString.NEWString(kInfo.szCharName));
			item.SetListItemData(2, ANNUALIZED.Convert(kInfo.i64UseFund));
			item.Data = kInfo;
			this.m_nlbFundUse.Add(item);
		}
		this.m_nlbFundUse.RepositionItems();
	}

	/// <summary>
	/// Lists the contribution steps of the contribution table: the value to reach and the guild
	/// exp it gives.
	/// </summary>
	public void SetContributeRewardList()
	{
		this.m_nlbContributeReward.Clear();
		foreach (NEWGUILD_CONTRIBUTE_DATA kData in NrTSingleton<NewGuildManager>.Instance.GetContributeData())
		{
			NewListItem item = new NewListItem(this.m_nlbContributeReward.ColumnNum, true, string.Empty);
			item.SetListItemData(0, kData.i32ContributeType.ToString());
			item.SetListItemData(1, kData.i64ContributeValue.ToString());
			item.SetListItemData(2, kData.i64GuildExp.ToString());
			this.m_nlbContributeReward.Add(item);
		}
		this.m_nlbContributeReward.RepositionItems();
		this.SetContributeLevel();
	}

	/// <summary>
	/// The storage tab: the storage and its log are asked for.
	/// </summary>
	private void OnClickInven(IUIObject obj)
	{
		this.m_dtInvenBlink.Visible = false;
		this.RefreshInven();
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_NEWGUILD_INVEN_OPEN_REQ, new GS_NEWGUILD_INVEN_OPEN_REQ());
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_NEWGUILD_ITEM_LOG_REQ, new GS_NEWGUILD_ITEM_LOG_REQ());
	}

	/// <summary>
	/// Takes the reward of the contribution level the guild reached this week.
	/// </summary>
	private void OnClickContributeReward(IUIObject obj)
	{
		GS_NEWGUILD_GUILD_CONTRIBUTE_REWARD_REQ kReq = new GS_NEWGUILD_GUILD_CONTRIBUTE_REWARD_REQ();
		kReq.i8ContributeRewardLevel = (byte)NrTSingleton<NewGuildManager>.Instance.GetWeeklyContributeLevel();
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_NEWGUILD_GUILD_CONTRIBUTE_REWARD_REQ, kReq);
	}

	private void OnClickFund(IUIObject obj)
	{
		NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.NEWGUILD_FUND_DLG);
	}

	private void OnClickGive(IUIObject obj)
	{
		NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.NEWGUILD_INVENTORY_GIVE);
	}

	private void OnClickCollectReset(IUIObject obj)
	{
		NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.NEWGUILD_AGIT_COLLECT_RESET_BOX_DLG);
	}
}

using System;
using System.Collections.Generic;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The item mall. Its shop pages are drawn from the mall tables; this window keeps what its
/// callers give it: the shown tab and mode, and the box gacha state that the box gacha window
/// reads (rewards per box, the win list, the current box).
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

	private GAME.eITEMMALL_TYPE m_ShowType;

	private ItemMallDlg.eMODE m_ShowMode;

	private bool m_bShowDirect;

	private int m_UpdateCount;

	private readonly Dictionary<byte, List<BoxGachaRewardInfo>> m_BoxGachaRewardInfo = new Dictionary<byte, List<BoxGachaRewardInfo>>();

	private readonly List<BOXGACHAWIN_INFO> m_BoxGachaWinList = new List<BOXGACHAWIN_INFO>();

	private NowBoxGachaInfo m_NowBoxGachaInfo;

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

	public void SetShowType(GAME.eITEMMALL_TYPE showType)
	{
		this.m_ShowType = showType;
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

	public void SetNowBoxGachaInfo(byte gachaIndex, byte gachaState, int nowSelectNum, long gachaStartTime, int needItemUnique, int needItemNum, int readyTime, int refreshTime)
	{
		NowBoxGachaInfo info = new NowBoxGachaInfo();
		info.i8BoxGachaIndex = gachaIndex;
		info.eGachaState = (eGACHA_BOXGACHASTATE)gachaState;
		info.i32NowSelectNum = nowSelectNum;
		info.i64GachaStartTime = gachaStartTime;
		info.i32NeedItemUnique[0] = needItemUnique;
		info.i32NeedItemNum[0] = needItemNum;
		info.i32ReadyTime = readyTime;
		info.i32RefreshTime = refreshTime;
		this.m_NowBoxGachaInfo = info;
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

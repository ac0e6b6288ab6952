using System;
using UnityForms;

/// <summary>
/// The week's daily dungeons, one row per weekday; a row opens that day's dungeon window.
/// </summary>
public class DailyDungeon_Select_Dlg : Form
{
	private NewListBox m_nlbDay;

	private Label m_lbResetCount;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "DailyDungeon/DLG_DailyDungeon_Select", G_ID.DAILYDUNGEON_SELECT_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbDay = (base.GetControl("NLB_Day") as NewListBox);
		this.m_lbResetCount = (base.GetControl("LB_ResetCount") as Label);
		base.SetScreenCenter();
	}

	/// <summary>
	/// Rows of the days the server sent: weekday, difficulty, cleared, reward waiting, resets used.
	/// </summary>
	public void SetData()
	{
		this.m_nlbDay.Clear();
		for (int i = 0; i < (int)DAILY_DUNGEON_LIST.LIST_SIZE; i++)
		{
			DAILYDUNGEON_INFO kInfo = NrTSingleton<DailyDungeonManager>.Instance.GetDailyDungeonInfo(i);
			if (kInfo == null)
			{
				continue;
			}
			NewListItem item = new NewListItem(5, true, string.Empty, new EZValueChangedDelegate(this.OnClickDay));
			item.Data = i;
			item.SetListItemData(0, ((DayOfWeek)i).ToString());
			item.SetListItemData(1, kInfo.m_i8Diff.ToString());
			item.SetListItemData(2, (kInfo.m_i32IsClear != 0) ? 1 : 0);
			item.SetListItemData(3, (kInfo.m_i8IsReward == 1) ? 1 : 0);
			item.SetListItemData(4, kInfo.m_i32ResetCount.ToString());
			this.m_nlbDay.Add(item);
		}
		this.m_nlbDay.RepositionItems();
		this.RefreashResetCount();
	}

	/// <summary>
	/// Resets used on the day the daily dungeon manager shows.
	/// </summary>
	public void RefreashResetCount()
	{
		this.m_lbResetCount.Text = NrTSingleton<DailyDungeonManager>.Instance.GetResetCount().ToString();
	}

	private void OnClickDay(IUIObject obj)
	{
		int i32Day = (int)((UIListItemContainer)obj).Data;
		NrTSingleton<DailyDungeonManager>.Instance.SetDayOfWeek((sbyte)i32Day);
		DailyDungeon_Main_Dlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.DAILY_DUNGEON_MAIN_DLG) as DailyDungeon_Main_Dlg;
		if (kDlg != null)
		{
			kDlg.SetBG();
			kDlg.SetBasicData((sbyte)NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.GetEventWeek(), false);
		}
		this.RefreashResetCount();
	}
}

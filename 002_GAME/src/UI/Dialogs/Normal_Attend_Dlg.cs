using System.Collections;
using UnityForms;

/// <summary>
/// The daily attendance window: today's reward and, for the consecutive kind, the days attended in a
/// row and whether their reward waits.
/// </summary>
public class Normal_Attend_Dlg : Form
{
	private const int LAYER_CONSECUTIVE = 1;

	private Label m_lbReward;

	private Label m_lbConsecutiveCount;

	private Label m_lbConsecutiveReward;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Event/DLG_Normal_Attend", G_ID.NORMAL_ATTEND_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbReward = (base.GetControl("LB_Reward") as Label);
		this.m_lbConsecutiveCount = (base.GetControl("LB_ConsecutiveCount") as Label);
		this.m_lbConsecutiveReward = (base.GetControl("LB_ConsecutiveReward") as Label);
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}

	/// <summary>
	/// The kind of attendance (1: normal, 3: consecutive); only the consecutive kind shows its part.
	/// </summary>
	public void InitData(int nAttendType)
	{
		base.SetShowLayer(LAYER_CONSECUTIVE, nAttendType == 3);
		this.InitSet();
	}

	public void InitSet()
	{
		this.m_lbReward.Text = string.Empty;
		this.Init_Consecutively_Attend();
	}

	public void Init_Consecutively_Attend()
	{
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		this.m_lbConsecutiveCount.Text = string.Format("{0}/{1}", kMyCharInfo.ConsecutivelyattendanceCurrentNum, kMyCharInfo.ConsecutivelyattendanceTotalNum);
		this.m_lbConsecutiveReward.Visible = (base.IsShowLayer(LAYER_CONSECUTIVE) && kMyCharInfo.ConsecutivelyattendanceReward);
	}

	public void SetitemToolTip(int nGroup, short sIndex)
	{
		this.m_lbReward.Text = Normal_Attend_Dlg.GetRewardText(nGroup, sIndex);
	}

	/// <summary>
	/// The reward of an attendance day: the sIndex-th row (from 1) of its item box group, as "name xN".
	/// </summary>
	public static string GetRewardText(int nGroup, short sIndex)
	{
		ICollection kRows = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<ITEM_BOX_GROUP_DATA>();
		int nIndex = 0;
		if (kRows != null)
		{
			foreach (ITEM_BOX_GROUP_DATA kData in kRows)
			{
				if (kData.m_nGroupUnique == nGroup && ++nIndex == sIndex)
				{
					return string.Format("{0} x{1}", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kData.m_nItemUnique), kData.m_nItemNum);
				}
			}
		}
		return string.Empty;
	}
}

using System.Collections;
using UnityForms;

/// <summary>
/// Shown when a supporter was added: the support counts that the supporter reward table rewards,
/// one row each.
/// </summary>
public class SupporterSubDlg : Form
{
	private NewListBox m_nlbReward;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Community/DLG_SupporterSub", G_ID.SUPPORTER_HIRE, false);
		base.SetScreenCenter();
	}

	public override void SetComponent()
	{
		this.m_nlbReward = base.GetControl("NLB_Reward") as NewListBox;
	}

	/// <summary>
	/// The reply carries nothing to show; the rewards come from the supporter reward table.
	/// </summary>
	public void SetSUPPORTER_ADD_ACK(PROTOCOL.WORLD.WS_SUPPORTER_ADD_ACK ack)
	{
		this.m_nlbReward.Clear();
		ICollection rewards = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<SUPPORTER_REWARD>();
		if (rewards != null)
		{
			foreach (SUPPORTER_REWARD reward in rewards)
			{
				NewListItem item = new NewListItem(this.m_nlbReward.ColumnNum, true);
				item.SetListItemData(0, reward.i32SupportCount.ToString());
				this.m_nlbReward.Add(item);
			}
		}
		this.m_nlbReward.RepositionItems();
	}
}

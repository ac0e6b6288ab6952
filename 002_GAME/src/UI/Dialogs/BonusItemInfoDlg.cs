using System;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The exploration treasure box: OK asks the server to open it, then the rewards it gave are listed.
/// </summary>
public class BonusItemInfoDlg : Form
{
	private const int MAX_REWARD = 3;

	private Button m_btOk;

	private NewListBox m_nlbReward;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewExploration/DLG_BonusItemInfo", G_ID.BONUSITEM_INFO_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_btOk = (base.GetControl("BT_OK") as Button);
		this.m_btOk.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickOk));
		this.m_nlbReward = (base.GetControl("NLB_Reward") as NewListBox);
		base.SetScreenCenter();
	}

	/// <summary>
	/// The button stays off until the answer comes; a failed answer turns it on again.
	/// </summary>
	private void OnClickOk(IUIObject obj)
	{
		this.SetOkButtonEnable(false);
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWEXPLORATION_TREASURE_REQ, new GS_NEWEXPLORATION_TREASURE_REQ());
	}

	public void SetOkButtonEnable(bool bEnable)
	{
		this.m_btOk.SetEnabled(bEnable);
	}

	/// <summary>
	/// Lists the rewards of the opened box; the effect takes no frames, so its end callback runs at
	/// once. OK then closes the window.
	/// </summary>
	public void ActiveRewardEffect(Action<object> endCallback, GS_NEWEXPLORATION_TREASURE_ACK kAck)
	{
		this.m_nlbReward.Clear();
		for (int i = 0; i < MAX_REWARD; i++)
		{
			if (kAck.i32ItemUnique[i] <= 0 || kAck.i32ItemNum[i] <= 0)
			{
				continue;
			}
			NewListItem item = new NewListItem(2, true, string.Empty);
			item.SetListItemData(0, NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kAck.i32ItemUnique[i]));
			item.SetListItemData(1, kAck.i32ItemNum[i].ToString());
			this.m_nlbReward.Add(item);
		}
		this.m_nlbReward.RepositionItems();
		this.m_btOk.SetValueChangedDelegate(new EZValueChangedDelegate(this.CloseForm));
		this.SetOkButtonEnable(true);
		if (endCallback != null)
		{
			endCallback(kAck);
		}
	}
}

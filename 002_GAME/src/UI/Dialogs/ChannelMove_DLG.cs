/*
 * Fills a four-column list box from the server's channel array. Each row keeps the channel ID as
 * its data and shows the ID, name, state and user count.
 */
using PROTOCOL;
using UnityForms;

/// <summary>
/// The list of the world's channels with their state and number of users.
/// </summary>
public class ChannelMove_DLG : Form
{
	private NewListBox m_nlbChannel;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "System/DLG_ChannelMove", G_ID.CHANNEL_MOVE, false);
	}

	public override void SetComponent()
	{
		this.m_nlbChannel = (base.GetControl("NLB_Channel") as NewListBox);
		base.SetScreenCenter();
	}

	public void SetChannelInfo(CHANNEL_STATE_INFO[] arrChannel, int nCount)
	{
		this.m_nlbChannel.Clear();
		// nCount, not the array's length, bounds the loop; zero leaves the list cleared and empty.
		for (int i = 0; i < nCount; i++)
		{
			NewListItem item = new NewListItem(4, true, string.Empty);
			item.Data = arrChannel[i].ChannelID;
			item.SetListItemData(0, arrChannel[i].ChannelID.ToString());
			item.SetListItemData(1, TKString.NEWString(arrChannel[i].ChannelName));
			item.SetListItemData(2, arrChannel[i].State.ToString());
			item.SetListItemData(3, arrChannel[i].UserCount.ToString());
			this.m_nlbChannel.Add(item);
		}
		this.m_nlbChannel.RepositionItems();
	}
}

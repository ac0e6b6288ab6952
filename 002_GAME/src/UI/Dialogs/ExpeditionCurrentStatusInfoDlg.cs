using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The progress of the player's expeditions, one row per expedition the server reports.
/// </summary>
public class ExpeditionCurrentStatusInfoDlg : Form
{
	private NewListBox m_nlbStatus;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Expedition/DLG_ExpeditionCurrentStatusInfo", G_ID.EXPEDITION_CURRENT_STATS_INFO, false);
	}

	public override void SetComponent()
	{
		this.m_nlbStatus = (base.GetControl("NLB_Status") as NewListBox);
		base.SetScreenCenter();
	}

	public void AddInfo(EXPEDITION_CURRENT_STATE_INFO[] arrInfo)
	{
		this.m_nlbStatus.Clear();
		for (int i = 0; i < arrInfo.Length; i++)
		{
			NewListItem item = new NewListItem(1, true, string.Empty);
			item.Data = arrInfo[i];
			item.SetListItemData(0, (i + 1).ToString());
			this.m_nlbStatus.Add(item);
		}
		this.m_nlbStatus.RepositionItems();
	}

	/// <summary>
	/// Asks the server for the progress again; the answer refills the list through AddInfo.
	/// </summary>
	public void RefreshList()
	{
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_EXPEDITION_CURRENTSTATUS_INFO_GET_REQ, new GS_EXPEDITION_CURRENTSTATUS_INFO_GET_REQ());
	}
}

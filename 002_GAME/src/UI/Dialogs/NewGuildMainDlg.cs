using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The guild's battles window: the guilds that declared war (and on whom), the declare / cancel
/// button that fits whether the guild has a declare-war target (war is declared on the guild picked
/// in the list), and the way to the kings war map.
/// </summary>
public class NewGuildMainDlg : Form
{
	private NewListBox m_nlbDeclareWar;

	private Label m_lbDeclareWarCount;

	private Button m_btDeclareWar;

	private Button m_btDeclareWarCancel;

	private bool m_bIsDeclareWarTarget;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewGuild/DLG_NewGuild_Main", G_ID.GUILD_BG_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbDeclareWar = (base.GetControl("NLB_DeclareWar") as NewListBox);
		this.m_lbDeclareWarCount = (base.GetControl("LB_DeclareWarCount") as Label);
		this.m_btDeclareWar = (base.GetControl("BT_DeclareWar") as Button);
		this.m_btDeclareWarCancel = (base.GetControl("BT_DeclareWarCancel") as Button);
		this.m_btDeclareWar.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickDeclareWar));
		this.m_btDeclareWarCancel.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickDeclareWarCancel));
		this.SetButton();
	}

	public void SetIsDeclareWarTarget(bool bIsDeclareWarTarget)
	{
		this.m_bIsDeclareWarTarget = bIsDeclareWarTarget;
	}

	/// <summary>
	/// With a target set only the cancel button shows, otherwise only the declare button.
	/// </summary>
	public void SetButton()
	{
		this.m_btDeclareWar.Visible = !this.m_bIsDeclareWarTarget;
		this.m_btDeclareWarCancel.Visible = this.m_bIsDeclareWarTarget;
	}

	public void Send_GS_DECLAREWAR_LIST_REQ()
	{
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_DECLAREWAR_LIST_REQ, new GS_DECLAREWAR_LIST_REQ());
	}

	private void OnClickDeclareWar(IUIObject obj)
	{
		UIListItemContainer item = this.m_nlbDeclareWar.SelectedItem;
		if (item == null)
		{
			return;
		}
		GS_DECLAREWAR_SET_TARGET_REQ kReq = new GS_DECLAREWAR_SET_TARGET_REQ();
		TKString.StringChar((string)item.Data, ref kReq.strEnemyGuildName);
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_DECLAREWAR_SET_TARGET_REQ, kReq);
	}

	private void OnClickDeclareWarCancel(IUIObject obj)
	{
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_DECLAREWAR_CANCEL_REQ, new GS_DECLAREWAR_CANCEL_REQ());
	}

	public void ClearDeclareWarList()
	{
		this.m_nlbDeclareWar.Clear();
	}

	public void SetDeclareWarInfo(string strGuildName, string strTargetGuildName)
	{
		NewListItem item = new NewListItem(2, true, string.Empty);
		item.SetListItemData(0, strGuildName);
		item.SetListItemData(1, strTargetGuildName);
		item.Data = strGuildName;
		this.m_nlbDeclareWar.Add(item);
	}

	public void SetDeclareWarInfoEnd()
	{
		this.m_nlbDeclareWar.RepositionItems();
		this.m_lbDeclareWarCount.Text = this.m_nlbDeclareWar.Count.ToString();
	}
}

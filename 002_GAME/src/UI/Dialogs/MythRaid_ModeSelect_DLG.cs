using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The myth raid's mode choice, with the raid the server has open (asked for when the window
/// opens); a mode's button asks to enter that mode's lobby.
/// </summary>
public class MythRaid_ModeSelect_DLG : Form
{
	private Label m_lbOpenType;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "MythRaid/DLG_MythRaid_ModeSelect", G_ID.MYTHRAID_MODESELETE_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbOpenType = base.GetControl("LB_OpenType") as Label;
		this.SetModeButton("BT_Normal", eMYTHRAID_DIFFICULTY.eMYTHRAID_DIFFICULTY_NORMAL, "3243");
		this.SetModeButton("BT_Hero", eMYTHRAID_DIFFICULTY.eMYTHRAID_DIFFICULTY_HERO, "5235");
		this.SetModeButton("BT_Nightmare", eMYTHRAID_DIFFICULTY.eMYTHRAID_DIFFICULTY_NIGHTMARE, "3245");
		this.SetModeButton("BT_Demigod", eMYTHRAID_DIFFICULTY.eMYTHRAID_DIFFICULTY_DEMIGOD, "5236");
		base.SetScreenCenter();
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MYTHRAID_OPENINFO_GET_REQ, new GS_MYTHRAID_OPENINFO_GET_REQ());
	}

	private void SetModeButton(string strName, eMYTHRAID_DIFFICULTY eDifficulty, string strTextKey)
	{
		Button kButton = base.GetControl(strName) as Button;
		kButton.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(strTextKey);
		kButton.Data = eDifficulty;
		kButton.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickMode));
	}

	/// <summary>The open raid, named by its boss (the raid table's row of that type).</summary>
	public void SetOpenInfo(int nRaidOpenType)
	{
		MYTHRAIDINFO_DATA kRaid = NrTSingleton<NrBaseTableManager>.Instance.GetResource<MYTHRAIDINFO_DATA>(nRaidOpenType.ToString());
		this.m_lbOpenType.SetText((kRaid == null) ? string.Empty : NrTSingleton<NrCharKindInfoManager>.Instance.GetName(kRaid.strBossCharCode));
	}

	private void OnClickMode(IUIObject obj)
	{
		GS_MYTHRAID_GOLOBBY_REQ kReq = new GS_MYTHRAID_GOLOBBY_REQ();
		kReq.enumDifficulty = (int)(eMYTHRAID_DIFFICULTY)obj.Data;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MYTHRAID_GOLOBBY_REQ, kReq);
	}
}

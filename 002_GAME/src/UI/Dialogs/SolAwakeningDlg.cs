/*
 * Keeps the awakening window in step with server answers. The info answer fills the try list and
 * the label showing its count. The stat answer is kept and its values shown, and the reset answer
 * is kept and clears that text. SetComponent must run before any of these, since every control
 * field stays null until it binds them.
 */
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// Soldier awakening: pick a soldier, roll and keep its awakening stats, reset them with an item.
/// </summary>
public class SolAwakeningDlg : Form
{
	protected Button m_btStatSelect;

	protected Button m_btStatCalc;

	protected Button m_btAwakeningReset;

	protected Button m_btSol_1;

	protected Button m_btSol_2;

	protected DrawTexture m_dtInvenSlotBG;

	protected DrawTexture m_dtRingSlot;

	protected Label m_lbCurRingSlot;

	protected Label m_lbStatRingSlot;

	protected Label m_lbStat;

	protected List<AWAKENING_TRY_INFO> m_AwakeningTryList = new List<AWAKENING_TRY_INFO>();


	protected GS_SOLAWAKENING_STAT_ACK m_kLastStat;

	protected GS_SOLAWAKENING_RESET_ACK m_kLastReset;

	public override void InitializeComponent()
	{
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref this.m_Form, "Soldier/DLG_SolAwakening", G_ID.SOLAWAKENING_DLG);
	}

	public override void SetComponent()
	{
		this.m_btStatSelect = base.GetControl("BT_StatSelect") as Button;
		this.m_btStatCalc = base.GetControl("BT_StatCalc") as Button;
		this.m_btAwakeningReset = base.GetControl("BT_AwakeningReset") as Button;
		this.m_btSol_1 = base.GetControl("BT_Sol_1") as Button;
		this.m_btSol_2 = base.GetControl("BT_Sol_2") as Button;
		this.m_dtInvenSlotBG = base.GetControl("DT_InvenSlotBG") as DrawTexture;
		this.m_dtRingSlot = base.GetControl("DT_RingSlot") as DrawTexture;
		this.m_lbCurRingSlot = base.GetControl("LB_CurRingSlot") as Label;
		this.m_lbStatRingSlot = base.GetControl("LB_StatRingSlot") as Label;
		this.m_lbStat = base.GetControl("LB_Stat") as Label;
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}

	/// <summary>
	/// Sets the same flag on all five buttons at once; SetAwakening calls it with true.
	/// </summary>
	public virtual void SetControlEnable(bool bEnable)
	{
		this.m_btStatSelect.controlIsEnabled = bEnable;
		this.m_btStatCalc.controlIsEnabled = bEnable;
		this.m_btAwakeningReset.controlIsEnabled = bEnable;
		this.m_btSol_1.controlIsEnabled = bEnable;
		this.m_btSol_2.controlIsEnabled = bEnable;
	}

	/// <summary>
	/// Clears the list first so records from an earlier answer do not remain, then reads exactly
	/// i32TryInfoCount records from the deserializer in sequence. With a count of 0 the list stays
	/// empty and the label shows 0.
	/// </summary>
	public void SetAwakeningInfo(GS_SOLAWAKENING_INFO_ACK packet, NkDeserializePacket kDeserializePacket)
	{
		this.m_AwakeningTryList.Clear();
		for (int i = 0; i < packet.i32TryInfoCount; i++)
		{
			this.m_AwakeningTryList.Add(kDeserializePacket.GetPacket<AWAKENING_TRY_INFO>());
		}
		this.UpdateSelelctSoldier();
	}

	public void SetAwakening()
	{
		this.SetControlEnable(true);
	}

	public void UpdateSelelctSoldier()
	{
		this.m_lbStatRingSlot.Text = this.m_AwakeningTryList.Count.ToString();
	}

	public void SetAwakeningStat(GS_SOLAWAKENING_STAT_ACK ack)
	{
		this.m_kLastStat = ack;
		// Joins the stat values with single spaces: for example {3, 5, 0} becomes "3 5 0", and an
		// empty array gives an empty string.
		this.m_lbStat.Text = string.Join(" ", System.Array.ConvertAll(ack.i32AwakeningStat, (int v) => v.ToString()));
	}

	public void SetAwakeningReset(GS_SOLAWAKENING_RESET_ACK ack)
	{
		this.m_kLastReset = ack;
		this.m_lbStat.Text = string.Empty;
	}
}

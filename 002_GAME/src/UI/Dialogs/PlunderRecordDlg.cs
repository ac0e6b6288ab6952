using PROTOCOL;
using System.Collections.Generic;
using UnityForms;

/// <summary>
/// Battle records: plunder battles (attacker, defender, money, result) or infinite battle records.
/// </summary>
public class PlunderRecordDlg : Form
{
	private NewListBox m_nlbRecord;

	private List<INFIBATTLE_RECORDINFO> m_InfiBattleRecordInfo = new List<INFIBATTLE_RECORDINFO>();

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Plunder/DLG_PlunderRecord", G_ID.PLUNDERRECORD_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbRecord = (base.GetControl("NLB_Record") as NewListBox);
		base.SetScreenCenter();
	}

	/// <summary>
	/// A plunder record becomes a row at once; byWinType is 16/17 for a win and 18 for a loss.
	/// </summary>
	public void AddPlunderRecordInfo(PLUNDER_RECORDINFO kRecord)
	{
		NewListItem item = new NewListItem(4, true, string.Empty);
		item.SetListItemData(0, TKString.NEWString(kRecord.szAttackCharName));
		item.SetListItemData(1, TKString.NEWString(kRecord.szDefenceCharName));
		item.SetListItemData(2, kRecord.i64PlunderMoney.ToString());
		item.SetListItemData(3, kRecord.byWinType.ToString());
		this.m_nlbRecord.Add(item);
		this.m_nlbRecord.RepositionItems();
	}

	public void AddInfiBattleRecordInfo(INFIBATTLE_RECORDINFO kRecord)
	{
		this.m_InfiBattleRecordInfo.Add(kRecord);
	}

	/// <summary>
	/// Shows the infinite battle records received since the last call.
	/// </summary>
	public void SetInfiBattleInfo()
	{
		this.m_nlbRecord.Clear();
		foreach (INFIBATTLE_RECORDINFO kRecord in this.m_InfiBattleRecordInfo)
		{
			NewListItem item = new NewListItem(1, true, string.Empty);
			item.SetListItemData(0, kRecord.i64InfinityBattleRecordID.ToString());
			this.m_nlbRecord.Add(item);
		}
		this.m_nlbRecord.RepositionItems();
		this.m_InfiBattleRecordInfo.Clear();
	}
}

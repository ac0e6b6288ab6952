/*
 * Appends one row per call to the record list, and nothing in this class clears it, so each call
 * adds one row under the earlier ones.
 */
using PROTOCOL;
using UnityForms;

/// <summary>
/// The player's colosseum battles, one row each: opponent, opponent level, whether the player won and the battle time.
/// </summary>
public class ColosseumBattleRecordDlg : Form
{
	private NewListBox m_nlbRecord;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Colosseum/DLG_ColosseumBattleRecord", G_ID.COLOSSEUM_BATTLE_RECORD_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbRecord = (base.GetControl("NLB_Record") as NewListBox);
		base.SetScreenCenter();
	}

	public void AddRecordInfo(COLOSSEUM_RECORDINFO kRecord)
	{
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		// A record is a win only when the local character's person ID matches the winner's. With
		// no character info loaded, every row shows 0.
		bool bWin = kMyCharInfo != null && kMyCharInfo.IsSamePersonID(kRecord.i64WinPersonID);
		NewListItem item = new NewListItem(4, true, string.Empty);
		// The battle's unique ID is the row's data.
		item.Data = kRecord.i64Colosseum_battleunique;
		item.SetListItemData(0, TKString.NEWString(kRecord.szTargetName));
		item.SetListItemData(1, kRecord.iTargetLevel.ToString());
		item.SetListItemData(2, bWin ? 1 : 0);
		item.SetListItemData(3, kRecord.i64BattleTime.ToString());
		this.m_nlbRecord.Add(item);
		this.m_nlbRecord.RepositionItems();
	}
}

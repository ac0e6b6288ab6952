/*
 * Keeps, for each guardian unique, the names of the members who chose it, and rebuilds the whole
 * list from the guardian table each time that map changes. Every row stores its guardian unique in
 * Data. A click reads it back and sends it in GS_MYTHRAID_GUARDIANSELECT_REQ. Names are only ever
 * added here; nothing removes them.
 */
using System.Collections;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The myth raid's guardian choice: a row per guardian of the table, with the party members who
/// already chose it; choosing one sends it to the server.
/// </summary>
public class MythRaid_GuardianSelect_DLG : Form
{
	private NewListBox m_nlbGuardian;

	private Dictionary<short, string> m_kChosenBy = new Dictionary<short, string>();

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "MythRaid/DLG_MythRaid_GuardianSelect", G_ID.MYTHRAID_GUARDIANSELECT_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbGuardian = base.GetControl("NLB_Guardian") as NewListBox;
		this.m_nlbGuardian.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickGuardian));
		this.SetGuardianList();
	}

	/// <summary>
	/// A member (by name) has already chosen the guardian.
	/// </summary>
	public void InsertUserGuardianData(short i16GuardianUnique, string strCharName)
	{
		string strNames;
		// Names are appended with a space: guardian 3 chosen by "A" and then by "B" reads "A B".
		// The same name given twice is appended twice.
		this.m_kChosenBy[i16GuardianUnique] = this.m_kChosenBy.TryGetValue(i16GuardianUnique, out strNames) ? (strNames + " " + strCharName) : strCharName;
		this.SetGuardianList();
	}

	private void SetGuardianList()
	{
		this.m_nlbGuardian.Clear();
		ICollection kGuardians = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<MYTHRAID_GUARDIANANGEL_INFO>();
		// Without the table the list stays cleared and empty.
		if (kGuardians == null)
		{
			return;
		}
		foreach (MYTHRAID_GUARDIANANGEL_INFO kInfo in kGuardians)
		{
			string strNames;
			NewListItem item = new NewListItem(this.m_nlbGuardian.ColumnNum, true, string.Empty);
			item.SetListItemData(0, kInfo.UNIQUE.ToString());
			item.SetListItemData(1, this.m_kChosenBy.TryGetValue(kInfo.UNIQUE, out strNames) ? strNames : string.Empty);
			item.Data = kInfo.UNIQUE;
			this.m_nlbGuardian.Add(item);
		}
		this.m_nlbGuardian.RepositionItems();
	}

	private void OnClickGuardian(IUIObject obj)
	{
		UIListItemContainer kSelected = this.m_nlbGuardian.SelectedItem;
		if (kSelected == null)
		{
			return;
		}
		GS_MYTHRAID_GUARDIANSELECT_REQ kReq = new GS_MYTHRAID_GUARDIANSELECT_REQ();
		// The cast holds because SetGuardianList stores a short in each row's Data.
		kReq.i16SelectedGuardianUnique = (short)kSelected.Data;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MYTHRAID_GUARDIANSELECT_REQ, kReq);
	}
}

using UnityForms;

/// <summary>
/// The soldier picker of a challenge quest's walkthrough: it lists one stand-in soldier of the
/// given kind, and picking it only closes the picker.
/// </summary>
public class SolMilitarySelectDlg_challengequest : SolMilitarySelectDlg
{
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/DLG_SolMilitarySelect", G_ID.SOL_MILITARYSELECT_DLG_CHAGQUEST, false);
	}

	public void SetDummySoldierList(int charKind)
	{
		NkSoldierInfo dummySol = new NkSoldierInfo();
		dummySol.SetCharKind(charKind);
		dummySol.SetLevel(1);
		this.m_SolList.Clear();
		this.m_SolList.Add(dummySol);
		this.ShowSolList();
	}

	protected override void OnSelectSol(NkSoldierInfo solInfo)
	{
		this.Close();
	}
}

/*
 * Checks two forms through the shared FormsManager singleton. The withdrawal dialog first shows
 * only its first confirm button, and a click on it swaps that button and the cancel button for the
 * second button and the name text field. The arena rank dialog, opened after the base tables load,
 * shows every grade name and no {usergrade} placeholder.
 */
using UnityForms;
using Xunit;

/// <summary>Layer data of the layouts and name keys of the table rows, as the forms read them.</summary>
public class FormDataTests
{
	private static FormsManager Forms
	{
		get
		{
			return NrTSingleton<FormsManager>.Instance;
		}
	}

	[Fact]
	public void TheWithdrawalFormSwapsItsConfirmLayerForItsNameEntryLayer()
	{
		// Closing every form first clears controls that earlier tests left shown, which would
		// otherwise appear in DescribeShown and break the DoesNotContain checks.
		Forms.CloseAllExcepts();
		Forms.LoadForm(G_ID.UNREGISTER_CHAR_DLG);
		string shown = Forms.DescribeShown();
		Assert.Contains("BT_Withdrawal_01 [Button]", shown);
		Assert.DoesNotContain("BT_Withdrawal_02", shown);
		Assert.DoesNotContain("TextField_Withdrawal", shown);

		Assert.True(Forms.ClickControl("BT_Withdrawal_01"));
		shown = Forms.DescribeShown();
		Assert.DoesNotContain("BT_Withdrawal_01", shown);
		Assert.DoesNotContain("BT_Cancel_01", shown);
		Assert.Contains("BT_Withdrawal_02 [Button]", shown);
		Assert.Contains("TextField_Withdrawal [TextField]", shown);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void EachArenaGradeShowsItsOwnName()
	{
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		Forms.CloseAllExcepts();
		Forms.LoadForm(G_ID.ARENA_RANKINFO_DLG);
		string shown = Forms.DescribeShown();
		Assert.All(new string[] { "Gold", "Silver", "Bronze" }, x => Assert.Contains(x, shown));
		Assert.DoesNotContain("{usergrade}", shown);
		Forms.CloseAllExcepts();
	}
}

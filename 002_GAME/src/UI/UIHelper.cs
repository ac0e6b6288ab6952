using System.Collections.Generic;

/// <summary>
/// Helpers the soldier lists share.
/// </summary>
public class UIHelper
{
	/// <summary>
	/// Strongest first: by total fight power, then by level.
	/// </summary>
	public static void SetSolSortByStrength(List<NkSoldierInfo> list)
	{
		list.Sort(delegate(NkSoldierInfo a, NkSoldierInfo b)
		{
			int power = b.GetTotalFightPower().CompareTo(a.GetTotalFightPower());
			return (power != 0) ? power : b.GetLevel().CompareTo(a.GetLevel());
		});
	}
}

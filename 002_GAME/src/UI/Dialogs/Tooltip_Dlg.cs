using GAME;
using UnityForms;

/// <summary>
/// Item tooltip helpers: an item's option value is its base value raised by the ability rate of
/// the item's make rank.
/// </summary>
public class Tooltip_Dlg : Form
{
	/// <summary>
	/// The base value raised by an ability rate in percent (e.g. 120 with rate 25 gives 150).
	/// </summary>
	public static int GetOptionValue(int abilityRate, int baseValue)
	{
		return baseValue + baseValue * abilityRate / 100;
	}

	/// <summary>
	/// An item's value (damage, defence...) of the given kind, raised by its make rank (option 2).
	/// </summary>
	public static int GetOptionValue(ITEM item, int baseValue, int optionKind)
	{
		int abilityRate = NrTSingleton<Item_Makerank_Manager>.Instance.GetItemAblility((byte)item.m_nOption[2]);
		return Tooltip_Dlg.GetOptionValue(abilityRate, baseValue);
	}
}

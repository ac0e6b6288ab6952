using System.Collections.Generic;
using UnityForms;

/// <summary>
/// Parts of the soldier-count dialog that other batch dialogs share.
/// </summary>
public class PlunderSolNumDlgUI
{
	/// <summary>
	/// Fills a drop-down with the soldier combinations the placed soldiers complete.
	/// </summary>
	public class SolCompleteCombinationDDLManager
	{
		/// <summary>
		/// The drop-down keeps its first startIndex entries and gets one entry per combination the
		/// given character kinds can serve (its title in the colour of its state), keyed by the
		/// combination's unique.
		/// </summary>
		public void RenewDDL(DropDownList ddl, short startIndex, List<int> charKinds)
		{
			while (ddl.Count > startIndex)
			{
				ddl.RemoveItem(ddl.Count - 1);
			}
			Dictionary<int, GAME.eSOLCOMBINATION_STATE> serviceable = NrTSingleton<NrSolCombinationSkillInfoManager>.Instance.GetServiceableCombinationDic(charKinds);
			foreach (KeyValuePair<int, GAME.eSOLCOMBINATION_STATE> pair in serviceable)
			{
				ListItem item = new ListItem();
				item.Key = pair.Key;
				string color = NrTSingleton<NrSolCombinationSkillInfoManager>.Instance.GetTitleColorByState(pair.Value);
				string titleKey = NrTSingleton<NrSolCombinationSkillInfoManager>.Instance.GetTextTitleKeyByUniqeKey(pair.Key);
				item.SetColumnStr(0, color + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(titleKey));
				ddl.Add(item);
			}
			ddl.RepositionItems();
		}
	}
}

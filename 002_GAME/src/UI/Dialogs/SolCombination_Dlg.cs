using System.Collections.Generic;
using UnityForms;

/// <summary>
/// The soldier-combination list: its rows place the soldiers of a combination through a callback.
/// </summary>
public class SolCombination_Dlg : Form
{
	public delegate void SoldierBatchCllback(Queue<long> soldierIDQueue);

	/// <summary>
	/// Makes the list's rows; the callback gets the soldiers of the combination chosen.
	/// </summary>
	public class RowItemMaker
	{
		public SoldierBatchCllback m_Callback;

		public bool m_bBatchMode;

		public void SetOption(SoldierBatchCllback callback, bool batchMode)
		{
			this.m_Callback = callback;
			this.m_bBatchMode = batchMode;
		}
	}

	public RowItemMaker _solCombinationRowItemMaker = new RowItemMaker();

	private List<int> m_SolKindList = new List<int>();

	private int m_nCombinationUnique;

	public void MakeCombinationSolUI(List<int> solKindList, int combinationUnique)
	{
		this.m_SolKindList = solKindList;
		this.m_nCombinationUnique = combinationUnique;
	}
}

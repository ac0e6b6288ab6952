using System.Collections.Generic;
using UnityForms;

/// <summary>
/// The babel tower lobby's function bar: opens the party chat (marked while new lines are
/// unread) and shows how many of the own placed soldiers are injured.
/// </summary>
public class BabelTower_FunctionDlg : Form
{
	private DrawTexture m_dtChatNew;

	private Label m_lbInjuryCount;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "BabelTower/DLG_BabelTower_Function", G_ID.BABELTOWER_FUNCTION_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_dtChatNew = base.GetControl("DT_ChatNew") as DrawTexture;
		this.m_lbInjuryCount = base.GetControl("LB_InjuryCount") as Label;
		(base.GetControl("BT_Chat") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickChat));
		this.m_dtChatNew.Visible = false;
	}

	public void Set_ChatNew(bool bNew)
	{
		this.m_dtChatNew.Visible = bNew;
	}

	public void CheckInjurySoldier()
	{
		this.m_lbInjuryCount.SetText(GetInjurySolIDs().Count.ToString());
	}

	/// <summary>
	/// The own placed soldiers that are injured (the lobby's user list shows their count too, the
	/// repeat run waits for their cure).
	/// </summary>
	public static List<long> GetInjurySolIDs()
	{
		List<long> lstSolID = new List<long>();
		SoldierBatch kBatch = SoldierBatch.SOLDIERBATCH;
		if (kBatch != null)
		{
			for (int i = 0; i < kBatch.GetBabelTowerTotalBatchInfoCount(); i++)
			{
				long i64SolID = kBatch.GetBabelTowerSolIDFromIndex(i);
				NkSoldierInfo kSol = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(i64SolID);
				if (kSol != null && kSol.IsInjuryStatus())
				{
					lstSolID.Add(i64SolID);
				}
			}
		}
		return lstSolID;
	}

	private void OnClickChat(IUIObject obj)
	{
		Form kChat = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BABELTOWER_CHAT_DLG);
		if (kChat != null)
		{
			kChat.Show();
		}
		this.Set_ChatNew(false);
	}
}

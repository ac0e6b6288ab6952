using System.Collections.Generic;
using PROTOCOL;
using UnityForms;

/// <summary>
/// The hero guide: the hero kinds the server lists, one row each; a row opens the kind's details.
/// </summary>
public class SolGuide_Dlg : Form
{
	// The GS_SOLGUIDE_INFO_REQ senders: legend 0, guide 1, soldier alchemy 2, myth 3, demigod 4, immortal 5.
	public enum AWAKEN_ELEMENT
	{
		LEGEND,
		SOLGUIDE,
		ALCHEMY_SOLDIER,
		MYTH,
		ALCHEMY_DEMIGOD,
		IMMORTALITY
	}

	private NewListBox m_nlbGuide;

	private List<SolSlotData> m_SolGuideList = new List<SolSlotData>();

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "SolGuide/DLG_SolGuide", G_ID.SOLGUIDE_DLG, false);
		base.SetScreenCenter();
	}

	public override void SetComponent()
	{
		this.m_nlbGuide = base.GetControl("NLB_SolGuide") as NewListBox;
	}

	public void ClearSolGuideInfo()
	{
		this.m_SolGuideList.Clear();
	}

	public void AddSolGuideInfo(SOLGUIDE_DATA guideData)
	{
		SolSlotData solSlotData = SolSlotData.GetSolSlotData(guideData.i32CharKind, 0);
		if (solSlotData != null)
		{
			this.m_SolGuideList.Add(solSlotData);
		}
	}

	public SolSlotData GetSolGuideData(int charKind)
	{
		return this.m_SolGuideList.Find((SolSlotData data) => data.i32KindInfo == charKind);
	}

	/// <summary>
	/// Draws the guide list the last reply filled (the reply's element type is the guide's).
	/// </summary>
	public void SetGuideGuiSet(byte elementType)
	{
		this.m_nlbGuide.Clear();
		for (int i = 0; i < this.m_SolGuideList.Count; i++)
		{
			NewListItem item = new NewListItem(this.m_nlbGuide.ColumnNum, true, string.Empty, new EZValueChangedDelegate(this.OnClickSol));
			item.Data = this.m_SolGuideList[i];
			item.SetListItemData(0, this.m_SolGuideList[i].strSolName);
			item.SetListItemData(1, this.m_SolGuideList[i].i32Season.ToString());
			this.m_nlbGuide.Add(item);
		}
		this.m_nlbGuide.RepositionItems();
	}

	private void OnClickSol(IUIObject obj)
	{
		SolSlotData solSlotData = obj.Data as SolSlotData;
		SolDetail_Info_Dlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLDETAIL_INFO_DLG) as SolDetail_Info_Dlg;
		if (dlg != null && solSlotData != null)
		{
			dlg.SetSolKind(solSlotData);
		}
	}
}

/*
 * Dialog listing the colosseum grades, one row per grade with its icon, minimum score, name and
 * base win points, all read from NewColosseumManager's grade data. SetComponent centers it over a
 * half-opaque background, looks up the controls and then fills the list; the close button closes
 * the form.
 */
using GAME;
using PROTOCOL;
using UnityForms;
using UnityEngine;

class NewColosseumGradeInfoDlg : Form
{
	NewListBox m_nlbGradeInfo;
	Button m_btClose;

	public override void InitializeComponent()
	{
		Scale = true;
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(
			ref form, "NewColosseum/DLG_NewColosseum_RankInfo", G_ID.NEWCOLOSSEUM_GRADE_INFO_DLG, false, true);
	}

	public override void SetComponent()
	{
		SetScreenCenter();
		ShowBlackBG(0.5f);

		if (null != BLACK_BG)
		{
			BLACK_BG.SetValueChangedDelegate(null);
		}

		SetAllControl();
		SetAllGradeInfo();
	}

	void SetAllControl()
	{
		m_nlbGradeInfo = GetControl("NLB_NewColosseumRankInfo") as NewListBox;
		m_btClose = GetControl("Close_Button") as Button;
		m_btClose.AddValueChangedDelegate(OnClickClose);
	}

	void SetAllGradeInfo()
	{
		if(AvaliableManager.IsNullptr(m_nlbGradeInfo) == true)
			return;

		m_nlbGradeInfo.Clear();

		byte ui8Start = 1;
		byte ui8End = 9;

		// Grades 1 through 8; the end value 9 is excluded.
		for (byte ui8Grade = ui8Start; ui8Grade < ui8End; ++ui8Grade)
		{
			NewListItem Item = GetGradeInfoItem(ui8Grade);

			m_nlbGradeInfo.Add(Item);
		}
	}

	NewListItem GetGradeInfoItem(byte ui8Grade)
	{
		NewListItem Item = new NewListItem(m_nlbGradeInfo.ColumnNum, true, string.Empty);
		NEWCOLOSSEUM_GRADE_DATA GradeData = NrTSingleton<NewColosseumManager>.Instance.GetGradeDataByGrade((eNEWCOLOSSEUM_GRADE)ui8Grade);

		//아이콘 정보
		Item.SetListItemData(7, GradeData.GetGradeIconKey());
		Item.SetListItemData(2, false);		

		//최소 점수
		string strText = GradeData.GetGrade() == 1 ? NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4275") : GradeData.GetGradeMinPoint().ToString();
		Item.SetListItemData(3, strText);

		//직급 텍스트
		strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(GradeData.GetGradeTextKey());
		Item.SetListItemData(1, strText);
		
		//승리 기본 점수
		strText = GradeData.GetBasePoint().ToString();
		Item.SetListItemData(4, strText);
		
		return Item;
	}

	void OnClickClose(IUIObject Obj)
	{
		// Closes this dialog when the close button is pressed.
		this.CloseForm(null);
	}
}

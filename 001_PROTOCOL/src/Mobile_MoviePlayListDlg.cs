/*
 * Fills a list box with one row per entry of the movie URL table, keeping each entry on its row.
 * Picking a row asks the open download screen to play that entry's movie index and then closes
 * this dialog. If that screen is not open or no row is selected, a system message is shown
 * instead.
 */
using UnityEngine;
using UnityForms;

public class Mobile_MoviePlayListDlg : Form
{
	private Label m_Label_Label0;
	private Button m_Btn_Close;
	private NewListBox m_NLB_List;

	public Mobile_MoviePlayListDlg()
	{
	}

	public override void InitializeComponent()
	{
		UIBaseFileManager instance = NrTSingleton<UIBaseFileManager>.Instance;
		Form form = this;
		form.Scale = true;
		instance.LoadFileAll(ref form, "Login/DLG_SelectCamera", G_ID.MOBILE_MOVIEPLAYLIST_DLG, true);
		base.SetScreenCenter();
	}

	public override void SetComponent()
	{
		m_Btn_Close = base.GetControl("Btn_Close") as Button;
		m_Btn_Close.AddValueChangedDelegate(OnCloseButton);
		m_Label_Label0 = base.GetControl("Label_Label0") as Label;
		m_Label_Label0.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3765"));
		m_NLB_List = base.GetControl("NLB_List") as NewListBox;
		m_NLB_List.AddValueChangedDelegate(OnMovieClick);
		SetMovieList();
	}

	public override void OnClose()
	{
		base.OnClose();
	}

	public void OnCloseButton(IUIObject obj)
	{
		Close();
	}

	public void SetMovieList()
	{
		// Clearing first means a repeat call rebuilds the rows instead of adding to them.
		m_NLB_List.Clear();
		if (NrTSingleton<NrTableMovieUrlManager>.Instance.GetMovieList().Count > 0)
		{
			for (int i = 0; i < NrTSingleton<NrTableMovieUrlManager>.Instance.GetMovieList().Count; i++)
			{
				NewListItem newListItem = new NewListItem(m_NLB_List.ColumnNum, true, string.Empty, null, null);
				// Row i matches list entry i, because rows are added in table order.
				SetMovieColum(NrTSingleton<NrTableMovieUrlManager>.Instance.GetMovieList()[i], i, ref newListItem);
				m_NLB_List.Add(newListItem);
			}
		}
	}

	private void SetMovieColum(Table_MovieList_Data itemdata, int pos, ref NewListItem item)
	{
		// Only column 2 gets the movie's display text. Data holds the whole table entry so that
		// OnMovieClick can cast it back.
		item.SetListItemData(2, itemdata.m_strMovieText, null, null, null);
		item.Data = itemdata;
	}

	public void OnMovieClick(IUIObject obj)
	{
		Mobile_NewDownloadDlg mobile_NewDownloadDlg = (Mobile_NewDownloadDlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MOBILE_NEW_DOWNLOAD);
		if (mobile_NewDownloadDlg != null && m_NLB_List.SelectedItem != null)
		{
			Table_MovieList_Data table_MovieList_Data = (Table_MovieList_Data)m_NLB_List.SelectedItem.Data;
			mobile_NewDownloadDlg.PlayMovie(table_MovieList_Data.m_iMovieIndex);
			Close();
		}
		else
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText("58"));
		}
	}
}

/*
 * SetComponent fills the list once with every GAME_HELP row of the table, each list item carrying
 * its GAME_HELP as Data. A click on a row and SetViewType both end in ShowHelp, which writes that
 * page's title and text through the text manager.
 */
using System;
using System.Collections;
using GAME;
using UnityForms;

/// <summary>
/// The game help: the list of help pages; the chosen page's title and text are shown.
/// </summary>
public class GameHelpList_Dlg : Form
{
	private NewListBox m_nlbHelp;

	private Label m_lbTitle;

	private Label m_lbText;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Help/DLG_GameHelpList", G_ID.GAMEHELP_LIST_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbHelp = (base.GetControl("NLB_Help") as NewListBox);
		this.m_lbTitle = (base.GetControl("LB_Title") as Label);
		this.m_lbText = (base.GetControl("LB_Text") as Label);
		base.SetScreenCenter();
		// When the table gives no collection, the list stays empty but is still repositioned.
		ICollection kCol = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<GAME_HELP>();
		if (kCol != null)
		{
			foreach (GAME_HELP kHelp in kCol)
			{
				NewListItem item = new NewListItem(1, true, string.Empty, new EZValueChangedDelegate(this.OnClickHelp));
				item.Data = kHelp;
				item.SetListItemData(0, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(kHelp.m_strTitleKey));
				this.m_nlbHelp.Add(item);
			}
		}
		this.m_nlbHelp.RepositionItems();
	}

	/// <summary>
	/// strViewType names an eHELP_LIST member; the help page of that number is shown.
	/// </summary>
	public void SetViewType(string strViewType)
	{
		eHELP_LIST eType;
		// A string that does not parse as an eHELP_LIST leaves the page now shown unchanged.
		if (!Enum.TryParse<eHELP_LIST>(strViewType, out eType))
		{
			return;
		}
		// The table is keyed by the member's number as text; a member whose value is 3 looks up
		// the key "3".
		this.ShowHelp(NrTSingleton<NrBaseTableManager>.Instance.GetResource<GAME_HELP>(((int)eType).ToString()));
	}

	private void OnClickHelp(IUIObject obj)
	{
		this.ShowHelp(((UIListItemContainer)obj).Data as GAME_HELP);
	}

	private void ShowHelp(GAME_HELP kHelp)
	{
		// A null page blanks both labels rather than keeping the previous page's text.
		this.m_lbTitle.Text = (kHelp == null) ? string.Empty : NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(kHelp.m_strTitleKey);
		this.m_lbText.Text = (kHelp == null) ? string.Empty : NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(kHelp.m_strTextKey);
	}
}

/*
 * Builds a static table of the arena ranks and shows it over a half-dimmed backdrop. After the
 * layout file is loaded, SetComponent wires the title, the close button and the list box, fills
 * one list row per arena rank table entry, then fixes the depth of the subtitle and main
 * backgrounds. Its only state is the list box reference, which InitListBox must set before
 * SetListData runs.
 */
using UnityEngine;
using UnityForms;

public class ArenaRankInfoDlg : Form
{
	private NewListBox m_RankInfoNLB;

	public ArenaRankInfoDlg()
	{
	}

	public override void InitializeComponent()
	{
		base.Scale = true;
		UIBaseFileManager fileManager = NrTSingleton<UIBaseFileManager>.Instance;
		Form form = this;
		fileManager.LoadFileAll(ref form, "Arena/DLG_Arena_RankInfo", G_ID.ARENA_RANKINFO_DLG, false, true);
	}

	public override void SetComponent()
	{
		// The order matters: InitListBox assigns m_RankInfoNLB, and SetListData returns without
		// adding rows while that field is still null.
		this.InitLabel();
		this.InitButton();
		this.InitListBox();
		this.InitDrawTexture();
		this.SetListData();
		this.RepositionSubTitle();
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
		// The backdrop's value-changed delegate is replaced with null, so no handler is attached
		// to clicks on the dimmed area here; the close button is the only close path this dialog
		// wires.
		if (null != this.BLACK_BG)
		{
			this.BLACK_BG.SetValueChangedDelegate(null);
		}
	}

	/// <summary>
	/// Rebuilds the list from scratch: rows are read with the string keys "1" up to the table's
	/// resource count, so the table is expected to hold consecutive keys from 1; with a count of 0
	/// the list is left empty.
	/// </summary>
	private void SetListData()
	{
		if (null == this.m_RankInfoNLB)
		{
			return;
		}
		this.m_RankInfoNLB.Clear();
		int resourceCount = NrTSingleton<NrBaseTableManager>.Instance.GetResourceCount(NrTableData.eResourceType.cs_arenarank);
		for (int i = 1; i <= resourceCount; i++)
		{
			string inKey = i.ToString();
			ARENA_RANK_DATA arenaRankInfo = NrTSingleton<NrBaseTableManager>.Instance.GetArenaRankInfo(inKey);
			NewListItem newListItem = new NewListItem(this.m_RankInfoNLB.ColumnNum, true, string.Empty);
			string inText = string.Empty;
			string textFromInterface = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(arenaRankInfo.TEXTKEY);
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref inText, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4240"),
				"usergrade",
				textFromInterface
			});
			newListItem.SetListItemData(1, inText, null, null, null, true, SpriteText.Font_Effect.NORMAL);
			// Grade 1 rows show a fixed text in column 2 and hide column 3; every other grade
			// hides column 2 and shows its POINT in column 3. Exactly one of the two columns is
			// visible per row.
			if (arenaRankInfo.GRADE == 1)
			{
				newListItem.SetListItemData(2, true);
				newListItem.SetListItemData(2, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4275"), null, null, null, true, SpriteText.Font_Effect.NORMAL);
				newListItem.SetListItemData(3, false);
			}
			else
			{
				newListItem.SetListItemData(3, true);
				newListItem.SetListItemData(3, arenaRankInfo.POINT.ToString(), null, null, null, true, SpriteText.Font_Effect.NORMAL);
				newListItem.SetListItemData(2, false);
			}
			// Column 4 always shows START_POINT and column 7 receives the RESOURCE string,
			// whatever the grade.
			newListItem.SetListItemData(4, arenaRankInfo.START_POINT.ToString(), null, null, null, true, SpriteText.Font_Effect.NORMAL);
			newListItem.SetListItemData(7, arenaRankInfo.RESOURCE, null, null, null, true, SpriteText.Font_Effect.NORMAL);
			this.m_RankInfoNLB.Add(newListItem);
		}
		this.m_RankInfoNLB.RepositionItems();
	}

	/// <summary>
	/// Moves each background's z by the z of the control in front of it: new z = old z - other z +
	/// 0.001. The main background uses the subtitle's already updated z, so the two steps must stay
	/// in this order.
	/// </summary>
	private void RepositionSubTitle()
	{
		DrawTexture drawTexture = this.GetControl("DT_SubTitleBG") as DrawTexture;
		DrawTexture drawTexture2 = this.GetControl("DrawTexture_TitleBarLeft") as DrawTexture;
		DrawTexture drawTexture3 = this.GetControl("DT_mainBG") as DrawTexture;
		Vector3 localPosition = drawTexture.transform.localPosition;
		localPosition.z -= drawTexture2.transform.localPosition.z - 0.001f;
		drawTexture.transform.localPosition = localPosition;
		localPosition = drawTexture3.transform.localPosition;
		localPosition.z -= drawTexture.transform.localPosition.z - 0.001f;
		drawTexture3.transform.localPosition = localPosition;
	}

	private void InitLabel()
	{
		Label label = this.GetControl("label_title") as Label;
		if (null != label)
		{
			label.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4269");
		}
	}

	private void InitButton()
	{
		Button button = this.GetControl("Close_Button") as Button;
		if (null != button)
		{
			button.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickClose));
		}
	}

	private void InitListBox()
	{
		this.m_RankInfoNLB = (this.GetControl("NLB_ArenaRankInfo") as NewListBox);
	}

	private void InitDrawTexture()
	{
		// The same border image is put on both subtitle border textures; neither control is
		// null-checked, so both must exist in the loaded layout.
		UIBaseInfoLoader borderImage = NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary("Win_T_ListInnerLineRed");
		DrawTexture drawTexture = this.GetControl("DT_SubTitleBorder01") as DrawTexture;
		drawTexture.SetTexture(borderImage);
		DrawTexture drawTexture2 = this.GetControl("DT_SubTitleBorder02") as DrawTexture;
		drawTexture2.SetTexture(borderImage);
	}

	private void OnClickClose(IUIObject Obj)
	{
		base.CloseForm(base.InteractivePanel);
	}
}

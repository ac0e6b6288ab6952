/*
 * Each test builds a screen state through the game's own code, then drives FormsManager by loading
 * forms, clicking named controls and advancing frames. It reads the result back from the controls
 * or from DescribeShown. A click path names a control, then after colons a list row and column or
 * a drop-down entry, or after # a toolbar tab. Forms.Update and EngineHost.Frame advance one
 * frame, and the tests call them where effects or closes take effect only on the next frame.
 */
using System.Collections.Generic;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityEngine;
using UnityForms;
using Xunit;

/// <summary>
/// The form framework as the screens use it: list rows built from their column layout, drop-downs,
/// the message box's deferred close, close buttons, effects hung under controls, and the layers of a
/// layout.
/// </summary>
public class UiFrameworkTests
{
	/// <summary>
	/// Every test works on the same FormsManager singleton, so each one starts and ends with
	/// CloseAllExcepts.
	/// </summary>
	private static FormsManager Forms
	{
		get
		{
			return NrTSingleton<FormsManager>.Instance;
		}
	}

	[Fact]
	public void AbyssFloorRowsHaveEveryColumnAndTheChallengeFloorShowsItsNoticeAndEffects()
	{
		Forms.CloseAllExcepts();
		StageTests.InLobby();
		BabelAbyss_Info kInfo = new BabelAbyss_Info();
		kInfo.m_nFloor = 10;
		NrTSingleton<BabelAbyssManager>.Instance.AddBabelAbyssInfo(kInfo);
		// With clear floor 2 and abyss info up to floor 10, exactly one notice is expected, on the
		// button for floor 3, one above the cleared floor.
		NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.BabelAbyssClearFloor = 2;
		BabelAbyss_MainDlg dlg = Forms.LoadForm(G_ID.BABELABYSS_MAIN_DLG) as BabelAbyss_MainDlg;
		dlg.SetInfo();
		// The floor effects load on a later frame.
		EngineHost.Frame(0.03f);

		NewListBox list = dlg.GetControl("NewListBox_floor") as NewListBox;
		Assert.True(list.Count >= 2);
		List<int> notices = new List<int>();
		for (int i = 0; i < list.Count; i++)
		{
			UIListItemContainer row = list.GetItem(i);
			// Columns 1 to 5 of a row are floor buttons, and column 20 + j is that button's notice
			// picture.
			for (int j = 1; j <= 5; j++)
			{
				// Each floor button carries its floor effect; the notices were only made hidden.
				Assert.NotNull(row.GetElement(j).transform.FindChild(NrTSingleton<UIDataManager>.Instance.AttachEffectKeyName));
				DrawTexture notice = row.GetElement(20 + j) as DrawTexture;
				if (notice.Visible)
				{
					// Data holds a boxed short, so it is unboxed as short before it widens to int
					// for the list.
					notices.Add((short)row.GetElement(j).Data);
				}
			}
		}
		Assert.Equal(new[] { 3 }, notices);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void AColumnLayoutGivesEachColumnItsTypeAndTextGoesToAPictureAsItsImage()
	{
		Forms.CloseAllExcepts();
		Form form = Forms.LoadForm(G_ID.MSGBOX_DLG);
		NewListBox list = new GameObject("NLB_Columns").AddComponent<NewListBox>();
		form.AddControl(list);
		// Column types are taken from these type names in order, giving four columns: label,
		// picture, text field and check box.
		list.SetColumnTypes("Label,DrawTexture,TextField,CheckBox".Split(','));
		NewListItem item = new NewListItem(list.ColumnNum);
		// Text handed to the DrawTexture column is used as its image name, which DescribeText
		// reports back as Win_I_New.
		item.SetListItemData(1, "Win_I_New", null, null, null, true, SpriteText.Font_Effect.NONE);
		item.SetListItemData(2, "comment");
		// false on the check box column must leave that element hidden. Index 4 is past the last
		// column and gives null.
		item.SetListItemData(3, false);
		list.Add(item);

		UIListItemContainer row = list.GetItem(0);
		Assert.Equal(4, list.ColumnNum);
		Assert.IsType<UnityForms.Label>(row.GetElement(0));
		Assert.Equal("Win_I_New", row.GetElement(1).DescribeText());
		Assert.Equal("comment", ((TextField)row.GetElement(2)).GetText());
		Assert.False(row.GetElement(3).Visible);
		Assert.Null(row.GetElement(4));

		// A column file that does not exist must leave the four columns set above in place.
		list.SetColumnData("Mobile/DLG/NoSuchColumns" + NrTSingleton<UIDataManager>.Instance.AddFilePath);
		Assert.Equal(4, list.ColumnNum);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void ADropDownsEntryIsAListItemKeyedByItsValueAndOnlyAPressRunsTheDelegate()
	{
		Forms.CloseAllExcepts();
		// The ranking's sort drop-down: its first entry is set from code with the first request.
		GS_NEWCOLOSSEUM_RANK_LIST_GET_REQ kReq = ManagerTests.SentPacket<GS_NEWCOLOSSEUM_RANK_LIST_GET_REQ>(eGAME_PACKET_ID.GS_NEWCOLOSSEUM_RANK_LIST_GET_REQ, delegate { Forms.LoadForm(G_ID.NEW_COLOSSEUM_RANK_DLG); });
		Assert.False(kReq.bIsMyRank);

		// Picking "My" reads the entry's key, the sort type added with it.
		kReq = ManagerTests.SentPacket<GS_NEWCOLOSSEUM_RANK_LIST_GET_REQ>(eGAME_PACKET_ID.GS_NEWCOLOSSEUM_RANK_LIST_GET_REQ, delegate { Assert.True(Forms.ClickControl("DDL_01:1")); });
		Assert.True(kReq.bIsMyRank);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheArenaWindowsCloseByTheirCloseButton()
	{
		Forms.CloseAllExcepts();
		// Both windows are checked the same way, and the id text labels which one failed.
		foreach (G_ID eID in new G_ID[] { G_ID.DLG_ARENA_MAIN, G_ID.SOL_GRID_SAVE_DLG })
		{
			Form kForm = Forms.LoadForm(eID);
			Assert.True(Forms.ClickControl("Button_Close"), eID.ToString());
			// Update runs between the click and the check, so a close that finishes on the next
			// frame still counts.
			Forms.Update();
			Assert.True(kForm.IsClosed, eID.ToString());
		}
	}

	[Fact]
	public void MessageBoxOkRunsItsHandlerWhileTheBoxIsStillOpenAndClosesItNextFrame()
	{
		Forms.CloseAllExcepts();
		List<bool> openInHandler = new List<bool>();
		MsgBoxUI box = Forms.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		// The handler records whether the box is still registered at the moment it runs.
		box.SetMsg(delegate(object o) { openInHandler.Add(Forms.GetForm(G_ID.MSGBOX_DLG) != null); }, null, "Title", "Go?", eMsgType.MB_OK_CANCEL);

		Assert.True(Forms.ClickControl("BT_OK"));
		Assert.Equal(new[] { true }, openInHandler);
		// The click hides the box at once, but it stays registered until the next Update, which
		// removes it and marks it closed.
		Assert.False(Forms.IsShow(G_ID.MSGBOX_DLG));
		Forms.Update();
		Assert.Null(Forms.GetForm(G_ID.MSGBOX_DLG));
		Assert.True(box.IsClosed);

		// A handler that shows the box again keeps it open.
		box = Forms.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		// This handler shows a message box again from inside OK. After the update the same box
		// object stays registered and shows the new text Next.
		box.SetMsg(delegate(object o) { Forms.ShowMessageBox("Title", "Next", eMsgType.MB_OK); }, null, "Title", "Go?", eMsgType.MB_OK_CANCEL);
		Assert.True(Forms.ClickControl("BT_OK"));
		Forms.Update();
		Assert.Same(box, Forms.GetForm(G_ID.MSGBOX_DLG));
		Assert.Contains("LB_Message [Label] Next", Forms.DescribeShown());
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void AnAttachedEffectIsBlankArtWhoseLookupsAnswerAndWhoseAnimationEndsAtOnce()
	{
		Forms.CloseAllExcepts();
		StageTests.InLobby();
		Form form = Forms.LoadForm(G_ID.MSGBOX_DLG);
		DrawTexture icon = form.GetControl("DT_MileageNoti") as DrawTexture;
		List<GameObject> loaded = new List<GameObject>();
		// The delegate records the effect object the load hands back, to be compared with the
		// child found under the icon.
		icon.AddEffectLoadDelegate(delegate(string key, IUIObject control, GameObject effect, object param) { loaded.Add(effect); });
		Forms.RequestAttachUIEffect("ui/mythicraid/fx_myth_raid_treasure_chest_mobile", icon, icon.GetSize(), null);
		// The effect appears only after a frame. It hangs under the icon as its first child, named
		// by AttachEffectKeyName.
		EngineHost.Frame(0.03f);

		// control > effect > its part > that part's part, which carries the animation.
		Transform effect = icon.transform.GetChild(0);
		Assert.Equal(NrTSingleton<UIDataManager>.Instance.AttachEffectKeyName, effect.name);
		Assert.Same(effect.gameObject, loaded[0]);
		Animation animation = effect.GetChild(0).GetChild(0).GetComponent<Animation>();
		// With wrap mode Once and a clip of length 0 the animation is not playing, so it counts as
		// ended at once.
		animation.wrapMode = WrapMode.Once;
		Assert.False(animation.isPlaying);
		Assert.Equal(0f, animation.clip.length);
		Assert.NotNull(effect.GetChild(0).FindChild("Particle System").renderer);
		// NkUtil.GetChild searches below the effect and finds the same fx_cut01 each time. That
		// transform's second child must carry a BoxCollider.
		Transform cut = NkUtil.GetChild(effect, "fx_cut01");
		Assert.Same(cut, NkUtil.GetChild(effect, "fx_cut01"));
		Assert.Same(effect, cut.parent);
		Assert.NotNull(cut.GetChild(1).GetComponent<BoxCollider>());
		// Objects of the game's own keep their shape.
		Assert.Null(NkUtil.GetChild(icon.transform.parent, "fx_cut02"));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void ATabShowsOnlyItsOwnLayer()
	{
		Forms.CloseAllExcepts();
		Forms.LoadForm((G_ID)510);
		// The form opens on its first tab: the rank list shows, and the reward list's layer is
		// hidden.
		string shown = Forms.DescribeShown();
		Assert.Contains("nlb_RankListBox [NewListBox]", shown);
		Assert.DoesNotContain("nlb_RewardListBox", shown);

		// ToolBar_Right#1 picks the tab at index 1, which swaps the layers and shows LB_MyBest02
		// together with the reward list.
		Assert.True(Forms.ClickControl("ToolBar_Right#1"));
		shown = Forms.DescribeShown();
		Assert.Contains("nlb_RewardListBox [NewListBox]", shown);
		Assert.DoesNotContain("nlb_RankListBox", shown);
		Assert.Contains("LB_MyBest02 [Label]", shown);
		Forms.CloseAllExcepts();
	}
}

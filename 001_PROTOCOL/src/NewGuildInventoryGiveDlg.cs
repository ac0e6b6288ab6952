/*
 * Hands out an item from the guild inventory to chosen guild members. SetComponent wires the
 * controls and fills the member list with members whose rank compares above NEWGUILD_RANK.MEMBER,
 * sorted by rank and then contribution, while counting those with a resolved location for the
 * member-count label. An item arrives through OnEventSelectItem, either as the callback from the
 * item select dialog or from RefleshSelectItem, and sets m_selectedItem and the upper bound
 * m_maxSelectCount. The plus, minus and slider handlers all go through SetCount, which keeps
 * m_curSelectCount between 0 and that bound. OnClickGive gathers the checked rows and sends one
 * request carrying the item, the count and the recipients' person IDs.
 */
using System;
using System.Collections.Generic;
using UnityForms;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityEngine;

public class NewGuildInventoryGiveDlg : Form
{
	private NewListBox m_nlbMember;

	private Label m_lbMemberCount;

	private CheckBox m_cbAllCheck;

	private Button m_btItemChange;

	private ItemTexture m_itItem;

	private Label m_lbItemName;

	private Label m_lbItemTooltip;

	private Label m_lbItemNum;

	private Button m_btItemNumPlus;

	private Button m_btItemNumMinus;

	private HorizontalSlider m_btItemNumSlider;

	private Button m_btGive;

	/// <summary>
	/// Rows whose CurrentLocationName returned true, counted while SetGuildMemberList builds the
	/// list.
	/// </summary>
	private int m_connectMemberCount;

	private ITEM m_selectedItem;

	/// <summary>
	/// The chosen count, changed only through SetCount and kept between 0 and m_maxSelectCount.
	/// </summary>
	private int m_curSelectCount;

	/// <summary>
	/// Stack size of the selected item, or 0 when none is selected.
	/// </summary>
	private int m_maxSelectCount;

	public override void InitializeComponent()
	{
		this.m_FormPath = "NewGuild/Agit/DLG_NewGuild_inventory_give";
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(this, this.m_FormPath, G_ID.NEWGUILD_INVENTORY_GIVE, true);
	}

	public override void SetComponent()
	{
		this.m_nlbMember = (base.GetControl("NLB_give_memberList") as NewListBox);
		this.m_lbMemberCount = (base.GetControl("Label_MemberCount") as Label);
		this.m_cbAllCheck = (base.GetControl("CB_AllCheck") as CheckBox);
		this.m_cbAllCheck.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickAllCheck));
		this.m_btItemChange = (base.GetControl("BT_Item_change") as Button);
		this.m_btItemChange.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickItemChange));
		this.m_itItem = (base.GetControl("IT_Item") as ItemTexture);
		this.m_lbItemName = (base.GetControl("LB_item_name") as Label);
		this.m_lbItemTooltip = (base.GetControl("LB_Item_tooltip") as Label);
		this.m_lbItemTooltip.Text = string.Empty;
		this.m_lbItemNum = (base.GetControl("LB_NumPad") as Label);
		this.m_btItemNumPlus = (base.GetControl("BT_Plus") as Button);
		this.m_btItemNumPlus.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickPlus));
		this.m_btItemNumMinus = (base.GetControl("BT_Minus") as Button);
		this.m_btItemNumMinus.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickMinus));
		this.m_btItemNumSlider = (base.GetControl("HS_Slider") as HorizontalSlider);
		this.m_btItemNumSlider.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnChangeSlide));
		this.m_btGive = (base.GetControl("Button_pize") as Button);
		this.m_btGive.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickGive));
		this.m_connectMemberCount = 0;
		// The list must be built before the label text, since building it is what sets
		// m_connectMemberCount.
		this.SetGuildMemberList();
		string empty = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2454"),
			"count1",
			this.m_connectMemberCount,
			"count2",
			NrTSingleton<NewGuildManager>.Instance.GetMaxMemberNum()
		});
		this.m_lbMemberCount.SetText(empty);
	}

	public void SetGuildMemberList()
	{
		this.m_connectMemberCount = 0;
		// Clearing the list and the counter first lets this run again without doubling rows or the
		// count.
		this.m_nlbMember.Clear();
		List<NewGuildMember> list = new List<NewGuildMember>();
		for (int i = 0; i < NrTSingleton<NewGuildManager>.Instance.GetMemberCount(); i++)
		{
			NewGuildMember memberInfoFromIndex = NrTSingleton<NewGuildManager>.Instance.GetMemberInfoFromIndex(i);
			if (memberInfoFromIndex != null)
			{
				// Only members whose rank compares above NEWGUILD_RANK.MEMBER are offered as
				// recipients.
				if (memberInfoFromIndex.GetRank() > NEWGUILD_RANK.MEMBER)
				{
					list.Add(memberInfoFromIndex);
				}
			}
		}
		list.Sort(new Comparison<NewGuildMember>(this.CompareMemberList));
		for (int j = 0; j < list.Count; j++)
		{
			NewListItem newListItem = this.AddListMember(list[j]);
			if (newListItem != null)
			{
				this.m_nlbMember.Add(newListItem);
			}
		}
		this.m_nlbMember.RepositionItems();
	}

	private NewListItem AddListMember(NewGuildMember member)
	{
		if (member == null)
		{
			return null;
		}
		NewListItem newListItem = new NewListItem(this.m_nlbMember.ColumnNum, true, string.Empty);
		newListItem.Data = member;
		newListItem.SetListItemData(1, this.GetGuildMemberPortraitInfo(member), null, null, null);
		newListItem.SetListItemData(2, member.GetCharName(), null, null, null, true, SpriteText.Font_Effect.NONE);
		string empty = string.Empty;
		string empty2 = string.Empty;
		// empty receives the location or last-seen text and empty2 a color key, which
		// CurrentLocationName sets only for a member with a resolved location.
		bool flag = NewGuildInventoryGiveDlg.CurrentLocationName(member, ref empty, ref empty2);
		newListItem.SetListItemData(3, NrTSingleton<CTextParser>.Instance.GetTextColor(empty2) + empty, null, null, null, true, SpriteText.Font_Effect.NONE);
		if (flag)
		{
			this.m_connectMemberCount++;
		}
		string rankText = member.GetRankText();
		newListItem.SetListItemData(4, rankText, null, null, null, true, SpriteText.Font_Effect.NONE);
		newListItem.SetListItemData(5, member.GetContribute().ToString(), null, null, null, true, SpriteText.Font_Effect.NONE);
		// Column 10 is the row check box read by OnClickAllCheck and OnClickGive; it starts at
		// state 0, the same value OnClickAllCheck writes for unchecked.
		newListItem.SetListItemData(10, 0, null, null, null);
		return newListItem;
	}

	/// <summary>
	/// Builds the portrait data from the member's face character kind, with grade, level and combat
	/// display turned off. The costume portrait path is added unless the person info fetched with 1
	/// has this member's person ID and that member's costume is not on.
	/// </summary>
	private NkListSolInfo GetGuildMemberPortraitInfo(NewGuildMember guildMember)
	{
		if (guildMember == null)
		{
			return null;
		}
		NrCharKindInfo charKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(guildMember.GetFaceCharKind());
		NkListSolInfo nkListSolInfo = new NkListSolInfo();
		if (charKindInfo != null)
		{
			nkListSolInfo.SolCharKind = charKindInfo.GetCharKind();
		}
		nkListSolInfo.SolGrade = -1;
		nkListSolInfo.SolInjuryStatus = false;
		nkListSolInfo.ShowCombat = false;
		nkListSolInfo.ShowGrade = false;
		nkListSolInfo.ShowLevel = false;
		bool flag = true;
		NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		if (charPersonInfo != null && charPersonInfo.GetPersonID() == guildMember.GetPersonID() && !NrTSingleton<NrCharCostumeTableManager>.Instance.IsCostumeOn(guildMember.GetCostumeUnique()))
		{
			flag = false;
		}
		if (flag)
		{
			nkListSolInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(guildMember.GetCostumeUnique());
		}
		return nkListSolInfo;
	}

	/// <summary>
	/// Returns true and writes "MapName(channel text)" with color key 1104 when channel, map unique
	/// and map name are all set. Otherwise it writes the time elapsed since log-off, or a fixed
	/// text when no log-off time exists, leaves ColorNum untouched and returns false.
	/// </summary>
	public static bool CurrentLocationName(NewGuildMember GuildMember, ref string strName, ref string ColorNum)
	{
		bool result = false;
		short channelID = GuildMember.GetChannelID();
		int mapUnique = GuildMember.GetMapUnique();
		string mapNameFromUnique = NrTSingleton<MapManager>.Instance.GetMapNameFromUnique(mapUnique);
		if (0 >= channelID || 0 >= mapUnique || mapNameFromUnique == string.Empty)
		{
			string text = string.Empty;
			// Elapsed time uses the largest unit above zero: days first, then hours, then minutes,
			// so 0 days and 2 hours gives the hour text filled with 2.
			if (GuildMember.GetLogOffTime() > 0L)
			{
				long num = PublicMethod.GetCurTime() - GuildMember.GetLogOffTime();
				long totalDayFromSec = PublicMethod.GetTotalDayFromSec(num);
				long hourFromSec = PublicMethod.GetHourFromSec(num);
				long minuteFromSec = PublicMethod.GetMinuteFromSec(num);
				if (totalDayFromSec > 0L)
				{
					text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2173");
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strName, new object[]
					{
						text,
						"count",
						totalDayFromSec
					});
				}
				else if (hourFromSec > 0L)
				{
					text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2172");
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strName, new object[]
					{
						text,
						"count",
						hourFromSec
					});
				}
				else
				{
					text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2171");
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strName, new object[]
					{
						text,
						"count",
						minuteFromSec
					});
				}
			}
			else
			{
				strName = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2421");
			}
			// A member flagged as connected but without a usable location triggers a member log
			// request carrying the raw channel, map unique and map name.
			if (GuildMember.GetConnected())
			{
				GS_NEWGUILD_MEMBER_LOG_REQ gS_NEWGUILD_MEMBER_LOG_REQ = new GS_NEWGUILD_MEMBER_LOG_REQ();
				gS_NEWGUILD_MEMBER_LOG_REQ.i16ChannelID = channelID;
				gS_NEWGUILD_MEMBER_LOG_REQ.i32MapUnique = mapUnique;
				TKString.StringChar(mapNameFromUnique, ref gS_NEWGUILD_MEMBER_LOG_REQ.strMapName);
				SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_NEWGUILD_MEMBER_LOG_REQ, gS_NEWGUILD_MEMBER_LOG_REQ);
			}
		}
		else
		{
			string textFromInterface = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1777");
			// The displayed channel is offset by 200, so channel 203 is shown as 3.
			short channelBase = 200;
			channelID -= channelBase;
			// The template text is also the ref target here, so the filled text replaces it before
			// it is wrapped in parentheses.
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref textFromInterface, new object[]
			{
				textFromInterface,
				"count",
				channelID
			});
			strName = string.Format("{0}({1})", mapNameFromUnique, textFromInterface);
			ColorNum = "1104";
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Comparing b to a sorts in descending order: higher rank first, and for equal ranks the
	/// larger contribution first, so contributions 80 and 50 list 80 before 50.
	/// </summary>
	private int CompareMemberList(NewGuildMember a, NewGuildMember b)
	{
		int num = b.GetRank().CompareTo(a.GetRank());
		if (num != 0)
		{
			return num;
		}
		return b.GetContribute().CompareTo(a.GetContribute());
	}

	/// <summary>
	/// Re-reads the item at the same position type and position from the guild inventory held by
	/// the agit main dialog, so the count bound follows the current stack. A null result resets the
	/// selection through OnEventSelectItem, and nothing happens when no item is selected or the
	/// main dialog or its inventory is missing.
	/// </summary>
	public void RefleshSelectItem()
	{
		if (this.m_selectedItem == null)
		{
			return;
		}
		Agit_MainDlg agit_MainDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.AGIT_MAIN_DLG) as Agit_MainDlg;
		if (agit_MainDlg == null)
		{
			return;
		}
		NewGuildInventory inven = agit_MainDlg.GetInven();
		if (inven == null)
		{
			return;
		}
		ITEM item = inven.GetItem(this.m_selectedItem.m_nPosType, this.m_selectedItem.m_nItemPos);
		this.OnEventSelectItem(item);
	}

	private void OnClickItemChange(IUIObject obj)
	{
		// The select dialog reports the chosen item back through OnEventSelectItem.
		NewGuild_ItemSelectDlg newGuild_ItemSelectDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.GUILD_ITEMSELECT2_DLG) as NewGuild_ItemSelectDlg;
		if (newGuild_ItemSelectDlg != null)
		{
			newGuild_ItemSelectDlg.SetDelegate(new NewGuild_ItemSelectDlg.CallbackDelegate(this.OnEventSelectItem));
		}
	}

	private void OnClickAllCheck(IUIObject obj)
	{
		CheckBox checkBox = obj as CheckBox;
		if (checkBox == null)
		{
			return;
		}
		// Copies the master box's state to every row's column-10 check box, using 1 for checked
		// and 0 for unchecked.
		for (int i = 0; i < this.m_nlbMember.Count; i++)
		{
			UIListItemContainer item = this.m_nlbMember.GetItem(i);
			CheckBox checkBox2 = item.GetElement(10) as CheckBox;
			if (checkBox2 != null)
			{
				checkBox2.SetCheckState(checkBox.IsChecked() ? 1 : 0);
			}
		}
	}

	/// <summary>
	/// With null, the selection, bound and shown count all drop to 0, and SetCount(0) still passes
	/// its range check because the bound is 0 too. Otherwise the bound becomes the item's stack
	/// count and the count starts at 1.
	/// </summary>
	public void OnEventSelectItem(ITEM item)
	{
		if (item == null)
		{
			this.m_maxSelectCount = 0;
			this.m_selectedItem = item;
			this.m_itItem.ClearData();
			this.m_itItem.Hide(true);
			this.m_lbItemName.SetText(string.Empty);
			this.m_lbItemNum.SetText("0");
			this.m_lbItemTooltip.Text = string.Empty;
			this.SetCount(0, true);
			return;
		}
		this.m_maxSelectCount = item.m_nItemNum;
		this.m_selectedItem = item;
		UIBaseInfoLoader itemTexture = null;
		if (item != null)
		{
			itemTexture = NrTSingleton<ItemManager>.Instance.GetItemTexture(item.m_nItemUnique);
		}
		this.m_itItem.Hide(false);
		this.m_itItem.SetItemTexture(item);
		this.m_lbItemName.SetText(NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(item.m_nItemUnique));
		// This "0" is overwritten by SetCount below whenever it accepts the count 1.
		this.m_lbItemNum.SetText("0");
		ITEMINFO itemInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(item.m_nItemUnique);
		if (itemInfo != null)
		{
			string textFromItemHelper = NrTSingleton<NrTextMgr>.Instance.GetTextFromItemHelper(itemInfo.m_strToolTipTextKey);
			this.m_lbItemTooltip.Text = textFromItemHelper;
		}
		this.SetCount(1, true);
	}

	public void OnClickPlus(IUIObject obj)
	{
		this.SetCount(this.m_curSelectCount + 1, true);
	}

	public void OnClickMinus(IUIObject obj)
	{
		this.SetCount(this.m_curSelectCount - 1, true);
	}

	/// <summary>
	/// Maps the slider position to a count by truncating Value times the bound, then clamps it into
	/// 1 to the bound. With a bound of 10, 0.25 gives 2, while 0.05 gives 0 and is raised to 1;
	/// with a bound of 0 the result ends at 0. setSlide is false, so the slider is not rewritten
	/// from the value it just reported.
	/// </summary>
	public void OnChangeSlide(IUIObject obj)
	{
		int num = (int)(this.m_btItemNumSlider.Value * (float)this.m_maxSelectCount);
		if (num <= 0)
		{
			num = 1;
		}
		if (num > this.m_maxSelectCount)
		{
			num = this.m_maxSelectCount;
		}
		this.SetCount(num, false);
	}

	/// <summary>
	/// Out-of-range counts are ignored, so plus at the bound and minus at 0 do nothing.
	/// </summary>
	private void SetCount(int count, bool setSlide = true)
	{
		if (count < 0 || count > this.m_maxSelectCount)
		{
			return;
		}
		this.m_curSelectCount = count;
		this.m_lbItemNum.SetText(ANNUALIZED.Convert(count));
		if (setSlide)
		{
			this.m_btItemNumSlider.CallChangeDelegate = false;
			// A count of 3 with a bound of 12 puts the slider at 0.25; the 0 case is set directly,
			// so a bound of 0 is never divided by.
			if (count != 0)
			{
				this.m_btItemNumSlider.Value = (float)count / (float)this.m_maxSelectCount;
			}
			else
			{
				this.m_btItemNumSlider.Value = 0f;
			}
		}
	}

	/// <summary>
	/// Sends nothing unless an item is selected, its stack covers the chosen count, and at least
	/// one row is checked.
	/// </summary>
	public void OnClickGive(IUIObject obj)
	{
		if (this.m_selectedItem == null || this.m_selectedItem.m_nItemNum < this.m_curSelectCount)
		{
			return;
		}
		GS_NEWGUILD_ITEM_GIVE_REQ gS_NEWGUILD_ITEM_GIVE_REQ = new GS_NEWGUILD_ITEM_GIVE_REQ();
		gS_NEWGUILD_ITEM_GIVE_REQ.i32ItemUnique = this.m_selectedItem.m_nItemUnique;
		gS_NEWGUILD_ITEM_GIVE_REQ.i32ItemNum = this.m_curSelectCount;
		int num = 0;
		// Checked rows fill i64MemberPersonID from index 0 in list order; rows whose data is not a
		// NewGuildMember are skipped without taking a slot.
		for (int i = 0; i < this.m_nlbMember.Count; i++)
		{
			UIListItemContainer item = this.m_nlbMember.GetItem(i);
			CheckBox checkBox = item.GetElement(10) as CheckBox;
			if (checkBox != null && checkBox.IsChecked())
			{
				NewGuildMember newGuildMember = item.data as NewGuildMember;
				if (newGuildMember == null)
				{
					continue;
				}
				gS_NEWGUILD_ITEM_GIVE_REQ.i64MemberPersonID[num] = (long)newGuildMember.GetPersonID();
				num++;
			}
		}
		if (num == 0)
		{
			return;
		}
		// Fewer items than recipients posts a notify message instead of sending, so a count of 2
		// with 3 checked members stops here.
		if (this.m_curSelectCount < num)
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1143"), SYSTEM_MESSAGE_TYPE.PENALTY_MESSAGE);
			return;
		}
		SendPacket.GetInstance().SendObject(1880, gS_NEWGUILD_ITEM_GIVE_REQ);
	}
}

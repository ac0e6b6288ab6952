/*
 * Shows a paged grid of every artifact, 27 slots per page, with a drop-down that limits equipment
 * to one position type. The artifact uniques are loaded once in SetComponent. Each time the page
 * or the filter changes, ListArtifacts refreshes the excluded list, clears every slot and fills
 * slots in order. Clicking a filled slot opens a tooltip for that artifact.
 */
using GAME;
using System;
using System.Collections.Generic;
using UnityForms;

public class ArtifactsGuide_Dlg : Form
{
	public class SOLGUIDE_SLOT
	{
		public DrawTexture DT_Slot;

		public ItemTexture IT_Slot;

		public DrawTexture DT_BlackSlot;

		public DrawTexture DT_Event;

		public Box Box_New;

		public Button BT_Slot;
	}

	/// <summary>
	/// Number of slots on one page. The slot array and all the page arithmetic use it.
	/// </summary>
	private const int MAX_SLOT_COUNT = 27;

	private byte bCurrentPage;

	private byte bMaxPage;

	/// <summary>
	/// Key of the selected drop-down entry. 0 means no filter, and any other key k keeps only
	/// equipment whose position type is k + 1.
	/// </summary>
	private short i16CurrentItemType;

	private List<int> m_ListArticatsUnique = new List<int>();

	/// <summary>
	/// Artifact uniques that must not be shown. It is rebuilt from ContentsLimitManager on every
	/// refresh.
	/// </summary>
	private List<int> m_ListContentsLimit = new List<int>();

	private ArtifactsGuide_Dlg.SOLGUIDE_SLOT[] m_Sol_Slot = new ArtifactsGuide_Dlg.SOLGUIDE_SLOT[27];

	private DropDownList m_DropDownList;

	private Box m_Box_Box19;

	private Button m_Button_LeftArr;

	private Button m_Button_RightArr;

	/// <summary>
	/// Index of the next free slot on the current page. SetSlot moves it forward and ClearSlot sets
	/// it back to 0.
	/// </summary>
	private int slot;

	public ArtifactsGuide_Dlg()
	{
	}

	public override void InitializeComponent()
	{
		Form form = this;
		this.Scale = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Artifacts/DLG_ArtifactsGuide", G_ID.ARTIFACTSGUIDE_DLG, false, true);
		this.Draggable = false;
	}

	public override void SetComponent()
	{
		this.m_DropDownList = (base.GetControl("DDL_Season") as DropDownList);
		this.m_DropDownList.Reserve = false;
		this.m_DropDownList.AddValueChangedDelegate(new EZValueChangedDelegate(this.Change_ItemKind));
		this.m_Box_Box19 = (base.GetControl("Box_Box19") as Box);
		this.m_Button_LeftArr = (base.GetControl("Bt_LeftArr") as Button);
		this.m_Button_RightArr = (base.GetControl("BT_RightArr") as Button);
		this.m_Button_LeftArr.AddValueChangedDelegate(new EZValueChangedDelegate(this.On_ClickLeftArr));
		this.m_Button_RightArr.AddValueChangedDelegate(new EZValueChangedDelegate(this.On_ClickRightArr));
		base.GetControl("BT_back").AddValueChangedDelegate(new EZValueChangedDelegate(this.OnBtn_Return));
		for (int i = 0; i < 27; i++)
		{
			this.m_Sol_Slot[i] = new ArtifactsGuide_Dlg.SOLGUIDE_SLOT();
			this.m_Sol_Slot[i].DT_Slot = (base.GetControl(NrTSingleton<UIDataManager>.Instance.GetString("DT_SlotBg", (i + 1).ToString())) as DrawTexture);
			this.m_Sol_Slot[i].IT_Slot = (base.GetControl(NrTSingleton<UIDataManager>.Instance.GetString("IT_SOL", (i + 1).ToString())) as ItemTexture);
			this.m_Sol_Slot[i].BT_Slot = (base.GetControl(NrTSingleton<UIDataManager>.Instance.GetString("BT_Slot", (i + 1).ToString())) as Button);
			this.m_Sol_Slot[i].DT_BlackSlot = (base.GetControl(NrTSingleton<UIDataManager>.Instance.GetString("DT_DarkIcon", (i + 1).ToString())) as DrawTexture);
			this.m_Sol_Slot[i].BT_Slot.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnSelectSolSlot));
			this.m_Sol_Slot[i].BT_Slot.DeleteSpriteText();
		}
		this.m_ListArticatsUnique = NrTSingleton<ArtifactsManager>.Instance.GetArtifacts_UniqueList();
		// Last page index, counted from zero. For example, 60 artifacts give 2, so the label reads
		// up to 3/3.
		this.bMaxPage = (byte)(this.m_ListArticatsUnique.Count / 27);
		this.SetDropDownList_Season();
		this.ListArtifacts();
		base.ShowBlackBG(0.5f);
		base.SetScreenCenter();
	}

	public override void Update()
	{
		base.Update();
	}

	public override void OnClose()
	{
		base.OnClose();
	}

	private void SetDropDownList_Season()
	{
		this.m_DropDownList.SetViewArea(4);
		this.m_DropDownList.Clear();
		ListItem listItem = new ListItem();
		listItem.Key = (short)0;
		listItem.SetColumnStr(0, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("120"));
		this.m_DropDownList.Add(listItem);
		ListItem listItem2 = new ListItem();
		listItem2.Key = (short)1;
		listItem2.SetColumnStr(0, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1378"));
		this.m_DropDownList.Add(listItem2);
		ListItem listItem3 = new ListItem();
		listItem3.Key = (short)2;
		listItem3.SetColumnStr(0, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1390"));
		this.m_DropDownList.Add(listItem3);
		ListItem listItem4 = new ListItem();
		listItem4.Key = (short)3;
		listItem4.SetColumnStr(0, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1391"));
		this.m_DropDownList.Add(listItem4);
		this.m_DropDownList.RepositionItems();
		this.m_DropDownList.SetFirstItem();
	}

	private void CheckContentsLimit()
	{
		this.m_ListContentsLimit.Clear();
		List<long> list = NrTSingleton<ContentsLimitManager>.Instance.ListArtifactsGuideOpen();
		using (List<long>.Enumerator enumerator = list.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				long current = enumerator.Current;
				this.m_ListContentsLimit.Add((int)current);
			}
		}
	}

	private void ClearSlot()
	{
		this.slot = 0;
		for (int i = 0; i < 27; i++)
		{
			// Every slot is first set to empty with the dark overlay showing. Data 0 marks the
			// slot as empty for OnSelectSolSlot.
			this.m_Sol_Slot[i].IT_Slot.ClearData();
			this.m_Sol_Slot[i].IT_Slot.SetTexture("Win_T_ItemEmpty");
			this.m_Sol_Slot[i].BT_Slot.data = 0;
			this.m_Sol_Slot[i].DT_BlackSlot.Hide(false);
		}
	}

	private void ListArtifacts()
	{
		this.CheckContentsLimit();
		this.ClearSlot();
		// num is the index in the full artifact list, not in the page. Excluded and filtered-out
		// artifacts still take up an index. On page 1, indices 0–26 are skipped, 27–53 are looked
		// at, and the loop stops at 54. A page can therefore show fewer than 27 artifacts, and the
		// leftover slots stay empty.
		int num = 0;
		using (List<int>.Enumerator enumerator = this.m_ListArticatsUnique.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				int current = enumerator.Current;
				if (num < this.bCurrentPage * 27)
				{
					num++;
				}
				else if (num >= (this.bCurrentPage + 1) * 27)
				{
					break;
				}
				else if (this.m_ListContentsLimit.Contains(current))
				{
					num++;
				}
				else
				{
					// Only equipment items are checked against the position filter. Artifacts that
					// are not equipment pass under any filter.
					if (this.i16CurrentItemType != 0)
					{
						eITEM_PART itemPartByItemUnique = NrTSingleton<ItemManager>.Instance.GetItemPartByItemUnique(current);
						if (itemPartByItemUnique == eITEM_PART.eITEMPART_EQUIP)
						{
							eITEM_POSTYPE posTypeByItemType = NrTSingleton<ItemManager>.Instance.GetPosTypeByItemType(current);
							if ((short)posTypeByItemType != this.i16CurrentItemType + 1)
							{
								num++;
								continue;
							}
						}
					}
					this.SetSlot(current);
					num++;
				}
			}
		}
		// The page label counts from 1, as in "current/last".
		string str = NrTSingleton<UIDataManager>.Instance.GetString((this.bCurrentPage + 1).ToString(), "/", (this.bMaxPage + 1).ToString());
		this.m_Box_Box19.SetText(str);
	}

	private void SetSlot(int unique)
	{
		this.m_Sol_Slot[this.slot].IT_Slot.SetItemTexture(unique);
		this.m_Sol_Slot[this.slot].BT_Slot.data = unique;
		// The dark overlay is hidden if the player owns the artifact or has it in the inventory.
		// Otherwise it stays, marking an artifact the player does not have.
		if (NrTSingleton<ArtifactsManager>.Instance.IsHaveArtifact(unique))
		{
			this.m_Sol_Slot[this.slot].DT_BlackSlot.Hide(true);
		}
		else if (NkUserInventory.instance.GetItem(unique) != null)
		{
			this.m_Sol_Slot[this.slot].DT_BlackSlot.Hide(true);
		}
		this.slot++;
	}

	private void OnSelectSolSlot(IUIObject obj)
	{
		int num = (int)((Button)obj).Data;
		// Empty slots have data 0 and are ignored.
		if (num <= 0)
		{
			return;
		}
		ITEMINFO itemInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(num);
		// The tooltip opens only for items that carry this attribute flag.
		if (itemInfo.IsItemATB(137438953472L))
		{
			ArtifactsToolTip artifactsToolTip = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARTIFACTS_INFO) as ArtifactsToolTip;
			if (artifactsToolTip != null)
			{
				artifactsToolTip.SetToolTip_FromGuide(itemInfo);
			}
		}
	}

	public void On_ClickLeftArr(IUIObject a_cObject)
	{
		if (this.bCurrentPage > 0)
		{
			// Paging changes only the page index. The current filter stays the same.
			this.bCurrentPage -= 1;
			this.ListArtifacts();
		}
	}

	public void On_ClickRightArr(IUIObject a_cObject)
	{
		if (this.bCurrentPage < this.bMaxPage)
		{
			this.bCurrentPage += 1;
			this.ListArtifacts();
		}
	}

	public void Change_ItemKind(IUIObject obj)
	{
		ListItem listItem = this.m_DropDownList.SelectedItem.Data as ListItem;
		if (listItem == null)
		{
			return;
		}
		// The list is rebuilt only when a different key is chosen. The current page is kept.
		if (this.i16CurrentItemType != (short)listItem.Key)
		{
			this.i16CurrentItemType = (short)listItem.Key;
			this.ListArtifacts();
		}
	}

	public void OnBtn_Return(IUIObject obj)
	{
		this.Close();
	}
}

/*
 * InitializeComponent loads the layout, and Init binds the drop-downs, the arrows and eight
 * numbered sets of slot controls. ShowPage asks SlotDataProcessor for the entries, choosing its
 * method by _isHeroSeasonUniteLimit, then hands them and the page number to InitProcessor, which
 * maps each slot to one entry. Changing the season or the order goes back to page 0, and the
 * arrows step one page at a time. Clicking a filled slot opens the costume room on the kind stored
 * in that slot's button data.
 */
using System.Collections.Generic;
using UnityForms;

/// <summary>
/// The costume catalogue: the characters that have costumes, by season and sort order, a page of
/// slots at a time.
/// </summary>
public class CostumeGuide_Dlg : Form
{
	/// <summary>
	/// Builds the catalogue's data and fills the slots of a page.
	/// </summary>
	public class InitProcessor
	{
		/// <summary>
		/// One entry per character kind, keyed by the kind. A repeated kind overwrites the earlier
		/// entry, so the dictionary can end up shorter than charKinds.
		/// </summary>
		public void InitCostumeSlotData(CostumeGuide_Dlg owner, ref Dictionary<int, SolSlotData> slotDataDic, List<int> charKinds)
		{
			slotDataDic.Clear();
			for (int i = 0; i < charKinds.Count; i++)
			{
				SolSlotData data = new SolSlotData();
				data.i32KindInfo = charKinds[i];
				slotDataDic[charKinds[i]] = data;
			}
		}

		public void InitViewCostumeGuide(CostumeGuide_Dlg owner, List<COSTUMEGUIDE_SLOT> slotList, List<SolSlotData> data, int page)
		{
			for (int i = 0; i < slotList.Count; i++)
			{
				// Slot i of page p shows entry p * slots + i. Page 1 with 8 slots covers entries 8
				// to 15; with 11 entries, slots 3 to 7 get Data -1 and are blacked out.
				int index = page * slotList.Count + i;
				bool has = index < data.Count;
				slotList[i].BT_Slot.Data = has ? data[index].i32KindInfo : -1;
				slotList[i].DT_BlackSlot.Visible = !has;
			}
		}
	}

	/// <summary>
	/// Picks the catalogue entries of a season.
	/// </summary>
	public class SlotDataProcessor
	{
		public List<SolSlotData> GetSolSlotData(ref Dictionary<int, SolSlotData> slotDataDic, int season, COSTUME_SORT sort)
		{
			// Both methods return a new list of every entry in the dictionary, whatever season and
			// sort are passed.
			return new List<SolSlotData>(slotDataDic.Values);
		}

		public List<SolSlotData> GetSolSlotData_ByLegendType(ref Dictionary<int, SolSlotData> slotDataDic, int season, COSTUME_SORT sort)
		{
			return new List<SolSlotData>(slotDataDic.Values);
		}
	}

	/// <summary>
	/// The page size, used by the right arrow, and the number of numbered slot control sets looked
	/// up in Init.
	/// </summary>
	public const int SLOT_COUNT = 8;

	protected DropDownList _DDL_Season;

	protected DropDownList _DDL_Setorder;

	protected Button _btLeftArr;

	protected Button _btRightArr;

	protected List<COSTUMEGUIDE_SLOT> _slotList = new List<COSTUMEGUIDE_SLOT>();

	protected Dictionary<int, SolSlotData> _slotDataDic = new Dictionary<int, SolSlotData>();

	protected InitProcessor _initProcessor = new InitProcessor();

	protected SlotDataProcessor _slotDataProcessor = new SlotDataProcessor();

	protected int _currentPage;

	protected int _currentSeason;

	protected COSTUME_SORT _currentSort;

	/// <summary>
	/// False, the default, makes ShowPage use GetSolSlotData_ByLegendType.
	/// </summary>
	protected bool _isHeroSeasonUniteLimit;

	public override void InitializeComponent()
	{
		base.Scale = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref this.m_Form, "SolGuide/DLG_CostumeBook", G_ID.COSTUME_GUIDE_DLG, false, true);
		base.ShowBlackBG(0.5f);
		base.SetScreenCenter();
		base.Draggable = false;
		this.Init();
	}

	protected void Init()
	{
		this._DDL_Season = base.GetControl("DDL_Season") as DropDownList;
		this._DDL_Setorder = base.GetControl("DDL_Setorder") as DropDownList;
		this._btLeftArr = base.GetControl("BT_LeftArr") as Button;
		this._btRightArr = base.GetControl("BT_RightArr") as Button;
		this._DDL_Season.AddValueChangedDelegate(new EZValueChangedDelegate(this.Change_Season));
		this._DDL_Setorder.AddValueChangedDelegate(new EZValueChangedDelegate(this.Change_Setorder));
		this._btLeftArr.AddValueChangedDelegate(new EZValueChangedDelegate(this.On_ClickLeftArr));
		this._btRightArr.AddValueChangedDelegate(new EZValueChangedDelegate(this.On_ClickRightArr));
		this._slotList.Clear();
		for (int i = 0; i < CostumeGuide_Dlg.SLOT_COUNT; i++)
		{
			COSTUMEGUIDE_SLOT slot = new COSTUMEGUIDE_SLOT();
			// D2 pads the 1-based index, so i = 0 gives DT_Slot01 and i = 7 gives DT_Slot08.
			slot.DT_Slot = base.GetControl(string.Format("DT_Slot{0:D2}", i + 1)) as DrawTexture;
			slot.IT_Slot = base.GetControl(string.Format("IT_Slot{0:D2}", i + 1)) as ItemTexture;
			slot.DT_BlackSlot = base.GetControl(string.Format("DT_BlackSlot{0:D2}", i + 1)) as DrawTexture;
			slot.DT_Event = base.GetControl(string.Format("DT_Event{0:D2}", i + 1)) as DrawTexture;
			slot.Box_New = base.GetControl(string.Format("Box_New{0:D2}", i + 1)) as Box;
			slot.BT_Slot = base.GetControl(string.Format("BT_Slot{0:D2}", i + 1)) as Button;
			slot.BT_Slot.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnSelectSolSlot));
			this._slotList.Add(slot);
		}
	}

	/// <summary>
	/// Shows the first page of the current season.
	/// </summary>
	public void SetCostumeGuide()
	{
		this._currentPage = 0;
		this.ShowPage();
	}

	protected void ShowPage()
	{
		List<SolSlotData> data = this._isHeroSeasonUniteLimit ? this._slotDataProcessor.GetSolSlotData(ref this._slotDataDic, this._currentSeason, this._currentSort) : this._slotDataProcessor.GetSolSlotData_ByLegendType(ref this._slotDataDic, this._currentSeason, this._currentSort);
		this._initProcessor.InitViewCostumeGuide(this, this._slotList, data, this._currentPage);
	}

	protected virtual void Change_Season(IUIObject obj)
	{
		// The season is the selected item's index in the list, or 0 when nothing is selected.
		this._currentSeason = this._DDL_Season.SelectedItem == null ? 0 : this._DDL_Season.SelectedItem.index;
		this.SetCostumeGuide();
	}

	protected virtual void Change_Setorder(IUIObject obj)
	{
		// Only goes back to page 0 with the stored _currentSort.
		this.SetCostumeGuide();
	}

	protected virtual void On_ClickLeftArr(IUIObject a_cObject)
	{
		if (this._currentPage > 0)
		{
			this._currentPage--;
			this.ShowPage();
		}
	}

	protected virtual void On_ClickRightArr(IUIObject a_cObject)
	{
		// A next page exists only while entries remain past this one. With 17 entries, page 1
		// moves on because 16 < 17, and page 2 stops because 24 is not below 17.
		if ((this._currentPage + 1) * CostumeGuide_Dlg.SLOT_COUNT < this._slotDataDic.Count)
		{
			this._currentPage++;
			this.ShowPage();
		}
	}

	/// <summary>
	/// A slot holds its character kind (-1 when empty): the costume room opens on it.
	/// </summary>
	protected virtual void OnSelectSolSlot(IUIObject obj)
	{
		// Empty slots carry -1 and open nothing; the unboxing cast needs the int set by
		// InitViewCostumeGuide.
		if (obj == null || obj.Data == null || (int)obj.Data == -1)
		{
			return;
		}
		CostumeRoom_Dlg room = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.COSTUMEROOM_DLG) as CostumeRoom_Dlg;
		if (room != null)
		{
			room.InitCostumeRoom((int)obj.Data);
		}
	}
}

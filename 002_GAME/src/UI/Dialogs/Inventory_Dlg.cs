using System.Collections.Generic;
using GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// The player's inventory: a tab per item kind, a grid of item slots and the item action buttons.
/// Items picked for breaking down are kept until the break is sent.
/// </summary>
public class Inventory_Dlg : Form
{
	protected Toolbar m_tbToolbar;

	protected ImageView c_ivImageView;

	protected Button m_btDelete;

	protected Button m_btItemSell;

	protected Button m_btLock;

	protected Button m_btItemBreak;

	protected Button m_HelpButton;

	protected Button m_btnAddGold;

	protected int m_nCurrentTap;

	protected int m_nCurrentPage;

	protected List<ITEM> m_BreakItemList = new List<ITEM>();

	protected ImageSlot m_DragSlot;

	public int CurrentTap
	{
		get
		{
			return this.m_nCurrentTap;
		}
	}

	public List<ITEM> BreakItemList
	{
		get
		{
			return this.m_BreakItemList;
		}
	}

	public override void InitializeComponent()
	{
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref this.m_Form, "Inventory/DLG_Inventory", G_ID.INVENTORY_DLG, false, true);
	}

	public override void SetComponent()
	{
		this.m_tbToolbar = base.GetControl("ToolBar") as Toolbar;
		this.c_ivImageView = base.GetControl("ImageView_Inven") as ImageView;
		this.m_btDelete = base.GetControl("BT_Delete") as Button;
		this.m_btItemSell = base.GetControl("BT_ItemSell") as Button;
		this.m_btLock = base.GetControl("BT_Lock") as Button;
		this.m_btItemBreak = base.GetControl("BT_ItemBreak") as Button;
		this.m_HelpButton = base.GetControl("BT_Help") as Button;
		this.m_btnAddGold = base.GetControl("BT_AddGold") as Button;
		for (int i = 0; i < this.m_tbToolbar.Count; i++)
		{
			this.m_tbToolbar.Control_Tab[i].ButtonClick = new EZValueChangedDelegate(this.OnClickTab);
		}
		base.SetScreenCenter();
	}

	public void SetTap(int tap)
	{
		this.m_nCurrentTap = tap;
		this.m_tbToolbar.SetSelectTabIndex(tap);
	}

	public void MoveItem(int page)
	{
		this.m_nCurrentPage = page;
	}

	/// <summary>
	/// Ends picking several items at once: the picks are dropped.
	/// </summary>
	public void InitMultiItem()
	{
		this.m_BreakItemList.Clear();
	}

	public void AddBreakItem(ITEM item)
	{
		if (item != null && !this.m_BreakItemList.Contains(item))
		{
			this.m_BreakItemList.Add(item);
		}
	}

	public virtual void ShowUIGuide(string param1, string param2, int winID)
	{
		this.ShowUIGuideFix(param1, param2, winID, string.Empty);
	}

	/// <summary>
	/// param1 is "control,anchor,x angle,y angle": the guide's pointer is put on that control.
	/// </summary>
	public virtual void ShowUIGuideFix(string param1, string param2, int winID, string param3)
	{
		if (string.IsNullOrEmpty(param1))
		{
			return;
		}
		string[] fields = param1.Split(',');
		AutoSpriteControlBase target = base.GetControl(fields[0]);
		if (target == null)
		{
			return;
		}
		if (!this.guideWinIDList.Contains(winID))
		{
			this.guideWinIDList.Add(winID);
		}
		if (this._Touch == null)
		{
			this._Touch = UICreateControl.Button("touch", "Main_I_Touch01", 196f, 154f);
		}
		this._Touch.gameObject.SetActive(true);
		this._Touch.transform.parent = target.transform;
		this._Touch.transform.localPosition = Vector3.zero;
	}

	protected void OnClickTab(IUIObject obj)
	{
		UIPanelTab tab = obj as UIPanelTab;
		if (tab != null)
		{
			this.m_nCurrentTap = tab.index;
		}
	}

	/// <summary>
	/// A press on a slot picks it up (a second press on another slot would drop it there).
	/// </summary>
	protected void DragDrop(IUIObject obj)
	{
		this.m_DragSlot = obj.Data as ImageSlot;
	}

	/// <summary>
	/// A right press on a slot picks its item for breaking down.
	/// </summary>
	protected void On_Right_Mouse_Up(IUIObject obj)
	{
		ImageSlot slot = obj.Data as ImageSlot;
		if (slot != null && slot.c_oItem != null)
		{
			this.AddBreakItem(slot.c_oItem);
		}
	}
}

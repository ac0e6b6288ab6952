using System;
using System.Collections.Generic;
using CostumeRoomDlg;
using UnityForms;

/// <summary>
/// The costume room: the player's characters of one kind, that kind's costumes and a viewer. The
/// parts of the room are kept by their setters (CostumeRoomDlg namespace).
/// </summary>
public class CostumeRoom_Dlg : Form
{
	public ComponentVariables _variables;

	public MyCharListSetter _myCharListSetter;

	public CostumeListSetter _costumeListSetter;

	public CostumeViewerSetter _costumeViewerSetter;

	public CostumeMoneySetter _costumeMoneySetter;

	public OnOffProcessor _OnOffProcessor;

	/// <summary>
	/// The costume kind the room was opened for.
	/// </summary>
	public int _settingCostumeKind;

	protected static bool _TopMost;

	public override void InitializeComponent()
	{
		base.Scale = true;
		if (CostumeRoom_Dlg._TopMost)
		{
			this.TopMost = true;
		}
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref this.m_Form, "SolGuide/DLG_CostumeRoom", G_ID.COSTUMEROOM_DLG, false, true);
		base.ShowBlackBG(0.5f);
		base.SetScreenCenter();
		this.SetDeleagteCloseButton(new EZValueChangedDelegate(this.OnCloseBtn));
		base.Draggable = false;
		this.Init();
	}

	protected virtual void Init()
	{
		this._myCharListSetter = new MyCharListSetter(this);
		this._costumeListSetter = new CostumeListSetter(this);
		this._costumeViewerSetter = new CostumeViewerSetter(this);
		this._variables = new ComponentVariables(this);
		this._costumeMoneySetter = new CostumeMoneySetter(this);
		this._OnOffProcessor = new OnOffProcessor(this);
		ItemMallDlg.CloseCallback += this.ItemMallClosed;
	}

	/// <summary>
	/// Opens the room on a costume kind: the player's characters of it, its costumes and the view.
	/// </summary>
	public void InitCostumeRoom(int costumeKind)
	{
		this._settingCostumeKind = costumeKind;
		this._OnOffProcessor.Init(costumeKind);
		this.MyCharListSetting(null);
		this._costumeListSetter.InitCostumeListBox(this._variables._costumeListBox, costumeKind);
		this._costumeViewerSetter.InitCostumeView(this.GetBaseCostumeData(costumeKind));
	}

	/// <summary>
	/// After a buy (or a money change) the list and, when asked, the characters are rebuilt.
	/// </summary>
	public void Refresh(bool refreshMyChar, bool refreshList = true)
	{
		if (refreshMyChar)
		{
			this.MyCharListSetting(this._myCharListSetter._SelectedSolInfo);
		}
		if (refreshList)
		{
			this._costumeListSetter.InitCostumeListBox(this._variables._costumeListBox, this._settingCostumeKind);
		}
	}

	/// <summary>
	/// Lists the player's characters of the room's kind, strongest first; the given one (else the
	/// first) is picked.
	/// </summary>
	protected virtual void MyCharListSetting(NkSoldierInfo initSelectedSolInfo)
	{
		List<NkSoldierInfo> solList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetAllSolList().FindAll(x => x.GetCharKind() == this._settingCostumeKind);
		new CostumeRoomDlg.MY_CHAR_LIST.SortProcessor().SortMySolListByPower(ref solList);
		this._myCharListSetter._SelectedSolInfo = (initSelectedSolInfo != null || solList.Count == 0) ? initSelectedSolInfo : solList[0];
		this._myCharListSetter._listItemSetter.SetMySolList(ref this._variables._mySolKindListBox, ref solList);
	}

	protected CharCostumeInfo_Data GetBaseCostumeData(int costumeKind)
	{
		return NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeData(costumeKind);
	}

	protected void SetDeleagteCloseButton(EZValueChangedDelegate del)
	{
		Button close = base.GetControl("BT_Close") as Button;
		if (close != null)
		{
			close.SetValueChangedDelegate(del);
		}
	}

	protected void OnCloseBtn(IUIObject obj)
	{
		this._OnOffProcessor.SyncOnOffInfo();
		this.Close();
	}

	public override void OnClose()
	{
		ItemMallDlg.CloseCallback -= this.ItemMallClosed;
	}

	/// <summary>
	/// Coming back from the item mall (a costume may have been bought): the list is rebuilt.
	/// </summary>
	protected void ItemMallClosed()
	{
		this.Refresh(false, true);
	}
}

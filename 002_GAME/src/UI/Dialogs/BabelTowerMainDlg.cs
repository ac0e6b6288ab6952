using System.Collections;
using System.Collections.Generic;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The babel tower's stages for one floor type (normal or hard): each floor and sub floor with
/// whether it is cleared, the hidden stage and the VIP level. Choosing a stage asks to open its
/// room; a cleared stage offers repeat runs (the auto-clear prompt); the hidden floors and the list
/// of open rooms to join are a button away.
/// </summary>
public class BabelTowerMainDlg : Form
{
	private const int COLUMN_STAGE = 0;
	private const int COLUMN_CLEAR = 1;
	private const int COLUMN_REPEAT = 2;

	private NewListBox m_nlbFloor;

	private Label m_lbFloorType;

	private Label m_lbHiddenState;

	private Label m_lbVipLevel;

	private Button m_btHidden;

	private int m_nSelectFloor;

	/// <summary>
	/// The floor type listed: the one last entered (normal until then); callers and the type
	/// buttons change it.
	/// </summary>
	public short FloorType = 1;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "BabelTower/DLG_BabelTowerMain", G_ID.BABELTOWER_MAIN_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbFloor = base.GetControl("NLB_Floor") as NewListBox;
		this.m_lbFloorType = base.GetControl("LB_FloorType") as Label;
		this.m_lbHiddenState = base.GetControl("LB_HiddenState") as Label;
		this.m_lbVipLevel = base.GetControl("LB_VipLevel") as Label;
		(base.GetControl("BT_Normal") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickNormal));
		(base.GetControl("BT_Hard") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickHard));
		(base.GetControl("BT_RoomList") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickRoomList));
		this.m_btHidden = base.GetControl("BT_Hidden") as Button;
		this.m_btHidden.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickHidden));
		this.m_btHidden.Visible = !NrTSingleton<ContentsLimitManager>.Instance.IsBabelTowerHiddenLimit();
		BabelTowerManager kManager = NrTSingleton<BabelTowerManager>.Instance;
		if (kManager.GetEnterFloorType() > 0)
		{
			this.FloorType = kManager.GetEnterFloorType();
			this.m_nSelectFloor = kManager.GetEnterFloor();
		}
		this.UpdateBabelTowerHidden_State();
		this.UpdateVipBonus();
	}

	/// <summary>
	/// Redraws the list with the latest clear data as the window shows.
	/// </summary>
	public override void Show()
	{
		this.ShowList(this.m_nSelectFloor);
		base.Show();
	}

	/// <summary>The name of a floor type: normal (450) or hard (2784).</summary>
	public static string GetFloorTypeText(short i16FloorType)
	{
		return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface((i16FloorType == 2) ? "2784" : "450");
	}

	/// <summary>"Floor 3-2": sub floors are kept from 0 and shown from 1.</summary>
	public static string GetStageText(short i16Floor, short i16SubFloor)
	{
		string strText = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("858"), "floor", i16Floor, "subfloor", i16SubFloor + 1);
		return strText;
	}

	/// <summary>
	/// Lists the stages (floor and sub floor) of the floor type, lowest first, and selects the
	/// first stage of the given floor.
	/// </summary>
	public void ShowList(int nFloor)
	{
		this.m_nSelectFloor = nFloor;
		this.m_lbFloorType.SetText(GetFloorTypeText(this.FloorType));
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		List<BABELTOWER_DATA> kStages = new List<BABELTOWER_DATA>();
		ICollection kRows = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<BABELTOWER_DATA>();
		if (kRows != null)
		{
			foreach (BABELTOWER_DATA kData in kRows)
			{
				if (kData.m_nFloorType == this.FloorType)
				{
					kStages.Add(kData);
				}
			}
		}
		kStages.Sort((a, b) => (a.m_nFloor != b.m_nFloor) ? a.m_nFloor.CompareTo(b.m_nFloor) : a.m_nSubFloor.CompareTo(b.m_nSubFloor));
		this.m_nlbFloor.Clear();
		int nSelect = -1;
		for (int i = 0; i < kStages.Count; i++)
		{
			BABELTOWER_DATA kData = kStages[i];
			bool bClear = kMyCharInfo.IsBabelClear(kData.m_nFloor, kData.m_nSubFloor, this.FloorType);
			NewListItem item = new NewListItem(this.m_nlbFloor.ColumnNum, true, string.Empty, new EZValueChangedDelegate(this.OnClickFloor));
			item.SetListItemData(COLUMN_STAGE, GetStageText(kData.m_nFloor, kData.m_nSubFloor));
			item.SetListItemData(COLUMN_CLEAR, bClear ? NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("289") : string.Empty);
			item.SetListItemData(COLUMN_REPEAT, string.Empty, kData, new EZValueChangedDelegate(this.OnClickRepeat), null, bClear);
			item.Data = kData;
			this.m_nlbFloor.Add(item);
			if (nSelect < 0 && kData.m_nFloor == nFloor)
			{
				nSelect = i;
			}
		}
		this.m_nlbFloor.RepositionItems();
		if (nSelect >= 0)
		{
			this.m_nlbFloor.SetSelectedItem(nSelect);
		}
	}

	public void UpdateBabelTowerHidden_State()
	{
		this.m_lbHiddenState.SetText(GetHiddenStateText());
	}

	/// <summary>
	/// The hidden stage open to the player, as the hidden floors name it (the adventure map shows it too).
	/// </summary>
	public static string GetHiddenStateText()
	{
		short i16HiddenStage = (short)NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(eCHAR_SUBDATA.BABELTOWER_HIDDENSTATE_ID);
		string strText = string.Empty;
		if (NrTSingleton<BabelTowerManager>.Instance.GetBabelTowerHiddenData(i16HiddenStage) != null)
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("381"), "type", NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4495") + " ", "floor", i16HiddenStage);
		}
		return strText;
	}

	public void UpdateVipBonus()
	{
		string strText = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2790"), "level", NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.VipLevel);
		this.m_lbVipLevel.SetText(strText);
	}

	private void SetFloorType(short i16FloorType)
	{
		this.FloorType = i16FloorType;
		this.ShowList(0);
	}

	private void OnClickNormal(IUIObject obj)
	{
		this.SetFloorType(1);
	}

	private void OnClickHard(IUIObject obj)
	{
		this.SetFloorType(2);
	}

	private void OnClickHidden(IUIObject obj)
	{
		NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BABELTOWERHIDDEN_DLG);
	}

	/// <summary>The open rooms of this floor type; the answer shows them (BabelTowerOpenRoomListDlg).</summary>
	private void OnClickRoomList(IUIObject obj)
	{
		GS_BABELTOWER_OPENROOMLIST_GET_REQ kReq = new GS_BABELTOWER_OPENROOMLIST_GET_REQ();
		kReq.i16FloorType = this.FloorType;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BABELTOWER_OPENROOMLIST_GET_REQ, kReq);
	}

	private void OnClickFloor(IUIObject obj)
	{
		BABELTOWER_DATA kData = obj.Data as BABELTOWER_DATA;
		if (kData != null)
		{
			RequestGoLobby(GS_BABELTOWER_GOLOBBY_REQ.MODE.OPEN, 0L, kData.m_nFloor, kData.m_nSubFloor, this.FloorType);
		}
	}

	/// <summary>Asks to open a room of the stage, or to enter the open room of its leader.</summary>
	public static void RequestGoLobby(GS_BABELTOWER_GOLOBBY_REQ.MODE eMode, long i64LeaderPersonID, short i16Floor, short i16SubFloor, short i16FloorType)
	{
		GS_BABELTOWER_GOLOBBY_REQ kReq = new GS_BABELTOWER_GOLOBBY_REQ();
		kReq.mode = (byte)eMode;
		kReq.nPersonID = i64LeaderPersonID;
		kReq.babel_floor = i16Floor;
		kReq.babel_subfloor = i16SubFloor;
		kReq.Babel_FloorType = i16FloorType;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BABELTOWER_GOLOBBY_REQ, kReq);
	}

	/// <summary>
	/// Repeat runs of a cleared stage: the auto-clear prompt for it. The stage is kept as the last
	/// played one of its type, the floor the runs go to (as BabelAbyss_MainDlg.RepeatBabelStart keeps it).
	/// </summary>
	private void OnClickRepeat(IUIObject obj)
	{
		BABELTOWER_DATA kData = obj.Data as BABELTOWER_DATA;
		if (kData == null)
		{
			return;
		}
		bool bHard = this.FloorType == 2;
		UnityEngine.PlayerPrefs.SetInt(bHard ? NrPrefsKey.LASTPLAY_BABELFLOOR_HARD : NrPrefsKey.LASTPLAY_BABELFLOOR, kData.m_nFloor);
		UnityEngine.PlayerPrefs.SetInt(bHard ? NrPrefsKey.LASTPLAY_BABELSUBFLOOR_HARD : NrPrefsKey.LASTPLAY_BABELSUBFLOOR, kData.m_nSubFloor);
		BabelTower_ContinueBattle_Dlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.DLG_MSGBOX_AUTOCLEAR_DLG) as BabelTower_ContinueBattle_Dlg;
		if (kDlg != null)
		{
			kDlg.SetBabelTowerInfo(kData.m_nFloor, this.FloorType);
		}
	}
}

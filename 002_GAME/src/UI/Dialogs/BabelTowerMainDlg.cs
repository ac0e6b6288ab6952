using System.Collections;
using System.Collections.Generic;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The babel tower's stages for one floor type: each floor and sub floor with whether it is
/// cleared, the hidden reward state and the VIP level; choosing a stage asks to go to its lobby.
/// </summary>
public class BabelTowerMainDlg : Form
{
	private NewListBox m_nlbFloor;

	private Label m_lbHiddenState;

	private Label m_lbVipLevel;

	private int m_nSelectFloor;

	public short FloorType = 1;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "BabelTower/DLG_BabelTowerMain", G_ID.BABELTOWER_MAIN_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbFloor = base.GetControl("NLB_Floor") as NewListBox;
		this.m_lbHiddenState = base.GetControl("LB_HiddenState") as Label;
		this.m_lbVipLevel = base.GetControl("LB_VipLevel") as Label;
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

	/// <summary>
	/// Lists the stages (floor and sub floor) of the floor type, lowest first, and selects the
	/// first stage of the given floor.
	/// </summary>
	public void ShowList(int nFloor)
	{
		this.m_nSelectFloor = nFloor;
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
			NewListItem item = new NewListItem(this.m_nlbFloor.ColumnNum, true, string.Empty, new EZValueChangedDelegate(this.OnClickFloor));
			item.SetListItemData(0, string.Format("{0}-{1}", kData.m_nFloor, kData.m_nSubFloor));
			item.SetListItemData(1, kMyCharInfo.IsBabelClear(kData.m_nFloor, kData.m_nSubFloor, this.FloorType) ? "CLEAR" : string.Empty);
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
		this.m_lbHiddenState.SetText(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(eCHAR_SUBDATA.BABELTOWER_HIDDENSTATE_ID).ToString());
	}

	public void UpdateVipBonus()
	{
		this.m_lbVipLevel.SetText(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.VipLevel.ToString());
	}

	private void OnClickFloor(IUIObject obj)
	{
		BABELTOWER_DATA kData = obj.Data as BABELTOWER_DATA;
		if (kData == null)
		{
			return;
		}
		GS_BABELTOWER_GOLOBBY_REQ kReq = new GS_BABELTOWER_GOLOBBY_REQ();
		kReq.mode = 0;
		kReq.babel_floor = kData.m_nFloor;
		kReq.babel_subfloor = kData.m_nSubFloor;
		kReq.Babel_FloorType = this.FloorType;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BABELTOWER_GOLOBBY_REQ, kReq);
	}
}

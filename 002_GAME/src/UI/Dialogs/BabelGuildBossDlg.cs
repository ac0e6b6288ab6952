using System.Collections.Generic;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The guild boss floors of the babel tower: per floor its boss and the state of the own room there.
/// </summary>
public class BabelGuildBossDlg : Form
{
	private NewListBox m_nlbFloor;

	private SortedSet<short> m_kFloors = new SortedSet<short>();

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "BabelTower/DLG_BabelGuildBoss", G_ID.BABEL_GUILDBOSS_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbFloor = base.GetControl("NLB_Floor") as NewListBox;
		base.SetScreenCenter();
	}

	/// <summary>
	/// Redraws the list with the floor's boss and the own room state on it.
	/// </summary>
	public void UpdateFloor(short i16Floor)
	{
		this.m_kFloors.Add(i16Floor);
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		this.m_nlbFloor.Clear();
		foreach (short i16ListFloor in this.m_kFloors)
		{
			BABEL_GUILDBOSS kBoss = NrTSingleton<BabelTowerManager>.Instance.GetBabelGuildBossinfo(i16ListFloor);
			NrCharKindInfo kKindInfo = (kBoss != null) ? NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(kBoss.m_nBossKind) : null;
			NEWGUILD_MY_BOSS_ROOMINFO kRoom = kMyCharInfo.GetGuildBossMyRoomInfo(i16ListFloor);
			NewListItem item = new NewListItem(this.m_nlbFloor.ColumnNum, true, string.Empty);
			item.SetListItemData(0, i16ListFloor.ToString());
			item.SetListItemData(1, (kKindInfo != null) ? kKindInfo.GetName() : string.Empty);
			item.SetListItemData(2, (kRoom != null) ? kRoom.ui8PlayState.ToString() : string.Empty);
			item.Data = i16ListFloor;
			this.m_nlbFloor.Add(item);
		}
		this.m_nlbFloor.RepositionItems();
	}
}

using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// Picks one own soldier for the opener: the new leader, an alchemy element, or a (demigod)
/// knight for a slot. The rows list the soldiers that fit, sorted by SolSortType.
/// </summary>
public class SolMilitarySelectDlg : Form
{
	public enum LoadType
	{
		SOLMILITARYGROUP_LEADERCHANGE,
		ALCHEMY_ELEMENT,
		KNIGHTS,
		DEMIGOD_KNIGHTS
	}

	/// <summary>
	/// By level is COMPARE_TYPE.COMPARE_SORt_BY_LEVEL (0); openers pass 1 for alchemy and 2 for
	/// knights and the leader.
	/// </summary>
	public enum eSOL_SORT_TYPE
	{
		SOL_SORT_BY_LEVEL,
		SOL_SORT_BY_GRADE,
		SOL_SORT_BY_KNIGHTS
	}

	public int SolSortType;

	protected NewListBox m_nlbSolList;

	protected List<NkSoldierInfo> m_SolList = new List<NkSoldierInfo>();

	private LoadType m_LoadType;

	private NkSoldierInfo m_MainSol;

	private eALCHEMY_TYPE m_AlchemyType;

	private NkSoldierInfo m_ElementSol;

	private int m_ElementCharKind;

	private byte m_ElementGrade;

	private int m_ElementLevel;

	private bool m_bSpecialSol;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/DLG_SolMilitarySelect", G_ID.SOL_MILITARY_SELECT_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbSolList = base.GetControl("NLB_SolList") as NewListBox;
	}

	public void SetLoadType(LoadType loadType)
	{
		this.m_LoadType = loadType;
		this.Refresh();
	}

	/// <summary>
	/// The knight's main soldier and slot; a pick fills that slot.
	/// </summary>
	public void SetKnightsElement(NkSoldierInfo mainSol, byte slotIndex)
	{
		this.m_MainSol = mainSol;
		NrTSingleton<NrKnightsManager>.Instance.MainSolID = mainSol.GetSolID();
		NrTSingleton<NrKnightsManager>.Instance.SlotIndex = slotIndex;
		this.Refresh();
	}

	/// <summary>
	/// The element slot's need: the kind, at least the grade and level. With bSpecialSol a soldier
	/// of another kind may stand in (a special soldier).
	/// </summary>
	public void SetAlchemyElement(eALCHEMY_TYPE alchemyType, NkSoldierInfo elementSol, int charKind, byte grade, int level, bool bSpecialSol)
	{
		this.m_AlchemyType = alchemyType;
		this.m_ElementSol = elementSol;
		this.m_ElementCharKind = charKind;
		this.m_ElementGrade = grade;
		this.m_ElementLevel = level;
		this.m_bSpecialSol = bSpecialSol;
		this.Refresh();
	}

	public void SetFocus()
	{
		this.Show();
	}

	/// <summary>
	/// Closes the picker when the form it was opened for asks.
	/// </summary>
	public void CloseByParent(int parentWindowID)
	{
		this.Close();
	}

	/// <summary>
	/// Rebuilds the rows from the own soldiers that fit the load type.
	/// </summary>
	public void Refresh()
	{
		this.m_SolList.Clear();
		List<NkSoldierInfo> owned = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSolList();
		for (int i = 0; i < owned.Count; i++)
		{
			if (this.IsSelectable(owned[i]))
			{
				this.m_SolList.Add(owned[i]);
			}
		}
		this.SetSortList();
	}

	public void SetSortList()
	{
		this.m_SolList.Sort(delegate(NkSoldierInfo a, NkSoldierInfo b)
		{
			if (this.SolSortType == (int)eSOL_SORT_TYPE.SOL_SORT_BY_GRADE && a.GetGrade() != b.GetGrade())
			{
				return b.GetGrade().CompareTo(a.GetGrade());
			}
			if (this.SolSortType == (int)eSOL_SORT_TYPE.SOL_SORT_BY_KNIGHTS && a.GetFightPower() != b.GetFightPower())
			{
				return b.GetFightPower().CompareTo(a.GetFightPower());
			}
			return b.GetLevel().CompareTo(a.GetLevel());
		});
		this.ShowSolList();
	}

	/// <summary>
	/// A soldier's look changed: its row is drawn again.
	/// </summary>
	public void Refresh_KnightsSolSelect(NkSoldierInfo solInfo)
	{
		int index = this.m_SolList.FindIndex((NkSoldierInfo s) => s.GetSolID() == solInfo.GetSolID());
		if (index >= 0)
		{
			this.m_SolList[index] = solInfo;
			this.m_nlbSolList.UpdateContents(index, this.MakeSolRow(solInfo));
		}
	}

	protected void ShowSolList()
	{
		this.m_nlbSolList.Clear();
		for (int i = 0; i < this.m_SolList.Count; i++)
		{
			this.m_nlbSolList.Add(this.MakeSolRow(this.m_SolList[i]));
		}
		this.m_nlbSolList.RepositionItems();
	}

	private NewListItem MakeSolRow(NkSoldierInfo solInfo)
	{
		NewListItem item = new NewListItem(this.m_nlbSolList.ColumnNum, true, string.Empty, new EZValueChangedDelegate(this.OnClickSol));
		item.Data = solInfo;
		item.SetListItemData(0, solInfo.GetName());
		item.SetListItemData(1, solInfo.GetLevel().ToString());
		item.SetListItemData(2, solInfo.GetFightPower().ToString());
		return item;
	}

	private bool IsSelectable(NkSoldierInfo solInfo)
	{
		switch (this.m_LoadType)
		{
		case LoadType.SOLMILITARYGROUP_LEADERCHANGE:
			return !solInfo.IsLeader();
		case LoadType.ALCHEMY_ELEMENT:
			if (this.m_ElementSol != null && this.m_ElementSol.GetSolID() == solInfo.GetSolID())
			{
				return false;
			}
			if (solInfo.GetGrade() < this.m_ElementGrade || solInfo.GetLevel() < this.m_ElementLevel)
			{
				return false;
			}
			return solInfo.GetCharKind() == this.m_ElementCharKind || this.m_bSpecialSol;
		default:
			return this.m_MainSol == null || (this.m_MainSol.GetSolID() != solInfo.GetSolID() && !solInfo.IsLeader());
		}
	}

	protected virtual void OnSelectSol(NkSoldierInfo solInfo)
	{
		switch (this.m_LoadType)
		{
		case LoadType.SOLMILITARYGROUP_LEADERCHANGE:
		{
			GS_CHARACTER_SUBDATA_REQ req = new GS_CHARACTER_SUBDATA_REQ();
			req.kCharSubData.nSubDataType = (int)GAME.eCHAR_SUBDATA.LEADER_SOLID;
			req.kCharSubData.nSubDataValue = solInfo.GetSolID();
			SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_CHARACTER_SUBDATA_REQ, req);
			break;
		}
		case LoadType.ALCHEMY_ELEMENT:
			if (this.m_AlchemyType == eALCHEMY_TYPE.eALCHEMY_TYPE_DEMIGOD)
			{
				DemigodAlchemy_DLG demigodDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.DEMIGOD_ALCHEMY_DLG) as DemigodAlchemy_DLG;
				if (demigodDlg != null)
				{
					demigodDlg.Set_ElementSoldier(solInfo, solInfo.GetCharKind() != this.m_ElementCharKind);
				}
			}
			else
			{
				SoldierAlchemy_DLG alchemyDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLDIER_ALCHEMY_DLG) as SoldierAlchemy_DLG;
				if (alchemyDlg != null)
				{
					alchemyDlg.Set_ElementSoldier(solInfo);
				}
			}
			break;
		case LoadType.KNIGHTS:
			NrTSingleton<NrKnightsManager>.Instance.Request_KnightsSet(solInfo.GetSolID());
			break;
		case LoadType.DEMIGOD_KNIGHTS:
			NrTSingleton<DemigodManager>.Instance.Request_DemigodKnightSet(solInfo.GetSolID());
			break;
		}
		this.Close();
	}

	private void OnClickSol(IUIObject obj)
	{
		NkSoldierInfo solInfo = obj.Data as NkSoldierInfo;
		if (solInfo != null)
		{
			this.OnSelectSol(solInfo);
		}
	}
}

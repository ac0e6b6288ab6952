using System.Collections.Generic;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// Soldier composition: a base soldier, the soldiers used up on it (sub soldiers) and those
/// extracted; the open dialog is reachable as Instance.
/// </summary>
public class SolComposeMainDlg : Form
{
	public static SolComposeMainDlg Instance;

	private NkSoldierInfo m_BaseSol;

	private SOLCOMPOSE_TYPE m_eComposeType;

	private List<long> m_SubSolList = new List<long>();

	private List<long> m_ExtractSolList = new List<long>();

	private GS_EXPLUS_EVOLUTION_ACK m_kExPlusEvolutionResult;

	public override void SetComponent()
	{
		SolComposeMainDlg.Instance = this;
	}

	public override void OnClose()
	{
		if (SolComposeMainDlg.Instance == this)
		{
			SolComposeMainDlg.Instance = null;
		}
	}

	public void SelectBase(NkSoldierInfo solInfo)
	{
		this.m_BaseSol = solInfo;
		this.m_SubSolList.Clear();
	}

	public void SetComposeType(SOLCOMPOSE_TYPE type)
	{
		this.m_eComposeType = type;
		this.ClearList();
	}

	public SOLCOMPOSE_TYPE GetComposeType()
	{
		return this.m_eComposeType;
	}

	public void ClearList()
	{
		this.m_SubSolList.Clear();
		this.m_ExtractSolList.Clear();
	}

	/// <summary>
	/// The sub soldiers picked for the base: the ones still in the player's list.
	/// </summary>
	public void MakeSubSolList()
	{
		NrCharUser user = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
		if (user == null)
		{
			return;
		}
		this.m_SubSolList.RemoveAll((long solID) => user.GetPersonInfoUser().GetSoldierInfoFromSolID(solID) == null);
	}

	public bool ContainSubSoldier(long solID)
	{
		return this.m_SubSolList.Contains(solID);
	}

	public bool ContainExtractSoldier(long solID)
	{
		return this.m_ExtractSolList.Contains(solID);
	}

	public int GetExtractSolCount()
	{
		return this.m_ExtractSolList.Count;
	}

	public void InitExtract()
	{
		this.m_ExtractSolList.Clear();
	}

	public void RefreshSelectExtract()
	{
		this.m_ExtractSolList.RemoveAll((long solID) => this.m_SubSolList.Contains(solID));
	}

	/// <summary>
	/// Recomputes the cost and result of the current choice (shown when drawn).
	/// </summary>
	public void CalcData()
	{
		this.RefreshSelectExtract();
	}

	public void CalcumData()
	{
		this.CalcData();
	}

	public void RefreshMoney()
	{
		this.CalcData();
	}

	public void Set_KnightComponent()
	{
		this.SetComposeType(SOLCOMPOSE_TYPE.COMPOSE);
	}

	public void SetExPlusEvolutionResult(GS_EXPLUS_EVOLUTION_ACK result)
	{
		this.m_kExPlusEvolutionResult = result;
	}
}

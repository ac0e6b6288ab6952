/*
 * Holds the widgets and identifiers for one soldier slot in a colosseum battle dialog.
 * SetBattleSoldierData fills the slot from a battle character, ResetSolData hides its status
 * markers, and UpdateDemiGodIcon later reapplies the demigod icon and frame from the demigod kind
 * stored earlier.
 */
using UnityEngine;
using UnityForms;

public class Battle_NewColosseumBattleSolData
{
	public Label m_lbAttTarget;
	public DrawTexture m_dtDieSol;
	public DrawTexture m_dtDieMark;
	public DrawTexture m_dtSolFrame;
	public DrawTexture m_dtSolImage;
	public DrawTexture m_dtStateIcon;
	public DrawTexture m_dtAttTarget;
	public DrawTexture m_dtFinishSol;
	public DrawTexture m_dtDemiGodIcon;
	public ItemTexture m_itActiveSol;
	public GameObject m_ActiveEffect;
	public long m_i64SolID;
	public int m_i32CharKind;
	public int m_i32DemiGodCharKind;
	public byte m_ui8AttackOrder;

	public Battle_NewColosseumBattleSolData()
	{

	}

	/// <summary>
	/// Hides only the death, state, finish and active markers; the portrait, frame and attack-order
	/// label are left as they are.
	/// </summary>
	public void ResetSolData()
	{
		m_dtDieMark.Visible = false;
		m_dtStateIcon.Visible = false;
		m_dtFinishSol.Visible = false;
		m_itActiveSol.Visible = false;
	}

	public void SetBattleSoldierData(byte ui8AttackOrder, int i32DemiGodCharKind, NkBattleChar BattleChar, bool bIsMyTeamDlg)
	{
		// Any failed check returns before anything is written, so the slot keeps whatever data it
		// showed before.
		if (BattleChar == null)
			return;

		if (BattleChar.GetSoldierInfo() == null)
			return;

		if (BattleChar.GetSoldierInfo().IsValid() == false)
			return;

		m_i64SolID = BattleChar.GetSolID();
		int i32CostumeIndex = (int)BattleChar.GetSoldierInfo().GetSolSubData(GAME.eSOL_SUBDATA.eSS_COSTUME);
		string strTextureName = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(i32CostumeIndex);

		// 리플레이 캐릭터 정보 숨김
		if (bIsMyTeamDlg && Battle.Replay == false && BattleChar.GetSoldierInfo().IsAtbCommonFlag(32L))
		{
			strTextureName = string.Empty;
		}

		m_dtSolImage.SetTexture(eCharImageType.SMALL, BattleChar.GetSoldierInfo().GetCharKind(), -1, strTextureName);
		m_i32CharKind = BattleChar.GetCharKindInfo().GetCharKind();
		// The demigod frame is used only in the player's own team dialog; otherwise grade 10 or
		// above gets the event frame, and a lower grade leaves the frame unchanged.
		if (i32DemiGodCharKind != 0 && bIsMyTeamDlg == true)
		{
			m_dtSolFrame.SetTexture("Win_I_DemigodFrame");
		}
		else
		{
			if (BattleChar.GetSoldierInfo().GetGrade() >= 10)
				m_dtSolFrame.SetTexture("Win_I_EventSol");
		}

		m_dtAttTarget.Visible = true;
		m_lbAttTarget.Visible = true;
		m_ui8AttackOrder = ui8AttackOrder;
		// Attack order 3, for example, shows "3".
		m_lbAttTarget.Text = ui8AttackOrder.ToString();

		UIBaseInfoLoader Texture = NrTSingleton<DemigodManager>.Instance.Get_NatureUpdateIconTexture(i32DemiGodCharKind);
		// When no icon is found, the stored demigod kind is left at its previous value.
		if((object)Texture != null)
		{
			m_i32DemiGodCharKind = i32DemiGodCharKind;
			if(bIsMyTeamDlg == true)
				m_dtDemiGodIcon.SetTexture(Texture);
		}
	}

	public void UpdateDemiGodIcon()
	{
		// This uses only the kind stored by SetBattleSoldierData, so it has an effect only after
		// that call has found an icon.
		UIBaseInfoLoader Texture = NrTSingleton<DemigodManager>.Instance.Get_NatureUpdateIconTexture(m_i32DemiGodCharKind);
		if ((object)Texture == null)
			return;

		m_dtDemiGodIcon.SetTexture(Texture);
		m_dtSolFrame.SetTexture("Win_I_DemigodFrame");
	}
}

/*
 * Plain holders for the per-unit controls of an arena view: grid, face, frame, power and number in
 * one, and a clicked unit's details in the other.
 */
using UnityForms;

class ArenaSolInfo
{
	public	DrawTexture m_DT_5x4Grid = null;
	public DrawTexture m_DT_5x4SolFace = null;
	public DrawTexture m_DT_5x4BoxFrame = null;
	public DrawTexture m_DT_5x4PowerBG = null;
	public Label m_LB_5x4SolPower = null;

	public Label m_LB_SolNum	= null;

}

class ClickSolInfo
{
	public DrawTexture m_DT_Back = null;
	public Label m_LB_Name = null;
	public Label m_LB_Type = null;
	public Label m_LB_Skill = null;
	public Label m_LB_MythSkill = null;
}

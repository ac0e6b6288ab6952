using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class SolDetail_Skill_Dlg : Form
{
	private int m_SkillData0;

	private int m_SkillData1;

	private bool m_SkillData2;

	private bool m_SkillData3;

	private int m_SkillData4;

	private int m_ArtifactSkill0;

	private string m_ArtifactSkill1;

	private int m_ArtifactSkill2;

	private int m_LocationZ_DepthChange0;

	private bool m_LocationZ_DepthChange1;

	public void SetSkillData(int skillData0, int skillData1, bool skillData2, bool skillData3, int skillData4)
	{
		this.m_SkillData0 = skillData0;
		this.m_SkillData1 = skillData1;
		this.m_SkillData2 = skillData2;
		this.m_SkillData3 = skillData3;
		this.m_SkillData4 = skillData4;
	}

	public void SetArtifactSkill(int artifactSkill0, string artifactSkill1, int artifactSkill2)
	{
		this.m_ArtifactSkill0 = artifactSkill0;
		this.m_ArtifactSkill1 = artifactSkill1;
		this.m_ArtifactSkill2 = artifactSkill2;
	}

	public void SetLocationZ_DepthChange(int locationZ_DepthChange0, bool locationZ_DepthChange1)
	{
		this.m_LocationZ_DepthChange0 = locationZ_DepthChange0;
		this.m_LocationZ_DepthChange1 = locationZ_DepthChange1;
	}
}

using TsLibs;

/// <summary>A player skill: its icon, highest level, texts and where it works (ATB codes, parsed by the table).</summary>
public class PLAYER_SKILL_BASE : NrTableData
{
	public int m_nSkillUnique;

	public int mPlayerSkillIconUnique;

	public int m_nSkillMaxLevel;

	public string m_strTextKey = string.Empty;

	public string m_strSkillTargetWeaponType = string.Empty;

	public long m_nSkillTargetWeaponType;

	public string m_strUseBattleRoomTypeATB = string.Empty;

	public long m_nUseBattleRoomTypeATB;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nSkillUnique);
		row.GetColumn(i++, out this.mPlayerSkillIconUnique);
		row.GetColumn(i++, out this.m_nSkillMaxLevel);
		row.GetColumn(i++, out this.m_strTextKey);
		row.GetColumn(i++, out this.m_strSkillTargetWeaponType);
		row.GetColumn(i++, out this.m_strUseBattleRoomTypeATB);
	}

	public bool CheckTargetWeaponType(long i64WeaponType)
	{
		return (this.m_nSkillTargetWeaponType & i64WeaponType) != 0;
	}

	public bool CheckUseBattleRoomType(long i64BattleRoomType)
	{
		return (this.m_nUseBattleRoomTypeATB & i64BattleRoomType) != 0;
	}
}

/// <summary>
/// A player skill at one level: tooltip and parameters (type and value). Levels above 1 are built
/// from the level below and the include row (Set).
/// </summary>
public class PLAYER_SKILL_DETAIL : NrTableData
{
	public const int MAX_PARAM = 3;

	public int m_nSkillUnique;

	public int m_nSkillLevel;

	public string m_nSkillTooltip = string.Empty;

	public int[] m_nSkillDetailParamType = new int[MAX_PARAM];

	public int[] m_nSkillDetailParamValue = new int[MAX_PARAM];

	/// <summary>Bit (1 &lt;&lt; type) of every parameter type the skill has.</summary>
	public long m_nSkillDetailATB;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nSkillUnique);
		row.GetColumn(i++, out this.m_nSkillLevel);
		row.GetColumn(i++, out this.m_nSkillTooltip);
		for (int j = 0; j < MAX_PARAM; j++)
		{
			row.GetColumn(i++, out this.m_nSkillDetailParamType[j]);
			row.GetColumn(i++, out this.m_nSkillDetailParamValue[j]);
		}
	}

	/// <summary>This level from the level below plus the include row's increases.</summary>
	public void Set(int i32SkillLevel, PLAYER_SKILL_DETAIL kPrev, PLAYER_SKILL_DETAILINCLUDE kInclude)
	{
		this.m_nSkillUnique = kPrev.m_nSkillUnique;
		this.m_nSkillLevel = i32SkillLevel;
		this.m_nSkillTooltip = kPrev.m_nSkillTooltip;
		for (int j = 0; j < MAX_PARAM; j++)
		{
			this.m_nSkillDetailParamType[j] = kPrev.m_nSkillDetailParamType[j];
			this.m_nSkillDetailParamValue[j] = kPrev.m_nSkillDetailParamValue[j] + kInclude.m_nSkillDetailParamAdd[j];
		}
	}

	public void SetSkillDetailATB()
	{
		this.m_nSkillDetailATB = 0L;
		for (int j = 0; j < MAX_PARAM; j++)
		{
			if (this.m_nSkillDetailParamType[j] > 0)
			{
				this.m_nSkillDetailATB |= 1L << this.m_nSkillDetailParamType[j];
			}
		}
	}
}

/// <summary>Per-level increase of a player skill's parameters, from a level on.</summary>
public class PLAYER_SKILL_DETAILINCLUDE : NrTableData
{
	public int m_nSkillUnique;

	public int m_nSkillMinSkillLevel;

	public int[] m_nSkillDetailParamAdd = new int[PLAYER_SKILL_DETAIL.MAX_PARAM];

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nSkillUnique);
		row.GetColumn(i++, out this.m_nSkillMinSkillLevel);
		for (int j = 0; j < PLAYER_SKILL_DETAIL.MAX_PARAM; j++)
		{
			row.GetColumn(i++, out this.m_nSkillDetailParamAdd[j]);
		}
	}
}

/// <summary>Skill points a player skill level costs.</summary>
public class PLAYER_SKILL_TRAINING : NrTableData
{
	public int m_nSkillUnique;

	public int m_nSkillLevel;

	public int m_nSkillNeedPoint;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.m_nSkillUnique);
		row.GetColumn(1, out this.m_nSkillLevel);
		row.GetColumn(2, out this.m_nSkillNeedPoint);
	}
}

/// <summary>An achievement level: the points it needs and the skill points it gives.</summary>
public class PlayerAchievement_Level : NrTableData
{
	public byte mAchievement_Level;

	public int mAchievemnt_Point;

	public int mPlayerSkill_Point;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, ref this.mAchievement_Level);
		row.GetColumn(1, out this.mAchievemnt_Point);
		row.GetColumn(2, out this.mPlayerSkill_Point);
	}
}

/// <summary>A content opened at an achievement level, with its icon and title.</summary>
public class PlayerAchievement_Limit : NrTableData
{
	public byte mAchievement_Level;

	public GAME.ePLAYERACHIEVEMENT_CONTENTTYPE mLimitContent;

	public string mLimitContent_Icon = string.Empty;

	public int mLimitContent_Title;

	public bool mShowContent;

	public override void SetData(TsDataReader.Row row)
	{
		int iContent;
		row.GetColumn(0, ref this.mAchievement_Level);
		row.GetColumn(1, out iContent);
		this.mLimitContent = (GAME.ePLAYERACHIEVEMENT_CONTENTTYPE)iContent;
		row.GetColumn(2, out this.mLimitContent_Icon);
		row.GetColumn(3, out this.mLimitContent_Title);
		row.GetColumn(4, out this.mShowContent);
	}
}

/// <summary>A player skill's place in its group's icon grid and the skills it requires.</summary>
public class PlayerAchievement_SkillInfo : NrTableData
{
	public const int MAX_REQUIRED = 3;

	public GAME.ePLAYERSKILL_GROUPTYPE mPlayerSkillGroup;

	public int mIconIndex;

	public int mPlayerSkillUnique;

	public int[] mRequiredPlayerSkill = new int[MAX_REQUIRED];

	public int[] mRequiredPlayerSkillLevel = new int[MAX_REQUIRED];

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		int iGroup;
		row.GetColumn(i++, out iGroup);
		this.mPlayerSkillGroup = (GAME.ePLAYERSKILL_GROUPTYPE)iGroup;
		row.GetColumn(i++, out this.mIconIndex);
		row.GetColumn(i++, out this.mPlayerSkillUnique);
		for (int j = 0; j < MAX_REQUIRED; j++)
		{
			row.GetColumn(i++, out this.mRequiredPlayerSkill[j]);
			row.GetColumn(i++, out this.mRequiredPlayerSkillLevel[j]);
		}
	}
}

using System.Runtime.InteropServices;
using TsLibs;

/// <summary>
/// A line-up buff skill (table row): the skill and the buff group it belongs to.
/// </summary>
public class BATCH_BUFF_SKILL_DATA : NrTableData
{
	public int i32SkillUnique;
	public byte ui8Group;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out i32SkillUnique);
		row.GetColumn(i++, ref ui8Group);
	}
}

/// <summary>
/// A buff a line-up gives: the soldier kind it comes from and the skill with its level.
/// </summary>
public class BATTLE_BATCH_BUFF
{
	public int i32CharKind;
	public int i32SkillUnique;
	public int i32SkillLevel;
}

/// <summary>
/// One special reward of a battle result: its type, two values (item unique and count, or amount) and its texture.
/// </summary>
public class SREWARD_PRODUCT
{
	public int m_nRewardType;
	public int m_nRewardValue1;
	public int m_nRewardValue2;
	public string m_stRewardTexture = string.Empty;
}

/// <summary>
/// The special rewards of a battle result.
/// </summary>
public class BATTLE_SREWARD
{
	public int m_nRewardUnique;
	public SREWARD_PRODUCT[] m_sRewardProduct = new SREWARD_PRODUCT[MAX_PRODUCT];
	public const int MAX_PRODUCT = 5;

	public BATTLE_SREWARD()
	{
		for (int i = 0; i < MAX_PRODUCT; i++)
			m_sRewardProduct[i] = new SREWARD_PRODUCT();
	}
}

/// <summary>
/// One defending soldier of an arena opponent as the server sends it.
/// </summary>
public class ARENA_TARGETSOL_INFO
{
	public int nCharKind;
	public int nFightPower;
	public int nCostumeUnique;
	public short nBattlePos;
	public byte m_ui8AttackOrder;
	public byte m_ui8useSkill;
}

/// <summary>
/// The waiting soldiers of a new-colosseum battle as the server sends them.
/// </summary>
public class NEWCOLOSSEUM_BATTLE_WAIT_SOL_DATA
{
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_WAIT_SOL)]
	public long[] i64SolID = new long[MAX_WAIT_SOL];
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_WAIT_SOL)]
	public int[] i32BaseCharKind = new int[MAX_WAIT_SOL];
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_WAIT_SOL)]
	public int[] i32DemiGodCharKind = new int[MAX_WAIT_SOL];
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_WAIT_SOL)]
	public long[] i64CostumeUnique = new long[MAX_WAIT_SOL];
	public const int MAX_WAIT_SOL = 10;
}

/// <summary>
/// A myth skill a leader can choose (table row).
/// </summary>
public class LEADER_BATTLESKILL_DATA : NrTableData
{
	public int i32SkillUniq;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out i32SkillUniq);
	}
}

/// <summary>
/// A worn item's durability as the server sends it.
/// </summary>
public class NkItemDuration
{
	public long m_nSolID;
	public long m_nItemID;
	public int m_nItemDuration;
}

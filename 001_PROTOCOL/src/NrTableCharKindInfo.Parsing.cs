/*
 * Seven table loaders for character-kind data are declared here, each passing its own path
 * constant from CDefinePath to the NrTableBase constructor. Each overrides ParseDataFromNDT to
 * hand the TsDataReader to the generic base helper ParseDataFromNDT_ForHelper, which sets the row
 * type, and returns its result unchanged. Beyond the path and row type, only the class-info table
 * adds a constructor step.
 */
using UnityEngine;
using TsLibs;

public class NkTableCharKindAniInfo : NrTableBase
{
	public	NkTableCharKindAniInfo() : base( CDefinePath.CHARKIND_ANIMATIONINFO_URL )
	{
	}

	public	override bool	ParseDataFromNDT( TsLibs.TsDataReader dr )
	{
		return ParseDataFromNDT_ForHelper<CHARKIND_ANIINFO>(dr);
	}
}

public class NkTableCharKindAttackInfo : NrTableBase
{
	public NkTableCharKindAttackInfo() : base( CDefinePath.CHARKIND_ATTACKINFO_URL )
	{

	}

	public override bool ParseDataFromNDT( TsLibs.TsDataReader dr )
	{
		return ParseDataFromNDT_ForHelper<CHARKIND_ATTACKINFO>(dr);
	}
}

public class NkTableCharKindClassInfo : NrTableBase
{
	public	NkTableCharKindClassInfo() : base( CDefinePath.CHARKIND_CLASSINFO_URL )
	{
		// This runs at construction, so the "CLS_ALL" entry exists before any class rows are
		// parsed. long.MaxValue sets all 63 non-sign bits.
		NrTSingleton<NrCharKindInfoManager>.Instance.SetClassTypeCodeInfo( "CLS_ALL", long.MaxValue );
	}

	public	override bool	ParseDataFromNDT( TsLibs.TsDataReader dr )
	{
		return ParseDataFromNDT_ForHelper<CHARKIND_CLASSINFO>(dr);
	}
}

public class NkTableCharKindMonsterInfo : NrTableBase
{
	public NkTableCharKindMonsterInfo() : base( CDefinePath.CHARKIND_MONSTERINFO_URL )
	{

	}

	public override bool ParseDataFromNDT( TsLibs.TsDataReader dr )
	{
		return ParseDataFromNDT_ForHelper<CHARKIND_MONSTERINFO>(dr);
	}
}

public class NkTableCharKindMonStatInfo : NrTableBase
{
	public	NkTableCharKindMonStatInfo() : base( CDefinePath.CHARKIND_MONSTATINFO_URL )
	{

	}

	public	override bool	ParseDataFromNDT( TsLibs.TsDataReader dr )
	{
		return ParseDataFromNDT_ForHelper<CHARKIND_MONSTATINFO>(dr);
	}
}

public class NkTableCharKindSolGradeInfo : NrTableBase
{
	public	NkTableCharKindSolGradeInfo() : base( CDefinePath.CHARKIND_SOLGRADEINFO_URL )
	{
	}

	public	override bool	ParseDataFromNDT( TsLibs.TsDataReader dr )
	{
		// The row type here is BASE_SOLGRADEINFO, the only one without the CHARKIND_ prefix.
		return ParseDataFromNDT_ForHelper<BASE_SOLGRADEINFO>(dr);
	}
}

public class NkTableCharKindStatInfo : NrTableBase
{
	public NkTableCharKindStatInfo() : base( CDefinePath.CHARKIND_STATINFO_URL )
	{
	}

	public override bool ParseDataFromNDT( TsLibs.TsDataReader dr )
	{
		return ParseDataFromNDT_ForHelper<CHARKIND_STATINFO>(dr);
	}
}

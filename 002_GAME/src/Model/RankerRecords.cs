using System.Runtime.InteropServices;

/// <summary>
/// A soldier kind in a battle statistic: kind, costume and how often it was used.
/// </summary>
public class BATTLE_CHARKIND_STATISTICS
{
	public int i32CharKind;
	public int i32CostumeUnique;
	public int i32Count;
}

/// <summary>
/// One ranker of a battle statistic: the name and the soldier kind shown.
/// </summary>
public class BATTLE_RANKER_DATA
{
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
	public char[] szRankerName = new char[21];
	public BATTLE_CHARKIND_STATISTICS battleData = new BATTLE_CHARKIND_STATISTICS();
}

/// <summary>
/// One fight-power ranker as the server lists it.
/// </summary>
public class STATISTICS_FIGHTPOWER_RANKER_INFO
{
	public int i32Rank;
	public long i64PersonID;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
	public char[] szRankerName = new char[21];
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
	public char[] szRankerGuildName = new char[21];
	public bool bIsGuildWar;
	public int i32RepKind;
	public long i64RepCostumeUnique;
	public long i64FightPower;
}

/// <summary>
/// One cash-purchase ranker as the server lists it.
/// </summary>
public class STATISTICS_PURCHASEINCASH_RANKER_INFO
{
	public int i32Rank;
	public long i64PersonID;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
	public char[] szRankerName = new char[21];
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
	public char[] szRankerGuildName = new char[21];
	public int i32RepKind;
	public long i64RepCostumeUnique;
	public long i64UseCash;
}

/// <summary>
/// One guild of the guild ranking as the server lists it.
/// </summary>
public class NEWGUILD_LIST_INFO
{
	public short i16Rank;
	public GAME.GUILD_NAME_INFO NameInfo = new GAME.GUILD_NAME_INFO();
	public int i32Point;
	public long i64MasterPersonID;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
	public char[] strMasterName = new char[21];
	public short i16Level;
	public short i16AgitLevel;
	public short i16CurGuildNum;
	public short i16MaxGuildNum;
}

using System;

/// <summary>
/// Turns the attribute columns of the tables ("SWORD|BOW", "ALL", "3|5", "0") into bit masks.
/// Tokens are split on '|', ',', '+', ';' and blanks; an unknown token adds nothing.
/// </summary>
public class NkATB_Manager
{
	private static readonly char[] s_kSeparators = new char[] { '|', ',', '+', ';', ' ', '\t' };

	private NkATB_Manager()
	{
	}

	/// <summary>
	/// Weapon types a skill may target: ITEM.TYPE names, each one bit (1 &lt;&lt; type). "ALL" is 1,
	/// the value the skill checks read as "any weapon".
	/// </summary>
	public long ParseTargetWeaponTypeATB(string strATB)
	{
		long i64ATB = 0;
		foreach (string strToken in Tokens(strATB))
		{
			if (strToken == "ALL")
			{
				return 1L;
			}
			GAME.ITEM.TYPE eType;
			if (Enum.TryParse<GAME.ITEM.TYPE>(strToken, true, out eType) && !IsNumber(strToken))
			{
				i64ATB |= 1L << (int)eType;
			}
			else
			{
				i64ATB |= NumberBit(strToken);
			}
		}
		return i64ATB;
	}

	/// <summary>
	/// Battle room types a skill may be used in: BIT_FLAG_GAME names, with or without "BIT_". "ALL"
	/// gives 0, which the checks read as "every room".
	/// </summary>
	public long ParseBattleRoomTypeATB(string strATB)
	{
		long i64ATB = 0;
		foreach (string strToken in Tokens(strATB))
		{
			if (strToken == "ALL")
			{
				return 0L;
			}
			BIT_FLAG_GAME eBit;
			string strName = strToken.StartsWith("BIT_", StringComparison.OrdinalIgnoreCase) ? strToken : "BIT_" + strToken;
			if (!IsNumber(strToken) && Enum.TryParse<BIT_FLAG_GAME>(strName, true, out eBit))
			{
				i64ATB |= 1L << (int)eBit;
			}
			else
			{
				i64ATB |= NumberBit(strToken);
			}
		}
		return i64ATB;
	}

	/// <summary>Arena hero attributes: bit numbers ("2|5"); "0" or empty is none.</summary>
	public long ParseArenaHeroATB(string strATB)
	{
		long i64ATB = 0;
		foreach (string strToken in Tokens(strATB))
		{
			i64ATB |= NumberBit(strToken);
		}
		return i64ATB;
	}

	private static string[] Tokens(string strATB)
	{
		if (string.IsNullOrEmpty(strATB))
			return new string[0];
		return strATB.Trim().ToUpperInvariant().Split(s_kSeparators, StringSplitOptions.RemoveEmptyEntries);
	}

	private static bool IsNumber(string strToken)
	{
		int n;
		return int.TryParse(strToken, out n);
	}

	// A number token n is bit n; 0 and numbers outside 1..63 add nothing.
	private static long NumberBit(string strToken)
	{
		int n;
		if (int.TryParse(strToken, out n) && n > 0 && n < 64)
			return 1L << n;
		return 0L;
	}
}

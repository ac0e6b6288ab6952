using System.Collections.Generic;

/// <summary>
/// The experience each guild level needs (GUILD_EXP table), by level.
/// </summary>
public class NkGuildExpManager
{
	private Dictionary<short, GUILD_EXP> m_kGuildExp = new Dictionary<short, GUILD_EXP>();

	private NkGuildExpManager()
	{
	}

	public void Init()
	{
		m_kGuildExp.Clear();
	}

	public void Set_Value(GUILD_EXP kData)
	{
		if (kData == null)
			return;
		m_kGuildExp[kData.i16Level] = kData;
	}
}

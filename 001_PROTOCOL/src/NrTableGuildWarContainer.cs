/*
 * Two table loaders: one reads guild experience rows from the path it is given into
 * NkGuildExpManager, the other reads guild war reward rows from a fixed path into GuildWarManager.
 */
using TsLibs;

public class NrGuild_EXPTable : NrTableBase
{
	public NrGuild_EXPTable(string strFilePath)
		: base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		// Called once per parse, before any row reaches Set_Value.
		NrTSingleton<NkGuildExpManager>.Instance.Init();

		foreach (TsLibs.TsDataReader.Row row in dr)
		{
			GUILD_EXP buf = new GUILD_EXP();
			buf.SetData(row);
			NrTSingleton<NkGuildExpManager>.Instance.Set_Value(buf);
		}

		return true;
	}

}

public class NrTableGuildWarReward : NrTableBase
{
	public NrTableGuildWarReward()
		: base(CDefinePath.GUILDWAR_REWARD)
	{

	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row data in dr)
		{
			GUILDWAR_REWARD_DATA GuildWarRewardData = new GUILDWAR_REWARD_DATA();
			GuildWarRewardData.SetData(data);
			NrTSingleton<GuildWarManager>.Instance.Set_Value(GuildWarRewardData);
		}
		return true;
	}
}

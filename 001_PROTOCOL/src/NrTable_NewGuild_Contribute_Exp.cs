/*
 * Loads the guild contribution experience table: each row becomes a NEWGUILD_CONTRIBUTE_DATA added
 * to the NewGuildManager singleton, with no clearing beforehand.
 */
using TsLibs;
using ICSharpCode.SharpZipLib.Zip;


public class NrTable_NewGuild_Contribute_Exp : NrTableBase
{
	public NrTable_NewGuild_Contribute_Exp()
		: base(CDefinePath.GUILD_CONTRIBUTION_EXP)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row dataRow in dr)
		{
			NEWGUILD_CONTRIBUTE_DATA kData = new NEWGUILD_CONTRIBUTE_DATA();
			kData.SetData(dataRow);

			NrTSingleton<NewGuildManager>.Instance.AddContirubuteData(kData);
		}

		return true;
	}
}

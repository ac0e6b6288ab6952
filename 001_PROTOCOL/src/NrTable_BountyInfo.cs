#region Head
// filename	: NrTable_BountyInfo.cs
#endregion

using UnityEngine;

public class NrTable_BountyInfo : NrTableBase 
{
	/// <summary>
	/// Passes the table's source URL to the base loader.
	/// </summary>
	public NrTable_BountyInfo() : base(CDefinePath.BOUNTYINFO_URL) {}

	public override bool ParseDataFromNDT(TsLibs.TsDataReader dr)
	{
		foreach(TsLibs.TsDataReader.Row row in dr)
		{
			BountyInfoData data = new BountyInfoData();
			data.SetData(row);			
			// Resolves the NPC code to a kind id through NrCharKindInfoManager before the record
			// is handed to BountyHuntManager.
			data.i32NPCCharKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(data.strNPCCharCode);
			NrTSingleton<BountyHuntManager>.Instance.AddBountyInfoData(data);
		}

		return true;
	}
}

#region Head
// filename	: NrTable_ErcoInfo.cs
#endregion

using UnityEngine;


public class NrTable_BountyEco : NrTableBase 
{
	/// <summary>
	/// Passes the table's source URL to the base loader.
	/// </summary>
	public NrTable_BountyEco() : base(CDefinePath.BOUNTYECO_URL) {}

	public override bool ParseDataFromNDT(TsLibs.TsDataReader dr)
	{
		foreach(TsLibs.TsDataReader.Row row in dr)
		{
			BountyEcoData data = new BountyEcoData();
			data.SetData(row);

			for(int i=0; i<11; ++i)
			{
				// Turns each of the 11 character codes into a kind id, using whatever char-kind
				// data NrCharKindInfoManager holds when this table is parsed.
				data.i32CharKind[i] = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(data.strCharCode[i]);
			}

			NrTSingleton<BountyHuntManager>.Instance.AddBountyEcoData(data);
		}

		// Returns true whatever the rows contain.
		return true;
	}
}

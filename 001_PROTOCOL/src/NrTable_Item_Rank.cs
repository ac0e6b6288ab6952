/*
 * Loads item tier rows into the Item_Rank_Manager instance, keyed by each record's quality level
 * and item rank; the file path comes from the caller rather than a fixed constant.
 */
using UnityEngine;
using TsLibs;

/********************************************************************/
/*! 아이템 티어 테이블
    @ 티어가 오를때 증가하는 옵션값
*/
public class NrTable_Item_Rank : NrTableBase
{
	public NrTable_Item_Rank( string a_strFilePath ) : base( a_strFilePath )
	{}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row dataRow in dr)
		{
			Item_Rank rec = new Item_Rank();
			rec.SetData( dataRow );

			Item_Rank_Manager.Get_Instance().Set_Value( rec.QuailtyLevel, rec.ItemRank, rec );
        }
		return true;
	}
}

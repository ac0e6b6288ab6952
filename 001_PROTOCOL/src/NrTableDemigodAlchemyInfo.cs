/*
 * Loads the demigod alchemy table: it first clears the DemigodManager's alchemy data, then builds
 * one DEMIGOD_ALCHEMYINFO_DATA per row and adds it there.
 */
using UnityEngine;

using GAME;
using TsLibs;

public class NrTableDemigodAlchemyInfo : NrTableBase
{
	public	NrTableDemigodAlchemyInfo():base(CDefinePath.DEMIGOD_INFO_URL){}  //데이터 테이블 : ItemAlchemyInfo
	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		NrTSingleton<DemigodManager>.Instance.Clear_Demigod_AlchemyInfoData();

		foreach( TsDataReader.Row r in dr )
		{
			DEMIGOD_ALCHEMYINFO_DATA newData = new DEMIGOD_ALCHEMYINFO_DATA();
			newData.SetData(r);

			// 아이템 고유번호로 정보 셋팅
			NrTSingleton<DemigodManager>.Instance.Add_Demigod_AlchemyInfoData(newData);
		}

		return true;
	}
}

/*
 * Holds one compose tree node's level, item unique and production ID; the constructor only
 * forwards to SetItemData, which can also overwrite all three values later.
 */
using UnityEngine;

public class COMPOSE_NODEDATA
{
	public byte i08TreeLevel;
	public int  i32ComposeItemUnique;		//조합 이미지 처리를 위한 Result 스킬코드.
    public int i64ComposeProductionID; //조합 주문번호
	
	public COMPOSE_NODEDATA( byte level, int ItemUnique, int ProductionID )
	{
		SetItemData(level, ItemUnique,ProductionID);
	}

	public void SetItemData( byte level, int skillunique, int productidx )
	{
		i08TreeLevel            = level;
		i32ComposeItemUnique	= skillunique;
        i64ComposeProductionID = productidx;
	}	
}

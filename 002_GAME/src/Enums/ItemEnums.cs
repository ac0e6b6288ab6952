public enum COSTUME_SORT
{
	SLOTTYPE_GRADE_ASCENDING
}
public enum DURBILITY_REPAIR_TYPE
{
	RUNE_UPGRADE
}
/// <summary>
/// MAX_ELEMENT is the number of element soldiers an alchemy takes (four).
/// </summary>
public enum eALCHEMY_TYPE
{
	eALCHEMY_TYPE_NORAML = 0,
	eALCHEMY_TYPE_DEMIGOD,
	MAX_ELEMENT = 4
}
public enum eBABELTOWER_BATTLEPOS_SETTYPE
{
	eBABELTOWER_BATTLEPOS_SET_TYPE_BATCH,
	eBABELTOWER_BATTLEPOS_SET_TYPE_DEFAULT,
	eBABELTOWER_BATTLEPOS_SET_TYPE_RECOMMANDFRIEND
}
public enum eCostumeState
{
	NOT_APPLIED
}
public enum eCREATE_TYPE
{
	CREATE_TYPE_CHAR_EQUIP_SELL,
	CT_SHOP_ITEM_BUY
}
/// <summary>
/// Equipment slots per soldier (six).
/// </summary>
public enum eEQUIPMODE
{
	EQUIPMODE_MAX = 6
}
public enum eGACHA_BOXGACHASTATE
{
	PLAY
}
public enum eGIVE_ITEM_TYPE
{
	eGIVE_ITEM_TYPE_GOLD,
	eGIVE_ITEM_TYPE_ITEM
}
public enum eITEM_UPGRADE_TYPE
{
	ITEM_ENHANCE,
	ITEM_RELOAD,
	ITEM_REPAIR
}
// Indexes into ITEM.m_nOption, as RuneEvolution_Result_Dlg, ArtifactsToolTip and Rune_Evoluation read them.
public enum eITEMOPTION
{
	OPTION_SKILL_CP = 1,
	OPTION_SKILL_ID = 4,
	OPTION_SKILL_LEVEL = 5,
	OPTION_SKILL_ID_2 = 6,
	OPTION_SKILL_LEVEL_2 = 9
}
public enum eITEMSOCKET_EQUIPTYPE
{

}
public enum GACHA_POSSESSION_TYPE
{
	POSSESSION_ALL
}
/// <summary>
/// Inventory kinds passed to NkUserInventory as the int position type; ITEM is the item bag
/// (GAME.eITEM_POSTYPE.ITEM_POSTYPE_BAG).
/// </summary>
public static class INVENTORY_TYPE
{
	public const int ITEM = 1;
}
public enum ITEM_MATERIAL_USE_MODE
{
	MODE_MYTH_EVOLUTION,
	MODE_MYTH_GRADEUP
}
/// <summary>
/// Inventory kinds as packets carry them in PosType: the craft inventory is the material bag.
/// </summary>
public static class PKT_INVENTORY
{
	public enum eINVENKIND
	{
		CRAFT = (int)GAME.eITEM_POSTYPE.ITEM_POS_MATERIALINVENTORY
	}
}

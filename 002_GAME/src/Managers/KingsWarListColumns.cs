/// <summary>
/// Element indices of a row in the kings-war condition list (KingsWar_Condition_DLG), in the
/// order the row layout holds them.
/// </summary>
public enum KingsWar_Condition_LIST
{
	CASTLENAME_LABEL = 0,
	OUR_CHARIMAGE_CHAR_IMAGETEXTURE,
	OUR_GUILD_NAME,
	DEFINE_GUILD_ATTACKTROOP_BUTTON,
	DEFINE_GUILD_ATTACKTROOP_TEXT,
	OFFENSE_GUILD_IMAGETEXTURE,
	OFFENSE_GUILD_NAME,
	OFFENSE_GUILD_ATTACKTROOP_BUTTON,
	OFFENSE_GUILD_ATTACKTROOP_TEXT,
	LEATHERLABEL,
	LEATHERNAMELABEL,
	OK_TEXT,
	AGREE_BUTTON,
	COMMITBUTTON,
	COMMITTEXTBOX,
	ATTACKTROOP_BATCH,
}

/// <summary>
/// Element indices of a row in the kings-war potion list (KingsWar_Battle_PotionList_DLG).
/// </summary>
public enum KingsWarPotion
{
	POTION_ICON = 0,
	POTION_NAME,
	POTION_SELECTIMAGE,
	POTION_NUMTEXT,
	POTION_NUMSLIDER,
	POTION_MINUSBUTTON,
	POTION_PLUSBUTTON,
}

namespace GAME
{
	/// <summary>
	/// The dialog's tab index 0, 1, 2 cast straight to the enum; BST_TAB_MAX is no tab.
	/// </summary>
	public enum eBATTLE_STATISTICS_UI_TAB
	{
		BST_TAB_CHAR = 0,
		BST_TAB_RANKER,
		BST_TAB_GUILD,
		BATTLE_STATISTICS_UI_TAB_HERO = BST_TAB_CHAR,
		RANKING = BST_TAB_RANKER,
		BATTLE_STATISTICS_UI_TAB_GUILD = BST_TAB_GUILD,
		BST_TAB_MAX = 3
	}
	public enum eCHAT_USERSTATE
	{
		LOBBY
	}
	public enum eHELP_LIST
	{
		ADVANCE,
		DEMIGOD_ALCHEMY,
		ITEM_JEWELRYSKILLREINFORCE,
		KNIGHTSFORM,
		REINFORCE,
		SOLDIER_ALCHEMY
	}
	// GS_LOAD_COMPLETED_REQ's Status: the stages' RequestUserStateIdle sends 2 (StageWeddingRoom).
	public enum eMAP_USERSTATE
	{
		IDLE = 2
	}
	/// <summary>
	/// Ranking tabs. RankerStatisticsProcess keys its processors by the first names; each processor answers to
	/// the tab under the name it uses for it.
	/// </summary>
	public enum eSTATISTICE_RANKER_UI
	{
		FIGHTPOWIER,
		PURCHASEINCASH,
		MYTH_RAID_R,
		MYTH_RAID_W,
		INFINITY_RANKING,
		ARENA_RANKING,
		NEWCOLOSSEUM_RANKING,
		FIGHTPOWER = FIGHTPOWIER,
		MYTHRAID = MYTH_RAID_R,
		PARTY_MYTHRAID = MYTH_RAID_W,
		INFI_BATTLE = INFINITY_RANKING,
		ARENA = ARENA_RANKING
	}
	public enum ICON_TYPE
	{
		CHARHUNTBUTTON,
		GUILD,
		ICON_MESSAGE,
		KINGSWAR_RECORD,
		MAILBOX,
		MINE_GIVE_WORKER_REWARD_ITEM,
		PRESENT_BUTTON,
		QUEST,
		TICKET
	}
}

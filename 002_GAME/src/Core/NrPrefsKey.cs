/// <summary>The keys the game keeps its PlayerPrefs values under.</summary>
public static class NrPrefsKey
{
	/// <summary>
	/// Each value spells its own name, so the string saved on the device is the identifier itself;
	/// changing a value leaves data saved under the old string unread.
	/// </summary>
	public const string USERID = "USERID";
	public const string USERPW = "USERPW";
	public const string PLAYER_PREFS_MOBILEAUTHKEY = "PLAYER_PREFS_MOBILEAUTHKEY";
	public const string LAST_AUTH_PLATFORM = "LAST_AUTH_PLATFORM";
	public const string PLAYER_LEVEL = "PLAYER_LEVEL";
	public const string IS_LOBBY_FIRST = "IS_LOBBY_FIRST";
	public const string LATEST_SOLID = "LATEST_SOLID";
	public const string AUTOSELLGRADE = "AUTOSELLGRADE";
	public const string AUTOSELLRANK = "AUTOSELLRANK";
	public const string BUY_ORDERID = "BUY_ORDERID";
	public const string BUY_PRODUCT_ID = "BUY_PRODUCT_ID";
	public const string SHOP_PRODUCT_ID = "SHOP_PRODUCT_ID";
	public const string SHOP_RECEIPT = "SHOP_RECEIPT";
	public const string CHAT_SUB_TAP = "CHAT_SUB_TAP";
	public const string KAKAO_REWARD_SET = "KAKAO_REWARD_SET";
	/// <summary>
	/// The spelling IMMEDIATLY is part of the stored key; correcting it would make earlier saved
	/// values unreachable.
	/// </summary>
	public const string KINGSWAR_IMMEDIATLY_ATTACK = "KINGSWAR_IMMEDIATLY_ATTACK";
	public const string KNIGHTCHAINLIST_HAVE_SORT = "KNIGHTCHAINLIST_HAVE_SORT";
	public const string LASTPLAY_BABELTYPE = "LASTPLAY_BABELTYPE";
	public const string LASTPLAY_BABELFLOOR = "LASTPLAY_BABELFLOOR";
	public const string LASTPLAY_BABELSUBFLOOR = "LASTPLAY_BABELSUBFLOOR";
	/// <summary>
	/// The _HARD floor and subfloor keys are separate strings from the plain pair, so the two sets
	/// are saved and read independently.
	/// </summary>
	public const string LASTPLAY_BABELFLOOR_HARD = "LASTPLAY_BABELFLOOR_HARD";
	public const string LASTPLAY_BABELSUBFLOOR_HARD = "LASTPLAY_BABELSUBFLOOR_HARD";
	public const string OPTION_LUCKYBOX_ON_OFF = "OPTION_LUCKYBOX_ON_OFF";
	public const string PLAYER_PLAYLOCKQUEST_SEND = "PLAYER_PLAYLOCKQUEST_SEND";
	/// <summary>
	/// A key distinct from PLAYER_PLAYLOCKQUEST_SEND; the two never overwrite each other.
	/// </summary>
	public const string PLAYER_PLAYLOCKQUEST_SEND2 = "PLAYER_PLAYLOCKQUEST_SEND2";
	/// <summary>
	/// RECOMMENC is kept as spelled, since the saved key must match it exactly.
	/// </summary>
	public const string RECOMMENC_GUILD_DAY = "RECOMMENC_GUILD_DAY";
	public const string RUNEEVOLUTION_SORT = "RUNEEVOLUTION_SORT";
}

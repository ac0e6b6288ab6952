/*
 * Language codes: ETC is -1, then CHINESE_CN 0 through THAI 15.
 */
namespace WELVIVIK
{
	public enum NPLanguage
	{
		ETC = -1,
		CHINESE_CN,
		CHINESE_TW,
		CHINESE_HK,
		DUTCH,
		ENGLISH,
		FRENCH,
		GERMAN,
		ITALIAN,
		JAPANESE,
		KOREAN,
		PORTUGUESE,
		RUSSIAN,
		SPANISH,
		SWEDISH,
		TURKISH,
		THAI
	}
}

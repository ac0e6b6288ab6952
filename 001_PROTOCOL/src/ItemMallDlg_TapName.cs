/*
 * Turns a shop tab type into the label text for that tab. GetTapName switches on the type and
 * calls one private helper for each case. Each helper fetches an interface string by a fixed text
 * ID from the NrTextMgr singleton. No state is kept between calls.
 */
using GAME;
using UnityEngine;

public class ItemMallDlg_TapName
{
	public ItemMallDlg_TapName()
	{
	}

	// 상점 탭 타입별 탭 이름
	public string GetTapName(eITEMMALL_TYPE eType)
	{
		// Stays empty for any type not listed in the switch, so callers get an empty label rather
		// than an exception.
		string TypeToTapname = string.Empty;

		switch(eType)
		{
		// Each case maps to exactly one helper below, so a new tab type needs both a case here and
		// its own helper.
		case eITEMMALL_TYPE.RECOMMENED: // 추천
			{
				TypeToTapname = BUY_RECOMMEND_TAP_NAME();
			}break;
		case eITEMMALL_TYPE.PERIOD_ITEM: // 기간 아이템
			{
				TypeToTapname = BUY_PERIOD_ITEM_TAP_NAME();
			}break;
		case eITEMMALL_TYPE.HERO: // 영웅
			{
				TypeToTapname = BUY_HERO_TAP_NAME();
			}break;
		case eITEMMALL_TYPE.HEART: // 하트
			{
				TypeToTapname = BUY_HEARTS_TAP_NAME();
			}break;
		case eITEMMALL_TYPE.GOLD: // 골드
			{
				TypeToTapname = BUY_GOLD_TAP_NAME();
			}break;
		case eITEMMALL_TYPE.ITEMBOX: // 상자
			{
				TypeToTapname = BUY_ITEMBOX_TAP_NAME();
			}break;
		case eITEMMALL_TYPE.PROTECT_ITEM: // 보호 부적
			{
				TypeToTapname = BUY_PROTECT_TAP_NAME();
			}break;
		case eITEMMALL_TYPE.EXP_BOOSTER: // 경험치 부스터
			{
				TypeToTapname = BUY_EXPBOOSTER_TAP_NAME();
			}break;
		case eITEMMALL_TYPE.MYTH_ELIXIR: // 마력 포션
			{
				TypeToTapname = BUY_MYTHELXIR_TAP_NAME();
			}break;
		}
		return TypeToTapname;
	}

	// 상점 탭 문구
	private string BUY_RECOMMEND_TAP_NAME()
	{
		string str = string.Empty;
		// Only the recommended tab gets a fixed tag prepended to its text; every other helper
		// returns the interface text unchanged.
		str = "[#fff00000]" + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4438");
		return str;
	}
	private string BUY_HERO_TAP_NAME()
	{
		string str = string.Empty;
		// The helpers differ only in the text ID they pass to the text manager, so changing an ID
		// changes which string that tab shows.
		str = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4439");
		return str;
	}
	private string BUY_HEARTS_TAP_NAME()
	{
		string str = string.Empty;
		str = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3311");
		return str;
	}
	private string BUY_GOLD_TAP_NAME()
	{
		string str = string.Empty;
		str = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("7508");
		return str;
	}
	private string BUY_ITEMBOX_TAP_NAME()
	{
		string str = string.Empty;
		str = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("451");
		return str;
	}
	private string BUY_ORI_TAP_NAME()
	{
		string str = string.Empty;
		str = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4440");
		return str;
	}
	private string BUY_PROTECT_TAP_NAME()
	{
		string str = string.Empty;
		str = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1558");
		return str;
	}
	private string BUY_EXPBOOSTER_TAP_NAME()
	{
		string str = string.Empty;
		str = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("832");
		return str;
	}
	private string BUY_MYTHELXIR_TAP_NAME()
	{
		string str = string.Empty;
		str = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3332");
		return str;
	}
	private string BUY_PERIOD_ITEM_TAP_NAME()
	{
		string str = string.Empty;
		// The helpers' order in the class has no effect; the switch alone decides which helper
		// runs for each type.
		str = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("7504");
		return str;
	}
}

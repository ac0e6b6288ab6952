/// <summary>
/// Sets up the colosseum exchange NPC menu: six slots are first reset to empty NONE entries, then
/// only slot 0 becomes a common entry that opens the exchange dialog.
/// </summary>
public class CNewColosseumExchange : CNpcUI
{
	public CNewColosseumExchange()
		: base()
	{
		for (byte i = 0; i < 6; i++)
		{
			m_kMenu[i] = new NPC_UI();
			m_kMenu[i].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_NONE;
			m_kMenu[i].strMenu = string.Empty;
			m_kMenu[i].strIconPath = string.Empty;
			m_kMenu[i].nLimintLevel = 0;
		}

		m_kMenu[0].byMenuType = NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_COMMON;
		m_kMenu[0].strMenu = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2596");
		m_kMenu[0].strIconPath = "NPC_I_QuestI11";
		SetUIID(0, G_ID.NEW_COLOSSEUMZEUS_EXCHANGE_DLG);
	}
}

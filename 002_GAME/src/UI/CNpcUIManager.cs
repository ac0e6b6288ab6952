using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The menus of the NPCs, by char kind: each NPC that has one (found by its char code in the char
/// kind table) gets its menu object when the contents limits are known. An NPC's talk can be taken
/// away (by its kind) until the manager is initialized again.
/// </summary>
public class CNpcUIManager
{
	private static readonly Dictionary<string, Func<CNpcUI>> NPC_MENU = new Dictionary<string, Func<CNpcUI>>
	{
		{ "NPC_ALCHEMY", () => new CAlchemyNPC() },
		{ "NPC_WEDDING_APANGCHI", () => new CWeddingApangchi() },
		{ "NPC_KINGSWAR_SECRETARY", () => new CKingsWarSecretary() },
		{ "NPC_KINGSWAR_STATUE", () => new CKingsWarStatue() },
		{ "NPC_SPECIAL_EVENT", () => new CSpecialEvent() },
		{ "NPC_NORMAL_EVENT", () => new CNormalEvent() },
		{ "NPC_COLOSSEUM_EXCHANGE", () => new CNewColosseumExchange() },
		{ "NPC_GUILDWAR_EXCHANGE", () => new CExchangeGuildWar() },
		{ "NPC_EVENTITEM_EXCHANGE", () => new CExchangeEventItem() },
		{ "NPC_MYTHIC_EXCHANGE", () => new CExchangeMythice() },
		{ "NPC_ITEM_REPAIR", () => new CItemRepair() },
		{ "NPC_AGIT_MERCHANT", () => new CNewMetchantNPC() }
	};

	private Dictionary<int, CNpcUI> m_kNpcUI = new Dictionary<int, CNpcUI>();

	private CNpcUIManager()
	{
	}

	/// <summary>
	/// Makes the menus again (their entries follow the contents limits): one per NPC code of the
	/// char kind table, and the dungeon NPCs of the event dungeon table.
	/// </summary>
	public void Initialize()
	{
		this.m_kNpcUI.Clear();
		foreach (KeyValuePair<string, Func<CNpcUI>> kMenu in CNpcUIManager.NPC_MENU)
		{
			int i32CharKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(kMenu.Key);
			if (i32CharKind > 0)
			{
				CNpcUI kNpcUI = kMenu.Value();
				kNpcUI.m_i32CharKind = i32CharKind;
				this.m_kNpcUI[i32CharKind] = kNpcUI;
			}
		}
		ICollection kDungeons = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<EVENTDUNGEON_DATA>();
		if (kDungeons != null)
		{
			foreach (EVENTDUNGEON_DATA kData in kDungeons)
			{
				if (kData.nCharKind > 0 && !this.m_kNpcUI.ContainsKey(kData.nCharKind))
				{
					this.m_kNpcUI[kData.nCharKind] = new CNPCDungeon(kData.nCharKind);
				}
			}
		}
	}

	/// <summary>
	/// The NPC's menu, or null when the NPC of the kind has none (or its talk was taken away).
	/// </summary>
	public CNpcUI GetNpcUI(int i32CharKind)
	{
		CNpcUI kNpcUI = null;
		this.m_kNpcUI.TryGetValue(i32CharKind, out kNpcUI);
		return kNpcUI;
	}

	public void DeleteNPCTalk(int npcUnique)
	{
		this.m_kNpcUI.Remove(npcUnique);
	}
}

using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Congraturation_DLG : Form
{
	private char[] m_GuildWar0;

	private long m_GuildWar1;

	private int m_GuildWar2;

	private int m_GuildWar3;

	private int m_KingsWarNoti;

	private GS_COMMUNITY_MESSAGE_BABELTOWER_START m_BabelStartMessage0;

	private byte m_BabelStartMessage1;

	private char[] m_BattleResultMessage0;

	private int m_BattleResultMessage1;

	private PROTOCOL.GAME.GS_COMMUNITY_MESSAGE_BATTLE_RESULT m_BattleResultMessage2;

	private byte m_BattleResultMessage3;

	private int m_BoxGachaNoti0;

	private int m_BoxGachaNoti1;

	private int m_BoxGachaNoti2;

	private char[] m_BoxGachaNoti3;

	private int m_ElementSolGetMessage0;

	private char[] m_ElementSolGetMessage1;

	private int m_ElementSolGetMessage2;

	private byte m_ElementSolGetMessage3;

	private char[] m_GoldenEgg0;

	private int m_GoldenEgg1;

	private int m_GoldenEgg2;

	private GS_COMMUNITY_MESSAGE_GUILD m_GuildMessage0;

	private byte m_GuildMessage1;

	private GS_COMMUNITY_MESSAGE_ITEMGET m_ItemGetMessage0;

	private byte m_ItemGetMessage1;

	private GS_COMMUNITY_MESSAGE_ITEM_SKILL_GET m_ItemSkillGetMessage0;

	private byte m_ItemSkillGetMessage1;

	private char[] m_KingsWar0;

	private long m_KingsWar1;

	private byte m_KingsWar2;

	private short m_KingsWar3;

	private int m_KingsWar4;

	private int m_KingsWar5;

	private GS_KINGSWAR_MESSAGE_BATTLE_NFY m_KingsWarBattleResult;

	private char[] m_KingsWarEndNoti0;

	private char[] m_KingsWarEndNoti1;

	private int m_KingsWarEndNoti2;

	private char[] m_Mine0;

	private long m_Mine1;

	private byte m_Mine2;

	private short m_Mine3;

	private int m_Mine4;

	private int m_Mine5;

	private GS_COMMUNITY_MESSAGE_BABELTOWER_START m_MythRaidStartMessage0;

	private byte m_MythRaidStartMessage1;

	private byte m_NewColosseumTime0;

	private byte m_NewColosseumTime1;

	private int m_RECRUITMessage0;

	private char[] m_RECRUITMessage1;

	private int m_RECRUITMessage2;

	private byte m_RECRUITMessage3;

	private int m_RECRUITMessage4;

	private int m_RECRUIT_LUCKYMessage0;

	private char[] m_RECRUIT_LUCKYMessage1;

	private int m_RECRUIT_LUCKYMessage2;

	private byte m_RECRUIT_LUCKYMessage3;

	private int m_RECRUIT_LUCKYMessage4;

	public void PushGuildWar(char[] guildWar0, long guildWar1, int guildWar2, int guildWar3)
	{
		this.m_GuildWar0 = guildWar0;
		this.m_GuildWar1 = guildWar1;
		this.m_GuildWar2 = guildWar2;
		this.m_GuildWar3 = guildWar3;
	}

	public void PushKingsWarNoti(int kingsWarNoti)
	{
		this.m_KingsWarNoti = kingsWarNoti;
	}

	public void PushBabelStartMessage(GS_COMMUNITY_MESSAGE_BABELTOWER_START babelStartMessage0, byte babelStartMessage1)
	{
		this.m_BabelStartMessage0 = babelStartMessage0;
		this.m_BabelStartMessage1 = babelStartMessage1;
	}

	public void PushBattleResultMessage(char[] battleResultMessage0, int battleResultMessage1, PROTOCOL.GAME.GS_COMMUNITY_MESSAGE_BATTLE_RESULT battleResultMessage2, byte battleResultMessage3)
	{
		this.m_BattleResultMessage0 = battleResultMessage0;
		this.m_BattleResultMessage1 = battleResultMessage1;
		this.m_BattleResultMessage2 = battleResultMessage2;
		this.m_BattleResultMessage3 = battleResultMessage3;
	}

	public void PushBoxGachaNoti(int boxGachaNoti0, int boxGachaNoti1, int boxGachaNoti2, char[] boxGachaNoti3)
	{
		this.m_BoxGachaNoti0 = boxGachaNoti0;
		this.m_BoxGachaNoti1 = boxGachaNoti1;
		this.m_BoxGachaNoti2 = boxGachaNoti2;
		this.m_BoxGachaNoti3 = boxGachaNoti3;
	}

	public void PushElementSolGetMessage(int elementSolGetMessage0, char[] elementSolGetMessage1, int elementSolGetMessage2, byte elementSolGetMessage3)
	{
		this.m_ElementSolGetMessage0 = elementSolGetMessage0;
		this.m_ElementSolGetMessage1 = elementSolGetMessage1;
		this.m_ElementSolGetMessage2 = elementSolGetMessage2;
		this.m_ElementSolGetMessage3 = elementSolGetMessage3;
	}

	public void PushGoldenEgg(char[] goldenEgg0, int goldenEgg1, int goldenEgg2)
	{
		this.m_GoldenEgg0 = goldenEgg0;
		this.m_GoldenEgg1 = goldenEgg1;
		this.m_GoldenEgg2 = goldenEgg2;
	}

	public void PushGuildMessage(GS_COMMUNITY_MESSAGE_GUILD guildMessage0, byte guildMessage1)
	{
		this.m_GuildMessage0 = guildMessage0;
		this.m_GuildMessage1 = guildMessage1;
	}

	public void PushItemGetMessage(GS_COMMUNITY_MESSAGE_ITEMGET itemGetMessage0, byte itemGetMessage1)
	{
		this.m_ItemGetMessage0 = itemGetMessage0;
		this.m_ItemGetMessage1 = itemGetMessage1;
	}

	public void PushItemSkillGetMessage(GS_COMMUNITY_MESSAGE_ITEM_SKILL_GET itemSkillGetMessage0, byte itemSkillGetMessage1)
	{
		this.m_ItemSkillGetMessage0 = itemSkillGetMessage0;
		this.m_ItemSkillGetMessage1 = itemSkillGetMessage1;
	}

	public void PushKingsWar(char[] kingsWar0, long kingsWar1, byte kingsWar2, short kingsWar3, int kingsWar4, int kingsWar5)
	{
		this.m_KingsWar0 = kingsWar0;
		this.m_KingsWar1 = kingsWar1;
		this.m_KingsWar2 = kingsWar2;
		this.m_KingsWar3 = kingsWar3;
		this.m_KingsWar4 = kingsWar4;
		this.m_KingsWar5 = kingsWar5;
	}

	public void PushKingsWarBattleResult(GS_KINGSWAR_MESSAGE_BATTLE_NFY kingsWarBattleResult)
	{
		this.m_KingsWarBattleResult = kingsWarBattleResult;
	}

	public void PushKingsWarEndNoti(char[] kingsWarEndNoti0, char[] kingsWarEndNoti1, int kingsWarEndNoti2)
	{
		this.m_KingsWarEndNoti0 = kingsWarEndNoti0;
		this.m_KingsWarEndNoti1 = kingsWarEndNoti1;
		this.m_KingsWarEndNoti2 = kingsWarEndNoti2;
	}

	public void PushMine(char[] mine0, long mine1, byte mine2, short mine3, int mine4, int mine5)
	{
		this.m_Mine0 = mine0;
		this.m_Mine1 = mine1;
		this.m_Mine2 = mine2;
		this.m_Mine3 = mine3;
		this.m_Mine4 = mine4;
		this.m_Mine5 = mine5;
	}

	public void PushMythRaidStartMessage(GS_COMMUNITY_MESSAGE_BABELTOWER_START mythRaidStartMessage0, byte mythRaidStartMessage1)
	{
		this.m_MythRaidStartMessage0 = mythRaidStartMessage0;
		this.m_MythRaidStartMessage1 = mythRaidStartMessage1;
	}

	public void PushNewColosseumTime(byte newColosseumTime0, byte newColosseumTime1)
	{
		this.m_NewColosseumTime0 = newColosseumTime0;
		this.m_NewColosseumTime1 = newColosseumTime1;
	}

	public void PushRECRUITMessage(int rECRUITMessage0, char[] rECRUITMessage1, int rECRUITMessage2, byte rECRUITMessage3, int rECRUITMessage4)
	{
		this.m_RECRUITMessage0 = rECRUITMessage0;
		this.m_RECRUITMessage1 = rECRUITMessage1;
		this.m_RECRUITMessage2 = rECRUITMessage2;
		this.m_RECRUITMessage3 = rECRUITMessage3;
		this.m_RECRUITMessage4 = rECRUITMessage4;
	}

	public void PushRECRUIT_LUCKYMessage(int rECRUIT_LUCKYMessage0, char[] rECRUIT_LUCKYMessage1, int rECRUIT_LUCKYMessage2, byte rECRUIT_LUCKYMessage3, int rECRUIT_LUCKYMessage4)
	{
		this.m_RECRUIT_LUCKYMessage0 = rECRUIT_LUCKYMessage0;
		this.m_RECRUIT_LUCKYMessage1 = rECRUIT_LUCKYMessage1;
		this.m_RECRUIT_LUCKYMessage2 = rECRUIT_LUCKYMessage2;
		this.m_RECRUIT_LUCKYMessage3 = rECRUIT_LUCKYMessage3;
		this.m_RECRUIT_LUCKYMessage4 = rECRUIT_LUCKYMessage4;
	}
}

/*
 * Battle records: an angel effect's skill and starting person, and an empty mine result.
 */
using GAME;
using PROTOCOL.GAME;

namespace PROTOCOL
{
	public struct GS_BATTLE_ANGEL_EFFECT_ACK
	{
		public long effectStartpersonID;
		public int skillAngelUnique;
	}

	public struct GS_BATTLE_RESULT_MINE
	{
	}
}

/*
 * Sets a leader soldier skill; the reply returns the new and previous skill uniques with the skill
 * level.
 */
namespace PROTOCOL.GAME
{
	public struct GS_LEADERSOLDIER_SKILL_SET_ACK
	{
		public int Result;
		public int SkillUniq;
		public int OldSkillUniq;
		public int SkillLevel;
	}

	public struct GS_LEADERSOLDIER_SKILL_SET_REQ
	{
		public int SkillUniq;
	}
}

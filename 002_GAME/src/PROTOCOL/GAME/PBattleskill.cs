/*
 * Defines an empty reconnect struct and a class holding a battle skill's unique and level, which
 * Init zeroes and Set copies field by field.
 */
namespace PROTOCOL.GAME
{
	public struct BATTLESKILL_BUF_RECONNECT
	{
	}

	public class BATTLESKILL_DATA
	{
		public int BattleSkillUnique;
		public int BattleSkillLevel;

		public void Init()
		{
			BattleSkillUnique = 0;
			BattleSkillLevel = 0;
		}

		public void Set(ref BATTLESKILL_DATA kInfo)
		{
			BattleSkillUnique = kInfo.BattleSkillUnique;
			BattleSkillLevel = kInfo.BattleSkillLevel;
		}
	}
}

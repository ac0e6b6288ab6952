/*
 * Message layouts for an immortal advent step: the request names a base soldier and a material
 * soldier by ID, and the answer carries a result code, gold and the base soldier's changed grade,
 * level, skill, experience and artifact values.
 */
namespace PROTOCOL.GAME
{
	public struct GS_ADVENT_IMMORTAL_ACK
	{
		public int i32Result;
		public long i64ResultGold;
		public long i64BaseSolID;
		public long i64MaterialSolID;
		public byte ui8BaseSolChangeGrade;
		public short i16BaseSolChangeSoldierLevel;
		public int i32ArtifactBonus;
		public int i32ArtifactsUnique;
		public int i32BaseSolChangeActiveSkillLevel;
		public int i32BaseSolChangeActiveSkillUnique;
		public long i64ArtifactsEXP;
		public long i64BaseSolChangeExperience;
		public long i64BaseSolExPlusSubData;
		public long i64BaseSolLimitBreakSubData;
		/// <summary>
		/// Artifact level and parameter are single bytes, so each holds 0 to 255.
		/// </summary>
		public byte i8ArtifactLevel;
		public byte i8ArtifactsParam;
	}

	public struct GS_ADVENT_IMMORTAL_REQ
	{
		public long i64BaseSolID;
		public long i64MaterialSolID;
	}
}

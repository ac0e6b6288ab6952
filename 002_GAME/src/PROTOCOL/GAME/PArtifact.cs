/*
 * Artifact message layouts: reading a soldier's artifact info, setting an artifact from an item,
 * experience gain and level-up, each request with its answer. All are classes, so a received
 * answer is passed by reference rather than copied. Artifact level and parameter are bytes, 0 to
 * 255, while experience is a long.
 */
namespace PROTOCOL.GAME
{
	public class GS_ARTIFACT_EXPUP_ACK
	{
		public int i32Result;
		public int i32AfterItemNum;
		public int i32NeedItemUnique;
	}

	public class GS_ARTIFACT_EXPUP_REQ
	{
		public long i64SolID;
		public int i32ArtifactUnique;
		/// <summary>
		/// A long, the same width as the experience fields of the info and set answers.
		/// </summary>
		public long i64ArtifactEXP;
	}

	public class GS_ARTIFACT_INFO_GET_ACK
	{
		public long i64SolID;
		public int i32ArtifactBonus;
		public int i32ArtifactUnique;
		public long i64ArtifactEXP;
		public byte i8ArtifactLevel;
		public byte i8ArtifactParam;
	}

	public class GS_ARTIFACT_INFO_GET_REQ
	{
	}

	public class GS_ARTIFACT_INFO_SET_ACK
	{
		public int i32Result;
		public long i64SolID;
		public byte i8ArtifactLevel;
		public int i32ArtifactBonus;
		public int i32ArtifactUnique;
		public long i64ArtifactEXP;
		public byte i8ArtifactParam;
	}

	public class GS_ARTIFACT_INFO_SET_REQ
	{
		public long i64SolID;
		public long m_nItemID;
	}

	public class GS_ARTIFACT_LEVELUP_ACK
	{
		public int i32Result;
		public long i64NeedItemID;
		public long i64SolID;
		public long m_nItemID;
		/// <summary>
		/// bSuccess and bUPGrade are separate flags; the request also carries a bUPGrade of its
		/// own.
		/// </summary>
		public bool bSuccess;
		public int i32AfterItemNum;
		public bool bUPGrade;
	}

	public class GS_ARTIFACT_LEVELUP_REQ
	{
		public long i64SolID;
		public long m_nItemID;
		public int i32ArtifactUnique;
		public bool bUPGrade;
	}
}

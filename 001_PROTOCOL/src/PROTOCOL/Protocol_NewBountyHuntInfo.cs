/*
 * Five data classes share one pattern: the constructor calls Init, Init sets every field to zero,
 * and Set copies every field from another instance of the same class. All fields are value types,
 * so after Set the target holds its own values and later changes to the source do not reach it. An
 * instance can be reused by calling Init or Set again.
 */
namespace PROTOCOL
{
	public class NEWBOUNTYINFO_DATA
	{
		public int i32BOUNTYKind;
		public short i16Page;
		public int i32CharKind;
		public short i16Episode;
		public int i32ScenarioUnique;
		public short i16MonsterLevel;
		public short i16MaxChar;
		public short i16EcoIndex;
		public int i32FirstRewardUnique;
		public int i32FirstRewardNum;
		public int i32RepeatRewardUnique;
		public int i32RepeatRewardNum;
		public long i64RewardExp;
		public short i16RankBaseTurn;
		public short i16SpecialRewardType;
		public NEWBOUNTYINFO_DATA()
		{
			this.Init();
		}
		/// <summary>
		/// Copies all fifteen fields one by one. A field added to the class but not listed here
		/// keeps its old value after Set, so keep this list and Init in step. A null argument
		/// throws NullReferenceException on the first read, before any field changes.
		/// </summary>
		public void Set(NEWBOUNTYINFO_DATA pNewBountyHuntInfo)
		{
			this.i32BOUNTYKind = pNewBountyHuntInfo.i32BOUNTYKind;
			this.i16Page = pNewBountyHuntInfo.i16Page;
			this.i32CharKind = pNewBountyHuntInfo.i32CharKind;
			this.i16Episode = pNewBountyHuntInfo.i16Episode;
			this.i32ScenarioUnique = pNewBountyHuntInfo.i32ScenarioUnique;
			this.i16MonsterLevel = pNewBountyHuntInfo.i16MonsterLevel;
			this.i16MaxChar = pNewBountyHuntInfo.i16MaxChar;
			this.i16EcoIndex = pNewBountyHuntInfo.i16EcoIndex;
			this.i32FirstRewardUnique = pNewBountyHuntInfo.i32FirstRewardUnique;
			this.i32FirstRewardNum = pNewBountyHuntInfo.i32FirstRewardNum;
			this.i32RepeatRewardUnique = pNewBountyHuntInfo.i32RepeatRewardUnique;
			this.i32RepeatRewardNum = pNewBountyHuntInfo.i32RepeatRewardNum;
			this.i64RewardExp = pNewBountyHuntInfo.i64RewardExp;
			this.i16RankBaseTurn = pNewBountyHuntInfo.i16RankBaseTurn;
			this.i16SpecialRewardType = pNewBountyHuntInfo.i16SpecialRewardType;
		}
		/// <summary>
		/// Produces the same all-zero state as a newly constructed object, so an instance can be
		/// cleared and reused.
		/// </summary>
		public void Init()
		{
			this.i32BOUNTYKind = 0;
			this.i16Page = 0;
			this.i32CharKind = 0;
			this.i16Episode = 0;
			this.i32ScenarioUnique = 0;
			this.i16MonsterLevel = 0;
			this.i16MaxChar = 0;
			this.i16EcoIndex = 0;
			this.i32FirstRewardUnique = 0;
			this.i32FirstRewardNum = 0;
			this.i32RepeatRewardUnique = 0;
			this.i32RepeatRewardNum = 0;
			this.i64RewardExp = 0L;
			this.i16RankBaseTurn = 0;
			this.i16SpecialRewardType = 0;
		}
	}
	public class NEWBOUNTYHUNT_CLEARINFO
	{
		public short i16page;
		public byte i8ClearRank;
		public NEWBOUNTYHUNT_CLEARINFO()
		{
			this.Init();
		}
		/// <summary>
		/// Copies both fields under the same rule as above. A null argument throws before either
		/// field changes.
		/// </summary>
		public void Set(NEWBOUNTYHUNT_CLEARINFO pNewBountyHuntClearInfo)
		{
			this.i16page = pNewBountyHuntClearInfo.i16page;
			this.i8ClearRank = pNewBountyHuntClearInfo.i8ClearRank;
		}
		public void Init()
		{
			this.i16page = 0;
			this.i8ClearRank = 0;
		}
	}
	public class NEWBOUNTY_KIND
	{
		public int i32BOUNTYKind;
		public int i32CharKind;
		public NEWBOUNTY_KIND()
		{
			this.Init();
		}
		/// <summary>
		/// Copies the kind and character fields. An instance passed to its own Set ends up
		/// unchanged.
		/// </summary>
		public void Set(NEWBOUNTY_KIND pNewBountyHuntKind)
		{
			this.i32BOUNTYKind = pNewBountyHuntKind.i32BOUNTYKind;
			this.i32CharKind = pNewBountyHuntKind.i32CharKind;
		}
		public void Init()
		{
			this.i32BOUNTYKind = 0;
			this.i32CharKind = 0;
		}
	}
	public class NEWBOUNTYHUNT_CURRENT
	{
		public int i32BountyKIND;
		public short i6Page;
		public long i64BossKINDSetupDate;
		public long i64AcceptTimeDate;
		public NEWBOUNTYHUNT_CURRENT()
		{
			this.Init();
		}
		/// <summary>
		/// Copies the two long values along with the kind and page, so the target matches the
		/// source in all four fields.
		/// </summary>
		public void Set(NEWBOUNTYHUNT_CURRENT pBountyHuntCurInfo)
		{
			this.i32BountyKIND = pBountyHuntCurInfo.i32BountyKIND;
			this.i6Page = pBountyHuntCurInfo.i6Page;
			this.i64BossKINDSetupDate = pBountyHuntCurInfo.i64BossKINDSetupDate;
			this.i64AcceptTimeDate = pBountyHuntCurInfo.i64AcceptTimeDate;
		}
		public void Init()
		{
			this.i32BountyKIND = 0;
			this.i6Page = 0;
			this.i64BossKINDSetupDate = 0L;
			this.i64AcceptTimeDate = 0L;
		}
	}
	public class NEWBOUNTY_RESET_INFO
	{
		public int Reset_Idx;
		public int NeedItemUnique;
		public int NeedItemNumCnt;
		public NEWBOUNTY_RESET_INFO()
		{
			this.Init();
		}
		/// <summary>
		/// Copies all three fields. Init and Set together cover every field of this class.
		/// </summary>
		public void Set(NEWBOUNTY_RESET_INFO pBountyReSetInfo)
		{
			this.Reset_Idx = pBountyReSetInfo.Reset_Idx;
			this.NeedItemUnique = pBountyReSetInfo.NeedItemUnique;
			this.NeedItemNumCnt = pBountyReSetInfo.NeedItemNumCnt;
		}
		public void Init()
		{
			this.Reset_Idx = 0;
			this.NeedItemUnique = 0;
			this.NeedItemNumCnt = 0;
		}
	}
}

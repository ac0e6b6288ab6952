using System.Collections.Generic;
using PROTOCOL;

/// <summary>
/// Reward counters of one challenge type: rewards waiting to be taken and rewards taken.
/// </summary>
public class RewardData
{
	public short i16ChallengeGetRewardCount;
	public short i16ChallengeRewardCount;
}

/// <summary>
/// The own challenge progress: per challenge type, the challenges by unique and the reward
/// counters.
/// </summary>
public class UserChallengeInfo
{
	private Dictionary<byte, Dictionary<short, Challenge_Data>> m_kChallenge = new Dictionary<byte, Dictionary<short, Challenge_Data>>();
	private Dictionary<byte, RewardData> m_kReward = new Dictionary<byte, RewardData>();

	public void SetLoadData(bool bLoad)
	{
	}

	public Dictionary<short, Challenge_Data> GetUserChallengeInfoType(int nType)
	{
		Dictionary<short, Challenge_Data> kType = null;
		if (!m_kChallenge.TryGetValue((byte)nType, out kType))
		{
			kType = new Dictionary<short, Challenge_Data>();
			m_kChallenge[(byte)nType] = kType;
		}
		return kType;
	}

	public Challenge_Data GetUserChallengeInfo(int nType, int nUnique)
	{
		Challenge_Data kData = null;
		GetUserChallengeInfoType(nType).TryGetValue((short)nUnique, out kData);
		return kData;
	}

	public void SetUserChallengeInfo(int nType, Challenge_Data kData)
	{
		GetUserChallengeInfoType((byte)nType)[kData.i16ChallengeUnique] = kData;
	}

	public RewardData GetRewardData(int nType)
	{
		RewardData kReward = null;
		m_kReward.TryGetValue((byte)nType, out kReward);
		return kReward;
	}

	private RewardData GetOrAddRewardData(int nType)
	{
		RewardData kReward = GetRewardData(nType);
		if (kReward == null)
		{
			kReward = new RewardData();
			m_kReward[(byte)nType] = kReward;
		}
		return kReward;
	}

	public void SetAddRewardCount(int nType, int nAdd)
	{
		RewardData kReward = GetOrAddRewardData(nType);
		kReward.i16ChallengeGetRewardCount = (short)(kReward.i16ChallengeGetRewardCount + nAdd);
	}

	/// <summary>
	/// Recounts the rewards taken per type and returns how many rewards wait over all types.
	/// </summary>
	public int GetRewardCount()
	{
		foreach (KeyValuePair<byte, Dictionary<short, Challenge_Data>> kType in m_kChallenge)
		{
			short i16Taken = 0;
			foreach (Challenge_Data kData in kType.Value.Values)
			{
				if (kData.ui8GetReward > 0)
					i16Taken++;
			}
			GetOrAddRewardData(kType.Key).i16ChallengeRewardCount = i16Taken;
		}
		return GetTotalRewardCount();
	}

	public int GetTotalRewardCount()
	{
		int nCount = 0;
		foreach (RewardData kReward in m_kReward.Values)
			nCount += kReward.i16ChallengeGetRewardCount;
		return nCount;
	}

	/// <summary>
	/// The reward of a challenge was taken: its reward step is stored and one waiting reward of
	/// the type is used up.
	/// </summary>
	public void GetUserChallengeReward(int nType, int nUnique, int nReward)
	{
		Challenge_Data kData = GetUserChallengeInfo(nType, nUnique);
		if (kData == null)
		{
			kData = new Challenge_Data();
			kData.i16ChallengeUnique = (short)nUnique;
			SetUserChallengeInfo(nType, kData);
		}
		kData.ui8GetReward = (byte)nReward;
		RewardData kReward = GetOrAddRewardData(nType);
		if (kReward.i16ChallengeGetRewardCount > 0)
			kReward.i16ChallengeGetRewardCount--;
		kReward.i16ChallengeRewardCount++;
	}

	/// <summary>
	/// Rewards already taken on a continuing challenge (its reward step).
	/// </summary>
	public int GetContinueRewardCount(int nType, int nUnique)
	{
		Challenge_Data kData = GetUserChallengeInfo(nType, nUnique);
		return (kData == null) ? 0 : kData.ui8GetReward;
	}

	public void SetUserChallengeClear(int nType)
	{
		GetUserChallengeInfoType(nType).Clear();
		m_kReward.Remove((byte)nType);
	}

	/// <summary>
	/// The recommended challenge to do now: the first one whose reward is not taken, and how many
	/// before it are done.
	/// </summary>
	public void GetRecommandChallengeUnique(ref short i16Unique, ref short i16Index)
	{
		List<short> kUniques = new List<short>(GetUserChallengeInfoType((int)ChallengeManager.TYPE.RECOMMAND).Keys);
		kUniques.Sort();
		i16Index = 0;
		i16Unique = 0;
		foreach (short i16Key in kUniques)
		{
			Challenge_Data kData = GetUserChallengeInfo((int)ChallengeManager.TYPE.RECOMMAND, i16Key);
			if (kData.ui8GetReward == 0)
			{
				i16Unique = i16Key;
				return;
			}
			i16Index++;
		}
	}
}

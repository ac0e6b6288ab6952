using System.Collections.Generic;

/// <summary>
/// The attendance reward table: per user type (normal, new, returning), attendance kind and
/// consecutive-reward kind, the reward group and the day's index in it.
/// </summary>
public class NrAttendance_Manager
{
	private List<ATTENDANCE> m_lstData = new List<ATTENDANCE>();

	private NrAttendance_Manager()
	{
	}

	public void AddData(ATTENDANCE kData)
	{
		m_lstData.Add(kData);
	}

	/// <summary>
	/// The reward of an attendance day: its group and index go back through the refs; both stay as
	/// they were when no row fits.
	/// </summary>
	public void Get_Attend_Item(eATTENDANCE_USERTYPE eUserType, int iAttendanceType, short i16Day, byte byRewardType, ref int nGroup, ref short sIndex)
	{
		foreach (ATTENDANCE kData in m_lstData)
		{
			if (kData.i32UserType != (int)eUserType || kData.i32AttendanceType != iAttendanceType || kData.i32Day != i16Day)
			{
				continue;
			}
			if (kData.i32RewardType != 0 && kData.i32RewardType != byRewardType)
			{
				continue;
			}
			nGroup = kData.i32Group;
			sIndex = kData.i16Index;
			return;
		}
	}
}

/*
 * Holds one mission's progress record (type, unique id, progress value, reward flag) and decides
 * whether its reward can be claimed. SetMissionData fills the fields and Clear resets them to
 * zero. Eligibility looks up the mission's table row through MissionManager: a zero parameter
 * defers to the quest group's state in NkQuestManager, otherwise progress must reach the
 * parameter.
 */
using UnityEngine;

public class CMissionData
{

	/// <summary>
	/// Flag value meaning the reward is not yet taken; eligibility requires it.
	/// </summary>
	private const byte MissionReward_None	= 0;


	private byte i8MissionType;

	private int i32MissionUnique;
	private short i16MissionValue;

	private byte i8GetReward;

	public CMissionData()
	{
		Clear();
	}

	public void Clear()
	{
		i8MissionType = 0;

		i32MissionUnique = 0;
		i16MissionValue = 0;

		i8GetReward = MissionReward_None;
	}
	
	public void SetMissionData(byte i8Type, int i32Unique, short i16Value, byte i8Reward)
	{
		i8MissionType = i8Type;

		i32MissionUnique = i32Unique;
		i16MissionValue = i16Value;

		i8GetReward = i8Reward;
	}

	public int GetMissionUnique(){ return i32MissionUnique; }
	public short GetMissionValue(){ return i16MissionValue; }
	public byte GetMissionType(){ return i8MissionType; }
	public byte GetMissionRewardCheck(){ return i8GetReward; }

	public bool GetMissionReward(int i32Unique)
	{
		// A different unique always yields false without any table lookup.
		if( i32Unique == i32MissionUnique )
		{
			return GetMissionReward();
		}
		return false;
	}

	public bool GetMissionReward()
	{
		TableData_MissionData TableData = NrTSingleton<MissionManager>.Instance.GetMissionTableData(i32MissionUnique);
		if( TableData != null)
		{
			// A zero parameter marks a mission finished through a quest, not a counter.
			if( TableData.i16MissionParam == 0)
			{
				// 퀘스트 클리어에서 보낸 미션 구문
				return GetMissionQuestReward(TableData);
			}
			// Example: parameter 10 with value 10 and flag 0 gives true; value 9 or a nonzero flag
			// gives false.
			if( i8GetReward == MissionReward_None && TableData.i16MissionParam <= i16MissionValue)
			{
				return true;
			}
		}
		return false;
	}

	public bool GetMissionQuestReward(TableData_MissionData TableData)
	{
		// Empty parameter text, or no matching group, gives false.
		if( TableData != null && TableData.strParamText.Length > 0)
		{
			CQuestGroup Group = NrTSingleton<NkQuestManager>.Instance.GetQuestGroupByQuestUnique(TableData.strParamText);
			if( Group == null) return false;

			QUEST_CONST.E_QUEST_GROUP_STATE eState = NrTSingleton<NkQuestManager>.Instance.QuestGroupClearCheck(Group.GetGroupUnique());
			
			// Only a completed group state counts as claimable.
			if(QUEST_CONST.E_QUEST_GROUP_STATE.QUEST_GROUP_STATE_PROCESSING_COMPLETED == eState) return true;
		}
		return false;
	}
}

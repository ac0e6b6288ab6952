/*
 * Declares three mission tables, each bound to its own path constant. The info table reads no rows
 * and returns true at once, while the data and weekly reward tables turn each row into a
 * TableData_MissionData or TableData_MissionWeekReward and add it to MissionManager. Neither
 * clears the manager before adding.
 */
using UnityEngine;
using TsLibs;

//------------------------------------------
// class NrTable_Mission_Info

public class NrTable_Mission_Info: NrTableBase
{
    public NrTable_Mission_Info()
        : base(CDefinePath.MISSION_INFO_URL)
    {
    }

    /// <summary>
    /// Reports success without touching the reader, so nothing from this file reaches
    /// MissionManager.
    /// </summary>
    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        return true;
    }
};

//------------------------------------------
// class NrTable_Mission_Data

public class NrTable_Mission_Data : NrTableBase
{
    public NrTable_Mission_Data()
        : base(CDefinePath.MISSION_DATA_URL)
    {
    }

    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        foreach (TsDataReader.Row dataRow in dr)
        {
            TableData_MissionData tableMissionData = new TableData_MissionData();

            tableMissionData.SetData(dataRow);
            // Each record is added to MissionManager as soon as its row is parsed.
            NrTSingleton<MissionManager>.Instance.AddMissionData(tableMissionData);
        }
        return true;
    }
};

//------------------------------------------
// class NrTable_MissionWeekReward

public class NrTable_MissionWeekReward : NrTableBase
{
    public NrTable_MissionWeekReward()
        : base(CDefinePath.MISSION_WEEKREWARD_URL)
    {
    }

    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        foreach (TsDataReader.Row dataRow in dr)
        {
            TableData_MissionWeekReward tableMissionWeekReward = new TableData_MissionWeekReward();

            tableMissionWeekReward.SetData(dataRow);

            // Weekly rewards go through their own MissionManager method, separate from mission
            // data.
            NrTSingleton<MissionManager>.Instance.AddMissionWeekReward(tableMissionWeekReward);
        }
        return true;
    }
};

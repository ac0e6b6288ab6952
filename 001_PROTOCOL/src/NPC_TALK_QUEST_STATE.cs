/*
 * Holds the data for one NPC talk menu entry: its UI type, title, icon path, quest and quest
 * state.
 */
#region NPC_TALK_QUEST_STATE

public class NPC_TALK_QUEST_STATE
{
    public NPC_UI.E_NPC_UI_TYPE eNpcUIType;
    public string strTitle;
    public string strIconPath;
    public CQuest kQuest;
    public QUEST_CONST.eQUESTSTATE eState;
    public int bMenuNum;
};



#endregion

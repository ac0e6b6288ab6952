/*
 * Lists the arena opponents from a match reply, lets the player pick one, and opens the battle
 * formation dialog for that opponent. SetComponent fills the player's own name, point, record and
 * grade, then wires the start button and the list box. SetData must be called after that setup,
 * because it returns early while the list box is unset. SetData rebuilds one row per target and
 * stores the reply, which the start handler later searches by PersonID. Selecting a row stores its
 * PersonID and enables the start button. The start handler checks that the selected batch holds a
 * soldier before it opens the formation dialog. A match log request, sent after the list is built,
 * fills one more column through SetMatchLog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;

public class ArenaEnemySelectDlg : Form
{
    private Button m_BattleStartBtn;

    private NewListBox m_EnemyNLB;

    /// <summary>
    /// PersonID of the chosen row. Zero or below means nothing is selected, and both click handlers
    /// reject it.
    /// </summary>
    private long m_SelectedPersonID;

    /// <summary>
    /// Reply used to build the list. OnClicBattleStart looks up the chosen target in it.
    /// </summary>
    private GS_ARENA_MATCH_ACK m_GSArenaMatchACK;

    public ArenaEnemySelectDlg()
    {
    }
    public override void InitializeComponent()
    {
        UIBaseFileManager instance = NrTSingleton<UIBaseFileManager>.Instance;
        Form form = this;
        instance.LoadFileAll(ref form, "Arena/DLG_Arena_EnemySelect", G_ID.ARENA_ENEMY_SELECT_DLG, true);
        this.GetMySolData();
        NrTSingleton<UIBaseFileManager>.Instance.CreateCloseButton(ref this.closeButton, UIDataManager.closeButtonName, this.Scale);
    }
    public override void SetComponent()
    {
        this.InitLabel();
        NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (myCharInfo != null)
        {
            // Shows the player's own grade; SetData may replace it later with the grade carried in
            // the reply.
            this.InitDrawTexture(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Grade);
        }
        this.InitButton();
        // The list box must be fetched here before SetData can fill it.
        this.InitListBox();
        base.SetScreenCenter();
        base.ShowBlackBG(1f);
        if (null != base.BLACK_BG)
        {
            // Clears the background's value-changed delegate, so a click on the background runs no
            // handler.
            base.BLACK_BG.SetValueChangedDelegate(null);
        }
    }
    public void SetData(GS_ARENA_MATCH_ACK ACK)
    {
        if (ACK == null)
        {
            return;
        }
        if (null == this.m_EnemyNLB)
        {
            return;
        }
        this.m_EnemyNLB.Clear();
        // Selection is reset on every rebuild, while the start button keeps whatever enabled state
        // it had.
        this.m_SelectedPersonID = 0L;
        this.m_GSArenaMatchACK = ACK;
        // A grade of zero or below leaves the current grade image in place.
        if (ACK.i32CurrentGrade > 0)
        {
            this.InitDrawTexture(ACK.i32CurrentGrade);
        }
        List<ARENA_MATCH_TARGET_INFO> list = new List<ARENA_MATCH_TARGET_INFO>();
        for (int i = 0; i < ACK.TARGET_INFO.Length; i++)
        {
            list.Add(ACK.TARGET_INFO[i]);
        }
        // Placeholder text that replaces the name, point and power of the hidden first row.
        string textFromInterface = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("919");
        for (int j = 0; j < list.Count; j++)
        {
            NewListItem newListItem = new NewListItem(this.m_EnemyNLB.ColumnNum, true, string.Empty);
            newListItem.Data = list[j].PersonID;
            newListItem.SetListItemData(0, "ui/Arena/ArenaListBG", true, null, null, true, SpriteText.Font_Effect.NONE);
            // The first row is hidden when the player's grade is positive and no higher than this
            // constant. For example, with a constant of 3, a player of grade 2 sees row 0 hidden,
            // while a player of grade 4 or grade 0 sees it normally. The same test repeats in
            // every column below and in OnClicBattleStart.
            int value = ARENA_CONSTANT_Manager.GetInstance().GetValue(GAME.eARENA_CONSTANT.ARENA_MATCHING_ICON_LEVEL);
            if (value >= NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Grade && j == 0 && NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Grade > 0)
            {
                newListItem.SetListItemData(2, "ui/soldier/512/nagahunter_hide_512", true, null, null, true, SpriteText.Font_Effect.NONE);
            }
            else
            {
                // Uses the portrait of the strongest defender. The portrait is skipped when
                // GetRepresentSol finds no defender with positive power.
                ARENA_TARGETSOL_INFO representSol = this.GetRepresentSol(list[j].DefenseSolInfo);
                if (representSol != null)
                {
                    CostumeDrawTextureInfo costumeDrawTextureInfo = new CostumeDrawTextureInfo();
                    costumeDrawTextureInfo.charKind = representSol.nCharKind;
                    costumeDrawTextureInfo.grade = -1;
                    costumeDrawTextureInfo.costumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(representSol.nCostumeUnique);
                    costumeDrawTextureInfo.imageType = eCharImageType.LARGE;
                    newListItem.SetListItemData(2, costumeDrawTextureInfo, null, null, null);
                }
            }
            string text = string.Empty;
            if (value >= NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Grade && j == 0 && NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Grade > 0)
            {
                text = textFromInterface;
            }
            else
            {
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4337"),
					"playername",
                    TKString.NEWString(list[j].Name),
					"servername",
                    TKString.NEWString(list[j].WorldName)
				});
            }
            // Column indices used per row: 0 background, 2 portrait, 6 name, 7 win points, 8 arena
            // point, 9 grade image, 12 power, 14 lose points. Column 13 is filled later by
            // SetMatchLog.
            newListItem.SetListItemData(6, text, null, null, null, true, SpriteText.Font_Effect.NONE);
            string text2 = string.Empty;
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text2, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4215"),
				"point",
				list[j].WinPoint
			});
            newListItem.SetListItemData(7, text2, null, null, null, true, SpriteText.Font_Effect.NONE);
            // Converts the target's raw point into the displayed value, the same way InitLabel
            // converts the player's own point.
            int userArenaPoint = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetUserArenaPoint(list[j].Point);
            ARENA_RANK_DATA dataByGrade = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetDataByGrade(list[j].Grade);
            string text3 = string.Empty;
            if (value >= NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Grade && j == 0 && NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Grade > 0)
            {
                text3 = textFromInterface;
            }
            else
            {
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text3, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4213"),
					"enemypoint",
					userArenaPoint
				});
            }
            newListItem.SetListItemData(8, text3, null, null, null, true, SpriteText.Font_Effect.NONE);
            if (dataByGrade != null)
            {
                UIBaseInfoLoader uIBaseInfoLoader = NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary(dataByGrade.RESOURCE);
                newListItem.SetListItemData(9, uIBaseInfoLoader, null, null, null);
            }
            if (list[j].DefenseSolInfo != null)
            {
                long num = (long)this.GetTotalFightPower(list[j].DefenseSolInfo);
                if (value >= NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Grade && j == 0 && NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Grade > 0)
                {
                    // A hidden row shows power 0, which the formatting below turns into the
                    // placeholder text.
                    num = 0L;
                }
                string text4 = string.Empty;
                if (list[j].AttackBuff != 0)
                {
                    // Applies the buff as a percentage. A power of 10000 with buff 20 becomes
                    // 12000, and with buff -20 it becomes 8000. The sign picks one of two
                    // templates, while count2 always shows the magnitude, 20 in both cases.
                    num += (long)((float)num * ((float)list[j].AttackBuff * 0.01f));
                    short num2 = (list[j].AttackBuff <= 0) ? ((short)((int)list[j].AttackBuff * -1)) : list[j].AttackBuff;
                    if (list[j].AttackBuff > 0)
                    {
                        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text4, new object[]
						{
							NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4597"),
							"count1",
							(num > 0L) ? ANNUALIZED.Convert(num) : textFromInterface,
							"count2",
							num2
						});
                    }
                    else
                    {
                        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text4, new object[]
						{
							NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4598"),
							"count1",
							(num > 0L) ? ANNUALIZED.Convert(num) : textFromInterface,
							"count2",
							num2
						});
                    }
                }
                else
                {
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text4, new object[]
					{
						NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4214"),
						"enemypower",
						(num > 0L) ? ANNUALIZED.Convert(num) : textFromInterface
					});
                }
                newListItem.SetListItemData(12, text4, null, null, null, true, SpriteText.Font_Effect.NONE);
            }
            string text5 = string.Empty;
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text5, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4363"),
				"point",
				list[j].LosePoint
			});
            newListItem.SetListItemData(14, text5, null, null, null, true, SpriteText.Font_Effect.NONE);
            this.m_EnemyNLB.Add(newListItem);
        }
    }
    public void SetMatchLog(GS_ARENA_MATCH_LOG_GET_ACK ACK)
    {
        // Writes each row's match log into column 13 by matching the row's PersonID against the
        // reply's target IDs.
        TsLog.LogError("m_EnemyNLB.Count:{0}", new object[]
		{
			this.m_EnemyNLB.Count
		});
        for (int i = 0; i < this.m_EnemyNLB.Count; i++)
        {
            UIListItemContainer item = this.m_EnemyNLB.GetItem(i);
            if (null == item)
            {
                TsLog.LogError("obj is Null", new object[0]);
            }
            else if (item.data == null)
            {
                TsLog.LogError("obj.data is Null", new object[0]);
            }
            else
            {
                // Row Data holds the PersonID set in SetData.
                long num = (long)item.Data;
                TsLog.LogError("i:{0}/targetID:{1}/length:{2}", new object[]
				{
					i,
					num,
					ACK.i64TargetID.Length
				});
                for (int j = 0; j < ACK.i64TargetID.Length; j++)
                {
                    TsLog.LogError("targetID:{0} / ack.targetid:{1} <- {2}", new object[]
					{
						num,
						ACK.i64TargetID[j],
						j
					});
                    if (num == ACK.i64TargetID[j])
                    {
                        Label label = item.GetElement(13) as Label;
                        label.Text = TKString.NEWString(ACK.szMatchLog[j]);
                        TsLog.LogError("i:{0}/j:{1}/text:{2}", new object[]
						{
							i,
							j,
							label.Text
						});
                        // Zeroes the matched entry in the reply itself, so it cannot match a
                        // second row with the same ID. This means the reply's ID array is changed
                        // by this call.
                        ACK.i64TargetID[j] = 0L;
                        break;
                    }
                }
            }
        }
    }
    private void GetMySolData()
    {
        NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (myCharInfo != null)
        {
            // A request is sent only when the batch data is not yet marked as in use. The start
            // handler later reads that data through GetArenaBatchSolData.
            if (!myCharInfo.GetArenaBatchSol_UseData())
            {
                GS_ARENA_SOLDIER_BATCH_GET_REQ packet = new GS_ARENA_SOLDIER_BATCH_GET_REQ();
                SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_ARENA_SOLDIER_BATCH_GET_REQ, packet);
            }
        }
    }
    /// <summary>
    /// Returns the entry with the highest fight power; on a tie, the first of the tied entries
    /// wins. It returns null for an empty array or when no power is above zero.
    /// </summary>
    private ARENA_TARGETSOL_INFO GetRepresentSol(ARENA_TARGETSOL_INFO[] TargetInfoArr)
    {
        ARENA_TARGETSOL_INFO result = null;
        int num = 0;
        for (int i = 0; i < TargetInfoArr.Length; i++)
        {
            if (num < TargetInfoArr[i].nFightPower)
            {
                num = TargetInfoArr[i].nFightPower;
                result = TargetInfoArr[i];
            }
        }
        return result;
    }
    private long GetTotalFightPower(ARENA_TARGETSOL_INFO[] TargetInfoArr)
    {
        long num = 0L;
        for (int i = 0; i < TargetInfoArr.Length; i++)
        {
            // Sums into a long so that many large powers do not overflow an int.
            num += (long)TargetInfoArr[i].nFightPower;
        }
        return num;
    }
    private void InitLabel()
    {
        NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (myCharInfo != null)
        {
            Label label = base.GetControl("LB_UserName") as Label;
            if (null != label)
            {
                // Reads the name from character 1, while the point and record below come from
                // myCharInfo.
                string charName = NrTSingleton<NkCharManager>.Instance.GetChar(1).GetCharName();
                label.SetText(charName);
            }
            Label label2 = base.GetControl("LB_UserInfo_01") as Label;
            if (null != label2)
            {
                int userArenaPoint = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetUserArenaPoint(myCharInfo.Arena_Point);
                string text = string.Empty;
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4209"),
					"userpoint",
					userArenaPoint
				});
                label2.SetText(text);
            }
            Label label3 = base.GetControl("LB_UserInfo_02") as Label;
            if (null != label3)
            {
                int arena_WinCount = myCharInfo.Arena_WinCount;
                // Losses are the total count minus wins; for example, 30 wins out of 40 gives 10
                // losses.
                int num = myCharInfo.Arena_TotalCount - arena_WinCount;
                float num2 = 0f;
                // With no games played the rate stays 0 instead of dividing by zero. Otherwise 30
                // of 40 gives 75, and the int cast below truncates any fraction.
                if (myCharInfo.Arena_TotalCount != 0L)
                {
                    num2 = (float)arena_WinCount / (float)myCharInfo.Arena_TotalCount;
                    num2 *= 100f;
                }
                string text2 = string.Empty;
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text2, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4210"),
					"count1",
					arena_WinCount,
					"count2",
					num,
					"count3",
					(int)num2
				});
                label3.SetText(text2);
            }
        }
    }
    private void InitDrawTexture(int i32MyGrade)
    {
        DrawTexture drawTexture = base.GetControl("DT_UserGrade") as DrawTexture;
        if (null != drawTexture)
        {
            // Grades with no rank data leave the texture unchanged.
            ARENA_RANK_DATA dataByGrade = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetDataByGrade(i32MyGrade);
            if (dataByGrade != null)
            {
                drawTexture.SetTexture(dataByGrade.RESOURCE);
            }
        }
    }
    private void InitButton()
    {
        this.m_BattleStartBtn = (base.GetControl("BT_Ready") as Button);
        if (null != this.m_BattleStartBtn)
        {
            this.m_BattleStartBtn.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClicBattleStart));
            // Battle start stays disabled until OnClickBatchData accepts a row.
            this.m_BattleStartBtn.SetEnabled(false);
        }
    }
    private void InitListBox()
    {
        this.m_EnemyNLB = (base.GetControl("NLB_EnemyList") as NewListBox);
        if (null != this.m_EnemyNLB)
        {
            this.m_EnemyNLB.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickBatchData));
            this.m_EnemyNLB.ListDrag = false;
            this.m_EnemyNLB.SetMakeCompleteDelegate(new EZValueChangedDelegate(this.CompleteInsertItem));
        }
    }
    private void OnClickBatchData(IUIObject Obj)
    {
        // The row's Data is the target PersonID set in SetData.
        this.m_SelectedPersonID = (long)this.m_EnemyNLB.SelectedItem.data;
        if (0L >= this.m_SelectedPersonID)
        {
            return;
        }
        NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (myCharInfo != null)
        {
            this.m_BattleStartBtn.SetEnabled(true);
        }
    }
    private void OnClicBattleStart(IUIObject Obj)
    {
        if (0L >= this.m_SelectedPersonID)
        {
            return;
        }
        NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (myCharInfo == null)
        {
            return;
        }
        byte arenaSelectBatchIndex = myCharInfo.ArenaSelectBatchIndex;
        // When the selected batch has data, at least one soldier with a positive ID is required;
        // otherwise a notice is shown and nothing starts. When the batch data is missing, the
        // check is skipped.
        if (myCharInfo.GetArenaBatchSolData(arenaSelectBatchIndex) != null)
        {
            bool flag = false;
            GAME.ARENA_SOL_BATCH_DATA arenaBatchSolData = myCharInfo.GetArenaBatchSolData(arenaSelectBatchIndex);
            for (int i = 0; i < arenaBatchSolData.SOLDIER_DATA.Length; i++)
            {
                if (0L < arenaBatchSolData.SOLDIER_DATA[i].i64SolID)
                {
                    flag = true;
                }
            }
            if (!flag)
            {
                string textFromNotify = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("279");
                Main_UI_SystemMessage.ADDMessage(textFromNotify, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
                return;
            }
        }
        // Nothing happens while the formation dialog is already showing, so repeated clicks do not
        // open it again.
        if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ARENA_BATTLE_FORM_DLG))
        {
            ArenaBattleFormationDlg arenaBattleFormationDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARENA_BATTLE_FORM_DLG) as ArenaBattleFormationDlg;
            int value = ARENA_CONSTANT_Manager.GetInstance().GetValue(GAME.eARENA_CONSTANT.ARENA_MATCHING_ICON_LEVEL);
            for (int j = 0; j < this.m_GSArenaMatchACK.TARGET_INFO.Length; j++)
            {
                if (this.m_GSArenaMatchACK.TARGET_INFO[j].PersonID == this.m_SelectedPersonID)
                {
                    // Row 0 under the same hidden condition used in SetData is passed with the
                    // last flag set to true; every other target is passed with it false.
                    if (j == 0 && value >= NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Grade && NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Grade > 0)
                    {
                        arenaBattleFormationDlg.SetData(this.m_GSArenaMatchACK.TARGET_INFO[j], false, false, true);
                        break;
                    }
                    arenaBattleFormationDlg.SetData(this.m_GSArenaMatchACK.TARGET_INFO[j], false, false, false);
                    break;
                }
            }
        }
    }
    private void CompleteInsertItem(IUIObject Obj)
    {
        TsLog.LogError("SetData :: m_EnemyNLB.Count:{0}", new object[]
		{
			this.m_EnemyNLB.Count
		});
        // The match log request is sent only when the platform reports it is running in the
        // editor, after the list box finishes building its rows.
        if (NrTSingleton<NrPlatform>.Instance.IsEditor)
        {
            GS_ARENA_MATCH_LOG_GET_REQ packet = new GS_ARENA_MATCH_LOG_GET_REQ();
            SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_ARENA_MATCH_LOG_GET_REQ, packet);
        }
    }
}

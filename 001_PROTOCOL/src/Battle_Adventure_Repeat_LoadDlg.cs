/*
 * Runs the full-screen loading screen shown between repeated adventure battles and sends the
 * request for the next battle. After SetRepeatResultForm supplies the result dialog and the
 * finished room, Update polls every frame. Once prework has ended and the request deadline has
 * passed, UpdateAutoBattle (for ADVENTURE_1) requests the next quest in the chain, or
 * UpdateRepeatBattle (for ADVENTURE_4) requests the same room with its battle count lowered by
 * one. Any refusal calls SetFailedBattleOpen on the result dialog and closes this screen. Tapping
 * the screen pauses polling behind a yes/no prompt: yes exits the same way a refusal does, and no
 * resumes with the remaining delay kept.
 */
using GAME;
using UnityEngine;
using UnityForms;

public class Battle_Adventure_Repeat_LoadDlg : Form
{
    private class ConstData
    {
        /// <summary>
        /// The code passes these same values as literals: 3f after SetRepeatResultForm and 5f after
        /// each battle request.
        /// </summary>
        public const float fMaxRepeatDelayTime = 3f;

        public const float fMaxRequestDelayTime = 5f;
    }

    private UnityForms.Button m_btnRepeatStop;

    private UnityForms.DrawTexture m_dtBackground;

    private ADVENTURE_ROOM_INFO m_RoomInfo;

    private Battle_Adventure_ResultDlg m_dlgAdventureResult;

    /// <summary>
    /// Realtime at which the stop prompt opened; while it is nonzero, Update does nothing until the
    /// prompt is cancelled.
    /// </summary>
    private float m_fRequestStopTime;

    /// <summary>
    /// Realtime deadline for the next battle request. It stays 0 until SetRepeatResultForm arms it,
    /// and while it is 0 both update paths stay idle.
    /// </summary>
    private float m_fRequestDelayTime;

    public Battle_Adventure_Repeat_LoadDlg()
        : base()
    {
    }

    public override void InitializeComponent()
    {
        Form form = this;
        form.TopMost = true;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "BabelTower/DLG_babel_repeat_bg", G_ID.BATTLE_ADVENTURE_REPEAT_LOAD_DLG, false);
        base.ShowSceneType = FormsManager.FORM_TYPE_MAIN;
        base.ChangeSceneDestory = false;
        base.Draggable = false;
        base.ShowBlackBG(1f);
        base.DonotDepthChange(UIPanelManager.DIRECT_UI_DEPTH - 8f);
    }

    public override void SetComponent()
    {
        this.m_btnRepeatStop = (base.GetControl("Button_RepeatStop") as UnityForms.Button);
        this.m_btnRepeatStop.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickStopRepeat));
        this.m_dtBackground = (base.GetControl("Main_BG") as UnityForms.DrawTexture);
        this.m_dtBackground.SetTextureFromBundle("UI/Loading/chaostower");
        base.SetLocation(0f, 0f);
        // The background and the stop button both cover the whole GUI camera area, so a tap
        // anywhere opens the stop prompt.
        this.m_dtBackground.SetSize(GUICamera.width, GUICamera.height);
        this.m_btnRepeatStop.SetSize(GUICamera.width, GUICamera.height);
        // Sound stays muted while this screen is open; OnClose unmutes it.
        UIDataManager.MuteSound(true);
    }

    public override void Update()
    {
        if (this.m_fRequestStopTime != 0f)
        {
            return;
        }
        // Both methods run every frame, but each returns early unless the room's battle type
        // matches, so at most one request path acts.
        this.UpdateAutoBattle();
        this.UpdateRepeatBattle();
    }

    public override void OnClose()
    {
        UIDataManager.MuteSound(false);
        // Releases the bundle texture that SetComponent set on the background.
        NrTSingleton<UIImageBundleManager>.Instance.DeleteTexture("UI/Loading/chaostower");
        base.OnClose();
    }

    public void SetRepeatResultForm(Battle_Adventure_ResultDlg dlgAdventureResult, ADVENTURE_ROOM_INFO RoomInfo)
    {
        this.m_RoomInfo = RoomInfo;
        this.m_dlgAdventureResult = dlgAdventureResult;
        // The first request waits 3 seconds of real time from now.
        this.ResetRequestDelayTiem(3f);
    }

    private void ResetRequestDelayTiem(float fDelay)
    {
        // Uses realtimeSinceStartup, so the delay is not affected by Time.timeScale.
        this.m_fRequestDelayTime = Time.realtimeSinceStartup + fDelay;
    }

    private void UpdateAutoBattle()
    {
        if (this.m_RoomInfo == null)
        {
            return;
        }
        if (this.m_RoomInfo.eBattleType != eADVENTURE_BATTLE_TYPE.ADVENTURE_1)
        {
            return;
        }
        if (!StageHelper.CommonTasks.IsEndOfPrework)
        {
            return;
        }
        if (this.m_dlgAdventureResult == null)
        {
            return;
        }
        if (!this.IsBattleResultDelayOver())
        {
            return;
        }
        // Moves the deadline 5 seconds ahead before requesting, so the frames that follow do not
        // send the request again.
        this.ResetRequestDelayTiem(5f);
        ADVENTURE_INFO nextAdventureInfo = NrTSingleton<AdventureManager>.Instance.GetNextAdventureInfo((GAME.eADVENTURE_MODE)this.m_RoomInfo.ui8Difficulty, this.m_RoomInfo.i32QuestUnique);
        if (nextAdventureInfo == null)
        {
            this.m_dlgAdventureResult.SetFailedBattleOpen();
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BATTLE_ADVENTURE_REPEAT_LOAD_DLG);
            return;
        }
        // Builds a new room object from m_RoomInfo and replaces only its quest id with that of the
        // next entry.
        ADVENTURE_ROOM_INFO aDVENTURE_ROOM_INFO = new ADVENTURE_ROOM_INFO();
        aDVENTURE_ROOM_INFO.Set(this.m_RoomInfo);
        aDVENTURE_ROOM_INFO.i32QuestUnique = nextAdventureInfo.i32QuestUnique;
        if (!NrTSingleton<AdventureManager>.Instance.IsCanBattle(aDVENTURE_ROOM_INFO))
        {
            this.m_dlgAdventureResult.SetFailedBattleOpen();
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BATTLE_ADVENTURE_REPEAT_LOAD_DLG);
            return;
        }
        if (!NrTSingleton<AdventureManager>.Instance.RequestAdventureBattle(aDVENTURE_ROOM_INFO))
        {
            this.m_dlgAdventureResult.SetFailedBattleOpen();
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BATTLE_ADVENTURE_REPEAT_LOAD_DLG);
        }
    }

    private void UpdateRepeatBattle()
    {
        if (this.m_RoomInfo == null)
        {
            return;
        }
        if (this.m_RoomInfo.eBattleType != eADVENTURE_BATTLE_TYPE.ADVENTURE_4)
        {
            return;
        }
        if (!StageHelper.CommonTasks.IsEndOfPrework)
        {
            return;
        }
        if (this.m_dlgAdventureResult == null)
        {
            return;
        }
        if (!this.IsBattleResultDelayOver())
        {
            return;
        }
        this.ResetRequestDelayTiem(5f);
        ADVENTURE_ROOM_INFO aDVENTURE_ROOM_INFO = new ADVENTURE_ROOM_INFO();
        aDVENTURE_ROOM_INFO.Set(this.m_RoomInfo);
        // The battle count is lowered by one, so 5 becomes 4, and IsCanBattle judges the lowered
        // room.
        aDVENTURE_ROOM_INFO.i32BattleCount--;
        if (!NrTSingleton<AdventureManager>.Instance.IsCanBattle(aDVENTURE_ROOM_INFO))
        {
            this.m_dlgAdventureResult.SetFailedBattleOpen();
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BATTLE_ADVENTURE_REPEAT_LOAD_DLG);
            return;
        }
        if (!NrTSingleton<AdventureManager>.Instance.RequestAdventureBattle(aDVENTURE_ROOM_INFO))
        {
            this.m_dlgAdventureResult.SetFailedBattleOpen();
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BATTLE_ADVENTURE_REPEAT_LOAD_DLG);
        }
    }

    private bool IsBattleResultDelayOver()
    {
        // True only when prework has ended, a deadline has been armed, and real time has reached
        // that deadline.
        return StageHelper.CommonTasks.IsEndOfPrework && this.m_fRequestDelayTime != 0f && this.m_fRequestDelayTime <= Time.realtimeSinceStartup;
    }

    private void OnClickStopRepeat(IUIObject _Obj)
    {
        // Before SetRepeatResultForm there is no dialog to report to, so taps are ignored.
        if (this.m_dlgAdventureResult == null)
        {
            return;
        }
        MsgBoxUI msgBoxUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
        msgBoxUI.SetMsg(new YesDelegate(this.RepeatBattleStopConfirm), null, new NoDelegate(this.RepeatBattleStopCancle), null, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("187"), NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("188"), eMsgType.YES_NO_2Button);
        // Recording the time pauses Update while the prompt is open.
        this.m_fRequestStopTime = Time.realtimeSinceStartup;
    }

    private void RepeatBattleStopConfirm(object _Obj)
    {
        // Same exit as a refused request.
        this.m_dlgAdventureResult.SetFailedBattleOpen();
        NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BATTLE_ADVENTURE_REPEAT_LOAD_DLG);
    }

    private void RepeatBattleStopCancle(object _Obj)
    {
        // Shifts the deadline by how long the prompt was open. With a deadline of 100, a prompt
        // opened at 98 and cancelled at 110 gives 112, leaving the same 2 seconds still to wait.
        this.m_fRequestDelayTime += Time.realtimeSinceStartup - this.m_fRequestStopTime;
        this.m_fRequestStopTime = 0f;
    }
}

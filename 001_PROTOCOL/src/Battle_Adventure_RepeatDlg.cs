/*
 * Builds an overlay placed against the right edge of the screen for repeated adventure battles,
 * with a stop button that asks for confirmation before ending the repeat. SetComponent reads the
 * current room from AdventureManager once and fills a battle-count label and an act, chapter and
 * sequence label. SetLayerShowMode then picks which of the two labels is visible from the room's
 * battle type. Pressing the button opens a yes/no message box whose yes callback,
 * RepeatBattleStop, ends the repeat through AdventureManager and closes the overlay. The labels
 * are set only in SetComponent, so they show the room state from when the form was set up.
 */
using GAME;
using UnityEngine;
using UnityForms;

public class Battle_Adventure_RepeatDlg : Form
{
    /// <summary>
    /// Place values of the quest id digits; SetComponent divides by the same numbers, written there
    /// as the literals 10000 and 100.
    /// </summary>
    private class ConstData
    {
        public const int UNIT_ACT = 10000;

        public const int UNIT_CHAPTER = 100;

        public const int UNIT_EPISODE = 1;
    }

    private UnityForms.Button m_btBattleStop;

    private UnityForms.Label m_lbBattleCount;

    private UnityForms.Label m_lbBattleSequence;

    private UnityForms.Label m_lbBabelSequence;

    private UnityForms.DrawTexture m_dtBattleCountBG;

    private UnityForms.DrawTexture m_dtBattleSequenceBG;

    private UnityForms.DrawTexture m_dtBabelSequenceBg;

    public Battle_Adventure_RepeatDlg()
        : base()
    {
    }

    public override void InitializeComponent()
    {
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "BabelTower/Dlg_babel_repeat", G_ID.BATTLE_ADVENTURE_REPEAT_DLG, false);
        base.ShowSceneType = FormsManager.FORM_TYPE_MAIN;
    }

    public override void SetComponent()
    {
        // Anchors the form to the right edge: x is the GUI camera width minus the form's own
        // width, and y is 0.
        base.SetShowLayer(1, false);
        base.SetLocation((float)GUICamera.width - base.GetSizeX(), 0f);
        this.m_btBattleStop = (base.GetControl("Button_battlerepeat") as UnityForms.Button);
        this.m_btBattleStop.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickBattleStop));
        this.m_lbBattleCount = (base.GetControl("Label_Label1") as UnityForms.Label);
        this.m_lbBattleSequence = (base.GetControl("LB_Adventure") as UnityForms.Label);
        this.m_lbBabelSequence = (base.GetControl("Label_Floor") as UnityForms.Label);
        this.m_dtBattleCountBG = (base.GetControl("DrawTexture_DrawTexture3") as UnityForms.DrawTexture);
        this.m_dtBattleSequenceBG = (base.GetControl("DT_Adventure_BG") as UnityForms.DrawTexture);
        this.m_dtBabelSequenceBg = (base.GetControl("DrawTexture_DrawTexture4") as UnityForms.DrawTexture);
        // The floor label and its background are hidden here, and SetLayerShowMode never shows
        // them again.
        this.m_lbBabelSequence.Visible = false;
        this.m_dtBabelSequenceBg.Visible = false;
        string empty = string.Empty;
        // Fills the count text from interface template 1198, substituting the room's battle count
        // minus one, so a count of 5 is shown as 4. The same string variable is reused below for
        // the sequence text.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
        {
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1198"),
            "count",
            NrTSingleton<AdventureManager>.Instance.RoomInfo.i32BattleCount - 1
        });
        this.m_lbBattleCount.SetText(empty);
        // Splits the quest id by place value: for 20305, num2 = 2 (20305 / 10000), num becomes
        // 305, num3 = 3 (305 / 100), and num becomes 5. Only num2 and num3 reach the text; the
        // third value shown is the sequence taken from the adventure table.
        int num = NrTSingleton<AdventureManager>.Instance.RoomInfo.i32QuestUnique;
        int num2 = num / 10000;
        num -= num2 * 10000;
        int num3 = num / 100;
        num -= num3 * 100;
        // Stays 0 when no adventure entry matches the room's difficulty and quest id.
        int i32Sequence = 0;
        int i32QuestUnique = NrTSingleton<AdventureManager>.Instance.RoomInfo.i32QuestUnique;
        GAME.eADVENTURE_MODE eMode = (GAME.eADVENTURE_MODE)NrTSingleton<AdventureManager>.Instance.RoomInfo.ui8Difficulty;
        ADVENTURE_INFO adventureInfo = NrTSingleton<AdventureManager>.Instance.GetAdventureInfo(eMode, i32QuestUnique);
        if (adventureInfo != null)
        {
            i32Sequence = adventureInfo.i32Sequence;
        }
        // Normal and nightmare differ only in the mode text id. For any other mode neither call
        // runs, and the sequence label receives the string already built for the count label.
        if (eMode == GAME.eADVENTURE_MODE.ADVENTURE_MODE_NORMAL)
        {
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
            {
                NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4996"),
                "mode",
                NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5276"),
                "count1",
                num2,
                "count2",
                num3,
                "count3",
                i32Sequence
            });
        }
        else
        {
            if (eMode == GAME.eADVENTURE_MODE.ADVENTURE_MODE_NIGHTMARE)
            {
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
                {
                    NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4996"),
                    "mode",
                    NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5277"),
                    "count1",
                    num2,
                    "count2",
                    num3,
                    "count3",
                    i32Sequence
                });
            }
        }
        this.m_lbBattleSequence.autoResize = true;
        this.m_lbBattleSequence.SetText(empty);
        NrTSingleton<FormsManager>.Instance.AttachEffectKey("FX_BATTLE_REPEAT", this.m_btBattleStop, this.m_btBattleStop.GetSize(), null);
        // Must run after the controls are fetched, because it only toggles their visibility.
        this.SetLayerShowMode(NrTSingleton<AdventureManager>.Instance.RoomInfo.eBattleType);
    }

    private void SetLayerShowMode(eADVENTURE_BATTLE_TYPE _eBattleType)
    {
        // Only the two listed battle types change visibility; any other type keeps whatever the
        // layout file set for the four controls.
        switch (_eBattleType)
        {
            case eADVENTURE_BATTLE_TYPE.ADVENTURE_1:
                this.m_lbBattleCount.Visible = false;
                this.m_dtBattleCountBG.Visible = false;
                this.m_lbBattleSequence.Visible = true;
                this.m_dtBattleSequenceBG.Visible = true;
                break;
            case eADVENTURE_BATTLE_TYPE.ADVENTURE_4:
                this.m_lbBattleCount.Visible = true;
                this.m_dtBattleCountBG.Visible = true;
                this.m_lbBattleSequence.Visible = false;
                this.m_dtBattleSequenceBG.Visible = false;
                break;
        }
    }

    private void RepeatBattleStop(object _Obj)
    {
        // If the repeat has already ended when yes is pressed, nothing is closed and the overlay
        // stays open.
        if (!NrTSingleton<AdventureManager>.Instance.IsRepeatBattle())
        {
            return;
        }
        NrTSingleton<AdventureManager>.Instance.CloseRepeatBattle();
        base.CloseForm(null);
    }

    private void OnClickBattleStop(IUIObject _Obj)
    {
        MsgBoxUI msgBoxUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
        // Without a message box the click does nothing, and the repeat continues.
        if (msgBoxUI == null)
        {
            return;
        }
        msgBoxUI.SetMsg(new YesDelegate(this.RepeatBattleStop), null, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3491"), NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("368"), eMsgType.YES_NO_2Button, 2);
    }
}

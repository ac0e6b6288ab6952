/*
 * Dialog that asks whether to keep running Babel Tower battles, with toggles for quick battle and
 * automatic friend use. SetComponent finds the controls by name, hooks their handlers and fills
 * the toggles from the character's saved Babel preferences. Each toggle writes its state back as
 * soon as it changes. Start either opens the auto-sell message box, when quick battle is checked,
 * or starts the Babel macro directly; both paths then close this dialog. SetBabelTowerInfo fills
 * the title and relies on SetComponent having already set m_Label_Title.
 */
using UnityEngine;
using UnityForms;

public class BabelTower_ContinueBattle_Dlg : Form
{
    private CheckBox m_CheckBox_QuickBattle = null;
    private CheckBox m_CheckBox_FriendBattle = null;
    private Button m_Button_Start = null;
    private Label m_Label_Title = null;
	private Button m_BT_Close = null;


    public BabelTower_ContinueBattle_Dlg()
    { }


    public override void InitializeComponent()	
    {
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref m_Form, "BabelTower/DLG_Msgbox_AutoClear", G_ID.DLG_MSGBOX_AUTOCLEAR_DLG, false);
    }

    public override void SetComponent()	
    {

        m_CheckBox_QuickBattle = GetControl("CheckBox_QuickBattle") as CheckBox;

        m_CheckBox_FriendBattle = GetControl("CB_Friend_Auto") as CheckBox;
        m_Button_Start = GetControl("Button_Start") as Button;
        m_Button_Start.AddValueChangedDelegate(OnClickContinueBattleStart);
        m_Label_Title = GetControl("Label_Title") as Label;
		 m_BT_Close = GetControl("BT_Close") as Button;
        m_BT_Close.AddValueChangedDelegate(OnClickClose);
        SetScreenCenter();
        ShowBlackBG(0.5f);

        InitComponent();

        m_CheckBox_QuickBattle.SetValueChangedDelegate(BattleFast_Click);
        m_CheckBox_FriendBattle.SetValueChangedDelegate(BattleAutoFriendUse_Click);
        NrMyCharInfo kMyInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (kMyInfo != null)
        {
            // Without character info, both checkboxes keep their default state.
            m_CheckBox_FriendBattle.SetCheckState(kMyInfo.GetBattleFriendAuto_Pref(GAME.eBATTLEFRIENDAUTO.BABEL));
            m_CheckBox_QuickBattle.SetCheckState(kMyInfo.GetBattleFast_Pref(GAME.eBATTLEFRIENDAUTO.BABEL));
        }
    }



    public override void Update()
    {
    }




    // 컨트롤 초기화
    void InitComponent()
    {
    }



    void OnClickClose(IUIObject obj)
    {
        Close();
    }




    void BattleAutoFriendUse_Click(IUIObject obj)
    {
        NrMyCharInfo kMyInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (kMyInfo != null)
        {
            // Stores 1 when checked and 0 otherwise; the change is dropped when there is no
            // character info.
            kMyInfo.SetBattleFriendAuto_Pref(GAME.eBATTLEFRIENDAUTO.BABEL, m_CheckBox_FriendBattle.IsChecked() == true ? 1 : 0);
        }
    }



    void BattleFast_Click(IUIObject obj)
    {
        NrMyCharInfo kMyInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (kMyInfo != null)
        {
            kMyInfo.SetBattleFast_Pref(GAME.eBATTLEFRIENDAUTO.BABEL, m_CheckBox_QuickBattle.IsChecked() == true ? 1 : 0);
        }
    }


    void OnClickContinueBattleStart(IUIObject obj)
    {

        if (m_CheckBox_QuickBattle.IsChecked())		// 전투 스킵 YES
        {
            MsgBoxAutoSellUI dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_AUTO_SELL) as MsgBoxAutoSellUI;
            // The quick battle argument is always true inside this branch.
            dlg.SetLoadData(true, m_CheckBox_QuickBattle.IsChecked(), m_CheckBox_FriendBattle.IsChecked(), MsgBoxAutoSellUI.eMODE.BABEL_TOWER, true);
            // Sets the new box's Z 5 units below this dialog's Z before this dialog closes.
            dlg.SetLocationZ(this.GetLocationZ() - 5.0f);
            Close();
        }
		else // 전투스킵 NO
        {
            // Marks the run as a continued battle before starting the macro; quick battle is
            // always false in this branch.
            NrTSingleton<NkBabelMacroManager>.Instance.IsContinueBattle = true;
            NrTSingleton<NkBabelMacroManager>.Instance.Start(false, m_CheckBox_QuickBattle.IsChecked(), m_CheckBox_FriendBattle.IsChecked());
            Close();
        }
    }


    public void SetBabelTowerInfo(short Floor, short FloorType)
    {
		string szText = string.Empty;	
        string szFloorType = " ";

        // Only type 2 gets its own text; any other type leaves the single space.
        if (FloorType == 2)	// GiftFloor
        {
            szFloorType = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2784");
        }


        // Fills the "type" and "floor" parameters of message box text 381, e.g. Floor 15 with
        // FloorType 2 puts interface text 2784 and 15 into the title.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szText, 
			NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("381"), 
			"type", 
			szFloorType,
			"floor", 
			Floor);

        m_Label_Title.SetText(szText);

    }
}

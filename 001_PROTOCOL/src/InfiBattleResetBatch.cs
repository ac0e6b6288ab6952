/*
 * Loads the "Battle/DLG_ResetBatch" layout as a dialog whose button clears the selected
 * start-position grids 0, 1 and 2 on the shared SoldierBatch instance; SetComponent binds the
 * controls that Reposition and the click handler use, so it must run before them.
 */
using UnityForms;
using UnityEngine;


public class InfiBattleResetBatch : Form
{
    private Button m_BT_AutoBatch;
    private Label m_LB_AutoBatch;


    public InfiBattleResetBatch()
    {
    }

    // Override methods

    public override void InitializeComponent()
    {
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Battle/DLG_ResetBatch", G_ID.DLG_INFI_BATTLE_RESET_BATCH, true);
    }

    public override void SetComponent()
    {
        m_BT_AutoBatch = GetControl("BT_AutoBatch") as Button;
        m_BT_AutoBatch.AddValueChangedDelegate(OnClickReset);

        m_LB_AutoBatch = GetControl("LB_TEXT") as Label;
    }


    // Methods
    public void Reposition()
    {
        float fMovePos = -20f;
		// The button-to-label gap is read before either control moves, so the label ends fWidth to
		// the left of the button's new x.
		float fWidth = m_BT_AutoBatch.GetLocation().x - m_LB_AutoBatch.GetLocation().x; //宽度

        m_BT_AutoBatch.SetLocation(fMovePos, -m_BT_AutoBatch.GetLocation().y);
        m_LB_AutoBatch.SetLocation(-fWidth + fMovePos, -m_LB_AutoBatch.GetLocation().y);
        GetControl("BG").Visible = false;
    }

    public void OnClickReset(IUIObject Obj)
    {
        SoldierBatch.SOLDIERBATCH.ResetSelectStartPosGrid(0);
        SoldierBatch.SOLDIERBATCH.ResetSelectStartPosGrid(1);
        SoldierBatch.SOLDIERBATCH.ResetSelectStartPosGrid(2);
    }
}

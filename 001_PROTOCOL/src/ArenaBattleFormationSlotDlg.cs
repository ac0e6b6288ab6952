/*
 * Shows nine formation slot buttons attached to the arena formation dialog and lets the player
 * choose which of four saved batches is active. SetComponent runs its steps in a fixed order.
 * First the buttons are fetched and wired. Then the dialog is moved and parented under the
 * formation dialog, and finally the button positions are rotated. Clicking a slot writes the
 * zero-based batch index back to the player's info and asks the formation dialog to refresh its
 * soldiers. Update redraws the chosen button in the over state every frame.
 */
using UnityForms;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using PROTOCOL;

internal class ArenaBattleFormationSlotDlg : Form
{
    /// <summary>
    /// These values match the literals used below: nine buttons in all, of which indices 1 through
    /// 4 are the active slots.
    /// </summary>
    internal enum EConst
    {
        TotalSlotCount = 9,
        StartSlotCount = 1,
        EndSlotCount = 4
    }


    private ArenaBattleFormationDlg m_FormationDlg;

    /// <summary>
    /// One-based slot number, equal to the player's ArenaSelectBatchIndex plus one, so it lines up
    /// with button indices 1 to 4.
    /// </summary>
    private byte m_CurrentSlotIndex;


    private Button[] m_SlotBtnArr = new Button[9];


    public ArenaBattleFormationSlotDlg()
    {
    }

    public override void InitializeComponent()
    {
        UIBaseFileManager instance = NrTSingleton<UIBaseFileManager>.Instance;
        Form form = this;
        instance.LoadFileAll(ref form, "DLG_MiliterySaveSolData", G_ID.ARENA_BATTLE_FORMATION_SLOT_DLG, true);
        this.ShowSceneType = FormsManager.FORM_TYPE_MAIN;
        base.SetSize(0, 0);
    }

    public override void SetComponent()
    {
        this.InitLabel();
        this.InitButton();
        this.InitDrawTexture();
        // RepositionButton must run after InitButton, because it moves the buttons that InitButton
        // stores in the array.
        this.SetDlgLocation();
        this.RepositionButton();
    }

    public override void Update()
    {
        // Reapplies the states every frame: the button matching m_CurrentSlotIndex shows OVER and
        // the other three show NORMAL.
        for (int i = 1; i <= 4; i++)
        {
            if (i == (int)this.m_CurrentSlotIndex)
            {
                this.m_SlotBtnArr[i].SetControlState(UIButton.CONTROL_STATE.OVER);
            }
            else
            {
                this.m_SlotBtnArr[i].SetControlState(UIButton.CONTROL_STATE.NORMAL);
            }
        }
    }

    private void SetDlgLocation()
    {
        this.m_FormationDlg = (NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARENA_BATTLE_FORM_DLG) as ArenaBattleFormationDlg);
        if (this.m_FormationDlg != null)
        {
            base.SetLocation(this.m_FormationDlg.GetSlotDLGPos());
            // Once this panel is parented under the formation dialog's panel, its transform
            // follows that dialog.
            base.InteractivePanel.transform.parent = this.m_FormationDlg.InteractivePanel.transform;
        }
    }

    private void RepositionButton()
    {
        // Rotates positions by one step. Button 8's position is saved, buttons 8 down to 1 each
        // take the position of the button before them, and button 0 gets the saved position, so
        // slot 1 ends up where button 0 was.
        UnityEngine.Vector3 position = this.m_SlotBtnArr[this.m_SlotBtnArr.Length - 1].transform.position;
        for (int i = this.m_SlotBtnArr.Length - 1; i > 0; i--)
        {
            this.m_SlotBtnArr[i].transform.position = this.m_SlotBtnArr[i - 1].transform.position;
        }
        this.m_SlotBtnArr[0].transform.position = position;
    }

    private void InitButton()
    {
        for (int i = 0; i < this.m_SlotBtnArr.Length; i++)
        {
            this.m_SlotBtnArr[i] = (base.GetControl(string.Format("Btn_SolSave{0:0}", i)) as Button);
            if (i >= 1 && i <= 4)
            {
                this.m_SlotBtnArr[i].AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSlotButton));
                this.m_SlotBtnArr[i].SetControlState(UIButton.CONTROL_STATE.NORMAL);
                // Data holds the one-based slot number that OnClickSlotButton reads back.
                this.m_SlotBtnArr[i].Data = (byte)i;
            }
            else
            {
                this.m_SlotBtnArr[i].Visible = false;
            }
        }
        NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (myCharInfo != null)
        {
            this.m_CurrentSlotIndex = myCharInfo.ArenaSelectBatchIndex;
            // Stored batch index 0 maps to button 1.
            this.m_CurrentSlotIndex += 1;
        }
    }

    private void InitLabel()
    {
        Label label = base.GetControl("LB_TEXT") as Label;
        label.Visible = false;
    }

    private void InitDrawTexture()
    {
        DrawTexture drawTexture = base.GetControl("DT_TEXTBG") as DrawTexture;
        drawTexture.Visible = false;
    }

    private void OnClickSlotButton(IUIObject Obj)
    {
        Button button = (Button)Obj;
        byte b = (byte)button.Data;
        // Clicking the slot that is already current does nothing, so no refresh is triggered.
        if (this.m_CurrentSlotIndex != b)
        {
            NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
            if (myCharInfo != null)
            {
                // Converts back to the zero-based batch index; for example, button 3 stores 2.
                myCharInfo.ArenaSelectBatchIndex = (byte)(b - 1);
                this.m_CurrentSlotIndex = b;
                if (this.m_FormationDlg != null)
                {
                    this.m_FormationDlg.SetUserSol();
                }
            }
        }
    }
}

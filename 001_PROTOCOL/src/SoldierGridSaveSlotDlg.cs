/*
 * Shows the row of save-slot buttons for the soldier grid save screen and keeps one of them marked
 * as the current slot. Initialize needs the main SoldierGridSaveDlg form to be open. It wires up
 * to ten "Btn_SolSave" buttons and picks a starting slot from the stored current slot ID, moving
 * past empty slots. It then loads that slot's soldier list into the main form and places itself at
 * the position the main form gives. Each frame, Update redraws the enabled buttons' pressed state
 * from m_iCurrentIndex, and a click sends the new index on to the main form.
 */
using System;
using System.Collections.Generic;

using UnityForms;

public class SoldierGridSaveSlotDlg : Form
{
    /// <summary>
    /// True where a slot holds no soldiers. Initialize indexes this array and m_Btn_SolSave with
    /// the same i, so the slot maximum must stay at or below the ten buttons.
    /// </summary>
    private bool[] IsSlotSolNotExist = new bool[SoldierBatch.GetSlotMax()];
    private UnityForms.Button[] m_Btn_SolSave = new UnityForms.Button[10];
    /// <summary>
    /// Stays -1 until Initialize runs, so Update highlights no button before then.
    /// </summary>
    private int m_iCurrentIndex = -1;
    private const int INVALID_INDEX = -1;

	public SoldierGridSaveSlotDlg() {}

    public override void InitializeComponent()
    {
        UnityForms.Form form = this;
        base.Scale = true;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "dlg_savesoldata", G_ID.SOL_COMPOSE_BATCHSLOT_DLG, false, true);
        ShowSceneType = UnityForms.FormsManager.FORM_TYPE_MAIN;
    }

    public override void SetComponent()
    {
		UnityForms.Button Btn_SolSave = (UnityForms.Button)GetControl("Btn_Save");
		Btn_SolSave.Visible = false;

        Initialize();
    }

	public override void Update()
	{
        for (int i = 0; i < m_Btn_SolSave.Length; i++)
        {
			// Disabled buttons are left alone, so empty slots keep their disabled look instead of
			// being forced to NORMAL.
			if(null == m_Btn_SolSave[i] || false == m_Btn_SolSave[i].GetEnableD())
				continue;

			if (i == m_iCurrentIndex)
            {
                m_Btn_SolSave[i].SetControlState(UIButton.CONTROL_STATE.DOWN);
            }
            else
            {
                m_Btn_SolSave[i].SetControlState(UIButton.CONTROL_STATE.NORMAL);
            }
        }
	}

	public void Initialize()
	{
		// Without the main form, nothing is wired. The buttons stay null and Update skips them
		// all.
		SoldierGridSaveDlg mainForm = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLGRIDSAVE_DLG) as SoldierGridSaveDlg;
		if (null == mainForm)
			return;

		// 批处理插槽按钮
		for (int i = 0; i < m_Btn_SolSave.Length; i++ )
		{
			m_Btn_SolSave[i] = null;
		}

        for (int i = 0; i < m_Btn_SolSave.Length; i++)
        {
            m_Btn_SolSave[i] = GetControl("Btn_SolSave" + (i + 1)) as UnityForms.Button;
            if (m_Btn_SolSave[i] != null)
            {
                m_Btn_SolSave[i].Data = i;
                m_Btn_SolSave[i].Click = new EZValueChangedDelegate(OnClickBatch);
                // Buttons past the slot maximum are wired but hidden. With a maximum of 3, only
                // Btn_SolSave1 to Btn_SolSave3 show.
                m_Btn_SolSave[i].gameObject.SetActive((i < SoldierBatch.GetSlotMax()));
            }
        }
      
        SoldierGridSave_CurrentInfo.LoadCurrentSlotID();
        m_iCurrentIndex = SoldierGridSave_CurrentInfo.GetCurrentSlotID();

        // 插槽为0且当前使用插槽ID不为0
        if (SoldierBatch.GetSlotMax() == 0 && m_iCurrentIndex != 0)
        {
            // SetCurrentSlotID returns the ID it stored, which becomes the local index.
            m_iCurrentIndex = SoldierGridSave_CurrentInfo.SetCurrentSlotID(0);
        }

        List<int> slotIDList = new List<int>();
        bool isFull = false;

        // 插槽列表点亮处理
        for (int i = 0; i < IsSlotSolNotExist.Length; ++i)
        {
            // Example with a maximum of 4, stored slot 1, slots 1 and 2 empty and slot 3 filled.
            // At i=1 the index moves to 2, at i=2 it moves to 3, and at i=3 the slot is filled, so
            // slot 3 is chosen.
            IsSlotSolNotExist[i] = SoldierBatch_SlotBatch.CheckSlotSolNotExist(SoldierBatch.SOLDIER_BATCH_MODE, i, false);
            m_Btn_SolSave[i].SetEnabled(!IsSlotSolNotExist[i]);

            // 用来判断是否需要自动迭代的List
            if (!IsSlotSolNotExist[i])
            {
                slotIDList.Add(i);
            }

            // 插槽为空时, 迭代加载
            if ((m_iCurrentIndex == i) && (IsSlotSolNotExist[i]))
            {
                // If the index reaches the last slot and that slot is also empty, it cannot move
                // further, and the fallback below is flagged instead.
                if (m_iCurrentIndex >= SoldierBatch.GetSlotMax() - 1)
                {
                    isFull = true;
                }
                else
                {
                    ++m_iCurrentIndex;
                }
            }
        }

        // 插槽全部满, 强制自动加载第一个插槽
        if (isFull && (slotIDList.Count > 0))
        {
            // The fallback picks the lowest filled slot. If every slot is empty, the index stays
            // on the last slot.
            m_iCurrentIndex = slotIDList[0];
        }

        // 加载当前清单
        mainForm.GetCurrentInfo().AddRangeCurSoldierList(SoldierBatch.SMART_MILITARY_BATCH.GetCurSoldierInfoListBySlot(SoldierBatch.SOLDIER_BATCH_MODE, m_iCurrentIndex, true, false));
        // Initialize passes false here, while a user click passes true.
        mainForm.OnClickBatch(m_iCurrentIndex, false);
        
        SetLocation(mainForm.GetSolotDLGPos());
    }

	private void OnClickBatch(IUIObject obj)
    {
        // Data holds the button's index, set in Initialize.
        int iIndex = System.Convert.ToInt32(((IEZDragDrop)obj).Data);

        // Clicking the slot that is already current does nothing, so the main form does not reload
        // it.
        if (iIndex == m_iCurrentIndex)
        {
            return;
        }

		m_iCurrentIndex = iIndex;
        SoldierGridSaveDlg mainForm = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLGRIDSAVE_DLG) as SoldierGridSaveDlg;

		if (null != mainForm)
		{
            mainForm.OnClickBatch(m_iCurrentIndex, true);
		}
    }
}

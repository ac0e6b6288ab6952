/*
 * A slot selector that attaches itself to the arena grid-save dialog and switches between four
 * saved formations. Nine slot buttons are loaded from the layout, but only indices 1–4 are shown
 * and clickable, and each carries its own index as Data. The current slot is the player's
 * ArenaSelectBatchIndex plus one. Update keeps this dialog just in front of the parent dialog and
 * highlights the current slot. Clicking a different slot sets the parent's batch mode to the slot
 * index minus one and reloads its data.
 */
using PROTOCOL;
using UnityEngine;
using UnityForms;

class ArenaSolGridSaveSlotDlg : Form
{
	internal enum EConst : int
	{
		/// <summary>
		/// Slots 1 to 4 map to batch modes 0 to 3.
		/// </summary>
		TotalSlotCount = 9,
		StartSlotCount = 1,
		EndSlotCount = 4
	}

	private ArenaSolGridSaveDlg m_SolGridSaveDlg = null;
	private byte m_CurrentSlotIndex = 0;
	private UnityForms.Button[] m_SlotBtnArr = new UnityForms.Button[(int)EConst.TotalSlotCount];

	public ArenaSolGridSaveSlotDlg()
	{

	}

	public override void InitializeComponent()
	{
		UIBaseFileManager fileManager = NrTSingleton<UIBaseFileManager>.Instance;
		Form form = this;
		fileManager.LoadFileAll(ref form, "DLG_MiliterySaveSolData", G_ID.ARENA_SOLGRID_SAVE_SLOT_DLG, true);
		ShowSceneType = FormsManager.FORM_TYPE_MAIN;
		SetSize(0, 0);
	}

	/// <summary>
	/// InitButton must run before RepositionButton, which moves the buttons it fills in.
	/// </summary>
	public override void SetComponent()
	{
		InitLabel();
		InitButton();

		InitDrawTexture();

		RepositionButton();

		// Until the parent dialog is found, Update skips positioning and only refreshes the
		// highlights.
		m_SolGridSaveDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_GRID_SAVE_DLG) as ArenaSolGridSaveDlg;
	}

	public override void Update()
	{
		if (m_SolGridSaveDlg != null)
		{
			SetDlgLocation();
		}

		// Only visible slots are updated; the current one is shown in the OVER state.
		for (int i = (int)EConst.StartSlotCount; i <= (int)EConst.EndSlotCount; ++i)
		{
			if (i == m_CurrentSlotIndex)
			{
				m_SlotBtnArr[i].SetControlState(UIButton.CONTROL_STATE.OVER);
			}
			else
			{
				m_SlotBtnArr[i].SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
		}
	}

	private void SetDlgLocation()
	{
		if (m_SolGridSaveDlg == null)
		{
			return;
		}

		Vector3 pos = m_SolGridSaveDlg.GetSlotDLGPos();

		// The small z offset keeps this dialog in front of the parent; the panel is reparented on
		// every frame.
		SetLocation(pos.x, pos.y, pos.z - 0.01f);
		InteractivePanel.transform.parent = m_SolGridSaveDlg.InteractivePanel.transform;
	}

	/// <summary>
	/// Rotates button positions by one: each button takes the previous button's position, and
	/// button 0 takes the original position of the last one. With nine buttons, button 8 moves to
	/// button 7's spot and button 0 moves to button 8's.
	/// </summary>
	private void RepositionButton()
	{
		Vector3 lastPos = m_SlotBtnArr[m_SlotBtnArr.Length - 1].transform.position;
		for (int i = m_SlotBtnArr.Length - 1; i > 0; --i)
		{
			m_SlotBtnArr[i].transform.position = m_SlotBtnArr[i - 1].transform.position;
		}

		m_SlotBtnArr[0].transform.position = lastPos;
	}

	private void InitButton()
	{
		for (int i = 0; i < m_SlotBtnArr.Length; ++i)
		{
			// "{0:0}" formats the index as a plain integer, for example "Btn_SolSave3".
			m_SlotBtnArr[i] = GetControl(string.Format("Btn_SolSave{0:0}", i)) as Button;
			if (i >= (int)EConst.StartSlotCount &&
				i <= (int)EConst.EndSlotCount)
			{
				m_SlotBtnArr[i].AddValueChangedDelegate(OnClickSlotButton);
				m_SlotBtnArr[i].SetControlState(UIButton.CONTROL_STATE.NORMAL);
				m_SlotBtnArr[i].Data = (byte)i;
			}
			else
			{
				m_SlotBtnArr[i].Visible = false;
			}
		}

		NrMyCharInfo charBase = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (charBase != null)
		{
			// Converts the stored 0-based batch index into the 1-based slot numbering.
			m_CurrentSlotIndex = charBase.ArenaSelectBatchIndex;
			++m_CurrentSlotIndex;
		}
	}

	private void InitLabel()
	{
		Label titleLabel = GetControl("LB_TEXT") as Label;
		titleLabel.Visible = false;
	}

	private void InitDrawTexture()
	{
		DrawTexture textbg = GetControl("DT_TEXTBG") as DrawTexture;

		textbg.Visible = false;
	}

	/// <summary>
	/// Does nothing when the current slot is clicked again or when there is no character info.
	/// </summary>
	private void OnClickSlotButton(IUIObject Obj)
	{
		Button cButton = (Button)Obj;
		byte i8TargetIndex = (byte)cButton.Data;

		if (m_CurrentSlotIndex == i8TargetIndex)
		{
			return;
		}
		NrMyCharInfo charBase = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (charBase == null)
		{
			return;
		}

		m_CurrentSlotIndex = i8TargetIndex;
		if (m_SolGridSaveDlg != null)
		{
			// Converts the 1-based slot back to a 0-based batch mode before the parent reloads.
			GAME.eARENA_SAVE_BATCHMODE i8PreIndex = (GAME.eARENA_SAVE_BATCHMODE)(m_CurrentSlotIndex - 1);
			m_SolGridSaveDlg.SetArenaBatchMode(i8PreIndex);
			m_SolGridSaveDlg.ReloadBatchData();
		}
	}
};

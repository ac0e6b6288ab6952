/*
 * Shows a strip of save-slot buttons over the colosseum soldier-grid save dialog and tracks which
 * of slots 1 to 4 is selected. SetComponent must run in its fixed order: SetControl fills the
 * button array and the two controls that the later steps read, and SetDlgLocation finds the owner
 * dialog that click handling reports to. The selected slot is stored 1-based and starts from the
 * manager's last batch index plus one. Update disables the selected button each frame so it reads
 * as chosen. A click on another slot passes the 0-based index to the owner.
 */
using UnityForms;
using UnityEngine;

public class NewColosseumSolGridSaveSlotDlg : Form
{
	/// <summary>
	/// Buttons 0 to 8 exist in the layout; only indices 1 through 4 are live slots.
	/// </summary>
	private enum EConst : int
	{
		TotalSlotCount = 9,
		StartSlotCount = 1,
		EndSlotCount = 4,
	}

	//---------------------------------------------------------------------------------------------
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll( ref form , "DLG_MiliterySaveSolData" , G_ID.NEWCOLOSSEUMSOLGRIDSAVE_SLOT_DLG , true );

		ShowSceneType = FormsManager.FORM_TYPE_MAIN;

		SetSize( 0 , 0  );
	}

	public override void SetComponent()
	{
		// Must come first, because every later step reads m_btSlotArr, m_lbText or m_dtTextBG.
		SetControl();

		SetComponentLabel();

		SetComponentButton();

		SetComponentDrawTexture();

		SetDlgLocation();

		// Runs after SetDlgLocation, so it shifts the buttons at their positions relative to the
		// owner.
		RepositionButton();
	}

	public override void Update()
	{
		// The selected slot is disabled and every other live slot is re-enabled, which keeps
		// exactly one slot marked after each change.
		for ( int i32StartIndex = ( int )EConst.StartSlotCount; i32StartIndex <= ( int )EConst.EndSlotCount; i32StartIndex++ )
		{
			if ( AvaliableManager.IsNullptr( m_btSlotArr[i32StartIndex] ) )
			{
				continue;
			}

			if ( i32StartIndex == m_i8CurrentSlotNum )
			{
				m_btSlotArr[i32StartIndex].SetControlState( UIButton.CONTROL_STATE.DISABLE );
			}
			else
			{
				m_btSlotArr[i32StartIndex].SetControlState( UIButton.CONTROL_STATE.NORMAL );
			}
		}
	}

	public byte GetSlotIndex()
	{
		// Converts the 1-based slot to the 0-based index. If no slot was set (value 0), the byte
		// cast wraps to 255.
		return ( byte )( m_i8CurrentSlotNum  - 1 );
	}

	//---------------------------------------------------------------------------------------------
	private void SetDlgLocation()
	{
		m_Owner = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.NEWCOLOSSEUM_SOLGRIDSAVE_DLG ) as NewColosseumSolGridSaveDlg;

		if ( !AvaliableManager.IsNullptr( m_Owner ) )
		{
			SetLocation( m_Owner.GetSlotDLGPos() );
			// Parents this panel under the owner's panel, so it moves with the owner.
			this.InteractivePanel.transform.parent = m_Owner.InteractivePanel.transform;
		}
	}

	private void RepositionButton()
	{
		// Rotates positions by one: each button i takes the old position of button i-1, and button
		// 0 takes the last button's old position, so with 9 buttons button 8's place goes to
		// button 0.
		Vector3 reposition = m_btSlotArr[ m_btSlotArr.Length -1 ].transform.position;

		for ( int i32Index = m_btSlotArr.Length - 1; i32Index > 0; i32Index-- )
		{
			m_btSlotArr[i32Index].transform.position = m_btSlotArr[i32Index -1].transform.position;
		}

		m_btSlotArr[0].transform.position = reposition;
	}

	public T GetControl<T>( string strName )
	{
		// Yields default(T) both when the control is missing and when it has a different type.
		T retValue = default( T );

		IUIObject FormControl = base.GetControl( strName );

		if ( AvaliableManager.IsNullptr( FormControl ) )
		{
			return retValue;
		}

		if ( AvaliableManager.IsSameType<T>( FormControl ) )
		{
			retValue = ( T )FormControl;
			return retValue;
		}

		return retValue;
	}

	//---------------------------------------------------------------------------------------------
	private void SetControl()   //자주 쓰는 UI 세팅 
	{
		for ( int i32StartIndex = 0; i32StartIndex < m_btSlotArr.Length; i32StartIndex++ )
		{
			// {0:0} formats the index as a plain integer, giving names Btn_SolSave0 to
			// Btn_SolSave8.
			m_btSlotArr[i32StartIndex] = GetControl( string.Format( "Btn_SolSave{0:0}" , i32StartIndex ) ) as Button;
		}

		m_lbText	= GetControl<Label>( "LB_TEXT" );
		m_dtTextBG	= GetControl<DrawTexture>( "DT_TEXTBG" );
	}

	private void SetComponentButton()           //각종 버튼들 세팅 
	{
		for ( int i32StartIndex = 0; i32StartIndex < m_btSlotArr.Length; i32StartIndex++ )
		{
			if ( AvaliableManager.IsNullptr( m_btSlotArr[i32StartIndex] ) )
			{
				continue;
			}

			if ( i32StartIndex >= ( int )EConst.StartSlotCount && i32StartIndex <= ( int )EConst.EndSlotCount )
			{
				m_btSlotArr[i32StartIndex].AddValueChangedDelegate( OnClickSlotButton );

				m_btSlotArr[i32StartIndex].SetControlState( UIButton.CONTROL_STATE.NORMAL );
				// Data holds the 1-based slot number that OnClickSlotButton reads back.
				m_btSlotArr[i32StartIndex].Data = ( byte )i32StartIndex;
			}
			else
			{
				// Indices 0 and 5 to 8 are hidden.
				m_btSlotArr[i32StartIndex].Visible = false;
			}
		}

		NrMyCharInfo MyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

		if ( AvaliableManager.IsNullptr( MyCharInfo ) )
		{
			return;
		}

		// The last batch index is 0-based and the dialog stores it 1-based, so for example index 2
		// selects button 3. If the character info is null this is skipped and the slot stays 0.
		m_i8CurrentSlotNum = NrTSingleton<NewColosseumManager>.Instance.GetLastBatchIndex();
		m_i8CurrentSlotNum++;
	}

	private void SetComponentLabel()                  //각종 라벨 세팅
	{
		if ( AvaliableManager.IsNullptr( m_lbText ) )
		{
			return;
		}

		m_lbText.Visible = false;
	}

	private void SetComponentDrawTexture()                 //각종 텍스처 세팅
	{
		if ( AvaliableManager.IsNullptr( m_dtTextBG ) )
		{
			return;
		}

		m_dtTextBG.Visible = false;
	}

	//---------------------------------------------------------------------------------------------
	private void OnClickSlotButton( IUIObject Obj )
	{
		Button ClickSlot = AvaliableManager.GetObject<Button>( Obj );

		if ( AvaliableManager.IsNullptr( ClickSlot ) )
		{
			return;
		}

		byte i8ClickIndex = ( byte )ClickSlot.Data;

		// Clicking the already-selected slot does nothing.
		if ( m_i8CurrentSlotNum != i8ClickIndex )
		{
			NrMyCharInfo MyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

			if ( AvaliableManager.IsNullptr( MyCharInfo ) )
			{
				return;
			}

			m_i8CurrentSlotNum = i8ClickIndex;

			if ( AvaliableManager.IsNullptr( m_Owner ) )
			{
				return;
			}

			// The owner receives the 0-based index, the same value GetSlotIndex would return.
			m_Owner.UpdateSolItemListAll( ( byte )( m_i8CurrentSlotNum - 1 ) );
		}	
    }
	//---------------------------------------------------------------------------------------------
	private NewColosseumSolGridSaveDlg m_Owner;

	private Button[]	m_btSlotArr		= new Button[( int )EConst.TotalSlotCount];
	private Label		m_lbText		= null;
	private DrawTexture m_dtTextBG		= null;

	/// <summary>
	/// 1-based selected slot; 0 until SetComponentButton assigns it.
	/// </summary>
	private byte m_i8CurrentSlotNum		= 0;
}

/*
 * Drives the waiting-soldier list box of the colosseum grid-save dialog, and SetComponent must
 * bind that list before any other call. Column 1 of each row is the soldier portrait, and its Data
 * holds the NewColosseumSoldierInfo. A row counts as empty when that element is hidden. Rows are
 * never removed here: Delete and Clear only hide and clear them. SetWaitSol fills a row and stamps
 * the soldier as WAIT with a 1-based Position. Swap uses that Position to exchange two soldiers
 * between rows. Clicking a waiting soldier shows its skill data and starts the drag texture.
 */
using System;
using UnityForms;
using UnityEngine;

public class NewColosseumSolGridSave_WaitSolManager
{
	//---------------------------------------------------------------------------------------------
	public NewColosseumSolGridSave_WaitSolManager() //Constructor.
	{
	}

	//---------------------------------------------------------------------------------------------
	public void SetComponent( NewColosseumSolGridSaveDlg SolGridSaveDlg )                 //분대원 관리목록
	{
		if ( AvaliableManager.IsNullptr( SolGridSaveDlg ) )
		{
			return;
		}

		m_NLB_WaitSol = SolGridSaveDlg.GetControl<NewListBox>( "NLB_NewColosseum_WaitSolList" );
	}

	public void Clear()
	{
		// Hides occupied rows but keeps them, so Count is unchanged afterwards.
		for ( int i32Index = 0; i32Index < m_NLB_WaitSol.Count; i32Index++ )
		{
			if ( IsEmpty( i32Index ) == false )
			{
				Delete( i32Index );
			}
		}
	}

	public bool IsEmpty( int i32Index )
	{
		// Out-of-range indices, and rows without a column-1 element, report not empty.
		if ( 0 > i32Index || m_NLB_WaitSol.Count <= i32Index )
		{
			return false;
		}

		AutoSpriteControlBase SolTexture = m_NLB_WaitSol.GetItem( i32Index ).GetElement( 1 );

		if ( AvaliableManager.IsNullptr( SolTexture ) )
		{
			return false;
		}

		return !SolTexture.Visible;
	}

	public void InsertWaitSol( NewColosseumSoldierInfo NewColoSolInfo )
	{
		if ( NewColoSolInfo == null )
		{
			return;
		}
		if ( NewColoSolInfo.IsValid() == false )
		{
			return;
		}

		// Appends a new row. It does not set BatchType or Position; only SetWaitSol stamps those.
		NewListItem Item = new NewListItem( m_NLB_WaitSol.ColumnNum , true , string.Empty );

		NkListSolInfo SolInfo = new NkListSolInfo();
		SolInfo.ShowGrade = false;
		SolInfo.SolCharKind = NewColoSolInfo.SoldierInfo.GetCharKind();
		SolInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath( NewColoSolInfo.SoldierInfo );

		Item.SetListItemData( 1 , SolInfo , NewColoSolInfo , null , new EZValueChangedDelegate( OnClickWaitSol ) );

		Item.SetListItemData( 3 , false );
		Item.SetListItemData( 4 , false );
		Item.SetListItemData( 5 , false );
		Item.SetListItemData( 6 , false );

		m_NLB_WaitSol.Add( Item );
	}

	public void InsertEmptyData()
	{
		NewListItem Item = new NewListItem( m_NLB_WaitSol.ColumnNum , true , string.Empty );

		// The click delegate is attached before the element is hidden, so a later SetWaitSol on
		// this row gives a clickable portrait without re-registering.
		Item.GetData( 1 ).downDelegate = new EZValueChangedDelegate( OnClickWaitSol );

		Item.SetListItemData( 1 , false );
		Item.SetListItemData( 3 , false );
		Item.SetListItemData( 4 , false );
		Item.SetListItemData( 5 , false );
		Item.SetListItemData( 6 , false );

		m_NLB_WaitSol.Add( Item );
	}

	public void Delete( int i32Index )
	{
		if ( 0 > i32Index || m_NLB_WaitSol.Count <= i32Index )
		{
			return;
		}

		UIListItemContainer ListContainer = m_NLB_WaitSol.GetItem( i32Index );

		if ( AvaliableManager.IsNullptr( ListContainer ) )
		{
			return;
		}

		ItemTexture SolTexture			= AvaliableManager.GetObject<ItemTexture>( ListContainer.GetElement( 1 ) );
		DrawTexture MarkSoldierTexture	= AvaliableManager.GetObject<DrawTexture>( ListContainer.GetElement( 5 ) );
		Label WaitLabel					= AvaliableManager.GetObject<Label>( ListContainer.GetElement( 6 ) );

		// Clearing Data makes GetWaitSol return null and lets OnClickWaitSol ignore the row.
		// Hiding column 1 makes IsEmpty return true.
		SolTexture.Data                 = null;
		SolTexture.Visible              = false;
		MarkSoldierTexture.Visible      = false;
		WaitLabel.Visible               = false;
	}

	public NewColosseumSoldierInfo GetWaitSol( int i32Index )
	{
		if ( 0 > i32Index || m_NLB_WaitSol.Count <= i32Index )
		{
			return null;
		}

		UIListItemContainer ListContainer = m_NLB_WaitSol.GetItem( i32Index );

		if ( AvaliableManager.IsNullptr( ListContainer ) )
		{
			return null;
		}

		if ( ListContainer.GetElement( 1 ).Data != null )
		{
			return AvaliableManager.GetObject<NewColosseumSoldierInfo>( ListContainer.GetElement( 1 ).Data );
		}

		return null;
	}

	public NewColosseumSoldierInfo GetWaitSol( Transform Obj )
	{
		UIListItemContainer ListContainer = GetItemContainer( Obj );

		if ( AvaliableManager.IsNullptr( ListContainer ) )
		{
			return null;
		}

		// The list is searched by transform, so an object outside this list gives null.
		return GetWaitSol( ListContainer.GetIndex() );
	}
	public void SetWaitSol( int i32Index , NewColosseumSoldierInfo NewColoSolInfo )
	{
		if ( NewColoSolInfo == null )
		{
			return;
		}
		if ( NewColoSolInfo.IsValid() == false )
		{
			return;
		}

		if ( 0 > i32Index || m_NLB_WaitSol.Count <= i32Index )
		{
			return;
		}

		UIListItemContainer ListContainer = m_NLB_WaitSol.GetItem( i32Index );

		if ( AvaliableManager.IsNullptr( ListContainer ) )
		{
			return;
		}

		if ( AvaliableManager.IsNullptr( ListContainer ) )
		{
			return;
		}

		ItemTexture SolTexture = AvaliableManager.GetObject<ItemTexture>( ListContainer.GetElement( 1 ) );

		SolTexture.Visible = true;

		NkListSolInfo SolInfo = new NkListSolInfo();
		SolInfo.ShowGrade = false;
		SolInfo.SolCharKind = NewColoSolInfo.SoldierInfo.GetCharKind();
		SolInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath( NewColoSolInfo.SoldierInfo );

		SolTexture.SetSolImageTexure( eCharImageType.SMALL, SolInfo );
		SolTexture.Data = NewColoSolInfo;

		NewColoSolInfo.BatchType = eNEWCOLOSSEUM_BATCH_TYPE.WAIT;
		// Row index to 1-based Position, e.g. row 0 becomes Position 1. Swap relies on this to
		// find the row again.
		NewColoSolInfo.Position = ( byte )( ListContainer.index + 1 );
		NewColoSolInfo.AttackOrder = 0;
	}

	public void SetWaitSol( Transform Obj , NewColosseumSoldierInfo NewColoSolInfo )
	{
		UIListItemContainer ListContainer = GetItemContainer( Obj );

		if ( AvaliableManager.IsNullptr( ListContainer ) )
		{
			return;
		}

		SetWaitSol( ListContainer.GetIndex() , NewColoSolInfo );
	}

	public void Swap( NewColosseumSoldierInfo Lhs , NewColosseumSoldierInfo Rhs )
	{
		if ( Lhs == null ||
			 Rhs == null )
		{
			return;
		}

		// Both indices are read before either SetWaitSol call, because the first call overwrites
		// Lhs.Position. Example: Lhs at 3 and Rhs at 5 gives rows 2 and 4; Lhs moves to row 4
		// (Position 5) and Rhs to row 2 (Position 3). A Position of 0 gives -1, which SetWaitSol
		// ignores.
		int nLIndex = Lhs.Position - 1;
		int nRIndex = Rhs.Position - 1;

		SetWaitSol( nRIndex , Lhs );
		SetWaitSol( nLIndex , Rhs );
	}

	private UIListItemContainer GetItemContainer( Transform Obj )
	{
		for ( int i32Index = 0; i32Index < m_NLB_WaitSol.Count; i32Index++ )
		{
			// Linear scan comparing row transforms; returns null when none match.
			if ( m_NLB_WaitSol.GetItem( i32Index ).transform == Obj )
			{
				return m_NLB_WaitSol.GetItem( i32Index );
			}
		}

		return null;
	}

	void OnClickWaitSol( IUIObject Obj )
	{
		// Empty rows carry null Data, so clicks on them stop here.
		if ( AvaliableManager.IsNullptr( Obj.Data ) )
		{
			return;
		}

		NewColosseumSoldierInfo NewColoSolInfo = AvaliableManager.GetObject<NewColosseumSoldierInfo>( Obj.Data );

		if ( AvaliableManager.IsNullptr( NewColoSolInfo ) )
		{
			return;
		}

		if ( NewColoSolInfo.IsValid() == false )
		{
			return;
		}

		// Only soldiers currently stamped WAIT react to a click.
		if ( NewColoSolInfo.BatchType != eNEWCOLOSSEUM_BATCH_TYPE.WAIT )
		{
			return;
		}

		// SkillData is reached through the dialog type rather than an instance.
		NewColosseumSolGridSaveDlg.SkillData.SetVisible( true );
		NewColosseumSolGridSaveDlg.SkillData.SetData( NewColoSolInfo );

		NewColosseumSolGridSaveClickTexture.CreateMovingTexture( NewColoSolInfo );

	}

	private NewListBox m_NLB_WaitSol;
}

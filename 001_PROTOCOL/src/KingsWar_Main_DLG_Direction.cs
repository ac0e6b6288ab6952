/*
 * Plays castle lock, unlock and battle effects for the owning dialog. Each of the three arrays
 * caches one effect object per castle, indexed by castle ID minus 1. PlayDirection either
 * reactivates a cached object and replays its animation, or puts a placeholder in the slot and
 * asks FormsManager to load the effect, passing the castle index as the parameter. OnEffectLoad
 * gets the loaded effect back, turns that index into a castle ID and chooses a Set*Effect method
 * by effect key. That method adjusts the effect, destroys whatever sits in the slot (normally the
 * placeholder) and stores the loaded effect there.
 */
using UnityEngine;
using UnityForms;
using System.Linq;
using PROTOCOL;
using GAME;

public class KingsWar_Main_DLG_Direction
{
	// parent class init.
	private KingsWar_Main_DLG m_Owner;

	/// <summary>
	/// All three arrays are sized once from the manager's castle count when the object is
	/// constructed, so castle IDs must run from 1 up to that count.
	/// </summary>
	private GameObject[] m_Effect_CastleUnLock;
	private GameObject[] m_Effect_CastleLock;
	private GameObject[] m_Effect_CastleBattle;

	public KingsWar_Main_DLG_Direction( KingsWar_Main_DLG owner )
	{
		m_Owner = owner;

		m_Effect_CastleUnLock = new GameObject[NrTSingleton<KingsWarManager>.Instance.GetCastleTotalNum()];
		m_Effect_CastleLock = new GameObject[NrTSingleton<KingsWarManager>.Instance.GetCastleTotalNum()];
		m_Effect_CastleBattle = new GameObject[NrTSingleton<KingsWarManager>.Instance.GetCastleTotalNum()];
	}
	
/////////////////////////////////////////////
	// 연출 
	// Castle Lock Unlock Direction

#region TestCode
	static bool bTest = true;
	/// <summary>
	/// Flips the static flag and sets each non-null castle's previous visibility opposite to its
	/// current one, so the next PlayCastleLockUnLockDirection call sees every castle as changed.
	/// </summary>
	private void TestCode( DrawTexture[] DT_Castle ,  bool[] arrPrevCastleVisible )
	{
		bTest = !bTest;

		for( int i = 0; i < DT_Castle.Length; i++ )
		{
			if( DT_Castle[i] == null ) continue;
			arrPrevCastleVisible[i] = bTest;
			DT_Castle[i].Visible = !bTest;
		}
	}
#endregion

	/// <summary>
	/// Acts only on castles whose visibility differs from the caller's previous snapshot: a castle
	/// that became visible plays the unlock effect and one that became hidden plays the lock
	/// effect, anchored on the owner's castle button with the same index. The loop runs to the
	/// manager's castle count, so both arrays must be at least that long. This method does not
	/// update the snapshot.
	/// </summary>
	public void PlayCastleLockUnLockDirection( DrawTexture[] DT_Castle , bool[] arrPrevCastleVisible )
	{
		if( arrPrevCastleVisible == null || DT_Castle == null ) return;
		if( m_Owner.m_bIsInit == false ) return;

		for( int i = 0; i < NrTSingleton<KingsWarManager>.Instance.GetCastleTotalNum(); i++ )
		{
			if( DT_Castle[i] == null ) continue;
			if( arrPrevCastleVisible[i] == DT_Castle[i].Visible ) continue;
	
			if( DT_Castle[i].Visible == true )
			{
				PlayDirection( "FX_DIRECT_UNLOCK" , m_Effect_CastleUnLock , i , m_Owner.m_BT_Castle );
			}
			else if( DT_Castle[i].Visible == false )
			{
				PlayDirection( "FX_KINGSWAR_LOCK" , m_Effect_CastleLock , i , m_Owner.m_BT_Castle );

			}
		}
		
	}

	/// <summary>
	/// Hides two legacy child planes and scales the effect by castle grade: 0.9 for grade 4, 0.6
	/// for grade 3 and 0.35 for grade 2. Other grades keep the effect's own scale.
	/// </summary>
	void SetUnlockEffect( GameObject effect, KingsWarCastleInfo castleInfo, short i16CastleID )
	{
		if( effect == null || castleInfo == null )
			return;

		var black = NkUtil.GetChild( effect.transform, "fx_plan_black" );
		if( black != null )
		{	//	legacy : fx_plan_black 숨기기
			black.gameObject.SetActive( false );
		}

		var white = NkUtil.GetChild( effect.transform, "fx_plan_white" );
		if( white != null )
		{	//	legacy : fx_plan_white 숨기기
			white.gameObject.SetActive( false );
		}

		if( castleInfo.DetailData.m_CastleGrade == eKINGSWAR_GRADE.KINGSWAR_GRADE_4 )
		{	//	지휘소
			effect.transform.localScale = new Vector3( 0.9f, 0.9f, 1.0f );
		}
		else if( castleInfo.DetailData.m_CastleGrade == eKINGSWAR_GRADE.KINGSWAR_GRADE_3 )
		{	//	요새
			effect.transform.localScale = new Vector3( 0.6f, 0.6f, 1.0f );
		}
		else if( castleInfo.DetailData.m_CastleGrade == eKINGSWAR_GRADE.KINGSWAR_GRADE_2 )
		{	//	성채
			effect.transform.localScale = new Vector3( 0.35f, 0.35f, 1.0f );
		}

		// OnEffectLoad rejects IDs of 0 or less, so the index here is at least 0.
		if( m_Effect_CastleUnLock[i16CastleID-1] != null )
		{	//	이전 effect 가 남아 있다면 제거
			GameObject.Destroy( m_Effect_CastleUnLock[i16CastleID-1] );
		}

		m_Effect_CastleUnLock[i16CastleID-1] = effect;
	}

	/// <summary>
	/// Same steps as SetUnlockEffect, but the result is stored in the lock cache.
	/// </summary>
	void SetLockEffect( GameObject effect, KingsWarCastleInfo castleInfo, short i16CastleID )
	{
		if( effect == null || castleInfo == null )
			return;

		var black = NkUtil.GetChild( effect.transform, "fx_plan_black" );
		if( black != null )
		{	//	legacy : fx_plan_black 숨기기
			black.gameObject.SetActive( false );
		}

		var white = NkUtil.GetChild( effect.transform, "fx_plan_white" );
		if( white != null )
		{	//	legacy : fx_plan_white 숨기기
			white.gameObject.SetActive( false );
		}

		if( castleInfo.DetailData.m_CastleGrade == eKINGSWAR_GRADE.KINGSWAR_GRADE_4 )
		{	//	지휘소
			effect.transform.localScale = new Vector3( 0.9f, 0.9f, 1.0f );
		}
		else if( castleInfo.DetailData.m_CastleGrade == eKINGSWAR_GRADE.KINGSWAR_GRADE_3 )
		{	//	요새
			effect.transform.localScale = new Vector3( 0.6f, 0.6f, 1.0f );
		}
		else if( castleInfo.DetailData.m_CastleGrade == eKINGSWAR_GRADE.KINGSWAR_GRADE_2 )
		{	//	성채
			effect.transform.localScale = new Vector3( 0.35f, 0.35f, 1.0f );
		}

		if( m_Effect_CastleLock[i16CastleID-1] != null )
		{	//	이전 effect 가 남아 있다면 제거
			GameObject.Destroy( m_Effect_CastleLock[i16CastleID-1] );
		}
		
		m_Effect_CastleLock[i16CastleID-1] = effect;
	}
/////////////////////////////////////////////

/////////////////////////////////////////////
	// 연출 
	// Battle Direction
	// Grade 에 따른 연출

	public void PlayBattleDirection(int iCastleIndex, eKINGSWAR_MYGUILD_CASTLE_STATE eState, KingsWarCastleInfo castleInfo )
	{
		// Only the defence, attack and return-defence states show a battle effect, and the effect
		// key is chosen by castle grade 1 to 4. Any other state only deactivates the cached effect
		// and keeps it, so a later battle can reactivate it without loading it again.
		if( iCastleIndex < 0 || castleInfo == null ) return;
		if( eState == eKINGSWAR_MYGUILD_CASTLE_STATE.KINGSWAR_CASTLE_DEFENCE 
			|| eState == eKINGSWAR_MYGUILD_CASTLE_STATE.KINGSWAR_CASTLE_ATTACK 
			|| eState == eKINGSWAR_MYGUILD_CASTLE_STATE.KINGSWAR_CASTLE_RETURN_DEFENCE)
		{
			if( castleInfo.DetailData.m_CastleGrade == eKINGSWAR_GRADE.KINGSWAR_GRADE_1 )
			{
				PlayDirection( "FX_KINGSWAR_BATTLE" , m_Effect_CastleBattle , iCastleIndex , m_Owner.m_DT_Effect_Position );
			}
			else if( castleInfo.DetailData.m_CastleGrade == eKINGSWAR_GRADE.KINGSWAR_GRADE_2 )
			{
				PlayDirection( "FX_KINGSWAR_BATTLE_02" , m_Effect_CastleBattle , iCastleIndex , m_Owner.m_DT_Effect_Position );
			}
			else if( castleInfo.DetailData.m_CastleGrade == eKINGSWAR_GRADE.KINGSWAR_GRADE_3 )
			{
				PlayDirection( "FX_KINGSWAR_BATTLE_03" , m_Effect_CastleBattle , iCastleIndex , m_Owner.m_DT_Effect_Position );
			}
			else if( castleInfo.DetailData.m_CastleGrade == eKINGSWAR_GRADE.KINGSWAR_GRADE_4 )
			{
				PlayDirection( "FX_KINGSWAR_BATTLE_04" , m_Effect_CastleBattle , iCastleIndex , m_Owner.m_DT_Effect_Position );
			}
	
		}
		else
		{
			if( m_Effect_CastleBattle != null && m_Effect_CastleBattle[iCastleIndex] != null )
			{
				m_Effect_CastleBattle[iCastleIndex].SetActive( false );
			}
		}
	}

	/// <summary>
	/// Moves the effect 63 units down and zeroes its z. It then multiplies every transform's local
	/// z by 0.001, for example 500 becomes 0.5. GetComponentsInChildren also returns the root
	/// itself. Children whose names contain either aura marker are hidden, and names that only
	/// contain the marker as part of a longer name match too.
	/// </summary>
	void SetBattleEffect( GameObject effect, KingsWarCastleInfo castleInfo, short i16CastleID )
	{
		if( effect == null || castleInfo == null )
			return;

		effect.transform.localPosition = new Vector3( effect.transform.localPosition.x, effect.transform.localPosition.y - 63.0f, 0.0f );

		var children = effect.GetComponentsInChildren<Transform>();
		if( children != null )
		{
			foreach( var trans in children )
			{
				trans.transform.localPosition = new Vector3( trans.transform.localPosition.x, trans.transform.localPosition.y, trans.transform.localPosition.z * 0.001f );
			}
		}

		if( children != null )
		{
			foreach( var trans in children )
			{
				if( trans != null && trans.name.Contains( "fx_castle_aura03" ) )
				{
					trans.gameObject.SetActive( false );
				}

				if( trans != null && trans.name.Contains( "fx_castle_aura04" ) )
				{
					trans.gameObject.SetActive( false );
				}
			}
		}

		if( m_Effect_CastleBattle[i16CastleID-1] != null )
		{
			GameObject.Destroy( m_Effect_CastleBattle[i16CastleID-1] );
		}

		m_Effect_CastleBattle[i16CastleID-1] = effect;
	}
/////////////////////////////////////////////

	private void PlayDirection( string effect , GameObject[] cacheEffet , int iCastleIndex , AutoSpriteControlBase[] arrAttachObj )
	{
		// Does nothing for a negative index or when no attach control exists at that index.
		if( iCastleIndex < 0 || cacheEffet == null ) return;
		if( arrAttachObj == null || arrAttachObj[iCastleIndex] == null ) return;
		if( cacheEffet == null ) return;

		if( cacheEffet[iCastleIndex] != null )
		{
			cacheEffet[iCastleIndex].SetActive( true );
			
			var ani = cacheEffet[iCastleIndex].GetComponentInChildren<Animation>();
			if( ani != null )
			{
				ani.Play();
			}
		}
		else
		{
			// While the load is pending, this named placeholder fills the slot. A repeated call
			// therefore only activates the placeholder and does not request a second load.
			cacheEffet[iCastleIndex] = new GameObject();
			cacheEffet[iCastleIndex].name = effect;
			// The castle index travels as the parameter and comes back to OnEffectLoad.
			NrTSingleton<FormsManager>.Instance.AttachEffectKey( effect , arrAttachObj[iCastleIndex] , arrAttachObj[iCastleIndex].GetSize() , iCastleIndex );
		}
	}

	public void OnEffectLoad( string effectKey , IUIObject control , GameObject effect , object param )
	{
		if( control == null || effect == null ) return;

		var ani = effect.GetComponentInChildren<Animation>();
		if( ani != null )
		{
			// Automatic playback is turned off so the animation starts only when Play is called.
			ani.playAutomatically = false;
		}

		// The parameter is the castle index, so index 0 becomes castle ID 1.
		short i16CastleID = (short)( (int)param + 1 );
		if( i16CastleID <= 0 ) return;

		var castleInfo = NrTSingleton<KingsWarManager>.Instance.GetCastleInfo( i16CastleID );
		if( castleInfo == null ) return;

		// Keys not listed here are ignored, and the loaded effect is not stored in any cache.
		if( effectKey == "FX_DIRECT_UNLOCK" )
		{
			SetUnlockEffect( effect, castleInfo, i16CastleID );
		}
		else if( effectKey == "FX_KINGSWAR_LOCK" )
		{
			SetLockEffect( effect, castleInfo, i16CastleID );
		}
		else if( effectKey == "FX_KINGSWAR_BATTLE"
				|| effectKey == "FX_KINGSWAR_BATTLE_02"
				|| effectKey == "FX_KINGSWAR_BATTLE_03"
				|| effectKey == "FX_KINGSWAR_BATTLE_04" )
		{
			SetBattleEffect( effect, castleInfo, i16CastleID );
		}

	}
}

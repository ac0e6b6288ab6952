/*
 * Finds up to eight child objects named wp00 to wp07 on Awake and keeps at most one of them
 * active. UseWeapon hides every found weapon, then activates the chosen one and turns its listed
 * renderers and particle emission back on. m_index is read only in Awake, so FirstWeaponIndex sets
 * the starting weapon only if it is called before Awake.
 */
using UnityEngine;
using System.Collections;

public class ArtifactsWeapon : MonoBehaviour
{
	const int MAX_ARTIFACTS_COUNT = 8;

	public GameObject[] wpAntiquity = new GameObject[MAX_ARTIFACTS_COUNT];
	
	int m_index;
	int m_oldIndex;
	
	void Awake ()
	{
		for( int i = 0; i < MAX_ARTIFACTS_COUNT; i++ )
		{
			// For i = 3 the name is "wp03"; a missing child leaves that slot null.
			Transform child = NkUtil.GetChild( transform, string.Format( "wp{0}", i.ToString( "00" ) ) );
			
			if( child != null )	wpAntiquity[i] = child.gameObject;
		}
		
		UseWeapon( m_index );
	}

	public void FirstWeaponIndex(int index)
	{
		m_index = index;
	}
	
	public void UseWeapon( int index = 0 )
	{
		if( Battle.BATTLE != null && Battle.BATTLE.BattleRoomtype == eBATTLE_ROOMTYPE.EVENTCOLLECTION_TOWERBATTLE )
		{
			index = 0;
		}

		// An invalid index returns before anything is hidden, so the current weapon stays shown.
		if( index < 0 || index >= MAX_ARTIFACTS_COUNT || index >= wpAntiquity.Length ) return;
		
		for( int i = 0; i < wpAntiquity.Length; i++ )
		{
			if( wpAntiquity[i] == null ) continue;
		
			wpAntiquity[i].SetActive( false );
		}
		
		// An empty chosen slot leaves every weapon hidden.
		if( wpAntiquity[index] == null ) return;
		
		wpAntiquity[index].SetActive( true ); 
		
		ShowRenderer( wpAntiquity[ index] );

		m_oldIndex = index;
	}
	
	void ShowRenderer( GameObject go )
	{
		NmActiveGameObject ag = go.GetComponent<NmActiveGameObject>();
		if( ag == null ) return;
		
		foreach( GameObject g in ag.GameObjectList )
		{
			MeshRenderer[] mrs = g.GetComponentsInChildren<MeshRenderer>();
			foreach( MeshRenderer m in mrs )
			{
				m.enabled = true;
			}
			
			ParticleSystem[] pss = g.GetComponentsInChildren<ParticleSystem>();
			foreach( ParticleSystem ps in pss )
			{
				ps.renderer.enabled = true;
				ps.enableEmission = true;
			}
		}
	}

	public void ShowEffect( GameObject go )
	{
		NmMainFrameWork.GetMainFrameWork().StartCoroutine( ShowEffectCo( go ) );
	}

	IEnumerator ShowEffectCo( GameObject go )
	{
		yield return null;

		if( go == null ) yield break;
		while( true )
		{
			if( go == null ) yield break;
			// Waits until the object is inactive, then a second later enables its effect;
			// destroying it ends without one.
			if( !go.activeInHierarchy ) break;
			yield return null;
		}

		yield return new WaitForSeconds( 1f );

		NkUtil.SetShowEffect( go.transform, true );
	}
}

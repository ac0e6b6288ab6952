/*
 * Destroys its GameObject once the first child Animation's clip length has passed, retrying each
 * frame until such an Animation exists.
 */
using UnityEngine;
using System.Collections;

public class EffectAutoClose : MonoBehaviour
{
	IEnumerator		Start()
	{
		yield return StartCoroutine( AutoClose() );
	}

	IEnumerator		AutoClose()
	{
		Animation ani = GetComponentInChildren<Animation>();

		if( ani == null )
		{
			yield return null;
			StartCoroutine( AutoClose() );
			yield break;
		}

		yield return new WaitForSeconds( ani.clip.length );

		Destroy( gameObject );
	}
}

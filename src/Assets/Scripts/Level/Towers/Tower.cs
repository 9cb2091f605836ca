/*
 * When the assigned Damageable invokes its listeners, plays the crumble clip at the tower's
 * position and destroys the tower object at frame end.
 */
using System.Collections;
using UnityEngine;

public class Tower : MonoBehaviour
{

	public Damageable damageable;

	public AudioClip crumbleClip;
	protected AudioManager audioManager;
	
	// Use this for initialization
	void Start () 
	{
		if ( damageable != null )
		{
			damageable.listeners += OnTowerDestroyed;
		}
			
		// Needs an object tagged AudioManager in the scene, or this throws.
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
	}

	protected virtual void OnTowerDestroyed( Damageable damagedEntity )
	{
		audioManager.PlayFXAtPoint( crumbleClip, transform.position, 1f );
		StartCoroutine( DestroyTower() );
	}
	
	public IEnumerator DestroyTower()
	{
		yield return new WaitForEndOfFrame();
		
		Destroy( gameObject );
	}
}

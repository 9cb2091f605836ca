/*
 * Plays a scale and alpha tween plus an optional sound each time the object is enabled, then
 * deactivates it after duration seconds. Awake copies duration into both tweens and records the
 * starting scale, so every showing restarts from it.
 */
using UnityEngine;
using System.Collections;

public class ShowRallyPoint : MonoBehaviour 
{
	public TweenScale tweenScale;
	public TweenAlpha tweenAlpha;
	
	public float duration = 2.0f;
	
	protected Vector3 initialScale;
	
	public AudioClip audioClip;
	protected AudioManager audioManager;
	
	void Awake()
	{
		if (tweenScale != null)
		{
			initialScale = tweenScale.transform.localScale;
			tweenScale.duration = duration;
			tweenScale.from = initialScale;
		}
		if (tweenAlpha != null)
		{
			tweenAlpha.duration = duration;
		}
	}
	
	void OnEnable()
	{
		if (audioManager == null)
		{
			audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
		}
		StartShowing();
	}
	
	protected void StartShowing()
	{
		if (!gameObject.activeInHierarchy)
		{
			// Simple hack to avoid issues
			gameObject.SetActive(true);
			return;
		}
		// Stopping the pending coroutine first means a re-enable during a showing restarts the
		// timer instead of hiding early.
		StopCoroutine("WaitToRemoveFlag");
		if (tweenScale != null)
		{
			tweenScale.transform.localScale = initialScale;
			tweenScale.Reset();
			tweenScale.Play(true);
		}
		if (tweenAlpha != null)
		{
			tweenAlpha.Reset();
			tweenAlpha.Play(true);
		}
		if (audioClip)
		{
			audioManager.PlayFXAtPoint(audioClip, transform.position, 1.0f);
		}
		StartCoroutine("WaitToRemoveFlag");
	}
	
	public IEnumerator WaitToRemoveFlag()
	{
		yield return new WaitForSeconds(duration);
		
		gameObject.SetActive(false);
	}
}

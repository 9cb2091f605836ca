/*
 * Counts the sibling UILabel from fromValue to toValue over seconds, playing a sound whenever the
 * shown text changes. On reaching toValue, it sends callOnEnding to eventReceiver or to this
 * object and then disables itself; Play restarts the count from zero.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class UIPointsCounter : MonoBehaviour 
{
	public float toValue = 10.0f;
	public float seconds = 2.0f;
	
	private UILabel label;
	private float currentValue;
	private float currentTime;
	
	public float fromValue;
	public int decimalPlaces;
	
	public bool ignoreTimeScale = false;
	private double lastTime;
	
	public GameObject eventReceiver;
	public string callOnEnding;
	
	public AudioClip audioCounter;
	protected AudioManager audioManager;
	
	void Start()
	{
		label = GetComponent<UILabel>();
		
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
	}
	
	void OnEnable()
	{
		lastTime = Time.realtimeSinceStartup;
	}
	
	void Update () 
	{
		float elapsed = Time.deltaTime;
		
		if (ignoreTimeScale)
		{
			// Calculate the time since we were last called
			elapsed = (Time.realtimeSinceStartup - (float)lastTime);
			lastTime = Time.realtimeSinceStartup;
		}
						
		currentTime += elapsed;
		// Lerp clamps its parameter to 1, so the value stops at toValue once seconds have passed.
		currentValue = Mathf.Lerp(fromValue, toValue, currentTime / seconds);
		
		string previousText = label.text;
		// decimalPlaces 1 builds {0:F1}, so 7.46 shows as 7.5.
		label.text = string.Format("{0:F" + decimalPlaces + "}", currentValue);
		if (label.text != previousText && audioCounter != null)
		{
			audioManager.PlayFXAtPoint(audioCounter, transform.position, 1.0f);
		}
		
		if (currentValue == toValue)
		{
			if (!string.IsNullOrEmpty(callOnEnding))
			{
				if (eventReceiver == null)
				{
					eventReceiver = gameObject;
				}
				
				eventReceiver.SendMessage(callOnEnding, SendMessageOptions.DontRequireReceiver);
			}
			Stop();
		}
	}
	
	// Stop the counting process
	public void Stop() { enabled = false; }
	
	void Resume() { enabled = true; }
	
	public void Play()
	{
		currentTime = 0.0f;
		enabled = true;
	}
}

/*
 * Pauses by setting Time.timeScale to zero and disabling the optional UI camera, and keeps the
 * previous scale so Resume can restore it. The static isPause flag turns repeated Pause or Resume
 * calls into no-ops. OnClick toggles according to the current timeScale.
 */
using UnityEngine;

public class PauseInGame : MonoBehaviour 
{
	public static UICamera cameraToLock;
	
	protected static float previousTimeScale = 1.0f;
	
	protected static bool isPause;
	
	
	public static void Pause()
	{
		if(!isPause)
		{
			previousTimeScale = Time.timeScale;
			Time.timeScale = 0;
			if(cameraToLock != null)
			{
				cameraToLock.enabled = false;
			}
			isPause = true;
		}
	}
	
	public static void Resume()
	{
		if(isPause)
		{
			Time.timeScale = previousTimeScale;
			if(cameraToLock != null)
			{
				cameraToLock.enabled = true;
			}
			isPause = false;
		}
	}
	
	void OnClick()
	{
		if(Time.timeScale == 0)
		{
			Resume();
		}
		else
		{
			Pause();
		}
	}
}

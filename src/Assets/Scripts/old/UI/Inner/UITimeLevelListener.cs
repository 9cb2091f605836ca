/*
 * Once a second, shows LevelManager's levelGameTime as mm:ss, coloured in its last 30 seconds, and
 * empties one star slider per victoryTimes entry. As the time falls below each entry, the step
 * advances, the passed slider is zeroed, and the next slider shows progress between two
 * thresholds.
 */
using UnityEngine;

public class UITimeLevelListener : MonoBehaviour 
{
	public UILabel timeLabel;
	
	public UISlider[] starsSliders;
	
	public Color colorForLastSeconds;
	
	protected LevelManager levelManager;
	protected int lastStepIndex;
	
	protected float currentStepTime;
	protected float invLastStepDuration;

	protected Color labelInitialColor;

	void Start () 
	{
		levelManager = LevelManager.Instance;
		currentStepTime = levelManager.victoryTimes[lastStepIndex];
		invLastStepDuration = 1.0f / (levelManager.levelGameTime - currentStepTime);

		labelInitialColor = timeLabel.color;
	}
	
	void OnEnable()
	{
		CancelInvoke("UpdateTimer");
		InvokeRepeating("UpdateTimer", 0.0f, 1.0f);
	}
	
	void OnDestroy()
	{
		CancelInvoke("UpdateTimer");
	}
	
	private void UpdateTimer()
	{
		if (levelManager.levelGameTime < currentStepTime)
		{
			float lastStepTime = currentStepTime;
			if ((++lastStepIndex) < levelManager.victoryTimes.Length)
			{
				currentStepTime = levelManager.victoryTimes[lastStepIndex];
			}
			else
			{
				// After the last threshold, the final step runs down to zero.
				currentStepTime = 0.0f;
			}
			invLastStepDuration = 1.0f / (lastStepTime - currentStepTime);
			
			if (lastStepIndex - 1 < starsSliders.Length)
			{
				starsSliders[lastStepIndex - 1].sliderValue = 0.0f;
			}
		}
				
		float secondsForTheLevel = levelManager.levelGameTime;
		float minutes = secondsForTheLevel / 60.0f;
		
		int minutesFloor = Mathf.FloorToInt(minutes);
		int secondsFloor = Mathf.FloorToInt(secondsForTheLevel % 60);
		
		timeLabel.text = string.Format("{0:00}:{1:00}", minutesFloor, secondsFloor);
		
		if (secondsForTheLevel < 30.0f) 
		{
			timeLabel.color = colorForLastSeconds;
		}
		else
		{
			timeLabel.color = labelInitialColor;
		}

		if (lastStepIndex < starsSliders.Length)
		{
			// Example: with thresholds 120 and 60, the step after 120 spans 120 to 60, so time 90
			// gives (90 - 60) / 60 = 0.5.
			starsSliders[lastStepIndex].sliderValue = (levelManager.levelGameTime - currentStepTime) * invLastStepDuration;
		}
	}
}

/*
 * On enable, decides whether to show the end-of-game message, using PlayerPrefs flags and
 * GameManager's unlocked and maximum points. With every point unlocked, it shows the full ending
 * text. Otherwise it shows the partial text only if that was not already acknowledged and the last
 * level played, lastLevelId, is completed. It also feeds the star counter.
 */
using UnityEngine;

public class UIEndOfGame : MonoBehaviour 
{
	protected const string KEY_FULL_ENDING_SHOWN = "KEY_FULL_ENDING_SHOWN";
	protected const string KEY_PARTIAL_ENDING_SHOWN = "KEY_PARTIAL_ENDING_SHOWN";
	
	public UILabel messageLabel;
	
	public int lastLevelId = 9;
	public string localizationKey_PartialEnding = "ENDING_DESC_PARTIAL";
	public string localizationKey_FullEnding = "ENDING_DESC_FULL";
	
	protected float starsProportion;
	public UIPointsCounter starsCounter;
	public UILabel totalStarsCountLabel;
	
	public GameObject objectToEnable;
	
	public GameObject objectToActivateIfFullEnding;
	
	void OnEnable()
	{
		bool isFullEnding = PlayerPrefs.GetInt(KEY_FULL_ENDING_SHOWN, 0) != 0;
		if (isFullEnding)
		{
			gameObject.SetActive(false);
			return;
		}
		
		GameManager gm = GameManager.instance;
		
		float totalPoints = gm.GetMaxPoints();
		float pointsUnlocked = gm.GetPointsUnlocked();
		
		if (totalStarsCountLabel != null)
		{
			totalStarsCountLabel.text = "/" + totalPoints;
		}
		if (starsCounter != null)
		{
			starsCounter.fromValue = 0;
			starsCounter.toValue = pointsUnlocked;
		}
		
		// 27 of 30 points gives 0.9, so the partial ending is shown; a zero maximum gives NaN or
		// infinity, which is never 1.0.
		starsProportion = pointsUnlocked / totalPoints;
		
		if (starsProportion == 1.0f)
		{
			messageLabel.text = Localization.Localize(localizationKey_FullEnding);
			objectToEnable.SetActive(true);
		}
		else
		{
			messageLabel.text = Localization.Localize(localizationKey_PartialEnding);
			bool partialEndingShown = PlayerPrefs.GetInt(KEY_PARTIAL_ENDING_SHOWN, 0) != 0;
			if (partialEndingShown)
			{
				gameObject.SetActive(false);
				return;
			}
			
			if (gm.lastLevelPlayedIndex == lastLevelId)
			{
				LevelInfo info = gm.GetInfoForLevel(lastLevelId);
				
				// if info is null or not completed, make this object inactive
				if (info == null || !info.completed)
				{
					gameObject.SetActive(false);
					return;
				}
			}
			else
			{
				gameObject.SetActive(false);
				return;
			}
			
			objectToEnable.SetActive(true);			
		}
	}
	
	void OnStarsCounted()
	{
		if (objectToActivateIfFullEnding == null) return;
		
		GameManager gm = GameManager.instance;
		
		float totalPoints = gm.GetMaxPoints();
		float pointsUnlocked = gm.GetPointsUnlocked();
		
		// Compares the raw totals, so the extra object appears only when every point is unlocked.
		if (totalPoints == pointsUnlocked)
		{
			objectToActivateIfFullEnding.SetActive(true);
		}
	}
	
	/// <summary>
	/// Once a flag is set here, the next OnEnable hides this object for that ending.
	/// </summary>
	void OnUserClickedOnOK()
	{
		GameManager gm = GameManager.instance;
		
		float totalPoints = gm.GetMaxPoints();
		float pointsUnlocked = gm.GetPointsUnlocked();
		
		if (totalPoints == pointsUnlocked)
		{
			PlayerPrefs.SetInt(KEY_FULL_ENDING_SHOWN, 1);
		}
		else
		{
			PlayerPrefs.SetInt(KEY_PARTIAL_ENDING_SHOWN, 1);
		}
	}
}

using UnityEngine;

/// <summary>
/// Updates the gold and energy labels according to resource changes.
/// </summary>
public class UIResourcesListener : MonoBehaviour
{
	public UILabel labelGold;
	public UILabel labelEnergy;
	
	public UISlider energySlider;
	public TweenPosition goldLabelTween;
	
	public float effectAmount = 1.0f;
	
	protected ResourceManager resManager;
	
	void Start()
	{
		resManager = ResourceManager.GetResourceManager();
		resManager.resourceListeners += OnResourcesChanged;
		
		// Draws the current totals once, with zero changes so the gold tween does not play.
		OnResourcesChanged(0, resManager.gold, 0, resManager.energy);
	}
	
	void OnDestroy()
	{
		if (resManager != null)
		{
			// Unsubscribes so the manager does not call into destroyed labels.
			resManager.resourceListeners -= OnResourcesChanged;
		}
	}
	
	/// <summary>
	/// Will get called when our attached resource gets updated by the resource manager.
	/// </summary>
	public void OnResourcesChanged(float goldChange, float totalGold, float manaChange, float totalMana)
	{
		labelGold.text = Mathf.FloorToInt(totalGold).ToString();
		labelEnergy.text = Mathf.FloorToInt(totalMana).ToString();
		
		if(energySlider != null)
		{
			energySlider.sliderValue = totalMana / resManager.maxEnergy;
		}
		
		ShowEffectForGold(goldChange);
	}
	
	protected void ShowEffectForGold(float goldChange)
	{
		// Only a nonzero gold change replays the label tween. Energy changes never trigger it.
		if (Mathf.Abs(goldChange) >= float.Epsilon && goldLabelTween != null)
		{
			goldLabelTween.Reset();
			goldLabelTween.Play(true);
		}
	}
}

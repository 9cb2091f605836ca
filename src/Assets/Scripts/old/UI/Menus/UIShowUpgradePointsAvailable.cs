/*
 * Every frame, shows UpgradesManager's remaining points in the label.
 */
using UnityEngine;

public class UIShowUpgradePointsAvailable : MonoBehaviour 
{
	public UILabel pointsLabel;
	
	void Update()
	{
		pointsLabel.text = UpgradesManager.instance.leftPoints.ToString();
	}
}

/*
 * Holds once the level manager's remaining time reaches zero or less. That time only counts down
 * after the level begins.
 */
using UnityEngine;

public class ConditionLevelTimeOut : ICondition
{
	protected LevelManager levelManager;

	void Start()
	{
		levelManager = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<LevelManager>();
	}
	
	public override bool Test()
	{
		return levelManager.levelGameTime <= 0;
	}
}

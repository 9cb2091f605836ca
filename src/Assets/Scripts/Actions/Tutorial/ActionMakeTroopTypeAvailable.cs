using UnityEngine;

/// <summary>
/// Informs the level manager that the following troop can be summoned.
/// This is also used in the tutorial to let the player understand that
/// once you enter a new scene this troop becomes available
/// </summary>
public class ActionMakeTroopTypeAvailable : IAction 
{
	public TypeTroop troopType;

	public override void Act (GameObject agent)
	{
		// TypeTroop.None means there is nothing to unlock, so the LevelManager lookup is skipped.
		if(troopType != TypeTroop.None)
		{
			LevelManager levelManager = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<LevelManager>();
			levelManager.MakeTroopTypeAvailable(troopType);
		}
	}
}

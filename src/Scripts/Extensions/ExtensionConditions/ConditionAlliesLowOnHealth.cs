/*
 * Passes when any damageable tracked by the range detector has a health ratio below
 * healthThreshold and is in armyType, or when armyType is None.
 */
using UnityEngine;

public class ConditionAlliesLowOnHealth : ICondition {
	
	// units detector that tracks the allies on team
	public AreaRangeDetector rangeDetector;
	
	public float healthThreshold = 1;
	
	public ArmyType armyType = ArmyType.BadBoys;	

	public override bool Test(){
		for(int i = 0; i < rangeDetector.targets.Count; i++){
			Damageable dm = rangeDetector.targets[i];
			
			if((dm.health / dm.initialHealth) < healthThreshold){
				if(armyType == ArmyType.None || armyType == dm.entityArmy){
					return true;
				}
			}
		}
		
		return false;
	}
}

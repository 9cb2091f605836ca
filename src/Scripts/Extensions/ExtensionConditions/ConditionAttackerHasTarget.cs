/*
 * With the default checkForNullTarget, passes when the attacker has no target; with it cleared,
 * passes when the attacker has one.
 */
using UnityEngine;

public class ConditionAttackerHasTarget : ICondition {
    public Attacker attacker;
    
    public bool checkForNullTarget = true;

    /// <summary>
    /// Assigning a troop copies its attacker; assigning null leaves the attacker as it was.
    /// </summary>
    public Troop troop {
        set {
            if (value != null) {
                attacker = value.attacker;
            }
        }
    }
    

	void Start () {
		if(attacker == null)
			attacker = transform.root.GetComponent<Attacker>();
	}

	public override bool Test() {
        bool hasTarget = attacker != null && attacker.target != null;

        return checkForNullTarget ? !hasTarget : hasTarget;
    }
}

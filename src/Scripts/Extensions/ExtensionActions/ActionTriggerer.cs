using UnityEngine;

/// <summary>
/// Polling condition triggerer, it is very useful to dispatch actions
/// having conditions, every frame it checks if the condition is true
/// </summary>
public class ActionTriggerer : MonoBehaviour {
    public ICondition condition;
    public IAction action;

    private void OnEnable() {
        if (condition != null) {
            condition.OnInitializeCondition();
        }
    }

    /// <summary>
    /// Fires on every frame the condition holds, not once per change. Needs action assigned.
    /// </summary>
    void Update () {
        if (condition != null && condition.Test()) {
            // Acts on the root object of this hierarchy.
            action.Act(transform.root.gameObject);
        }
		
	}

    private void OnDisable() {
        if (condition != null) {
            condition.OnFinalizeCondition();
        }
    }

    /// <summary>
    /// Fire the actiong regardless the condition
    /// </summary>
    public void ForceAct() {
        action.Act(transform.root.gameObject);
    }
}

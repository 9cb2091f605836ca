using UnityEngine;

/// <summary>
/// The ICondition is the counterpart of IAction: a reusable test that the designer
/// plugs into triggerers, buttons, tutorial steps and the level's victory or loss.
/// </summary>
public class ICondition : MonoBehaviour {

	public virtual bool Test() {
		return false;
	}

	public virtual void OnInitializeCondition() {}

	public virtual void OnFinalizeCondition() {}
}

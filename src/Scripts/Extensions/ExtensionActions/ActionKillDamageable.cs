/// <summary>
/// Forces the assigned damageable to die, if one is set.
/// </summary>
public class ActionKillDamageable : IAction {

	public Damageable damageable;

	public override void Act(UnityEngine.GameObject agent) {
		if(damageable != null){
			damageable.ForceDead();
		}
	}
}

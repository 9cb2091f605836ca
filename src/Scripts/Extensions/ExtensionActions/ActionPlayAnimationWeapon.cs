/// <summary>
/// Plays the assigned weapon's animation, ignoring the agent argument.
/// </summary>
public class ActionPlayAnimationWeapon : IAction {
	public Weapon weapon;

	public override void Act(UnityEngine.GameObject ag) {
		weapon.PlayAnimationWeapon();
	}
}

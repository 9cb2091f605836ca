/// <summary>
/// Ignores the agent and makes the assigned attacker perform one attack.
/// </summary>
public class ActionAttack : IAction {
	public Attacker attacker;

	public override void Act(UnityEngine.GameObject ag) {
		Attack();
	}

    private void Attack() {
        attacker.Attack();
    }
}

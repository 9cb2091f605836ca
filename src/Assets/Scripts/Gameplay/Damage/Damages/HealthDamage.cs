using UnityEngine;

public class HealthDamage : Damage {
	
	public override float ApplyDamage(Damageable damageable) {
		// Heals up to initialHealth at most. For example, health 80, initial 100 and amount 30
		// ends at 100.
		damageable.health +=amount;
		damageable.health =Mathf.Min (damageable.initialHealth,damageable.health );
		return 0; // This is a healing, dont exec any other health decrement
	}
	
	/// <summary>
	/// Healing counts as no raw damage.
	/// </summary>
	public override float GetRawDamage ()
	{
		return 0;
	}
}

/*
 * Applies one upgrade step. It adds powerImprovement to every damage amount and rateImprovement to
 * the cooldown, so the default -0.1 turns a rate of 1.0 into 0.9.
 */
#region Using Directives


using UnityEngine;

#endregion

public class WeaponUpdater : MonoBehaviour
{

	#region - Public fields -

	public float rateImprovement = -0.1f;

	public float powerImprovement = 1f;

	#endregion

    #region - Inherited methods -

    public virtual void UpdateWeapon(Weapon weapon)
    {
		if (weapon == null) return;

		for (int i = 0; i < weapon.damages.Length; i++)
		{
			weapon.damages[i].amount += powerImprovement;
		}

		weapon.rate += rateImprovement;
    }

	#endregion

}

/*
 * Upgrades a weapon like the base updater. For ranged weapons it also extends range through its
 * setter, so a range of 10 becomes 11 with squared range 121 and the detector radius follows.
 */
#region Using Directives


using UnityEngine;

#endregion

public class RangedWeaponUpdater : WeaponUpdater
{

	#region - Public fields -

	public float rangeImprovement = 1f;

	#endregion

	#region - Overriden methods -

	public override void UpdateWeapon(Weapon weapon)
	{
		base.UpdateWeapon(weapon);

		if (weapon == null) return;

		RangedWeapon rangedWeapon = weapon as RangedWeapon;

		if (rangedWeapon != null)
		{
			rangedWeapon.range += rangeImprovement;
		}
	}

	#endregion

}

using UnityEngine;

// Troops and skills: the crypt barrack with the spectre and the thief, and the updaters of the skills that
// MainMenu's upgrade tree sells, on the prefabs they change. Objects, inspector values and wiring only.
public static partial class Scenes
{
	public static GameObject barrackCrypt, troopSpectre, troopThief;

	// The spectre, whose hits lower the target's defences and whose aura draws the enemies once bought; the thief, whose
	// lock pick opens a door's lock as it hits the door; both with the warrior's AI, trained in the crypt.
	static void TroopPrefabs()
	{
		troopSpectre = MakeTroop<Weapon, DefenseDownDamage>("Spectre", TypeTroop.Spectre, 30);
		Troop spectre = troopSpectre.GetComponent<Troop>();
		// Written after MakeTroop, so these win over any values it set.
		spectre.entityCost.cost = 80; spectre.entityCost.sellPrice = 40; spectre.entityCost.deathCost = 15;
		Skill<SpectralAuraUpdater>(troopSpectre, "SpectralAura").damageable = spectre.damageable;
		// The cast throws unless the weapon's first damage is a DefenseDownDamage.
		Skill<DefensesDownUpdater>(troopSpectre, "DefensesDown").defenseDownDamage = (DefenseDownDamage)spectre.weapon.damages[0];
		troopThief = MakeTroop<LockPickWeapon, Damage>("Thief", TypeTroop.Thief, 10);
		TroopAI(troopSpectre);
		TroopAI(troopThief);
		barrackCrypt = MakeBarrack("BarrackCrypt", TypeBarrack.Crypt, 200, 0);
		// The crypt trains only these two.
		barrackCrypt.GetComponent<Barrack>().troopsAvailable = new TypeTroop[] { TypeTroop.Spectre, TypeTroop.Thief };
	}

	// A skill's updater: once its skill is bought (PlayerPrefs), it reads the skill's values in Skills.xml.
	static T Skill<T>(GameObject go, string internalName) where T : SkillUpdater
	{
		T skill = go.AddComponent<T>();
		skill.internalName = internalName;
		// Null when no TextAsset named Skills is under Resources.
		skill.upgradesDataInfo = Resources.Load("Skills") as TextAsset;
		return skill;
	}
}

using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Combat (issue 9): J19-J30, J43, J44 played in the levels of example/ and the rules they rest on.
public class CombatTests
{
	// A level loaded as the game loads it, its intro skipped: the level has begun.
	static void Play(string level)
	{
		Host.Reset();
		Host.playerPrefsPath = Path.GetTempFileName();
		Scenes.RegisterAll();
		Application.LoadLevel(level);
		Host.Run(0.2f);
		Tap(Find("SkipIntro"));
		Host.Run(0.5f);
	}

	static GameObject Find(string name)
	{
		return Scenes.Find(name);
	}

	static void Tap(GameObject go)
	{
		Assert.NotNull(go);
		Host.Run(0.04f);
		Host.Tap(go);
		Host.Run(0.04f);
	}

	static T Get<T>(string name) where T : Component
	{
		return Find(name).GetComponent<T>();
	}

	// A warrior out of the troop manager, put down and sent along its path as its barrack does.
	static Troop Warrior(float x, float z, float toX, float toZ)
	{
		Troop troop = TroopManager.Instance.ConstructTroop(TypeTroop.Warrior, null);
		troop.transform.position = new Vector3(x, 0, z);
		troop.gameObject.SetActive(true);
		troop.GetComponentInChildren<SteeringSeekPath>().path = new List<Vector3> { new Vector3(toX, 0, toZ) };
		return troop;
	}

	static float Health(Troop troop)
	{
		return troop.damageable.health;
	}

	[Fact]
	public void J19_TroopsTakeAnEnemyInRangeGatherRoundItStepBackOrbitFaceItAndStrikeAtTheirRate()
	{
		Play("Level02");
		Damageable barricade = Get<Damageable>("Barricade");
		Troop a = Warrior(22, -20, 25, -20), b = Warrior(30, -28, 30, -25);
		Host.Run(0.5f);
		Assert.Equal(barricade, a.attacker.target);
		Assert.Equal(barricade, b.attacker.target);
		AttackingGroup group = barricade.GetComponent<Enemy>().attackingGroup;
		Assert.Equal(2, group.troopsToValues.Count);
		Assert.Equal(group, a.attackingGroup);
		bool fled = false, orbited = false, faced = false;
		float before = barricade.health;
		for (int i = 0; i < 200; i++)
		{
			Host.Step(0.02f);
			ISteeringAlgorithm steering = a.movementAgent.steeringAlgorithm;
			fled |= steering is SteeringFlee && a.movementAgent.velocity.sqrMagnitude > 1;
			orbited |= steering is SteeringOrbit && ((SteeringOrbit)steering).target == barricade.transform && a.movementAgent.velocity.sqrMagnitude > 1;
			Vector3 to = barricade.transform.position - a.transform.position;
			faced |= to.magnitude > 0.5f && Vector3.Dot(a.transform.forward, to.normalized) > 0.95f;
		}
		Assert.True(fled && orbited && faced);
		Assert.Equal(8, (before - barricade.health) / 50f); // 4 s at one blow a second, two warriors
		Assert.Empty(Host.errors);
	}
}

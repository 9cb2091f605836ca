/*
 * Plays fights in the Level02 and Level03 scenes and checks the damage rules on hand-built units
 * in bare worlds. Level tests place warriors from TroopManager at chosen map points, advance the
 * host clock with Host.Run or Host.Step, and read health, targets, effects and sounds. Most
 * expected figures are a blow's size times the blows that fit in the time run. Rule tests build a
 * Damageable under a root holding a SteeringAgent and a Weapon, give it DamageDefense components,
 * and measure the health that each set of Damage components removes. Tests that load a level end
 * by asserting that Host.errors is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Play;

// Combat played in the levels of example/, and the rules it rests on.
public class CombatTests
{
	// A level loaded as the game loads it, its intro skipped: the level has begun.
	static void Play(string level)
	{
		NewGame(level);
		Tap("SkipIntro");
		Host.Run(0.5f);
	}

	/// <summary>
	/// Find returns null for a missing name, so a missing object fails here with a
	/// NullReferenceException rather than an assertion.
	/// </summary>
	static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

	// A warrior out of the troop manager, put down and sent along its path as its barrack does.
	static Troop Warrior(float x, float z, float toX, float toZ, TypeTroop type = TypeTroop.Warrior)
	{
		// Send puts the troop at (x, z) and sends it to (toX, toZ). Most calls pass the same point
		// twice, so the troop has no distance to walk.
		return Send(TroopManager.Instance.ConstructTroop(type, null), x, z, toX, toZ);
	}

	static float Health(Troop troop) { return troop.damageable.health; }

	[Fact]
	public void TroopsTakeAnEnemyInRangeGatherRoundItStepBackOrbitFaceItAndStrikeAtTheirRate()
	{
		Play("Level02");
		Damageable barricade = Get<Damageable>("Barricade");
		// put down by a barricade, then between it and another: it takes the one come into range and keeps to it while both stay
		GameObject another = Object.Instantiate(barricade.gameObject, new Vector3(55, 0, -30), Quaternion.identity) as GameObject;
		GameObject nearby = Object.Instantiate(barricade.gameObject, new Vector3(55, 0, -24), Quaternion.identity) as GameObject;
		Troop d = Warrior(55, -21, 55, -21);
		Host.Run(0.1f);
		Assert.Equal(nearby.GetComponent<Damageable>(), d.attacker.target);
		Stand(d, 55, -27);
		Host.Run(0.5f);
		Assert.Equal(another.GetComponent<Damageable>(), d.attacker.target);

		Troop a = Warrior(23, -20, 27, -20), b = Warrior(23, -21.5f, 27, -21.5f);
		Host.Run(1f);
		Assert.Equal(barricade, a.attacker.target);
		Assert.Equal(barricade, b.attacker.target);
		AttackingGroup group = barricade.GetComponent<Enemy>().attackingGroup;
		// Both warriors share the barricade's AttackingGroup.
		Assert.Equal(2, group.troopsToValues.Count);
		Assert.Equal(group, a.attackingGroup);
		Assert.True(a.GetComponent<GoblinTorchSound>().audioSource.isPlaying);
		bool fled = false, orbited = false, faced = false;
		float before = barricade.health;
		// 200 steps of 0.02 s make 4 s. A flag is set when a moves faster than 1 unit a second
		// while fleeing, or while orbiting the barricade, or when a faces the barricade within
		// about 18 degrees (dot above 0.95) from more than 0.5 away.
		for (int i = 0; i < 200; i++)
		{
			Host.Step(0.02f);
			ISteeringAlgorithm steering = a.movementAgent.steeringAlgorithm;
			fled |= steering is SteeringFlee && a.movementAgent.velocity.sqrMagnitude > 1;
			orbited |= steering is SteeringOrbit && ((SteeringOrbit)steering).target == barricade.transform && a.movementAgent.velocity.sqrMagnitude > 1;
			Vector3 to = barricade.transform.position - a.transform.position;
			faced |= to.magnitude > 0.5f && Vector3.Dot(a.transform.forward, to.normalized) > 0.95f;
		}
		Assert.True(fled);
		Assert.True(orbited);
		Assert.True(faced);
		Assert.Equal(8, (before - barricade.health) / 50f); // 4 s at one blow a second, two warriors

		// the group's first troop falls: the group goes on round the one left
		Assert.Equal(a, group.initialTroop);
		// Killing a hands the group's initialTroop on to b.
		a.damageable.ForceDead();
		Host.Run(0.1f);
		Assert.Equal(b, group.initialTroop);
		// another group round the same enemy merges into it
		Troop c = Warrior(30, -24, 30, -24);
		// A second group on the barricade holds c. After the join, c belongs to the first group,
		// which counts two troops, b and c, since a is dead.
		AttackingGroup other = barricade.gameObject.AddComponent<AttackingGroup>();
		other.groupTarget = group.groupTarget;
		other.AddTroop(c);
		group.JoinWithGroup(other);
		Assert.Equal(group, c.attackingGroup);
		Assert.Equal(2, group.troopsToValues.Count);
		Host.Run(0.1f);
		// the enemy falls: a troop still in its group and out of targets is sorted in it, not thrown; once out, orbiting makes its own
		barricade.ForceDead();
		c.GetComponentInChildren<ActionAttachToAttackGroup>().Act(c.gameObject);
		Host.Run(0.1f);
		// == null is used because Unity's == reports a destroyed component as null, which
		// Assert.Null does not.
		Assert.True(c.attackingGroup == null);
		c.GetComponentInChildren<ActionSelectOrbitDirection>().Act(c.gameObject);
		Assert.Equal(c, c.attackingGroup.initialTroop);

		Troop archer = Warrior(-20, 13, -20, 13, TypeTroop.Archer); // 7 from the hut
		Host.Run(0.3f);
		Assert.Equal(Get<Damageable>("Hut"), archer.attacker.target);
		Assert.NotNull(Object.FindObjectOfType(typeof(ParabolicProjectile)));
		Host.Run(1f);
		Assert.Equal(40f, Get<Damageable>("Hut").health); // an arrow of 20 each 1.5 s
		Assert.Empty(Host.errors);
	}

	/// <summary>
	/// Checks the clip assigned, so a source holding the named clip counts whether or not it is
	/// playing.
	/// </summary>
	static bool Sounded(string clip)
	{
		foreach (AudioSource a in Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[])
			if (a.clip != null && a.clip.name == clip) return true;
		return false;
	}

	/// <summary>
	/// Sets energy to an exact figure by passing the difference: Energy(100) from 35 passes 65. The
	/// first argument stays 0.
	/// </summary>
	static ResourceManager Energy(float energy)
	{
		ResourceManager resources = ResourceManager.GetResourceManager();
		resources.ChangeResources(0, energy - resources.energy);
		return resources;
	}

	[Fact]
	public void ArrowsBoltsVolleysAndFlamesHitTheTroopsInRangeAndABurntBarrelExplodes()
	{
		Play("Level02");
		Troop archer = Warrior(-30, 6, -30, 6), bolt = Warrior(-60, 6, -60, 6), volley = Warrior(-60, -24, -60, -24), flame = Warrior(-30, -27, -30, -27);
		Troop geyser = Warrior(-45, -8, -45, -8);
		Host.Run(0.3f);
		Assert.NotNull(Object.FindObjectOfType(typeof(ParabolicProjectile)));
		// After 1.3 s in all, the archer's and bolt's warriors have each taken one blow of 10, and
		// the flame's warrior three licks of 6.
		Host.Run(1f);
		Assert.Equal(10f, 100 - Health(archer)); // an arrow of 10 each 1.5 s
		Assert.Equal(10f, 100 - Health(bolt));
		Assert.InRange(100 - Health(volley), 10f, 30f);
		Assert.Equal(18f, 100 - Health(flame)); // a lick of 6 each 0.5 s
		Assert.NotNull(geyser.damageable.GetComponent<DamageForTime>()); // the fire the geyser spawned burns on

		Troop near = Warrior(-45, 24.7f, -45, 24.7f);
		// With 100 energy, the fireball is dropped on the barrel. The blast takes the barrel and
		// the palisade, and 30 from the warrior placed near it.
		Energy(100);
		Tap("FireBallButton");
		Tap("Barrel");
		Host.Run(1f);
		Assert.Null(Find("Barrel"));
		Assert.Null(Find("Palisade")); // 30 of explosive demolition, times six against it
		Assert.Equal(70f, Health(near));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheBarricadeShakesSinksDustsAndFallsWithItsSoundAndSplatAndADeadWarriorGoesBackToThePool()
	{
		Play("Level02");
		GameObject barricade = Find("Barricade");
		Transform mesh = Find("Mesh").transform;
		Troop a = Warrior(25, -20, 27, -20);
		Host.Run(1f);
		// One second of blows has sunk the barricade's mesh below its rest height, started the
		// dust, set the body turning and played the hit sound.
		Assert.True(mesh.localPosition.y < 0);
		Assert.True(Find("Dust").GetComponent<ParticleSystem>().isPlaying);
		Assert.NotEqual(Vector3.zero, barricade.GetComponent<Rigidbody>().angularVelocity);
		Assert.True(Sounded("Hit"));
		// The checked terrain mask pixel is clear while the barricade stands and marked after it
		// falls.
		Texture2D mask = Get<TerrainSplatter>("Terrain").terrainMaterial.GetTexture("_TerrainMaskMap") as Texture2D;
		Assert.Equal(0f, mask.GetPixel(332, 204).a);
		// At 60 health, two blows of 50 finish it within the 2 s run: 60, then 10, then dead.
		barricade.GetComponent<Damageable>().health = 60;
		Host.Run(2f);
		Assert.Null(Find("Barricade"));
		Assert.True(Sounded("Crash"));
		Assert.False(a.GetComponent<GoblinTorchSound>().audioSource.isPlaying); // no target, no torch
		Assert.True(mask.GetPixel(332, 204).a > 0);

		GameObject rock = new GameObject("Rock"); // hit feedback on a decor object with no health of its own
		rock.AddComponent<BuryOnHit>();
		// A dead warrior is deactivated and put in the pool. The next ConstructTroop of its type
		// hands back that same object, which on activation is at 100 health and alive.
		a.damageable.ForceDead();
		Host.Run(0.1f);
		Assert.NotNull(rock.GetComponent<SpringPosition>());
		Assert.False(a.gameObject.activeSelf);
		Assert.Contains(a, TroopManager.Instance.troopsPool);
		Assert.Same(a, TroopManager.Instance.ConstructTroop(TypeTroop.Warrior, null));
		a.gameObject.SetActive(true);
		Assert.Equal(100f, Health(a));
		Assert.False(a.damageable.isDead);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TurretsChooseTheirTargetFireFallIntoWrecksAndTheMainTowerFallWinsTheLevel()
	{
		Play("Level02");
		Troop weak = Warrior(-24, 0, -24, 0), strong = Warrior(-36, 0, -36, 0);
		// The turret takes the 100-health warrior over the one set to 60, and its arrow of 10 in
		// 1.5 s lands only on that target.
		weak.damageable.health = 60;
		Host.Run(0.2f);
		Turret archer = Get<Turret>("ArcherTurret");
		Assert.Equal(strong.damageable, archer.target);
		Host.Run(1.5f);
		Assert.Equal(90f, Health(strong));
		Assert.Equal(60f, Health(weak));
		// A dead turret leaves a wreck at once and is itself gone within 2 s.
		archer.damageable.ForceDead();
		Host.Run(0.1f);
		Assert.NotNull(Find("TurretWreck(Clone)"));
		Host.Run(2f);
		Assert.Null(Find("ArcherTurret"));

		Transform head = Find("FlameTurret").GetComponentInChildren<FireTurretMovement>().transform;
		ParticleSystem jet = Find("FlameJet").GetComponent<ParticleSystem>();
		Assert.Equal(0.2f, jet.startSize); // nothing in range: small flames, no roar
		Assert.False(head.GetComponent<AudioSource>().isPlaying);
		// With a troop at (-34, -30), the flame head turns to face -x within about 8 degrees, the
		// jet grows to size 1 and the roar plays. When the troop dies, both go back.
		Troop lit = Warrior(-34, -30, -34, -30);
		Host.Run(1f);
		Assert.True(Vector3.Dot(head.forward, -Vector3.right) > 0.99f);
		Assert.Equal(1f, jet.startSize);
		Assert.True(head.GetComponent<AudioSource>().isPlaying);
		lit.damageable.ForceDead();
		Host.Run(0.1f);
		Assert.Equal(0.2f, jet.startSize);
		Assert.False(head.GetComponent<AudioSource>().isPlaying);

		Damageable tower = Get<Damageable>("Tower");
		// A blow equal to the tower's health brings it down. The victory then shows within 20
		// half-second runs.
		tower.ReceiveDamage(new Damage[] { Dmg(tower.health) });
		Host.Run(0.1f);
		Assert.Null(Find("Tower"));
		Assert.True(Sounded("Crumble"));
		for (int i = 0; i < 20 && Find("Victory") == null; i++) Host.Run(0.5f);
		Assert.NotNull(Find("Victory"));
		Assert.Empty(Host.errors);
	}

	/// <summary>
	/// Builds a Damage on its own GameObject, by default of the BadBoys army, Normal type and no
	/// subtype.
	/// </summary>
	static Damage Dmg(float amount, ArmyType army = ArmyType.BadBoys, DamageType type = DamageType.Normal, DamageSubType sub = DamageSubType.None)
	{
		Damage d = new GameObject("damage").AddComponent<Damage>();
		d.amount = amount; d.armyType = army; d.type = type; d.subType = sub;
		return d;
	}

	[Fact]
	public void WithEnoughEnergyTheFireballButtonAndATapDropAMeteorThatBurnsShakesAndScorches()
	{
		Play("Level02");
		UISprite sprite = Get<UISprite>("FireBallButton");
		Energy(20);
		Tap("FireBallButton");
		// 20 energy, of the 50 the meteor costs, fills the button to 0.4, too little to open the
		// poster.
		Assert.InRange(sprite.fillAmount, 0.4f, 0.42f);
		Assert.Null(Find("FireBallPoster"));

		ResourceManager resources = Energy(100);
		Host.Run(0.1f);
		Assert.Equal(1f, sprite.fillAmount);
		Assert.True(Sounded("Ready"));
		Tap("FireBallButton");
		Assert.Equal("Tap on the map to throw the fireball", Find("FireBallPoster").GetComponentInChildren<UILabel>().text);
		Tap("FireBallButton"); // cancel
		Assert.Null(Find("FireBallPoster"));
		// After the cancel, a tap on the map casts nothing.
		TapAt(new Vector3(30, 0, -17));
		Assert.Null(Object.FindObjectOfType(typeof(FireBallSpell)));

		Tap("FireBallButton");
		resources.ChangeResources(0, -80); // spent meanwhile: the tap is refused
		TapAt(new Vector3(30, 0, -17));
		Assert.Null(Object.FindObjectOfType(typeof(FireBallSpell)));
		Assert.Null(Find("FireBallPoster"));

		Energy(100);
		Tap("FireBallButton");
		TapAt(new Vector3(30, 0, -17));
		Assert.NotNull(Object.FindObjectOfType(typeof(FireBallSpell)));
		Assert.True(Sounded("Meteor"));
		// A cast costs 50, so energy falls from 100 to 50, and the checked mask pixel is marked by
		// the scorch.
		Assert.Equal(50f, resources.energy, 0);
		Host.Run(0.6f);
		Assert.Null(Object.FindObjectOfType(typeof(FireBallSpell)));
		Assert.True(Sounded("Explosion"));
		Assert.Equal(1940f, Get<Damageable>("Barricade").health);
		Assert.NotNull(Find("UI Root (3D)").GetComponent<Shake>());
		Texture2D mask = Get<TerrainSplatter>("Terrain").terrainMaterial.GetTexture("_TerrainMaskMap") as Texture2D;
		Assert.True(mask.GetPixel(333, 212).a > 0);
		Host.Run(1.5f);
		Assert.Null(Object.FindObjectOfType(typeof(FireBall)));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheHealSpellDropsASphereThatHealsTheDamagedTroopsAroundIt()
	{
		Play("Level02");
		// a and b are about 0.7 from the tapped point (5.5, 8.5), and far is about 9.5 away. Each
		// is first brought to 30 by 70 of Wizard damage.
		Troop a = Warrior(5, 8, 5, 8), b = Warrior(6, 9, 6, 9), far = Warrior(15, 8, 15, 8);
		foreach (Troop t in new Troop[] { a, b, far }) t.damageable.ReceiveDamage(new Damage[] { Dmg(70, ArmyType.Wizard) });
		ResourceManager resources = Energy(100);
		Tap("HealButton");
		TapAt(new Vector3(5.5f, 0, 8.5f));
		Host.Run(0.1f);
		// Within 0.1 s the sphere heals a and b by 40 and leaves far at 30. It costs 30 energy and
		// is gone by then.
		Assert.Equal(70f, Health(a));
		Assert.Equal(70f, Health(b));
		Assert.Equal(30f, Health(far));
		Assert.Equal(70f, resources.energy, 0);
		Assert.Null(Object.FindObjectOfType(typeof(AreaDamageSpell)));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheSlowTowerSpellSlowsTheTappedTowerForItsTimeAndIsPaidOnce()
	{
		Play("Level02");
		ResourceManager resources = Energy(100);
		Weapon bow = Find("ArcherTurret").GetComponentInChildren<Weapon>();
		Tap("SlowTowerButton");
		Tap("ArcherTurret");
		// The spell doubles the bow's rate from 1.5, which matches its arrow every 1.5 s, to 3,
		// and costs 40 of the 100 energy.
		Assert.Equal(3f, bow.rate);
		Assert.Equal(60f, resources.energy, 0);
		// A second tap on the slowed turret neither charges again nor adds a second SlowDown.
		Tap("ArcherTurret");
		Assert.Equal(60f, resources.energy, 0);
		Assert.Single(Find("ArcherTurret").GetComponentsInChildren<SlowDown>());
		// After 30 s, the rate is back to 1.5 and the SlowDown is removed.
		Host.Run(30f, 0.1f);
		Assert.Equal(1.5f, bow.rate);
		Assert.Null(Find("ArcherTurret").GetComponent<SlowDown>());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheWizardsClipCastsItsAreaSpellBeamsTheHealthiestAndDropsCometsOnRandomTroops()
	{
		Play("Level03");
		// close at z = 34 and far at 38.5 stand 4.5 apart, so the area spell at 1 s reaches close
		// alone, taking 15.
		Troop close = Warrior(30, 34, 30, 34), far = Warrior(30, 38.5f, 30, 38.5f);
		Host.Run(0.7f); // the clip's CastSpell event at 1 s
		Assert.Equal(85f, Health(close));
		Assert.Equal(100f, Health(far));
		Assert.True(Find("Spell").GetComponent<ParticleSystem>().isPlaying);
		Host.Run(0.6f); // ThrowRay at 2 s: the beam on the healthiest in its range, which strikes when the beam reaches it
		Assert.True(Find("MagicSource").GetComponent<LineRenderer>().enabled);
		Assert.Equal(100f, Health(far));
		Assert.False(Find("BeamParticles").GetComponent<ParticleSystem>().isPlaying);
		Host.Run(0.4f);
		// The beam's blow of 20 lands on far 0.4 s after the beam shows.
		Assert.Equal(80f, Health(far));
		Assert.True(Find("BeamParticles").GetComponent<ParticleSystem>().isPlaying);
		Host.Run(1.5f); // CastRandomComet at 3 s: a comet on each troop
		// Each comet takes 25: close goes from 85 to 60, far from 80 to 55.
		Assert.Equal(60f, Health(close));
		Assert.Equal(55f, Health(far));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void StakesSpringAndRecoverFireTrapsBurnUntilTheirSwitchAndADestroyedHutLeavesBurningFire()
	{
		Play("Level02");
		Transform stake = Find("Stake0").transform;
		float down = stake.localPosition.y;
		Troop walker = Warrior(-20, 26, -20, 34);
		// The stake rises by more than 1 as the walker crosses it, taking 20 from it, and is back
		// at rest within 4 s more.
		Host.Run(1.3f);
		Assert.True(stake.localPosition.y > down + 1);
		Assert.Equal(80f, Health(walker));
		Host.Run(4f);
		Assert.Equal(down, stake.localPosition.y, 3);

		AIGraphNode node = Get<AIGraphNode>("FireNode");
		// The burning trap node's costFactor is 10, and it drops to 1 once the switch is struck.
		Assert.Equal(10f, node.costFactor);
		Troop burnt = Warrior(-20, 40, -20, 40);
		// Over 1.1 s the trap bites three times.
		Host.Run(1.1f);
		Assert.Equal(85f, Health(burnt)); // 5 each half second
		Warrior(-25, 47.5f, -25, 47.5f); // strikes the switch
		Host.Run(1f);
		Assert.Equal(1f, node.costFactor);

		Troop raider = Warrior(-17.5f, 20, -17.5f, 20);
		// Within 2.5 s the hut is destroyed and its fire is burning the raider. In 3.5 s more, it
		// has taken 24 to 28, and both the burn and the fire are gone.
		Host.Run(2.5f);
		Assert.Null(Find("Hut"));
		Assert.NotNull(Object.FindObjectOfType(typeof(TrapFireExplosion)));
		Assert.NotNull(raider.damageable.GetComponent<DamageForTime>());
		Host.Run(3.5f);
		Assert.InRange(100 - Health(raider), 24f, 28f);
		Assert.Null(raider.damageable.GetComponent<DamageForTime>());
		Assert.Null(Object.FindObjectOfType(typeof(TrapFireExplosion)));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void SwitchesOpenTheDoorAndLowerTheBridgeTheOpenDoorRevealsASlotAndAFallenTotemATreasure()
	{
		Play("Level03");
		Door door = Get<Door>("Door");
		AIGraphNode bridgeNode = Get<Bridge>("Bridge").nodesToActivate[0];
		Assert.False(bridgeNode.enabled);
		Assert.Null(Find("HiddenSlot"));
		Vector3 camera = Find("UI Root (3D)").transform.position;
		Warrior(35, -22, 35, -22);
		Warrior(45, 8, 45, 8);
		Warrior(60, -27, 60, -27);
		Host.Run(0.5f);
		// Within 0.5 s of the three warriors being placed, the door is swinging, both its
		// Damageables are dead, and the slot and treasure appear.
		Assert.True(door.leftDoorAnimation.isPlaying && door.rightDoorAnimation.isPlaying);
		Assert.True(door.damageable.isDead && door.opennessDamageable.isDead);
		Assert.NotNull(Find("HiddenSlot"));
		Assert.NotNull(Find("Treasure"));
		Tap("HiddenSlot");
		Assert.Equal(1, One<UIBarrackSlotMenu>().barrackButtonsParent.transform.childCount); // the ground barrack's button
		Host.Run(1f);
		// By 1 s both door colliders are destroyed, which == null detects through Unity's
		// destroyed-object comparison.
		Assert.True(door.damageableCollider == null && door.movementCollider == null);
		Assert.NotEqual(camera, Find("UI Root (3D)").transform.position); // the camera pans to the door, the game paused meanwhile
		Host.Run(3f);
		// By 4 s the bridge's graph node is enabled and the blocker is gone.
		Assert.True(bridgeNode.enabled);
		Assert.Null(Find("Blocker"));
		Assert.True(Find("Bridge").GetComponent<ParticleSystem>().isPlaying);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AThiefTrainedInTheCryptAndOrderedToTheDoorPicksItsLockOpen()
	{
		Play("Level03");
		Door door = Get<Door>("Door");
		// Build and Buy train a thief in the crypt barrack. SelectAll and a tap on the door then
		// order it there.
		Troop thief = Buy(Build(Scenes.barrackCrypt), TypeTroop.Thief);
		Tap("Ground");
		Stand(thief, 52, -30); // out of the door's reach
		Host.Run(1f);
		Tap("SelectAll");
		Tap("Door");
		int picks = 0;
		door.opennessDamageable.listenersDamage += delegate { picks++; };
		// Runs at most 60 s, one second at a time. picks counts blows on the lock's Damageable,
		// showing the lock was worked rather than only the switch.
		for (int i = 0; i < 60 && !door.opennessDamageable.isDead; i++) Host.Run(1f); // along the path graph
		Assert.True(door.opennessDamageable.isDead);
		Assert.True(picks > 0); // the lock itself was hit...
		Assert.Equal(100f, Get<Damageable>("DoorSwitch").health); // ...and not the switch
		Assert.NotNull(Find("HiddenSlot"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void GoblinSlavesArePoisonedOneAfterAnotherOnTheStarTimesTheirSlidersDraining()
	{
		Play("Level03");
		Damageable[] goblins = { Get<Damageable>("Goblin0"), Get<Damageable>("Goblin1"), Get<Damageable>("Goblin2") };
		UISlider first = Get<UISlider>("Slider0");
		// Only the first goblin's poison runs at the start.
		Assert.True(Get<DeathPoison>("Goblin0").enabled);
		Assert.False(Get<DeathPoison>("Goblin1").enabled);
		// After 50 s, the first goblin is near half health and its slider near 0.5, about one
		// point a second from 100, while the second is untouched. By 101 s, the first is dead and
		// the second's poison has begun.
		Host.Run(50f, 0.1f);
		Assert.InRange(goblins[0].health, 48f, 52f);
		Assert.InRange(first.sliderValue, 0.45f, 0.55f);
		Assert.Equal(100f, goblins[1].health);
		Host.Run(51f, 0.1f);
		Assert.True(goblins[0].isDead);
		Assert.True(Get<DeathPoison>("Goblin1").enabled);
		Assert.True(goblins[1].health < 100f);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void HealthBarsShowOnceHurtColouredByHealthFacingTheCamera()
	{
		Play("Level02");
		Troop troop = Warrior(5, 8, 5, 8);
		Host.Run(0.1f);
		// The search includes inactive children, since the bar stays hidden until the troop is
		// hurt.
		UIHealthBar bar = troop.GetComponentsInChildren<UIHealthBar>(true)[0];
		Assert.False(bar.gameObject.activeSelf);
		// With 40 of 100 lost, the slider reads 0.6, and the colour's red and green are the shares
		// lost and kept, 0.4 and 0.6.
		troop.damageable.ReceiveDamage(new Damage[] { Dmg(40, ArmyType.Wizard) });
		Host.Run(0.1f);
		Assert.True(bar.gameObject.activeSelf);
		Assert.Equal(0.6f, bar.GetComponent<UISlider>().sliderValue, 3);
		Color color = bar.GetComponentInChildren<UISprite>().color; // green to red by the health lost
		Assert.Equal(0.4f, color.r, 3);
		Assert.Equal(0.6f, color.g, 3);
		// A dot of -1 means the bar's forward points straight back along the camera's view.
		Assert.Equal(-1f, Vector3.Dot(bar.transform.forward, Camera.main.transform.forward), 3);
		SeenOver(bar, troop.transform);
		Damageable turret = Get<Damageable>("ArcherTurret");
		UIHealthBar towerBar = turret.GetComponentsInChildren<UIHealthBar>(true)[0];
		// The armour takes a fifth of the 150, so 120 is lost and the slider falls to 0.4.
		turret.ReceiveDamage(new Damage[] { Dmg(150) });
		Host.Run(0.1f);
		Assert.Equal(0.4f, towerBar.GetComponent<UISlider>().sliderValue, 3); // its armour takes a fifth
		// The drag pans the map so that the turret and its bar come into view.
		Host.Drag(new Vector2(200, 600), new Vector2(800, 600)); // the map panned to the turret
		Host.Run(0.1f);
		SeenOver(towerBar, turret.transform);
		Assert.Empty(Host.errors);
	}

	// The bar in the view of the camera that draws its layer, over its owner there.
	static void SeenOver(UIHealthBar bar, Transform owner)
	{
		// Drawing returns the camera for the bar's layer. The bar must be inside the viewport and
		// in front of the camera, level with its owner's x to one decimal, and higher than the
		// owner.
		Camera camera = Drawing(bar.gameObject);
		Vector3 seen = camera.WorldToViewportPoint(bar.transform.position), under = camera.WorldToViewportPoint(owner.position);
		Assert.True(seen.x > 0 && seen.x < 1 && seen.y > 0 && seen.y < 1 && seen.z > 0, "the bar at " + seen);
		Assert.Equal(under.x, seen.x, 1);
		Assert.True(seen.y > under.y);
	}

	// The rules, out of a level (a new world with its audio manager): units built as their prefabs are.
	static Damageable Unit(float health, ArmyType army, params DamageDefense[] defenses)
	{
		// The Damageable sits on a child, so transform.parent reaches the root's Weapon, which
		// strikes 10 of the unit's own army at rate 1.
		GameObject root = new GameObject("unit");
		root.AddComponent<SteeringAgent>().maxSpeed = 4;
		Weapon weapon = root.AddComponent<Weapon>();
		weapon.rate = 1; weapon.audioWeapon = new AudioClip[0];
		weapon.damages = new Damage[] { Dmg(10, army) };
		GameObject body = new GameObject("body");
		body.transform.parent = root.transform;
		Damageable d = body.AddComponent<Damageable>();
		// Each health field starts at the given value, so healing caps there.
		d.health = d.mInitialHealth = health;
		d.initialHealth = health;
		d.entityArmy = army;
		d.damageDefenses = defenses;
		return d;
	}

	static T Defense<T>(DamageType type, float percentage) where T : DamageDefense
	{
		T defense = new GameObject("defense").AddComponent<T>();
		// The percentage is a whole number: 40 means 40 percent.
		defense.defenseType = type; defense.defensePercentage = percentage;
		return defense;
	}

	static float Hit(Damageable target, params Damage[] damages)
	{
		float before = target.health;
		target.ReceiveDamage(damages);
		// Returns the health lost, which is negative when the damage heals.
		return before - target.health;
	}

	[Fact]
	public void DamageTypesMeetTheirDefensesTheSameArmyIsSparedUnlessFriendlyFireAndDeathComesAtZero()
	{
		NewWorld();
		AddAudioManager();
		Damageable tower = Unit(1000, ArmyType.Wizard, Defense<DamageDefense>(DamageType.Normal, 40), Defense<DamageDefense>(DamageType.Everything, 10));
		Assert.Equal(25f, Hit(tower, Dmg(50)));                             // 50 - 40% - 10%
		// Magic meets only the 10% Everything defence, giving 45. The two blows together add up to
		// 25 + 45.
		Assert.Equal(45f, Hit(tower, Dmg(50, ArmyType.BadBoys, DamageType.Magic)));
		Assert.Equal(70f, Hit(tower, Dmg(50), Dmg(50, ArmyType.BadBoys, DamageType.Magic)));
		// A blow from the same army removes nothing until friendlyFire is set.
		Assert.Equal(0f, Hit(tower, Dmg(50, ArmyType.Wizard)));
		tower.friendlyFire = true;
		Assert.Equal(25f, Hit(tower, Dmg(50, ArmyType.Wizard)));
		DefenseDownDamage down = new GameObject("down").AddComponent<DefenseDownDamage>();
		down.amount = 10; down.armyType = ArmyType.BadBoys; down.percentageDown = 10;
		Assert.Equal(7f, Hit(tower, down));                                 // the defenses drop to 30% and 0% first
		// The lowered defences stay: 50 less 30% is 35.
		Assert.Equal(35f, Hit(tower, Dmg(50)));

		Damageable wall = Unit(1000, ArmyType.Wizard, Defense<DamageDefenseDetonatable>(DamageType.Normal, 0));
		// The detonatable defence takes explosive demolition six times over, 10 to 60, and plain
		// demolition at face value.
		Assert.Equal(60f, Hit(wall, Dmg(10, ArmyType.BadBoys, DamageType.Demolition, DamageSubType.Explosive)));
		Assert.Equal(10f, Hit(wall, Dmg(10, ArmyType.BadBoys, DamageType.Demolition)));
		HealthDamage heal = new GameObject("heal").AddComponent<HealthDamage>();
		heal.amount = 50;
		// The wall has lost 70, so a 50-point heal applies in full and the next restores only the
		// last 20.
		Assert.Equal(-50f, Hit(wall, heal));
		Assert.Equal(-20f, Hit(wall, heal));                                // up to its full health only

		Damageable barrel = Unit(100, ArmyType.Wizard);
		barrel.damageDefenses = new DamageDefense[] { barrel.gameObject.AddComponent<FlammableDefense>() };
		List<Damageable> dead = new List<Damageable>();
		barrel.listeners += dead.Add;
		// FlammableDefense lets a single point of fire kill the barrel.
		Hit(barrel, Dmg(1, ArmyType.BadBoys, DamageType.Elemental, DamageSubType.Fire));
		Assert.True(barrel.isDead);
		Damageable troop = Unit(100, ArmyType.BadBoys);
		troop.listeners += dead.Add;
		// Two blows of 80 take only the 100 the troop has. Once it is dead, blows take nothing
		// more, and the listeners hear each death once, in order.
		Assert.Equal(100f, Hit(troop, Dmg(80, ArmyType.Wizard), Dmg(80, ArmyType.Wizard)));
		Assert.True(troop.isDead);
		Assert.Equal(0f, Hit(troop, Dmg(80, ArmyType.Wizard)));
		Assert.Equal(new List<Damageable> { barrel, troop }, dead);
		Host.Run(0.1f);
		// Destroy runs at the end of the frame, and Unity's == then reports the destroyed object
		// as null.
		Assert.True(troop == null); // destroyed at the end of the frame
	}

	[Fact]
	public void TargetsArePriorityFirstThenTheSelectorsChoice()
	{
		NewWorld();
		AddAudioManager();
		Damageable a = Unit(100, ArmyType.BadBoys), b = Unit(40, ArmyType.BadBoys), c = Unit(70, ArmyType.BadBoys);
		List<Damageable> all = new List<Damageable> { a, b, c };
		GameObject go = new GameObject("selectors");
		TargetSelector first = go.AddComponent<TargetSelector>();
		HealthiestTargetSelector healthiest = go.AddComponent<HealthiestTargetSelector>();
		// a, b and c hold 100, 40 and 70. The plain selector returns the first in the list, and
		// null for an empty list. The healthiest selector takes a, or with helthiest off it takes
		// b, the least healthy, then c once b is dead.
		Assert.Equal(a, first.SelectBestTarget(all));
		Assert.Null(first.SelectBestTarget(new List<Damageable>()));
		Assert.Equal(a, healthiest.SelectBestTarget(all));
		healthiest.helthiest = false;
		Assert.Equal(b, healthiest.SelectBestTarget(all));
		b.ForceDead();
		Assert.Equal(c, healthiest.SelectBestTarget(all));
		Assert.Contains(go.AddComponent<RandomTargetSelector>().SelectBestTarget(all), all);
		// A priority target wins over both rules.
		c.isPriorityTarget = true;
		Assert.Equal(c, first.SelectBestTarget(all));
		Assert.Equal(c, healthiest.SelectBestTarget(all));
	}

	[Fact]
	public void ForceByNumberAddsDamagePerTroopOfItsTypeAlive()
	{
		NewWorld();
		AddAudioManager();
		List<Weapon> weapons = new List<Weapon>();
		for (int i = 0; i < 3; i++)
		{
			Weapon weapon = Unit(100, ArmyType.BadBoys).transform.parent.GetComponent<Weapon>();
			// ForceByNumber is added while the object is inactive and set up before activation, so
			// its enable code runs with the troop type and bonus already set.
			weapon.gameObject.SetActive(false);
			ForceByNumber force = weapon.gameObject.AddComponent<ForceByNumber>();
			force.mTroopType = TypeTroop.Spectre; force.damageIncreasePerUnit = 2;
			weapon.gameObject.SetActive(true);
			weapons.Add(weapon);
		}
		// While all three weapons are active, each gets a second damage entry with the same bonus.
		// Each weapon taken out lowers the others' bonus by 2.
		float bonus = weapons[0].damages[1].amount;
		foreach (Weapon w in weapons) Assert.Equal(2, w.damages.Length);
		foreach (Weapon w in weapons) Assert.Equal(bonus, w.damages[1].amount);
		weapons[2].gameObject.SetActive(false);
		Assert.Equal(bonus - 2, weapons[0].damages[1].amount);
		Assert.Equal(bonus - 2, weapons[1].damages[1].amount);
		// Destroy takes effect at the end of the frame, hence the run before the checks. The
		// weapon then loses its extra entry.
		Object.Destroy(weapons[1].GetComponent<ForceByNumber>());
		Host.Run(0.05f);
		Assert.Single(weapons[1].damages);
		Assert.Equal(bonus - 4, weapons[0].damages[1].amount);
		weapons[0].gameObject.SetActive(false); // pooled and back while another is pooled: it counts itself alone
		weapons[0].gameObject.SetActive(true);
		// Reactivated while weapons[2] is inactive and weapons[1] is stripped, weapons[0] is alone
		// and keeps bonus - 4.
		Assert.Equal(bonus - 4, weapons[0].damages[1].amount);
	}

	[Fact]
	public void AcidBurnsForItsTimeTheIceTurretSlowsForIceDamagesTimeACometBurnsForItsTimeThenTheyAreUndone()
	{
		NewWorld();
		AddAudioManager();
		Damageable troop = Unit(100, ArmyType.BadBoys);
		AcidShotDamage acid = new GameObject("acid").AddComponent<AcidShotDamage>();
		acid.amount = 2; acid.time = 3; acid.rate = 0.5f; acid.armyType = ArmyType.Wizard;
		// The first blow takes 2 at once. Then 2 every half second for 3 s adds about 12 more.
		Assert.Equal(2f, Hit(troop, acid));
		Host.Run(3.2f);
		Assert.InRange(100 - troop.health, 13f, 16f); // the blow, then 2 each half second for 3 s
		Assert.Null(troop.GetComponent<DamageForTime>());
		float health = troop.health;
		Host.Run(1f);
		// Once the DamageForTime is removed, no more health is lost.
		Assert.Equal(health, troop.health);

		Play("Level02");
		Troop slowed = Warrior(-80, -9, -80, -9);
		float speed = slowed.movementAgent.maxSpeed;
		Host.Run(0.5f); // a shard bursts on it: slowed to 60% for 3 s (IceDamage's values)
		Assert.True(Find("IceBurst").GetComponent<ParticleSystem>().isPlaying);
		// Speed drops to 60%, and the weapon rate goes from 1 to 1/0.6, about 1.67.
		Assert.Equal(0.6f * speed, slowed.movementAgent.maxSpeed, 3);
		Assert.Equal(1 / 0.6f, slowed.weapon.rate, 3);
		Get<Damageable>("IceTurret").ForceDead();
		// With the turret dead, speed and rate are restored 3 s later.
		Host.Run(3f);
		Assert.Equal(speed, slowed.movementAgent.maxSpeed, 3);
		Assert.Equal(1f, slowed.weapon.rate, 3);

		Play("Level03");
		Troop burnt = Warrior(-30, -30, -30, -30); // out of the wizard's reach but for its comets
		Host.Run(3f);
		// The comet takes 25 within 3 s, then its burn takes 15 more, after which the
		// TimeDamageSpell is removed.
		Assert.Equal(75f, Health(burnt));
		Host.Run(3.5f); // then 5 each second for 3.5 s
		Assert.Equal(60f, Health(burnt));
		Assert.Null(burnt.damageable.GetComponent<TimeDamageSpell>());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheBoostSpellMakesTheTroopsInItsSphereStrikeHarderAndTakeLessForItsTimeAndAreaDamageStrikesOnceOrForItsDuration()
	{
		Play("Level02");
		Troop boosted = Warrior(15, -10, 15, -10);
		ResourceManager resources = Energy(100);
		Tap("BoostButton");
		TapAt(new Vector3(15, 0, -10));
		// The boost costs 50 energy. For 10 s it lifts the weapon's 50 damage by half, to 75, and
		// halves incoming blows, 20 to 10.
		Assert.Equal(50f, resources.energy, 0);
		Assert.Equal(75f, boosted.weapon.damages[0].amount);
		Assert.Equal(10f, Hit(boosted.damageable, Dmg(20, ArmyType.Wizard)));
		Host.Run(10f);
		Assert.Equal(50f, boosted.weapon.damages[0].amount);
		Assert.Equal(20f, Hit(boosted.damageable, Dmg(20, ArmyType.Wizard)));
		Assert.Empty(Host.errors);

		NewWorld();
		AddAudioManager();
		foreach ((bool oneShot, float duration) in new[] { (true, 1.2f), (false, 1.2f), (false, -1f) }) // a negative duration: no end
		{
			Damageable target = Unit(100, ArmyType.BadBoys);
			target.gameObject.AddComponent<SphereCollider>();
			GameObject zone = new GameObject("zone");
			// The zone is built inactive so that each of its components is set up before any of
			// them starts.
			zone.SetActive(false);
			Damage hit = zone.AddComponent<Damage>();
			hit.amount = 10; hit.armyType = ArmyType.Wizard;
			AreaWeapon weapon = zone.AddComponent<AreaWeapon>();
			weapon.rate = 0.5f; weapon.audioWeapon = new AudioClip[0]; weapon.damages = new Damage[] { hit };
			// The target's SphereCollider gives this trigger something to overlap.
			zone.AddComponent<SphereCollider>().isTrigger = true;
			weapon.rangeDetector = zone.AddComponent<AreaRangeDetector>();
			AreaDamageSpell spell = zone.AddComponent<AreaDamageSpell>();
			spell.weapon = weapon; spell.duration = duration; spell.oneShot = oneShot;
			zone.SetActive(true);
			Host.Run(1.5f);
			// At rate 0.5 over 1.5 s, a lasting zone strikes three times for 30, and a one-shot
			// zone once for 10. A positive duration of 1.2 s ends the zone before the checks,
			// while -1 keeps it.
			Assert.Equal(oneShot ? 10f : 30f, 100 - target.health);
			Assert.Equal(duration > 0, zone == null);
		}
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ADoorOpensForGoodWhenLockPickedOrBroken()
	{
		Play("Level03");
		Door door = Get<Door>("Door");
		LockPickWeapon picks = new GameObject("thief").AddComponent<LockPickWeapon>();
		picks.rate = 0.5f; picks.audioWeapon = new AudioClip[0]; picks.damages = new Damage[] { Dmg(20) };
		// The first pick at rate 0.5 leaves the door shut. The second, 0.6 s later, opens it and
		// kills both its Damageables.
		picks.Attack(door.damageable);
		Assert.False(door.leftDoorAnimation.isPlaying);
		Host.Run(0.6f);
		picks.Attack(door.damageable);
		Assert.True(door.opennessDamageable.isDead && door.damageable.isDead);
		Assert.True(door.leftDoorAnimation.isPlaying && door.rightDoorAnimation.isPlaying);
		Assert.NotNull(Find("HiddenSlot"));

		Play("Level03");
		door = Get<Door>("Door");
		door.damageable.health = 90;
		Warrior(40, -27, 40, -27); // two blows of 50 break it
		// Runs at most 200 steps of 0.02 s, 4 s. Breaking the door also kills its openness, and
		// the door object stays while its movement collider goes.
		for (int i = 0; i < 200 && !door.damageable.isDead; i++) Host.Step(0.02f);
		Assert.True(door.opennessDamageable.isDead);
		Host.Run(0.1f);
		Assert.True(door.movementCollider == null);
		Assert.NotNull(Find("Door"));
		Assert.Empty(Host.errors);
	}
}

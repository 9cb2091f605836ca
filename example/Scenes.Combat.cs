/*
 * Builds the combat objects in two stages. CombatPrefabs fills the static prefab fields once, and
 * Combat then places per-level content that reads those fields: the comet's FireBall, the wreck,
 * and the spell spheres. The game's behaviours are put together from a few small builders. Enemy
 * adds health, Range adds a trigger sphere, AreaWeapon and Ranged add weapons, and Dmg, Template
 * and SpellDmg add damage components. Many later steps read values that earlier builders set, such
 * as a turret's range radius or its weapon's type. The troop AI is a state machine made of child
 * objects that ActionTriggerers switch on and off.
 */
using System.Collections.Generic;
using UnityEngine;

// Combat content: the troops' AI on the warrior prefabs, health bars, and after the tutorial: in Level02
// the turrets, the spells' buttons and the traps; in Level03 the wizard, the doors, the bridge and the goblin slaves.
// Objects, inspector values and wiring only; the game's classes do the rest.
public static partial class Scenes
{
	// Unity's "Ignore Raycast" layer holds the range triggers (untouchable), enemies are on the economy's EnemyLayer,
	// projectiles have their own layer. The project's collision matrix keeps projectiles off triggers and other
	// projectiles, and range triggers off each other.
	public const int DetectorLayer = 2, ProjectileLayer = 9;
	/// <summary>
	/// Filled by CombatPrefabs and only read afterwards. Towers uses comet, turretWreck and
	/// fireExplosion, Spells uses meteor, healSphere and boostSphere, and Ranged takes the
	/// projectiles, so Combat must run after CombatPrefabs.
	/// </summary>
	public static GameObject arrow, bolt, multiarrow, meteor, comet, healSphere, turretWreck, fireExplosion;
	public static GameObject iceShard, boostSphere;

	/// <summary>
	/// Builds every shared combat prefab once. Nothing here depends on a level, so the static
	/// fields are ready before any level's Combat runs.
	/// </summary>
	static void CombatPrefabs()
	{
		// Physics.IgnoreLayerCollision sets the three layer exclusions described above at runtime,
		// so they hold whatever the project settings say.
		Physics.IgnoreLayerCollision(ProjectileLayer, DetectorLayer);
		Physics.IgnoreLayerCollision(ProjectileLayer, ProjectileLayer);
		Physics.IgnoreLayerCollision(DetectorLayer, DetectorLayer);
		// Rewires the existing warrior prefabs, which must already carry a Troop with a movement
		// agent, a damageable, an attacker and an ActionTriggerer child.
		TroopAI(troopWarrior);
		TroopAI(troopVeteran);
		arrow = Projectile("Arrow");
		bolt = Projectile("Bolt");
		// A parent carrying Multiarrow with three child arrows; the volley moves and is destroyed
		// through the list it keeps.
		multiarrow = Host.CreatePrefab("Multiarrow");
		multiarrow.layer = ProjectileLayer;
		Multiarrow volley = multiarrow.AddComponent<Multiarrow>();
		volley.armyType = ArmyType.Wizard;
		// i runs -1, 0, 1, so the arrows sit at x offsets -0.5, 0 and 0.5, spread side by side.
		for (int i = -1; i <= 1; i++)
		{
			GameObject one = Obj("Arrow" + i, multiarrow, 0.5f * i, 0);
			one.AddComponent<SphereCollider>().isTrigger = true;
			ParabolicProjectile p = one.AddComponent<ParabolicProjectile>();
			// seekFactor 0 on each arrow and on the volley, with 5 seconds before destruction.
			p.armyType = ArmyType.Wizard; p.seekFactor = 0; p.timeToDestroy = 5;
			volley.arrows.Add(p);
		}
		volley.seekFactor = 0; volley.timeToDestroy = 5;
		// The player's fireball (Spells hands it to the fireball button) deals 60 fire. The
		// comet's own blast deals 0; the wizard's comet weapon carries its 25 fire and the burn.
		meteor = Meteor("FireBallSpell", ArmyType.BadBoys, 60);
		comet = Meteor("Comet", ArmyType.Wizard, 0);
		turretWreck = Host.CreatePrefab("TurretWreck");
		turretWreck.AddComponent<MeshRenderer>();

		// The heal sphere sits on the detector layer like the range triggers, so projectiles pass
		// through it.
		healSphere = Host.CreatePrefab("HealthSphere");
		healSphere.layer = DetectorLayer;
		AreaDamageSpell heal = healSphere.AddComponent<AreaDamageSpell>();
		HealthDamage cure = healSphere.AddComponent<HealthDamage>();
		cure.amount = 40; cure.armyType = ArmyType.Wizard;
		// The cure is handed out by an area weapon of radius 3 and rate 1. mRange is set to the
		// same 3 so both measures agree.
		heal.weapon = AreaWeapon(healSphere, 3, ArmyType.Wizard, 1, cure);
		heal.mRange = 3;
		boostSphere = BoostSphere();
		iceShard = Projectile("IceShard");
		IceShard shard = iceShard.AddComponent<IceShard>();
		// The burst particle system is a child of the shard prefab, so each spawned shard carries
		// its own; startLifetime is the legacy ParticleSystem property.
		shard.explosionParticleSystem = Obj("IceBurst", iceShard, 0, 0).AddComponent<ParticleSystem>();
		shard.explosionParticleSystem.startLifetime = 1;
		Skill<HealSpellUpdater>(healSphere, "HealSpell");

		fireExplosion = Host.CreatePrefab("TrapFireExplosion");
		fireExplosion.layer = DetectorLayer;
		fireExplosion.AddComponent<SphereCollider>().isTrigger = true;
		// The explosion prefab is a radius-2 trigger that Traps spawns from the hut and
		// InstantiateWeapon spawns from the fire geyser.
		fireExplosion.GetComponent<SphereCollider>().radius = 2;
		TrapFireExplosion burn = fireExplosion.AddComponent<TrapFireExplosion>();
		// Only one fire Damage of 4, set by the values on the next line.
		burn.damage = new Damage[] { Dmg(fireExplosion, 4, ArmyType.Wizard, DamageType.Elemental, DamageSubType.Fire) };
		burn.duration = 3; burn.rateDamage = 0.5f; burn.timeExplosion = 2;
	}

	// The troop's AI as its prefab wires it: states are children of "AI" that ActionTriggerers switch on and off.
	// Walk: on a target, join the target's attacking group and go to it. Fight: strike at the weapon's rate; close in,
	// step back, orbit round (beside the group's other troops), close in again; no target: leave the group, walk on. Its torch
	// is heard while it has a target.
	static void TroopAI(GameObject go)
	{
		Troop troop = go.GetComponent<Troop>();
		// The steering algorithm must be read before DestroyImmediate removes the old agent;
		// afterwards troop.movementAgent no longer gives it.
		ISteeringAlgorithm seekPath = troop.movementAgent.steeringAlgorithm;
		Object.DestroyImmediate(troop.movementAgent);
		troop.movementAgent = go.AddComponent<SteeringAgent>();
		troop.movementAgent.steeringAlgorithm = seekPath;
		// Unity sends trigger events only when one of the two colliders has a Rigidbody. The
		// kinematic body lets the troop's detectors fire without physics moving the troop.
		go.AddComponent<Rigidbody>().isKinematic = true;
		SteeringOrbit orbit = go.AddComponent<SteeringOrbit>();
		SteeringFlee flee = go.AddComponent<SteeringFlee>();
		go.AddComponent<TroopLookAtDirection>().lookAtPosition = go.AddComponent<LookAtPosition>();
		// Death is handled by the ActionTriggererOnDeath wired at the end, whose chain ends in
		// ActionDestroyTroop after leaving the group and stopping the attack.
		troop.damageable.destroyOnDeath = false;
		troop.attackRangeDetector.gameObject.layer = DetectorLayer;
		// A radius-1 trigger; the MovementTrigger on it is what orbit setup consults for nearby
		// troops.
		GameObject near = Obj("Near", go, 0, 0);
		near.layer = DetectorLayer;
		near.AddComponent<SphereCollider>().isTrigger = true;
		near.GetComponent<SphereCollider>().radius = 1;
		MovementTrigger neighbours = near.AddComponent<MovementTrigger>();
		HealthBar(go, troop.damageable, 1.5f);

		// The prefab's existing ActionTriggerer marks the AI object. This lookup must come before
		// the Trigger calls below, which add more ActionTriggerers to its children.
		GameObject ai = troop.GetComponentInChildren<ActionTriggerer>().gameObject;
		GameObject walk = Obj("Walk", ai, 0, 0), fight = Obj("Fight", ai, 0, 0);
		GameObject close = Obj("Close", fight, 0, 0), back = Obj("StepBack", fight, 0, 0), round = Obj("Orbit", fight, 0, 0);
		// Start state: Walk runs. Fight is off, and Close is the only child left active, so it
		// runs first whenever Fight comes on.
		fight.SetActive(false); back.SetActive(false); round.SetActive(false);
		// All three steering adapters live on the AI object; a state switches steering by running
		// one of them.
		IAction toPath = Steer(ai, seekPath), toFlee = Steer(ai, flee), toOrbit = Steer(ai, orbit);
		ActionGoToTarget goTo = ai.AddComponent<ActionGoToTarget>();
		goTo.troop = troop; goTo.useStraightPath = true;
		ActionAttachToAttackGroup join = ai.AddComponent<ActionAttachToAttackGroup>();
		join.troop = troop;
		ActionRemoveFromAttackGroup leave = ai.AddComponent<ActionRemoveFromAttackGroup>();
		leave.troop = troop;
		ActionSetupStepBack stepBack = ai.AddComponent<ActionSetupStepBack>();
		stepBack.troop = troop; stepBack.steeringFlee = flee;
		ActionSetupOrbiting setupOrbit = ai.AddComponent<ActionSetupOrbiting>();
		setupOrbit.troop = troop; setupOrbit.steeringSeek = orbit; setupOrbit.steeringOrbit = orbit; setupOrbit.movementTrigger = neighbours;
		ActionSelectOrbitDirection side = ai.AddComponent<ActionSelectOrbitDirection>();
		side.troop = troop; side.steeringOrbit = orbit;
		ActionUpdateOrbitDirection turn = round.AddComponent<ActionUpdateOrbitDirection>();
		turn.steeringOrbit = orbit;

		// Entering Fight also turns Close on and StepBack and Orbit off. The fight cycle therefore
		// always restarts at Close, even if the target was lost mid-orbit.
		Trigger(walk, HasTarget(walk, troop, true), Combined(walk, join, goTo, toPath, Activate(walk, fight, true), Activate(walk, close, true),
			Activate(walk, back, false), Activate(walk, round, false), Activate(walk, walk, false)));
		// HasTarget(..., false) fires on a null target. Fight's children keep their own active
		// flags, and Walk resets them on the next target.
		Trigger(fight, HasTarget(fight, troop, false), Combined(fight, leave, toPath, Activate(fight, walk, true), Activate(fight, fight, false)));
		// The cycle runs Close → StepBack → Orbit → Close, with waits of 1.5, 0.3 and 1 seconds,
		// 2.8 seconds a round. Each state turns on the next and then turns itself off.
		Trigger(close, Wait(close, 1.5f), Combined(close, stepBack, toFlee, Activate(close, back, true), Activate(close, close, false)));
		Trigger(back, Wait(back, 0.3f), Combined(back, setupOrbit, side, toOrbit, Activate(back, round, true), Activate(back, back, false)));
		Trigger(round, Wait(round, 1f), Combined(round, goTo, toPath, Activate(round, close, true), Activate(round, round, false)));
		// A second triggerer on Orbit with a zero wait, so the orbit direction is updated
		// alongside the 1-second switch back to Close.
		Trigger(round, Wait(round, 0f), turn);

		ActionStopAttack stop = ai.AddComponent<ActionStopAttack>();
		stop.attacker = troop.attacker;
		ActionTriggererOnDeath death = go.AddComponent<ActionTriggererOnDeath>();
		death.mDamageable = troop.damageable;
		// On death the troop leaves its group, stops attacking, resets to Walk with Fight off, and
		// is then destroyed.
		death.action = Combined(ai, leave, stop, toPath, Activate(ai, walk, true), Activate(ai, fight, false), ai.AddComponent<ActionDestroyTroop>());
		TorchSound(go);
	}

	// The goblin's torch, heard while the troop has a target.
	static void TorchSound(GameObject go)
	{
		GoblinTorchSound torch = go.AddComponent<GoblinTorchSound>();
		torch.attackRangeDetector = go.GetComponent<Troop>().attackRangeDetector;
		torch.audioSource = Obj("Torch", go, 0, 1).AddComponent<AudioSource>();
		// Per AudioClip.Create, 44100 samples at 44100 Hz on one channel is one second of mono
		// sound, looped.
		torch.audioSource.clip = AudioClip.Create("Torch", 44100, 1, 44100, false, false);
		torch.audioSource.loop = true;
	}

	/// <summary>
	/// Wraps a steering algorithm as an IAction, so a state's action chain can change how the troop
	/// moves.
	/// </summary>
	static ActionAdapterSteeringBehaviour Steer(GameObject go, ISteeringAlgorithm steering)
	{
		ActionAdapterSteeringBehaviour steer = go.AddComponent<ActionAdapterSteeringBehaviour>();
		steer.steeringAlgorithm = steering;
		return steer;
	}

	/// <summary>
	/// Adds one condition and action pair; several calls on the same object add separate
	/// triggerers.
	/// </summary>
	static void Trigger(GameObject go, ICondition condition, IAction action)
	{
		ActionTriggerer trigger = go.AddComponent<ActionTriggerer>();
		trigger.condition = condition;
		trigger.action = action;
	}

	static ICondition HasTarget(GameObject go, Troop troop, bool has)
	{
		ConditionAttackerHasTarget condition = go.AddComponent<ConditionAttackerHasTarget>();
		condition.attacker = troop.attacker;
		// has = true sets checkForNullTarget to false, so the condition wants a target; has =
		// false wants none.
		condition.checkForNullTarget = !has;
		return condition;
	}

	static ICondition Wait(GameObject go, float seconds)
	{
		ConditionWaitForSeconds condition = go.AddComponent<ConditionWaitForSeconds>();
		condition.secondsToWait = seconds;
		return condition;
	}

	/// <summary>
	/// Each call adds another Damage component to go, so several damages can share one object;
	/// defaults are Normal with no subtype.
	/// </summary>
	static Damage Dmg(GameObject go, float amount, ArmyType army, DamageType type = DamageType.Normal, DamageSubType sub = DamageSubType.None)
	{
		Damage damage = go.AddComponent<Damage>();
		damage.amount = amount; damage.armyType = army; damage.type = type; damage.subType = sub;
		return damage;
	}

	// A spell's template, kept on a prefab; a SpellDamage puts a copy of it on the unit it hits.
	static T Template<T>(string name, float timeOfEffect) where T : ISpell
	{
		// The spell component lives on its own object from Host.CreatePrefab, not on the caller's
		// object.
		T spell = Host.CreatePrefab(name).AddComponent<T>();
		spell.timeOfEffect = timeOfEffect;
		return spell;
	}

	/// <summary>
	/// Generic so subtypes such as IceDamage get the same army and template wiring.
	/// </summary>
	static T SpellDmg<T>(GameObject go, ArmyType army, ISpell spell) where T : SpellDamage
	{
		T damage = go.AddComponent<T>();
		damage.armyType = army; damage.spell = spell;
		return damage;
	}

	// The boost spell's sphere: the troops in it strike harder and take less damage for a while.
	static GameObject BoostSphere()
	{
		GameObject go = Host.CreatePrefab("BoostSphere");
		go.layer = DetectorLayer;
		AreaDamageSpell boost = go.AddComponent<AreaDamageSpell>();
		// Both boosts last 10 for timeOfEffect; the attack boost is given as 1.5 and the defence
		// boost as 50.
		AttackBoost attack = Template<AttackBoost>("AttackBoost", 10);
		attack.boostPercentage = 1.5f;
		DefenseBoost defense = Template<DefenseBoost>("DefenseBoost", 10);
		defense.defensePercentage = 50;
		// One area pass hands both templates to every troop in radius 3 at rate 1.
		boost.weapon = AreaWeapon(go, 3, ArmyType.Wizard, 1, SpellDmg<SpellDamage>(go, ArmyType.Wizard, attack), SpellDmg<SpellDamage>(go, ArmyType.Wizard, defense));
		boost.mRange = 3;
		return go;
	}

	// A trigger sphere on the detector layer with the AreaRangeDetector of the army that does not count.
	static AreaRangeDetector Range(GameObject parent, string name, float radius, ArmyType army)
	{
		// A null name puts the sphere and detector on parent itself. AreaWeapon relies on this,
		// while turrets and the beam get their own child.
		GameObject go = name == null ? parent : Obj(name, parent, 0, 0);
		go.layer = DetectorLayer;
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.radius = radius; sphere.isTrigger = true;
		AreaRangeDetector range = go.AddComponent<AreaRangeDetector>();
		range.armyType = army;
		return range;
	}

	static AreaWeapon AreaWeapon(GameObject go, float radius, ArmyType army, float rate, params Damage[] damages)
	{
		AreaWeapon weapon = go.AddComponent<AreaWeapon>();
		weapon.rangeDetector = Range(go, null, radius, army);
		// audioWeapon is set to an empty array, not left null.
		weapon.rate = rate; weapon.audioWeapon = new AudioClip[0];
		weapon.damages = damages;
		return weapon;
	}

	static GameObject Projectile(string name)
	{
		GameObject go = Host.CreatePrefab(name);
		go.layer = ProjectileLayer;
		// A 0.3-radius trigger on the projectile layer, so shots ignore range spheres and each
		// other.
		go.AddComponent<SphereCollider>().radius = 0.3f;
		go.GetComponent<SphereCollider>().isTrigger = true;
		ParabolicProjectile p = go.AddComponent<ParabolicProjectile>();
		p.armyType = ArmyType.Wizard; p.timeToDestroy = 5;
		return go;
	}

	// A meteor that falls on its point and explodes: area damage, shake, scorch, sound, particles.
	static GameObject Meteor(string name, ArmyType army, float damage)
	{
		GameObject go = Host.CreatePrefab(name);
		GameObject blast = Obj("Explosion", go, 0, 0);
		go.layer = ProjectileLayer;
		go.AddComponent<SphereCollider>().isTrigger = true;
		FireBallSpell spell = go.AddComponent<FireBallSpell>();
		// Falls from height 10 at speed 20 with a camera shake of 0.1.
		spell.speed = 20; spell.initialHeight = 10; spell.shakeIntensity = 0.1f;
		spell.meteorSound = AudioClip.Create("Meteor", 44100, 1, 44100, false, false);
		FireBall ball = spell.fireBall = blast.AddComponent<FireBall>();
		// The blast on the "Explosion" child hits radius 3 at rate 5 with the given fire amount;
		// army and amount are the only differences between meteor and comet.
		ball.areaWeapon = AreaWeapon(blast, 3, army, 5, Dmg(blast, damage, army, DamageType.Elemental, DamageSubType.Fire));
		ball.scaleTween = blast.AddComponent<TweenScale>();
		// The blast scales from 1 to 2 over one second.
		ball.scaleTween.from = Vector3.one; ball.scaleTween.to = Vector3.one * 2; ball.scaleTween.duration = 1;
		ball.particleSystems = new ParticleSystem[] { Obj("Flames", blast, 0, 0).AddComponent<ParticleSystem>() };
		ball.explosionSound = AudioClip.Create("Explosion", 44100, 1, 44100, false, false);
		ball.splatTexture = new Texture2D(8, 8);
		return go;
	}

	// A health bar above the unit, drawn by Camera2DWorld: hidden until hurt, its sprite shifting from green to red.
	static void HealthBar(GameObject unit, Damageable damageable, float height)
	{
		GameObject go = Obj("HealthBar", unit, 0, height);
		// The bar takes ShortcutLayer rather than the unit's layer, so it stays apart from
		// enemy-layer clicks and the detector layer.
		go.layer = ShortcutLayer;
		go.AddComponent<UISlider>();
		UIHealthBar bar = go.AddComponent<UIHealthBar>();
		bar.damageable = damageable; bar.activateOnlyOnChange = true;
		UIShiftColorWithHealth shift = go.AddComponent<UIShiftColorWithHealth>();
		shift.damageable = damageable; shift.fromColor = Color.green; shift.toColor = Color.red;
		shift.spriteToChange = Obj("Fill", go, 0, 0).AddComponent<UISprite>();
	}

	// An enemy object the troops attack: collider, health, Enemy and a touch receiver.
	static Damageable Enemy(GameObject parent, string name, float x, float z, float health, Vector3 size)
	{
		GameObject go = Obj(name, parent, x, z, true);
		// EnemyLayer is what the slow spell's mask at Spells selects; the ClickReceiver makes the
		// object touchable.
		go.layer = EnemyLayer;
		go.AddComponent<BoxCollider>().size = size;
		go.AddComponent<ClickReceiver>();
		Damageable damageable = go.AddComponent<Damageable>();
		damageable.mInitialHealth = health;
		// entityArmy is Wizard for every enemy built here, the same army the turrets' detectors
		// and damages carry.
		damageable.entityArmy = ArmyType.Wizard;
		go.AddComponent<Enemy>().damageable = damageable;
		return damageable;
	}

	// The top-level object of that name in the scene being built, or null.
	static GameObject RootNamed(string name)
	{
		// List.Find returns the first name match in roots' order, so a duplicate name is never
		// reached.
		return roots.Find(go => go.name == name);
	}

	// The hook of Level(id): the tower's health bar everywhere, the combat content after the tutorial.
	static void Combat(int id, GameObject world, GameObject hud, GameObject tower)
	{
		HealthBar(tower, tower.GetComponent<Damageable>(), 2);
		// Level 0 (the tutorial) gets only the health bar and one archer turret, and returns
		// before the terrain is made.
		if (id == 0)
		{
			ArcherTurret(world, 30, -6); // by the path, near the tower
			return;
		}

		GameObject combat = Obj("Combat", world, 0, 0);
		// A terrain's position is its corner, so x and z at -100 with a 200 size spans -100 to 100
		// on both axes around the origin.
		GameObject ground = Obj("Terrain", combat, -100, -100, true);
		ground.AddComponent<Terrain>().terrainData = new TerrainData { size = new Vector3(200, 50, 200) };
		TerrainSplatter splatter = ground.AddComponent<TerrainSplatter>();
		splatter.terrainMaterial = new Material(Shader.Find("Diffuse"));
		splatter.terrainShader = Shader.Find("Terrain/Splat");
		splatter.splatTexture = new Texture2D(8, 8);
		Tower crumble = tower.AddComponent<Tower>();
		crumble.damageable = tower.GetComponent<Damageable>();
		crumble.crumbleClip = AudioClip.Create("Crumble", 44100, 1, 44100, false, false);
		// When the tower dies it is replaced by the same wreck prefab the turrets leave.
		crumble.damageable.entityToReplaceOnDeath = turretWreck;

		// id 1 builds Level02's content; every other non-zero id builds Level03's.
		if (id == 1)
		{
			Towers(combat);
			Spells(hud);
			// The fire trap's path node is placed under this "Graph" root.
			Traps(combat, RootNamed("Graph"));
		}
		else
		{
			Wizard(combat);
			Doors(combat, hud);
			Goblins(combat, hud);
		}
	}

	// A practice barricade with hit feedback; the turrets of every kind (one spawns fire); a barrel that explodes when burnt
	// and a palisade its blast tears down.
	static void Towers(GameObject combat)
	{
		// 2000 health makes the barricade a long-lived target for practice hits.
		Damageable barricade = Enemy(combat, "Barricade", 30, -20, 2000, new Vector3(2, 2, 2));
		barricade.audioDead = AudioClip.Create("Crash", 44100, 1, 44100, false, false);
		GameObject mesh = Obj("Mesh", barricade.gameObject, 0, 0);
		mesh.AddComponent<MeshRenderer>();
		BuryOnHit bury = mesh.AddComponent<BuryOnHit>();
		bury.damageable = barricade;
		SpreadDustOnHit dust = barricade.gameObject.AddComponent<SpreadDustOnHit>();
		dust.dustParticles = Obj("Dust", barricade.gameObject, 0, 0).AddComponent<ParticleSystem>();
		DamageableSoundPlayer sounds = barricade.gameObject.AddComponent<DamageableSoundPlayer>();
		// Per AudioClip.Create, 88200 samples at 44100 Hz is a two-second hit sound.
		sounds.hitAudioSources = new AudioClip[] { AudioClip.Create("Hit", 88200, 1, 44100, false, false) };
		barricade.gameObject.AddComponent<SplatTerrainOnDeath>().splatTexture = new Texture2D(4, 4);
		barricade.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		barricade.gameObject.AddComponent<SpinOnHit>();

		ArcherTurret(combat, -30, 0);

		// The bolt thrower and the multiarrow turret both aim with range 8 but choose targets
		// differently: TargetSelector here, RandomTargetSelector there.
		Turret bolts = Turret<TargetSelector>(combat, "BoltThrower", -60, 0, 8);
		BoltThrowerWeapon thrower = Ranged<BoltThrowerWeapon>(bolts, bolt);
		thrower.lookAtPosition = thrower.gameObject.AddComponent<LookAtPosition>();
		thrower.boltObject = Obj("LoadedBolt", thrower.gameObject, 0, 0);
		thrower.boltSpring = thrower.boltObject.AddComponent<SpringPosition>();
		// The loaded bolt's spring starts disabled.
		thrower.boltSpring.enabled = false;

		Turret volley = Turret<RandomTargetSelector>(combat, "MultiarrowTurret", -60, -30, 8);
		MultiarrowWeapon multi = Ranged<MultiarrowWeapon>(volley, multiarrow);
		multi.lookAtPosition = multi.gameObject.AddComponent<LookAtPosition>();
		multi.baseGear = Obj("BaseGear", multi.gameObject, 0, 0);
		multi.secondaryGear = Obj("SecondaryGear", multi.gameObject, 0, 0);
		multi.arrowsParent = Obj("Arrows", multi.gameObject, 0, 0);
		multi.arrowsSpring = multi.arrowsParent.AddComponent<SpringPosition>();
		multi.arrowsSpring.enabled = false;

		Turret flames = Turret<RandomTargetSelector>(combat, "FlameTurret", -30, -30, 4);
		GameObject nozzle = flames.rangeDetector.gameObject;
		// The flame weapon sits on the turret's "Range" child, the object holding its radius-4
		// sphere. It is added directly, not through the AreaWeapon builder.
		flames.attacker.weapon = nozzle.AddComponent<AreaWeapon>();
		flames.attacker.weapon.rate = 0.5f; flames.attacker.weapon.audioWeapon = new AudioClip[0];
		flames.attacker.weapon.damages = new Damage[] { Dmg(nozzle, 6, ArmyType.Wizard, DamageType.Elemental, DamageSubType.Fire) };
		// FlameTurretParts casts the weapon back to AreaWeapon, so this assignment must come
		// first.
		FlameTurretParts(flames);

		Turret geyser = Turret<TargetSelector>(combat, "FireGeyser", -45, -10, 3);
		InstantiateWeapon spawner = geyser.gameObject.AddComponent<InstantiateWeapon>();
		// The geyser spawns fireExplosion every 3 when a target is within its radius-3 range.
		spawner.objectPrefab = fireExplosion; spawner.rate = 3; spawner.audioWeapon = new AudioClip[0];
		geyser.attacker.weapon = spawner;

		Damageable barrel = Enemy(combat, "Barrel", -45, 20, 50, Vector3.one);
		FlammableDefense flammable = barrel.gameObject.AddComponent<FlammableDefense>();
		// The flammable defence is the barrel's only defence, and the barrel's explosion goes
		// through it.
		barrel.damageDefenses = new DamageDefense[] { flammable };
		ExplosiveWeapon blast = flammable.explosiveWeapon = barrel.gameObject.AddComponent<ExplosiveWeapon>();
		blast.audioWeapon = new AudioClip[0];
		// Reuses the comet's FireBall as the explosion visual, so CombatPrefabs must have built
		// comet first.
		blast.explosionPrefab = comet.GetComponent<FireBallSpell>().fireBall;
		GameObject blastRange = Obj("Blast", barrel.gameObject, 0, 0);
		// The blast has radius 5 and deals 30 explosive demolition damage. The next two lines keep
		// it off the barrel itself and let it hit any army.
		blast.weaponToDealDamage = AreaWeapon(blastRange, 5, ArmyType.Wizard, 1, Dmg(blastRange, 30, ArmyType.Wizard, DamageType.Demolition, DamageSubType.Explosive));
		((AreaWeapon)blast.weaponToDealDamage).rangeDetector.ignoreTarget = barrel;
		((AreaWeapon)blast.weaponToDealDamage).rangeDetector.allowFriendlyFire = true;

		// a palisade within the barrel's blast, which spares no army; detonation multiplies it
		Damageable palisade = Enemy(combat, "Palisade", -45, 15.5f, 150, new Vector3(4, 2, 1));
		// The palisade sits 4.5 from the barrel's centre (z 15.5 against 20), inside the blast's
		// radius of 5.
		palisade.friendlyFire = true;
		palisade.damageDefenses = new DamageDefense[] { palisade.gameObject.AddComponent<DamageDefenseDetonatable>() };
		// Placed last among the turrets but independent of them.
		IceTurret(combat);
	}

	// The flame turret's head turns to its target, its gear with it; its flames shrink and its roar stops while
	// nothing is in range.
	static void FlameTurretParts(Turret flames)
	{
		GameObject head = Obj("Head", flames.gameObject, 0, 3);
		FireTurretMovement turn = head.AddComponent<FireTurretMovement>();
		// The head sits at height 3 and the gear at height 2.
		turn.turret = flames; turn.body = head; turn.gear = Obj("Gear", flames.gameObject, 0, 2);
		FireTurretWeaponAnimation blaze = head.AddComponent<FireTurretWeaponAnimation>();
		// The cast holds only while Towers has given the flame turret an AreaWeapon before this
		// call.
		blaze.weapon = (AreaWeapon)flames.attacker.weapon; blaze.modifier = 0.2f;
		blaze.particleSystems = new ParticleSystem[] { Obj("FlameJet", head, 0, 0).AddComponent<ParticleSystem>() };
		FireTurretWeaponSound roar = head.AddComponent<FireTurretWeaponSound>();
		roar.areaRangeDetector = flames.rangeDetector;
		roar.audioSource = head.AddComponent<AudioSource>();
		roar.audioSource.clip = AudioClip.Create("Roar", 44100, 1, 44100, false, false);
		roar.audioSource.loop = true;
	}

	// An ice turret: its shards slow the troops they hit down for IceDamage's time, by its share.
	static void IceTurret(GameObject combat)
	{
		// Ranged first fits a 10-point arrow damage; the next lines replace the weapon's array.
		RangedParabolicWeapon bow = Ranged<RangedParabolicWeapon>(Turret<TargetSelector>(combat, "IceTurret", -80, -15, 8), iceShard);
		// The slow template lasts 30, while the damage itself asks for a 0.6 slow over 3.
		IceDamage frost = SpellDmg<IceDamage>(bow.gameObject, ArmyType.Wizard, Template<SlowDown>("IceSpell", 30));
		frost.slowPercentage = 0.6f; frost.slowTime = 3;
		// The 10-point Damage from Ranged stays on the object but is no longer in the array the
		// bow uses.
		bow.damages = new Damage[] { Dmg(bow.gameObject, 5, ArmyType.Wizard), frost };
	}

	// An enemy turret: health, armour against plain blows, Enemy, range, attacker, a wreck left when it falls, selectable for
	// the slow spell.
	static Turret Turret<T>(GameObject parent, string name, float x, float z, float range) where T : TargetSelector
	{
		// Every turret has 200 health and a 2×4×2 box.
		Damageable damageable = Enemy(parent, name, x, z, 200, new Vector3(2, 4, 2));
		GameObject go = damageable.gameObject;
		// It is not destroyed on death; prefabToReplaceOnDeath swaps in the wreck instead.
		damageable.destroyOnDeath = false;
		damageable.damageDefenses = new DamageDefense[] { go.AddComponent<DamageDefense>() };
		// A single 20% defence, the one added on the line before.
		damageable.damageDefenses[0].defensePercentage = 20;
		Turret turret = go.AddComponent<Turret>();
		turret.targetSelector = go.AddComponent<T>();
		turret.damageable = damageable;
		turret.prefabToReplaceOnDeath = turretWreck;
		// The radius given here becomes the ranged weapon's range in Ranged, so a turret's reach
		// is set only by this argument.
		turret.rangeDetector = Range(go, "Range", range, ArmyType.Wizard);
		turret.attacker = go.AddComponent<Attacker>();
		// An empty objectsToReplace array, not null.
		go.AddComponent<Selectable>().objectsToReplace = new GameObject[0];
		HealthBar(go, damageable, 4.5f);
		return turret;
	}

	// A turret that aims its bow at the healthiest troop in its range.
	static void ArcherTurret(GameObject parent, float x, float z)
	{
		Turret archer = Turret<HealthiestTargetSelector>(parent, "ArcherTurret", x, z, 8);
		RangedParabolicWeapon bow = Ranged<RangedParabolicWeapon>(archer, arrow);
		ArcherTurret aim = archer.gameObject.AddComponent<ArcherTurret>();
		aim.attacker = archer.attacker;
		aim.lookAtPosition = bow.gameObject.AddComponent<LookAtPosition>();
	}

	static T Ranged<T>(Turret turret, GameObject projectile) where T : RangedParabolicWeapon
	{
		// The weapon and its firing point sit on a "Top" child at height 3.
		GameObject top = Obj("Top", turret.gameObject, 0, 3);
		T weapon = top.AddComponent<T>();
		weapon.rangeDetector = turret.rangeDetector;
		// The cast holds because Range adds a SphereCollider; range 8 gives the weapon range and
		// mRange of 8.
		weapon.range = weapon.mRange = ((SphereCollider)turret.rangeDetector.collider).radius;
		weapon.projectilePrefab = projectile;
		weapon.firingPosition = top.transform;
		weapon.weaponCollider = turret.rangeDetector.collider;
		weapon.velocity = 12;
		// Every ranged turret starts at velocity 12, rate 1.5 and one 10-point normal damage;
		// callers may replace the array afterwards.
		weapon.rate = 1.5f;
		weapon.audioWeapon = new AudioClip[0];
		weapon.damages = new Damage[] { Dmg(top, 10, ArmyType.Wizard) };
		turret.attacker.weapon = weapon;
		return weapon;
	}

	// The spell buttons: fireball (cancellable, with its poster), heal, slow tower and boost.
	static void Spells(GameObject hud)
	{
		// The four buttons sit 100 apart along the row at -350: 300, 200, 100 and 0.
		UICancellableButton fire = Button<UICancellableButton>(hud, "FireBallButton", 300, -350);
		ActionThrowFireBall throwFire = fire.gameObject.AddComponent<ActionThrowFireBall>();
		throwFire.button = fire;
		throwFire.fireBallPrefab = meteor;
		// Costs are 50 for fireball, 30 for heal, 40 for slow and 50 for boost. SpellCost also
		// installs the button's condition.
		throwFire.entityCost = SpellCost(fire, 50);
		throwFire.posterThrowSpell = Obj("FireBallPoster", hud, 0, 250);
		Label(throwFire.posterThrowSpell, "Tip", 0, 0);
		// The poster starts hidden.
		throwFire.posterThrowSpell.SetActive(false);
		fire.actionOk = throwFire;
		fire.actionCancel = fire.gameObject.AddComponent<ActionCancelThrowSpell>();
		fire.objectToShowForNormalState = Obj("Normal", fire.gameObject, 0, 0);
		// The cancellable button's two look objects, one for its normal state and one for
		// cancelling.
		fire.objectToShowForCancelling = Obj("Cancel", fire.gameObject, 0, 0);

		UIOneClickButton heal = Button(hud, "HealButton", 200, -350);
		ActionThrowHealthSpell throwHeal = heal.gameObject.AddComponent<ActionThrowHealthSpell>();
		throwHeal.button = heal; throwHeal.prefabHealthSphere = healSphere; throwHeal.entityCost = SpellCost(heal, 30);
		heal.actionOk = throwHeal;

		UIOneClickButton slow = Button(hud, "SlowTowerButton", 100, -350);
		ActionThrowSlowTowerSpell throwSlow = slow.gameObject.AddComponent<ActionThrowSlowTowerSpell>();
		// 1 << EnemyLayer is a mask holding only the enemy layer, which every Enemy object uses.
		throwSlow.button = slow; throwSlow.layerMask = 1 << EnemyLayer; throwSlow.entityCost = SpellCost(slow, 40);
		slow.actionOk = throwSlow;

		UIOneClickButton boost = Button(hud, "BoostButton", 0, -350);
		// Boost reuses the heal spell's throwing action with the boost sphere as its prefab.
		ActionThrowHealthSpell throwBoost = boost.gameObject.AddComponent<ActionThrowHealthSpell>();
		throwBoost.button = boost; throwBoost.prefabHealthSphere = boostSphere; throwBoost.entityCost = SpellCost(boost, 50);
		boost.actionOk = throwBoost;
	}

	static EntityCost SpellCost(UIOneClickButton button, float cost)
	{
		ConditionThrowSpell condition = button.gameObject.AddComponent<ConditionThrowSpell>();
		condition.sprite = button.imageSprite;
		// 4410 samples at 44100 Hz is a tenth-of-a-second warning.
		condition.warningSound = AudioClip.Create("Ready", 4410, 1, 44100, false, false);
		condition.costSpell = Cost(button.gameObject, cost, 0);
		// This condition is the button's one condition; the cost it holds is also returned for the
		// throwing action.
		button.conditions = condition;
		return condition.costSpell;
	}

	// The wizard: its looping clip's events cast the area spell, throw the beam and the comets.
	static void Wizard(GameObject combat)
	{
		// The wizard has 500 health.
		Damageable damageable = Enemy(combat, "Wizard", 30, 30, 500, new Vector3(1, 2, 1));
		GameObject go = damageable.gameObject;
		Wizard wizard = go.AddComponent<Wizard>();
		wizard.lookAtPosition = go.AddComponent<LookAtPosition>();
		GameObject spell = Obj("Spell", go, 0, 0);
		// The area spell has radius 5 and rate 2 and deals 15 magic; its detector is reused as the
		// spell's range.
		wizard.weaponSpell = AreaWeapon(spell, 5, ArmyType.Wizard, 2, Dmg(spell, 15, ArmyType.Wizard, DamageType.Magic));
		wizard.spellRangeDetector = ((AreaWeapon)wizard.weaponSpell).rangeDetector;
		wizard.spellParticleSystems = new ParticleSystem[] { spell.AddComponent<ParticleSystem>() };
		// The beam reaches 10 and picks the healthiest troop in that range.
		wizard.beamRangeDetector = Range(go, "BeamRange", 10, ArmyType.Wizard);
		wizard.beamTargetSelector = go.AddComponent<HealthiestTargetSelector>();
		wizard.magicSource = Obj("MagicSource", go, 0, 2);
		wizard.magicBeam = wizard.magicSource.AddComponent<MagicBeam>();
		wizard.magicSource.AddComponent<LineRenderer>().material = new Material(Shader.Find("Particles/Additive"));
		wizard.beamParticles = Obj("BeamParticles", go, 0, 0).AddComponent<ParticleSystem>();
		wizard.weaponMagicBeam = go.AddComponent<Weapon>();
		wizard.weaponMagicBeam.rate = 1; wizard.weaponMagicBeam.audioWeapon = new AudioClip[0];
		wizard.weaponMagicBeam.damages = new Damage[] { Dmg(go, 20, ArmyType.Wizard, DamageType.Magic) };
		WizardCometWeapon comets = go.AddComponent<WizardCometWeapon>();
		comets.cometPrefab = comet; comets.rate = 5; comets.audioWeapon = new AudioClip[0];
		// The burn lasts 3.5 at rate 1 for 5 a tick; it rides on each comet hit after the 25 fire.
		TimeDamageSpell burn = Template<TimeDamageSpell>("BurnSpell", 3.5f);
		burn.rate = 1; burn.damage.amount = 5;
		comets.damages = new Damage[] { Dmg(go, 25, ArmyType.Wizard, DamageType.Elemental, DamageSubType.Fire), SpellDmg<SpellDamage>(go, ArmyType.Wizard, burn) };
		wizard.cometWeapon = comets;

		Animation animation = go.AddComponent<Animation>();
		AnimationClip cast = new AnimationClip { name = "Cast", length = 4, wrapMode = WrapMode.Loop };
		animation.AddClip(cast, "Cast");
		ActionPlayAnimationClip play = go.AddComponent<ActionPlayAnimationClip>();
		play.animation = animation; play.clip = cast;
		// The cast clip starts playing when the wizard's object is enabled.
		go.AddComponent<ActionTriggererOnEnable>().action = play;
		// Animation events call methods by these names on the components of the Animation's
		// object, so the Wizard component receives them.
		cast.AddEvent(new AnimationEvent { time = 1f, functionName = "CastSpell" });
		cast.AddEvent(new AnimationEvent { time = 2f, functionName = "ThrowRay" });
		// Each 4-second loop casts the spell at 1, throws the beam at 2, and throws three comets
		// at 3.0, 3.1 and 3.2.
		for (int i = 0; i < 3; i++) cast.AddEvent(new AnimationEvent { time = 3f + 0.1f * i, functionName = "CastRandomComet" });
	}

	// Stakes that spring at troops; a fire trap making its path node costly until its switch is hit; a hut that
	// leaves a fire explosion when destroyed.
	static void Traps(GameObject combat, GameObject graph)
	{
		GameObject stakes = Obj("StakesTrap", combat, -20, 30, true);
		StakesTrap trap = stakes.AddComponent<StakesTrap>();
		// A range of 1.5 with weapon rate 0.1 and 20 damage per strike.
		trap.rangeDetector = Range(stakes, "Range", 1.5f, ArmyType.Wizard);
		trap.weapon = stakes.AddComponent<Weapon>();
		trap.weapon.rate = 0.1f; trap.weapon.audioWeapon = new AudioClip[0];
		// The trap and its weapon share one damages array.
		trap.weapon.damages = trap.damages = new Damage[] { Dmg(stakes, 20, ArmyType.Wizard) };
		trap.stakes = new Stake[2];
		for (int i = 0; i < 2; i++)
		{
			// The two stakes sit at x -0.5 and 0.5, one unit behind the trap's centre.
			GameObject stake = Obj("Stake" + i, stakes, i - 0.5f, -1);
			TweenPosition rise = stake.AddComponent<TweenPosition>();
			// The tween starts from the stake's placed local position, so each rises 1.5 from
			// where Obj put it.
			rise.from = stake.transform.localPosition; rise.to = stake.transform.localPosition + Vector3.up * 1.5f;
			trap.stakes[i] = stake.AddComponent<Stake>();
			trap.stakes[i].throwTween = rise;
		}

		// The node sits at the trap's own position (-20, 40) under the path graph, so its cost
		// change falls on the trap's square.
		AIGraphNode node = Obj("FireNode", graph, -20, 40, true).AddComponent<AIGraphNode>();
		GameObject flames = Obj("FireTrap", combat, -20, 40, true);
		FireTrap fire = flames.AddComponent<FireTrap>();
		fire.nodeToIncreaseCost = node;
		// The flames have radius 1.5 and rate 0.5 and deal 5 fire per pass.
		AreaWeapon burn = AreaWeapon(flames, 1.5f, ArmyType.Wizard, 0.5f, Dmg(flames, 5, ArmyType.Wizard, DamageType.Elemental, DamageSubType.Fire));
		fire.rangeDetector = burn.rangeDetector;
		Attacker attacker = flames.AddComponent<Attacker>();
		attacker.weapon = burn;
		ActionAttack attack = flames.AddComponent<ActionAttack>();
		attack.attacker = attacker;
		// A zero wait makes the attack action run through a triggerer without delay.
		Trigger(flames, Wait(flames, 0), attack);
		fire.switchToDeactivateTrap = SwitchAt(combat, "FireSwitch", -25, 45);

		Damageable hut = Enemy(combat, "Hut", -20, 20, 60, new Vector3(2, 2, 2));
		// The hut has 60 health and lists the fire explosion prefab.
		hut.gameObject.AddComponent<Traps>().traps = new GameObject[] { fireExplosion };
	}

	// A switch that the first blow turns; further blows break it, so the troops that struck it walk on.
	static HitSwitch SwitchAt(GameObject parent, string name, float x, float z)
	{
		// A switch has 100 health.
		Damageable damageable = Enemy(parent, name, x, z, 100, Vector3.one);
		HitSwitch hit = damageable.gameObject.AddComponent<HitSwitch>();
		hit.damageable = damageable;
		hit.behavioursToRemove = new MonoBehaviour[] { damageable.GetComponent<Enemy>() };
		// The object moves to the Default layer on death, off the enemy layer.
		hit.layerToChangeOnDeath = "Default";
		hit.switchSound = AudioClip.Create("Switch", 4410, 1, 44100, false, false);
		return hit;
	}

	// A door opened by its switch, broken or lock-picked, hiding a barrack slot; a bridge lowered by its switch, opening the
	// path's node on it; a totem whose fall reveals a hidden object.
	static void Doors(GameObject combat, GameObject hud)
	{
		// The door has 300 health and is not destroyed on death; Door takes over.
		Damageable doorway = Enemy(combat, "Door", 40, -30, 300, new Vector3(4, 3, 1));
		doorway.destroyOnDeath = false;
		GameObject door = doorway.gameObject;
		Door gate = door.AddComponent<Door>();
		gate.damageable = doorway;
		// gateway uses the deprecated Component.collider property, here the BoxCollider that Enemy
		// added.
		gate.damageableCollider = doorway.collider;
		gate.movementCollider = Obj("Frame", door, 0, 0).AddComponent<BoxCollider>();
		gate.leftDoorAnimation = Opening(Obj("Left", door, -1, 0));
		gate.rightDoorAnimation = Opening(Obj("Right", door, 1, 0));
		// A separate lock with 40 health tracks openness apart from the door's own health.
		gate.opennessDamageable = Obj("Lock", door, 0, 0).AddComponent<Damageable>();
		gate.opennessDamageable.mInitialHealth = 40;
		gate.opennessDamageable.destroyOnDeath = false;
		gate.hitSwitch = SwitchAt(combat, "DoorSwitch", 35, -25);
		// The slot is placed 5 behind the door at (40, -35) and starts inactive.
		GameObject slot = Obj("HiddenSlot", combat, 40, -35, true);
		slot.AddComponent<BoxCollider>();
		slot.AddComponent<ClickReceiver>();
		EmptyGroundSlot hidden = slot.AddComponent<EmptyGroundSlot>();
		hidden.barrackTypesAvailable = new TypeBarrack[] { TypeBarrack.Ground };
		// Takes the first UIBarrackSlotMenu in the hud, inactive ones included; the hud must hold
		// at least one.
		hidden.constructMenu = hud.GetComponentsInChildren<UIBarrackSlotMenu>(true)[0];
		slot.SetActive(false);
		TriggerUnlockBarrackEmptySlotWithDoor unlock = door.AddComponent<TriggerUnlockBarrackEmptySlotWithDoor>();
		unlock.door = gate; unlock.emptySlot = slot;

		GameObject bridgeGo = Obj("Bridge", combat, 50, 0, true);
		Bridge bridge = bridgeGo.AddComponent<Bridge>();
		// Picks every path node, active or not, whose position equals the bridge's; Unity's
		// Vector3 == allows a tiny tolerance.
		bridge.nodesToActivate = System.Array.FindAll(RootNamed("Graph").GetComponentsInChildren<AIGraphNode>(true), n => n.position == bridgeGo.transform.position);
		bridge.objectsToRemove = new GameObject[] { Obj("Blocker", bridgeGo, 0, 0) };
		bridge.dustParticles = new ParticleSystem[] { bridgeGo.AddComponent<ParticleSystem>() };
		AnimateOnSwitch lower = bridgeGo.AddComponent<AnimateOnSwitch>();
		lower.animationToPlay = Opening(bridgeGo);
		lower.switchObject = SwitchAt(combat, "BridgeSwitch", 45, 5);
		// The Open clip is 1 second long, so OnBridgeLowered fires as it ends.
		lower.animationToPlay.clip.AddEvent(new AnimationEvent { time = 1f, functionName = "OnBridgeLowered" });

		Damageable totem = Enemy(combat, "Totem", 60, -30, 50, Vector3.one);
		ActionActivateObjectOnDestroyOther reveal = totem.gameObject.AddComponent<ActionActivateObjectOnDestroyOther>();
		reveal.damageable = totem;
		// The treasure at (60, -35) starts hidden until the totem with 50 health falls.
		reveal.objectDeactivate = Obj("Treasure", combat, 60, -35, true);
		reveal.objectDeactivate.SetActive(false);
	}

	static Animation Opening(GameObject go)
	{
		Animation animation = go.AddComponent<Animation>();
		// Each call gets its own one-second "Open" clip.
		animation.clip = new AnimationClip { name = "Open", length = 1 };
		return animation;
	}

	// Captive goblins poisoned one after another on the level's star times; the cross shows their sliders.
	static void Goblins(GameObject combat, GameObject hud)
	{
		GameObject cross = Obj("VictoryCross", hud, 400, 250);
		GoblinSlavesManager slaves = cross.AddComponent<GoblinSlavesManager>();
		slaves.uiVictoryCross = cross;
		slaves.poisonTroops = new DeathPoison[3];
		// Slider i sits at x 40·i (0, 40, 80); goblin i at x -50 + 2·i (-50, -48, -46), z -50.
		for (int i = 0; i < 3; i++)
		{
			Obj("Slider" + i, cross, 40 * i, 0).AddComponent<UISlider>();
			GameObject goblin = Obj("Goblin" + i, combat, -50 + 2 * i, -50, true);
			Damageable damageable = goblin.AddComponent<Damageable>();
			// The goblins are on BadBoys, the army the player's fireball carries, not the enemies'
			// Wizard army.
			damageable.entityArmy = ArmyType.BadBoys;
			goblin.AddComponent<SphereCollider>();
			DeathPoison poison = slaves.poisonTroops[i] = goblin.AddComponent<DeathPoison>();
			poison.damageable = damageable;
			// Each poison starts disabled.
			poison.enabled = false;
		}
	}
}

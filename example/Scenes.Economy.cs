using UnityEngine;

// Economy (issue 8): what a level adds for gold and energy, barracks, troops, selection and orders
// (J10-J18, J40), built out of the game's own classes with their inspector values.
public static partial class Scenes
{
	// Layers: trigger ranges and the selection collider take no touch; enemies, walls, barrack shortcuts.
	public const int NoTouchLayer = 2, EnemyLayer = 10, WallLayer = 11, ShortcutLayer = 12;
	public static GameObject troopArcher;
	static GameObject selectedTroopSlot;

	// In a level: the tower pays for its damage, the selection collider, the order and rally flags, the
	// troops panel, the rally point button, the shortcut camera, a wall that makes points behind it invalid.
	static void Economy(GameObject hud, UIBarrackMenu barrackMenu, AdminTroopsPanel admin, GameObject tower, UICamera sceneCamera)
	{
		if (barrackGround.GetComponent<BarrackBusyWatch>() == null) EconomyPrefabs();
		LevelManager lm = EconomyRoot("LevelManager").GetComponent<LevelManager>();
		if (lm.troopTypesAvailable.Length > 0) lm.troopTypesAvailable = new TypeTroop[] { TypeTroop.Warrior, TypeTroop.Archer };
		EconomyRoot("TroopManager").GetComponent<TroopManager>().troopPrefabs.Add(troopArcher.GetComponent<Troop>());
		tower.layer = EnemyLayer;
		tower.AddComponent<DamageMonetizer>().damageable = tower.GetComponent<Damageable>();

		sceneCamera.GetComponent<Camera>().cullingMask &= ~((1 << NoTouchLayer) | (1 << ShortcutLayer));
		GameObject shortcutView = EconomyRoot("Camera2DWorld");
		if (shortcutView == null)
		{
			shortcutView = Obj("Camera2DWorld", sceneCamera.gameObject, 0, 0, false, "Camera2DWorld");
			shortcutView.AddComponent<Camera>().cullingMask = 0;
		}
		shortcutView.GetComponent<Camera>().cullingMask |= 1 << ShortcutLayer;
		shortcutView.GetComponent<Camera>().depth = 0.5f;
		shortcutView.AddComponent<UICamera>();

		GameObject world = EconomyRoot("World");
		GameObject selection = Obj("SelectionCollider", world, 0, 0, true, "SelectionCollider");
		selection.layer = NoTouchLayer;
		SphereCollider sweep = selection.AddComponent<SphereCollider>();
		sweep.radius = 1.5f; sweep.isTrigger = true;
		selection.AddComponent<UISelectionColliderTroops>();
		selection.SetActive(false);
		GameObject wall = Obj("Wall", world, -4, -3, true);
		wall.layer = WallLayer;
		wall.AddComponent<BoxCollider>().size = new Vector3(8, 2, 0.5f);

		GameObject touches = EconomyRoot("SceneTouchManager");
		touches.GetComponent<SceneTouchManager>().selectionCollider = selection;
		SetAttackPoint orders = touches.GetComponent<SetAttackPoint>();
		if (orders == null) orders = touches.AddComponent<SetAttackPoint>();
		orders.goodRallyPoint = Flag(world, "GoodRallyPoint");
		orders.wrongRallyPoint = Flag(world, "WrongRallyPoint");
		orders.layerMask = 1 << WallLayer;
		orders.damageableLayerMask = 1 << EnemyLayer;
		admin.troopsPanel.tag = "PanelTroopMenu";
		orders.troopsPanel = admin.troopsPanel.AddComponent<TroopsPanel>();
		orders.troopsPanel.selectedTroopSlotPrefab = selectedTroopSlot;
		UIOneClickButton all = Button(admin.selectAllButton, null, 0, 0);
		all.actionOk = all.gameObject.AddComponent<ActionSelectAllTroops>();
		UIOneClickButton none = Button(admin.troopsPanel, "Deselect", 300, 0);
		ActionUnSelectTroops unselect = none.gameObject.AddComponent<ActionUnSelectTroops>();
		unselect.troopsPanel = orders.troopsPanel; unselect.button = none;
		none.actionOk = unselect;
		UIOneClickButton stop = Button(admin.troopsPanel, "Stop", 300, 60);
		stop.actionOk = stop.gameObject.AddComponent<ActionStopSelectedTroops>();

		GameObject poster = Obj("RallyPointPoster", hud, 0, 200);
		Label(poster, "Tip", 0, 0);
		poster.SetActive(false);
		UICancellableButton rally = Button<UICancellableButton>(barrackMenu.springMenu.gameObject, "RallyPoint", 0, -250);
		ActionSetRallyPoint setRally = rally.gameObject.AddComponent<ActionSetRallyPoint>();
		setRally.barrackMenu = barrackMenu; setRally.adminTroopsPanel = admin;
		setRally.posterSelectionRallyPoint = poster; setRally.button = rally;
		rally.actionOk = setRally;
		rally.actionCancel = rally.gameObject.AddComponent<ActionCancelSelectRallyPoint>();

		// A sold barrack leaves a copy of this slot, which keeps the scene's slot menu (a prefab could not).
		GameObject templates = Obj("Templates", world, 0, 0);
		templates.SetActive(false);
		GameObject slot = Obj("EmptySlot", templates, 0, 0, true);
		slot.AddComponent<BoxCollider>();
		slot.AddComponent<ClickReceiver>();
		slot.AddComponent<EmptyGroundSlot>().constructMenu = hud.GetComponentsInChildren<UIBarrackSlotMenu>(true)[0];
		UIDoubleButton sell = barrackMenu.springMenu.GetComponentsInChildren<ActionGameSellBarrack>(true)[0].GetComponent<UIDoubleButton>();
		((ActionGameSellBarrack)sell.actionOk).emptyBarrackPrefab = slot;
		sell.uimenu = barrackMenu.springMenu;
	}

	static GameObject EconomyRoot(string name)
	{
		return roots.Find(go => go.name == name);
	}

	// A flag that shows itself for its time where an order or a rally point was given.
	static GameObject Flag(GameObject parent, string name)
	{
		GameObject go = Obj(name, parent, 0, 0, true);
		go.AddComponent<ShowRallyPoint>();
		go.SetActive(false);
		return go;
	}

	// Troops that can be selected, ordered and pooled; barracks with a busy icon and an off-screen
	// shortcut, the pit also training archers; the slot of a selected troop type in the troops panel.
	static void EconomyPrefabs()
	{
		troopArcher = MakeArcher();
		moneyBanner.SetActive(false); // a new banner wakes once configured
		foreach (GameObject troop in new GameObject[] { troopWarrior, troopVeteran, troopArcher })
		{
			Troop t = troop.GetComponent<Troop>();
			SelectableWithDrag select = t.damageable.gameObject.AddComponent<SelectableWithDrag>();
			select.troop = t; select.selectable = troop.GetComponent<Selectable>();
			troop.AddComponent<SteeringCohesion>();
			if (troop.GetComponent<ActionTriggererOnDeath>() != null) continue;
			t.damageable.destroyOnDeath = false;
			troop.AddComponent<Rigidbody>().isKinematic = true;
			ActionTriggererOnDeath death = troop.AddComponent<ActionTriggererOnDeath>();
			death.mDamageable = t.damageable;
			death.action = troop.AddComponent<ActionDestroyTroop>();
			if (t.attackRangeDetector != null) t.attackRangeDetector.gameObject.layer = NoTouchLayer;
		}
		barrackPit.GetComponent<Barrack>().troopsAvailable = new TypeTroop[] { TypeTroop.Warrior, TypeTroop.Archer };
		foreach (GameObject go in new GameObject[] { barrackGround, barrackPit })
		{
			Barrack barrack = go.GetComponent<Barrack>();
			GameObject busy = Obj("BusyIcon", go, 0, 3);
			GameObject mesh = Obj("Mesh", go, 0, 0);
			GameObject shortcut = Obj("Shortcut", go, 0, 0);
			busy.AddComponent<UISprite>().spriteName = "busy";
			busy.SetActive(false);
			go.AddComponent<BarrackBusyWatch>().busyIconObject = busy;
			mesh.AddComponent<MeshRenderer>();
			barrack.meshVisibilityNotifier = mesh.AddComponent<VisibilityNotifier>();
			shortcut.layer = ShortcutLayer;
			shortcut.AddComponent<BoxCollider>();
			shortcut.AddComponent<UISprite>().spriteName = "iconBarrack";
			barrack.shortcutButton = shortcut.AddComponent<BarrackShortcutButton>();
		}

		selectedTroopSlot = Host.CreatePrefab("SelectedTroopSlot");
		selectedTroopSlot.layer = GuiLayer;
		UILabel count = Label(selectedTroopSlot, "Count", 20, -20);
		UIOneClickButton keep = Button(selectedTroopSlot, null, 0, 0);
		TroopSlot slot = selectedTroopSlot.AddComponent<TroopSlot>();
		slot.sprite = keep.imageSprite; slot.label = count;
		ActionSelectTroopsInTroopMenu only = selectedTroopSlot.AddComponent<ActionSelectTroopsInTroopMenu>();
		only.troopSlot = slot; only.uiOneClickButton = keep;
		keep.actionOk = only;
	}

	// An archer: a ranged troop that takes the enemy it is sent against as its target.
	static GameObject MakeArcher()
	{
		GameObject go = Host.CreatePrefab("Archer");
		go.tag = "Troop";
		GameObject body = Obj("Body", go, 0, 0);
		GameObject ai = Obj("AI", go, 0, 0);
		RangedTroop troop = go.AddComponent<RangedTroop>();
		troop.typeTroop = TypeTroop.Archer; troop.sprite = "Archer"; troop.constructionTime = 4;
		troop.entityCost = Cost(go, 70, 35);
		troop.entityCost.deathCost = 15;
		go.AddComponent<Selectable>().objectsToReplace = new GameObject[0];
		troop.movementAgent = go.AddComponent<KinematicAgent>();
		troop.movementAgent.steeringAlgorithm = go.AddComponent<SteeringSeekPath>();
		troop.weapon = go.AddComponent<Weapon>();
		troop.weapon.audioWeapon = new AudioClip[0];
		Damage damage = go.AddComponent<Damage>();
		damage.amount = 20; damage.armyType = ArmyType.BadBoys;
		troop.weapon.damages = new Damage[] { damage };
		body.AddComponent<SphereCollider>().radius = 0.5f;
		troop.damageable = body.AddComponent<Damageable>();
		troop.damageable.entityArmy = ArmyType.BadBoys;
		troop.conditionEnemyInRange = ai.AddComponent<ConditionCheckEnemyInRange>();
		troop.conditionDeadTarget = ai.AddComponent<ConditionToDead>();
		return go;
	}
}

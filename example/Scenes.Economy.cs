using UnityEngine;

// Economy: what a level adds for gold and energy, barracks, troops, selection and orders,
// built out of the game's own classes with their inspector values.
public static partial class Scenes
{
	// Layers: enemies, walls, barrack shortcuts (the selection collider, like the range triggers, is on DetectorLayer).
	public const int EnemyLayer = 10, WallLayer = 11, ShortcutLayer = 12;
	public static GameObject troopArcher;
	static GameObject selectedTroopSlot;

	// In a level: the tower pays for its damage, the selection collider, the order and rally flags, the
	// troops panel, the rally point button, the shortcut camera, a wall that makes points behind it invalid.
	static void Economy(GameObject hud, UIBarrackMenu barrackMenu, AdminTroopsPanel admin, GameObject tower, UICamera sceneCamera)
	{
		// On EnemyLayer the tower falls inside the damageableLayerMask given to the orders below,
		// so troops can be sent against it.
		tower.layer = EnemyLayer;
		// GetComponent gives null when the tower carries no Damageable, leaving the monetizer
		// without one.
		tower.AddComponent<DamageMonetizer>().damageable = tower.GetComponent<Damageable>();

		// Leaves detectors and shortcuts out of the scene camera; for ShortcutLayer 12 this clears
		// bit 4096. Only the camera below draws the shortcuts.
		sceneCamera.GetComponent<Camera>().cullingMask &= ~((1 << DetectorLayer) | (1 << ShortcutLayer));
		// the camera of the shortcuts and the health bars: the scene camera's view, drawing only their layer
		GameObject shortcutView = Obj("Camera2DWorld", sceneCamera.gameObject, 0, 0, false, "Camera2DWorld");
		shortcutView.transform.localRotation = Quaternion.identity;
		shortcutView.AddComponent<Camera>().cullingMask = 1 << ShortcutLayer;
		// Unity draws cameras in rising depth, so this one draws over cameras below 0.5 and under
		// those at 1 or more.
		shortcutView.GetComponent<Camera>().depth = 0.5f;
		shortcutView.AddComponent<UICamera>();

		GameObject world = RootNamed("World");
		GameObject selection = Obj("SelectionCollider", world, 0, 0, true, "SelectionCollider");
		selection.layer = DetectorLayer;
		SphereCollider sweep = selection.AddComponent<SphereCollider>();
		sweep.radius = 1.5f; sweep.isTrigger = true;
		selection.AddComponent<UISelectionColliderTroops>();
		// Starts inactive; the touch manager is given the reference below.
		selection.SetActive(false);
		GameObject wall = Obj("Wall", world, -4, -3, true);
		wall.layer = WallLayer;
		// An 8 by 2 by 0.5 box on WallLayer, the only layer in the orders' layerMask.
		wall.AddComponent<BoxCollider>().size = new Vector3(8, 2, 0.5f);

		GameObject touches = RootNamed("SceneTouchManager");
		touches.GetComponent<SceneTouchManager>().selectionCollider = selection;
		SetAttackPoint orders = touches.AddComponent<SetAttackPoint>();
		orders.goodRallyPoint = Flag(world, "GoodRallyPoint");
		orders.wrongRallyPoint = Flag(world, "WrongRallyPoint");
		// 1 << 11 is 2048 and 1 << 10 below is 1024; each mask holds just one layer.
		orders.layerMask = 1 << WallLayer;
		orders.damageableLayerMask = 1 << EnemyLayer;
		// Unity throws when this tag is not defined in the project's tag list.
		admin.troopsPanel.tag = "PanelTroopMenu";
		// The orders and the Deselect action below share this one TroopsPanel.
		orders.troopsPanel = admin.troopsPanel.AddComponent<TroopsPanel>();
		// Null unless EconomyPrefabs ran before this method.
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
		// An inactive parent keeps the template's components from waking while copies are still
		// made from it.
		templates.SetActive(false);
		GameObject slot = Obj("EmptySlot", templates, 0, 0, true);
		slot.AddComponent<BoxCollider>();
		slot.AddComponent<ClickReceiver>();
		// Includes inactive menus; throws when the HUD holds no UIBarrackSlotMenu at all.
		slot.AddComponent<EmptyGroundSlot>().constructMenu = hud.GetComponentsInChildren<UIBarrackSlotMenu>(true)[0];
		// Throws when the spring menu has no ActionGameSellBarrack, and the cast after it throws
		// unless the button's actionOk is one.
		UIDoubleButton sell = barrackMenu.springMenu.GetComponentsInChildren<ActionGameSellBarrack>(true)[0].GetComponent<UIDoubleButton>();
		((ActionGameSellBarrack)sell.actionOk).emptyBarrackPrefab = slot;
		sell.uimenu = barrackMenu.springMenu;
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
		// The archer must exist before the loop below, which lists it.
		troopArcher = MakeArcher();
		TroopAI(troopArcher);
		moneyBanner.SetActive(false); // a new banner wakes once configured
		// troopSpectre and troopThief, like barrackCrypt below, come from TroopPrefabs, which must
		// run first.
		foreach (GameObject troop in new GameObject[] { troopWarrior, troopVeteran, troopArcher, troopSpectre, troopThief })
		{
			Troop t = troop.GetComponent<Troop>();
			// Goes on the damageable's object, for the archer its Body with the collider, not on
			// the root.
			SelectableWithDrag select = t.damageable.gameObject.AddComponent<SelectableWithDrag>();
			select.troop = t; select.selectable = troop.GetComponent<Selectable>();
			troop.AddComponent<SteeringCohesion>();
		}
		// Replaces whatever list the pit had.
		barrackPit.GetComponent<Barrack>().troopsAvailable = new TypeTroop[] { TypeTroop.Warrior, TypeTroop.Archer };
		foreach (GameObject go in new GameObject[] { barrackGround, barrackPit, barrackCrypt })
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
			// Drawn only by the Camera2DWorld camera that Economy adds in each level.
			shortcut.layer = ShortcutLayer;
			shortcut.AddComponent<BoxCollider>();
			shortcut.AddComponent<UISprite>().spriteName = "iconBarrack";
			barrack.shortcutButton = shortcut.AddComponent<BarrackShortcutButton>();
			PushOut(barrack);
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

	// A trigger over the barrack that pushes the units standing in it out towards its path node.
	static void PushOut(Barrack barrack)
	{
		GameObject go = Obj("PushOut", barrack.gameObject, 0, 0);
		go.layer = DetectorLayer;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(2, 2, 2); box.isTrigger = true;
		go.AddComponent<PushOutOfBarrack>().barrack = barrack;
	}

	// An archer: a ranged troop that shoots arrows at the enemies in its range, the enemy it is sent against first.
	static GameObject MakeArcher()
	{
		GameObject go = Host.CreatePrefab("Archer");
		go.tag = "Troop";
		GameObject body = Obj("Body", go, 0, 0);
		GameObject top = Obj("Bow", go, 0, 1);
		RangedTroop troop = go.AddComponent<RangedTroop>();
		troop.typeTroop = TypeTroop.Archer; troop.sprite = "Archer"; troop.constructionTime = 4;
		troop.entityCost = Cost(go, 70, 35);
		troop.entityCost.deathCost = 15;
		go.AddComponent<Selectable>().objectsToReplace = new GameObject[0];
		troop.movementAgent = go.AddComponent<KinematicAgent>();
		troop.movementAgent.steeringAlgorithm = go.AddComponent<SteeringSeekPath>();
		RangedParabolicWeapon bow = top.AddComponent<RangedParabolicWeapon>();
		troop.weapon = bow;
		bow.projectilePrefab = arrow; bow.firingPosition = top.transform; bow.armyType = ArmyType.BadBoys;
		// range, mRange and the 8 given to Fighter below are kept equal.
		bow.range = bow.mRange = 8; bow.velocity = 12; bow.rate = 1.5f;
		bow.audioWeapon = new AudioClip[0];
		bow.damages = new Damage[] { Dmg(top, 20, ArmyType.BadBoys) };
		// The AcidShot updater changes this bow once its skill is bought.
		Skill<AcidShotUpdater>(go, "AcidShot").weapon = bow;
		body.AddComponent<SphereCollider>().radius = 0.5f;
		troop.damageable = body.AddComponent<Damageable>();
		troop.damageable.entityArmy = ArmyType.BadBoys;
		Fighter(troop, 8);
		bow.weaponCollider = troop.attackRangeDetector.collider;
		// Throws when the attacker has no ActionTriggerer beneath it.
		GameObject ai = troop.attacker.GetComponentInChildren<ActionTriggerer>().gameObject;
		troop.conditionEnemyInRange = ai.AddComponent<ConditionCheckEnemyInRange>();
		troop.conditionDeadTarget = ai.AddComponent<ConditionToDead>();
		troop.actionForceTarget = ai.AddComponent<ActionForceSetAttackerTarget>();
		Trigger(ai, troop.conditionEnemyInRange, troop.actionForceTarget);
		return go;
	}
}

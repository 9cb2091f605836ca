/*
 * Builds every scene in code. RegisterAll gives Host one builder per scene name; Tutorial and each
 * Level element of the Levels XML map to Level with its id. Each builder creates its objects from
 * the game's components, wires their fields and ends with Wake. Prefabs runs once, before any
 * scene, and leaves the shared prefabs in static fields that every later scene load hands to menus
 * and managers. The other shared state is roots, the top-level objects built since the last Wake.
 * Obj places children in a parent's local plane and copies its layer, so everything under the 2D
 * root lands on GuiLayer.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

// The host's part of the scenes: Unity would load them from scene files; here each one is built
// in code out of the game's own classes with their inspector values. No game logic lives here.
// Objects are built inactive, so that every field is set before Awake, then woken in order.
public static partial class Scenes
{
	/// <summary>
	/// Layer of the 2D UI: the scene camera's culling mask leaves it out, and the 2D camera's mask
	/// holds only this layer.
	/// </summary>
	public const int GuiLayer = 8;
	/// <summary>
	/// Public: Program compares construct buttons against barrackGround.
	/// </summary>
	public static GameObject barrackGround, barrackPit, troopWarrior, troopVeteran;
	/// <summary>
	/// Made once by Prefabs and reused by every scene load.
	/// </summary>
	static GameObject moneyBanner, barrackButton, troopIndicator, troopButton, emptySlotButton, troopSlotButton, star, flagNext, flagDone, upgradeRoot, upgradeButton;
	/// <summary>
	/// Filled by Root and emptied by Wake, so a builder must end with Wake before the next scene is
	/// built.
	/// </summary>
	static List<GameObject> roots = new List<GameObject>();

	// Each level's path: its nodes from the barracks' slot past the level's combat content; at its far end the main
	// tower, with the health that makes the level last. The camera ranges over them all.
	static readonly Vector3[][] paths = {
		new Vector3[] { Vector3.zero, new Vector3(10, 0, 0), new Vector3(20, 0, 0), new Vector3(30, 0, 0) },
		new Vector3[] { Vector3.zero, new Vector3(-15, 0, 4), new Vector3(-30, 0, 4), new Vector3(-45, 0, 4), new Vector3(-60, 0, 4), new Vector3(-75, 0, 4) },
		new Vector3[] { Vector3.zero, new Vector3(15, 0, 12), new Vector3(30, 0, 26), new Vector3(40, 0, -22), new Vector3(44, 0, 2), new Vector3(50, 0, 0), new Vector3(60, 0, 0) } };
	/// <summary>
	/// Indexed by level id, like paths: level 0's last node is (30, 0, 0) and its tower stands at
	/// (36, 0, 0), 6 units beyond it. An id outside 0 to 2 makes Level fail on these arrays.
	/// </summary>
	static readonly Vector3[] towers = { new Vector3(36, 0, 0), new Vector3(-80, 0, 4), new Vector3(66, 0, 0) };
	/// <summary>
	/// The tutorial tower has 1500 health; levels 1 and 2 have 3000.
	/// </summary>
	static readonly float[] towersHealth = { 1500, 3000, 3000 };

	// Registers every scene the code loads by name (build index = order) and the prefabs.
	public static void RegisterAll()
	{
		// Runs first, because the builders read the prefab fields it fills.
		Prefabs();
		Host.RegisterScene("MainMenu", MainMenu);
		Host.RegisterScene("Tutorial", delegate { Level(0); });
		Host.RegisterScene("LoadingScreen", LoadingScreen);
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(LevelsData().text);
		// One scene per Level element, named by its internalName. A missing attribute or a
		// non-numeric id throws here, before any scene is loaded.
		foreach (XmlNode n in doc.GetElementsByTagName("Level"))
		{
			// Declared inside the loop, so each delegate captures its own id rather than the last
			// one.
			int id = int.Parse(n.Attributes["id"].Value);
			Host.RegisterScene(n.Attributes["internalName"].Value, delegate { Level(id); });
		}
	}

	public static TextAsset LevelsData()
	{
		// Null when no asset named Levels exists or it is not a TextAsset; RegisterAll would then
		// fail on .text.
		return Resources.Load("Levels") as TextAsset;
	}

	// The active object of that name in the loaded scene, or null.
	public static GameObject Find(string name)
	{
		// FindObjectsOfType returns only active objects, so hidden menus read as null until shown.
		// When several active objects share a name (Price, Quit), whichever comes first in the
		// returned array wins.
		foreach (Transform t in Object.FindObjectsOfType(typeof(Transform)) as Transform[])
			if (t.name == name) return t.gameObject;
		return null;
	}

	public static void MainMenu()
	{
		Common();
		GameManager gm = Root("GameManager", "GameManager").AddComponent<GameManager>();
		gm.initialLevelsDataInfo = LevelsData();
		// Set before Wake, so the GameManager finds the levels data in place when it wakes.
		gm.shouldLoadDataOnAwake = true;
		UpgradesManager upgrades = Root("UpgradesManager").AddComponent<UpgradesManager>();
		// In the upgrade tree, each root is a troop kind (or SPELLS) and its children are upgrades
		// with a point cost. Together they cost 11 points: warrior 5, archer 2, spectre 3, spells
		// 1.
		TroopInfo warrior = new TroopInfo { name = "TROOP_WARRIOR", description = "TROOP_WARRIOR_DESC", typeTroop = TypeTroop.Warrior, maxChildrenInSameRow = 3 };
		// This prefab path matches the one Prefabs registers troopVeteran under.
		warrior.children.Add(new TroopInfo { name = "UPGRADE_VETERAN", description = "UPGRADE_VETERAN_DESC", upgrade = new TroopUpgradeInfo { cost = 2, troopPrefab = "Troops/WarriorVeteran" } });
		warrior.children.Add(new TroopInfo { name = "UPGRADE_LOOT", description = "UPGRADE_LOOT_DESC", upgrade = new TroopUpgradeInfo { cost = 1, skill = "LootResources" } });
		warrior.children.Add(new TroopInfo { name = "UPGRADE_FORCE", description = "UPGRADE_FORCE_DESC", upgrade = new TroopUpgradeInfo { cost = 2, skill = "ForceByNumber" } });
		upgrades.troopsInfo.Add(warrior);
		TroopInfo archer = new TroopInfo { name = "TROOP_ARCHER", description = "TROOP_ARCHER_DESC", typeTroop = TypeTroop.Archer };
		archer.children.Add(new TroopInfo { name = "UPGRADE_ACID", description = "UPGRADE_ACID_DESC", upgrade = new TroopUpgradeInfo { cost = 2, skill = "AcidShot" } });
		upgrades.troopsInfo.Add(archer);
		TroopInfo spectre = new TroopInfo { name = "TROOP_SPECTRE", description = "TROOP_SPECTRE_DESC", typeTroop = TypeTroop.Spectre, maxChildrenInSameRow = 2 };
		spectre.children.Add(new TroopInfo { name = "UPGRADE_AURA", description = "UPGRADE_AURA_DESC", upgrade = new TroopUpgradeInfo { cost = 2, skill = "SpectralAura" } });
		spectre.children.Add(new TroopInfo { name = "UPGRADE_DEFENSES_DOWN", description = "UPGRADE_DEFENSES_DOWN_DESC", upgrade = new TroopUpgradeInfo { cost = 1, skill = "DefensesDown" } });
		upgrades.troopsInfo.Add(spectre);
		TroopInfo spells = new TroopInfo { name = "SPELLS", description = "SPELLS_DESC" };
		spells.children.Add(new TroopInfo { name = "UPGRADE_HEAL", description = "UPGRADE_HEAL_DESC", upgrade = new TroopUpgradeInfo { cost = 1, skill = "HealSpell" } });
		upgrades.troopsInfo.Add(spells);
		GameObject mapCamera = Root("Map Camera");
		// The same spot as node 2 of the level rig's intro path, so the menu view and the level
		// view share one camera position.
		mapCamera.transform.position = new Vector3(0, 15, -12);
		SceneCamera(mapCamera);

		GameObject panel = Gui();
		// the main menu's buttons and level panel, hidden while the upgrade tree lies over them
		GameObject main = Obj("MainButtons", panel, 0, 0);
		// Tapped by name from Program.
		Clickable(main, "Start", 0, 100).AddComponent<UIButtonStart>();
		Clickable(main, "Exit", 0, -100).AddComponent<UIButtonExit>();
		UIOneClickButton erase = Button(main, "EraseData", 400, -300);
		// Erases the saved data first, then resets the level flags.
		erase.actionOk = Combined(erase.gameObject, erase.gameObject.AddComponent<ActionDeleteAllData>(), erase.gameObject.AddComponent<ActionResetLevelFlags>());

		GameObject info = Obj("LevelPanel", main, 300, 0);
		// Hidden until a map flag's ActionShowDataLevel fills it and shows it.
		info.SetActive(false);
		UILabel levelName = Label(info, "Name", 0, 150), description = Label(info, "Description", 0, 100);
		levelName.gameObject.AddComponent<UILocalize>();
		description.gameObject.AddComponent<UILocalize>();
		UILabel bestTime = Label(info, "BestTime", 0, 50);
		UISprite[] stars = new UISprite[3];
		// Star sprites at x = −50, 0 and 50.
		for (int i = 0; i < 3; i++) stars[i] = Obj("Star" + i, info, -50 + 50 * i, 0).AddComponent<UISprite>();
		UIOneClickButton play = Button(info, "Play", 0, -100);
		play.actionOk = play.gameObject.AddComponent<ActionLoadScene>();

		GameObject map = Root("Map");
		for (int i = 0; i < 3; i++)
		{
			// Flags at x = 0, 10 and 20 on the map. Each is both a button that shows its level's
			// data and a LevelFlag for index i, given the two flag prefabs.
			GameObject go = Obj("Flag" + i, map, 10 * i, 0);
			go.AddComponent<BoxCollider>();
			ActionShowDataLevel show = go.AddComponent<ActionShowDataLevel>();
			show.panelDataLevel = info; show.nameLevel = levelName; show.description = description;
			show.bestTimeLabel = bestTime; show.stars = stars;
			go.AddComponent<UIOneClickButton>().actionOk = show;
			LevelFlag flag = go.AddComponent<LevelFlag>();
			flag.levelIndex = i; flag.flagParentObject = go;
			flag.currentLevelFlagPrefab = flagNext; flag.badTeamFlagPrefab = flagDone;
		}

		GameObject upgradeMenu = Obj("UpgradeMenu", panel, 0, 0);
		upgradeMenu.SetActive(false);
		UIOneClickButton openUpgrades = Button(panel, "Upgrades", -400, -300);
		// Opening the upgrades activates the tree and hides the main buttons; Back below undoes
		// both after saving.
		openUpgrades.actionOk = Combined(openUpgrades.gameObject, Activate(openUpgrades.gameObject, upgradeMenu, true), Activate(openUpgrades.gameObject, main, false));
		BuildUpgradeMenu tree = Obj("Tree", upgradeMenu, -200, -200).AddComponent<BuildUpgradeMenu>();
		tree.troopSlotPrefab = upgradeRoot; tree.upgradeButtonPrefab = upgradeButton;
		UILabel points = Label(upgradeMenu, "Points", 0, 300);
		points.gameObject.AddComponent<UIShowUpgradePointsAvailable>().pointsLabel = points;
		ShowUpgradeDetail detail = Obj("Detail", upgradeMenu, 300, 0).AddComponent<ShowUpgradeDetail>();
		detail.nameLabel = Label(detail.gameObject, "UpgradeName", 0, 50);
		detail.nameLabel.gameObject.AddComponent<UILocalize>();
		detail.descriptionLabel = Label(detail.gameObject, "UpgradeDescription", 0, 0);
		detail.descriptionLabel.gameObject.AddComponent<UILocalize>();
		detail.costLabel = Label(detail.gameObject, "UpgradeCost", 0, -50);
		detail.costSprite = Obj("CostIcon", detail.gameObject, -40, -50).AddComponent<UISprite>();
		UIOneClickButton resetUpgrades = Button(upgradeMenu, "ResetUpgrades", -100, -300);
		resetUpgrades.actionOk = resetUpgrades.gameObject.AddComponent<ActionResetUpgradePoints>();
		UIOneClickButton back = Button(upgradeMenu, "Back", 100, -300);
		ActionSaveData save = back.gameObject.AddComponent<ActionSaveData>();
		save.updateManager = upgrades;
		// Saves the upgrade state first, then swaps the menus back.
		back.actionOk = Combined(back.gameObject, save, Activate(back.gameObject, upgradeMenu, false), Activate(back.gameObject, main, true));
		ShowUpgradeWarningOnLevelComplete warning = Obj("UpgradeWarning", panel, 0, 200).AddComponent<ShowUpgradeWarningOnLevelComplete>();
		warning.warningPanel = Obj("Warning", warning.gameObject, 0, 0);
		warning.warningPanel.SetActive(false);

		UIEndOfGame end = Obj("EndOfGame", panel, 0, 0).AddComponent<UIEndOfGame>();
		// The highest level id in paths.
		end.lastLevelId = 2;
		end.messageLabel = Label(end.gameObject, "Message", 0, 100);
		end.totalStarsCountLabel = Label(end.gameObject, "Total", 50, 0);
		end.objectToEnable = Obj("Content", end.gameObject, 0, 0);
		end.objectToEnable.SetActive(false);
		end.objectToActivateIfFullEnding = Obj("FullEnding", end.objectToEnable, 0, -50);
		end.objectToActivateIfFullEnding.SetActive(false);
		end.starsCounter = Label(end.objectToEnable, "Counter", 0, 0).gameObject.AddComponent<UIPointsCounter>();
		// The counter calls OnStarsCounted by name on the EndOfGame object when it ends. OK
		// likewise calls OnUserClickedOnOK there, then hides the whole object.
		end.starsCounter.callOnEnding = "OnStarsCounted";
		end.starsCounter.eventReceiver = end.gameObject;
		UIOneClickButton ok = Button(end.objectToEnable, "OK", 0, -150);
		ActionCallMethod call = ok.gameObject.AddComponent<ActionCallMethod>();
		call.eventReceiver = end.gameObject; call.message = "OnUserClickedOnOK";
		ok.actionOk = Combined(ok.gameObject, call, Activate(ok.gameObject, end.gameObject, false));
		SettingsMenu(panel);
		Wake();
	}

	public static void LoadingScreen()
	{
		Root("LoadingScreen").AddComponent<LoadingScreen>();
		Wake();
	}

	public static void Level(int id)
	{
		Common();
		GameObject lmGo = Root("LevelManager", "LevelManager");
		LevelManager lm = lmGo.AddComponent<LevelManager>();
		// On the LevelManager's own object; Program reaches it through
		// ResourceManager.GetResourceManager.
		ResourceManager res = lmGo.AddComponent<ResourceManager>();
		res.amountGoldForTime = 2;
		lm.idlevel = id;
		lm.initialLevelsDataInfo = LevelsData();
		// the tutorial makes its troops available step by step
		lm.troopTypesAvailable = id == 0 ? new TypeTroop[0] : new TypeTroop[] { TypeTroop.Warrior, TypeTroop.Archer, TypeTroop.Spectre, TypeTroop.Thief };
		lm.rangeCamera = new Vector2[] { new Vector2(90, 50), new Vector2(70, 50) };
		// The level is lost on time-out and won on the tower's health. The victory condition gets
		// the tower's Damageable once the tower is built below.
		lm.lossCondition = lmGo.AddComponent<ConditionLevelTimeOut>();
		ConditionHealthObject victory = lmGo.AddComponent<ConditionHealthObject>();
		lm.victoryCondition = victory;

		Root("SceneTouchManager", "SceneTouchManager").AddComponent<SceneTouchManager>();
		TroopManager tm = Root("TroopManager", "TroopManager").AddComponent<TroopManager>();
		tm.troopPrefabs = new List<Troop>();
		// Order: Warrior, Archer, Spectre, Thief. Each prefab must carry a Troop for GetComponent
		// to find.
		foreach (GameObject troop in new GameObject[] { troopWarrior, troopArcher, troopSpectre, troopThief }) tm.troopPrefabs.Add(troop.GetComponent<Troop>());
		tm.troopsPool = new List<Troop>();
		tm.troopsAlive = new List<Troop>();
		tm.typesTroops = new TypeTroop[] { TypeTroop.Warrior };
		Root("MoneyBanners", "GUIMoneyBannerManager").AddComponent<UIMoneyBannerManager>().prefabMoneyBanner = moneyBanner;

		GameObject graph = Root("Graph");
		graph.AddComponent<Graph>();
		AIGraphNode previous = null;
		// Nodes are linked one way, each to the next only. For level 0, Node0 at (0, 0, 0) leads
		// to Node1 at (10, 0, 0) and on to Node3 at (30, 0, 0), whose neighbours stay unset.
		for (int i = 0; i < paths[id].Length; i++)
		{
			AIGraphNode node = Obj("Node" + i, graph, paths[id][i].x, paths[id][i].z, true).AddComponent<AIGraphNode>();
			if (previous != null) previous.neighbours = new AIGraphNode[] { node };
			previous = node;
		}

		GameObject world = Root("World");
		GameObject ground = Obj("Ground", world, 0, 0);
		ground.AddComponent<TerrainCollider>();
		// Touches on the map land on the ground's ClickReceiver.
		ground.AddComponent<ClickReceiver>();
		// The slot sits at (0, 0, 5) in World; Program taps it by name.
		GameObject slot = Obj("EmptySlot", world, 0, 5, true);
		slot.AddComponent<BoxCollider>();
		slot.AddComponent<ClickReceiver>();
		EmptyGroundSlot groundSlot = slot.AddComponent<EmptyGroundSlot>();
		// The tutorial offers Ground and Pit only; the other levels add Crypt.
		groundSlot.barrackTypesAvailable = id == 0 ? new TypeBarrack[] { TypeBarrack.Ground, TypeBarrack.Pit } : new TypeBarrack[] { TypeBarrack.Ground, TypeBarrack.Pit, TypeBarrack.Crypt };
		GameObject tower = Obj("Tower", world, towers[id].x, towers[id].z, true);
		tower.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		tower.AddComponent<ClickReceiver>();
		victory.damageable = tower.AddComponent<Damageable>();
		victory.damageable.mInitialHealth = towersHealth[id];
		// The Enemy and the victory condition share one Damageable, so damage dealt to the enemy
		// is what wins the level.
		tower.AddComponent<Enemy>().damageable = victory.damageable;

		GameObject panel = Gui();
		// Gui built the panel under the camera, so the panel's parent holds the 2D Camera.
		GameObject camera2d = panel.transform.parent.gameObject;
		UIBlackBars bars = Obj("BlackBars", panel, 0, 0).AddComponent<UIBlackBars>();
		// The view's half-height is 384 (set in Gui), so each bar starts centred 50 units outside
		// its edge and slides 100 units in, to 334 or −334.
		bars.tweenTopBar = Bar(bars.gameObject, "Top", 434, 334);
		bars.tweenBottomBar = Bar(bars.gameObject, "Bottom", -434, -334);

		GameObject hud = Obj("InGameGUI", panel, 0, 0);
		hud.AddComponent<GUIBlockMenu>();
		UIResourcesListener resources = hud.AddComponent<UIResourcesListener>();
		resources.labelGold = Label(hud, "Gold", -450, 350);
		resources.labelEnergy = Label(hud, "Energy", -350, 350);
		resources.energySlider = Obj("EnergyBar", hud, -350, 320).AddComponent<UISlider>();
		UITimeLevelListener clock = hud.AddComponent<UITimeLevelListener>();
		clock.timeLabel = Label(hud, "Clock", 0, 350);
		clock.colorForLastSeconds = Color.red;
		clock.starsSliders = new UISlider[3];
		for (int i = 0; i < 3; i++) clock.starsSliders[i] = Obj("StarBar" + i, hud, 60 * i, 320).AddComponent<UISlider>();
		// Also handed to the intro camera below as its skip button.
		UIOneClickButton skip = Button(hud, "SkipIntro", 450, -350);
		skip.actionOk = skip.gameObject.AddComponent<ActionSkipIntro>();
		UIOneClickButton speed = Button(hud, "Speed", 450, 350);
		// The cast below holds because actionOk was just assigned an ActionAcelerateTimeScale.
		speed.actionOk = speed.gameObject.AddComponent<ActionAcelerateTimeScale>();
		((ActionAcelerateTimeScale)speed.actionOk).button = speed;

		UIBarrackSlotMenu slotMenu = Obj("BarrackSlotMenu", hud, 0, -250).AddComponent<UIBarrackSlotMenu>();
		// Shown only when the slot opens it; constructMenu is that link.
		slotMenu.gameObject.SetActive(false);
		groundSlot.constructMenu = slotMenu;
		slotMenu.barrackButtonPrefab = barrackButton;
		slotMenu.barrackButtonsParent = Obj("Buttons", slotMenu.gameObject, -100, 0);
		// Barrack buttons are laid out 100 units apart.
		slotMenu.barrackButtonsParent.AddComponent<UIGrid>().cellWidth = 100;
		slotMenu.tooltip = Obj("Tooltip", slotMenu.gameObject, 0, 120);
		slotMenu.tooltip.SetActive(false);
		slotMenu.tooltipLabel = Label(slotMenu.tooltip, "Cost", 0, -40);
		UIBarrackTooltip barrackTooltip = slotMenu.tooltip.AddComponent<UIBarrackTooltip>();
		barrackTooltip.labelName = Label(slotMenu.tooltip, "Name", 0, 40);
		barrackTooltip.labelDescription = Label(slotMenu.tooltip, "Description", 0, 20);
		barrackTooltip.labelPopulation = Label(slotMenu.tooltip, "Population", 0, 0);
		barrackTooltip.labelGold = Label(slotMenu.tooltip, "GoldPerSecond", -40, -20);
		barrackTooltip.labelMana = Label(slotMenu.tooltip, "ManaPerSecond", 40, -20);
		barrackTooltip.labelPrice = Label(slotMenu.tooltip, "Price", 0, -60);
		UIPlaceTooltip place = slotMenu.tooltip.AddComponent<UIPlaceTooltip>();
		place.positionTooltip = UIPlaceTooltip.PositionTooltip.Up; place.offset = 120;

		GameObject menuGo = Obj("BarrackMenu", hud, 0, 0, false, "BarrackMenu");
		UIBarrackMenu barrackMenu = menuGo.AddComponent<UIBarrackMenu>();
		// The menu's panel starts inactive at x −700 and springs to −400.
		barrackMenu.springMenu = Spring(menuGo, "Panel", new Vector3(-700, 0, 0), new Vector3(-400, 0, 0));
		barrackMenu.barrackPanel = Obj("Troops", barrackMenu.springMenu.gameObject, 0, 0);
		barrackMenu.troopButtonPrefab = troopButton;
		barrackMenu.slotsTooltip = Obj("SlotsTooltip", barrackMenu.springMenu.gameObject, 0, -200);
		barrackMenu.slotsTooltip.SetActive(false);
		barrackMenu.troopTooltip = Obj("TroopTooltip", barrackMenu.springMenu.gameObject, 150, 0).AddComponent<UITooltipAddTroop>();
		barrackMenu.troopTooltip.gameObject.SetActive(false);
		barrackMenu.troopTooltip.labelName = Label(barrackMenu.troopTooltip.gameObject, "Name", 0, 40);
		barrackMenu.troopTooltip.labelPower = Label(barrackMenu.troopTooltip.gameObject, "Power", 0, 20);
		barrackMenu.troopTooltip.labelDefense = Label(barrackMenu.troopTooltip.gameObject, "Defense", 0, 0);
		barrackMenu.troopTooltip.labelHealth = Label(barrackMenu.troopTooltip.gameObject, "Health", 0, -20);
		barrackMenu.troopTooltip.labelPrice = Label(barrackMenu.troopTooltip.gameObject, "Price", 0, -40);
		// As a UIDoubleButton, selling takes two taps.
		UIDoubleButton sell = Button<UIDoubleButton>(barrackMenu.springMenu.gameObject, "SellBarrack", 0, -150);
		ActionGameSellBarrack sellAction = sell.gameObject.AddComponent<ActionGameSellBarrack>();
		sellAction.parentBarrackMenu = barrackMenu;
		sell.actionOk = sellAction;
		Label(barrackMenu.springMenu.gameObject, "BarrackSellPrice", 80, -150).gameObject.AddComponent<UIUpdateBarrackSellCost>().barrackMenu = barrackMenu;

		GameObject adminGo = Obj("AdminTroops", hud, 0, -300, false, "UIAdminTroops");
		AdminTroopsPanel admin = adminGo.AddComponent<AdminTroopsPanel>();
		// The slots panel springs from 200 units below its anchor up to the anchor. The admin
		// panel also gets the barrack menu's spring.
		admin.springMenu = Spring(adminGo, "SlotsPanel", new Vector3(0, -200, 0), Vector3.zero);
		admin.panel = Obj("Slots", admin.springMenu.gameObject, 0, 0);
		admin.guiBarrackSpringMenu = barrackMenu.springMenu;
		admin.emptyButton = emptySlotButton;
		admin.troopButton = troopSlotButton;
		admin.troopsPanel = Obj("TroopsPanel", adminGo, 0, 0);
		admin.selectAllButton = Obj("SelectAll", adminGo, 400, 0);
		admin.tooltipObject = Obj("FullTooltip", adminGo, 0, 80);
		admin.tooltipLabel = Label(admin.tooltipObject, "Label", 0, 0);

		GameObject pauseAnchor = Obj("PauseAnchor", panel, -450, -350);
		pauseAnchor.AddComponent<GUIBlockMenu>();
		GameObject pauseMenu = Obj("PauseMenu", panel, 0, 0);
		pauseMenu.SetActive(false);
		pauseMenu.AddComponent<GUIBlockMenu>();
		pauseMenu.AddComponent<Animation>();
		UIOneClickButton pause = Button(pauseAnchor, "Pause", 0, 0);
		ActionShowPauseMenu show = pause.gameObject.AddComponent<ActionShowPauseMenu>();
		show.pauseMenu = pauseMenu; show.cameraGUI = camera2d.GetComponent<Camera>();
		// The game is paused before the menu is shown. On Resume, the menu is hidden before
		// ActionPauseGame, set to resume, restarts play.
		pause.actionOk = Combined(pause.gameObject, pause.gameObject.AddComponent<ActionPauseGame>(), show);
		UIOneClickButton resume = Button(pauseMenu, "Resume", 0, 100);
		ActionHidePauseMenu hide = resume.gameObject.AddComponent<ActionHidePauseMenu>();
		hide.pauseMenu = pauseMenu; hide.inGameGUIParent = hud; hide.guiPauseButtonAnchor = pauseAnchor;
		ActionPauseGame unpause = resume.gameObject.AddComponent<ActionPauseGame>();
		unpause.shouldResumeInstead = true;
		resume.actionOk = Combined(resume.gameObject, hide, unpause);
		RestartAndQuit(pauseMenu);

		UIFinalScore score = Obj("FinalScore", panel, 0, 0).AddComponent<UIFinalScore>();
		score.timeLabel = Label(score.gameObject, "Time", 0, 150);
		score.notQuickEnoughLabel = Label(score.gameObject, "NotQuickEnough", 0, 50);
		score.notQuickEnoughLabel.gameObject.SetActive(false);
		score.starsParent = Obj("Stars", score.gameObject, 0, 50).transform;
		score.starPrefab = star;
		score.victoryParentMenu = Obj("Victory", score.gameObject, 0, 0);
		score.lossParentMenu = Obj("Defeat", score.gameObject, 0, 0);
		// The buttons are added before the menus are hidden, since Obj works under inactive
		// parents too. Quit thus exists three times (pause, Victory, Defeat), and Find sees only
		// the one shown.
		RestartAndQuit(score.victoryParentMenu);
		RestartAndQuit(score.lossParentMenu);
		score.victoryParentMenu.SetActive(false);
		score.lossParentMenu.SetActive(false);

		GameObject rig = Root("UI Root (3D)", "UIRoot");
		rig.AddComponent<UIRoot>();
		iTweenPath path = rig.AddComponent<iTweenPath>();
		path.pathName = "path1";
		path.nodes = new List<Vector3> { new Vector3(-20, 15, -32), new Vector3(-10, 15, -17), new Vector3(0, 15, -12) };
		// The rig starts at path node 0, (−20, 15, −32), while the level's initial position is
		// node 2, (0, 15, −12).
		rig.transform.position = path.nodes[0];
		lm.initialPosition = path.nodes[2];
		MovementCamera intro = rig.AddComponent<MovementCamera>();
		intro.skipIntroButton = skip.gameObject;
		UIDragabbleCameraCustom drag = rig.AddComponent<UIDragabbleCameraCustom>();
		// The scene camera is a child of the rig, so it moves with the rig and keeps the 50° tilt
		// from SceneCamera.
		drag.cameraScene = SceneCamera(rig);
		drag.parentCameraScene = rig;
		lm.draggableCamera = drag;
		// Tutorial runs only for id 0, and it swaps the barrack menu's troop button prefab before
		// Economy receives that menu. Wake comes last, after every part has its fields.
		SettingsLevel(id, hud, pauseMenu, ground, drag);
		if (id == 0) Tutorial(hud, pauseAnchor, slot, tower, intro, barrackMenu);
		Combat(id, world, hud, tower);
		Economy(hud, barrackMenu, admin, tower, drag.cameraScene);
		Wake();
	}

	// The audio manager and the language tables every scene has.
	static void Common()
	{
		GameObject audio = Root("AudioManager", "AudioManager");
		audio.AddComponent<AudioListener>();
		AudioSource music = Obj("Music", audio, 0, 0).AddComponent<AudioSource>();
		// 44100 × 60 samples at 44100 Hz make a 60-second mono clip, which loops.
		music.clip = AudioClip.Create("Music", 44100 * 60, 1, 44100, false, false);
		music.loop = true;
		audio.AddComponent<AudioManager>()._musicSource = music;
		// Localization takes the language as the enum member's name.
		Root("Localization").AddComponent<Localization>().startingLanguage = Languages.English.ToString();
	}

	// The 3D camera tagged MainCamera with its UICamera, looking down on the map from its parent's place.
	static UICamera SceneCamera(GameObject parent)
	{
		GameObject go = Obj("Main Camera", parent, 0, 0, false, "MainCamera");
		// A 50° pitch about x tilts the camera down toward the map.
		go.transform.localRotation = Quaternion.Euler(50, 0, 0);
		// Renders every layer except GuiLayer.
		go.AddComponent<Camera>().cullingMask = ~(1 << GuiLayer);
		return go.AddComponent<UICamera>();
	}

	// The 2D UI: a root, the camera tagged Camera2d (orthographic, one unit a pixel) and its panel.
	static GameObject Gui()
	{
		GameObject root = Root("UI Root (2D)");
		root.layer = GuiLayer;
		root.AddComponent<UIRoot>();
		// Placed 1000 units below the world, which keeps the 2D widgets away from the 3D scene.
		root.transform.position = new Vector3(0, -1000, 0);
		GameObject go = Obj("Camera2d", root, 0, 0, false, "Camera2d");
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = true;
		// A half-height of 384 makes the view 768 units tall.
		cam.orthographicSize = 384;
		// Depth 1 draws this camera after cameras of lower depth, so the UI shows over the scene.
		cam.depth = 1;
		cam.cullingMask = 1 << GuiLayer;
		go.AddComponent<UICamera>();
		GameObject panel = Obj("Panel", go, 0, 0);
		// Sits 10 units in front of the camera, along its view axis.
		panel.transform.localPosition = new Vector3(0, 0, 10);
		return panel;
	}

	static void RestartAndQuit(GameObject menu)
	{
		// Restart goes at (0, 0) and Quit 100 units below it, in whichever menu is passed.
		UIOneClickButton restart = Button(menu, "Restart", 0, 0);
		restart.actionOk = restart.gameObject.AddComponent<ActionRestartLevel>();
		UIOneClickButton quit = Button(menu, "Quit", 0, -100);
		quit.actionOk = quit.gameObject.AddComponent<ActionQuitLevel>();
	}

	static void Prefabs()
	{
		// The base warrior deals 50 and the veteran 80. The veteran is registered under the path
		// the upgrade tree names.
		troopWarrior = MakeWarrior("Warrior", 50);
		troopVeteran = MakeWarrior("WarriorVeteran", 80);
		Host.RegisterPrefab("Troops/WarriorVeteran", troopVeteran);
		TroopPrefabs();

		// BarrackGround costs 100 and pays 0; BarrackPit costs 150 and pays 1. Each sells for half
		// its cost, 50 and 75.
		barrackGround = MakeBarrack("BarrackGround", TypeBarrack.Ground, 100, 0);
		barrackPit = MakeBarrack("BarrackPit", TypeBarrack.Pit, 150, 1);

		moneyBanner = Host.CreatePrefab("MoneyBanner");
		UIMoneyBanner banner = moneyBanner.AddComponent<UIMoneyBanner>();
		banner.seconds = 1;
		banner.springPosition = moneyBanner.AddComponent<SpringPosition>();
		banner.labelMoney = moneyBanner.AddComponent<UILabel>();

		barrackButton = Host.CreatePrefab("BarrackButton");
		barrackButton.layer = GuiLayer;
		UIDoubleButton build = Button<UIDoubleButton>(barrackButton, null, 0, 0);
		// ConditionConstructBarrack is the button's condition; its action is an
		// ActionGameConstructBarrack, whose barrack field Program compares against barrackGround.
		build.conditions = barrackButton.AddComponent<ConditionConstructBarrack>();
		build.actionOk = barrackButton.AddComponent<ActionGameConstructBarrack>();
		BarrackSlot barrackSlot = barrackButton.AddComponent<BarrackSlot>();
		barrackSlot.sprite = barrackButton.GetComponent<UISprite>(); barrackSlot.doubleButton = build;

		// the icon of a bought troop, flying from its button into its slot of the strip
		troopIndicator = Host.CreatePrefab("TroopConstructIndicator");
		troopIndicator.layer = GuiLayer;
		UITroopConstructIndicator fly = troopIndicator.AddComponent<UITroopConstructIndicator>();
		fly.tweenPosition = troopIndicator.AddComponent<TweenPosition>();
		fly.tweenPosition.duration = 0.5f;
		// Disabled, so the 0.5 s flight plays only when started.
		fly.tweenPosition.enabled = false;
		fly.troopSlot = troopIndicator.AddComponent<TroopSlot>();
		fly.troopSlot.sprite = troopIndicator.AddComponent<UISprite>();
		troopButton = TroopButton("TroopButton");

		emptySlotButton = Host.CreatePrefab("EmptySlotButton");
		emptySlotButton.layer = GuiLayer;
		emptySlotButton.AddComponent<BoxCollider>();
		emptySlotButton.AddComponent<UISprite>().spriteName = "noneTroopButton";
		emptySlotButton.AddComponent<TroopSlot>().sprite = emptySlotButton.GetComponent<UISprite>();

		troopSlotButton = Host.CreatePrefab("TroopSlotButton");
		troopSlotButton.layer = GuiLayer;
		// The sell menu sits 60 units above the slot with its spring off. Its Sell child is a
		// UIDoubleButton that runs the slot's ActionSellSlot.
		GameObject sellMenu = Obj("SellMenu", troopSlotButton, 0, 60);
		GameObject sellButton = Obj("Sell", sellMenu, 0, 0);
		troopSlotButton.AddComponent<BoxCollider>();
		UISprite slotSprite = troopSlotButton.AddComponent<UISprite>();
		troopSlotButton.AddComponent<TroopSlot>().sprite = slotSprite;
		ButtonSlotTroop slotTroop = troopSlotButton.AddComponent<ButtonSlotTroop>();
		slotTroop.sprite = slotSprite;
		ActionSellSlot sellSlot = troopSlotButton.AddComponent<ActionSellSlot>();
		sellSlot.slotGameObject = troopSlotButton;
		sellSlot.labelPrice = Label(sellMenu, "SellPrice", 0, 30);
		SpringPosition sellSpring = sellMenu.AddComponent<SpringPosition>();
		sellSpring.enabled = false;
		slotTroop.springMenu = sellMenu.AddComponent<SpringMenu>();
		slotTroop.springMenu.springPosition = sellSpring;
		sellButton.AddComponent<BoxCollider>();
		sellButton.AddComponent<UIDoubleButton>().actionOk = sellSlot;

		upgradeRoot = Host.CreatePrefab("UpgradeTroopSlot");
		upgradeRoot.layer = GuiLayer;
		// An 80 × 80 collider, larger than Clickable's 80 × 40.
		upgradeRoot.AddComponent<BoxCollider>().size = new Vector3(80, 80, 1);
		upgradeRoot.AddComponent<UISprite>();
		upgradeRoot.AddComponent<UIUpgradeButton>();
		upgradeButton = Host.CreatePrefab("UpgradeButton");
		upgradeButton.layer = GuiLayer;
		GameObject bought = Obj("Bought", upgradeButton, 0, 30);
		UIDoubleButton buyUpgrade = Button<UIDoubleButton>(upgradeButton, null, 0, 0);
		buyUpgrade.conditions = upgradeButton.AddComponent<ConditionCanPurchaseUpdateOutGame>();
		buyUpgrade.actionOk = upgradeButton.AddComponent<ActionEnableUpgrade>();
		upgradeButton.AddComponent<UIUpgradeButton>().enabledSign = bought;
		bought.AddComponent<UISprite>();
		// The Bought mark starts hidden.
		bought.SetActive(false);

		star = Host.CreatePrefab("Star");
		star.layer = GuiLayer;
		star.AddComponent<UISprite>().spriteName = "star";
		// Stars scale up from zero.
		star.AddComponent<TweenScale>().from = Vector3.zero;

		flagNext = Host.CreatePrefab("FlagNext");
		// Each flag prefab gets its own material on the Diffuse shader.
		flagNext.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
		flagDone = Host.CreatePrefab("FlagConquered");
		flagDone.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
		CombatPrefabs();
		EconomyPrefabs();
	}

	// The barrack menu's button that buys a troop of its slot's type.
	static GameObject TroopButton(string name)
	{
		// Used twice: for the normal troop button and, in the tutorial, for the copy with a sign.
		GameObject go = Host.CreatePrefab(name);
		go.layer = GuiLayer;
		UIDoubleButton buy = Button<UIDoubleButton>(go, null, 0, 0);
		buy.conditions = go.AddComponent<ConditionAddTroop>();
		// The cast below holds because actionOk was just set to an ActionAddTroop. Each bought
		// troop's indicator comes from troopIndicator.
		buy.actionOk = go.AddComponent<ActionAddTroop>();
		((ActionAddTroop)buy.actionOk).troopConstructionIndicatorPrefab = troopIndicator;
		go.AddComponent<TroopSlot>().sprite = buy.imageSprite;
		return go;
	}

	// A warrior: a troop with the skills bought for it: it loots what it hits and hits harder for each warrior alive.
	static GameObject MakeWarrior(string name, float damageAmount)
	{
		// Warriors use the base Weapon and Damage types.
		GameObject go = MakeTroop<Weapon, Damage>(name, TypeTroop.Warrior, damageAmount);
		Troop troop = go.GetComponent<Troop>();
		LootResources loot = go.AddComponent<LootResources>();
		// Looting reads the troop's own weapon and starts at 0 money.
		loot.weapon = troop.weapon; loot.amountMoney = 0;
		// The skill names match the warriors' upgrade skills in MainMenu.
		Skill<LootResourcesUpdater>(go, "LootResources").lootResources = loot;
		Skill<ForceByNumberUpdater>(go, "ForceByNumber");
		return go;
	}

	// A troop of that type: walks its path, finds enemies in its range and strikes them with its weapon W dealing a D.
	static GameObject MakeTroop<W, D>(string name, TypeTroop type, float damageAmount) where W : Weapon where D : Damage
	{
		GameObject go = Host.CreatePrefab(name);
		go.tag = "Troop";
		Troop troop = go.AddComponent<Troop>();
		// The sprite name is the type's name, for example "Warrior".
		troop.typeTroop = type; troop.sprite = type.ToString(); troop.constructionTime = 3;
		GameObject body = Obj("Body", go, 0, 0);
		// A troop costs 50 and sells for 25, and its deathCost is 10.
		troop.entityCost = Cost(go, 50, 25);
		troop.entityCost.deathCost = 10;
		go.AddComponent<Selectable>().objectsToReplace = new GameObject[0];
		troop.movementAgent = go.AddComponent<KinematicAgent>();
		troop.movementAgent.steeringAlgorithm = go.AddComponent<SteeringSeekPath>();
		troop.weapon = go.AddComponent<W>();
		troop.weapon.rate = 1;
		troop.weapon.audioWeapon = new AudioClip[0];
		D damage = go.AddComponent<D>();
		// The damage and the troop's own Damageable both carry ArmyType.BadBoys.
		damage.amount = damageAmount; damage.armyType = ArmyType.BadBoys;
		troop.weapon.damages = new Damage[] { damage };
		// The body's 0.5 collider and the range trigger sit on separate children, so the two
		// spheres are separate colliders.
		body.AddComponent<SphereCollider>().radius = 0.5f;
		troop.damageable = body.AddComponent<Damageable>();
		troop.damageable.entityArmy = ArmyType.BadBoys;
		// Sight radius 4 for every troop built here.
		Fighter(troop, 4);
		return go;
	}

	// The troop's attacker with its weapon, the range trigger that gives it enemies, and its AI (TroopAI adds the states).
	static void Fighter(Troop troop, float sight)
	{
		GameObject range = Obj("Range", troop.gameObject, 0, 0);
		GameObject ai = Obj("AI", troop.gameObject, 0, 0);
		troop.attacker = troop.gameObject.AddComponent<Attacker>();
		troop.attacker.weapon = troop.weapon;
		SphereCollider sphere = range.AddComponent<SphereCollider>();
		sphere.radius = sight; sphere.isTrigger = true;
		troop.attackRangeDetector = range.AddComponent<AttackRangeDetector>();
		troop.attackRangeDetector.attacker = troop.attacker;
		ActionTriggerer attack = ai.AddComponent<ActionTriggerer>();
		ConditionAttackerHasTarget hasTarget = ai.AddComponent<ConditionAttackerHasTarget>();
		hasTarget.attacker = troop.attacker; hasTarget.checkForNullTarget = false;
		// The AI pairs ActionAttack with the condition that the attacker has a target.
		attack.condition = hasTarget;
		// The cast below holds because action was just set to an ActionAttack.
		attack.action = ai.AddComponent<ActionAttack>();
		((ActionAttack)attack.action).attacker = troop.attacker;
	}

	// A barrack prefab registered under its name, its MoneyBarrack paying `income` gold and mana every 2 s.
	static GameObject MakeBarrack(string name, TypeBarrack type, float cost, float income)
	{
		GameObject go = Host.CreatePrefab(name);
		go.tag = Barrack.BARRACK_TAG;
		Barrack barrack = go.AddComponent<Barrack>();
		barrack.typeBarrack = type;
		barrack.sprite = "iconBarrack";
		// Each barrack holds up to 3 troops and trains Warriors only.
		barrack.m_maxPopulation = 3;
		barrack.troopsAvailable = new TypeTroop[] { TypeTroop.Warrior };
		// The sell price is half the cost: 100 gives 50.
		Cost(go, cost, cost / 2);
		MoneyBarrack money = go.AddComponent<MoneyBarrack>();
		money.amountMoney = money.amountEnergy = income;
		go.AddComponent<Selectable>().objectsToReplace = new GameObject[0];
		go.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		go.AddComponent<ClickReceiver>();
		// Registered by name, as troopVeteran is.
		Host.RegisterPrefab(name, go);
		return go;
	}

	static EntityCost Cost(GameObject go, float cost, float sellPrice)
	{
		EntityCost entityCost = go.AddComponent<EntityCost>();
		entityCost.cost = cost;
		entityCost.sellPrice = sellPrice;
		return entityCost;
	}

	// A top-level object, kept inactive until the scene is complete (Wake).
	static GameObject Root(string name, string tag = null)
	{
		// Inactive from creation, so the components added later do not wake before Wake.
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (tag != null) go.tag = tag;
		roots.Add(go);
		return go;
	}

	// Wakes the scene's objects in the order they were built.
	static void Wake()
	{
		// Activating a root also activates its children, except those set inactive themselves,
		// which stay hidden until shown.
		foreach (GameObject go in roots) go.SetActive(true);
		roots.Clear();
	}

	// A child at (x, y) in the parent's plane, or at (x, 0, y) on the map when flat.
	static GameObject Obj(string name, GameObject parent, float x, float y, bool flat = false, string tag = null)
	{
		GameObject go = new GameObject(name);
		// The parent is set first, then the local position, so the coordinates are relative to the
		// parent; for example, Obj("Node1", graph, 10, 0, true) lands at (10, 0, 0) under graph.
		// The layer is copied once and does not follow later changes to the parent.
		go.transform.parent = parent.transform;
		go.layer = parent.layer;
		go.transform.localPosition = flat ? new Vector3(x, 0, y) : new Vector3(x, y, 0);
		if (tag != null) go.tag = tag;
		return go;
	}

	static UILabel Label(GameObject parent, string name, float x, float y)
	{
		return Obj(name, parent, x, y).AddComponent<UILabel>();
	}

	static UIOneClickButton Button(GameObject parent, string name, float x, float y)
	{
		return Button<UIOneClickButton>(parent, name, x, y);
	}

	// A widget that takes touches: its collider and its sprite (on the parent itself without a name).
	static GameObject Clickable(GameObject parent, string name, float x, float y)
	{
		// A null name puts the collider and sprite on the parent itself, as the prefab buttons do.
		GameObject go = name == null ? parent : Obj(name, parent, x, y);
		go.AddComponent<BoxCollider>().size = new Vector3(80, 40, 1);
		go.AddComponent<UISprite>();
		return go;
	}

	static T Button<T>(GameObject parent, string name, float x, float y) where T : UIOneClickButton
	{
		GameObject go = Clickable(parent, name, x, y);
		T button = go.AddComponent<T>();
		// imageSprite is the sprite Clickable just added.
		button.imageSprite = go.GetComponent<UISprite>();
		return button;
	}

	static CombinedActions Combined(GameObject go, params IAction[] actions)
	{
		// The actions are kept in the given order.
		CombinedActions combined = go.AddComponent<CombinedActions>();
		combined.actions = actions;
		return combined;
	}

	static ActionActivateGameObject Activate(GameObject go, GameObject target, bool active)
	{
		ActionActivateGameObject action = go.AddComponent<ActionActivateGameObject>();
		action.gameobj = target;
		action.shouldActivate = active;
		return action;
	}

	// A black bar that slides in from `hidden` to `shown` (height) when played.
	static TweenPosition Bar(GameObject parent, string name, float hidden, float shown)
	{
		// Placed at the hidden height already and disabled, so the bar stays out of view until its
		// tween is enabled.
		TweenPosition tween = Obj(name, parent, 0, hidden).AddComponent<TweenPosition>();
		tween.from = new Vector3(0, hidden, 0);
		tween.to = new Vector3(0, shown, 0);
		tween.duration = 0.5f;
		tween.enabled = false;
		return tween;
	}

	// A menu that springs from `hidden` to `shown` (local positions); inactive until shown.
	static SpringMenu Spring(GameObject parent, string name, Vector3 hidden, Vector3 shown)
	{
		// Only the x and y of hidden are used; Obj drops its z.
		GameObject go = Obj(name, parent, hidden.x, hidden.y);
		go.SetActive(false);
		SpringPosition spring = go.AddComponent<SpringPosition>();
		spring.target = shown;
		spring.enabled = false;
		SpringMenu menu = go.AddComponent<SpringMenu>();
		menu.springPosition = spring;
		return menu;
	}
}

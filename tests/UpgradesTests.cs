/*
 * Checks the points economy of the upgrade tree and what bought upgrades change in play. WinLevels
 * records star counts through GameManager, and UpgradesManager derives its points from them.
 * MakeUpgrades builds one branch of two 2-point upgrades, so three stars buy one upgrade and four
 * buy both. Persistence is tested by saving, then calling NewWorld on the same prefs file and
 * building a fresh manager. The last two tests follow purchases into a level: first with a
 * hand-built TroopManager and heal sphere, then through MainMenu's real tree into Level02.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;
using static Play;

// Out-of-game upgrades: buying with the stars won, and what was bought in play in a level.
public class UpgradesTests
{
	// Levels 0, 1... won with these stars, recorded as the end of a level and the main menu do.
	static void WinLevels(params int[] stars)
	{
		GameManager game = GameManager.instance;
		// The levels data must be loaded before results can be saved against its levels.
		game.initialLevelsDataInfo = Resources.Load("Levels") as TextAsset;
		game.LoadData();
		for (int i = 0; i < stars.Length; i++)
		{
			// Level i's stars are saved, then the game's results as the main menu would save them;
			// each level in turn.
			game.SaveResultLevel(stars[i], i, 100f);
			game.SaveResultGame();
		}
	}

	// The upgrades menu's manager: archers, with an elite archer (2 points) and a better heal spell (2 points).
	static UpgradesManager MakeUpgrades()
	{
		GameObject prefab = Host.CreatePrefab("UpgradesManager");
		TroopInfo archer = new TroopInfo { name = "TROOP_ARCHER", typeTroop = TypeTroop.Archer, maxChildrenInSameRow = 2 };
		archer.children.Add(new TroopInfo { name = "UPGRADE_ELITE", upgrade = new TroopUpgradeInfo { cost = 2, troopPrefab = "Troops/ArcherElite" } });
		archer.children.Add(new TroopInfo { name = "UPGRADE_HEAL", upgrade = new TroopUpgradeInfo { cost = 2, skill = "HealSpell" } });
		prefab.AddComponent<UpgradesManager>().troopsInfo.Add(archer);
		// The tree is filled on the prefab before the copy is made, so the live manager starts
		// with it.
		return (Object.Instantiate(prefab) as GameObject).GetComponent<UpgradesManager>();
	}

	static TroopUpgradeInfo Upgrade(UpgradesManager upgrades, int i)
	{
		return upgrades.troopsInfo[0].children[i].upgrade;
	}

	static GameObject TroopPrefab(string name, float cost)
	{
		GameObject prefab = Host.CreatePrefab(name);
		Troop troop = prefab.AddComponent<Troop>();
		troop.typeTroop = TypeTroop.Archer;
		troop.damageable = prefab.AddComponent<Damageable>();
		troop.weapon = prefab.AddComponent<Weapon>();
		troop.weapon.damages = new Damage[0];
		troop.entityCost = prefab.AddComponent<EntityCost>();
		troop.entityCost.cost = cost;
		return prefab;
	}

	[Fact]
	public void BuyAnUpgradeWithTheStarsWonAndSaveIt()
	{
		string prefs = NewWorld();
		WinLevels(3);
		UpgradesManager upgrades = MakeUpgrades();
		// One point per star won: 3 stars give 3 points.
		Assert.Equal(3, upgrades.leftPoints);

		GameObject button = Host.CreatePrefab("UpgradeButton");
		button.AddComponent<ConditionCanPurchaseUpdateOutGame>();
		button.AddComponent<ActionEnableUpgrade>();
		button.AddComponent<UIUpgradeButton>();
		GameObject menuPrefab = Host.CreatePrefab("UpgradeMenu");
		BuildUpgradeMenu menu = menuPrefab.AddComponent<BuildUpgradeMenu>();
		menu.troopSlotPrefab = button;
		menu.upgradeButtonPrefab = button;
		// The menu builds its buttons from the live manager's tree, one per node.
		GameObject shown = Object.Instantiate(menuPrefab) as GameObject;

		UIUpgradeButton elite = System.Array.Find(shown.GetComponentsInChildren<UIUpgradeButton>(), b => b.troopInfo.name == "UPGRADE_ELITE");
		Assert.True(elite.GetComponent<ConditionCanPurchaseUpdateOutGame>().Test());
		elite.GetComponent<ActionEnableUpgrade>().Act(elite.gameObject);
		// The elite costs 2, so 3 - 2 = 1 point is left.
		Assert.Equal(1, upgrades.leftPoints);

		ActionSaveData save = new GameObject("Save").AddComponent<ActionSaveData>();
		save.updateManager = upgrades;
		save.Act(save.gameObject);

		// New run on the saved prefs: the spent points and the chosen prefab, stored under the
		// troop type's name, come back.
		NewWorld(prefs);
		Assert.Equal(1, MakeUpgrades().leftPoints);
		Assert.Equal("Troops/ArcherElite", PlayerPrefs.GetString("Archer"));
	}

	[Fact]
	public void UpgradeCostingMoreThanThePointsLeftIsRefused()
	{
		NewWorld();
		WinLevels(3);
		UpgradesManager upgrades = MakeUpgrades();
		upgrades.EnableUpgrade(Upgrade(upgrades, 0));
		ConditionCanPurchaseUpdateOutGame condition = new GameObject("Buy").AddComponent<ConditionCanPurchaseUpdateOutGame>();
		condition.SetUpgradeInfo(Upgrade(upgrades, 1));
		// With 1 point left, the 2-point heal is refused both by the menu's condition and by
		// EnableUpgrade, which leaves it disabled and the points untouched.
		Assert.False(condition.Test());
		upgrades.EnableUpgrade(Upgrade(upgrades, 1));
		Assert.False(Upgrade(upgrades, 1).enabled);
		Assert.Equal(1, upgrades.leftPoints);
	}

	[Fact]
	public void ResetGivesEveryPointBack()
	{
		NewWorld();
		// 3 + 1 = 4 points, exactly the cost of both upgrades.
		WinLevels(3, 1);
		UpgradesManager upgrades = MakeUpgrades();
		upgrades.EnableUpgrade(Upgrade(upgrades, 0));
		upgrades.EnableUpgrade(Upgrade(upgrades, 1));
		Assert.Equal(0, upgrades.leftPoints);
		new GameObject("Reset").AddComponent<ActionResetUpgradePoints>().Act(null);
		Assert.Equal(4, upgrades.leftPoints);
	}

	[Fact]
	public void BoughtTroopAndSkillAreInPlayInALevel()
	{
		NewWorld();
		WinLevels(3, 1);
		UpgradesManager upgrades = MakeUpgrades();
		upgrades.EnableUpgrade(Upgrade(upgrades, 0));
		upgrades.EnableUpgrade(Upgrade(upgrades, 1));
		// Writes the branch's choices to the prefs. Host.Reset then empties the world but not the
		// prefs, so the choice reaches the new TroopManager.
		upgrades.troopsInfo[0].SetPlayerPrefs();

		Host.Reset();
		GameObject elite = TroopPrefab("ArcherElite", 80f);
		Host.RegisterPrefab("Troops/ArcherElite", elite);
		GameObject managerPrefab = Host.CreatePrefab("TroopManager");
		TroopManager inspector = managerPrefab.AddComponent<TroopManager>();
		inspector.typesTroops = new TypeTroop[] { TypeTroop.Archer };
		inspector.troopPrefabs.Add(TroopPrefab("Archer", 50f).GetComponent<Troop>());
		inspector.troopsAlive = new List<Troop>();
		inspector.troopsPool = new List<Troop>();
		TroopManager manager = (Object.Instantiate(managerPrefab) as GameObject).GetComponent<TroopManager>();
		// The manager replaces the inspector's archer (cost 50) with the registered elite prefab,
		// and its cost, 80, is what the summary reports.
		Assert.Same(elite, manager.troopPrefabs[0].gameObject);
		Assert.Equal(80f, manager.GetTroopDataSummary(TypeTroop.Archer).cost);

		GameObject sphere = new GameObject("HealSphere");
		HealthDamage heal = sphere.AddComponent<HealthDamage>();
		heal.amount = 20f;
		HealSpellUpdater skill = sphere.AddComponent<HealSpellUpdater>();
		skill.internalName = "HealSpell";
		skill.upgradesDataInfo = Resources.Load("Skills") as TextAsset;
		// One step lets the updater read the skills file, which raises the heal from 20 to 30.
		Host.Step(0.02f);
		Assert.Equal(30f, heal.amount);
	}

	// Skills bought in MainMenu's tree with taps (two each), kept by Back; then, in Level02, each as its updater says.
	[Fact]
	public void SkillsBoughtInTheMainMenuTreeChangeTheNextLevel()
	{
		NewGame("MainMenu");
		// Three levels at 3 stars give 9 points. Tapping every skill node twice spends them all.
		WinLevels(3, 3, 3);
		Tap("Upgrades");
		Assert.Null(Find("Exit")); // the tree lies where the main menu's buttons were
		Assert.Null(Find("Play"));
		UIUpgradeButton[] nodes = Object.FindObjectsOfType(typeof(UIUpgradeButton)) as UIUpgradeButton[];
		Assert.Equal(11, nodes.Length);
		foreach (UIUpgradeButton node in nodes)
		{
			TapSeen(node.gameObject); // a touch where the player sees the node
			Assert.Equal(Localization.Localize(node.troopInfo.name), Text("UpgradeName"));
			Assert.Equal(Localization.Localize(node.troopInfo.description), Text("UpgradeDescription"));
			Assert.NotEqual(node.troopInfo.name, Text("UpgradeName")); // shown from the language table
			// A node is a skill when its upgrade names one. Other nodes are only tapped once, to
			// show their texts.
			if (node.troopUpgradeInfo != null && node.troopUpgradeInfo.skill != "") TapSeen(node.gameObject); // a skill, bought
		}
		Assert.Equal(0, UpgradesManager.instance.leftPoints);
		// The taps landed only on tree nodes: none reached the hidden Exit or Play buttons.
		Assert.False(Host.quitRequested);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Tap("Back");
		Assert.NotNull(Find("Exit"));
		Load("Level02");
		Tap("SkipIntro");

		Troop spectre = Buy(Build(Scenes.barrackCrypt), TypeTroop.Spectre);
		Tap("Ground");
		System.Collections.Generic.List<float> blows = new System.Collections.Generic.List<float>();
		Damageable barricade = Find("Barricade").GetComponent<Damageable>();
		barricade.listenersDamage += (d, amount) => blows.Add(amount);
		// Two warriors stand by the barricade. Each blow must be 51, so the skill adds 1 per
		// warrior alive.
		Troop a = Stand(TypeTroop.Warrior, 26, -20), b = Stand(TypeTroop.Warrior, 26, -21.5f);
		Host.Run(3f);
		Assert.NotEmpty(blows);
		Assert.All(blows, amount => Assert.Equal(51f, amount)); // two warriors alive: 50 + 1 each

		Damage hurt = new GameObject("Hurt").AddComponent<Damage>();
		hurt.amount = 40; hurt.armyType = ArmyType.Wizard;
		// Two hits of 40 leave the warrior at 20.
		a.damageable.ReceiveDamage(new Damage[] { hurt, hurt });
		ResourceManager resources = ResourceManager.GetResourceManager();
		// Tops energy up to exactly 100 so that the heal can be cast.
		resources.ChangeResources(0, 100 - resources.energy);
		Tap("HealButton");
		TapAt(a.transform.position);
		Host.Run(0.1f);
		Assert.Equal(70f, a.damageable.health); // 20, healed 40 and 10 more

		spectre.damageable.ReceiveDamage(new Damage[] { hurt });
		Assert.Equal(70f, spectre.damageable.health); // the aura's defence takes a quarter
		Turret turret = Find("ArcherTurret").GetComponent<Turret>();
		DamageDefense armour = turret.damageable.damageDefenses[0];
		float defence = armour.defensePercentage;
		Stand(TypeTroop.Warrior, -27, -2);
		Stand(spectre, -27, 2);
		Host.Run(2f);
		Assert.Same(spectre.damageable, turret.target); // first, though the warrior is healthier
		Assert.True(armour.defensePercentage < defence); // each spectre hit wears it down

		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("es-ES"); // a device that writes 0,5
		// Only the archer's first shots run under this culture.
		Stand(TypeTroop.Archer, -20, 13);
		Host.Run(1.3f);
		CultureInfo.CurrentCulture = culture;
		Assert.NotNull(Find("Hut").GetComponent<DamageForTime>()); // its arrow's acid burns on
		Assert.Equal(0.5f, Find("Hut").GetComponent<DamageForTime>().rate); // each half second, as the skills file says
		Assert.Empty(Host.errors);
	}
}

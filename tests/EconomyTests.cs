/*
 * Plays the second level's scenes through the player's own inputs and checks gold, energy,
 * barracks, troops, selection and orders. Each test builds a fresh world, either through Play or
 * through NewWorld and loading the level by hand when the intro must stay up. Taps, drags and time
 * steps go through Host, and assertions read the live objects. Many actions are tapped twice,
 * because the first tap shows a tooltip and the second acts. Every test ends by requiring
 * Host.errors to be empty.
 */
using UnityEngine;
using Xunit;
using static Play;

// Gold and energy, barracks, troops, selection and orders played through the
// scenes of example/, started as the player starts them, and the rules they rest on.
public class EconomyTests
{
	// A new world on the scenes of example/ in the second level (400 gold), the intro skipped.
	static void Play()
	{
		NewGame("Level02");
		// Skipping the intro also starts the income; the no-income test shows gold and energy stay
		// still until this tap.
		Tap("SkipIntro");
	}

	/// <summary>
	/// GetResourceManager is called on every read, and the test class never caches the manager.
	/// </summary>
	static ResourceManager Res { get { return ResourceManager.GetResourceManager(); } }

	/// <summary>
	/// The band is inclusive on both sides, so with the default 0.5 a value of 149.6 passes for 150
	/// but 149.4 fails.
	/// </summary>
	static void Near(float expected, float actual, float tolerance = 0.5f)
	{
		Assert.InRange(actual, expected - tolerance, expected + tolerance);
	}

	/// <summary>
	/// Compares the length of the difference vector, so the error may fall on any axis, up to 0.1
	/// by default.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.1f)
	{
		Assert.True((expected - actual).magnitude <= tolerance, "expected " + expected + ", got " + actual);
	}

	static TroopSlot[] Strip()
	{
		// Holds the barrack menu's three troop slots, and is empty once that menu has hidden.
		return One<AdminTroopsPanel>().panel.GetComponentsInChildren<TroopSlot>();
	}

	[Fact]
	public void ATapOnTheSlotListsItsBarracksTheFirstTapShowsTheTooltipTheSecondBuilds()
	{
		Play();
		Tap("EmptySlot");
		Assert.NotNull(BuildButton(Scenes.barrackGround));
		Assert.NotNull(BuildButton(Scenes.barrackPit));
		Assert.NotNull(BuildButton(Scenes.barrackCrypt));
		// Exactly three build buttons, one for each barrack type the slot offers.
		Assert.Equal(3, One<UIBarrackSlotMenu>().barrackButtonsParent.transform.childCount);

		UIBarrackTooltip tooltip = null;
		// Ground, Crypt, then Pit, so the tooltip left open is the pit's, and the label checks
		// below are the pit's values.
		foreach (GameObject type in new GameObject[] { Scenes.barrackGround, Scenes.barrackCrypt, Scenes.barrackPit })
		{
			GameObject button = BuildButton(type);
			TapSeen(button); // at the pixel where the player sees it
			tooltip = One<UIBarrackTooltip>();
			Assert.Equal(type.GetComponent<Barrack>().typeBarrack.ToString(), tooltip.labelName.text);
			// The tooltip sits 120 units above whichever button was last tapped.
			Near(button.transform.position + new Vector3(0, 120, 0), tooltip.transform.position); // over its button
		}
		Assert.Equal("3", tooltip.labelPopulation.text);
		Assert.Equal("0.5", tooltip.labelGold.text);
		Assert.Equal("0.5", tooltip.labelMana.text);
		Assert.Equal("150", tooltip.labelPrice.text);
		// One tap on each button has only shown tooltips and built nothing.
		Assert.Null(One<Barrack>());
		Tap(BuildButton(Scenes.barrackGround));
		// After the ground button's tap its income labels read " 0 ", with a space on each side.
		Assert.Equal(" 0 ", tooltip.labelGold.text); // the ground barrack brings in nothing
		Assert.Equal(" 0 ", tooltip.labelMana.text);

		Tap("Ground");
		// A tap on open ground closes the slot menu.
		Assert.Null(Find("BarrackSlotMenu"));
		Tap("EmptySlot"); // opened again, the buttons side by side again
		Near(BuildButton(Scenes.barrackPit).transform.position + new Vector3(100, 0, 0), BuildButton(Scenes.barrackCrypt).transform.position);
		TapSeen(BuildButton(Scenes.barrackPit));
		// Gold is read between the two taps, so only the second tap's build cost of 150 is
		// measured.
		float gold = Res.gold;
		TapSeen(BuildButton(Scenes.barrackPit));
		Barrack barrack = One<Barrack>();
		Assert.Equal(TypeBarrack.Pit, barrack.typeBarrack);
		Near(gold - 150, Res.gold);
		// The barrack takes the slot's place at (0, 0, 5) and faces −z.
		Near(new Vector3(0, 0, 5), barrack.transform.position);
		Near(new Vector3(0, 0, -1), barrack.transform.forward);
		Assert.Null(Find("EmptySlot"));
		Assert.Same(barrack, One<UIBarrackMenu>().barrack);
		Assert.False(One<UIBarrackMenu>().springMenu.IsHidden);
		// Building opens the barrack menu with its three troop slots.
		Assert.Equal(3, Strip().Length);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheBarrackMenuOpensOnTheBarrackClosesElsewhereAndSellingRefundsAndLeavesTheSlot()
	{
		Play();
		Barrack barrack = Build(Scenes.barrackGround);
		Buy(barrack, TypeTroop.Warrior);
		UIBarrackMenu menu = One<UIBarrackMenu>();
		Tap("Ground");
		// One second lets the spring menu finish hiding.
		Host.Run(1f);
		Assert.True(menu.springMenu.IsHidden);
		Assert.Empty(Strip());

		Tap(barrack.gameObject);
		Assert.False(menu.springMenu.IsHidden);
		Assert.Same(barrack, menu.barrack);
		Assert.Equal(3, Strip().Length);
		// 75 is the barrack's own 50 plus its warrior's 25.
		Assert.Equal("75", Text("BarrackSellPrice")); // its own price and its warrior's

		float gold = Res.gold;
		Tap("SellBarrack");
		Tap("SellBarrack");
		Host.Run(1f);
		// 50 and 25 are the two sell prices, and 2 matches the two gold a second that the income
		// test shows, earned during the one-second run.
		Near(gold + 50 + 25 + 2, Res.gold);
		Assert.Null(One<Barrack>());
		Assert.True(menu.springMenu.IsHidden);
		EmptyGroundSlot slot = One<EmptyGroundSlot>();
		Near(new Vector3(0, 0, 5), slot.transform.position);
		// The returned slot offers all three barrack types again, in this order.
		Assert.Equal(new TypeBarrack[] { TypeBarrack.Ground, TypeBarrack.Pit, TypeBarrack.Crypt }, slot.barrackTypesAvailable);
		Tap(slot.gameObject);
		Tap(BuildButton(Scenes.barrackGround));
		Tap(BuildButton(Scenes.barrackGround));
		// With no troop bought, the sell price is the barrack's 50 alone.
		Assert.Equal("50", Text("BarrackSellPrice")); // the new barrack's own price
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheFirstTapShowsTheTroopTheSecondBuysItAndItWalksToTheRallyPoint()
	{
		Play();
		Barrack barrack = Build(Scenes.barrackGround);
		Tap(BuyButton(TypeTroop.Warrior));
		UITooltipAddTroop tooltip = One<UITooltipAddTroop>();
		Assert.Equal("Warrior", tooltip.labelName.text);
		Assert.Equal("50", tooltip.labelPower.text);
		Assert.Equal("0", tooltip.labelDefense.text);
		Assert.Equal("100", tooltip.labelHealth.text);
		Assert.Equal("50", tooltip.labelPrice.text);
		// A single tap on the buy button only shows the tooltip.
		Assert.Null(One<Troop>());

		float gold = Res.gold;
		Tap(BuyButton(TypeTroop.Warrior));
		Troop troop = One<Troop>();
		Near(gold - 50, Res.gold);
		// The troop fills index 0 both in troopsAlive and in troopsInConstruct.
		Assert.Same(troop, barrack.troopsAlive[0]);
		Assert.Equal(TypeTroop.Warrior, barrack.troopsInConstruct[0].typeTroop);
		// Only the first of the three slots is taken, so the other two read None.
		Assert.Equal(new TypeTroop[] { TypeTroop.Warrior, TypeTroop.None, TypeTroop.None }, System.Array.ConvertAll(Strip(), s => s.typeTroop));
		Assert.Equal("Warrior", Strip()[0].sprite.spriteName);
		UITroopConstructIndicator icon = One<UITroopConstructIndicator>();
		Assert.Equal("Warrior", icon.troopSlot.sprite.spriteName);
		Host.Run(0.6f);
		// After 0.6 s the construction icon has reached the end of its tween.
		Near(icon.tweenPosition.to, icon.transform.position); // flown from its button into the slot strip
		Host.Run(1.9f);
		// By 2.5 s after purchase the troop stands at the rally point.
		Near(barrack.rallyPointPosition, troop.transform.position);

		troop.transform.position = barrack.transform.position; // one standing in the barrack is pushed out towards its node
		troop.GetComponentInChildren<SteeringSeekPath>().path = null;
		Host.Run(1f);
		// With its path cleared, a troop placed at the barrack's centre ends one unit from it,
		// along the direction to the closest node.
		Near(barrack.transform.position + (barrack.closestNodePosition - barrack.transform.position).normalized, troop.transform.position);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ADeadTroopCostsItsDeathCostAndIsRebuiltFromThePoolAfterItsConstructionTime()
	{
		Play();
		Barrack barrack = Build(Scenes.barrackGround);
		Troop troop = Buy(barrack, TypeTroop.Warrior);
		Host.Run(1f);
		float gold = Res.gold;
		troop.damageable.ForceDead();
		// One 0.02 s step is enough for the death cost of 10 to be charged.
		Host.Step(0.02f);
		Near(gold - 10, Res.gold);
		Assert.False(troop.gameObject.activeSelf);
		Assert.Contains(troop, One<TroopManager>().troopsPool);
		UIMoneyBanner banner = One<UIMoneyBanner>();
		Assert.Equal("_COINS_ -10", banner.labelMoney.text);
		// A loss shows as a red banner with a negative amount.
		Assert.Equal(Color.red, banner.labelMoney.color);
		Host.Run(0.1f);
		Assert.True(barrack.isBusy);
		Assert.NotNull(Find("BusyIcon"));
		// About 0.12 s into the rebuild, the slot's fill is expected to be only a small fraction.
		Assert.InRange(Strip()[0].sprite.fillAmount, 0.01f, 0.1f);

		Host.Run(3f);
		Assert.True(troop.gameObject.activeSelf);
		Assert.Same(troop, barrack.troopsAlive[0]);
		Assert.DoesNotContain(troop, One<TroopManager>().troopsPool);
		// The troop is rebuilt from the pool as the same object, at full health of 100.
		Assert.Equal(100f, troop.damageable.health);
		Assert.False(barrack.isBusy);
		Assert.Null(Find("BusyIcon"));
		Assert.Equal(1f, Strip()[0].sprite.fillAmount);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void SellingAFilledSlotGivesItsSellPriceBackAndEmptiesIt()
	{
		Play();
		Barrack barrack = Build(Scenes.barrackGround);
		Buy(barrack, TypeTroop.Warrior);
		Tap(Strip()[0].gameObject);
		// Tapping a filled slot shows its sell price of 25.
		Assert.Equal("25", Text("SellPrice"));
		float gold = Res.gold;
		Tap("Sell");
		// Only the second tap on Sell sells.
		Tap("Sell");
		Near(gold + 25, Res.gold);
		Assert.Equal(TypeTroop.None, barrack.troopsInConstruct[0].typeTroop);
		// Selling empties the slot for both the barrack and the strip.
		Assert.Equal(new TypeTroop[] { TypeTroop.None, TypeTroop.None, TypeTroop.None }, System.Array.ConvertAll(Strip(), s => s.typeTroop));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheRallyPointButtonShowsThePosterAndTheNextGroundTapSetsWhereNewTroopsGo()
	{
		Play();
		Barrack barrack = Build(Scenes.barrackGround);
		Tap("RallyPoint");
		Assert.Equal(Localization.Localize("TIP_BARRACK_SET_RALLY_POINT"), Find("RallyPointPoster").GetComponentInChildren<UILabel>().text);
		Vector3 point = new Vector3(-3, 0, 3);
		// The ground tap that follows the poster sets the rally point, moves the GoodRallyPoint
		// marker there and removes the poster.
		TapAt(point);
		Near(point, barrack.rallyPointPosition);
		Assert.Null(Find("RallyPointPoster"));
		Near(point, Find("GoodRallyPoint").transform.position);
		// The barrack menu stays open while the rally point is placed.
		Assert.False(One<UIBarrackMenu>().springMenu.IsHidden);
		Troop troop = Buy(barrack, TypeTroop.Warrior);
		Host.Run(5f);
		// A troop bought later walks to the new point within 5 s, to within 0.5.
		Near(point, troop.transform.position, 0.5f);

		Tap("RallyPoint");
		// A second tap on the button withdraws the poster, so the ground tap after it leaves the
		// rally point unchanged.
		Tap("RallyPoint");
		Assert.Null(Find("RallyPointPoster"));
		TapAt(new Vector3(3, 0, 3));
		Near(point, barrack.rallyPointPosition);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void APressOrADragSelectsTroopsTheTroopsPanelCountsThemAndKeepsOneTypeSelectAllAndDeselect()
	{
		Play();
		Barrack barrack = Build(Scenes.barrackPit);
		Troop warrior = Buy(barrack, TypeTroop.Warrior);
		Troop archer = Buy(barrack, TypeTroop.Archer);
		Tap("Ground");
		Host.Run(3f);
		SetAttackPoint orders = One<SetAttackPoint>();
		// Dragging to the same point acts as a press; both troops stand together at the rally
		// point, so the press picks up both.
		Host.Drag(OnScreen(warrior.transform.position), OnScreen(warrior.transform.position));
		Assert.Equal(2, orders.troops.Count);
		Assert.Equal("Warrior 1, Archer 1", Panel());

		// Tapping a type in the panel narrows the selection to that type.
		Tap(PanelSlot(TypeTroop.Archer));
		Host.Run(0.1f);
		Assert.Equal(new Troop[] { archer }, orders.troops.ToArray());
		Assert.Equal("Archer 1", Panel());
		// The order moves the archer away, so the later drag has to span two positions.
		TapAt(new Vector3(-5, 0, 4));
		Host.Run(3f);
		Tap("Deselect");
		Assert.Empty(orders.troops);
		// With nothing selected the panel has no slots, and Panel gives "".
		Assert.Equal("", Panel());

		// A drag from one troop to the other selects both again.
		Host.Drag(OnScreen(warrior.transform.position), OnScreen(archer.transform.position));
		Assert.Equal(2, orders.troops.Count);
		Tap("Deselect");
		Tap("SelectAll");
		Assert.Equal(2, orders.troops.Count);
		Assert.Equal("Warrior 1, Archer 1", Panel());
		Assert.Empty(Host.errors);
	}

	// The troops panel: each selected type with its count.
	static string Panel()
	{
		// The 0.04 s run lets the panel refresh before it is read.
		Host.Run(0.04f);
		System.Collections.Generic.List<string> types = new System.Collections.Generic.List<string>();
		foreach (TroopSlot slot in One<TroopsPanel>().GetComponentsInChildren<TroopSlot>())
			types.Add(slot.typeTroop + " " + slot.label.text);
		return string.Join(", ", types);
	}

	static GameObject PanelSlot(TypeTroop type)
	{
		foreach (TroopSlot slot in One<TroopsPanel>().GetComponentsInChildren<TroopSlot>())
			if (slot.typeTroop == type) return slot.gameObject;
		// Null when the panel does not list that type.
		return null;
	}

	static Vector3 PathEnd(Troop troop)
	{
		System.Collections.Generic.List<Vector3> path = troop.GetComponentInChildren<SteeringSeekPath>().mPath;
		// Takes the last point of the steering path, so it needs a path with at least one point.
		return path[path.Count - 1];
	}

	[Fact]
	public void AGroundTapSendsTheSelectionAlongItsPathATapOnAnEnemyGivesArchersTheirTargetAndStopHaltsThem()
	{
		Play();
		Barrack barrack = Build(Scenes.barrackPit);
		Troop warrior = Buy(barrack, TypeTroop.Warrior);
		RangedTroop archer = (RangedTroop)Buy(barrack, TypeTroop.Archer);
		Tap("Ground");
		Host.Run(3f);
		Host.Drag(OnScreen(warrior.transform.position), OnScreen(warrior.transform.position));
		Vector3 point = new Vector3(-17, 0, 8);
		TapAt(point);
		foreach (Troop troop in new Troop[] { warrior, archer })
		{
			Near(point, PathEnd(troop));
			// Each path ends at the tapped point and passes through Node1 on the way.
			Assert.Contains(Find("Node1").transform.position, troop.GetComponentInChildren<SteeringSeekPath>().mPath);
		}
		Near(point, Find("GoodRallyPoint").transform.position);
		Host.Run(8f);
		// Within 8 s the archer reaches the point, to within 0.5.
		Near(point, archer.transform.position, 0.5f);

		Damageable tower = Find("Tower").GetComponent<Damageable>();
		Tap(tower.gameObject);
		// Tapping the enemy tower gives the selected archer the tower as both its range target and
		// its death-check target, and ends its path at the tower.
		Assert.Same(tower, archer.conditionEnemyInRange.target);
		Assert.Same(tower, archer.conditionDeadTarget.damageable);
		Near(tower.transform.position, PathEnd(archer));
		Host.Run(0.5f);
		Tap("Stop");
		Vector3 stopped = archer.transform.position;
		// Stop marks the path as arrived, and the archer then holds still for the next second.
		Assert.True(archer.GetComponentInChildren<SteeringSeekPath>().hasArrived);
		Host.Run(1f);
		Near(stopped, archer.transform.position);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ABarrackOffScreenShowsItsShortcutWhichOpensItsMenu()
	{
		Play();
		Barrack barrack = Build(Scenes.barrackGround);
		Tap("Ground");
		Host.Run(1f);
		// No shortcut appears while the barrack is on screen.
		Assert.Null(Find("Shortcut"));
		// The drag pans the view until the barrack leaves the screen.
		Host.Drag(OnScreen(new Vector3(-6, 0, 2)), OnScreen(new Vector3(10, 0, 2)));
		Host.Run(0.5f);
		GameObject shortcut = Find("Shortcut");
		Assert.NotNull(shortcut);
		// Panning also hides the barrack menu.
		Assert.True(One<UIBarrackMenu>().springMenu.IsHidden);
		Vector3 seen = Camera.main.WorldToViewportPoint(shortcut.transform.position); // the shortcuts' camera sees as the scene's
		// The shortcut's centre sits 35 pixels in from the right edge.
		Near(1 - 35f / Screen.width, seen.x, 0.001f); // at the screen's right edge, towards the barrack
		// Host.Tap takes screen pixels, so the viewport point is scaled by the screen size.
		Host.Tap(new Vector2(seen.x * Screen.width, seen.y * Screen.height));
		Host.Run(0.04f);
		Assert.False(One<UIBarrackMenu>().springMenu.IsHidden);
		Assert.Same(barrack, One<UIBarrackMenu>().barrack);
		Host.Drag(OnScreen(new Vector3(6, 0, 2)), OnScreen(new Vector3(-10, 0, 2)));
		Host.Run(0.5f);
		// Once the view pans back, the shortcut goes away again.
		Assert.Null(Find("Shortcut"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void GoldStartsAsTheLevelSaysComesInOnceItBeginsAMoneyBarrackPaysAndTheHudFollows()
	{
		NewWorld();
		Scenes.RegisterAll();
		// Loading the level by hand, rather than through Play, keeps the intro on screen.
		Application.LoadLevel("Level02");
		Host.Run(1f);
		Assert.Equal(400f, Res.gold);
		Assert.Equal("400", Text("Gold"));
		Assert.Equal("0", Text("Energy"));

		Tap("SkipIntro");
		Host.Run(5f);
		// 410.2 and 5.1 fit two gold and one energy a second, the same rates as in the pit case
		// below.
		Near(410.2f, Res.gold);
		Near(5.1f, Res.energy, 0.2f);
		// The HUD shows gold floored to a whole number.
		Assert.Equal(Mathf.FloorToInt(Res.gold).ToString(), Text("Gold"));
		Assert.Equal("5", Text("Energy"));
		// The bar shows energy as a fraction of 100.
		Assert.Equal(Res.energy / 100f, Find("EnergyBar").GetComponent<UISlider>().sliderValue);

		Barrack pit = Build(Scenes.barrackPit);
		float gold = Res.gold, energy = Res.energy;
		Host.Run(2.1f);
		// 2 × 2.1 is the base gold, and the extra 1 is the pit's first payment; energy gains 2.1
		// from the base rate plus the pit's 1.
		Near(gold + 2 * 2.1f + 1, Res.gold, 0.2f);
		Near(energy + 2.1f + 1, Res.energy, 0.2f);
		System.Collections.Generic.List<string> banners = new System.Collections.Generic.List<string>();
		foreach (UIMoneyBanner banner in Object.FindObjectsOfType(typeof(UIMoneyBanner)) as UIMoneyBanner[])
			banners.Add(banner.labelMoney.text + (banner.labelMoney.color == Color.yellow ? " yellow" : banner.labelMoney.color == Color.cyan ? " cyan" : ""));
		banners.Sort();
		// Sorting makes the order fixed: coins are shown in yellow and mana in cyan.
		Assert.Equal(new string[] { "_COINS_ 1 yellow", "_MANA_ 1 cyan" }, banners.ToArray());
		Assert.Empty(Host.errors);
	}

	// Rules

	[Fact]
	public void NoIncomeBeforeTheLevelBeginsAndEnergyStopsAtMaxEnergy()
	{
		NewWorld();
		Scenes.RegisterAll();
		Application.LoadLevel("Level02");
		// Three seconds with the intro still up bring in nothing.
		Host.Run(3f);
		Assert.Equal(400f, Res.gold);
		Assert.Equal(0f, Res.energy);
		Tap("SkipIntro");
		// 105 s outlasts the 100 s that one energy a second needs, so energy stops at exactly 100.
		Host.Run(105f, 0.1f);
		Assert.Equal(100f, Res.energy);
		Assert.Equal("100", Text("Energy"));
		Assert.Equal(1f, Find("EnergyBar").GetComponent<UISlider>().sliderValue);
		// Gold keeps rising with no cap: 400 + 2 × 105 = 610.
		Near(610f, Res.gold, 1f);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheTowerPaysForEachStretchOfHealthItLosesAndForItsFall()
	{
		Play();
		Damageable tower = Find("Tower").GetComponent<Damageable>();
		Damage hit = new GameObject("Hit").AddComponent<Damage>();
		// A bare Damage component from the BadBoys army is applied straight to the tower.
		hit.armyType = ArmyType.BadBoys;
		float gold = Res.gold;
		// The totals run 300, 750, 1950 and 3000, so the stretches crossed run 0, 1, 3 and 5, and
		// the last hit fells the tower.
		float[] amounts = { 300, 450, 1200, 1050 }, paid = { 0, 5, 15, 120 }; // of 3000, in stretches of 600
		for (int i = 0; i < amounts.Length; i++)
		{
			hit.amount = amounts[i];
			tower.ReceiveDamage(new Damage[] { hit });
			// paid is cumulative and compared exactly: 5 for one stretch, 15 for three, then 120
			// once the fall is added.
			Assert.Equal(gold + paid[i], Res.gold);
		}
		Assert.True(tower.isDead);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ABarrackIsRefusedWhenTheGoldIsShort()
	{
		Play();
		// 90 is set below the ground barrack's price.
		Res.gold = 90;
		Tap("EmptySlot");
		Tap(BuildButton(Scenes.barrackGround));
		Tap(BuildButton(Scenes.barrackGround));
		Assert.Null(One<Barrack>());
		Near(90f, Res.gold);
		Assert.NotNull(Find("EmptySlot"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ATroopIsRefusedWhenTheSlotsAreFullOrTheGoldIsShort()
	{
		Play();
		Barrack barrack = Build(Scenes.barrackGround);
		for (int i = 0; i < 3; i++) Assert.NotNull(Buy(barrack, TypeTroop.Warrior));
		// Three warriors fill all three slots, and the FullTooltip appears.
		Assert.NotNull(Find("FullTooltip"));
		float gold = Res.gold;
		Tap(BuyButton(TypeTroop.Warrior));
		Tap(BuyButton(TypeTroop.Warrior));
		// With the slots full, buying neither charges gold nor adds a troop.
		Near(gold, Res.gold);
		Assert.Equal(3, One<TroopManager>().troopsAlive.Count);

		Tap(Strip()[2].gameObject);
		Tap("Sell");
		Tap("Sell");
		// Selling the third troop frees its slot and removes the FullTooltip.
		Assert.Null(Find("FullTooltip"));
		Res.gold = 40;
		Tap(BuyButton(TypeTroop.Warrior));
		Tap(BuyButton(TypeTroop.Warrior));
		// 40 is below the warrior's 50, so the purchase is refused and the slot stays None.
		Near(40f, Res.gold);
		Assert.Equal(TypeTroop.None, barrack.troopsInConstruct[2].typeTroop);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void EachTroopIsRebuiltAfterItsOwnConstructionTimeAndEachDeathCostsItsDeathCostOnce()
	{
		Play();
		Barrack barrack = Build(Scenes.barrackPit);
		Troop warrior = Buy(barrack, TypeTroop.Warrior);
		Troop archer = Buy(barrack, TypeTroop.Archer);
		// Stopping the income over time means gold changes only through deaths.
		Res.amountGoldForTime = 0;
		Host.Run(1f);
		float gold = Res.gold;
		warrior.damageable.ForceDead();
		archer.damageable.ForceDead();
		// A second death of the same warrior is not charged again.
		warrior.damageable.ForceDead();
		Host.Run(0.1f);
		// The warrior's 10 and the archer's 15, each charged once.
		Assert.Equal(gold - 10 - 15, Res.gold);
		Assert.Equal(2, One<TroopManager>().troopsPool.Count);
		Host.Run(2.8f);
		// The warrior returns between 2.9 and 3.1 s after its death.
		Assert.False(warrior.gameObject.activeSelf);
		Host.Run(0.2f);
		Assert.True(warrior.gameObject.activeSelf);
		Assert.False(archer.gameObject.activeSelf);
		Host.Run(1f);
		// The archer takes longer, returning between 3.1 and 4.1 s.
		Assert.True(archer.gameObject.activeSelf);
		Assert.Empty(One<TroopManager>().troopsPool);
		// The rebuilt troops keep their slots, and the third slot stays null.
		Assert.Equal(new Troop[] { warrior, archer, null }, barrack.troopsAlive);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AnOrderOrARallyPointBehindAWallGoesToTheNearestNodeAndTapsOnBarracksAreNoOrders()
	{
		Play();
		SetAttackPoint orders = One<SetAttackPoint>();
		AIGraphNode node = Find("Node0").GetComponent<AIGraphNode>();
		Assert.True(orders.IsPointValid(null, node, new Vector3(-3, 0, 3)));
		// From Node0, (−3, 0, 3) counts as reachable, while (−4, 0, −6) lies behind a wall.
		Assert.False(orders.IsPointValid(null, node, new Vector3(-4, 0, -6)));

		Barrack barrack = Build(Scenes.barrackGround);
		// A point on a barrack is never a valid order point.
		Assert.False(orders.IsPointValid(barrack.gameObject, node, barrack.transform.position));
		Tap("RallyPoint");
		TapAt(new Vector3(-3, 0, 3));
		Tap("RallyPoint");
		TapAt(new Vector3(-4, 0, -6));
		// The refused second point leaves the first rally point in place and shows a
		// WrongRallyPoint marker.
		Near(new Vector3(-3, 0, 3), barrack.rallyPointPosition);
		Assert.NotNull(Find("WrongRallyPoint"));

		Troop troop = Buy(barrack, TypeTroop.Warrior);
		Tap("Ground");
		Host.Run(4f);
		Host.Drag(OnScreen(troop.transform.position), OnScreen(troop.transform.position));
		TapAt(new Vector3(-4, 0, -6));
		// An order behind the wall sends the troop to Node0's position instead.
		Near(node.position, PathEnd(troop));
		Assert.NotNull(Find("WrongRallyPoint"));
		Tap(barrack.gameObject);
		Near(node.position, PathEnd(troop));
		// A tap on a barrack gives no order: the path end and the one-troop selection both stay as
		// they were.
		Assert.Single(orders.troops);
		Assert.Empty(Host.errors);
	}
}

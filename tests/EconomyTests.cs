using System.IO;
using UnityEngine;
using Xunit;

// Gold and energy, barracks, troops, selection and orders (issue 8): J10-J18 and J40 played through the
// scenes of example/, started as the player starts them, and the rules they rest on.
public class EconomyTests
{
	// A new world on the scenes of example/ in the third level (500 gold), the intro skipped; the tower
	// put out of the troops' way unless they are to fight it (its fall would end the level).
	static void Play(bool towerInTheWay = false)
	{
		Host.Reset();
		Host.playerPrefsPath = Path.GetTempFileName();
		Scenes.RegisterAll();
		Application.LoadLevel("Level03");
		Host.Run(0.2f);
		Tap(Find("SkipIntro"));
		if (!towerInTheWay) Find("Tower").transform.position = new Vector3(8, 0, 10);
	}

	static ResourceManager Res { get { return ResourceManager.GetResourceManager(); } }

	static GameObject Find(string name)
	{
		return Scenes.Find(name);
	}

	static T One<T>() where T : Object
	{
		return Object.FindObjectOfType(typeof(T)) as T;
	}

	// The player's touch on an object, a frame after it appeared (buttons read their state in Update).
	static void Tap(GameObject go)
	{
		Assert.NotNull(go);
		Host.Run(0.04f);
		Host.Tap(go);
		Host.Run(0.04f);
	}

	// The player's touch on the map at that point.
	static void TapAt(Vector3 point)
	{
		Host.Run(0.04f);
		Host.Tap(OnScreen(point));
		Host.Run(0.04f);
	}

	static Vector2 OnScreen(Vector3 point)
	{
		Vector3 v = Camera.main.WorldToViewportPoint(point);
		return new Vector2(v.x * Screen.width, v.y * Screen.height);
	}

	static void Near(float expected, float actual, float tolerance = 0.5f)
	{
		Assert.InRange(actual, expected - tolerance, expected + tolerance);
	}

	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.1f)
	{
		Assert.True((expected - actual).magnitude <= tolerance, "expected " + expected + ", got " + actual);
	}

	// The build button of that barrack type in the slot menu.
	static GameObject BuildButton(GameObject barrackPrefab)
	{
		foreach (ActionGameConstructBarrack b in Object.FindObjectsOfType(typeof(ActionGameConstructBarrack)) as ActionGameConstructBarrack[])
			if (b.barrack == barrackPrefab) return b.gameObject;
		return null;
	}

	// Tap the empty slot, then the barrack type twice.
	static Barrack Build(GameObject barrackPrefab)
	{
		Tap(Find("EmptySlot"));
		Tap(BuildButton(barrackPrefab));
		Tap(BuildButton(barrackPrefab));
		return One<Barrack>();
	}

	static GameObject BuyButton(TypeTroop type)
	{
		foreach (ActionAddTroop a in Object.FindObjectsOfType(typeof(ActionAddTroop)) as ActionAddTroop[])
			if (a.typeTroop == type) return a.gameObject;
		return null;
	}

	// Tap the troop type twice in the open barrack menu; the troop built, or null.
	static Troop Buy(Barrack barrack, TypeTroop type)
	{
		Tap(BuyButton(type));
		Tap(BuyButton(type));
		foreach (Troop troop in barrack.troopsAlive)
			if (troop != null && troop.typeTroop == type) return troop;
		return null;
	}

	static TroopSlot[] Strip()
	{
		return One<AdminTroopsPanel>().panel.GetComponentsInChildren<TroopSlot>();
	}

	[Fact]
	public void J11_ATapOnTheSlotListsItsBarracksTheFirstTapShowsTheTooltipTheSecondBuilds()
	{
		Play();
		Tap(Find("EmptySlot"));
		Assert.NotNull(BuildButton(Scenes.barrackGround));
		Assert.NotNull(BuildButton(Scenes.barrackPit));
		Assert.Equal(2, One<UIBarrackSlotMenu>().barrackButtonsParent.transform.childCount);

		Tap(BuildButton(Scenes.barrackPit));
		UIBarrackTooltip tooltip = One<UIBarrackTooltip>();
		Assert.Equal("Pit", tooltip.labelName.text);
		Assert.Equal("3", tooltip.labelPopulation.text);
		Assert.Equal("0.5", tooltip.labelGold.text);
		Assert.Equal("0.5", tooltip.labelMana.text);
		Assert.Equal("150", tooltip.labelPrice.text);
		Assert.Null(One<Barrack>());

		float gold = Res.gold;
		Tap(BuildButton(Scenes.barrackPit));
		Barrack barrack = One<Barrack>();
		Assert.Equal(TypeBarrack.Pit, barrack.typeBarrack);
		Near(gold - 150, Res.gold);
		Near(new Vector3(0, 0, 5), barrack.transform.position);
		Near(new Vector3(0, 0, -1), barrack.transform.forward);
		Assert.Null(Find("EmptySlot"));
		Assert.Same(barrack, One<UIBarrackMenu>().barrack);
		Assert.False(One<UIBarrackMenu>().springMenu.IsHidden);
		Assert.Equal(3, Strip().Length);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void J12_TheBarrackMenuOpensOnTheBarrackClosesElsewhereAndSellingRefundsAndLeavesTheSlot()
	{
		Play();
		Barrack barrack = Build(Scenes.barrackGround);
		Buy(barrack, TypeTroop.Warrior);
		UIBarrackMenu menu = One<UIBarrackMenu>();
		Tap(Find("Ground"));
		Host.Run(1f);
		Assert.True(menu.springMenu.IsHidden);
		Assert.Empty(Strip());

		Tap(barrack.gameObject);
		Assert.False(menu.springMenu.IsHidden);
		Assert.Same(barrack, menu.barrack);
		Assert.Equal(3, Strip().Length);

		float gold = Res.gold;
		Tap(Find("SellBarrack"));
		System.Console.WriteLine("after 1st " + (Res.gold - gold));
		Tap(Find("SellBarrack"));
		System.Console.WriteLine("after 2nd " + (Res.gold - gold));
		Host.Run(1f);
		Near(gold + 50 + 25 + 2, Res.gold);
		Assert.Null(One<Barrack>());
		Assert.True(menu.springMenu.IsHidden);
		EmptyGroundSlot slot = One<EmptyGroundSlot>();
		Near(new Vector3(0, 0, 5), slot.transform.position);
		Assert.Equal(new TypeBarrack[] { TypeBarrack.Ground, TypeBarrack.Pit }, slot.barrackTypesAvailable);
		Tap(slot.gameObject);
		Assert.NotNull(BuildButton(Scenes.barrackPit));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void J13_TheFirstTapShowsTheTroopTheSecondBuysItAndItWalksToTheRallyPoint()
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
		Assert.Null(One<Troop>());

		float gold = Res.gold;
		Tap(BuyButton(TypeTroop.Warrior));
		Troop troop = One<Troop>();
		Near(gold - 50, Res.gold);
		Assert.Same(troop, barrack.troopsAlive[0]);
		Assert.Equal(TypeTroop.Warrior, barrack.troopsInConstruct[0].typeTroop);
		Assert.Equal(new TypeTroop[] { TypeTroop.Warrior, TypeTroop.None, TypeTroop.None }, System.Array.ConvertAll(Strip(), s => s.typeTroop));
		Assert.Equal("Warrior", Strip()[0].sprite.spriteName);
		Host.Run(2.5f);
		Near(barrack.rallyPointPosition, troop.transform.position);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void J14_ADeadTroopCostsItsDeathCostAndIsRebuiltFromThePoolAfterItsConstructionTime()
	{
		Play();
		Barrack barrack = Build(Scenes.barrackGround);
		Troop troop = Buy(barrack, TypeTroop.Warrior);
		Host.Run(1f);
		float gold = Res.gold;
		troop.damageable.ForceDead();
		Host.Step(0.02f);
		Near(gold - 10, Res.gold);
		Assert.False(troop.gameObject.activeSelf);
		Assert.Contains(troop, One<TroopManager>().troopsPool);
		UIMoneyBanner banner = One<UIMoneyBanner>();
		Assert.Equal("_COINS_ -10", banner.labelMoney.text);
		Assert.Equal(Color.red, banner.labelMoney.color);
		Host.Run(0.1f);
		Assert.True(barrack.isBusy);
		Assert.NotNull(Find("BusyIcon"));
		Assert.InRange(Strip()[0].sprite.fillAmount, 0.01f, 0.1f);

		Host.Run(3f);
		Assert.True(troop.gameObject.activeSelf);
		Assert.Same(troop, barrack.troopsAlive[0]);
		Assert.DoesNotContain(troop, One<TroopManager>().troopsPool);
		Assert.Equal(100f, troop.damageable.health);
		Assert.False(barrack.isBusy);
		Assert.Null(Find("BusyIcon"));
		Assert.Equal(1f, Strip()[0].sprite.fillAmount);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void J15_SellingAFilledSlotGivesItsSellPriceBackAndEmptiesIt()
	{
		Play();
		Barrack barrack = Build(Scenes.barrackGround);
		Buy(barrack, TypeTroop.Warrior);
		Tap(Strip()[0].gameObject);
		Assert.Equal("25", Find("SellPrice").GetComponent<UILabel>().text);
		float gold = Res.gold;
		Tap(Find("Sell"));
		Tap(Find("Sell"));
		Near(gold + 25, Res.gold);
		Assert.Equal(TypeTroop.None, barrack.troopsInConstruct[0].typeTroop);
		Assert.Equal(new TypeTroop[] { TypeTroop.None, TypeTroop.None, TypeTroop.None }, System.Array.ConvertAll(Strip(), s => s.typeTroop));
		Assert.Empty(Host.errors);
	}
}

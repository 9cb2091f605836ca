/*
 * Plays the tutorial from the main menu's Start. StartTutorial gives a fresh world, optionally
 * with TutorialPlayed already saved, which decides whether skip buttons appear. Hint buttons are
 * found by their ActionShowPoster component. WaitForHint counts them until one more shows, and
 * Read opens and closes the last one. The long test follows the step objects in order, the signs
 * placed on the next button to press, the resources granted and when troop types unlock. The other
 * tests check one rule each.
 */
using UnityEngine;
using Xunit;
using static Play;

// The tutorial: its steps and its hints and posters, played in the Tutorial scene of example/
// from the main menu's Start, and the rules they rest on.
public class TutorialTests
{
	// A new world on the scenes of example/ with its own saved data; Start tapped in the main menu.
	static void StartTutorial(bool playedBefore = false)
	{
		NewWorld();
		// Saved before the main menu loads, so the tutorial sees it when it starts.
		if (playedBefore) PlayerPrefs.SetString("TutorialPlayed", "true");
		Scenes.RegisterAll();
		Load("MainMenu");
		Tap("Start");
	}

	static GameObject[] HintButtons()
	{
		return System.Array.ConvertAll(Object.FindObjectsOfType(typeof(ActionShowPoster)) as ActionShowPoster[], a => a.gameObject);
	}

	// Frames until a new hint button shows.
	static void WaitForHint()
	{
		int shown = HintButtons().Length;
		// Gives up after 100 runs (50 s) without failing. A missing hint then fails in the next
		// Read.
		for (int i = 0; i < 100 && HintButtons().Length == shown; i++) Host.Run(0.5f);
	}

	// A press on the troop selects it, a tap on the tower sends it along the path to the tower.
	static void SendToTower(Troop troop)
	{
		// A drag that starts and ends on the troop is a press on it, which selects it.
		Host.Drag(OnScreen(troop.transform.position), OnScreen(troop.transform.position));
		Tap("Tower");
	}

	// Taps the newest hint button, checks its poster, closes it.
	static void Read(string poster)
	{
		GameObject[] buttons = HintButtons();
		Tap(buttons[buttons.Length - 1]);
		Assert.NotNull(Find(poster));
		Tap("ClosePoster");
		Assert.Null(Find(poster));
	}

	static bool Available(TypeTroop type)
	{
		return LevelManager.Instance.IsTroopTypeAvailable(type);
	}

	[Fact]
	public void TheStepsRunInOrderFromTheIntroToTheEndOfTheTutorial()
	{
		StartTutorial();
		Assert.NotNull(Find("StepWelcome"));
		Assert.Null(Find("StepBuild"));
		// The flag is saved as soon as the tutorial starts, not when it ends.
		Assert.Equal("true", PlayerPrefs.GetString("TutorialPlayed"));
		Assert.False(Available(TypeTroop.Warrior));
		// The welcome step lasts under 8.5 s. The build step then puts a sign on the empty slot.
		Host.Run(8.5f);
		Assert.NotNull(Find("StepBuild"));
		Assert.Equal("Sign(Clone)", Find("EmptySlot").transform.GetChild(0).name);
		Assert.True(Find("ConstructMenuSign").transform.GetChild(0).gameObject.activeSelf);

		float gold = ResourceManager.GetResourceManager().gold;
		Build(Scenes.barrackGround);
		Barrack barrack = One<Barrack>();
		Assert.Null(Find("StepBuild"));
		Assert.NotNull(Find("StepTroop"));
		Assert.Null(Find("ConstructMenuSign").GetComponentInChildren<UISprite>());
		// Building here costs no gold. The 5 of slack allows for income during the taps.
		Assert.InRange(ResourceManager.GetResourceManager().gold, gold, gold + 5);
		Assert.True(Available(TypeTroop.Warrior));
		// The barrack starts with two troops queued. Reading the posters raises this to three.
		Assert.Equal(2, barrack.troopsInConstruct.Count);
		GameObject buy = One<ActionAddTroop>().gameObject;
		Assert.Equal("Sign(Clone)", buy.transform.GetChild(0).name);

		float energy = ResourceManager.GetResourceManager().energy;
		Read("PosterTroop");
		// Reading the troop poster grants 60 energy; the extra 1 allows for regeneration
		// meanwhile.
		Assert.InRange(ResourceManager.GetResourceManager().energy, energy + 60, energy + 61);
		Read("PosterSpell");
		Assert.NotNull(Find("StepZone"));
		Assert.Equal(3, barrack.troopsInConstruct.Count);

		Tap(buy);
		// The first tap shows the tooltip and hides the sign; the second tap buys.
		Assert.False(buy.transform.GetChild(0).gameObject.activeSelf);
		Tap(buy);
		WaitForHint();
		Read("PosterTower");
		Assert.NotNull(Find("StepDeath"));
		Troop troop = One<Troop>();
		Tap("Ground");
		Host.Run(2f);
		SendToTower(troop);
		WaitForHint(); // alone at the tower, the warrior falls to the turret beside it
		Assert.Equal("Hint_Troop", HintButtons()[1].GetComponent<UISprite>().spriteName);
		Read("PosterDeath");
		Assert.Null(Find("StepDeath"));
		// The first warrior damages the tower but leaves it above half of what the range implies.
		Assert.InRange(Find("Tower").GetComponent<Damageable>().health, 751, 1499);

		Host.Run(6f); // its barrack trains it again
		SendToTower(troop);
		GUITutorial tutorial = One<GUITutorial>();
		// Up to 30 s. Archers must stay locked until the tutorial reports its end.
		for (int i = 0; i < 60 && !tutorial.finishTutorial; i++)
		{
			Assert.False(Available(TypeTroop.Archer));
			Host.Run(0.5f);
		}
		Assert.InRange(Find("Tower").GetComponent<Damageable>().health, 1, 750);
		Assert.Null(Find("StepTower"));
		Assert.True(Available(TypeTroop.Archer));
		Assert.NotNull(Find("InGameGUI"));
		Assert.NotNull(Find("Pause"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AHintOpensItsPosterWhichPausesAndLocksTheMenusUntilClosed()
	{
		StartTutorial();
		GameObject hint = HintButtons()[0];
		Assert.Equal("Advice", hint.GetComponentInChildren<UILabel>().text);
		Assert.Equal("Hint_Advice", hint.GetComponent<UISprite>().spriteName);
		// A new hint plays its warning clip.
		Assert.Contains(Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[], s => s.clip.name == "HintWarn" && s.isPlaying);

		Tap(hint);
		Assert.NotNull(Find("PosterWelcome"));
		Assert.Equal("Advice", Text("PosterKindLabel"));
		Assert.Contains(Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[], s => s.clip.name == "PosterSound");
		// An open poster stops time and hides the in-game menus, the hint buttons and, on a first
		// play, the skip button.
		Assert.Equal(0f, Time.timeScale);
		Assert.Null(Find("InGameGUI"));
		Assert.Null(Find("Pause"));
		Assert.Null(Find("HintButton(Clone)"));
		Assert.Null(Find("SkipTutorial"));

		Tap("ClosePoster");
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(Find("InGameGUI"));
		Assert.NotNull(Find("Pause"));
		Assert.Null(Find("PosterWelcome"));
		// Closing the welcome poster also removes its hint and ends the welcome step.
		Assert.Empty(HintButtons());
		Assert.Null(Find("StepWelcome"));
		Assert.Empty(Host.errors);
	}

	// Rules

	[Theory]
	[InlineData(HintType.Advice, "Hint_Advice", "Advice")]
	[InlineData(HintType.Enemy, "Hint_Enemy", "New enemy")]
	[InlineData(HintType.Barrack, "iconBarrack", "New barrack")]
	[InlineData(HintType.Troop, "Hint_Troop", "New troop")]
	public void AHintButtonShowsItsKind(HintType type, string sprite, string label)
	{
		StartTutorial();
		One<GUIManagerHints>().ShowHint(new GameObject("Poster"), type);
		// The welcome hint is the first button, so the one just shown is the second.
		GameObject hint = HintButtons()[1];
		Assert.Equal(sprite, hint.GetComponent<UISprite>().spriteName);
		Assert.Equal(label, hint.GetComponentInChildren<UILabel>().text);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void HintsStackHideWhilePausedAndAClosedOneMakesRoom()
	{
		StartTutorial();
		Tap("SkipIntro");
		Build(Scenes.barrackGround);
		GameObject[] hints = HintButtons();
		Assert.Equal(2, hints.Length);
		Vector3 first = hints[0].transform.localPosition;
		// Each new hint is stacked 60 units below the previous one.
		Assert.Equal(first.y - 60, hints[1].transform.localPosition.y);

		// Speed sets the time scale to 2, so the later assert shows that closing a poster restores
		// the previous scale rather than 1.
		Tap("Speed");
		Tap("Pause");
		Assert.Empty(HintButtons());
		Tap("Resume");
		Assert.Equal(2, HintButtons().Length);

		Tap(hints[0]);
		Assert.Equal(0f, Time.timeScale);
		Tap("ClosePoster");
		Assert.Equal(2f, Time.timeScale);
		Assert.Single(HintButtons());
		// The remaining hint moves up into the closed one's place.
		Assert.Equal(first, hints[1].transform.localPosition);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void SkipButtonsOnlyWhenPlayedBeforeAndSkippingEndsTheTutorial()
	{
		// Skip buttons appear only when the tutorial was played before.
		StartTutorial(true);
		Tap(HintButtons()[0]);
		Assert.NotNull(Find("SkipTutorial"));
		Assert.Null(Find("InGameGUI"));
		Tap("SkipTutorial");
		Assert.Null(Find("Tutorial"));
		Assert.Empty(HintButtons());
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(Find("InGameGUI"));
		Assert.NotNull(Find("Pause"));
		// Skipping unlocks both troop types at once, and a barrack then starts with three troops
		// queued.
		Assert.True(Available(TypeTroop.Warrior));
		Assert.True(Available(TypeTroop.Archer));
		Tap("SkipIntro");
		Build(Scenes.barrackGround);
		Assert.Equal(3, One<Barrack>().troopsInConstruct.Count);
		Assert.Empty(Host.errors);
	}
}

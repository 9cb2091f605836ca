/*
 * Plays one scripted session with no engine loop. Host.Run advances frames and Host.Tap feeds a
 * touch to NGUI, so each stage of Main is a tap, then enough run time for its effect, then a
 * printed reading of game state. Objects are looked up by name in the scene that is loaded at that
 * moment. Each lookup therefore works only after the Run that loaded that scene or made the object
 * active.
 */
using System;
using UnityEngine;

// The start. Unity would load the first scene and run the frames; here the host's part is done
// by hand: the scenes are registered, MainMenu is loaded and frames run while the player's touches
// are handed to NGUI. It plays one short session and tells what the game did.
public static class Program
{
	public static void Main()
	{
		// Must come first: the LoadLevel below can only load a name that RegisterAll has handed to
		// Host.
		Scenes.RegisterAll();
		Application.LoadLevel("MainMenu");
		Host.Run(0.5f);
		GameManager game = GameManager.instance;
		Say("Main menu: " + game.GetPointsUnlocked() + "/" + game.GetMaxPoints() + " stars, level 2 open: " + game.IsLevelAvailable(1));

		Tap(Scenes.Find("Start"));
		Host.Run(0.5f);
		// Kept for the later readings: the same LevelManager and ResourceManager serve the whole
		// Tutorial session until Quit.
		LevelManager level = LevelManager.Instance;
		ResourceManager resources = ResourceManager.GetResourceManager();
		Say("Start tapped: Tutorial loaded (level id " + level.idlevel + "), " + level.levelGameTime + " s to play, gold " + resources.gold);

		Tap(Scenes.Find("SkipIntro"));
		Host.Run(0.5f);
		Say("Intro over: the level has begun: " + level.beginLevel + ", clock " + Scenes.Find("Clock").GetComponent<UILabel>().text);

		Tap(Scenes.Find("EmptySlot"));
		Host.Run(0.1f);
		GameObject build = null;
		// Each construct menu button carries an ActionGameConstructBarrack; the one whose barrack
		// is the BarrackGround prefab is chosen, and build stays null if none matches.
		foreach (ActionGameConstructBarrack b in UnityEngine.Object.FindObjectsOfType(typeof(ActionGameConstructBarrack)) as ActionGameConstructBarrack[])
			if (b.barrack == Scenes.barrackGround) build = b.gameObject;
		// Its UIDoubleButton takes two taps: the price is read after the first, and the barrack is
		// built on the second.
		Tap(build);
		Say("Empty slot tapped, then BarrackGround: tooltip price " + Scenes.Find("Price").GetComponent<UILabel>().text);
		Tap(build);
		Host.Run(0.1f);
		Barrack barrack = UnityEngine.Object.FindObjectOfType(typeof(Barrack)) as Barrack;
		Say("Tapped again: barrack built: " + (barrack != null) + ", gold " + resources.gold);

		Tap(Scenes.Find("RallyPoint"));
		Tap(Scenes.Find("Tower"));
		Say("RallyPoint tapped, then the tower at the far end of the path: the barrack's rally point is now " + barrack.rallyPointPosition);

		for (int i = 0; i < 3; i++)
		{
			GameObject buy = (UnityEngine.Object.FindObjectOfType(typeof(ActionAddTroop)) as ActionAddTroop).gameObject;
			Tap(buy);
			Tap(buy);
		}
		Host.Run(0.1f);
		Say("Buy tapped for three warriors: " + (UnityEngine.Object.FindObjectsOfType(typeof(Troop)) as Troop[]).Length + " bought (the tutorial blocks the last slot for now), gold " + resources.gold);

		Damageable tower = Scenes.Find("Tower").GetComponent<Damageable>();
		float health = tower.health;
		// Unity's overloaded equality makes the destroyed tower compare equal to null, which ends
		// the loop; the cap is 120 × 0.5 s = 60 s of play. Health is read beforehand, because the
		// object is gone afterwards.
		for (int i = 0; i < 120 && tower != null; i++) Host.Run(0.5f);
		Say("The warriors walked the path past the turret to the tower (" + health + " health) and destroyed it: " + (tower == null) + ", clock " + Scenes.Find("Clock").GetComponent<UILabel>().text);
		// Victory and Defeat are built inactive and Find skips inactive objects, so this waits,
		// for at most 30 s more, until one of them is shown.
		for (int i = 0; i < 60 && Scenes.Find("Victory") == null && Scenes.Find("Defeat") == null; i++) Host.Run(0.5f);
		Say("Level end: " + (Scenes.Find("Victory") != null ? "victory" : "defeat") + " in " + Scenes.Find("Time").GetComponent<UILabel>().text
			+ ", stars " + PlayerPrefs.GetInt("0", -1) + " (" + (UnityEngine.Object.FindObjectsOfType(typeof(TweenScale)) as TweenScale[]).Length + " shown)");

		Tap(Scenes.Find("Quit"));
		Host.Run(0.5f);
		// MainMenu builds a new GameManager on each load, so the instance is fetched again after
		// Quit.
		game = GameManager.instance;
		LevelInfo info = game.GetInfoForLevel(0);
		Say("Back in the main menu: level 1 completed: " + info.completed + ", stars saved " + info.score + ", best time " + info.bestTime.ToString("0.0")
			+ " s, level 2 open: " + game.IsLevelAvailable(1) + ", " + game.GetPointsUnlocked() + "/" + game.GetMaxPoints() + " stars");
		foreach (string e in Host.errors) Say("ERR " + e);
	}

	static void Tap(GameObject go)
	{
		// The short run before each tap lets the previous tap settle, so two taps on one button
		// arrive 0.05 s apart.
		Host.Run(0.05f);
		Host.Tap(go);
	}

	static void Say(string line)
	{
		Console.WriteLine(line);
	}
}

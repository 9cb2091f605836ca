/*
 * Starts each test from a fresh world loaded into the main menu, optionally seeded with a saved
 * LEVELS_DATA record of Level entries. It then plays the game through the Play helpers, tapping
 * named objects and running the host clock. Assertions read the menus' texts and flags,
 * PlayerPrefs, and the state held by GameManager, LevelManager and ResourceManager. One test
 * reopens the world from the prefs string NewWorld returned, showing that results outlast a run.
 * Most tests end by asserting that Host.errors is empty.
 */
using UnityEngine;
using Xunit;
using static Play;

// The start, the campaign and the level flow played through the scenes of example/, started as the
// player starts them, and the rules they rest on.
public class CampaignTests
{
	// A new world on the scenes of example/, with its own saved data (these levels, if given), then the main menu.
	static string NewGame(string savedLevels = null)
	{
		string prefs = NewWorld();
		// The saved record is written before MainMenu loads, so the flags can be checked straight
		// after NewGame returns.
		if (savedLevels != null) PlayerPrefs.SetString("LEVELS_DATA", "<Datagame><Levels>" + savedLevels + "</Levels></Datagame>");
		Scenes.RegisterAll();
		Load("MainMenu");
		return prefs;
	}

	static string Saved(int id, int score, bool completed, float bestTime = -1)
	{
		// Builds one Level element with unlocked fixed at True. The bool concatenates as True or
		// False, and a bestTime left at -1 later shows on the level card as --:--.
		return "<Level id=\"" + id + "\" score=\"" + score + "\" unlocked=\"True\" completed=\"" + completed + "\" bestTime=\"" + bestTime + "\"/>";
	}

	// In a level: skip the intro, build a barrack, buy two warriors, let them take the tower.
	static void WinLevel()
	{
		Tap("SkipIntro");
		SendWarriors(2);
		// Runs at most 100 steps of 0.5 s, 50 s of play. It returns without asserting, leaving the
		// check of the end screen to the caller.
		for (int i = 0; i < 100 && Find("Victory") == null; i++) Host.Run(0.5f);
	}

	[Fact]
	public void AWonLevelIsCompletedWithItsStarsAndTimeAndUnlocksTheNextAcrossRuns()
	{
		// The prefs string is kept so the second half of the test can reopen the game on the data
		// this run saved.
		string prefs = NewGame();
		Assert.Null(Find("Flag1"));
		Tap("Start");
		AudioSource music = Find("Music").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		WinLevel();
		Host.Run(1f); // the end screen: the time, the stars one by one, no music
		Assert.Equal(3, Find("Stars").transform.childCount);
		Assert.StartsWith("00:", Text("Time"));
		Assert.Null(Find("NotQuickEnough"));
		Assert.Null(Find("InGameGUI"));
		Assert.False(music.isPlaying);
		Tap("Quit");
		// After Quit, GameManager holds the won level with all three stars.
		LevelInfo info = GameManager.instance.GetInfoForLevel(0);
		Assert.True(info.completed);
		Assert.Equal(3, info.score);
		Assert.InRange(info.bestTime, 20f, 60f); // the tower stands at the far end of the path, and lasts
		Assert.NotNull(Find("Flag1"));

		// A second run on the saved prefs still shows level 0 completed with the same best time,
		// level 1 opened and level 2 closed.
		NewWorld(prefs);
		Scenes.RegisterAll();
		Load("MainMenu");
		Assert.True(GameManager.instance.GetInfoForLevel(0).completed);
		Assert.Equal(info.bestTime, GameManager.instance.GetInfoForLevel(0).bestTime);
		Assert.True(GameManager.instance.IsLevelAvailable(1));
		Assert.False(GameManager.instance.IsLevelAvailable(2));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void FlagsOfOpenLevelsShowTheLevelAndPlayLoadsItThroughTheLoadingScreen()
	{
		// Level 0 is done with two stars in 75 s, and level 1 is opened but not completed, so no
		// Flag2 exists.
		NewGame(Saved(0, 2, true, 75) + Saved(1, 0, false));
		Assert.Null(Find("Flag2"));
		Renderer done = Find("Flag0").GetComponentInChildren<MeshRenderer>();
		// A two-star flag takes entry 1 of the colours a fresh LevelFlag holds.
		Assert.Equal(new LevelFlag().colorForScores[1], done.material.color);
		Assert.NotNull(Find("Flag1").GetComponentInChildren<MeshRenderer>());

		Tap("Flag0");
		Assert.Equal("The Border Village", Text("Name"));
		// 75 s shows as minutes and seconds, 01:15, while level 1's default bestTime of -1 shows
		// as --:--.
		Assert.Equal("01:15", Text("BestTime"));
		Assert.Equal(Color.white, Find("Star1").GetComponent<UISprite>().color);
		Assert.NotEqual(Color.white, Find("Star2").GetComponent<UISprite>().color);
		Tap("Flag1");
		Assert.Equal("The Dark Forest", Text("Name"));
		Assert.Equal("--:--", Text("BestTime"));
		GameObject unknown = new GameObject("Flag3"); // a flag for a level that the levels file does not hold
		unknown.AddComponent<LevelFlag>().levelIndex = 3;
		Host.Run(0.04f);
		// A flag whose levelIndex has no entry in the levels file turns itself inactive within
		// 0.04 s.
		Assert.False(unknown.activeSelf);

		Host.Run(0.04f);
		Host.Tap(Find("Play"));
		// One step after Play, the loading screen is up and the chosen scene name is stored under
		// the level key. 0.1 s later, Level02 has loaded as level index 1 with its 400 gold.
		Host.Step(0.02f);
		Assert.Equal("LoadingScreen", Application.loadedLevelName);
		Assert.Equal("Level02", PlayerPrefs.GetString("level"));
		Host.Run(0.1f);
		Assert.Equal("Level02", Application.loadedLevelName);
		Assert.Equal(1, LevelManager.Instance.idlevel);
		Assert.Equal(400f, ResourceManager.GetResourceManager().gold);

		NewGame(Saved(0, 3, true, 60) + Saved(1, 1, true, 90)); // three stars fly gold, one brass
		Assert.Equal(new Color(1, 0.78f, 0, 1), Find("Flag0").GetComponentInChildren<MeshRenderer>().material.color);
		Assert.Equal(new Color(0.666f, 0.5f, 0.11f, 1), Find("Flag1").GetComponentInChildren<MeshRenderer>().material.color);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void StartLoadsTheTutorialExitAndTheBackKeyQuit()
	{
		NewGame();
		Tap("Exit");
		// quitRequested is reset so that the Escape check shows its own request, not the one left
		// by the Exit button.
		Assert.True(Host.quitRequested);
		Host.quitRequested = false;
		Host.PressKey(KeyCode.Escape);
		Host.Run(0.04f);
		Assert.True(Host.quitRequested);
		Tap("Start");
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.NotNull(LevelManager.Instance);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void EraseAllDataForgetsTheCampaign()
	{
		NewGame(Saved(0, 3, true, 50) + Saved(1, 0, false));
		// A music setting is stored so the test can see that EraseData clears PlayerPrefs beyond
		// the level data, and removes Flag1 without a reload.
		PlayerPrefs.SetInt("music", 0);
		Tap("EraseData");
		Assert.False(PlayerPrefs.HasKey("music"));
		Assert.Null(Find("Flag1"));
		// The menu is reloaded so GameManager's state is read after the erase: nothing completed,
		// no points, level 1 closed.
		Load("MainMenu");
		Assert.False(GameManager.instance.GetInfoForLevel(0).completed);
		Assert.Equal(0, GameManager.instance.GetPointsUnlocked());
		Assert.False(GameManager.instance.IsLevelAvailable(1));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheLevelLoadsItsDataFliesTheIntroAndBeginsWhenItEndsOrIsSkipped()
	{
		NewGame();
		Tap("Start");
		LevelManager level = LevelManager.Instance;
		MovementCamera intro = Find("UI Root (3D)").GetComponent<MovementCamera>();
		// The first level's data: 300 s on the clock, star times of 240, 180 and 120, and 300
		// gold.
		Assert.Equal(300f, level.levelGameTime);
		Assert.Equal(new float[] { 240, 180, 120 }, level.victoryTimes);
		Assert.Equal(300f, ResourceManager.GetResourceManager().gold);
		Assert.True(intro.isMoving);
		Assert.NotNull(Find("BlackBars"));
		// During the intro, the UI camera's event mask is 0, no layers, so taps reach nothing.
		// After it, the mask is -1, every layer.
		Assert.Equal(0, (int)Find("Main Camera").GetComponent<UICamera>().eventReceiverMask);
		Assert.False(level.beginLevel);

		int starts = 0;
		// The listener counts how often the level start is announced; one skip must give exactly
		// one start.
		level.startListeners += delegate { starts++; };
		Tap("SkipIntro");
		Assert.False(intro.isMoving);
		Assert.True(level.beginLevel);
		ResourceManager.GetResourceManager().gold -= 10;
		Assert.Equal(1, starts);
		Assert.Equal(level.initialPosition, intro.transform.position);
		Assert.Null(Find("SkipIntro"));
		Assert.Equal(-1, (int)Find("Main Camera").GetComponent<UICamera>().eventReceiverMask);

		Load("Tutorial");
		// Left to play, the Tutorial intro has not begun the level at 7 s but has by 8.5 s.
		Host.Run(7f);
		Assert.False(LevelManager.Instance.beginLevel);
		Host.Run(1.5f);
		Assert.True(LevelManager.Instance.beginLevel);
		Assert.Null(Find("BlackBars"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheClockRunsAndTheLevelIsLostWhenTimeRunsOutOrWithTimeLeftWithoutStars()
	{
		NewGame();
		Tap("Start");
		Tap("SkipIntro");
		Host.Run(10f);
		// After 10 s the clock holds about 290 s, which the label shows as 04:49 or 04:50.
		Assert.InRange(LevelManager.Instance.levelGameTime, 289f, 291f);
		Assert.Matches("04:(49|50)", Text("Clock"));
		Host.Run(300f, 0.1f);
		Assert.NotNull(Find("Defeat"));
		// Running out of time stores -1 as the star result under key 0 and leaves the level
		// uncompleted.
		Assert.Equal(-1, PlayerPrefs.GetInt("0"));
		Tap("Quit");
		Assert.False(GameManager.instance.GetInfoForLevel(0).completed);

		// lost with time left (as a level's loss condition ends it): no stars, nothing completed or opened
		Tap("Start");
		Tap("SkipIntro");
		Host.Run(10f);
		// Lose is called directly, and the 6 s run gives the end screen time to show.
		LevelManager.Instance.Lose();
		Host.Run(6f);
		Assert.NotNull(Find("Defeat"));
		Assert.Equal(0, Find("Stars").transform.childCount);
		Assert.Equal(-1, PlayerPrefs.GetInt("0"));
		Tap("Quit");
		Assert.False(GameManager.instance.GetInfoForLevel(0).completed);
		Assert.Null(Find("Flag1"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void PauseResumeRestartWithoutTheIntroAndQuit()
	{
		NewGame();
		Tap("Start");
		Tap("SkipIntro");
		Tap("Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(Find("PauseMenu"));
		Assert.Null(Find("InGameGUI"));
		float clock = LevelManager.Instance.levelGameTime;
		// Two seconds of host time with the time scale at 0 leave the level clock unchanged.
		Host.Run(2f);
		Assert.Equal(clock, LevelManager.Instance.levelGameTime);
		Tap("Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(Find("InGameGUI"));
		Assert.Null(Find("PauseMenu"));

		Tap("Pause");
		// Restart reloads Tutorial with the intro flag set to 0. There is no camera flight, the
		// level begins at once and the clock is back at 300.
		Tap("Restart");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt(GameManager.INTRO_SHOULD_PLAY));
		Assert.False(Find("UI Root (3D)").GetComponent<MovementCamera>().isMoving);
		Assert.True(LevelManager.Instance.beginLevel);
		Assert.Equal(300f, LevelManager.Instance.levelGameTime, 0);

		Tap("Pause");
		Tap("Quit");
		// Quitting from the pause menu restores the time scale to 1 as well as loading MainMenu.
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheSpeedButtonCyclesOneTwoThree()
	{
		NewGame();
		Tap("Start");
		// Each tap steps the time scale from 1 to 2, then 3, then back to 1.
		Tap("Speed");
		Assert.Equal(2f, Time.timeScale);
		Tap("Speed");
		Assert.Equal(3f, Time.timeScale);
		Tap("Speed");
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheEndingCountsTheStarsAndShowsTheFullOrPartialTextOnce()
	{
		// the last level won by play with three stars: three warriors sent at once, ordered on after each fight
		NewGame(Saved(0, 3, true) + Saved(1, 3, true));
		// The ending screen stays away while the last level is unfinished. Flag2 exists because
		// level 1 is completed.
		Assert.Null(Find("EndOfGame"));
		Tap("Flag2");
		Tap("Play");
		// The 0.2 s run covers the loading screen.
		Host.Run(0.2f);
		Tap("SkipIntro");
		SendWarriors(3);
		// Runs at most 240 half-second steps, 120 s of play, ordering idle troops on after each
		// step.
		for (int i = 0; i < 240 && Find("Victory") == null; i++)
		{
			Host.Run(0.5f);
			OrderOnWhenIdle();
		}
		Assert.NotNull(Find("Victory"));
		Tap("Quit");
		Assert.Equal(3, GameManager.instance.GetInfoForLevel(2).score);
		// Three levels at three stars give 9 of 9 and the full ending text, and the counter
		// reaches 9 within 2.5 s.
		Assert.Equal(Localization.Localize("ENDING_DESC_FULL"), Text("Message"));
		Assert.Equal("/9", Text("Total"));
		Host.Run(2.5f);
		Assert.Equal("9", Text("Counter"));
		Assert.NotNull(Find("FullEnding"));
		Tap("OK");
		// After OK, the ending does not return when the menu reloads.
		Assert.Null(Find("EndOfGame"));
		Load("MainMenu");
		Assert.Null(Find("EndOfGame"));

		// Scores of 3, 1 and 1 sum to 5 stars. Setting lastLevelPlayed to 2, the last level's
		// index, brings the partial ending up when the menu loads.
		NewGame(Saved(0, 3, true) + Saved(1, 1, true) + Saved(2, 1, true));
		Assert.Null(Find("EndOfGame"));
		PlayerPrefs.SetInt("lastLevelPlayed", 2);
		Load("MainMenu");
		Assert.Equal(Localization.Localize("ENDING_DESC_PARTIAL"), Text("Message"));
		Host.Run(2.5f);
		Assert.Equal("5", Text("Counter"));
		Assert.Null(Find("FullEnding"));
		Tap("OK");
		Load("MainMenu");
		Assert.Null(Find("EndOfGame"));
		Assert.Empty(Host.errors);
	}

	// Rules

	[Theory]
	[InlineData(241f, 3)]
	[InlineData(240f, 2)]
	[InlineData(121f, 1)]
	[InlineData(1f, 0)]
	[InlineData(-0.5f, -1)]
	public void StarsComeFromTheTimeLeft(float timeLeft, int stars)
	{
		// The stars are the number of victory times (240, 180, 120) that the time left is strictly
		// above. 241 beats all three, exactly 240 beats only 180 and 120, 121 beats only 120, and
		// 1 beats none. A negative time left stores -1.
		NewGame();
		Load("Level01");
		Tap("SkipIntro");
		LevelManager.Instance.levelGameTime = timeLeft;
		LevelManager.Instance.Victory();
		Host.Run(6f);
		Assert.Equal(stars, PlayerPrefs.GetInt("0"));
		// The stored time is the time spent, 300 less the time left: 59 s for 241 left.
		Assert.Equal(300f - timeLeft, PlayerPrefs.GetFloat("time"), 3);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AResultCompletesTheLevelUnlocksItsSuccessorsAndKeepsTheBestTimeAndScore()
	{
		NewGame(Saved(0, 3, true, 50));
		// SaveResultLevel takes the score, the level index and the time. One star in 80 s keeps
		// the stored three stars and 50 s, while a faster 40 s replaces the best time.
		GameManager.instance.SaveResultLevel(1, 0, 80f);
		Load("MainMenu");
		LevelInfo info = GameManager.instance.GetInfoForLevel(0);
		Assert.Equal(50f, info.bestTime);
		Assert.Equal(3, info.score);
		GameManager.instance.SaveResultLevel(2, 0, 40f);
		Load("MainMenu");
		Assert.Equal(40f, GameManager.instance.GetInfoForLevel(0).bestTime);

		NewGame();
		// A score of -1 neither completes level 0 nor opens level 1. A score of 0 does both, and
		// opens level 1 but not level 2.
		GameManager.instance.SaveResultLevel(-1, 0, 300f);
		Load("MainMenu");
		Assert.False(GameManager.instance.IsLevelAvailable(1));
		Assert.False(GameManager.instance.GetInfoForLevel(0).completed);
		GameManager.instance.SaveResultLevel(0, 0, 100f);
		Load("MainMenu");
		Assert.True(GameManager.instance.GetInfoForLevel(0).completed);
		Assert.True(GameManager.instance.IsLevelAvailable(1));
		Assert.False(GameManager.instance.IsLevelAvailable(2));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheIntroPlaysAfterAFlagsPlayThoughARestartHadSkippedIt()
	{
		NewGame(Saved(1, 0, false));
		// The intro flag is set to 0, as Restart leaves it. Playing from a flag sets it back to 1,
		// and the camera flies again.
		PlayerPrefs.SetInt(GameManager.INTRO_SHOULD_PLAY, 0);
		Tap("Flag0");
		Tap("Play");
		Host.Run(0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt(GameManager.INTRO_SHOULD_PLAY));
		Assert.True(Find("UI Root (3D)").GetComponent<MovementCamera>().isMoving);
		Assert.Empty(Host.errors);
	}
}

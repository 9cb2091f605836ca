/*
 * Plays each setting through the game's own scenes with the helpers of Play. Each test starts from
 * NewGame or NewWorld, presses buttons by name, runs frames with Host.Run or Host.Step, and then
 * checks scene objects, PlayerPrefs and the store calls recorded in AndroidJavaObject.calls. To
 * test persistence, a test keeps the prefs file NewGame returns and passes it to a second NewGame.
 * That call resets the world but reads the same saved data, so it stands for the next run. Pan
 * waits out a scripted camera move, Dragged pushes the drag camera, and Fogged tests the fog mesh
 * geometrically.
 */
using UnityEngine;
using Xunit;
using static Play;

// The settings: store, language, audio, camera, fog of war and resolution test, played through the
// scenes of example/, started as the player starts them, and their rules.
public class SettingsTests
{
	/// <summary>
	/// Prefix shared by the recorded store calls. The asserts compare whole strings (receiver,
	/// method, arguments in parentheses), so any change to the arguments of a store call breaks
	/// them.
	/// </summary>
	const string Activity = "com.unity3d.player.UnityPlayer.currentActivity.";

	[Fact]
	public void BuyingTheLevelsAsksTheStoreWhichLeavesThemUnbought()
	{
		NewGame();
		// Loading the main menu is enough to ask the store whether the levels item is owned.
		Assert.Contains(Activity + "ItemOwned(levels, com.example.bewareofthehorde)", AndroidJavaObject.calls);
		Tap("BuyLevels");
		Assert.Contains(Activity + "PurchaseProduct(com.example.bewareofthehorde, levels, , , False)", AndroidJavaObject.calls);
		// Gives the store a second of frames to answer. No payment callback comes, so nothing gets
		// bought.
		Host.Run(1f);
		Assert.False(StoreManager.levelsBought);
		// bool.Parse throws unless the key holds boolean text, so this also requires that the
		// unbought state was written to the prefs.
		Assert.False(bool.Parse(PlayerPrefs.GetString("levelsBought")));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Store_OnlyAPaymentOfTheLevelsBuysThemAndOwnershipIsKeptAcrossRuns()
	{
		string prefs = NewGame();
		StoreManager store = One<StoreManager>();
		// A payment for another product id leaves the levels unbought.
		store.OnPaymentDone("coins");
		Assert.False(StoreManager.levelsBought);
		// Next run on the same prefs. Ownership is still unknown, so the store is asked again.
		NewGame("MainMenu", prefs);
		Assert.False(StoreManager.levelsBought);
		Assert.Contains(Activity + "ItemOwned(levels, com.example.bewareofthehorde)", AndroidJavaObject.calls);

		// Only a payment whose id is "levels" sets the flag.
		One<StoreManager>().OnPaymentDone("levels");
		Assert.True(StoreManager.levelsBought);
		NewGame("MainMenu", prefs);
		Assert.True(StoreManager.levelsBought);
		// Once ownership is saved, the new run takes it from the prefs and sends no ownership
		// query to the store.
		Assert.DoesNotContain(AndroidJavaObject.calls, c => c.Contains("ItemOwned"));
	}

	[Fact]
	public void TheLanguageButtonSwitchesEveryLocalizedTextAndTheFlag()
	{
		NewGame();
		// Selects the first level on the map so that the Name and Description labels show its
		// texts.
		Tap("Flag0");
		Assert.Equal("The Border Village", Text("Name"));
		Assert.Equal("FlagEnglish", Find("Flag").GetComponent<UISprite>().spriteName);

		// The button toggles between English and Spanish. It relabels every localized text, and
		// the flag sprite follows the language.
		Tap("Language");
		Assert.Equal("Spanish", Localization.instance.currentLanguage);
		Assert.Equal("La aldea fronteriza", Text("Name"));
		Assert.Equal("Construye tus primeros cuarteles y derriba la torre del mago.", Text("Description"));
		Assert.Equal("Consejo", Localization.Localize("HINT_ADVICE"));
		Assert.Equal("FlagSpanish", Find("Flag").GetComponent<UISprite>().spriteName);

		// A second tap returns to English, so the button is a two-way toggle.
		Tap("Language");
		Assert.Equal("English", Localization.instance.currentLanguage);
		Assert.Equal("The Border Village", Text("Name"));
		Assert.Equal("FlagEnglish", Find("Flag").GetComponent<UISprite>().spriteName);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Language_TheChoiceIsTheOneLocalizationHoldsInTheNextSceneAndTheNextRun()
	{
		string prefs = NewGame();
		Tap("Language");
		// The language survives a scene load and is used for keys looked up only in the level.
		Load("Level01");
		Assert.Equal("Spanish", Localization.instance.currentLanguage);
		Assert.Equal("Toca el mapa para lanzar la bola de fuego", Localization.Localize("TIP_THROW_FIREBALL"));
		// New run on the same prefs: both the language and the flag come back from the saved data.
		NewGame("MainMenu", prefs);
		Assert.Equal("Spanish", Localization.instance.currentLanguage);
		Assert.Equal("FlagSpanish", Find("Flag").GetComponent<UISprite>().spriteName);
		Tap("Language");
		Assert.Equal("English", Localization.instance.currentLanguage);
		Assert.Equal("FlagEnglish", Find("Flag").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void MusicAndEffectsTogglesInThePauseMenuAreKeptAcrossRuns()
	{
		string prefs = NewGame("Level01");
		AudioManager audio = One<AudioManager>();
		Assert.True(audio._musicSource.isPlaying);
		// The pause menu stops game time; the toggles below must work at time scale 0.
		Tap("Pause");
		Assert.Equal(0f, Time.timeScale);
		Tap("MusicButton");
		Assert.False(audio._musicSource.isPlaying);
		Assert.False(Find("MusicButtonOn").GetComponent<UISprite>().enabled);
		// The button's click still plays while paused, because effects are not yet muted.
		Assert.True(Find("FXAudioSource").GetComponent<AudioSource>().isPlaying);
		Tap("FxButton");
		Assert.False(audio.isSoundEnabled);

		// New run on the same prefs: both mutes are read back before any level loads.
		NewGame("MainMenu", prefs);
		Assert.False(One<AudioManager>()._musicSource.isPlaying);
		Assert.False(One<AudioManager>().isSoundEnabled);
		Load("Level01");
		Tap("Pause");
		// The pause menu's On sprite reflects the saved state, not a default.
		Assert.False(Find("MusicButtonOn").GetComponent<UISprite>().enabled);
		Tap("MusicButton");
		Tap("FxButton");
		Assert.True(One<AudioManager>()._musicSource.isPlaying);
		Assert.True(Find("FxButtonOn").GetComponent<UISprite>().enabled);
		// The toggles write 1 for on; these are the keys read back at startup.
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.Equal(1, PlayerPrefs.GetInt("fx"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Audio_MusicComesBackAfterItsGapAndEffectsPlayWhilePausedUnlessMuted()
	{
		NewGame();
		AudioManager audio = One<AudioManager>();
		// The music has stopped by 60.5 s, is still silent at 79.5 s and plays again by 80.5 s.
		// Its gap therefore ends within the 80th second.
		Host.Run(60.5f, 0.5f);
		Assert.False(audio._musicSource.isPlaying);
		Host.Run(19f, 0.5f);
		Assert.False(audio._musicSource.isPlaying);
		Host.Run(1f, 0.5f);
		Assert.True(audio._musicSource.isPlaying);

		// A one-second clip: 44100 samples at 44100 Hz, mono.
		AudioClip boom = AudioClip.Create("Boom", 44100, 1, 44100, false, false);
		PauseInGame.Pause();
		// While paused, effects play through an FXAudioSource object. That object is gone after
		// 1.1 s even though game time is stopped.
		audio.PlayFXAtPoint(boom, Vector3.zero);
		Assert.True(Find("FXAudioSource").GetComponent<AudioSource>().isPlaying);
		Host.Run(1.1f);
		Assert.Null(Find("FXAudioSource"));
		PauseInGame.Resume();
		Damageable target = new GameObject("Target").AddComponent<Damageable>();
		target.gameObject.AddComponent<DamageableSoundPlayer>().hitAudioSources = new AudioClip[] { boom };
		Damage hit = target.gameObject.AddComponent<Damage>();
		hit.amount = 20;
		// A damage hit plays one of the target's hit clips through a "One shot audio" object,
		// which is removed once the clip has played.
		target.ReceiveDamage(new Damage[] { hit });
		Assert.NotNull(Find("One shot audio"));
		Host.Run(1.1f);
		Assert.Null(Find("One shot audio"));

		// With effects muted, neither path creates an audio object, paused or not.
		audio.isSoundEnabled = false;
		audio.PlayFXAtPoint(boom, Vector3.zero);
		target.ReceiveDamage(new Damage[] { hit });
		PauseInGame.Pause();
		audio.PlayFXAtPoint(boom, Vector3.zero);
		Assert.Null(Find("One shot audio"));
		Assert.Null(Find("FXAudioSource"));
		PauseInGame.Resume();
	}

	[Fact]
	public void ADragPansTheMapWithinItsBoundsAHitSwitchMovesTheCameraWhilePausedAndExplosionsShakeIt()
	{
		NewGame("Level02");
		Tap("SkipIntro");
		Transform rig = GameObject.FindGameObjectWithTag("UIRoot").transform;
		// Level02's rig starts here after the intro is skipped.
		Assert.Equal(new Vector3(0, 15, -12), rig.position);
		Host.Drag(new Vector2(300, 200), new Vector2(400, 250));
		Host.Run(0.04f);
		// A drag of (100, 50) pixels moves the rig by (-5, -2.5): 20 pixels per unit, opposite to
		// the drag on both axes.
		Assert.True(Vector3.Distance(new Vector3(-5, 15, -14.5f), rig.position) < 0.01f);

		Host.Run(50f, 0.5f);
		Tap("FireBallButton");
		// After 50 s the fireball is ready. A tap on the switch's screen point throws it there,
		// and the hit starts a scripted pan to x = 10 that centres the lookout.
		Host.Tap(OnScreen(Find("CameraSwitch").transform.position));
		Assert.Equal(10f, Pan(rig));
		Vector3 lookout = Camera.main.WorldToViewportPoint(Find("Lookout").transform.position);
		Assert.True(Vector2.Distance(new Vector2(0.5f, 0.5f), new Vector2(lookout.x, lookout.y)) < 0.05f, "the lookout at " + lookout);
		Vector3 rest = rig.position;
		// Steps up to 4 s until the explosion's shake first moves the rig. The offset must stay
		// under 3 units, and the rig must return exactly to rest within 2 s.
		for (int i = 0; i < 200 && rig.position == rest; i++) Host.Step(0.02f);
		Assert.InRange(Vector3.Distance(rest, rig.position), 0.01f, 3f);
		Host.Run(2f);
		Assert.Equal(rest, rig.position);

		// a hit on the door's switch in the third level while the view is on the wizard (in his beam's range)
		Load("Level03");
		Tap("SkipIntro");
		Host.Drag(new Vector2(800, 700), new Vector2(200, 100));
		Host.Run(0.04f);
		Door door = One<Door>();
		Damage blow = door.gameObject.AddComponent<Damage>();
		blow.amount = 10;
		blow.armyType = ArmyType.BadBoys;
		float doorX = door.transform.position.x;
		// Only damage from the BadBoys army is given, through the switch's Damageable, and it pans
		// the view to the door.
		door.hitSwitch.damageable.ReceiveDamage(new Damage[] { blow });
		// Looked up again because Level03 has its own rig.
		rig = GameObject.FindGameObjectWithTag("UIRoot").transform;
		Assert.Equal(doorX, Pan(rig));
		Vector3 seen = Camera.main.WorldToViewportPoint(door.transform.position);
		Assert.True(Vector2.Distance(new Vector2(0.5f, 0.5f), new Vector2(seen.x, seen.y)) < 0.05f, "the door at " + seen);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void DragClamp_TheMapStaysWithinItsRangeOnEachSideOfTheInitialPosition()
	{
		NewWorld();
		GameObject rig = new GameObject("Rig");
		GameObject camera = new GameObject("Camera");
		camera.transform.parent = rig.transform;
		camera.AddComponent<Camera>();
		UIDragabbleCameraCustom drag = rig.AddComponent<UIDragabbleCameraCustom>();
		drag.cameraScene = camera.AddComponent<UICamera>();
		drag.parentCameraScene = rig;
		drag.initialPosition = rig.transform.position = new Vector3(10, 0, 10);
		drag.range = new Vector2[] { new Vector2(5, 2), new Vector2(1, 3) };
		// The first step lets the component start before any drag.
		Host.Step(0.02f);
		// The range holds the allowed distance below the initial position in its first element and
		// above it in its second. From (10, 10), the map clamps at x 10-5 = 5 and z 10-2 = 8.
		Assert.Equal(new Vector3(5, 0, 8), Dragged(camera, -100, -100));
		// At the other side, x is 10+1 = 11 and z is 10+3 = 13.
		Assert.Equal(new Vector3(11, 0, 13), Dragged(camera, 100, 100));
		// From (11, 13), a drag of (-0.5, -1) moves the map by the same amounts on x and z, to
		// (10.5, 12).
		Assert.Equal(new Vector3(10.5f, 0, 12), Dragged(camera, -0.5f, -1));
	}

	// The camera moved in its plane as NGUI's drag moves it: the map moves on x and z instead.
	static Vector3 Dragged(GameObject camera, float x, float y)
	{
		// The camera's local x and y offset is moved onto the parent's x and z, and the camera is
		// put back at its local origin.
		camera.transform.localPosition += new Vector3(x, y, 0);
		Host.Step(0.02f);
		Assert.Equal(Vector3.zero, camera.transform.localPosition);
		return camera.transform.parent.position;
	}

	// Waits for a scripted camera move: the game is paused while it lasts and goes on after it; gives
	// the x where it stopped (the camera stops straight in front of its point, 12.6 units back on z).
	static float Pan(Transform rig)
	{
		MovementCamera camera = rig.GetComponent<MovementCamera>();
		// Waits up to 500 steps (10 s) for the move to start. The pause while it lasts is part of
		// what is checked.
		for (int i = 0; i < 500 && !camera.isMoving; i++) Host.Step(0.02f);
		Assert.True(camera.isMoving);
		Assert.Equal(0f, Time.timeScale);
		for (int i = 0; i < 500 && camera.isMoving; i++) Host.Step(0.02f);
		Assert.NotEqual(0f, Time.timeScale);
		// Rounded, because the pan ends within a small distance of its point, not exactly on it.
		return Mathf.Round(rig.position.x);
	}

	[Fact]
	public void TroopsClearTheFogRoundThemForGood()
	{
		NewGame("Level02");
		Tap("SkipIntro");
		MeshFilter fog = Find("FogOfWar").GetComponent<MeshFilter>();
		Assert.True(Fogged(fog, 0, 2)); // by the slot
		Assert.True(Fogged(fog, -78, 4)); // by the tower at the level's far end
		SendWarriors(3);
		// Up to 60 s in half-second runs. Idle troops are sent on so that the group keeps walking
		// to the tower.
		for (int i = 0; i < 120 && Fogged(fog, -78, 4); i++)
		{
			Host.Run(0.5f);
			OrderOnWhenIdle();
		}
		Assert.False(Fogged(fog, -78, 4));
		foreach (GameObject troop in GameObject.FindGameObjectsWithTag("Troop"))
			Assert.True(troop.transform.position.x < -50); // far from the slot
		Assert.False(Fogged(fog, 0, 2)); // cleared for good
		// A point away from the path stays fogged, so clearing is local to where the troops
		// walked.
		Assert.True(Fogged(fog, -26, 40)); // off the path
		Assert.Empty(Host.errors);
	}

	// Whether a fog triangle lies over that map point, its vertices placed as FogOfWar places them (position + vertex x scale).
	static bool Fogged(MeshFilter fog, float x, float z)
	{
		Vector3 at = fog.transform.position, scale = fog.transform.localScale;
		Vector3[] v = fog.mesh.vertices; // seen from the point
		// Each vertex is placed on the map and shifted so that the tested point becomes the
		// origin. The y values are dropped.
		for (int i = 0; i < v.Length; i++) v[i] = new Vector3(at.x + v[i].x * scale.x - x, 0, at.z + v[i].z * scale.z - z);
		// The z component of the cross product of two vertices seen from the point: positive when
		// b lies counter-clockwise of a.
		System.Func<int, int, float> turn = (a, b) => v[a].x * v[b].z - v[a].z * v[b].x;
		int[] triangles = fog.mesh.triangles;
		for (int t = 0; t < triangles.Length; t += 3)
		{
			float ab = turn(triangles[t], triangles[t + 1]), bc = turn(triangles[t + 1], triangles[t + 2]), ca = turn(triangles[t + 2], triangles[t]);
			// The point is inside when all three edges turn the same way; a zero counts, so a
			// point on an edge is fogged. For example, the vertices (1,0), (0,1), (-1,-1) give 1,
			// 1 and 1, so the point is inside.
			if ((ab >= 0 && bc >= 0 && ca >= 0) || (ab <= 0 && bc <= 0 && ca <= 0)) return true;
		}
		return false;
	}

	[Fact]
	public void TheResolutionTestButtonCyclesTheUIRootScalingAndLabelsIt()
	{
		NewGame("Level01");
		UIRoot root = GameObject.FindGameObjectWithTag("UIRoot").GetComponent<UIRoot>();
		// Six modes, then the first again, so the seventh tap checks that the cycle wraps.
		string[] modes = { "FixedSizeOnMobiles: 650", "FixedSizeOnMobiles: 720", "FixedSizeOnMobiles: 768", "PixelPerfect: 650", "PixelPerfect: 720", "PixelPerfect: 768", "FixedSizeOnMobiles: 650" };
		foreach (string mode in modes)
		{
			Tap("TestResolution");
			Assert.Equal(mode, Text("Resolution"));
			// For "PixelPerfect: 720", splitting on ':' gives "PixelPerfect" as the scaling style,
			// and splitting on ' ' gives 720 as the manual height.
			Assert.Equal(mode.Split(':')[0], root.scalingStyle.ToString());
			Assert.Equal(int.Parse(mode.Split(' ')[1]), root.manualHeight);
		}
		Assert.Empty(Host.errors);
	}
}

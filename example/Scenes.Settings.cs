using UnityEngine;

// Settings: the store, the language, the audio toggles, the camera, the fog of war and the
// resolution test, built out of the game's own classes with their inspector values.
public static partial class Scenes
{
	// In the main menu: the store that buys the levels, and the language button with its flag.
	static void SettingsMenu(GameObject panel)
	{
		Root("StoreManager").AddComponent<StoreManager>();
		UIOneClickButton buy = Button(panel, "BuyLevels", -400, 300);
		ActionBuyLevels buyLevels = buy.gameObject.AddComponent<ActionBuyLevels>();
		buyLevels.sku = "levels";
		buy.actionOk = buyLevels;

		UIOneClickButton language = Button(panel, "Language", 400, 300);
		language.gameObject.AddComponent<SelectLanguage>();
		ActionCallMethod cycle = language.gameObject.AddComponent<ActionCallMethod>();
		cycle.message = "CycleLanguage";
		language.actionOk = cycle;
		UIUpdateLanguageIcon icon = Obj("Flag", language.gameObject, 0, 0).AddComponent<UIUpdateLanguageIcon>();
		icon.flagSprite = icon.gameObject.AddComponent<UISprite>();
		// Kept in the order of the Languages enum, English then Spanish.
		icon.spriteNamesForLanguages = new string[] { "FlagEnglish", "FlagSpanish" };
	}

	// In a level: the drag that pans the map, the music and FX toggles of the pause menu, the resolution
	// test button; the second level also has the fog of war and a switch whose hit moves the camera.
	static void SettingsLevel(int id, GameObject hud, GameObject pauseMenu, GameObject ground, UIDragabbleCameraCustom drag)
	{
		UIDraggableCamera draggable = drag.cameraScene.gameObject.AddComponent<UIDraggableCamera>();
		// At this scale a drag of 100 moves the camera 5 units.
		draggable.scale = new Vector2(0.05f, 0.05f);
		ground.AddComponent<UIDragCamera>().draggableCamera = draggable;

		// 4410 samples at 44100 Hz in one channel: a tenth of a second.
		AudioClip click = AudioClip.Create("Click", 4410, 1, 44100, false, false);
		SoundToggle(pauseMenu, "MusicButton", -150, TypeSoundButton.music, click);
		SoundToggle(pauseMenu, "FxButton", 150, TypeSoundButton.fx, click);

		UIOneClickButton resolution = Button(hud, "TestResolution", 450, 250);
		ActionTestResolution test = resolution.gameObject.AddComponent<ActionTestResolution>();
		test.label = Label(resolution.gameObject, "Resolution", 0, -30);
		resolution.actionOk = test;

		// Only level 1 gets the fog and the lookout switch.
		if (id != 1) return;
		// The ground must have a parent; the fog and the switch are placed beside it.
		GameObject world = ground.transform.parent.gameObject;
		// over the ground the camera ranges over (x -90 to 70, z -50 to 50), a vertex every 16 by 10 units
		FogOfWar fog = Obj("FogOfWar", world, -10, 0, true).AddComponent<FogOfWar>();
		// Grid(10) spans -5 to 5; scaled by 16 and 10 that is -80 to 80 by -50 to 50, and the -10
		// shift gives x -90 to 70.
		fog.transform.localScale = new Vector3(16, 1, 10);
		fog.range = 8;
		fog.gameObject.AddComponent<MeshFilter>().mesh = Grid(10);

		ActionTriggererOnSwitch onSwitch = Obj("Lookout", world, 10, -10, true).AddComponent<ActionTriggererOnSwitch>();
		onSwitch.hitSwitch = CameraSwitch(world, -10, -10);
		ActionMovementCamera look = onSwitch.gameObject.AddComponent<ActionMovementCamera>();
		look.targetTransform = onSwitch.transform;
		onSwitch.action = look;
	}

	// A pause menu button that turns music or effects on and off, its icon shown while on.
	static void SoundToggle(GameObject menu, string name, float x, TypeSoundButton type, AudioClip click)
	{
		UIOneClickButton button = Button(menu, name, x, -200);
		button.soundClickButton = click;
		ActionActivateSounds toggle = button.gameObject.AddComponent<ActionActivateSounds>();
		toggle.typeSoundButton = type;
		toggle.uiOneClickButton = button;
		// One sprite fills both fields, whichever sound type the toggle has.
		toggle.uiSpriteMusic = toggle.uiSpriteFx = Obj(name + "On", button.gameObject, 0, 0).AddComponent<UISprite>();
		button.actionOk = toggle;
	}

	// A switch on the map that a hit turns once.
	static HitSwitch CameraSwitch(GameObject world, float x, float z)
	{
		GameObject go = Obj("CameraSwitch", world, x, z, true);
		go.AddComponent<BoxCollider>();
		go.AddComponent<ClickReceiver>();
		Damageable damageable = go.AddComponent<Damageable>();
		go.AddComponent<Enemy>().damageable = damageable;
		HitSwitch hitSwitch = go.AddComponent<HitSwitch>();
		hitSwitch.behavioursToRemove = new MonoBehaviour[0];
		hitSwitch.layerToChangeOnDeath = "";
		return hitSwitch;
	}

	// A flat square mesh of n x n cells of one unit, centred on its object.
	static Mesh Grid(int n)
	{
		// (n + 1)² vertices in rows of n + 1: n = 10 gives 121 vertices and 600 indices; with
		// 16-bit indices n stays at most 254.
		Vector3[] vertices = new Vector3[(n + 1) * (n + 1)];
		// n / 2f keeps odd n centred too: n = 3 runs from -1.5 to 1.5.
		for (int z = 0; z <= n; z++)
			for (int x = 0; x <= n; x++) vertices[z * (n + 1) + x] = new Vector3(x - n / 2f, 0, z - n / 2f);
		int[] triangles = new int[n * n * 6];
		for (int z = 0, t = 0; z < n; z++)
			for (int x = 0; x < n; x++, t += 6)
			{
				int i = z * (n + 1) + x;
				// Wound so both triangles of a cell face up (+y).
				triangles[t] = i; triangles[t + 1] = i + n + 1; triangles[t + 2] = i + 1;
				triangles[t + 3] = i + 1; triangles[t + 4] = i + n + 1; triangles[t + 5] = i + n + 2;
			}
		Mesh mesh = new Mesh();
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		return mesh;
	}
}

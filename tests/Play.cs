using System.IO;
using UnityEngine;
using Xunit;

// What the tests share (`using static Play;`): a new world, the scenes of example/ loaded as the game loads them,
// the player's touches, and what the player sees.
public static class Play
{
	// An empty world with its own saved data (or the given file, a new run); gives the file.
	public static string NewWorld(string prefs = null)
	{
		Host.Reset();
		// A new temp file starts with no saved data. Passing the file of an earlier game plays the
		// next run, keeping what that run stored.
		Host.playerPrefsPath = prefs ?? Path.GetTempFileName();
		return Host.playerPrefsPath;
	}

	// A new world on the scenes of example/ with its own saved data (or the given file, a new run), then a scene.
	public static string NewGame(string scene = "MainMenu", string prefs = null)
	{
		NewWorld(prefs);
		Scenes.RegisterAll();
		Load(scene);
		return Host.playerPrefsPath;
	}

	// The scene loaded, as Application.LoadLevel does at the end of the frame, and its first frames run.
	public static void Load(string scene)
	{
		Application.LoadLevel(scene);
		// Running 0.2 s lets the load, which happens at the end of the frame, take place and lets
		// the new scene's first frames run.
		Host.Run(0.2f);
	}

	// The game's audio manager, which weapons and deaths play their sounds through.
	public static void AddAudioManager()
	{
		GameObject audio = new GameObject("AudioManager");
		audio.tag = "AudioManager";
		audio.AddComponent<AudioManager>();
	}

	public static GameObject Find(string name)
	{
		return Scenes.Find(name);
	}

	public static T One<T>() where T : Object
	{
		return Object.FindObjectOfType(typeof(T)) as T;
	}

	// The text of that label.
	public static string Text(string name)
	{
		return Find(name).GetComponent<UILabel>().text;
	}

	// The player's touch on an object, a frame after it appeared (buttons read their state in Update).
	public static void Tap(GameObject go)
	{
		Assert.NotNull(go);
		Host.Run(0.04f);
		Host.Tap(go);
		// Runs a frame after the tap so whatever the tap set off has run before the test looks.
		Host.Run(0.04f);
	}

	public static void Tap(string name)
	{
		Tap(Find(name));
	}

	// The player's touch on the map at that point.
	public static void TapAt(Vector3 point)
	{
		Host.Run(0.04f);
		Host.Tap(OnScreen(point));
		Host.Run(0.04f);
	}

	// The player's touch at the pixel where the object is seen (by the first camera that draws its layer).
	public static void TapSeen(GameObject go)
	{
		Host.Run(0.04f);
		Host.Tap(Seen(go));
		Host.Run(0.04f);
	}

	public static Vector2 Seen(GameObject go)
	{
		return OnScreen(go.transform.position, Drawing(go));
	}

	// The first camera that draws the object's layer.
	public static Camera Drawing(GameObject go)
	{
		// Bit `layer` of cullingMask is set when the camera draws that layer. The result is null
		// when no camera draws it.
		return System.Array.Find(Object.FindObjectsOfType(typeof(Camera)) as Camera[], c => (c.cullingMask & (1 << go.layer)) != 0);
	}

	// Where the camera (the main one unless given) shows that point, in pixels.
	public static Vector2 OnScreen(Vector3 point, Camera camera = null)
	{
		// Viewport coordinates run from 0 to 1, so x = 0.5 on an 800-pixel-wide screen gives pixel
		// 400.
		Vector3 v = (camera != null ? camera : Camera.main).WorldToViewportPoint(point);
		return new Vector2(v.x * Screen.width, v.y * Screen.height);
	}

	// The build button of that barrack type in the slot menu.
	public static GameObject BuildButton(GameObject barrackPrefab)
	{
		foreach (ActionGameConstructBarrack b in Object.FindObjectsOfType(typeof(ActionGameConstructBarrack)) as ActionGameConstructBarrack[])
			if (b.barrack == barrackPrefab) return b.gameObject;
		return null;
	}

	// In a level that has begun: tap the empty slot, then that barrack type's button twice (tooltip, build).
	public static Barrack Build(GameObject barrackPrefab)
	{
		Tap("EmptySlot");
		Tap(BuildButton(barrackPrefab));
		Tap(BuildButton(barrackPrefab));
		// Only meaningful while the level holds a single barrack, since any Barrack found is
		// returned.
		return One<Barrack>();
	}

	public static GameObject BuyButton(TypeTroop type)
	{
		foreach (ActionAddTroop a in Object.FindObjectsOfType(typeof(ActionAddTroop)) as ActionAddTroop[])
			if (a.typeTroop == type) return a.gameObject;
		return null;
	}

	// Tap the troop type twice in the open barrack menu; the troop built, or null.
	public static Troop Buy(Barrack barrack, TypeTroop type)
	{
		Tap(BuyButton(type));
		Tap(BuyButton(type));
		foreach (Troop troop in barrack.troopsAlive)
			if (troop != null && troop.typeTroop == type) return troop;
		return null;
	}

	// The troop put down at (x, z) and sent straight to (toX, toZ).
	public static Troop Send(Troop troop, float x, float z, float toX, float toZ)
	{
		troop.transform.position = new Vector3(x, 0, z);
		troop.gameObject.SetActive(true);
		// A one-point path sends the troop straight to that point.
		troop.GetComponentInChildren<SteeringSeekPath>().path = new System.Collections.Generic.List<Vector3> { new Vector3(toX, 0, toZ) };
		return troop;
	}

	// The troop put down at (x, z), standing there; a new one out of the troop manager for a type (as a barrack does).
	public static Troop Stand(Troop troop, float x, float z)
	{
		return Send(troop, x, z, x, z);
	}

	public static Troop Stand(TypeTroop type, float x, float z)
	{
		return Stand(TroopManager.Instance.ConstructTroop(type, null), x, z);
	}

	// When a troop stands idle (after a fight a troop stands where its target fell), all are ordered on to the tower.
	public static void OrderOnWhenIdle()
	{
		Troop[] troops = Object.FindObjectsOfType(typeof(Troop)) as Troop[];
		// Does nothing once the tower is gone or while every troop is still fighting or walking.
		if (Find("Tower") == null || !System.Array.Exists(troops, t => t.attacker.target == null && t.GetComponentInChildren<SteeringSeekPath>().hasArrived)) return;
		if (Find("SelectAll") == null) Tap("Ground"); // the barrack's menu, which hides it, closed
		Tap("SelectAll");
		Tap("Tower");
	}

	// Build, set the barrack's rally point on the tower, then buy warriors in the barrack's menu: they walk the path to
	// the tower at its far end.
	public static void SendWarriors(int count = 1)
	{
		Barrack barrack = Build(Scenes.barrackGround);
		Tap("RallyPoint");
		Tap("Tower");
		for (int i = 0; i < count; i++) Buy(barrack, TypeTroop.Warrior);
	}
}

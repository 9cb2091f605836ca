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

	// Where the main camera shows that point, in pixels.
	public static Vector2 OnScreen(Vector3 point)
	{
		Vector3 v = Camera.main.WorldToViewportPoint(point);
		return new Vector2(v.x * Screen.width, v.y * Screen.height);
	}

	// In a level that has begun: tap the empty slot, then the ground barrack's button twice (tooltip, build).
	public static void Build()
	{
		Tap("EmptySlot");
		foreach (ActionGameConstructBarrack b in Object.FindObjectsOfType(typeof(ActionGameConstructBarrack)) as ActionGameConstructBarrack[])
			if (b.barrack == Scenes.barrackGround) { Tap(b.gameObject); Tap(b.gameObject); }
	}

	// In a level that has begun: build that barrack on the empty slot, then buy a troop of that type in its menu (two taps each).
	public static Troop Train(GameObject barrackPrefab, TypeTroop type)
	{
		Tap("EmptySlot");
		foreach (ActionGameConstructBarrack b in Object.FindObjectsOfType(typeof(ActionGameConstructBarrack)) as ActionGameConstructBarrack[])
			if (b.barrack == barrackPrefab) { Tap(b.gameObject); Tap(b.gameObject); }
		foreach (ActionAddTroop a in Object.FindObjectsOfType(typeof(ActionAddTroop)) as ActionAddTroop[])
			if (a.typeTroop == type) { Tap(a.gameObject); Tap(a.gameObject); }
		return System.Array.Find(One<Barrack>().troopsAlive, t => t != null && t.typeTroop == type);
	}

	// The troop put down at (x, z), standing there; a new one out of the troop manager for a type (as a barrack does).
	public static Troop Stand(Troop troop, float x, float z)
	{
		troop.transform.position = new Vector3(x, 0, z);
		troop.gameObject.SetActive(true);
		troop.GetComponentInChildren<SteeringSeekPath>().path = new System.Collections.Generic.List<Vector3> { troop.transform.position };
		return troop;
	}

	public static Troop Stand(TypeTroop type, float x, float z)
	{
		return Stand(TroopManager.Instance.ConstructTroop(type, null), x, z);
	}

	// Build, set the barrack's rally point on the tower, then buy warriors in the barrack's menu: they walk the path to
	// the tower at its far end.
	public static void SendWarriors(int count = 1)
	{
		Build();
		Tap("RallyPoint");
		Tap("Tower");
		for (int i = 0; i < count; i++)
		{
			Tap(One<ActionAddTroop>().gameObject);
			Tap(One<ActionAddTroop>().gameObject);
		}
	}
}

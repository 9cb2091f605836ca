// Stands in for the part of the Unity engine that is the host, beyond Unity's API: the program (or a test) resets the
// world, registers scene builders and prefabs, steps frames with a given delta time and hands touches to NGUI's UICamera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		// set by NGUI's UICamera in its Awake
		public static Action<Vector2> tapHandler;
		public static Action<GameObject> tapObjectHandler;
		public static Action<Vector2, Vector2> dragHandler;

		public static bool quitRequested;					// Application.Quit was called
		public static List<string> errors = new List<string>();	// every Debug.LogError and logged exception since Reset

		// empty world: every scene object (OnDisable/OnDestroy) and asset goes; scenes, prefabs, coroutines, invokes,
		// touch handlers, keys forgotten; Time back to 0, timeScale 1; Random from a fixed seed; screen 1024x768. PlayerPrefs are kept.
		public static void Reset()
		{
			World.Reset();
			Resources.Reset();
			Physics.Reset();
			Time.Reset();
			Random.Reset();
			Input.Reset();
			AndroidJavaObject.calls.Clear();
			Application.mLoadedLevel = 0;
			Application.mLoadedLevelName = "";
			Screen.mWidth = 1024;
			Screen.mHeight = 768;
			tapHandler = null;
			tapObjectHandler = null;
			dragHandler = null;
			quitRequested = false;
			errors.Clear();
		}

		// the file where PlayerPrefs live; setting it loads it
		public static string playerPrefsPath
		{
			get { return PlayerPrefs.Path; }
			set { PlayerPrefs.path = value; PlayerPrefs.Load(); }
		}

		// build index = registration order; Application.LoadLevel runs build at the end of the frame
		public static void RegisterScene(string name, Action build) { World.scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		public static void RegisterPrefab(string path, Object asset) { Resources.registered[path] = asset; }

		// a GameObject outside the scene, like a prefab asset: it and what is parented under it get no callbacks and
		// are not found by scene queries; Instantiate of it gives a scene object
		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.isAsset = true;
			return go;
		}

		public static void Step(float deltaTime) { World.Step(deltaTime); }
		public static void Run(float seconds, float deltaTime = 0.02f)
		{
			if (deltaTime <= 0f) throw new ArgumentException("Host.Run needs a positive deltaTime");
			double end = Time.mRealtime + seconds - 1e-6;
			while (Time.mRealtime < end) World.Step(deltaTime);
		}

		// Input.GetKeyDown answers true for this key during the next frame
		public static void PressKey(KeyCode key) { Input.pressed.Add(key); }

		public static void Tap(Vector2 screenPoint) { if (tapHandler != null) tapHandler(screenPoint); else NoCamera(); }
		public static void Tap(GameObject target) { if (tapObjectHandler != null) tapObjectHandler(target); else NoCamera(); }
		public static void Drag(Vector2 from, Vector2 to) { if (dragHandler != null) dragHandler(from, to); else NoCamera(); }
		static void NoCamera() { Debug.LogWarning("Host: no UICamera has registered a touch handler; the touch is lost."); }
	}
}

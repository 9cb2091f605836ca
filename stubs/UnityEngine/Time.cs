// Stands in for the Unity engine's Time, Screen and Input: deltaTime = frame time x timeScale (0 pauses),
// realtimeSinceStartup unscaled, time scaled; Screen size set by the host; Input answers only keys the host presses.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double mTime, mRealtime, mFixedTime, mLevelLoadTime;
		static float mDeltaTime, mUnscaledDeltaTime, mFrameDeltaTime;
		static int mFrameCount;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		public static float time { get { return (float)mTime; } }
		public static float deltaTime { get { return mDeltaTime; } }
		public static float unscaledDeltaTime { get { return mUnscaledDeltaTime; } }
		public static float realtimeSinceStartup { get { return (float)mRealtime; } }
		public static float fixedTime { get { return (float)mFixedTime; } }
		public static float timeSinceLevelLoad { get { return (float)(mTime - mLevelLoadTime); } }
		public static int frameCount { get { return mFrameCount; } }

		internal static void BeginFrame(float dt)
		{
			mFrameCount++;
			mRealtime += dt;
			mUnscaledDeltaTime = dt;
			mDeltaTime = mFrameDeltaTime = dt * timeScale;
			mTime += mDeltaTime;
		}
		internal static void BeginFixed()
		{
			mFixedTime += fixedDeltaTime;
			mDeltaTime = fixedDeltaTime;
		}
		internal static void EndFixed() { mDeltaTime = mFrameDeltaTime; }
		internal static void levelLoaded() { mLevelLoadTime = mTime; }
		internal static void Reset()
		{
			mTime = mRealtime = mFixedTime = mLevelLoadTime = 0;
			mDeltaTime = mUnscaledDeltaTime = mFrameDeltaTime = 0f;
			mFrameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}

	public static class Screen
	{
		internal static int mWidth = 1024, mHeight = 768;
		public static int width { get { return mWidth; } }
		public static int height { get { return mHeight; } }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51,
		A = 97, D = 100, S = 115, W = 119,
		Menu = 319, Mouse0 = 323, Mouse1 = 324
	}

	// No device: a key is down only in the frame after the host pressed it (Host.PressKey).
	public static class Input
	{
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKey(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static Vector3 mousePosition { get { return Vector3.zero; } }

		internal static void BeginFrame()
		{
			down.Clear();
			down.UnionWith(pressed);
			pressed.Clear();
		}
		internal static void Reset() { pressed.Clear(); down.Clear(); }
	}
}

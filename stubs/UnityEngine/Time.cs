// Stands in for the Unity engine's Time, Screen and Input: deltaTime = frame time x timeScale (0 pauses),
// realtimeSinceStartup unscaled, time scaled; Screen size set by the host; Input answers only keys the host presses.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double mTime, mRealtime;
		static float mDeltaTime, mFrameDeltaTime;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		public static float time { get { return (float)mTime; } }
		public static float deltaTime { get { return mDeltaTime; } }
		public static float realtimeSinceStartup { get { return (float)mRealtime; } }

		internal static void BeginFrame(float dt)
		{
			mRealtime += dt;
			mDeltaTime = mFrameDeltaTime = dt * timeScale;
			mTime += mDeltaTime;
		}
		internal static void BeginFixed() { mDeltaTime = fixedDeltaTime; }
		internal static void EndFixed() { mDeltaTime = mFrameDeltaTime; }
		internal static void Reset()
		{
			mTime = mRealtime = 0;
			mDeltaTime = mFrameDeltaTime = 0f;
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
		None = 0, Escape = 27
	}

	// No device: a key is down only in the frame after the host pressed it (Host.PressKey).
	public static class Input
	{
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		internal static void BeginFrame()
		{
			down.Clear();
			down.UnionWith(pressed);
			pressed.Clear();
		}
		internal static void Reset() { pressed.Clear(); down.Clear(); }
	}
}

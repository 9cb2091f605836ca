// Stands in for the Unity engine's Application: LoadLevel by name or index at the end of the frame through the
// scene builders registered with Host, loadedLevel, loadedLevelName, Quit (records Host.quitRequested).
namespace UnityEngine
{
	public static class Application
	{
		internal static int mLoadedLevel;
		internal static string mLoadedLevelName = "";

		public static int loadedLevel { get { return mLoadedLevel; } }
		public static string loadedLevelName { get { return mLoadedLevelName; } }

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= World.scenes.Count)
			{
				Debug.LogError("Level '" + index + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			World.pendingLoad = index;
		}
		public static void LoadLevel(string name)
		{
			for (int i = 0; i < World.scenes.Count; i++)
				if (World.scenes[i].Key == name) { World.pendingLoad = i; return; }
			Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
		}

		/// <summary>
		/// Only sets a flag here; a Unity player would close.
		/// </summary>
		public static void Quit() { Host.quitRequested = true; }
	}
}

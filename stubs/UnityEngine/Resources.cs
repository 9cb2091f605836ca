// Stands in for the Unity engine's Resources and TextAsset: Resources.Load returns an asset registered with
// Host.RegisterPrefab, else the data file AppContext.BaseDirectory/Resources/<path>.xml or .txt as a
// TextAsset, else null.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		string mText;
		public TextAsset(string text) { mText = text; }
		public string text { get { return mText; } }
		public override string ToString() { return mText; }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> registered = new Dictionary<string, Object>();
		static Dictionary<string, TextAsset> files = new Dictionary<string, TextAsset>();

		public static Object Load(string path)
		{
			if (path == null) return null;
			Object o;
			if (registered.TryGetValue(path, out o) && o != null) return o;
			TextAsset t;
			if (files.TryGetValue(path, out t)) return t;
			foreach (string ext in new string[] { ".xml", ".txt" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (!File.Exists(file)) continue;
				t = new TextAsset(File.ReadAllText(file));
				t.name = Path.GetFileName(path);
				files[path] = t;
				return t;
			}
			return null;
		}

		internal static void Reset()
		{
			foreach (Object o in registered.Values) if (!ReferenceEquals(o, null)) o.mDestroyed = true;
			registered.Clear();
			files.Clear();
		}
	}
}

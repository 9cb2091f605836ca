// Stands in for the Unity engine's PlayerPrefs: a string/int/float store with defaults, kept in a file
// (Host.playerPrefsPath; by default BewareOfTheHorde.playerprefs in the current directory). Every change is written
// through, so progress survives a level load and a new run. One line a key: type, tab, key, tab, value (escaped).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		internal static string path;

		internal static string Path
		{
			get { return path ?? System.IO.Path.Combine(Directory.GetCurrentDirectory(), "BewareOfTheHorde.playerprefs"); }
		}

		internal static void Load()
		{
			values = new Dictionary<string, object>();
			if (!File.Exists(Path)) return;
			foreach (string line in File.ReadAllLines(Path))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Unescape(p[1]), v = Unescape(p[2]);
				if (p[0] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[0] == "f") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else values[key] = v;
			}
		}
		static Dictionary<string, object> Values
		{
			get { if (values == null) Load(); return values; }
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type = kv.Value is int ? "i" : (kv.Value is float ? "f" : "s");
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			string dir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path));
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(Path, sb.ToString());
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}
		static void Set(string key, object value)
		{
			Values[key] = value;
			// Every Set rewrites the whole file at once; Unity keeps changes in memory until Save
			// is called or the application quits normally.
			Save();
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}
	}
}

// Stands in for NGUI 2's Localization: the language tables. Setting currentLanguage loads
// Resources.Load(language) as a TextAsset of `KEY = text` lines (blank lines and lines starting
// with // skipped, "\n" in a text becomes a line break), remembers the choice in PlayerPrefs
// "Language" and broadcasts OnLocalize(this) to every scene object. Localize(key) gives the
// text, or the key itself when the table has none.
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInstance;

	// The language used when the player has not chosen one yet.
	public string startingLanguage;

	string mLanguage;
	Dictionary<string, string> mTable;

	// The scene's Localization, or a new one on its own object when the scene has none.
	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = Object.FindObjectOfType(typeof(Localization)) as Localization;
				if (mInstance == null)
				{
					GameObject go = new GameObject("_Localization");
					DontDestroyOnLoad(go);
					mInstance = go.AddComponent<Localization>();
				}
			}
			return mInstance;
		}
	}

	// The first one lives on across level loads; later ones remove themselves.
	void Awake()
	{
		if (mInstance == null || mInstance == this)
		{
			mInstance = this;
			DontDestroyOnLoad(gameObject);
			currentLanguage = PlayerPrefs.GetString("Language", startingLanguage ?? "");
		}
		else
		{
			Destroy(this);
		}
	}

	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			if (string.IsNullOrEmpty(value) || value == mLanguage) return;
			TextAsset asset = Resources.Load(value) as TextAsset;
			if (asset == null)
			{
				Debug.LogWarning("Localization: no language table " + value);
				return;
			}
			Load(value, asset.text);
		}
	}

	void Load(string language, string text)
	{
		mLanguage = language;
		mTable = new Dictionary<string, string>();
		foreach (string raw in text.Split('\n'))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("//")) continue;
			int eq = line.IndexOf('=');
			if (eq <= 0) continue;
			mTable[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
		PlayerPrefs.SetString("Language", mLanguage);

		foreach (Transform t in (Transform[])Object.FindObjectsOfType(typeof(Transform)))
		{
			if (t != null && t.parent == null)
				t.gameObject.BroadcastMessage("OnLocalize", this, SendMessageOptions.DontRequireReceiver);
		}
	}

	public string Get(string key)
	{
		string text;
		if (mTable != null && key != null && mTable.TryGetValue(key, out text)) return text;
		return key;
	}

	public static string Localize(string key)
	{
		return instance != null ? instance.Get(key) : key;
	}
}

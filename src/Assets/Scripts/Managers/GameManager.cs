/*
 * Keeps per-level progress as LevelInfo objects, indexed both by list position and by XML id.
 * Level definitions come from the initialLevelsDataInfo XML asset. Saved progress is an XML string
 * under the PlayerPrefs key LEVELS_DATA: LoadSavedData merges it on top and SaveData writes it
 * back. A finished level is handed over through PlayerPrefs. SaveResultLevel stores the result
 * keys, and on a later Awake with shouldLoadDataOnAwake set, SaveResultGame folds them into the
 * level list and saves.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using System.Xml;

public class GameManager : MonoBehaviour
{
	protected const string LEVELS_DATA = "LEVELS_DATA";

	public TextAsset initialLevelsDataInfo;

	protected static GameManager mInstance;

	public bool shouldLoadDataOnAwake = false;

	public static string INTRO_SHOULD_PLAY = "intro_should_play";

	protected  List<LevelInfo> levels = new List<LevelInfo>();

	/// <summary>
	/// Holds the same LevelInfo objects as levels, keyed by XML id, so loading an id a second time
	/// updates the entry instead of duplicating it.
	/// </summary>
	private Dictionary<int, LevelInfo > levelsById = new Dictionary<int, LevelInfo>();

	protected XmlDocument doc = new XmlDocument();

	/// <summary>
	/// -1 means no level has been played or abandoned yet.
	/// </summary>
	protected int mLastLevelPlayedIndex = -1;

	public int lastLevelPlayedIndex{
		get{ 
			return mLastLevelPlayedIndex;
		}
	}

	public static GameManager instance
	{
		get
		{
			if (mInstance == null)
			{
				// Reuses a GameManager already in the scene, and only creates a new GameObject
				// when there is none.
				mInstance = FindObjectOfType(typeof(GameManager)) as GameManager;
				
				if (mInstance == null)
				{
					GameObject go = new GameObject("_GameManager");
					mInstance = go.AddComponent<GameManager>();
				}
			}
			return mInstance;
		}
	}

	void Awake()
	{
		// Undoes any pause left over from a previous scene so timeScale is restored.
		PauseInGame.Resume();

		if(shouldLoadDataOnAwake)
		{
			LoadData();

			SaveResultGame();
		}
		else
		{
			LoadSavedData();
		}

		mInstance = this;
	}

	void OnDestroy()
	{
		// Progress is written every time this manager is destroyed.
		SaveData();
		if (mInstance == this)
			mInstance = null;
	}

	public void LoadData()
	{
		if(initialLevelsDataInfo == null)
		{
			Debug.LogError("Can't load levels information; initialLevelsDataInfo is null");
			return;
		}

		// Each child of the first Levels element needs an integer id attribute; Int32.Parse throws
		// otherwise.
		doc.LoadXml( initialLevelsDataInfo.text );
		XmlNode levelsNode = doc.GetElementsByTagName("Levels").Item(0);
		foreach(XmlNode n in levelsNode.ChildNodes)
		{
			int levelId = Int32.Parse( n.Attributes["id"].Value );
			LevelInfo info = null;
			if(levelsById.ContainsKey(levelId))
			{
				info = levelsById[levelId];
			}
			else
			{
				info = new LevelInfo();
				levelsById[levelId] =  info ;
				levels.Add(info);
			}
			// The definition file passes true here, while LoadSavedData passes false for saved
			// data.
			info.LoadFromXml(n,true);
		}
		mLastLevelPlayedIndex = PlayerPrefs.GetInt("lastLevelPlayed",-1);

		// Saved progress is applied after the definitions so it overrides them, and the unlock
		// pass below then works on the merged completed flags.
		LoadSavedData();

		// Unlock the successors of every completed level
		for(int i=0;i<levels.Count;i++)
		{
			LevelInfo info = levels[i];
			if(info.completed)
			{
				for(int s=0;s<info.successors.Count;s++)
				{
					int levelId = info.successors[s];
					if(levelsById.ContainsKey(levelId))
					{
						LevelInfo successor = levelsById[levelId];
						if(successor != null )
						{
							successor.unlocked = true;
						}
					}
				}
			}
		}
	}

	protected void LoadSavedData()
	{
		// This is empty when nothing has been saved yet, which leaves the definition values in
		// place.
		string data = PlayerPrefs.GetString(LEVELS_DATA,string.Empty);
		if(string.IsNullOrEmpty(data)) return;

		doc.LoadXml( data);
		XmlNode levelsNode = doc.GetElementsByTagName("Levels").Item(0);
		if(levelsNode == null) return;
		
		foreach(XmlNode n in levelsNode.ChildNodes)
		{
			int levelId = Int32.Parse( n.Attributes["id"].Value );
			LevelInfo info = null;
			if(levelsById.ContainsKey(levelId))
			{
				info = levelsById[levelId];
			}
			else
			{
				info = new LevelInfo();
				levelsById[levelId] = info;
				levels.Add(info);
			}
			info.LoadFromXml(n,false);
		}
	}

	public void SaveData()
	{
		// A fresh document keeps nodes from earlier loads out of the saved string.
		doc = new XmlDocument();
		XmlElement root = XMLHelper.GetOrCreateElement (doc, doc, "Datagame");
		XmlElement levelsNode = XMLHelper.GetOrCreateElement(root,doc,"Levels");
		foreach(LevelInfo info in levels)
		{
			info.SaveToXml(levelsNode);
		}
		PlayerPrefs.SetString(LEVELS_DATA,doc.OuterXml);
		PlayerPrefs.Save();
	}

	public void SaveResultGame()
	{
		// Reads the keys written by SaveResultLevel. The -1 defaults mean no result is pending.
		int levelIdPlayed = PlayerPrefs.GetInt("levelplayed",-1);
		float time = PlayerPrefs.GetFloat("time",-1);
		// The score is stored under the level id itself as the key. LevelManager writes -1 for a
		// loss, which the check below skips.
		int result = PlayerPrefs.GetInt(levelIdPlayed.ToString(),-1);
		if(result >= 0 && levelIdPlayed < levels.Count && levelIdPlayed >= 0 )
		{
			LevelInfo info = levels[levelIdPlayed];

			info.completed = true;
			info.score = Mathf.Max(result,info.score);
			// Example: a best time of 0 (never set) and a time of 42.5 stores 42.5. A later 50
			// keeps 42.5.
			if(info.bestTime <=0f)
			{
				info.bestTime = time;
			}
			else
			{
				info.bestTime = Mathf.Min(time,info.bestTime);
			}

			for(int s = 0; s < info.successors.Count; s++)
			{
				int levelId = info.successors[s];
				// Successor values are used here as list indexes.
				LevelInfo successor = levels[levelId];
				successor.unlocked = true;
			}
			SaveData();
		}
		else if(levelIdPlayed >= levels.Count)
		{
			Debug.LogError("Index Out Of Range in SaveResult for level " + levelIdPlayed + " and level count = " + levels.Count );
		}
	}

	public void SaveResultLevel(int result,int idLevel,float time)
	{
		PlayerPrefs.SetInt("levelplayed",idLevel);
		PlayerPrefs.SetInt("lastLevelPlayed",idLevel);
		PlayerPrefs.SetFloat("time",time);
		PlayerPrefs.SetInt(idLevel.ToString(),result);
		PlayerPrefs.Save();
	}

	public void AbandonGame(int idLevel)
	{
		PlayerPrefs.SetInt("lastLevelPlayed",idLevel);
		PlayerPrefs.Save();
	}

	public bool IsLevelAvailable(int levelIndex)
	{
		if(levelIndex >= 0 && levelIndex < levels.Count && levels[levelIndex].unlocked)
		{
			return true;
		}
		return false;
	}

	public bool IsLevelTheNext(int levelIndex)
	{
		// True for a level that is unlocked but not yet completed.
		if(levelIndex >= 0 && levelIndex < levels.Count && levels[levelIndex].unlocked && !levels[levelIndex].completed)
		{
			return true;
		}
		return false;
	}

	public LevelInfo GetInfoForLevel(int levelIndex)
	{
		if(levelIndex < 0 || levelIndex >= levels.Count)
		{
			return null;
		}
		return levels[levelIndex];
	}

	public int GetPointsUnlocked()
	{
		int points = 0;
		for(int i=0;i<levels.Count;i++)
		{
			// Sum of earned scores, to be set against the sum of each level's points from
			// GetMaxPoints.
			points += levels[i].score;
		}
		return points;
	}

	public int GetMaxPoints()
	{
		int points = 0;
		for(int i=0;i<levels.Count;i++)
		{
			points += levels[i].points;
		}
		return points;
	}

	public void ResetGame()
	{
		// Reloads the definitions over the existing LevelInfo objects, then reapplies saved
		// progress from PlayerPrefs.
		LoadData();
	}

	void Update()
	{
		// Escape quits the application from any scene that holds this manager.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}

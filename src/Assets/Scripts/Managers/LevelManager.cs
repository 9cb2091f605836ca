/*
 * Runs one level. It loads the level's timing and starting gold from the XML entry whose id
 * matches idlevel, counts levelGameTime down once the level begins, and tests victoryCondition and
 * then lossCondition every frame until one holds. The level begins when the intro camera movement
 * finishes or when gold first changes, whichever comes first, and BeginLevel fires startListeners
 * only once. At the end, time is slowed for secondsFinalCinematic, then GameResult turns the
 * remaining time into stars, saves them through GameManager and calls endListeners.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class LevelManager : MonoBehaviour
{
	/// <summary>
	/// Receives whole seconds spent (rounded up), the stars (-1 on a loss) and whether the level
	/// was won.
	/// </summary>
	public delegate void OnLevelEnd(int secondsSpent,int stars,bool victory);

	public delegate void OnLevelStart();
	
	public OnLevelStart startListeners;
	public OnLevelEnd endListeners;

	/// <summary>
	/// Grown by MakeTroopTypeAvailable, which puts each new type first.
	/// </summary>
	public TypeTroop[] troopTypesAvailable = new TypeTroop[0];

	public int idlevel;
	/// <summary>
	/// Full level time, so the time spent is totalTime minus levelGameTime.
	/// </summary>
	public float totalTime;
	/// <summary>
	/// Seconds left. It counts down only while beginLevel is set, and it can go below zero.
	/// </summary>
	public float levelGameTime;
	public TextAsset initialLevelsDataInfo;
	/// <summary>
	/// Remaining-time thresholds for 3, 2 and 1 stars in that order; GameResult reads the first
	/// three.
	/// </summary>
	public float[] victoryTimes;
	public ICondition victoryCondition;
	public ICondition lossCondition;
	/// <summary>
	/// Set by Victory or Lose so the level can end only once.
	/// </summary>
	private bool isFinal = false;
	private bool isVictorious;
	public UIDragabbleCameraCustom draggableCamera;
	public Vector2[] rangeCamera;
	public Vector3 initialPosition;
	public bool beginLevel;
	protected MovementCamera introMovementCamera;
	public float secondsFinalCinematic = 1.0f;

	protected static LevelManager mInstance;

	public static LevelManager Instance
	{
		get
		{
			if(mInstance == null)
			{
				GameObject go = GameObject.FindGameObjectWithTag("LevelManager");
				if(go != null)
				{
				mInstance = go.GetComponent<LevelManager>();
				}
			}
			return mInstance;
		}
	}

	void Awake()
	{
		mInstance = this;
	}

	void OnDestroy()
	{
		if (mInstance == this)
			mInstance = null;
	}

	void OnEnable()
	{
		PauseInGame.Resume();
	}

	public void InitializeCamera()
	{
		draggableCamera.range = rangeCamera;
		draggableCamera.initialPosition = initialPosition;
	}
	
	void Start()
	{
		InitializeData();
		// Subscribed after InitializeData sets the starting gold, so that first gold change does
		// not begin the level.
		ResourceManager.GetResourceManager().resourceListeners += OnMoneyChanged;
		totalTime = levelGameTime;
		InitializeCamera();
		introMovementCamera = GameObject.FindGameObjectWithTag("UIRoot").GetComponent<MovementCamera>();
		introMovementCamera.listeners += OnFinishIntro;
		victoryCondition.OnInitializeCondition();
		lossCondition.OnInitializeCondition();
	}

	void InitializeData()
	{
		if(initialLevelsDataInfo == null)
		{
			Debug.LogError("Can't load levels information; initialLevelsDataInfo is null");
			return;
		}
		
		XmlDocument doc = new XmlDocument();
		doc.LoadXml( initialLevelsDataInfo.text );
		XmlNode levelsNode = doc.GetElementsByTagName("Levels").Item(0);
		// If no entry matches idlevel, the defaults of a new LevelInfo are used.
		LevelInfo levelInfo = new LevelInfo();
		foreach(XmlNode n in levelsNode.ChildNodes)
		{
			if(n.Attributes["id"].Value.Equals(idlevel.ToString()))
			{
				levelInfo.LoadFromXml(n,true);
				break;
			}
		}
		victoryTimes = levelInfo.times;
		levelGameTime = levelInfo.totalTime;
		ResourceManager.GetResourceManager().gold = levelInfo.initialGold;
	}
	
	void OnMoneyChanged(float goldChange,float totalGold,float manaChange,float totalMana)
	{
		if(goldChange != 0)
		{
			// Unsubscribes on the first gold change, so later changes do nothing here.
			ResourceManager.GetResourceManager().resourceListeners -= OnMoneyChanged;
			BeginLevel();
		}
	}

	void Update()
	{
		if(!isFinal)
		{
			if(beginLevel)
			{
				levelGameTime -= Time.deltaTime;
			}

			// Victory is tested first, so if both conditions hold in the same frame the level is
			// won.
			if(victoryCondition.Test())
			{
				Victory();
			}
			else if(lossCondition.Test())
			{
				Lose();
			}
		}
	}

	public void Lose()
	{
		if(isFinal)
		{
			return;
		}
		isFinal = true;
		isVictorious = false;
		StartCoroutine(WaitToFinishLevel());
	}

	public void Victory()
	{
		if(isFinal)
		{
			return;
		}
		isFinal = true;
		isVictorious = true;
		// If the camera is still moving, the ending waits until its listeners report that the
		// movement is done.
		if(introMovementCamera.isMoving)
		{
			introMovementCamera.listeners += CameraFinishMovementDone;
		}
		else
		{
			CameraFinishMovementDone();
		}
	}

	void CameraFinishMovementDone()
	{
		introMovementCamera.listeners -= CameraFinishMovementDone;
		StartCoroutine(WaitToFinishLevel());
	}

	public void GameResult()
	{
		int star = 0;
		if(!isVictorious)
		{
			star = -1;
		}
		else if(levelGameTime > victoryTimes[0])
		{
			// Example: with victoryTimes {60, 30, 10}, 45 seconds left gives 2 stars and 5 seconds
			// left gives 0.
			star = 3;
		}
		else if(levelGameTime > victoryTimes[1])
		{
			star = 2;
		}
		else if(levelGameTime > victoryTimes[2])
		{
			star = 1;
		}
		else if(levelGameTime < 0)
		{
			star = -1;
		}
		// Stored in PlayerPrefs and picked up later by GameManager.SaveResultGame.
		GameManager.instance.SaveResultLevel(star, idlevel,totalTime-levelGameTime);
		Debug.Log ("Level time = " + Mathf.CeilToInt(totalTime-levelGameTime) +" score = "+star);

		if(endListeners != null)
		{
			endListeners(Mathf.CeilToInt(totalTime-levelGameTime),star,isVictorious);
		}
	}

	public IEnumerator WaitToFinishLevel()
	{
		UIBlackBars.ShowBars();
		// Slow motion. WaitForSeconds counts scaled time, so at 0.2 the real wait is five times
		// secondsFinalCinematic.
		Time.timeScale = 0.2f;

		yield return new WaitForSeconds(secondsFinalCinematic);
		Time.timeScale = 1.0f;

		GameResult();
	}

	public bool IsTroopTypeAvailable(TypeTroop troopType)
	{
		for(int i=0;i<troopTypesAvailable.Length;i++)
		{
			if(troopTypesAvailable[i] == troopType)
			{
				return true;
			}
		}
		return false;
	}

	public void MakeTroopTypeAvailable(TypeTroop troopType)
	{
		// Example: {A, B} plus C becomes {C, A, B}.
		TypeTroop[] tmp = new TypeTroop[troopTypesAvailable.Length+1];
		tmp[0] = troopType;
		System.Array.Copy(troopTypesAvailable,0,tmp,1,troopTypesAvailable.Length);
		troopTypesAvailable = tmp;
	}

	public void OnFinishIntro()
	{
		BeginLevel();

		introMovementCamera.listeners -= OnFinishIntro;
	}

	public void BeginLevel()
	{
		if(beginLevel) return;
		beginLevel = true;

		if(startListeners != null)
		{
			startListeners();
		}
	}
}

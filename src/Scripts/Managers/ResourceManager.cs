/*
 * Holds the level's gold and energy, both raised every second while the level runs. Each change is
 * reported to resourceListeners with the change and the new totals. Other code finds this
 * component on the object tagged LevelManager. It stays disabled, so Update adds nothing, outside
 * the span between the LevelManager's start and end events.
 */
using UnityEngine;

public class ResourceManager : MonoBehaviour 
{
	public float mGold;

	public float mEnergy;

	public int amountGoldForTime = 100;

	public float amountEnergyForTime = 1;

	public float maxEnergy = 100;

	public delegate void OnResourcesChanged(float goldChange,float totalGold,float manaChange,float totalMana);

	public OnResourcesChanged resourceListeners;

	public int score;

	public float gold
	{
		get 
		{
			return mGold;
		}
		set
		{
			if(mGold != value)
			{
				if (resourceListeners != null)
				{
					// Listeners get the change before clamping: lowering 10 gold to -5 reports a
					// change of -15 with a total of 0.
					resourceListeners(value - mGold,Mathf.Max(value,0),0,energy);
				}
				mGold = Mathf.Max(value,0);
			}
		}
	}

	public float energy
	{
		get 
		{
			return mEnergy;
		}
		set
		{
			// Energy is clamped to the range 0 to maxEnergy first, so the reported change is the
			// clamped one.
			value = Mathf.Min(Mathf.Max(value,0),maxEnergy);
			if(mEnergy != value)
			{
				if (resourceListeners != null)
				{
					resourceListeners(0,gold,value - mEnergy,value);
				}
				mEnergy = value;
			}
		}
	}

	public static ResourceManager GetResourceManager()
	{
		GameObject go =GameObject.FindGameObjectWithTag("LevelManager");
		return go.GetComponent<ResourceManager>();
	}

	void Awake()
	{
		// gold = gold changes nothing, while energy = energy clamps an inspector value above
		// maxEnergy or below zero.
		gold = gold;
		energy = energy;
		// Disabled until the level begins, so resources do not build up beforehand.
		this.enabled = false;
		LevelManager.Instance.startListeners += OnLevelStart;
		LevelManager.Instance.endListeners += OnLevelEnd;
	}

	void OnDestroy()
	{
		if(LevelManager.Instance != null)
		{
			LevelManager.Instance.startListeners -= OnLevelStart;
			LevelManager.Instance.endListeners -= OnLevelEnd;
		}
	}

	void OnLevelStart()
	{
		this.enabled = true;
	}

	void OnLevelEnd(int secondsSpent,int stars,bool isVictory)
	{
		this.enabled = false;
	}

	// Update is called once per frame
	void Update () 
	{
		// Example: 100 gold per second at 0.02 seconds per frame adds 2 gold a frame. Each frame
		// can fire the listeners twice, once for gold and once for energy.
		gold += amountGoldForTime * Time.deltaTime;
		energy += amountEnergyForTime  * Time.deltaTime;
	}

	public void ChangeResources(float goldAmount, float manaAmount)
	{
		gold += goldAmount;
		energy += manaAmount;
	}

	public void MoneyLossByDeathTroop(Troop troop)
	{
		if(troop == null) return;

		gold -= troop.entityCost.deathCost;
	}
}

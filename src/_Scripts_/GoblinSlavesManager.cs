/*
 * Starts disabled and, when the level's start listeners fire, poisons goblins one at a time. Each
 * activation gives the next DeathPoison a death time from LevelManager.victoryTimes, enables it
 * and advances goblinActive. Update fills the current goblin's victory-cross slider and activates
 * the next goblin once game time is below the current goblin's victory time.
 */
using UnityEngine;

public class GoblinSlavesManager : MonoBehaviour {
    public DeathPoison[] poisonTroops;
    public GameObject uiVictoryCross;
    protected LevelManager levelManager;
    protected int goblinActive;
    protected UISlider[] cross;
    protected float totalTimeDeath;

    void Awake() {
        // One slider per goblin in child order; the indexes match poisonTroops.
        cross = uiVictoryCross.GetComponentsInChildren<UISlider>();
    }

    // Use this for initialization
	void Start () {
        // Update must stay off until the first activation, because it reads index goblinActive -
        // 1.
        this.enabled = false;
        levelManager = LevelManager.Instance;
        LevelManager.Instance.startListeners += OnLevelStart;

	}

    void OnDestroy() {
        if (LevelManager.Instance != null) {
            // Unsubscribes so LevelManager stops calling into a destroyed object.
            LevelManager.Instance.startListeners -= OnLevelStart;
        }
    }

    void OnLevelStart() {
        BeginToPoisonSlaves();
    }
	
	// Update is called once per frame
	void Update () {
        if (poisonTroops[goblinActive - 1] != null) {
            // Example: with totalTimeDeath 30 and timeToDeath 90, game time 120 gives 1 and game
            // time 90 gives 0.
            cross[goblinActive - 1].sliderValue = (levelManager.levelGameTime - poisonTroops[goblinActive - 1].timeToDeath) / totalTimeDeath;
            
            // The bound on victoryTimes keeps the next activation from indexing past the last
            // victory time.
            if (goblinActive < levelManager.victoryTimes.Length && levelManager.levelGameTime < levelManager.victoryTimes[goblinActive - 1]) {
                ActivateNextPoisonGoblin();
            }
        }
    }

    public void ActivateNextPoisonGoblin() {
        // This first value only yields totalTimeDeath, the gap between the game time and the
        // victory time. Example: 120 - 90 = 30, after which timeToDeath is set to 90.
        poisonTroops[goblinActive].timeToDeath = levelManager.levelGameTime - levelManager.victoryTimes[goblinActive];
        totalTimeDeath = poisonTroops[goblinActive].timeToDeath;
        poisonTroops[goblinActive].enabled = true;
        poisonTroops[goblinActive].timeToDeath = levelManager.victoryTimes[goblinActive];
        goblinActive++;
    }

    public void BeginToPoisonSlaves() {
        ActivateNextPoisonGoblin();
        this.enabled = true;
    }
}

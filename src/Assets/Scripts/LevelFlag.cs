/*
 * Places a flag on a level-map marker from GameManager progress. SetupLevelFlag first removes any
 * earlier flag. For an available level, it spawns the current-level flag if IsLevelTheNext is
 * true, or otherwise a bad-team flag tinted by score, and it broadcasts levelIndex to the
 * children. A level that isn't available deactivates the whole marker.
 */
using UnityEngine;

public class LevelFlag : MonoBehaviour {
    public int levelIndex;
    public GameObject badTeamFlagPrefab;
    public GameObject goodTeamFlagPrefab;
    public GameObject currentLevelFlagPrefab;
    public GameObject flagParentObject;
    public Color[] colorForScores = new Color[]{
        new Color(1, 0.78f, 0, 1),		   // gold
        new Color(0.78f, 0.90f, 1, 1),	   // silver
        new Color(0.666f, 0.5f, 0.11f, 1), // brass
        Color.gray
    };

    protected GameObject currentLevelFlag;

	// Use this for initialization
	private void Start () {
        SetupLevelFlag();
	}

    public void SetupLevelFlag() {
        // Removing the earlier flag lets SetupLevelFlag run again without stacking flags.
        if( currentLevelFlag != null ) {
            Destroy( currentLevelFlag );
        }
        GameManager gameManager = GameManager.instance;
        if( gameManager.IsLevelAvailable(levelIndex) ) {
            LevelInfo levelInfo = gameManager.GetInfoForLevel(levelIndex);
            if( gameManager.IsLevelTheNext(levelIndex) ) {
                ShowPosition( levelInfo );
            } else {
                ShowConqueredLevel( levelInfo );
            }
            // DontRequireReceiver lets children without SetLevelIndex ignore the message without
            // error.
            transform.BroadcastMessage( "SetLevelIndex", levelIndex, SendMessageOptions.DontRequireReceiver );
        } else {
            gameObject.SetActive( false );
        }
    }

    private void ShowPosition( LevelInfo levelInfo ) {
        currentLevelFlag = GameObjectUtils.Instantiate(currentLevelFlagPrefab, true, flagParentObject.transform);
        currentLevelFlag.transform.localPosition = Vector3.zero;
    }

    private void ShowConqueredLevel( LevelInfo levelInfo ) {
        currentLevelFlag = GameObjectUtils.Instantiate(badTeamFlagPrefab, true, flagParentObject.transform);
        currentLevelFlag.transform.localPosition = Vector3.zero;
        Renderer[] renderers = currentLevelFlag.GetComponentsInChildren<Renderer>();
        // Higher scores pick earlier colors. With the default four colors, score 3 gives index
        // 3−3=0 (gold) and score 0 gives index 3 (gray). Scores above 3 clamp to 0.
        int colorIndex = Mathf.Max( 0, colorForScores.Length - 1 - levelInfo.score );
        for( int i = 0; i < renderers.Length; i++ ) {
            // Reading renderer.material gives each renderer its own material instance, so only
            // this flag is tinted.
            renderers[i].material.color = colorForScores[colorIndex];
        }
    }

}

/*
 * Holds the troop prefabs and recycles troop instances between a pool and an alive list. Awake
 * sets the static instance, collects child TroopLevelUpdaters, puts saved prefabs ahead of
 * inspector ones, registers tagged scene troops as alive and builds one summary per prefab.
 * ConstructTroop reuses a pooled troop of the type, or else instantiates a prefab and replays its
 * upgrade levels. DestroyTroop sends alive troops back to the pool after the frame ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TroopManager : MonoBehaviour {
    /// <summary>
    /// OnDestroy clears this only if it still points to the instance being destroyed, so an older
    /// manager can't wipe a newer one.
    /// </summary>
    protected static TroopManager mInstance = null;

    public static TroopManager Instance{
        get{
            return mInstance;
        }
    }

    public List<Troop> troopPrefabs = new List<Troop>();
    public List<SummaryTroop> summaryTroops = new List<SummaryTroop>();
    public List<Troop> troopsPool;
    public List<Troop> troopsAlive;
    public List<TroopLevelUpdater> troopsUpdaters;
    public TypeTroop[] typesTroops;

    protected LevelManager levelManager;

    private void Awake() {
        mInstance = this;
        troopsUpdaters = new List<TroopLevelUpdater>(GetComponentsInChildren<TroopLevelUpdater>());
        levelManager = LevelManager.Instance;
        // Prefabs are loaded before the summaries below, so saved prefabs also get summaries.
        InitializeTroopsPrefabs();
        // Cargo todas las tropas creadas en la Escena
        GameObject[] goTroops = GameObject.FindGameObjectsWithTag("Troop");
        for( int i = 0; i < goTroops.Length; i++ ){
            troopsAlive.Add( goTroops[i].GetComponent<Troop>() );
        }
        foreach( Troop troop in troopPrefabs ) {
            InitializeSummaryTroop( troop );
        }
    }

    private void OnDestroy() {
        if( Instance == this ) {
            mInstance = null;
        }
    }

    private void InitializeTroopsPrefabs() {
        for( int i = 0; i < typesTroops.Length; i++ ) {
            // Each type's name is a PlayerPrefs key holding a Resources path; types without a key
            // add nothing.
            if( PlayerPrefs.HasKey( typesTroops[i].ToString() ) ) {
                string pathPrefab = PlayerPrefs.GetString( typesTroops[i].ToString() );
                Debug.Log( "Loading " + pathPrefab );
                GameObject troop = Resources.Load( pathPrefab ) as GameObject;
                // Inserting at 0 places loaded prefabs first, so PrefabTroop and ConstructTroop
                // find them before an inspector prefab of the same type.
                troopPrefabs.Insert( 0, troop.GetComponent<Troop>() );
            }
        }
    }

    public void InitializeSummaryTroop( Troop troop ) {
        summaryTroops.Add( new SummaryTroop( troop ) );
    }

    private void UpdateTroopsAlive( TypeTroop typeTroop ) {
        foreach( Troop troop in troopsAlive ) {
            if( troop.typeTroop == typeTroop ) {
                UpdateTroop( troop );
            }
        }
    }

    private void UpdateTroopsInPool( TypeTroop typeTroop ) {
        foreach( Troop troop in troopsPool ) {
            if( troop.typeTroop == typeTroop ) {
                UpdateTroop( troop );
            }
        }
    }

    private void UpdateTroop( Troop troop ) {
        foreach( TroopLevelUpdater updater in troopsUpdaters ) {
            if( updater.typeTroop == troop.typeTroop ) {
                // Only the first updater for the type applies, and only at its current level.
                updater.UpdateLevel( updater.actualLevel, troop );
                break;
            }
        }
    }

    public Troop ConstructTroop(TypeTroop typeTroop, Barrack barrack) {
        // Construite troop from pool
        foreach( Troop troop in troopsPool ) {
            if( troop.typeTroop != typeTroop ) {
                continue;
            }
            // The method returns right after changing the list, so the foreach doesn't continue
            // over the changed list.
            troopsPool.Remove( troop );
            troopsAlive.Add( troop );
            return troop;
        }
        // Construir troop si no hay en el pool
        foreach( Troop troop in troopPrefabs ) {
            if( troop.typeTroop != typeTroop ) {
                continue;
            }
            GameObject instantiatedTroop = GameObjectUtils.Instantiate(troop.gameObject, true, null);
            Troop newTroop = instantiatedTroop.GetComponent<Troop>();
            foreach( TroopLevelUpdater updater in troopsUpdaters ) {
                if( updater.typeTroop != troop.typeTroop ) {
                    continue;
                }
                // A new instance gets every level below actualLevel applied in order; for example,
                // actualLevel 3 runs UpdateLevel for 0, 1 and 2.
                for( int level = 0; level < updater.actualLevel; level++ ) {
                    updater.UpdateLevel( level, newTroop );
                }
            }
            troopsAlive.Add(newTroop);
            return newTroop;
        }
        return null;
    }

    public void DestroyTroop(Troop troop) {
        if( troopsAlive.Contains(troop) ) {
            // An alive troop goes back to the pool at the end of the frame; a troop not in
            // troopsAlive is destroyed outright.
            StartCoroutine( WaitToDestroyTroop(troop) );
        } else {
            Destroy(troop.gameObject);
        }
    }

    public IEnumerator WaitToDestroyTroop( Troop troop ){
        yield return new WaitForEndOfFrame();
        // The pooled troop is parked at the manager's position and deactivated until
        // ConstructTroop hands it out again.
        troop.transform.position = transform.position;
        troopsPool.Add(troop);
        troopsAlive.Remove(troop);
        troop.gameObject.SetActive(false);
    }

    public GameObject PrefabTroop( TypeTroop typeTroop ) {
        foreach( Troop troop in troopPrefabs ) {
            // Also returns null when the type exists but LevelManager reports it unavailable.
            if( troop.typeTroop == typeTroop && levelManager.IsTroopTypeAvailable(typeTroop) ) {
                return troop.gameObject;
            }
        }
        return null;
    }

    public SummaryTroop GetTroopDataSummary( TypeTroop typeTroop ) {
        for( int i = 0; i < summaryTroops.Count; i++ ) {
            if( summaryTroops[i].typeTroop == typeTroop ) {
                return summaryTroops[i];
            }
        }
        // An unknown type yields a new default SummaryTroop rather than null.
        return new SummaryTroop();
    }

}

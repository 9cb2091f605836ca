/*
 * Applies the TowerUpdater stored at the given level to the Tower on this object; levels past the
 * array and empty entries do nothing.
 */
using UnityEngine;

public class TowerLevelUpdater : MonoBehaviour
{
    protected Tower tower;
    public TowerUpdater[] updaters;

	// Use this for initialization
	void Start () 
    {
        // tower is read here, so calls made before Start pass null, which UpdateTower ignores.
        tower = GetComponent<Tower>();
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void UpdateLevel(int level)
    {
        if (level >= updaters.Length)
        {
            return;
        }
        TowerUpdater updater = updaters[level];
        if (updater == null)
        {
            return;
        }
        updater.UpdateTower(tower);
    }
}

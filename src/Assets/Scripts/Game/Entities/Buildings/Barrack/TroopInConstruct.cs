using UnityEngine;

// One population slot of a barrack: the troop it holds (None when empty) and its respawn timer.
[System.Serializable]
public class TroopInConstruct {
	public TypeTroop typeTroop = TypeTroop.None;
	public float currentConstructTime;
	public float totalConstructTime;
	public Vector3 lastPosition;
}

/*
 * Plain inspector-set price values for an entity, with no behaviour of its own.
 */
using UnityEngine;

public class EntityCost : MonoBehaviour {
	public float cost;
	public float sellPrice;
	public float upgradeLevelCost;
	public float deathCost;
}

/*
 * When its Damageable dies, paints the splat texture on the terrain once at this object's
 * position, or once at each listed splat position if any are set.
 */
using UnityEngine;

[RequireComponent(typeof(Damageable))]
public class SplatTerrainOnDeath : MonoBehaviour {
	public Texture2D splatTexture;
	public Transform[] splatPositions = new Transform[0];
	// Use this for initialization
	void Start () {
		Damageable damageable = GetComponent<Damageable>();
		damageable.listeners += OnEntityDead;
	}
	
	void OnDestroy() {
		Damageable damageable = GetComponent<Damageable>();
		damageable.listeners -= OnEntityDead;
	}
	
	/// <summary>
	/// The terrain's TerrainSplatter is looked up at death time rather than stored.
	/// </summary>
	protected virtual void OnEntityDead(Damageable damageable) {
		TerrainSplatter terrainSplatter = Terrain.activeTerrain.GetComponent<TerrainSplatter>();
		if (splatPositions.Length == 0) {
			terrainSplatter.ApplySplat(transform.position,splatTexture);
		}else {
			for (int i = 0; i < splatPositions.Length; i++) {
				terrainSplatter.ApplySplat(splatPositions[i].position,splatTexture);
			}
		}
	}
}

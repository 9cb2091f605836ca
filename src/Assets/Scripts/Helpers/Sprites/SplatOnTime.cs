/*
 * Paints a splat on the active terrain at this object's position every secondsBetweenSplat
 * seconds, through the terrain's TerrainSplatter.
 */
using UnityEngine;

public class SplatOnTime : MonoBehaviour {
	public Texture2D splatTexture;
	protected TerrainSplatter terrainSplatter;
	public float secondsBetweenSplat = 1;
	protected float timeSinceLastSplat;
	// Use this for initialization
	void Start () {
		terrainSplatter = Terrain.activeTerrain.GetComponent<TerrainSplatter>();
	}
	
	// Update is called once per frame
	void Update () {
		timeSinceLastSplat+=Time.deltaTime;
		if (timeSinceLastSplat > secondsBetweenSplat) {
			// Resetting to zero discards the overshoot, so splats land slightly further apart in
			// time than the interval.
			timeSinceLastSplat = 0;
			terrainSplatter.ApplySplat(transform.position,splatTexture);
		}
	}
}

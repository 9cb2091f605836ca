/*
 * Paints a faint, randomly offset splat on the terrain each time this object has moved more than
 * distanceBetweenSplats from where it last splatted.
 */
using UnityEngine;

public class SplatOverDistance : MonoBehaviour {
	public Texture2D splatTexture;
	public float distanceBetweenSplats =1;
	protected float sqrDistanceBetweenSplats;
	public float splatRange = 1;
	public float maxAlphaPerSplat = .1f;
	protected TerrainSplatter terrainSplatter;
	protected Vector3 lastSplatPosition;
	// Use this for initialization
	void Start () {
		lastSplatPosition = transform.position;
		// Squared once here so Update can compare squared lengths without a square root; later
		// changes to distanceBetweenSplats are not picked up.
		sqrDistanceBetweenSplats = distanceBetweenSplats*distanceBetweenSplats;
		terrainSplatter = Terrain.activeTerrain.GetComponent<TerrainSplatter>();
	}
	
	// Update is called once per frame
	void Update () {
		if ((transform.position - lastSplatPosition).sqrMagnitude > sqrDistanceBetweenSplats) {
			lastSplatPosition = transform.position;
			
			terrainSplatter.ApplySplat(transform.position+new Vector3(
				Random.Range (-splatRange,splatRange),
				0,
				Random.Range (-splatRange,splatRange)),splatTexture,maxAlphaPerSplat);
		}
	}
}

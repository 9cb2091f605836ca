/*
 * Keeps an alpha-only mask texture at the terrain's alphamap resolution and binds it to the
 * terrain material as _TerrainMaskMap. ApplySplat stamps splat textures into the mask additively.
 * LateUpdate then uploads the changed pixels at most once per frame.
 */
using UnityEngine;

public class TerrainSplatter : MonoBehaviour {
	
	public int width = 512;
	public int height = 512;
	public Shader terrainShader;
	public Material terrainMaterial;
	public float maxSplatAlpha = .6f;
	
	public Texture2D splatTexture;
	
	protected Texture2D texture;
	protected bool needsUpdate;
	
	// Use this for initialization
	void Start () {
		CreateTexture();
	}
	
	void CreateTexture() {
		terrainMaterial.shader =terrainShader;
		TerrainData terrainData = Terrain.activeTerrain.terrainData;
		// Replaces the inspector width and height with the terrain's alphamap size.
		width = terrainData.alphamapWidth;
		height =terrainData.alphamapHeight;
		texture = new Texture2D(width,height,TextureFormat.Alpha8,false);
		for (int i = 0; i < width;i++) {
			for (int j = 0; j < height ; j++) {
				texture.SetPixel(i,j,new Color(1,1,1,0));
			}
		}
		texture.Apply();
		terrainMaterial.SetTexture("_TerrainMaskMap",texture);
	}
	
	public void ApplySplat(Vector3 position) {
		ApplySplat(position, splatTexture);
	}

	public void ApplySplat(Vector3 position, Texture2D splatTex, float maxAplhaPerSplat = 1) {
		if (splatTex == null) {
			splatTex = splatTexture;
		}
		// Maps world x/z to texels measured from this object's position: with width 512 and a
		// terrain size of 1000, a point 250 units in lands at column 128.
		int localX = (int)(width*(position.x-transform.position.x)/Terrain.activeTerrain.terrainData.size.x);
		int localY = (int)(height*(position.z-transform.position.z)/Terrain.activeTerrain.terrainData.size.z);
		int splatIndexX = 0;
		for (int x = localX-splatTex.width/2; x < localX+splatTex.width/2; x++) {
			int splatIndexY = 0;
			for (int y = localY-splatTex.height/2; y < localY+splatTex.height/2; y++) {
				// Texels outside the mask are skipped, but the splat indices still advance, so the
				// stamp stays aligned at the edges.
				if (x >= 0 && x < width && y >= 0 && y < height) {
					Color color = splatTex.GetPixel(splatIndexX,splatIndexY);
					color.a = Mathf.Min(color.a,maxAplhaPerSplat);
					color+=texture.GetPixel(x,y);
					// Alpha builds up to at most maxSplatAlpha: 0.55 already present plus a splat
					// capped at 0.1 gives 0.65, which is stored as 0.6.
					color.a = Mathf.Min(color.a,maxSplatAlpha);
					texture.SetPixel (x,y, color);
				}
				splatIndexY++;
			}
			splatIndexX++;
		}
		needsUpdate = true;
	}
	
	void LateUpdate() {
		if (needsUpdate) {
			texture.Apply();
			needsUpdate = false;
		}
	}
}

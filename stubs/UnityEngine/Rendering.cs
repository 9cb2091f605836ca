// Stands in for the Unity engine's rendering holders, whose state the scripts write and read back; nothing is drawn:
// Renderer (per-renderer material instance, bounds), MeshRenderer, SkinnedMeshRenderer, ParticleSystemRenderer,
// LineRenderer, Material, Shader.Find, Texture2D pixels, Mesh, MeshFilter, ParticleSystem, Light, Terrain, TerrainData, GUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		static Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		/// <summary>
		/// Any name gives a cached shader here; Unity's Shader.Find returns null for a name it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!shaders.TryGetValue(name, out s) || s == null)
			{
				s = new Shader();
				s.name = name;
				shaders[name] = s;
			}
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			textures = new Dictionary<string, Texture>(source.textures);
		}
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return textures.TryGetValue(propertyName, out t) ? t : null;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mShared;
		[NonSerialized] Material mInstance;

		public Material sharedMaterial { get { return mShared; } set { mShared = value; mInstance = null; } }
		// the renderer's own copy, made on first use (as Unity's renderer.material)
		public Material material
		{
			get
			{
				if (mInstance == null)
				{
					// no material assigned: an instance of a default one, so that tints still read back
					mInstance = mShared != null ? new Material(mShared) : new Material(Shader.Find("Diffuse"));
					mInstance.name = (mShared != null ? mShared.name : "Default-Diffuse") + " (Instance)";
					mShared = mInstance;
				}
				return mInstance;
			}
			set { mShared = value; mInstance = value; }
		}
		// the mesh's bounds (MeshFilter) or a unit cube, scaled and placed by the transform
		public Bounds bounds
		{
			get
			{
				Transform t = transform;
				MeshFilter mf = GetComponent<MeshFilter>();
				Bounds local = mf != null && mf.sharedMesh != null ? mf.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
				return Bounds.Turned(t.TransformPoint(local.center), Vector3.Scale(local.extents, t.lossyScale), t.rotation);
			}
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public List<Vector3> positions = new List<Vector3>();
		/// <summary>
		/// An index past the end grows the list with zero points here, where Unity's LineRenderer
		/// reports an error instead.
		/// </summary>
		public void SetPosition(int index, Vector3 position)
		{
			while (positions.Count <= index) positions.Add(Vector3.zero);
			positions[index] = position;
		}
	}

	public enum TextureFormat { Alpha8 = 1, ARGB32 = 5 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public TextureFormat format;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			this.format = format;
			pixels = new Color[width * height];
			for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color(1f, 1f, 1f, 1f);
		}
		// Alpha8 keeps only alpha (the colour reads back as white with that alpha)
		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= width || y >= height) return;
			pixels[y * width + x] = format == TextureFormat.Alpha8 ? new Color(1f, 1f, 1f, Mathf.Clamp01(color.a)) : color;
		}
		public Color GetPixel(int x, int y)
		{
			x = Mathf.Clamp(x, 0, width - 1);
			y = Mathf.Clamp(y, 0, height - 1);
			return pixels[y * width + x];
		}
		/// <summary>
		/// Empty here; Unity's Apply uploads the changed pixels to the graphics card.
		/// </summary>
		public void Apply() { }
	}

	public sealed class Mesh : Object
	{
		Vector3[] mVertices = new Vector3[0];
		int[] mTriangles = new int[0];
		public Bounds bounds;

		public Vector3[] vertices { get { return (Vector3[])mVertices.Clone(); } set { mVertices = (Vector3[])value.Clone(); } }
		public int[] triangles { get { return (int[])mTriangles.Clone(); } set { mTriangles = (int[])value.Clone(); } }
		public int vertexCount { get { return mVertices.Length; } }
		public void RecalculateBounds()
		{
			if (mVertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(mVertices[0], Vector3.zero);
			foreach (Vector3 v in mVertices) b.Encapsulate(v);
			bounds = b;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Gives the shared mesh itself (made if null), so edits reach every filter sharing it,
		/// where Unity's MeshFilter.mesh gives the filter its own copy.
		/// </summary>
		public Mesh mesh { get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; } set { sharedMesh = value; } }
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public float startSpeed = 5f;
		public float startLifetime = 5f;
		[NonSerialized] bool mPlaying;

		public bool isPlaying { get { return mPlaying; } }
		public void Play() { SetPlaying(true); }
		public void Stop() { SetPlaying(false); }
		// this one and those below it
		void SetPlaying(bool value)
		{
			mPlaying = value;
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.mPlaying = value;
		}
		/// <summary>
		/// Ignores all three arguments and only marks this system as not playing, leaving child
		/// systems untouched; Unity advances the particles by t and leaves the system paused.
		/// </summary>
		public void Simulate(float t, bool withChildren, bool restart) { mPlaying = false; }
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public sealed class TerrainData : Object
	{
		public int alphamapWidth = 512;
		public int alphamapHeight = 512;
		public Vector3 size = new Vector3(500f, 600f, 500f);
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData;
		// the first enabled Terrain of the scene
		public static Terrain activeTerrain
		{
			get
			{
				foreach (Terrain t in World.SceneComponents<Terrain>())
					if (t.enabled) return t;
				return null;
			}
		}
	}

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image) { }
	}
}

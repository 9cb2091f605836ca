// Stands in for the Unity engine's physics: sphere, box and terrain colliders (the terrain is a flat infinite ground
// plane at its object's y) with world bounds, layers and enabled; each fixed step sends OnTriggerEnter/Stay/Exit between
// overlapping colliders when one of them is a trigger (no Rigidbody needed; colliders of one object or one Rigidbody do
// not pair, nor layers set apart by IgnoreLayerCollision); Physics.Raycast masked with the nearest hit (triggers are hit, as Unity 4's default); Rigidbody as a holder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider mCollider;
		internal Vector3 mPoint, mNormal;
		internal float mDistance;
		public Collider collider { get { return mCollider; } }
		public Vector3 point { get { return mPoint; } set { mPoint = value; } }
		public Vector3 normal { get { return mNormal; } set { mNormal = value; } }
		public float distance { get { return mDistance; } set { mDistance = value; } }
	}

	public struct LayerMask
	{
		int mMask;
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water" };

		public int value { get { return mMask; } set { mMask = value; } }
		public static implicit operator int(LayerMask mask) { return mask.mMask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m = new LayerMask(); m.mMask = intVal; return m; }

		// Unity's built-in layer names; any other name is -1 ("default" too: names are case sensitive)
		public static int NameToLayer(string layerName)
		{
			// Only the built-in names in the table are known here, so a layer named in a project's
			// settings gives -1, while Unity returns that layer's index.
			for (int i = 0; i < names.Length; i++)
				if (names[i].Length > 0 && names[i] == layerName) return i;
			return -1;
		}
	}

	public class Collider : Component
	{
		bool mEnabled = true;
		public bool isTrigger;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				if (!value) Physics.Forget(this);
			}
		}
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		// distance along the (normalized) ray to where it enters the shape; rays starting inside do not hit
		internal virtual bool Cast(Ray ray, out float distance, out Vector3 normal) { distance = 0f; normal = Vector3.up; return false; }
		internal bool Usable { get { return mEnabled && !mDestroyed && World.IsLive(gameObject); } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float d;
			Vector3 n;
			if (!Usable || !Cast(ray, out d, out n) || d > distance) return false;
			hitInfo.mCollider = this; hitInfo.mDistance = d; hitInfo.mNormal = n; hitInfo.mPoint = ray.GetPoint(d);
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
		public override Bounds bounds { get { float r = WorldRadius; return new Bounds(WorldCenter, new Vector3(r, r, r) * 2f); } }
		internal override bool Cast(Ray ray, out float distance, out Vector3 normal)
		{
			distance = 0f; normal = Vector3.up;
			Vector3 c = WorldCenter, oc = ray.origin - c;
			float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r;
			if (q < 0f) return false;
			float disc = b * b - q;
			if (disc < 0f) return false;
			float t = -b - Mathf.Sqrt(disc);
			if (t < 0f) return false;
			distance = t;
			normal = (ray.GetPoint(t) - c).normalized;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal Vector3 HalfExtents
		{
			get
			{
				Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
				return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			}
		}
		public override Bounds bounds { get { return Bounds.Turned(WorldCenter, HalfExtents, transform.rotation); } }
		// the point of the box nearest to p (world space)
		internal Vector3 ClosestPoint(Vector3 p)
		{
			Quaternion q = transform.rotation;
			Vector3 c = WorldCenter, h = HalfExtents, l = Quaternion.Inverse(q) * (p - c);
			l = new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z));
			return c + q * l;
		}
		internal override bool Cast(Ray ray, out float distance, out Vector3 normal)
		{
			distance = 0f; normal = Vector3.up;
			Quaternion q = transform.rotation, iq = Quaternion.Inverse(q);
			Vector3 h = HalfExtents, o = iq * (ray.origin - WorldCenter), d = iq * ray.direction;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = 0;
			float sign = 1f;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1E-8f)
				{
					if (o[i] < -h[i] || o[i] > h[i]) return false;
					continue;
				}
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				float s = -1f;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1f; }
				if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (tmin < 0f) return false;
			distance = tmin;
			Vector3 n = Vector3.zero;
			n[axis] = sign;
			normal = q * n;
			return true;
		}
	}

	// a flat ground plane through its object's position, infinite; everything at or below it overlaps it
	public class TerrainCollider : Collider
	{
		internal float Height { get { return transform.position.y; } }
		public override Bounds bounds { get { Vector3 p = transform.position; return new Bounds(new Vector3(p.x, p.y, p.z), new Vector3(1E+06f, 0f, 1E+06f)); } }
		internal override bool Cast(Ray ray, out float distance, out Vector3 normal)
		{
			distance = 0f; normal = Vector3.up;
			float y = Height;
			if (ray.direction.y >= 0f || ray.origin.y < y) return false;
			distance = (y - ray.origin.y) / ray.direction.y;
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public float mass = 1f;
		public Vector3 angularVelocity;
		/// <summary>
		/// The torque is divided by mass and added to angularVelocity at once; Unity scales torque
		/// by the body's inertia tensor and applies it in the physics step.
		/// </summary>
		public void AddTorque(Vector3 torque) { angularVelocity += torque / Mathf.Max(mass, 1E-06f) * Time.fixedDeltaTime; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		// trigger pairs touching at the last step (keys: lower instance id first)
		static Dictionary<long, KeyValuePair<Collider, Collider>> pairs = new Dictionary<long, KeyValuePair<Collider, Collider>>();

		static long Key(Collider a, Collider b)
		{
			int x = Math.Min(a.mId, b.mId), y = Math.Max(a.mId, b.mId);
			return ((long)x << 32) | (uint)y;
		}
		// a disabled, deactivated or destroyed collider leaves its pairs without Exit; coming back re-sends Enter
		internal static void Forget(Collider c)
		{
			if (pairs.Count == 0) return;
			List<long> gone = new List<long>();
			foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> kv in pairs)
				if (ReferenceEquals(kv.Value.Key, c) || ReferenceEquals(kv.Value.Value, c)) gone.Add(kv.Key);
			foreach (long k in gone) pairs.Remove(k);
		}
		internal static void Reset() { pairs.Clear(); ignoredLayers.Clear(); }

		// the project's layer collision matrix: layer pairs whose colliders never touch
		static HashSet<int> ignoredLayers = new HashSet<int>();
		static int LayerKey(int a, int b) { return Math.Min(a, b) * 32 + Math.Max(a, b); }
		public static void IgnoreLayerCollision(int layer1, int layer2) { ignoredLayers.Add(LayerKey(layer1, layer2)); }

		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in World.SceneComponents<Collider>())
				if (c.enabled) list.Add(c);
			return list;
		}

		internal static void Step()
		{
			List<Collider> cs = Colliders();
			Bounds[] bs = new Bounds[cs.Count];
			Rigidbody[] rbs = new Rigidbody[cs.Count];
			for (int i = 0; i < cs.Count; i++) { bs[i] = cs[i].bounds; rbs[i] = cs[i].attachedRigidbody; }
			Dictionary<long, KeyValuePair<Collider, Collider>> now = new Dictionary<long, KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
				{
					Collider a = cs[i], b = cs[j];
					// Here a pair needs only one trigger; Unity also needs a Rigidbody on at least
					// one of the two colliders before it sends any trigger message.
					if (!a.isTrigger && !b.isTrigger) continue;
					if (a.gameObject == b.gameObject || (rbs[i] != null && rbs[i] == rbs[j])) continue;
					if (a is TerrainCollider && b is TerrainCollider) continue;
					if (ignoredLayers.Contains(LayerKey(a.gameObject.layer, b.gameObject.layer))) continue;
					if (!bs[i].Intersects(bs[j]) || !Overlap(a, b)) continue;
					now[Key(a, b)] = new KeyValuePair<Collider, Collider>(a, b);
				}
			Dictionary<long, KeyValuePair<Collider, Collider>> before = pairs;
			pairs = now;
			foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> kv in new List<KeyValuePair<long, KeyValuePair<Collider, Collider>>>(now))
			{
				bool stay = before.ContainsKey(kv.Key);
				Send(kv.Value.Key, kv.Value.Value, stay);
			}
			foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> kv in before)
			{
				if (now.ContainsKey(kv.Key)) continue;
				Collider a = kv.Value.Key, b = kv.Value.Value;
				if (!a.Usable || !b.Usable) continue;
				Notify(a, b, 2);
				if (a.Usable && b.Usable) Notify(b, a, 2);
			}
		}
		static void Send(Collider a, Collider b, bool stay)
		{
			if (!a.Usable || !b.Usable || !pairs.ContainsKey(Key(a, b))) return;
			int kind = stay ? 1 : 0;
			Notify(a, b, kind);
			if (a.Usable && b.Usable && pairs.ContainsKey(Key(a, b))) Notify(b, a, kind);
		}
		// kind 0 Enter, 1 Stay, 2 Exit: to the scripts of the collider's object (disabled ones too, as Unity) and of its Rigidbody's
		static void Notify(Collider self, Collider other, int kind)
		{
			GameObject go = self.gameObject;
			NotifyObject(go, other, kind);
			Rigidbody rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != go) NotifyObject(rb.gameObject, other, kind);
		}
		static void NotifyObject(GameObject go, Collider other, int kind)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.mDestroyed || !mb.awoken) continue;
				Callbacks cb = Callbacks.For(mb.GetType());
				World.Call(kind == 0 ? cb.OnTriggerEnter : kind == 1 ? cb.OnTriggerStay : cb.OnTriggerExit, mb, other);
			}
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (b is TerrainCollider) { Collider t = a; a = b; b = t; }
			if (a is TerrainCollider) return b.bounds.min.y <= ((TerrainCollider)a).Height;
			if (a is SphereCollider && b is SphereCollider)
			{
				SphereCollider s = (SphereCollider)a, u = (SphereCollider)b;
				float r = s.WorldRadius + u.WorldRadius;
				return (s.WorldCenter - u.WorldCenter).sqrMagnitude <= r * r;
			}
			if (b is SphereCollider) { Collider t = a; a = b; b = t; }
			if (a is SphereCollider && b is BoxCollider)
			{
				SphereCollider s = (SphereCollider)a;
				Vector3 c = s.WorldCenter;
				float r = s.WorldRadius;
				return (((BoxCollider)b).ClosestPoint(c) - c).sqrMagnitude <= r * r;
			}
			// Box against box, and any pair not handled above, is decided by the two world-aligned
			// bounds, so rotated boxes can count as touching where Unity's exact shapes do not.
			return a.bounds.Intersects(b.bounds);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (RaycastHit h in Cast(new Ray(origin, direction), distance, layerMask))
				if (!found || h.distance < hitInfo.distance) { hitInfo = h; found = true; }
			return found;
		}
		static List<RaycastHit> Cast(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			if (ray.direction.sqrMagnitude < 1E-12f) return hits;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				RaycastHit h;
				if (c.Raycast(ray, out h, distance)) hits.Add(h);
			}
			return hits;
		}
	}
}

// Stands in for the Unity engine's player loop and scene: the lists of objects, the lifecycle callbacks found by name
// (private too, most-derived only, cached per type), the frame (fixed steps and triggers, Start, Update, Invoke,
// coroutines, LateUpdate, the render callbacks, end of frame, destroys, level load), Instantiate's clone, and messages by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal sealed class Callbacks
	{
		public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy, OnLevelWasLoaded,
			OnTriggerEnter, OnTriggerStay, OnTriggerExit, OnWillRenderObject, OnRenderObject;
		static Dictionary<Type, Callbacks> cache = new Dictionary<Type, Callbacks>();

		public static Callbacks For(Type t)
		{
			Callbacks c;
			if (cache.TryGetValue(t, out c)) return c;
			c = new Callbacks();
			c.Awake = Pick(t, "Awake", 0); c.OnEnable = Pick(t, "OnEnable", 0); c.Start = Pick(t, "Start", 0);
			c.Update = Pick(t, "Update", 0); c.LateUpdate = Pick(t, "LateUpdate", 0); c.FixedUpdate = Pick(t, "FixedUpdate", 0);
			c.OnDisable = Pick(t, "OnDisable", 0); c.OnDestroy = Pick(t, "OnDestroy", 0);
			c.OnLevelWasLoaded = Pick(t, "OnLevelWasLoaded", 1);
			c.OnTriggerEnter = Pick(t, "OnTriggerEnter", 1); c.OnTriggerStay = Pick(t, "OnTriggerStay", 1); c.OnTriggerExit = Pick(t, "OnTriggerExit", 1);
			c.OnWillRenderObject = Pick(t, "OnWillRenderObject", 0); c.OnRenderObject = Pick(t, "OnRenderObject", 0);
			cache[t] = c;
			return c;
		}
		static MethodInfo Pick(Type t, string name, int parameters)
		{
			MethodInfo[] ms = World.FindMethods(t, name);
			foreach (MethodInfo m in ms)
				if (m.GetParameters().Length == parameters) return m;
			return ms.Length > 0 ? ms[0] : null;
		}
	}

	internal sealed class Routine
	{
		public const int Next = 0, Seconds = 1, Fixed = 2, EndOfFrame = 3, Wait = 4;
		public MonoBehaviour owner;
		public string name;
		public Stack<IEnumerator> stack = new Stack<IEnumerator>();
		public Coroutine handle = new Coroutine();
		public int kind, readyFrame, readyFixed;
		public double until;
		public Coroutine waitOn;
		public bool dead;
	}

	internal sealed class Invocation
	{
		public MonoBehaviour owner;
		public string name;
		public double time;
		public float rate;
		public bool dead;
	}

	internal static class World
	{
		internal const double Eps = 1e-4;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Routine> routines = new List<Routine>();
		static List<Invocation> invokes = new List<Invocation>();
		static List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
		internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static int pendingLoad = -1;
		internal static int frame, fixedCount;
		static double fixedAccumulator;
		static bool inEndOfFrame;
		static Dictionary<KeyValuePair<Type, string>, MethodInfo[]> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();
		static Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
		static readonly Assembly engine = typeof(World).Assembly;

		// ---------- state of objects
		internal static bool IsAsset(GameObject go) { return go.transform.root.gameObject.isAsset; }
		// active in the hierarchy, in the scene and not destroyed
		internal static bool IsLive(GameObject go) { return go != null && !go.mDestroyed && go.activeInHierarchy && !IsAsset(go); }
		static bool Runnable(MonoBehaviour mb) { return mb.live && !mb.mDestroyed && !mb.mDoomed && !mb.mGameObject.mDoomed; }

		internal static void Attach(GameObject go, Component c)
		{
			c.mGameObject = go;
			go.components.Add(c);
		}

		// Awake (first time) then OnEnable (when enabled) for a component of an active scene object
		internal static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.mDestroyed) return;
			Callbacks cb = Callbacks.For(mb.GetType());
			if (!mb.awoken)
			{
				mb.awoken = true;
				behaviours.Add(mb);
				Call(cb.Awake, mb, null);
			}
			if (mb.mEnabled && !mb.live && !mb.mDestroyed && IsLive(mb.mGameObject))
			{
				mb.live = true;
				Call(cb.OnEnable, mb, null);
			}
		}
		static void Sleep(MonoBehaviour mb)
		{
			if (!mb.live) return;
			mb.live = false;
			Call(Callbacks.For(mb.GetType()).OnDisable, mb, null);
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!IsLive(go)) return;
				Wake(c);
			}
			foreach (Transform t in go.transform.children.ToArray())
				if (IsLive(t.gameObject)) Activate(t.gameObject);
		}
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					StopRoutines(mb, null);
					Sleep(mb);
				}
				else if (c is Collider) Physics.Forget((Collider)c);
			}
			foreach (Transform t in go.transform.children.ToArray())
				if (t.gameObject.activeSelf) Deactivate(t.gameObject);
		}
		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb.mDestroyed || !mb.awoken || !IsLive(mb.mGameObject)) return;
			if (mb.mEnabled && !mb.live)
			{
				mb.live = true;
				Call(Callbacks.For(mb.GetType()).OnEnable, mb, null);
			}
			else if (!mb.mEnabled) Sleep(mb);
		}

		// ---------- reflection
		// the methods of that name declared on the most-derived class that has one (any access, at most one parameter)
		internal static MethodInfo[] FindMethods(Type t, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(t, name);
			MethodInfo[] found;
			if (methods.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type k = t; k != null && k != typeof(MonoBehaviour) && k != typeof(object); k = k.BaseType)
			{
				foreach (MethodInfo m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
				if (list.Count > 0) break;
			}
			found = list.ToArray();
			methods[key] = found;
			return found;
		}
		// a one-parameter receiver taking the value, else a zero-parameter one (Unity still calls it when a value is given)
		static MethodInfo Choose(MethodInfo[] ms, object value)
		{
			MethodInfo none = null, one = null;
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (none == null) none = m; }
				else if (one == null && (value == null || ps[0].ParameterType.IsInstanceOfType(value))) one = m;
			}
			if (value != null) return one ?? none;
			return none ?? one;
		}
		internal static object Call(MethodInfo m, object target, object value)
		{
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new object[] { value == null && pt.IsValueType ? Activator.CreateInstance(pt) : value };
			}
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
			catch (Exception e) { LogException(e); }
			return null;
		}
		internal static void LogException(Exception e)
		{
			List<string> lines = new List<string>();
			foreach (string l in (e.StackTrace ?? "").Split('\n'))
				if (!l.Contains("System.Reflection.") && !l.Contains("InvokeStub_")) lines.Add(l.TrimEnd());
			Debug.LogError(e.GetType().FullName + ": " + e.Message + "\n" + string.Join("\n", lines));
		}
		// SendMessage to every MonoBehaviour of the object; true when someone received it
		internal static bool Message(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.mDestroyed) continue;
				MethodInfo m = Choose(FindMethods(c.GetType(), name), value);
				if (m == null) continue;
				received = true;
				Call(m, c, value);
			}
			return received;
		}
		internal static object CallByName(MonoBehaviour mb, string name, object value, bool coroutine)
		{
			MethodInfo m = Choose(FindMethods(mb.GetType(), name), value);
			if (m == null)
			{
				Debug.LogError((coroutine ? "Coroutine '" : "Trying to Invoke method: ") + mb.GetType().Name + "." + name + (coroutine ? "' couldn't be started!" : " couldn't be called."));
				return null;
			}
			return Call(m, mb, value);
		}

		// ---------- coroutines
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e, string name)
		{
			if (e == null) return null;
			if (owner.mDestroyed || !IsLive(owner.mGameObject))
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine();
			r.owner = owner;
			r.name = name;
			r.stack.Push(e);
			routines.Add(r);
			Advance(r);
			return r.handle;
		}
		static void Advance(Routine r)
		{
			while (!r.dead)
			{
				IEnumerator e = r.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { LogException(ex); Kill(r); return; }
				if (r.dead) return;
				if (!more)
				{
					r.stack.Pop();
					if (r.stack.Count == 0) { Finish(r); return; }
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator) { r.stack.Push((IEnumerator)y); continue; }
				if (y is Coroutine && ((Coroutine)y).done) continue;
				Schedule(r, y);
				return;
			}
		}
		static void Schedule(Routine r, object y)
		{
			r.readyFrame = frame + 1;
			if (y is WaitForSeconds) { r.kind = Routine.Seconds; r.until = Time.mTime + ((WaitForSeconds)y).seconds; }
			else if (y is WaitForFixedUpdate) { r.kind = Routine.Fixed; r.readyFixed = fixedCount + 1; }
			else if (y is WaitForEndOfFrame) { r.kind = Routine.EndOfFrame; r.readyFrame = inEndOfFrame ? frame + 1 : frame; }
			else if (y is Coroutine) { r.kind = Routine.Wait; r.waitOn = (Coroutine)y; }
			else r.kind = Routine.Next;
		}
		static void Kill(Routine r)
		{
			r.dead = true;
			r.handle.done = true;
		}
		// ran to its end: a routine waiting on it (yield return StartCoroutine(...)) goes on at once, as in Unity
		static void Finish(Routine r)
		{
			Kill(r);
			foreach (Routine w in routines.ToArray())
				if (!w.dead && w.kind == Routine.Wait && w.waitOn == r.handle && !w.owner.mDestroyed) Advance(w);
		}
		static void RunRoutines(int phase)
		{
			for (int i = 0; i < routines.Count; i++)
			{
				Routine r = routines[i];
				if (r.dead) continue;
				if (r.owner.mDestroyed) { Kill(r); continue; }
				bool ready;
				switch (r.kind)
				{
					case Routine.Fixed: ready = phase == Routine.Fixed && fixedCount >= r.readyFixed; break;
					case Routine.EndOfFrame: ready = phase == Routine.EndOfFrame && frame >= r.readyFrame; break;
					case Routine.Seconds: ready = phase == Routine.Next && frame >= r.readyFrame && Time.mTime + Eps >= r.until; break;
					case Routine.Wait: ready = phase == Routine.Next && r.waitOn.done; break;
					default: ready = phase == Routine.Next && frame >= r.readyFrame; break;
				}
				if (ready) Advance(r);
			}
		}
		internal static void StopRoutines(MonoBehaviour owner, string name)
		{
			foreach (Routine r in routines)
				if (r.owner == (object)owner && !r.dead && (name == null || r.name == name)) Kill(r);
		}

		// ---------- invokes (scaled time)
		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
		{
			Invocation i = new Invocation();
			i.owner = owner; i.name = name; i.time = Time.mTime + time; i.rate = rate;
			invokes.Add(i);
		}
		internal static void CancelInvoke(MonoBehaviour owner, string name)
		{
			foreach (Invocation i in invokes)
				if (i.owner == (object)owner && (name == null || i.name == name)) i.dead = true;
		}
		static void RunInvokes()
		{
			for (int n = 0; n < invokes.Count; n++)
			{
				Invocation i = invokes[n];
				while (!i.dead && Time.mTime + Eps >= i.time)
				{
					if (i.owner.mDestroyed) { i.dead = true; break; }
					if (i.rate > 0f) i.time += i.rate;
					else i.dead = true;
					if (IsLive(i.owner.mGameObject)) CallByName(i.owner, i.name, null, false);
				}
			}
		}

		// ---------- destroy
		internal static void ScheduleDestroy(Object o, float t)
		{
			if (t <= 0f) o.mDoomed = true;
			pendingDestroy.Add(new KeyValuePair<Object, double>(o, Time.mTime + Math.Max(0f, t)));
		}
		static void ProcessDestroys()
		{
			for (int i = 0; i < pendingDestroy.Count; i++)
			{
				if (pendingDestroy[i].Value > Time.mTime + Eps) continue;
				Object o = pendingDestroy[i].Key;
				pendingDestroy.RemoveAt(i--);
				DestroyNow(o);
			}
		}
		internal static void DestroyNow(Object o)
		{
			if (o.mDestroyed) return;
			if (o is GameObject) DestroyTrees(new List<GameObject> { (GameObject)o });
			else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (o is Component)
			{
				Component c = (Component)o;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					Sleep(mb);
					if (mb.awoken && !mb.mDestroyed) Call(Callbacks.For(mb.GetType()).OnDestroy, mb, null);
				}
				Gone(c);
				if (c.mGameObject != null) c.mGameObject.components.Remove(c);
			}
			else o.mDestroyed = true;
		}
		// OnDisable on all, then OnDestroy on all (siblings still reachable), then all gone
		internal static void DestroyTrees(List<GameObject> roots)
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject r in roots) Collect(r, all);
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour && !c.mDestroyed) { StopRoutines((MonoBehaviour)c, null); Sleep((MonoBehaviour)c); }
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.awoken && !mb.mDestroyed)
					{
						mb.awoken = false;
						Call(Callbacks.For(mb.GetType()).OnDestroy, mb, null);
					}
				}
			foreach (GameObject g in all)
			{
				foreach (Component c in g.components) Gone(c);
				g.mDestroyed = true;
			}
			foreach (GameObject r in roots) r.transform.Unlink();
		}
		static void Collect(GameObject g, List<GameObject> all)
		{
			if (g.mDestroyed || all.Contains(g)) return;
			all.Add(g);
			foreach (Transform t in g.transform.children) Collect(t.gameObject, all);
		}
		static void Gone(Component c)
		{
			c.mDestroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				mb.live = false;
				StopRoutines(mb, null);
				CancelInvoke(mb, null);
			}
			if (c is Collider) Physics.Forget((Collider)c);
		}

		// ---------- Instantiate
		internal static Object Clone(Object original, bool usePose, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if (src == null && original is Component) src = ((Component)original).gameObject;
			// Other kinds of Object, a Material for one, throw here, where Unity's Instantiate
			// clones them too.
			if (src == null) throw new ArgumentException("Instantiate: only GameObjects and components can be cloned here.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneTree(src, null, map, pairs);
			root.name = src.name + "(Clone)";
			Transform t = root.transform;
			t.localPosition = usePose ? position : src.transform.position;
			t.localRotation = usePose ? rotation : src.transform.rotation;
			t.localScale = src.transform.localScale;
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
			if (IsLive(root)) Activate(root);
			return original is GameObject ? root : (Object)map[original];
		}
		static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject g = new GameObject(src.name);
			g.tag = src.tag;
			g.layer = src.layer;
			g.SetActiveRaw(src.activeSelf);
			map[src] = g;
			map[src.transform] = g.transform;
			if (parent != null)
			{
				g.transform.LinkParent(parent.transform);
				g.transform.localPosition = src.transform.localPosition;
				g.transform.localRotation = src.transform.localRotation;
				g.transform.localScale = src.transform.localScale;
			}
			foreach (Component c in src.components)
			{
				if (c is Transform || c.mDestroyed) continue;
				Component d = (Component)Activator.CreateInstance(c.GetType(), true);
				Attach(g, d);
				map[c] = d;
				pairs.Add(new KeyValuePair<Component, Component>(c, d));
			}
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, g, map, pairs);
			return g;
		}
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			if (src is Behaviour) ((Behaviour)dst).mEnabled = ((Behaviour)src).mEnabled;
			CopyFields(src, dst, map, 0);
		}
		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
			{
				object v;
				if (TryCopy(f.GetValue(src), map, depth, out v)) f.SetValue(dst, v);
			}
		}
		// Unity's serialization: public or [SerializeField] fields (all the engine's own), not static, readonly,
		// [NonSerialized] or delegates
		static FieldInfo[] SerializedFields(Type t)
		{
			FieldInfo[] found;
			if (fields.TryGetValue(t, out found)) return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type k = t; k != null && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component) && k != typeof(Object) && k != typeof(object); k = k.BaseType)
				foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (k.Assembly == engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
				}
			found = list.ToArray();
			fields[t] = found;
			return found;
		}
		// element types Unity would serialize in an array or List (an unserializable one leaves the field alone)
		static bool SerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(object) || t.IsInterface || typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.IsValueType && t.Assembly == engine) return true;
			if (t.Namespace != null && t.Namespace.StartsWith("System")) return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
			return t.IsDefined(typeof(SerializableAttribute), false);
		}
		static bool TryCopy(object v, Dictionary<object, object> map, int depth, out object result)
		{
			result = v;
			if (v == null) return true;
			if (v is Object)
			{
				object m;
				if (map.TryGetValue(v, out m)) result = m;
				return true;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return true;
			if (v is Delegate) return false;
			if (t.IsValueType && t.Assembly == engine) return true;
			if (depth > 7) return false;
			if (t.IsArray)
			{
				if (t.GetArrayRank() != 1 || !SerializableType(t.GetElementType())) return false;
				Array a = (Array)v;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object c;
					if (TryCopy(a.GetValue(i), map, depth + 1, out c)) n.SetValue(c, i);
				}
				result = n;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = t.GetGenericArguments()[0];
				if (!SerializableType(et)) return false;
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v)
				{
					object c;
					n.Add(TryCopy(item, map, depth + 1, out c) ? c : (et.IsValueType ? Activator.CreateInstance(et) : null));
				}
				result = n;
				return true;
			}
			if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
			if (!t.IsDefined(typeof(SerializableAttribute), false)) return false;
			object o = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true)
				: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, o, map, depth + 1);
			result = o;
			return true;
		}

		// ---------- queries
		internal static List<Object> FindObjects(Type type, bool firstOnly)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in objects)
			{
				if (!IsLive(go)) continue;
				if (type == typeof(GameObject)) list.Add(go);
				else
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c) && !c.mDestroyed) list.Add(c);
				if (firstOnly && list.Count > 0) break;
			}
			return list;
		}
		internal static IEnumerable<T> SceneComponents<T>() where T : Component
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!IsLive(go)) continue;
				foreach (Component c in go.components)
					if (c is T && !c.mDestroyed) yield return (T)c;
			}
		}

		// ---------- the frame
		internal static void Step(float dt)
		{
			if (dt < 0f) dt = 0f;
			frame++;
			Time.BeginFrame(dt);
			Input.BeginFrame();
			RunStarts();
			if (Time.timeScale > 0f)
			{
				fixedAccumulator += (double)dt * Time.timeScale;
				double step = Time.fixedDeltaTime;
				// No cap on the steps a frame may run, where Unity limits a frame's fixed steps
				// with Time.maximumDeltaTime. Example: dt 1 at fixedDeltaTime 0.02 and timeScale 1
				// runs 50 FixedUpdates inside one Step.
				while (fixedAccumulator + 1e-6 >= step)
				{
					fixedAccumulator -= step;
					fixedCount++;
					Time.BeginFixed();
					for (int i = 0; i < behaviours.Count; i++)
						if (Runnable(behaviours[i]) && behaviours[i].started)
							Call(Callbacks.For(behaviours[i].GetType()).FixedUpdate, behaviours[i], null);
					Physics.Step();
					RunRoutines(Routine.Fixed);
					Time.EndFixed();
				}
			}
			RunStarts();
			int n = behaviours.Count;
			for (int i = 0; i < n; i++)
			{
				MonoBehaviour mb = behaviours[i];
				if (Runnable(mb) && mb.started) Call(Callbacks.For(mb.GetType()).Update, mb, null);
			}
			foreach (Animation a in SceneComponents<Animation>()) if (a.enabled) a.SendEvents();
			RunInvokes();
			RunRoutines(Routine.Next);
			n = behaviours.Count;
			for (int i = 0; i < n; i++)
			{
				MonoBehaviour mb = behaviours[i];
				if (Runnable(mb) && mb.started) Call(Callbacks.For(mb.GetType()).LateUpdate, mb, null);
			}
			Render();
			inEndOfFrame = true;
			RunRoutines(Routine.EndOfFrame);
			// A Destroy with no delay takes effect only here, after the end-of-frame coroutines,
			// so such a coroutine owned by a script destroyed this frame still runs; Unity removes
			// destroyed objects before rendering.
			ProcessDestroys();
			inEndOfFrame = false;
			if (pendingLoad >= 0) LoadNow();
			Compact();
		}
		// Start for every enabled behaviour not started yet, those added meanwhile included (before the fixed steps and
		// again before Update, for what the physics step made)
		static void RunStarts()
		{
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour mb = behaviours[i];
				if (Runnable(mb) && !mb.started)
				{
					mb.started = true;
					Call(Callbacks.For(mb.GetType()).Start, mb, null);
				}
			}
		}
		// the rendering stand-in: one pass a frame; OnWillRenderObject for scripts whose object's enabled Renderer has its
		// bounds' centre in the view of an enabled camera that sees its layer, then OnRenderObject for every script
		static void Render()
		{
			Camera[] cams = null;
			int n = behaviours.Count;
			for (int i = 0; i < n; i++)
			{
				MonoBehaviour mb = behaviours[i];
				Callbacks cb = Callbacks.For(mb.GetType());
				if (cb.OnWillRenderObject == null || !Runnable(mb)) continue;
				Renderer r = mb.GetComponent<Renderer>();
				if (r == null || !r.enabled) continue;
				if (cams == null) cams = Camera.allCameras;
				Vector3 c = r.bounds.center;
				foreach (Camera cam in cams)
				{
					if ((cam.cullingMask & (1 << mb.gameObject.layer)) == 0) continue;
					Vector3 v = cam.WorldToViewportPoint(c);
					if (v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f && v.z >= cam.nearClipPlane && v.z <= cam.farClipPlane)
					{
						Call(cb.OnWillRenderObject, mb, null);
						// At most one call a frame however many cameras see the object; Unity
						// calls OnWillRenderObject once for each camera that renders it.
						break;
					}
				}
			}
			// Once a frame for every runnable script with the method, whether or not any camera
			// exists; Unity calls OnRenderObject after each camera renders.
			for (int i = 0; i < n; i++)
			{
				MonoBehaviour mb = behaviours[i];
				Callbacks cb = Callbacks.For(mb.GetType());
				if (cb.OnRenderObject != null && Runnable(mb)) Call(cb.OnRenderObject, mb, null);
			}
		}
		static void Compact()
		{
			behaviours.RemoveAll(b => b.mDestroyed);
			objects.RemoveAll(o => o.mDestroyed);
			routines.RemoveAll(r => r.dead);
			invokes.RemoveAll(i => i.dead);
		}

		// ---------- levels
		static void LoadNow()
		{
			int index = pendingLoad;
			pendingLoad = -1;
			TearDownScene(false);
			Application.mLoadedLevel = index;
			Application.mLoadedLevelName = scenes[index].Key;
			try { scenes[index].Value(); }
			catch (Exception e) { LogException(e); }
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.mDestroyed && mb.awoken && IsLive(mb.mGameObject))
					Call(Callbacks.For(mb.GetType()).OnLevelWasLoaded, mb, index);
		}
		// every scene object gets OnDisable and OnDestroy and goes; objects made meanwhile go too
		internal static void TearDownScene(bool all)
		{
			for (int pass = 0; pass < 3; pass++)
			{
				List<GameObject> roots = new List<GameObject>();
				foreach (GameObject go in objects)
					if (!go.mDestroyed && go.transform.parent == null && !go.isAsset && (all || !go.keepOnLoad)) roots.Add(go);
				if (roots.Count == 0) break;
				DestroyTrees(roots);
			}
			foreach (GameObject go in objects)
				if (!go.mDestroyed && !IsAsset(go) && (all || !go.transform.root.gameObject.keepOnLoad))
				{
					foreach (Component c in go.components) Gone(c);
					go.mDestroyed = true;
				}
			pendingDestroy.RemoveAll(p => p.Key.mDestroyed);
			Compact();
		}
		internal static void Reset()
		{
			TearDownScene(true);
			foreach (GameObject go in objects) { foreach (Component c in go.components) c.mDestroyed = true; go.mDestroyed = true; }
			foreach (KeyValuePair<Object, double> p in pendingDestroy) p.Key.mDestroyed = true;
			objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); pendingDestroy.Clear(); scenes.Clear();
			pendingLoad = -1; frame = 0; fixedCount = 0; fixedAccumulator = 0; inEndOfFrame = false;
		}
	}
}

// Stand-in for the engine's own loop, driven by the example and the tests: the level list, level
// loading, one frame step, a frame's input, and prefabs kept outside the level.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>The levels by index: a name and what builds it.</summary>
		public static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		public static int level, frame;
		public static bool quit;
		internal static int pendingLevel = -1, version;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> destroyQueue = new List<Object>();
		static bool building;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>Starts afresh in that level: no object or routine of an earlier run stays, DontDestroyOnLoad ones neither; saved prefs do.</summary>
		public static void Start (int index)
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Remove(go);
			coroutines.Clear();
			destroyQueue.Clear();
			frame = 0;
			quit = false;
			pendingLevel = -1;
			Application.openedURL = null;
			Load(index);
		}

		/// <summary>The level's objects get Awake and OnEnable once all of it is built.</summary>
		static void Load (int index)
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null && !go._keep) Remove(go);
			level = index;
			building = true;
			levels[index].Value();
			building = false;
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Wake(go);
		}

		/// <summary>Takes the object and its children out of the level: not updated, not found.</summary>
		public static void Prefab (GameObject go)
		{
			foreach (GameObject g in Subtree(go)) { g._prefab = true; objects.Remove(g); }
		}

		public static void Key (KeyCode key) { Input.keys.Add(key); }
		public static void Tap (float x, float y) { Input.mouse = true; Input.mousePosition = new Vector3(x, y, 0); }
		/// <summary>As on a device, where a touch is also reported as a click of mouse button 0 by default.</summary>
		public static void TouchBegan (float x, float y)
		{
			Input.touches.Add(new Touch { position = new Vector2(x, y), phase = TouchPhase.Began });
			Tap(x, y);
		}

		/// <summary>One frame: Start, physics, Update, coroutines, then destroys and a level swap.</summary>
		public static void Frame ()
		{
			frame++;
			foreach (MonoBehaviour mb in Live()) if (!mb._started) { mb._started = true; Send(mb, "Start"); }
			PhysicsStep();
			foreach (MonoBehaviour mb in Live()) if (mb._started) Send(mb, "Update");
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.stopped && co.frame < frame && Time.time >= co.resumeAt - 0.0001f && !Step(co)) co.stopped = true;
			coroutines.RemoveAll(co => co.stopped);

			foreach (Object o in destroyQueue.ToArray())
			{
				Component c = o as Component;
				if (o is GameObject) Remove((GameObject)o);
				else if (c != null && !c._destroyed)
				{
					if (c is MonoBehaviour && c.gameObject.activeInHierarchy) Disable((MonoBehaviour)c);
					c.gameObject.components.Remove(c);
					c._destroyed = true;
				}
			}
			destroyQueue.Clear();
			if (pendingLevel >= 0) { int next = pendingLevel; pendingLevel = -1; Load(next); }
			Input.keys.Clear();
			Input.touches.Clear();
			Input.mouse = false;
		}

		/// <summary>The enabled, awake behaviours of active objects, each checked as it is reached.</summary>
		static IEnumerable<MonoBehaviour> Live ()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go._destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.enabled && mb._awake && !mb._destroyed) yield return mb;
					}
		}

		/// <summary>Non-kinematic bodies fall; colliders that begin to overlap send OnTriggerEnter to both objects.</summary>
		static void PhysicsStep ()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					Rigidbody rb = c as Rigidbody;
					if (rb != null && !rb.isKinematic)
					{
						rb.velocity += Physics.gravity * Time.deltaTime;
						go.transform.position += rb.velocity * Time.deltaTime;
					}
					Collider col = c as Collider;
					if (col != null && col.enabled) colliders.Add(col);
				}
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Vector3 d = Centre(a) - Centre(b);
					float r = a.radius + b.radius;
					if (d.x * d.x + d.y * d.y + d.z * d.z < r * r) now.Add((a, b));
				}
			HashSet<(Collider, Collider)> began = new HashSet<(Collider, Collider)>(now);
			began.ExceptWith(touching);
			touching = now;
			foreach ((Collider a, Collider b) in began)
			{
				a.gameObject.SendMessage("OnTriggerEnter", b);
				b.gameObject.SendMessage("OnTriggerEnter", a);
			}
		}

		static Vector3 Centre (Collider c) { return c.transform.position + c.transform.rotation * c.center; }

		internal static IEnumerable<GameObject> Subtree (GameObject go)
		{
			yield return go;
			foreach (Transform t in go.transform.children.ToArray())
				foreach (GameObject g in Subtree(t.gameObject)) yield return g;
		}

		/// <summary>Awake and OnEnable for what is active below go and not yet awake.</summary>
		internal static void Wake (GameObject go)
		{
			if (go.activeInHierarchy) Activate(go, true, true);
		}

		/// <summary>OnEnable or OnDisable down the active part of the tree; disabling stops coroutines.</summary>
		internal static void Activate (GameObject go, bool on, bool wakeOnly = false)
		{
			if (building || go._prefab || go._destroyed) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				if (!on) Disable(mb);
				else if (!mb._awake)
				{
					mb._awake = true;
					Send(mb, "Awake");
					if (mb.enabled) Send(mb, "OnEnable");
				}
				else if (!wakeOnly && mb.enabled) Send(mb, "OnEnable");
			}
			foreach (Transform t in go.transform.children.ToArray())
				if (t.gameObject._active) Activate(t.gameObject, on, wakeOnly);
		}

		static void Disable (MonoBehaviour mb)
		{
			if (mb._awake && mb.enabled) Send(mb, "OnDisable");
			foreach (Coroutine co in coroutines) if (co.owner == mb) co.stopped = true;
		}

		static void Remove (GameObject go)
		{
			if (go._destroyed) return;
			if (go.activeInHierarchy) Activate(go, false);
			foreach (GameObject g in Subtree(go))
			{
				g._destroyed = true;
				objects.Remove(g);
				foreach (Component c in g.components) c._destroyed = true;
			}
			go.transform.SetParent(null);
			version++;
		}

		internal static GameObject Clone (GameObject source, Transform parent)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, _active = source._active };
			Transform t = go.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			t.SetParent(parent);
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)c.Copy();
				copy.gameObject = go;
				copy.Copied();
				go.components.Add(copy);
			}
			foreach (Transform child in source.transform.children) Clone(child.gameObject, t);
			return go;
		}

		internal static Coroutine Run (Coroutine co)
		{
			if (Step(co)) coroutines.Add(co);
			return co;
		}

		/// <summary>Runs the routine to its next yield; WaitForSeconds sets when it goes on.</summary>
		static bool Step (Coroutine co)
		{
			co.frame = frame;
			if (co.stopped || !co.routine.MoveNext() || co.stopped) return false;
			WaitForSeconds wait = co.routine.Current as WaitForSeconds;
			co.resumeAt = Time.time + (wait != null ? wait.seconds : 0);
			return true;
		}

		/// <summary>Calls the method of that name, private or not, on the component, if it has one.</summary>
		internal static object Send (Component target, string method, params object[] args)
		{
			var key = (target.GetType(), method, args.Length);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = key.Item1; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			return m == null ? null : m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}

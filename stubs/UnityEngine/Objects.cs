// Stand-in for Unity's object model: objects, game objects, components, transforms and behaviours
// with coroutines. Messages (Awake, Start, Update, OnEnable, ...) are sent by Host.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool _destroyed;

		/// <summary>A destroyed object compares equal to null, as in the engine.</summary>
		public static bool operator == (Object a, Object b)
		{
			if ((object)a == null) return (object)b == null || b._destroyed;
			if ((object)b == null) return a._destroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode () { return base.GetHashCode(); }

		internal Object Copy () { return (Object)MemberwiseClone(); }

		/// <summary>Copies a game object with its children and components; the copy is in the level.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here; any other Object makes the cast throw. Unity
			// also accepts a component, copies its game object and returns the copied component.
			GameObject go = Host.Clone((GameObject)original, null);
			go.transform.position = position;
			go.transform.rotation = rotation;
			Host.Wake(go);
			return go;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy (Object obj) { Host.destroyQueue.Add(obj); }

		public static void DontDestroyOnLoad (Object obj) { ((GameObject)obj)._keep = true; }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool _active = true, _keep, _prefab;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
			Host.version++;
		}

		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (_active == value) return;
			bool was = activeInHierarchy;
			_active = value;
			Host.version++;
			if (was != activeInHierarchy) Host.Activate(this, value);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			Host.version++;
			Host.Wake(this);
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components) if (c is T t) return t;
			return null;
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>The components of this object and its active children, depth first.</summary>
		public T[] GetComponentsInChildren<T> () where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Host.Subtree(this))
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is T t) found.Add(t);
			return found.ToArray();
		}

		public void SendMessage (string method, params object[] args)
		{
			foreach (Component c in components.ToArray()) if (c is MonoBehaviour) Host.Send(c, method, args);
		}

		/// <summary>An active object of the level by name.</summary>
		public static GameObject Find (string name)
		{
			foreach (GameObject go in Host.objects) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T> () where T : Component { return gameObject.GetComponentsInChildren<T>(); }

		/// <summary>Resets what the engine keeps per instance once a copy is made.</summary>
		internal virtual void Copied () { }
	}

	public class Transform : Component
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			// The parents' localScale is not applied, so only rotation and translation map local
			// to world. In Unity a scaled parent also scales the child's world position.
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		/// <summary>Setting the parent keeps the world pose.</summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParent (Transform value)
		{
			if (_parent != null) _parent.children.Remove(this);
			_parent = value;
			if (value != null) value.children.Add(this);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _awake, _started;

		internal override void Copied () { _awake = false; _started = false; }

		/// <summary>Runs the routine at once up to its first yield.</summary>
		public Coroutine StartCoroutine (IEnumerator routine) { return Host.Run(new Coroutine { owner = this, routine = routine }); }

		/// <summary>Starts the method of that name, private or not, as a coroutine.</summary>
		public Coroutine StartCoroutine (string methodName)
		{
			IEnumerator routine = (IEnumerator)Host.Send(this, methodName);
			return Host.Run(new Coroutine { owner = this, routine = routine, methodName = methodName });
		}

		/// <summary>Stops the routines started under that name.</summary>
		public void StopCoroutine (string methodName)
		{
			foreach (Coroutine c in Host.coroutines) if (c.owner == this && c.methodName == methodName) c.stopped = true;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal float resumeAt;
		internal int frame;
		internal bool stopped;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public readonly string menuName;
		public AddComponentMenu (string menuName) { this.menuName = menuName; }
	}
}

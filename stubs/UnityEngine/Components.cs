// Stand-in for Unity's built-in components and assets: no renderer, no audio output, no physics
// engine; each keeps the state that the scripts read and the host shows.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static Camera main_;
		static int mainVersion = -1;

		/// <summary>The enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				if (mainVersion == Host.version) return main_;
				main_ = null;
				foreach (GameObject go in Host.objects)
				{
					Camera c = go.tag == "MainCamera" && go.activeInHierarchy ? go.GetComponent<Camera>() : null;
					if (c != null && c.enabled) { main_ = c; break; }
				}
				mainVersion = Host.version;
				return main_;
			}
		}

		/// <summary>Through this camera's pose, with a 60° view over the screen's height.</summary>
		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			float half = (float)Math.Tan(30 * Mathf.Deg2Rad) * p.z;
			float y = (p.y / Screen.height * 2 - 1) * half;
			float x = (p.x / Screen.width * 2 - 1) * half * Screen.width / Screen.height;
			return transform.position + transform.rotation * new Vector3(x, y, p.z);
		}
	}

	public class Rigidbody : Component
	{
		bool _kinematic;
		public Vector3 velocity;

		/// <summary>A kinematic body doesn't move by itself, and comes back to rest.</summary>
		public bool isKinematic
		{
			get { return _kinematic; }
			set { _kinematic = value; if (value) velocity = Vector3.zero; }
		}

		/// <summary>An impulse: a body of unit mass takes it as velocity.</summary>
		public void AddForce (Vector3 force, ForceMode mode)
		{
			if (_kinematic) return;
			velocity += force;
		}
	}

	public enum ForceMode { Impulse }

	/// <summary>A sphere: a centre in the object's local space and a radius.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;
		public float radius = 0.5f;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		/// <summary>The size of the box that bounds is, given by the host.</summary>
		public Vector3 size = Vector3.one;
		bool _own;

		internal override void Copied () { _own = false; }

		/// <summary>The renderer's own material, copied from the shared one on first use.</summary>
		public Material material
		{
			get
			{
				if (!_own && sharedMaterial != null) sharedMaterial = new Material(sharedMaterial);
				_own = true;
				return sharedMaterial;
			}
			set { sharedMaterial = value; _own = true; }
		}

		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class TrailRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public float startSpeed = 5;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		/// <summary>Every clip played with PlayOneShot, for the host to read.</summary>
		public List<AudioClip> played = new List<AudioClip>();

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		public void PlayOneShot (AudioClip clip) { played.Add(clip); }
	}

	public class AudioListener : Behaviour { }

	public class Skybox : Behaviour { }

	public class Texture : Object { }

	public class Texture2D : Texture { }

	/// <summary>Named colours and a main texture; color is "_Color".</summary>
	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material () { }
		public Material (Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			mainTexture = source.mainTexture;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor (string name) { Color c; colors.TryGetValue(name, out c); return c; }
		public void SetColor (string name, Color value) { colors[name] = value; }
		public Texture mainTexture;
	}
}

// Stand-in for the Unity engine (not rebuilt): objects, components and the scene's object model.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";
		internal bool destroyed;

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => Alive(a) ? Alive(b) && ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);

		/// <summary>Clones a GameObject with its children and components into the loaded scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = Scene.Clone((GameObject)original);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Scene.Activate(clone);
			return clone;
		}

		/// <summary>Destroys at the end of the frame, or t seconds from now.</summary>
		public static void Destroy(Object obj, float t = 0f) => Scene.DestroyLater(obj, t);

		public static Object FindObjectOfType(Type type) => Scene.Find(type).FirstOrDefault();

		/// <summary>The array's element type is the asked type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = Scene.Find(type).ToList();
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool activeSelf = true;
		internal bool prefab;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			Scene.Objects.Add(this);
		}

		internal T Attach<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		internal bool IsPrefab => prefab || (transform.parent != null && transform.parent.gameObject.IsPrefab);
		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) Scene.Activate(this);
		}

		public GameObject gameObject => this;
		public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

		/// <summary>Itself and its descendants that are active.</summary>
		public T[] GetComponentsInChildren<T>() => transform.Tree().Select(t => t.gameObject)
			.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

		public T AddComponent<T>() where T : Component, new()
		{
			T c = Attach(new T());
			Scene.Fill(c);
			Scene.Activate(this);
			return c;
		}

		public static GameObject FindGameObjectWithTag(string tag) =>
			Scene.Live().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public Collider2D collider2D => GetComponent<Collider2D>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public AudioSource audio => gameObject.audio;
		public Renderer renderer => gameObject.renderer;
		public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;
		public Collider2D collider2D => gameObject.collider2D;
		public ParticleSystem particleSystem => gameObject.particleSystem;
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, live, started;

		public bool enabled
		{
			get => isEnabled;
			set { isEnabled = value; Scene.Refresh(this); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Calls the named method after delay seconds, then every rate seconds.</summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Scene.Invokes.Add(new Scene.Invoke { Target = this, Method = methodName, Next = Time.time + time, Rate = repeatRate });
	}

	public sealed class Transform : Component
	{
		Vector3 local;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get => parentTransform == null ? local : parentTransform.position + local;
			set => local = parentTransform == null ? value : value - parentTransform.position;
		}
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Quaternion localRotation { get => rotation; set => rotation = value; }
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		internal IEnumerable<Transform> Tree() => new[] { this }.Concat(children.ToList().SelectMany(c => c.Tree()));
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main => Scene.Find(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

		/// <summary>For an orthographic camera: the screen point (pixels, y up) in the world.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float aspect = (float)Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect,
				c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}
	}

	/// <summary>An axis-aligned box of the given size around the transform's position.</summary>
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 size = new Vector2(1, 1);
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public Vector2 force;
		public void AddForce(Vector2 f) => force = new Vector2(force.x + f.x, force.y + f.y);
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
		public Vector2 GetTextureOffset(string propertyName) => offsets.TryGetValue(propertyName, out Vector2 o) ? o : Vector2.zero;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Animator : Behaviour { }

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
	}

	public class AudioClip : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		bool playing;

		public void Play()
		{
			playing = true;
			Host.Report("music: " + clip?.name + " on");
		}

		/// <summary>Reported only when something was playing.</summary>
		public void Stop()
		{
			if (playing) Host.Report("music: " + clip?.name + " off");
			playing = false;
		}

		/// <summary>A null clip plays nothing.</summary>
		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null) Host.Report("sound: " + clip.name);
		}
	}
}

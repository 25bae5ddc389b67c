// Stand-in for the Unity engine's scene objects: Object, GameObject, Component and the
// components that the scripts use. A plain stand-in that lets the scripts run; nothing is drawn
// and nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		internal bool destroyed;

		/// <summary>False for null and for what has been destroyed.</summary>
		public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

		/// <summary>Takes the object out of the scene: no more calls, and Find no longer finds it.</summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject gameObject)
			{
				GameObject.scene.Remove(gameObject);
				gameObject.components.ForEach(c => c.destroyed = true);
			}
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			scene.Add(this);
			this.transform = this.AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			this.components.Add(component);
			return component;
		}

		public Component GetComponent(System.Type type) => this.components.Find(type.IsInstanceOfType);

		public Component GetComponent(string type) => this.components.Find(c => c.GetType().Name == type);

		public static GameObject Find(string name) => scene.Find(o => o.name == name);
	}

	public class Component : Object
	{
		internal bool started;

		public GameObject gameObject { get; internal set; }

		public Transform transform => this.gameObject.transform;

		public Renderer renderer => this.GetComponent(typeof(Renderer)) as Renderer;

		public GUIText guiText => this.GetComponent(typeof(GUIText)) as GUIText;

		public Component GetComponent(System.Type type) => this.gameObject.GetComponent(type);

		public Component GetComponent(string type) => this.gameObject.GetComponent(type);
	}

	public class MonoBehaviour : Component
	{
	}

	/// <summary>Place and turn in world space; objects here have no parents, so local is world.</summary>
	public class Transform : Component
	{
		public Vector3 position;

		public Quaternion rotation = Quaternion.identity;

		public Quaternion localRotation
		{
			get => this.rotation;
			set => this.rotation = value;
		}

		public Vector3 up => this.rotation * Vector3.up;

		public Vector3 right => this.rotation * Vector3.right;

		public Vector3 forward => this.rotation * Vector3.forward;

		public Matrix4x4 localToWorldMatrix => new Matrix4x4 { m = System.Numerics.Matrix4x4.CreateFromQuaternion(this.rotation.q) * System.Numerics.Matrix4x4.CreateTranslation(this.position.numerics) };

		public Vector3 TransformDirection(float x, float y, float z) => this.rotation * new Vector3(x, y, z);

		/// <summary>Turns forward toward the point, with up as near worldUp as it can go.</summary>
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) => this.rotation = Quaternion.LookRotation(worldPosition - this.position, worldUp);

		public void LookAt(Transform target) => this.LookAt(target.position, Vector3.up);

		/// <summary>Turns about the object's own axes, by degrees.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) => this.rotation = this.rotation * Quaternion.Euler(xAngle, yAngle, zAngle);

		public void Rotate(Vector3 eulerAngles) => this.Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z);
	}

	public class Material : Object
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class GUIText : Component
	{
		public Material material = new Material();
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;

		public Vector3[] normals;

		public int vertexCount => this.vertices.Length;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public float volume = 1f;

		public bool loop;

		public bool playOnAwake = true;

		private float playedTime;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			this.isPlaying = true;
			this.playedTime = 0f;
		}

		/// <summary>A source that does not loop stops once its clip's length has run.</summary>
		private void Update()
		{
			this.playedTime += Time.deltaTime;
			if (this.isPlaying && !this.loop && (this.clip == null || this.playedTime >= this.clip.length))
			{
				this.isPlaying = false;
			}
		}
	}

	public class AudioListener : Component
	{
		public static float volume = 1f;
	}

	public sealed class AddComponentMenuAttribute : System.Attribute
	{
		public AddComponentMenuAttribute(string menuName)
		{
		}
	}
}

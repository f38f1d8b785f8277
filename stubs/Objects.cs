// Stand-in for the engine (UnityEngine), not the engine: only the members that src/ and the host
// call, doing their work in plain .NET. Here: objects, components, transforms, meshes, materials.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideAndDontSave = 13 }

	public class Object
	{
		public string name = "";
		public HideFlags hideFlags;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>
		/// Destruction takes effect before Destroy returns here: the flag, removal from
		/// Host.objects and from the parent's children. Unity instead delays the actual destruction
		/// until after the current Update loop.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (!o) return;
			o.destroyed = true;
			GameObject g = o as GameObject;
			if (g != null)
			{
				Host.objects.Remove(g);
				foreach (Transform child in g.transform) Destroy(child.gameObject);
				if (g.transform.parent) g.transform.parent.children.Remove(g.transform);
				foreach (Component c in g.components) c.destroyed = true;
			}
			else if (o is Component) ((Component)o).gameObject.components.Remove((Component)o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			(o as GameObject ?? ((Component)o).gameObject).kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Host.objects.Add(this);
			AddComponent(typeof(Transform));
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) Host.Awake((MonoBehaviour)c);
			return c;
		}

		/// <summary>Adds the script of that class name; null, as in the engine, when there is none.</summary>
		public Component AddComponent(string className)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className))
				.FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));
			return type == null ? null : AddComponent(type);
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		/// <summary>Calls the method on every script of the object, switched off or not.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Host.Call(b, methodName, value);
		}

		/// <summary>
		/// Exact name match on the first object found; unlike Unity, a name with slashes is not
		/// read as a hierarchy path.
		/// </summary>
		public static GameObject Find(string name) { return Host.objects.FirstOrDefault(g => g.name == name); }

		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.objects.Where(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public Renderer renderer { get { return gameObject.renderer; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		public Component GetComponent(string type) { return gameObject.GetComponent(type); }

		public Component[] GetComponentsInChildren(Type type)
		{
			return Tree(transform).SelectMany(t => t.gameObject.components.Where(type.IsInstanceOfType)).ToArray();
		}

		private static IEnumerable<Transform> Tree(Transform t) { return new[] { t }.Concat(t.children.SelectMany(Tree)); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForFixedUpdate { }

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting the parent keeps the world pose.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parentTransform ? parentTransform.TransformPoint(localPosition) : localPosition; }
			set { localPosition = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position) : value; }
		}

		public Quaternion rotation
		{
			get { return parentTransform ? parentTransform.rotation * localRotation : localRotation; }
			set { localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		/// <summary>
		/// No scale is applied, as this Transform has none, whereas Unity's TransformPoint scales
		/// the point before rotating and moving it.
		/// </summary>
		public Vector3 TransformPoint(Vector3 point) { return position + rotation * point; }

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 point) { rotation = Quaternion.LookRotation(point - position); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class Camera : Behaviour { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Mesh : Object
	{
		private Vector3[] points = new Vector3[0];
		private int[] indices = new int[0];

		public Vector3[] vertices { get { return (Vector3[])points.Clone(); } set { points = (Vector3[])value.Clone(); } }

		public int[] triangles { get { return (int[])indices.Clone(); } set { indices = (int[])value.Clone(); } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = new Material[0];

		/// <summary>The world box of the object's mesh.</summary>
		public Bounds bounds { get { return WorldBounds(gameObject); } }

		/// <summary>
		/// Each vertex is moved into world space and the box grown around it, whereas Unity
		/// transforms the mesh's local box, which for a turned mesh can give a larger box.
		/// </summary>
		internal static Bounds WorldBounds(GameObject g)
		{
			MeshFilter filter = (MeshFilter)g.GetComponent(typeof(MeshFilter));
			Vector3[] points = filter && filter.mesh ? filter.mesh.vertices : new Vector3[0];
			Bounds b = new Bounds(points.Length > 0 ? g.transform.TransformPoint(points[0]) : g.transform.position, Vector3.zero);
			foreach (Vector3 p in points) b.Encapsulate(g.transform.TransformPoint(p));
			return b;
		}
	}

	public class Collider : Component
	{
		public Bounds bounds { get { return Renderer.WorldBounds(gameObject); } }
	}

	public class Shader : Object
	{
		private static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			Shader s;
			// An unknown name makes and keeps a new shader here, so Find never returns null,
			// whereas Unity returns null for a shader it cannot find.
			if (!known.TryGetValue(name, out s)) known[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureScale = Vector2.one;
		public Color color = new Color(1f, 1f, 1f, 1f);

		public Material(Shader shader) { this.shader = shader; }

		/// <summary>A material of shader source text: the shader takes the name the text gives.</summary>
		public Material(string contents) : this(new Shader { name = Regex.Match(contents, "Shader \"([^\"]*)\"").Groups[1].Value }) { }

		public void CopyPropertiesFromMaterial(Material mat)
		{
			mainTexture = mat.mainTexture;
			mainTextureScale = mat.mainTextureScale;
			color = mat.color;
		}

		/// <summary>Nothing is rendered here: the pass is ready when the material has a shader.</summary>
		public bool SetPass(int pass) { return shader; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class GUISkin : Object { }

	public class Font : Object { }

	public class AssetBundle : Object { }
}

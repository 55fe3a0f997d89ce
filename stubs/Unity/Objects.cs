// Stand-in of Unity's objects: Object, GameObject, Component, Transform and the plain components
// and assets that the scripts use. A destroyed object counts as null, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		private string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		internal virtual bool dead { get { return destroyed; } }

		public static implicit operator bool(Object o) { return !(o is null) && !o.dead; }
		public static bool operator ==(Object a, Object b) {
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// This returns the bare name, while Unity's ToString adds the type in parentheses after
		/// the name.
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Engine.clone(original, null); }
		/// <summary>
		/// The rotation is ignored here, whereas Unity applies it to the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.clone(original, position); }
		public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }
		public static void DontDestroyOnLoad(Object target) {
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (g) g.keep = true;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool keep;
		internal bool activeSelf = true;
		public Transform transform;

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene) {
			this.name = name;
			transform = AddComponent<Transform>();
			if (inScene) Engine.objects.Add(this);
		}

		public bool active { get { return activeSelf; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }
		public string path { get { return transform.parent is null ? name : transform.parent.gameObject.path + "/" + name; } }

		public void SetActiveRecursively(bool state) {
			activeSelf = state;
			foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = components.OfType<T>().Where(c => !c.destroyed).ToList();
			foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		/// <summary>An active object whose path is the name or ends with "/" and the name.</summary>
		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(g => g && g.activeInHierarchy && (g.path == name || g.path.EndsWith("/" + name)));
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool dead { get { return destroyed || gameObject.dead; } }
		/// <summary>
		/// A missing Renderer is added on first access, whereas Unity's renderer property returns
		/// null when there is none.
		/// </summary>
		public Renderer renderer { get { return GetComponent<Renderer>() ?? gameObject.AddComponent<Renderer>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>().FirstOrDefault(); }
		internal Component copy() { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component {
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			// World position here is only the sum of the local offsets. Unlike Unity, it ignores
			// the parents' rotation and scale.
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		/// <summary>Setting the parent keeps the world position, as in Unity.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (!(parentTransform is null)) parentTransform.children.Remove(this);
				parentTransform = value;
				if (!(value is null)) value.children.Add(this);
				position = world;
			}
		}
	}

	public class Camera : Component { }
	public class BoxCollider : Component { public Vector3 size; }
	public class Renderer : Component { public Material material = new Material(); }
	public class Material : Object { public Texture mainTexture; }
	public class Texture : Object { }
	public class TextAsset : Object { }

	/// <summary>Keeps the bytes it was made from.</summary>
	public class Texture2D : Texture {
		private byte[] data;
		internal Texture2D(byte[] data) { this.data = data; }
		/// <summary>
		/// Compress does nothing in this stub.
		/// </summary>
		public void Compress(bool highQuality) { }
		/// <summary>
		/// This returns the bytes the texture was made from unchanged, whereas Unity encodes the
		/// texture's pixels as PNG.
		/// </summary>
		public byte[] EncodeToPNG() { return data; }
	}

	public class AudioSource : Component {
		public float volume = 1;
		public int plays;
		public void Play() {
			plays++;
			// No sound is played here; the call only counts plays and reports the source's name.
			Engine.report("Play " + name);
		}
	}
}

// Stand-in for the engine: objects, components and the transform hierarchy that the scripts use.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }
		internal virtual bool Alive => !destroyed;

		/// <summary>A GameObject goes at the end of the frame, with its children.</summary>
		public static void Destroy(Object obj) {
			// Destroying a component does nothing in this stub, while Unity removes that component
			// from its GameObject.
			if (obj is GameObject go)
				Engine.Destroy(go);
		}

		public static void DontDestroyOnLoad(Object target) {
			if (target is GameObject go)
				go.keep = true;
		}

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => a is null ? b is null || !b.Alive : b is null ? !a.Alive : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o && this == o;
		public override int GetHashCode() => base.GetHashCode();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool Alive => gameObject.Alive;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T GetComponentInChildren<T>() {
			T own = GetComponent<T>();
			if (own != null)
				return own;
			foreach (Transform child in transform.children) {
				T found = child.GetComponentInChildren<T>();
				if (found != null)
					return found;
			}
			return default;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public static GameObject Find(string name) => Engine.objects.Find(go => go.name == name);
	}

	/// <summary>Position and rotation are composed with the parent's; scale stays local. A foreach over it goes through its children.</summary>
	public class Transform : Component, IEnumerable<Transform> {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove(this);
				// Setting the parent keeps the local values here, so the world position moves;
				// Unity's parent setter keeps the world position instead.
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position {
			// The parent's scale is left out of the world position here; Unity scales the local
			// position by the parent's scale.
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;

		public void Rotate(float x, float y, float z) {
			localRotation = localRotation * Quaternion.Euler(x, y, z);
		}

		public Transform FindChild(string name) => children.Find(child => child.name == name);
		public IEnumerator<Transform> GetEnumerator() => children.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}

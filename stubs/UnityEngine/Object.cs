// Stands in for the Unity engine: objects, their components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		//set once destroyed; a destroyed object compares == null
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>
		/// Copies the whole hierarchy with its components; each copy gets its own values of their
		/// public fields, references inside the hierarchy pointing at the copies.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			var copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Copy((GameObject)(Object)original, copies);
			copy.name = original.name + "(Clone)";
			foreach (var pair in copies) {
				if (pair.Key is Component) {
					CopyFields(pair.Key, pair.Value, copies);
				}
			}
			return (T)(Object)copy;
		}

		private static GameObject Copy(GameObject original, Dictionary<Object, Object> copies) {
			var copy = new GameObject(original.name, original.components.Select(c => c.GetType()).ToArray());
			copy.tag = original.tag;
			copy.SetActive(original.activeSelf);
			copies[original] = copy;
			for (int i = 0; i < original.components.Count; i++) {
				copies[original.components[i]] = copy.components[i];
			}
			foreach (Transform child in original.transform.children) {
				Copy(child.gameObject, copies).transform.parent = copy.transform;
			}
			return copy;
		}

		private static void CopyFields(Object original, Object copy, Dictionary<Object, Object> copies) {
			foreach (FieldInfo field in original.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				object value = field.GetValue(original);
				if (value is IList list) {
					//lists are copied, not shared
					var copyList = (IList)Activator.CreateInstance(field.FieldType);
					foreach (object item in list) {
						copyList.Add(CopyOf(item, copies));
					}
					value = copyList;
				}
				field.SetValue(copy, CopyOf(value, copies));
			}
		}

		private static object CopyOf(object value, Dictionary<Object, Object> copies) {
			return value is Object obj && copies.TryGetValue(obj, out Object copy) ? copy : value;
		}

		/// <summary>
		/// The object and its children leave the scene at once and from then on compare == null.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is GameObject gameObject) {
				gameObject.transform.parent = null;
				Remove(gameObject);
			}
		}

		private static void Remove(GameObject gameObject) {
			foreach (Transform child in gameObject.transform.children) {
				Remove(child.gameObject);
			}
			gameObject.destroyed = true;
			gameObject.components.ForEach(c => c.destroyed = true);
			Engine.objects.Remove(gameObject);
		}

		/// <summary>
		/// The components of type T on objects active in the hierarchy.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object {
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		public static bool operator ==(Object a, Object b) {
			return ReferenceEquals(a, b) || (IsNull(a) && IsNull(b));
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		private static bool IsNull(Object obj) {
			return ReferenceEquals(obj, null) || obj.destroyed;
		}

		public override bool Equals(object other) {
			return other is Object obj && this == obj;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}

	public sealed class GameObject : Object {

		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		/// <summary>
		/// A new object in the scene; a RectTransform among the types takes the place of its Transform.
		/// </summary>
		public GameObject(string name, params Type[] components) {
			this.name = name;
			AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) {
				AddComponent(type);
			}
			Engine.objects.Add(this);
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public bool CompareTag(string tag) {
			return this.tag == tag;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		private Component AddComponent(Type type) {
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	/// <summary>
	/// Positions ignore scale and rotation: a child's position is its parent's plus its local position.
	/// </summary>
	public class Transform : Component {

		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		//setting the parent keeps the world position
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = worldPosition;
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public Transform Find(string name) {
			return children.FirstOrDefault(c => c.name == name);
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}

	public class MonoBehaviour : Component {

		internal bool awoken;
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.Run(this, routine);
		}
	}
}

// Stand-in for the Unity engine (the host program, which doesn't run here): objects, components,
// the hierarchy, prefabs and MonoBehaviour's messages and coroutines, run by Host.
using System;
using System.Collections;
using System.Collections.Generic;

#pragma warning disable 660, 661
namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		static Object Live(Object o) { return o is null || o.destroyed ? null : o; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(Live(a), Live(b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Live(o) is not null; }

		public static void Destroy(Object obj) { Host.destroys.Add(obj); }
		public static void DestroyObject(Object obj) { Destroy(obj); }
		public static void DontDestroyOnLoad(Object obj) { }
		public static T Instantiate<T>(T original) where T : Object { return (T)(Object)Host.Instantiate((GameObject)(Object)original); }

		public static Object FindObjectOfType(Type type) {
			var all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type) {
			var found = new List<Object>();
			foreach (var go in Host.Live())
				foreach (var c in go.components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			return found.ToArray();
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal Func<GameObject> build;
		bool active = true;

		public GameObject(string name = "GameObject") {
			this.name = name;
			Attach(new RectTransform());
		}

		/// <summary>A prefab: outside the scene, built anew by Instantiate.</summary>
		public static GameObject Prefab(string name, Func<GameObject> build) {
			return new GameObject(name) { build = build };
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			active = value;
			if (value) Host.Awaken(this);
		}

		void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T();
			Attach(c);
			Host.Awaken(this);
			return c;
		}

		public T GetComponent<T>() {
			foreach (var c in components)
				if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponents<T>() {
			var found = new List<T>();
			foreach (var c in components)
				if (c is T t) found.Add(t);
			return found.ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine((IEnumerator)Host.Send(this, methodName)); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable {
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		public Transform parent { get { return _parent; } }
		public int childCount { get { return children.Count; } }

		public void SetParent(Transform parent, bool worldPositionStays = true) {
			if (_parent is not null) _parent.children.Remove(this);
			Host.roots.Remove(gameObject);
			_parent = parent;
			if (parent is not null) parent.children.Add(this);
			Host.Awaken(gameObject);
		}

		public int GetSiblingIndex() { return _parent is null ? 0 : _parent.children.IndexOf(this); }

		public void SetSiblingIndex(int index) {
			_parent.children.Remove(this);
			_parent.children.Insert(Math.Clamp(index, 0, _parent.children.Count), this);
		}

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
		internal float until;
		internal bool done;
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}

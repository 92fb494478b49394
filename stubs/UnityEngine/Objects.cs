// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour): a plain, not an engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		string _name;
		internal bool destroyed;
		public virtual string name { get => _name; set => _name = value; }

		public static bool operator ==(Object a, Object b) {
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Destruction takes effect at once and OnDestroy is never sent, unlike Unity, which
		/// destroys at the end of the frame. A Transform is silently ignored here, while Unity logs
		/// an error for it.
		/// </summary>
		public static void Destroy(Object o) {
			if (o is GameObject g) g.Kill(true);
			else if (o is Component c) {
				if (c is Transform || c.destroyed) return;
				if (c is MonoBehaviour m) { m.Sleep(); Engine.StopCoroutines(m, null); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				Engine.comps.Remove(c);
			} else if (!(o is null)) o.destroyed = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.comps.OfType<T>().Where(c => (c as Component).gameObject.activeInHierarchy).ToArray();
	}

	public sealed class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name) {
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.comps.Add(c);
			if (c is MonoBehaviour m && activeInHierarchy) m.Wake();
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default;
		}
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			Changed(was);
		}
		internal void Changed(bool was) {
			if (was != activeInHierarchy) Propagate(!was);
		}
		internal void Propagate(bool on) {
			if (on && Engine.building) return;
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray()) {
				if (on) m.Wake();
				else { m.Sleep(); Engine.StopCoroutines(m, null); }
			}
			foreach (Transform t in transform.children.ToArray())
				if (t.gameObject.activeSelf) t.gameObject.Propagate(on);
		}
		internal void Kill(bool notify) {
			if (destroyed) return;
			if (notify && activeInHierarchy) Propagate(false);
			foreach (Transform t in transform.children.ToArray()) t.gameObject.Kill(false);
			if (transform.parent != null) transform.parent.children.Remove(transform);
			destroyed = true;
			all.Remove(this);
			foreach (Component c in components) { c.destroyed = true; Engine.comps.Remove(c); }
		}

		public void SendMessage(string methodName) => Send(methodName, null);
		public void SendMessage(string methodName, object value) => Send(methodName, new[] { value });
		void Send(string methodName, object[] args) {
			bool found = false;
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
				found |= Engine.Send(m, methodName, args);
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		static IEnumerable<GameObject> Active => all.Where(g => g.activeInHierarchy).ToArray();
		/// <summary>
		/// Only an exact object name matches here, unlike Unity, which also accepts a
		/// slash-separated path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Active.FirstOrDefault(g => g.name == name);
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject FindGameObjectWithTag(string tag) => Active.FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Active.Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public AudioSource audio => gameObject.audio;
		public Animation animation => gameObject.animation;
	}

	public class Behaviour : Component {
		bool _enabled = true;
		public bool enabled {
			get => _enabled;
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (!(this is MonoBehaviour m)) return;
				if (!value) m.Sleep();
				else if (gameObject.activeInHierarchy) m.Wake();
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, live, started;
		internal bool IsLive => !destroyed && enabled && gameObject.activeInHierarchy;

		internal void Wake() {
			if (Engine.building || destroyed) return;
			if (!awoken) { awoken = true; Engine.Send(this, "Awake", null); }
			if (!live && IsLive) { live = true; Engine.Send(this, "OnEnable", null); }
		}
		internal void Sleep() {
			if (live) { live = false; Engine.Send(this, "OnDisable", null); }
		}

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(this, routine, null);
		public Coroutine StartCoroutine(string methodName) =>
			Engine.Run(this, (IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null), methodName);
		public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, methodName);
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));
	}
}

// Stand-in for Unity's player loop: the host-facing Engine runs one frame at a time; Time, Input, Screen, Application and coroutines live on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public class GUICall {
		public Rect rect;
		public Texture2D texture;
		public string text;
	}

	public static class Engine {
		public static Action<string> SceneBuilder;
		public static readonly List<GUICall> Drawn = new List<GUICall>();
		internal static readonly List<Component> comps = new List<Component>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<(MonoBehaviour m, string name, double at)> invokes = new List<(MonoBehaviour, string, double)>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		internal static string pending;
		internal static bool building;
		internal static double now, real;
		internal static int frame;
		internal const double Eps = 1e-4;

		public static void PressKey(KeyCode key) => pressed.Add(key);

		/// <summary>
		/// Each call is one frame, run in this order: Start, Update, agent steps, Invoke calls,
		/// coroutines, tweens, triggers, then OnGUI; this stub has no FixedUpdate or LateUpdate
		/// pass as Unity does.
		/// </summary>
		public static void Frame(float seconds) {
			frame++;
			(down, pressed) = (pressed, down);
			pressed.Clear();
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			real += seconds;
			MonoBehaviour[] behaviours = comps.OfType<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour m in behaviours)
				if (!m.started && m.IsLive) { m.started = true; Send(m, "Start", null); }
			foreach (MonoBehaviour m in behaviours)
				if (m.started && m.IsLive) Send(m, "Update", null);
			foreach (NavMeshAgent a in comps.OfType<NavMeshAgent>().ToArray())
				if (a.enabled && !a.destroyed && a.gameObject.activeInHierarchy) a.Step(Time.deltaTime);
			foreach (var i in invokes.ToArray())
				if (now + Eps >= i.at) { invokes.Remove(i); if (!i.m.destroyed) Send(i.m, i.name, null); }
			foreach (Coroutine c in routines.ToArray())
				if (!c.done && c.Ready) c.Step();
			routines.RemoveAll(c => c.done);
			global::LeanTween.Update(Time.deltaTime, seconds);
			Triggers();
			Drawn.Clear();
			foreach (MonoBehaviour m in comps.OfType<MonoBehaviour>().ToArray())
				if (m.started && m.IsLive) Send(m, "OnGUI", null);
			down.Clear();
			if (pending != null) Load();
		}

		static void Load() {
			string name = pending;
			pending = null;
			foreach (GameObject g in GameObject.all.ToArray()) g.Kill(true);
			Application.loadedLevelName = name;
			building = true;
			try { SceneBuilder?.Invoke(name); } finally { building = false; }
			foreach (MonoBehaviour m in comps.OfType<MonoBehaviour>().ToArray())
				if (m.gameObject.activeInHierarchy) m.Wake();
		}

		public static void Reset() {
			foreach (GameObject g in GameObject.all.ToArray()) g.Kill(true);
			comps.Clear(); routines.Clear(); invokes.Clear(); contacts.Clear();
			pressed.Clear(); down.Clear(); Drawn.Clear();
			global::LeanTween.Clear();
			pending = null; building = false;
			now = real = 0; frame = 0;
			Time.deltaTime = 0; Time.timeScale = 1;
			Application.loadedLevelName = "";
			Screen.width = 1280; Screen.height = 720;
		}

		/// <summary>
		/// Only OnTriggerEnter is sent, with colliders as spheres, and only to scripts on the side
		/// that has a Rigidbody; Unity also sends OnTriggerStay and OnTriggerExit and notifies the
		/// trigger's object too.
		/// </summary>
		static void Triggers() {
			Collider[] cols = comps.OfType<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToArray();
			var hits = new HashSet<(Collider, Collider)>();
			var enter = new List<(Collider a, Collider t)>();
			foreach (Collider a in cols) {
				if (a.GetComponent<Rigidbody>() == null) continue;
				foreach (Collider t in cols)
					if (t.isTrigger && t.gameObject != a.gameObject && Vector3.Distance(a.transform.position, t.transform.position) < a.radius + t.radius) {
						hits.Add((a, t));
						if (!contacts.Contains((a, t))) enter.Add((a, t));
					}
			}
			contacts = hits;
			foreach (var (a, t) in enter)
				foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>())
					if (m.IsLive && !t.destroyed) Send(m, "OnTriggerEnter", new object[] { t });
		}

		internal static MethodInfo Method(Type type, string name, int argc) {
			if (methods.TryGetValue((type, name, argc), out MethodInfo mi)) return mi;
			for (Type t = type; t != null && mi == null; t = t.BaseType)
				mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
			return methods[(type, name, argc)] = mi;
		}

		internal static bool Send(MonoBehaviour m, string name, object[] args) {
			int n = args?.Length ?? 0;
			MethodInfo mi = Method(m.GetType(), name, n) ?? (n > 0 ? Method(m.GetType(), name, 0) : null);
			if (mi == null) return false;
			try { mi.Invoke(m, mi.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return true;
		}

		internal static Coroutine Run(MonoBehaviour m, IEnumerator routine, string method) {
			if (!m.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + m.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = m, routine = routine, method = method };
			routines.Add(c);
			c.Step();
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour m, string method) {
			foreach (Coroutine c in routines)
				if (c.owner == m && (method == null || c.method == method)) c.done = true;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForSecondsRealtime : YieldInstruction {
		internal readonly float seconds;
		public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// A coroutine that yields this resumes on the next frame, as it would after yielding null,
	/// unlike Unity, which resumes it at the end of the current frame.
	/// </summary>
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		object wait;
		int frameAt;
		double timeAt, realAt;

		internal bool Ready {
			get {
				if (owner.destroyed) done = true;
				return !done && Engine.frame > frameAt && (wait is WaitForSeconds w ? Engine.now + Engine.Eps >= timeAt + w.seconds
					: wait is WaitForSecondsRealtime r ? Engine.real + Engine.Eps >= realAt + r.seconds : !(wait is Coroutine c) || c.done);
			}
		}
		internal void Step() {
			done = true;
			if (!routine.MoveNext()) return;
			done = false;
			wait = routine.Current;
			frameAt = Engine.frame;
			timeAt = Engine.now;
			realAt = Engine.real;
		}
	}

	public static class Time {
		public static float time => (float)Engine.now;
		public static float realtimeSinceStartup => (float)Engine.real;
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Input {
		public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
	}

	public static class Screen {
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(string name) => Engine.pending = name;
		/// <summary>
		/// Writes the same fixed bytes each time instead of capturing the screen as Unity does.
		/// </summary>
		public static void CaptureScreenshot(string filename) => File.WriteAllBytes(filename,
			Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR42mNgAAAAAgAB5Sfe/AAAAABJRU5ErkJggg=="));
	}
}

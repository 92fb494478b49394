// Stand-in for UnityEngine's built-in components: plain state, with no renderer, physics engine or navmesh behind them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public static Camera main => Engine.comps.OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera");
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float f = Screen.height / 2f / System.MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(Screen.width / 2f + v.x * f / v.z, Screen.height / 2f + v.y * f / v.z, v.z);
		}
	}

	public class Renderer : Component {
		/// <summary>
		/// Any active object's renderer counts as visible in this stub, unlike Unity, where a
		/// renderer must be seen by some camera.
		/// </summary>
		public bool isVisible => gameObject.activeInHierarchy;
	}

	public class Collider : Component {
		public bool enabled = true, isTrigger;
		public float radius = 0.5f;
	}

	public class CharacterController : Collider { }

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics {
		/// <summary>
		/// Every enabled collider is tested as a sphere of its radius around its position and no
		/// layer mask is taken, unlike Unity, which uses each collider's real shape.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			hit = default;
			Vector3 d = direction.normalized;
			bool found = false;
			foreach (Collider c in Engine.comps.OfType<Collider>()) {
				if (!c.enabled || !c.gameObject.activeInHierarchy) continue;
				Vector3 oc = c.transform.position - origin;
				float b = Vector3.Dot(oc, d), q = b * b - Vector3.Dot(oc, oc) + c.radius * c.radius;
				if (q < 0) continue;
				float t = b - Mathf.Sqrt(q);
				if (t < 0 || t > maxDistance || (found && t >= hit.distance)) continue;
				found = true;
				hit = new RaycastHit { collider = c, point = origin + d * t, distance = t };
			}
			return found;
		}
	}

	public struct AnimatorStateInfo {
		internal string state;
		public bool IsName(string name) => state == name;
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		string state;
		public void Play(string stateName) => state = stateName;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = state };
		public void SetInteger(string name, int value) => values[name] = value;
		public int GetInteger(string name) => values.TryGetValue(name, out object v) && v is int i ? i : 0;
		public void SetBool(string name, bool value) => values[name] = value;
		public void SetTrigger(string name) => values[name] = true;
	}

	public class AnimationClip : Object {
		public WrapMode wrapMode;
	}

	public class AnimationState {
		public string name;
		public AnimationClip clip;
		public float speed = 1;
	}

	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		public AnimationClip clip;
		public void AddClip(AnimationClip clip, string name) => states[name] = new AnimationState { name = name, clip = clip };
		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : null;
		public AnimationClip GetClip(string name) => this[name]?.clip;
		public void Play() => playing = states.Values.FirstOrDefault(s => s.clip == clip)?.name ?? clip?.name;
		public void Play(string name) => playing = name;
		public void CrossFade(string name, float fadeLength) => playing = name;
		public void Stop() => playing = null;
		/// <summary>
		/// Rewind does nothing in this stub, unlike Unity, which sets the named clip's time back to
		/// zero.
		/// </summary>
		public void Rewind(string name) { }
		public bool IsPlaying(string name) => playing != null && playing == name;
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class ParticleEmitter : Component {
		public bool emit;
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class Texture2D : Object { }

	public class NavMeshAgent : Behaviour {
		Vector3 _destination;
		bool hasPath;
		public float speed = 3.5f, stoppingDistance;
		public Vector3 destination { get => _destination; set { _destination = value; hasPath = true; } }
		public float remainingDistance => Vector3.Distance(transform.position, _destination);

		/// <summary>
		/// The agent moves in a straight line toward the destination with no navmesh or obstacles,
		/// unlike Unity's agent, which follows a computed path.
		/// </summary>
		internal void Step(float dt) {
			Vector3 to = _destination - transform.position;
			float left = to.magnitude - stoppingDistance;
			if (!hasPath || left <= 0) return;
			transform.position += to.normalized * Mathf.Min(speed * dt, left);
			if (to.x != 0 || to.z != 0) transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0, to.z));
		}
	}
}

// Stand-in for UnityEngine.Transform: a parent/children tree; world = parent's position + parent's rotation × local, no scale.
using System.Collections.Generic;

namespace UnityEngine {
	public enum Space { World, Self }

	public class Transform : Component {
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		/// <summary>
		/// localScale is stored but never applied to children's world positions, unlike Unity.
		/// </summary>
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent {
			get => _parent;
			set {
				Vector3 p = position; Quaternion r = rotation; bool was = gameObject.activeInHierarchy;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = p; rotation = r;
				gameObject.Changed(was);
			}
		}
		public int childCount => children.Count;
		/// <summary>
		/// Only a direct child with that exact name is found, unlike Unity, which also accepts a
		/// slash-separated path to deeper children.
		/// </summary>
		public Transform Find(string name) => children.Find(c => c.name == name);

		public Vector3 position {
			get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
			set => localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
		}
		public Quaternion rotation {
			get => _parent == null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;

		public void Translate(Vector3 v) => Translate(v, Space.Self);
		public void Translate(Vector3 v, Space space) => position += space == Space.World ? v : rotation * v;
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Vector3 target) {
			if (target != position) rotation = Quaternion.LookRotation(target - position);
		}
	}
}

// Stand-in for CN Controls' virtual joystick and its example camera; the host touches, moves and lifts the stick.
using System;
using UnityEngine;

public class CNAbstractController : MonoBehaviour {
	public event Action<Vector3, CNAbstractController> ControllerMovedEvent;
	public event Action<CNAbstractController> FingerTouchedEvent;
	public event Action<CNAbstractController> FingerLiftedEvent;
	protected Vector2 axes;

	public float GetAxis(string axisName) => axisName == "Horizontal" ? axes.x : axisName == "Vertical" ? axes.y : 0;

	protected void OnTouched() => FingerTouchedEvent?.Invoke(this);
	protected void OnMoved(Vector3 movement) => ControllerMovedEvent?.Invoke(movement, this);
	protected void OnLifted() => FingerLiftedEvent?.Invoke(this);
}

public class CNJoystick : CNAbstractController {
	bool disabled;
	public Vector2 TouchZoneSize;

	public void Enable() => disabled = false;
	public void Disable() => disabled = true;
	bool Ignores => disabled || !gameObject.activeInHierarchy;

	public void Touch() {
		if (!Ignores) OnTouched();
	}
	public void Move(Vector2 position) {
		if (Ignores) return;
		Vector3 v = position;
		if (v.magnitude > 1) v = v.normalized;
		axes = v;
		OnMoved(v);
	}
	public void Lift() {
		if (Ignores) return;
		axes = new Vector2(0, 0);
		OnLifted();
	}
}

public class CameraFollowExample : MonoBehaviour {
	public bool isAimView;
	public void AimView() => isAimView = true;
	public void defaultView() => isAimView = false;
}

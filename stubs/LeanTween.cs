// Stand-in for the LeanTween package: working tweens, advanced by UnityEngine.Engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { notUsed, linear, easeOutBack }

public class LTDescr {
	internal GameObject go;
	internal Func<Vector3> get;
	internal Action<Vector3> set;
	internal Vector3 from, to;
	internal float time, delay, passed;
	internal int loops = 1;
	internal bool estimated, started;
	internal LeanTweenType ease;
	internal Action onComplete;
	internal object param;

	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
	public LTDescr setLoopCount(int count) { loops = count; return this; }
	public LTDescr setUseEstimatedTime(bool useEstimatedTime) { estimated = useEstimatedTime; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setOnUpdateParam(object param) { this.param = param; return this; }

	// Moves the tween on by dt; true once its last loop has ended.
	internal bool Advance(float dt) {
		if (delay > 0) {
			delay -= dt;
			if (delay > 0) return false;
			dt = -delay;
			delay = 0;
		}
		if (!started) { started = true; from = get(); }
		passed += dt;
		if (passed + 1e-4f < time) { set(from + (to - from) * Ease(passed / time)); return false; }
		set(to);
		// A count of 0 or less ends after one pass here, while LeanTween loops a count of -1
		// without end.
		if (--loops > 0) { passed = 0; return false; }
		return true;
	}

	float Ease(float p) {
		// Every other ease runs linear here, unlike LeanTween's own curves.
		if (ease != LeanTweenType.easeOutBack) return p;
		const float s = 1.70158f;
		p -= 1;
		return 1 + (s + 1) * p * p * p + s * p * p;
	}
}

public static class LeanTween {
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LTDescr Add(GameObject go, float time, Vector3 to, Func<Transform, Vector3> get, Action<Transform, Vector3> set) {
		Transform t = go.transform;
		var d = new LTDescr { go = go, time = time, to = to, get = () => get(t), set = v => set(t, v) };
		tweens.Add(d);
		return d;
	}
	static Vector3 X(float f) => new Vector3(f, 0, 0);

	public static LTDescr move(GameObject go, Vector3 to, float time) =>
		Add(go, time, to, t => t.position, (t, v) => t.position = v);
	public static LTDescr moveY(GameObject go, float to, float time) =>
		Add(go, time, X(to), t => X(t.position.y), (t, v) => { Vector3 p = t.position; p.y = v.x; t.position = p; });
	public static LTDescr moveLocalY(GameObject go, float to, float time) =>
		Add(go, time, X(to), t => X(t.localPosition.y), (t, v) => { Vector3 p = t.localPosition; p.y = v.x; t.localPosition = p; });
	public static LTDescr moveLocalZ(GameObject go, float to, float time) =>
		Add(go, time, X(to), t => X(t.localPosition.z), (t, v) => { Vector3 p = t.localPosition; p.z = v.x; t.localPosition = p; });
	public static LTDescr rotate(GameObject go, Vector3 to, float time) =>
		Add(go, time, to, t => t.eulerAngles, (t, v) => t.eulerAngles = v);
	public static LTDescr rotateY(GameObject go, float to, float time) =>
		Add(go, time, X(to), t => X(t.eulerAngles.y), (t, v) => { Vector3 e = t.eulerAngles; e.y = v.x; t.eulerAngles = e; });
	public static LTDescr scale(GameObject go, Vector3 to, float time) =>
		Add(go, time, to, t => t.localScale, (t, v) => t.localScale = v);
	public static LTDescr value(GameObject go, Action<float, object> callback, float from, float to, float time) {
		LTDescr d = Add(go, time, X(to), t => X(from), null);
		d.set = v => callback(v.x, d.param);
		return d;
	}

	internal static void Update(float dt, float unscaledDt) {
		foreach (LTDescr d in tweens.ToArray()) {
			if (d.go == null) { tweens.Remove(d); continue; }
			if (!d.Advance(d.estimated ? unscaledDt : dt)) continue;
			tweens.Remove(d);
			d.onComplete?.Invoke();
		}
	}

	internal static void Clear() => tweens.Clear();
}

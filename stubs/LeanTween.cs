// Stand-in for the LeanTween tweening library (LeanTween, LTDescr, LeanTweenType): moves and
// scales objects over frames with their ease, then calls onComplete. A hidden kept object runs
// the tweens in its Update.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutCubic, easeInCubic, easeOutQuart, easeInBack, easeInOutExpo }

public class LTDescr
{
	internal GameObject target;
	internal Action<Vector3> apply;
	internal Vector3 from, to;
	internal float time, passed;
	LeanTweenType ease = LeanTweenType.linear;
	Action onComplete;

	public LTDescr setEase (LeanTweenType ease) { this.ease = ease; return this; }
	public LTDescr setOnComplete (Action onComplete) { this.onComplete = onComplete; return this; }

	/// <summary>Advances the tween; true once it has ended.</summary>
	internal bool Step (float deltaTime) {
		passed += deltaTime;
		float t = Mathf.Clamp01 (passed / time);
		apply (from + (to - from) * Eased (t));
		if (t < 1) return false;
		if (onComplete != null) onComplete ();
		return true;
	}

	float Eased (float t) {
		switch (ease) {
		case LeanTweenType.easeOutCubic: return 1 - Mathf.Pow (1 - t, 3);
		case LeanTweenType.easeInCubic: return t * t * t;
		case LeanTweenType.easeOutQuart: return 1 - Mathf.Pow (1 - t, 4);
		case LeanTweenType.easeInBack: return t * t * (2.70158f * t - 1.70158f);
		case LeanTweenType.easeInOutExpo:
			if (t <= 0 || t >= 1) return t;
			return t < 0.5f ? Mathf.Pow (2, 20 * t - 10) / 2 : (2 - Mathf.Pow (2, -20 * t + 10)) / 2;
		default: return t;
		}
	}
}

public class LeanTween : MonoBehaviour
{
	static List<LTDescr> tweens = new List<LTDescr> ();
	static LeanTween runner;

	static LTDescr Add (GameObject target, Vector3 from, Vector3 to, float time, Action<Vector3> apply) {
		if (!runner) {
			runner = new GameObject ("~LeanTween").AddComponent<LeanTween> ();
			DontDestroyOnLoad (runner);
		}
		LTDescr d = new LTDescr { target = target, from = from, to = to, time = time, apply = apply };
		tweens.Add (d);
		return d;
	}

	public static LTDescr move (GameObject go, Vector3 to, float time) {
		return Add (go, go.transform.position, to, time, v => go.transform.position = v);
	}
	public static LTDescr moveY (GameObject go, float to, float time) {
		Vector3 p = go.transform.position;
		return Add (go, p, new Vector3 (p.x, to, p.z), time, v => go.transform.position = v);
	}
	public static LTDescr moveLocalY (GameObject go, float to, float time) {
		Vector3 p = go.transform.localPosition;
		return Add (go, p, new Vector3 (p.x, to, p.z), time, v => go.transform.localPosition = v);
	}
	public static LTDescr scale (GameObject go, Vector3 to, float time) {
		return Add (go, go.transform.localScale, to, time, v => go.transform.localScale = v);
	}
	/// <summary>Drops every running tween.</summary>
	public static void reset () { tweens.Clear (); }

	void Update () {
		foreach (LTDescr d in tweens.ToArray ()) {
			if (!d.target || d.Step (Time.deltaTime)) tweens.Remove (d);
		}
	}
}

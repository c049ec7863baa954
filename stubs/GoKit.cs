// Stand-in for the GoKit tweening library (Go, GoTween, GoTweenConfig, GoTweenChain, GoEaseType):
// tweens a Transform's position, rotation and scale over frames with their ease. A hidden kept
// object runs the tweens in its Update.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum GoEaseType { Linear, CubicOut, CubicInOut, BounceOut }

public class GoTweenConfig
{
	internal List<Tuple<string, Vector3>> properties = new List<Tuple<string, Vector3>> ();
	internal GoEaseType? easeType;

	public GoTweenConfig position (Vector3 end) { properties.Add (Tuple.Create ("position", end)); return this; }
	public GoTweenConfig rotation (Vector3 endEulers) { properties.Add (Tuple.Create ("rotation", endEulers)); return this; }
	public GoTweenConfig scale (Vector3 end) { properties.Add (Tuple.Create ("scale", end)); return this; }
	public GoTweenConfig setEaseType (GoEaseType easeType) { this.easeType = easeType; return this; }
}

public class GoTween
{
	public object target;
	public bool autoRemoveOnComplete = true;
	float duration, elapsed;
	GoTweenConfig config;
	GoEaseType easeType;
	Vector3[] from;

	internal GoTween () { }
	public GoTween (object target, float duration, GoTweenConfig config) {
		this.target = target;
		this.duration = duration;
		this.config = config;
		easeType = config.easeType ?? Go.defaultEaseType;
	}

	public void play () { Go.addTween (this); }

	internal virtual bool Targets (object o) { return target == o || (target is Component && (object) ((Component) target).gameObject == o); }

	/// <summary>Advances the tween, taking its start values on the first step; true once it has ended.</summary>
	internal virtual bool Step (float deltaTime) {
		// Only a Transform target is moved here; GoKit also tweens named properties of other
		// objects through its config.
		Transform t = target as Transform;
		if (from == null) from = config.properties.Select (p => Get (t, p.Item1)).ToArray ();
		elapsed += deltaTime;
		float k = Eased (duration > 0 ? Mathf.Clamp01 (elapsed / duration) : 1);
		for (int i = 0; i < from.Length; i++) Set (t, config.properties[i].Item1, from[i] + (config.properties[i].Item2 - from[i]) * k);
		return elapsed >= duration;
	}

	static Vector3 Get (Transform t, string property) {
		return property == "position" ? t.position : property == "rotation" ? t.eulerAngles : t.localScale;
	}
	static void Set (Transform t, string property, Vector3 v) {
		if (property == "position") t.position = v;
		else if (property == "rotation") t.eulerAngles = v;
		else t.localScale = v;
	}

	float Eased (float t) {
		switch (easeType) {
		case GoEaseType.CubicOut: return 1 - Mathf.Pow (1 - t, 3);
		case GoEaseType.CubicInOut: return t < 0.5f ? 4 * t * t * t : 1 - Mathf.Pow (2 - 2 * t, 3) / 2;
		case GoEaseType.BounceOut:
			if (t < 1 / 2.75f) return 7.5625f * t * t;
			if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		default: return t;
		}
	}
}

/// <summary>Runs its tweens and delays one after another.</summary>
public class GoTweenChain : GoTween
{
	List<GoTween> items = new List<GoTween> ();

	public GoTweenChain append (GoTween tween) { items.Add (tween); return this; }
	public GoTweenChain appendDelay (float delay) { return append (new GoTween (null, delay, new GoTweenConfig ())); }

	internal override bool Targets (object o) { return items.Any (t => t.Targets (o)); }
	internal override bool Step (float deltaTime) {
		while (items.Count > 0 && items[0].Step (deltaTime)) {
			items.RemoveAt (0);
			deltaTime = 0;
		}
		return items.Count == 0;
	}
}

public class Go : MonoBehaviour
{
	public static GoEaseType defaultEaseType = GoEaseType.Linear;
	static List<GoTween> tweens = new List<GoTween> ();
	static Go runner;

	public static GoTween to (object target, float duration, GoTweenConfig config) {
		GoTween tween = new GoTween (target, duration, config);
		addTween (tween);
		return tween;
	}

	public static void addTween (GoTween tween) {
		if (!runner) {
			runner = new GameObject ("~Go").AddComponent<Go> ();
			DontDestroyOnLoad (runner);
		}
		if (!tweens.Contains (tween)) tweens.Add (tween);
	}

	/// <summary>Kills the tweens of the object, its components included.</summary>
	public static void killAllTweensWithTarget (object target) { tweens.RemoveAll (t => t.Targets (target)); }

	void Update () {
		foreach (GoTween t in tweens.ToArray ()) {
			if (t.target is UnityEngine.Object && !(UnityEngine.Object) t.target) tweens.Remove (t);
			else if (t.Step (Time.deltaTime) && t.autoRemoveOnComplete) tweens.Remove (t);
		}
	}
}

// Stand-in for the Unity engine (UnityEngine): objects, components, the scene and its frame loop.
// Unity does not run here; this plain version holds the scene's objects in memory and calls their
// messages (Awake, Start, FixedUpdate, Update, Invoke, coroutines) when the host runs a frame with
// Engine.RunFrame, the one entry beyond Unity's own surface. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Alive (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		// A destroyed object counts as null, as in Unity.
		public static implicit operator bool (Object o) { return Alive (o); }
		public static bool operator == (Object a, Object b) { return Alive (a) || Alive (b) ? ReferenceEquals (a, b) : true; }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return ReferenceEquals (this, o); }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name; }
		internal Object Copy () { return (Object) MemberwiseClone (); }

		/// <summary>Takes effect at the end of the frame, or after t seconds.</summary>
		public static void Destroy (Object o, float t = 0) { Engine.destroys.Add (Tuple.Create (o, Time.time + t)); }
		/// <summary>
		/// Marks the root of the object's hierarchy as kept, so the whole tree survives; Unity
		/// keeps only root objects and warns for others.
		/// </summary>
		public static void DontDestroyOnLoad (Object o) { ((o as Component)?.gameObject ?? (GameObject) o).transform.root.gameObject.kept = true; }
		public static Object FindObjectOfType (Type type) { return FindObjectsOfType (type).FirstOrDefault (); }
		public static Object[] FindObjectsOfType (Type type) {
			return Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).Where (type.IsInstanceOfType).ToArray ();
		}
		public static Object Instantiate (Object original) { return Engine.Instantiate ((GameObject) original, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Engine.Instantiate ((GameObject) original, t => { t.position = position; t.rotation = rotation; });
		}
	}

	public class GameObject : Object
	{
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws for a tag that is not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool active = true, live, kept;

		public GameObject (string name) : this (name, true) { }
		internal GameObject (string name, bool live) {
			this.name = name;
			this.live = live;
			// Every object gets a RectTransform, whereas Unity gives a plain GameObject a
			// Transform.
			transform = new RectTransform ();
			Attach (transform);
			if (live) Engine.objects.Add (this);
		}

		internal Component Attach (Component c) {
			c.gameObject = this;
			components.Add (c);
			if (live && activeInHierarchy) Engine.Call (c, "Awake");
			return c;
		}
		public T AddComponent<T> () where T : Component, new() { return (T) Attach (new T ()); }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		internal Component GetComponent (Type type) { return components.FirstOrDefault (type.IsInstanceOfType); }
		/// <summary>
		/// Inactive children are searched too; Unity's GetComponentInChildren skips inactive
		/// objects unless asked to include them.
		/// </summary>
		public T GetComponentInChildren<T> () {
			T found = GetComponent<T> ();
			foreach (Transform child in transform) {
				if (found == null) found = child.gameObject.GetComponentInChildren<T> ();
			}
			return found;
		}
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes; unlike Unity, no OnEnable or OnDisable is sent, and scripts added
		/// while the object was inactive are never woken.
		/// </summary>
		public void SetActive (bool value) { active = value; }

		/// <summary>Calls the named method, public or private, on every script of this object.</summary>
		public void SendMessage (string methodName, object value = null) {
			// A message that no script receives is dropped silently; Unity logs an error for it by
			// default.
			foreach (Component c in components.ToArray ()) Engine.Call (c, methodName, value);
		}
		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T> (); }
		public void SendMessage (string methodName, object value = null) { gameObject.SendMessage (methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void Invoke (string methodName, float time) { Engine.invokes.Add (Tuple.Create (this, methodName, Time.time + time)); }
		/// <summary>Runs to the first yield now; a yielded WWW is waited for, anything else waits a frame.</summary>
		public void StartCoroutine (IEnumerator routine) { Engine.coroutines.Add (Tuple.Create (this, routine)); Engine.Step (this, routine); }
		public void StopAllCoroutines () { Engine.coroutines.RemoveAll (c => c.Item1 == this); }
	}

	/// <summary>
	/// Position is the parent's position plus localPosition; rotation and scale are the object's own.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent { get { return parentTransform; } set { SetParent (value); } }
		public Transform root { get { return parent == null ? this : parent.root; } }
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { Quaternion q = rotation; q.eulerAngles = value; rotation = q; }
		}
		public void SetParent (Transform p) { SetParent (p, true); }
		public void SetParent (Transform p, bool worldPositionStays) {
			Vector3 world = position;
			if (parentTransform != null) parentTransform.children.Remove (this);
			parentTransform = p;
			if (p != null) p.children.Add (this);
			if (worldPositionStays) position = world;
		}
		public void Rotate (Vector3 eulers) { eulerAngles = eulerAngles + eulers; }
		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z)); }
		/// <summary>
		/// Only the position is subtracted; Unity also undoes the transform's rotation and scale.
		/// </summary>
		public Vector3 InverseTransformPoint (Vector3 p) { return p - position; }
		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }
	}

	/// <summary>Every object's transform is one; a canvas's rect is the screen.</summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Rect rect {
			get { return GetComponent<Canvas> () != null ? new Rect (0, 0, Screen.width, Screen.height) : new Rect (0, 0, sizeDelta.x, sizeDelta.y); }
		}
	}

	/// <summary>The scene and its frame loop, run by the host.</summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static bool unloading;
		internal static List<Tuple<Object, float>> destroys = new List<Tuple<Object, float>> ();
		internal static List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>> ();
		internal static List<Tuple<MonoBehaviour, IEnumerator>> coroutines = new List<Tuple<MonoBehaviour, IEnumerator>> ();
		static Dictionary<IEnumerator, object> waits = new Dictionary<IEnumerator, object> ();

		/// <summary>
		/// One frame: a level asked for is loaded (the old scene unloaded), time advances, then
		/// pending Starts, FixedUpdate, Update, due Invokes and coroutines, then the due destroys.
		/// </summary>
		public static void RunFrame (float deltaTime = 0.02f) {
			if (unloading) Unload ();
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Func<MonoBehaviour[]> running = () => objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<MonoBehaviour> ().Where (b => b.enabled).ToArray ();
			foreach (MonoBehaviour b in running ()) {
				if (!b.started) { b.started = true; Call (b, "Start"); }
			}
			// Each frame calls FixedUpdate exactly once, whatever deltaTime is, and never calls
			// LateUpdate; Unity steps FixedUpdate on a fixed timestep and calls LateUpdate after
			// Update.
			foreach (string message in new[] { "FixedUpdate", "Update" }) {
				foreach (MonoBehaviour b in running ()) Call (b, message);
			}
			foreach (var i in invokes.Where (i => i.Item3 <= Time.time).ToList ()) {
				invokes.Remove (i);
				Call (i.Item1, i.Item2);
			}
			foreach (var c in coroutines.ToList ()) Step (c.Item1, c.Item2);
			foreach (var d in destroys.Where (d => d.Item2 <= Time.time).ToList ()) {
				destroys.Remove (d);
				Kill (d.Item1);
			}
		}

		internal static void Step (MonoBehaviour owner, IEnumerator routine) {
			object wait;
			if (waits.TryGetValue (routine, out wait) && wait is WWW && !((WWW) wait).isDone) return;
			// Only a destroyed owner ends the routine; Unity also stops it when the owner's
			// GameObject is deactivated.
			if (owner && routine.MoveNext ()) { waits[routine] = routine.Current; return; }
			waits.Remove (routine);
			coroutines.RemoveAll (c => c.Item2 == routine);
		}

		/// <summary>Calls a method by name on a live script, with the value when it takes one.</summary>
		internal static void Call (Component c, string methodName, object value = null) {
			if (!c) return;
			MethodInfo m = c.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault (x => x.Name == methodName && x.GetParameters ().Length <= 1);
			if (m == null) return;
			try {
				m.Invoke (c, m.GetParameters ().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				// The script's exception propagates out of RunFrame and ends the frame; Unity logs
				// it and goes on with the other scripts.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}

		internal static void Kill (Object o) {
			if (!o) return;
			o.destroyed = true;
			if (o is GameObject) {
				GameObject go = (GameObject) o;
				foreach (Transform child in go.transform) Kill (child.gameObject);
				go.components.ForEach (c => c.destroyed = true);
				go.transform.SetParent (null);
				objects.Remove (go);
			} else {
				((Component) o).gameObject.components.Remove ((Component) o);
			}
		}

		/// <summary>Unloads the scene: every object but those kept with DontDestroyOnLoad.</summary>
		internal static void Unload () {
			unloading = false;
			foreach (GameObject go in objects.Where (g => g.transform.parent == null && !g.kept).ToList ()) Kill (go);
		}

		/// <summary>
		/// Clones an object with its components and children; references among them point to the
		/// clones. The copy is live: its scripts wake and start like any other.
		/// </summary>
		internal static GameObject Instantiate (GameObject original, Action<Transform> place) {
			var clones = new Dictionary<Object, Object> ();
			GameObject go = Clone (original, clones);
			go.transform.parentTransform = null;
			go.name = original.name + "(Clone)";
			foreach (Component c in clones.Values.OfType<Component> ()) {
				for (Type t = c.GetType (); t != typeof (Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue (c);
						if (value is Object && clones.ContainsKey ((Object) value)) f.SetValue (c, clones[(Object) value]);
						// Only single references and arrays are remapped; a List field stays
						// shared with the original, whereas Unity's clone gets its own remapped
						// copy.
						if (value is Object[]) {
							Array copy = (Array) ((Array) value).Clone ();
							for (int i = 0; i < copy.Length; i++) {
								Object item = (Object) copy.GetValue (i);
								if (item != null && clones.ContainsKey (item)) copy.SetValue (clones[item], i);
							}
							f.SetValue (c, copy);
						}
					}
				}
			}
			if (place != null) place (go.transform);
			foreach (Component c in clones.Values.OfType<Component> ().ToList ()) {
				if (c.gameObject.activeInHierarchy) Call (c, "Awake");
			}
			return go;
		}

		static GameObject Clone (GameObject original, Dictionary<Object, Object> clones) {
			GameObject go = (GameObject) original.Copy ();
			go.live = true;
			go.kept = false;
			go.components = new List<Component> ();
			objects.Add (go);
			clones[original] = go;
			foreach (Component c in original.components) {
				// All fields are copied, private ones included; Unity copies only serialized
				// fields.
				Component copy = (Component) c.Copy ();
				copy.gameObject = go;
				if (copy is MonoBehaviour) ((MonoBehaviour) copy).started = false;
				go.components.Add (copy);
				clones[c] = copy;
			}
			go.transform = (Transform) clones[original.transform];
			go.transform.children = new List<Transform> ();
			foreach (Transform child in original.transform) {
				GameObject childCopy = Clone (child.gameObject, clones);
				childCopy.transform.parentTransform = go.transform;
				go.transform.children.Add (childCopy.transform);
			}
			return go;
		}
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
		public static void SetResolution (int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	/// <summary>
	/// OpenURL records each address opened. LoadLevel records the level; the scene is unloaded when
	/// the next frame begins, when the host puts the new level's objects in place.
	/// </summary>
	public static class Application
	{
		public static string productName = "";
		public static string loadedLevelName = "";
		public static List<string> openedURLs = new List<string> ();
		public static void OpenURL (string url) { openedURLs.Add (url); Debug.Log ("OpenURL " + url); }
		public static void LoadLevel (string name) {
			loadedLevelName = name;
			Debug.Log ("LoadLevel " + name);
			Engine.unloading = true;
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object> ();
		public static int GetInt (string key, int defaultValue = 0) { return values.ContainsKey (key) ? (int) values[key] : defaultValue; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static string GetString (string key, string defaultValue = "") { return values.ContainsKey (key) ? (string) values[key] : defaultValue; }
		public static void SetString (string key, string value) { values[key] = value; }
		public static void DeleteKey (string key) { values.Remove (key); }
		public static void DeleteAll () { values.Clear (); }
		public static void Save () { }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}

	public static class LayerMask
	{
		static string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer (string layerName) { return Array.IndexOf (builtIn, layerName); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main {
			// Neither the object's active state nor the camera's enabled flag is checked; Unity's
			// Camera.main takes the first enabled camera tagged MainCamera.
			get { GameObject go = Engine.objects.FirstOrDefault (g => g.tag == "MainCamera" && g.GetComponent<Camera> () != null); return go == null ? null : go.GetComponent<Camera> (); }
		}
	}

	public class RPCAttribute : Attribute { }
	public class ExecuteInEditModeAttribute : Attribute { }
}

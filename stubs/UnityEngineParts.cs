// Stand-in for the Unity engine's components and services that the project uses (UnityEngine):
// audio, meshes, 2D physics messages, renderer, textures, particles, Resources and WWW. Audio
// records what it is asked to play; the renderer and physics engine are not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying;
		public void Play () { isPlaying = true; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Color[] colors = new Color[0];
		public Vector4[] tangents = new Vector4[0];
		public void Clear () { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
		// Bounds and normals are the renderer's business, which is not rebuilt here.
		public void RecalculateBounds () { }
		public void RecalculateNormals () { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh ();
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }
	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];
	}

	/// <summary>What the physics engine hands to OnCollisionEnter2D.</summary>
	public class Collision2D
	{
		public GameObject gameObject;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
		/// <summary>Takes the image's width and height from a PNG's header; anything else is refused.</summary>
		public bool LoadImage (byte[] data) {
			byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
			if (data.Length < 24 || !data.Take (8).SequenceEqual (signature)) return false;
			Func<int, int> bigEndian = at => data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
			width = bigEndian (16);
			height = bigEndian (20);
			return true;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying = true;
		public void Stop () { isPlaying = false; }
	}

	public class Canvas : Behaviour { }
	public class CanvasRenderer : Component { }
	public class Sprite : Object { }

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>
	/// Reads Resources/ beside the assembly: a .prefab layout becomes a prefab object that runs
	/// nothing until Instantiate copies it, .json a TextAsset, .wav an AudioClip and .png a Sprite.
	/// </summary>
	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object> ();

		public static T Load<T> (string path) where T : Object { return Load (path) as T; }
		public static Object Load (string path) {
			Object o;
			if (loaded.TryGetValue (path, out o)) return o;
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path);
			if (File.Exists (file + ".prefab")) o = Prefab (JsonDocument.Parse (File.ReadAllText (file + ".prefab")).RootElement, null);
			else if (File.Exists (file + ".json")) o = new TextAsset { text = File.ReadAllText (file + ".json") };
			else if (File.Exists (file + ".wav")) o = new AudioClip ();
			else if (File.Exists (file + ".png")) o = new Sprite ();
			else return null;
			o.name = path;
			return loaded[path] = o;
		}

		/// <summary>
		/// A layout names the object, its components and children, and binds each field of the
		/// root's scripts to the object at a path below it (null for an empty slot).
		/// </summary>
		static GameObject Prefab (JsonElement layout, Transform parent) {
			JsonElement part;
			GameObject go = new GameObject (layout.GetProperty ("name").GetString (), false);
			go.transform.SetParent (parent, false);
			if (layout.TryGetProperty ("components", out part)) {
				foreach (JsonElement type in part.EnumerateArray ()) {
					go.Attach ((Component) Activator.CreateInstance (typeof (Resources).Assembly.GetTypes ().First (t => t.Name == type.GetString ())));
				}
			}
			if (layout.TryGetProperty ("children", out part)) {
				foreach (JsonElement child in part.EnumerateArray ()) Prefab (child, go.transform);
			}
			if (layout.TryGetProperty ("fields", out part)) {
				foreach (JsonProperty field in part.EnumerateObject ()) {
					foreach (Component c in go.components) {
						var f = c.GetType ().GetField (field.Name);
						if (f == null) continue;
						Type type = f.FieldType.IsArray ? f.FieldType.GetElementType () : f.FieldType;
						Func<JsonElement, object> bind = p => p.ValueKind == JsonValueKind.Null ? null : Find (go, p.GetString (), type);
						if (!f.FieldType.IsArray) { f.SetValue (c, bind (field.Value)); continue; }
						Array items = Array.CreateInstance (type, field.Value.GetArrayLength ());
						int i = 0;
						foreach (JsonElement p in field.Value.EnumerateArray ()) items.SetValue (bind (p), i++);
						f.SetValue (c, items);
					}
				}
			}
			return go;
		}

		static object Find (GameObject root, string path, Type type) {
			GameObject go = root;
			foreach (string name in path.Split ('/')) {
				go = go.transform.children.First (t => t.gameObject.name == name).gameObject;
			}
			return type == typeof (GameObject) ? (object) go : go.GetComponent (type);
		}
	}

	/// <summary>Downloads a file:// or http:// address in the background.</summary>
	public class WWW
	{
		static HttpClient http = new HttpClient ();
		Task<string> download;

		public WWW (string url) {
			download = Task.Run (() => url.StartsWith ("file://") ? File.ReadAllText (new Uri (url).LocalPath) : http.GetStringAsync (url).Result);
		}
		public bool isDone { get { return download.IsCompleted; } }
		public string text { get { return download.IsCompletedSuccessfully ? download.Result : ""; } }
		public string error { get { return download.IsFaulted ? download.Exception.GetBaseException ().Message : null; } }
	}
}

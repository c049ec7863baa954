// Stand-in for Unity's UI scripts (UnityEngine.UI: Text, Image, Button) and events
// (UnityEngine.Events). Nothing is drawn; each holds what the project sets on it.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction> ();
		public void AddListener (UnityAction call) { listeners.Add (call); }
		public void Invoke () { foreach (UnityAction l in listeners.ToArray ()) l (); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : MonoBehaviour
	{
		public RectTransform rectTransform { get { return (RectTransform) transform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite, overrideSprite;
	}

	public class Button : MonoBehaviour
	{
		public UnityEvent onClick = new UnityEvent ();
		public Image image { get { return GetComponent<Image> (); } }
	}
}

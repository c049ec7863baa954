// Stand-in for the Flurry analytics agent: records and prints each event logged.
using System.Collections.Generic;
using UnityEngine;

public class FlurryAgent
{
	public static FlurryAgent Instance = new FlurryAgent ();
	public List<string> events = new List<string> ();

	public void logEvent (string eventName) {
		events.Add (eventName);
		Debug.Log ("Flurry event " + eventName);
	}
}

// Stand-in for the Chartboost ad service (ChartboostSDK.Chartboost): records and prints each
// interstitial asked for; no ad is shown.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public static class Chartboost
	{
		public static List<string> interstitialsShown = new List<string> ();

		public static void showInterstitial (string location) {
			interstitialsShown.Add (location);
			Debug.Log ("Chartboost interstitial " + location);
		}
	}
}

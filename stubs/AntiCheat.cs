// Stand-in for the Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes): values
// are stored plainly through PlayerPrefs; the crypto keys are kept and no cipher is applied.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		static string cryptoKey;
		public static void SetNewCryptoKey (string newKey) { cryptoKey = newKey; }
		public static int GetInt (string key, int defaultValue = 0) { return PlayerPrefs.GetInt (key, defaultValue); }
		public static void SetInt (string key, int value) { PlayerPrefs.SetInt (key, value); }
		public static string GetString (string key, string defaultValue = "") { return PlayerPrefs.GetString (key, defaultValue); }
		public static void SetString (string key, string value) { PlayerPrefs.SetString (key, value); }
		public static bool GetBool (string key, bool defaultValue = false) { return GetInt (key, defaultValue ? 1 : 0) == 1; }
		public static void SetBool (string key, bool value) { SetInt (key, value ? 1 : 0); }
		public static void DeleteKey (string key) { PlayerPrefs.DeleteKey (key); }
		public static void Save () { PlayerPrefs.Save (); }
	}

	public struct ObscuredInt
	{
		static int cryptoKey;
		public static void SetNewCryptoKey (int newKey) { cryptoKey = newKey; }
	}
}

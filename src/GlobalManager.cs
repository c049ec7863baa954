/*
 * GetInstance builds the manager on first use, on a new object carrying an AudioSource with the
 * music clip. The manager's Awake reads the language and the saved money, level and hull progress,
 * then starts the remote config download if a URL is set. The download fills the static
 * remoteConfig and switches to the update scene when the served version is newer than gameVersion.
 * The statics are shared by every caller and are not reset by Clear.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using SimpleJSON;
using ChartboostSDK;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One instance, kept across level loads: the game's settings, texts, remote config and saved
/// progress, and the music's AudioSource.
/// </summary>
public class GlobalManager : MonoBehaviour {

	// Settings, set by the host before the first scene.
	public static string gameVersion = "1.0";
	public static string remoteConfigUrl = "";
	public static string fbUrlWeb = "https://www.facebook.com/";
	public static string twUrl = "https://twitter.com/";
	public static string storeUrl = "market://details";

	// Null until the download arrives, and on error.
	public static JSONNode remoteConfig;
	// Language name -> key -> text.
	public static JSONNode gameTexts = JSON.Parse (((TextAsset) Resources.Load ("texts")).text);
	public static string langPrefix;
	public static string gameTitle { get { return Application.productName; } }
	public static PlayMode mode;
	public static string lastScene;
	public static Menu menu;
	public static int networkPlayersNeeded;

	public int money;
	public int level;
	public Hashtable progress = new Hashtable ();
	public bool complete;
	public int specialStage;
	public Image connectionWindow;
	/// <summary>
	/// Searched anew on each read, so ShowMessage and AskToRate parent their objects to whatever
	/// Canvas is found first at that moment.
	/// </summary>
	public Canvas canvas { get { return (Canvas) FindObjectOfType (typeof(Canvas)); } }

	static GlobalManager instance;

	public static GlobalManager GetInstance () {
		if (instance == null) {
			GameObject go = new GameObject ("GlobalManager");
			go.AddComponent<AudioSource> ().clip = Resources.Load ("music") as AudioClip;
			DontDestroyOnLoad (go);
			// instance is assigned only after AddComponent returns, so Awake runs while instance
			// is still null.
			instance = go.AddComponent<GlobalManager> ();
		}
		return instance;
	}

	void Awake () {
		// Stored when first woken, so the language switcher finds it.
		langPrefix = PlayerPrefs.GetString ("langPrefix", "English");
		PlayerPrefs.SetString ("langPrefix", langPrefix);

		money = ObscuredPrefs.GetInt ("money");
		level = ObscuredPrefs.GetInt ("level");
		progress["Hull"] = ObscuredPrefs.GetInt ("Hull");

		// With the empty default URL no download starts and remoteConfig stays null.
		if (remoteConfigUrl != "") StartCoroutine (LoadRemoteConfig ());
	}

	IEnumerator LoadRemoteConfig () {
		WWW www = new WWW (remoteConfigUrl);
		yield return www;
		if (www.error != null) {
			Log ("remote config: " + www.error);
			yield break;
		}
		remoteConfig = JSON.Parse (www.text);
		System.Version remoteVersion;
		// remoteConfig is set before this check and stays set; for example, served "1.1" against
		// gameVersion "1.0" loads PleaseUpdateScene, while "1.0" or an unparseable version does
		// nothing.
		if (System.Version.TryParse (remoteConfig["version"].Value, out remoteVersion) && remoteVersion > new System.Version (gameVersion)) {
			Application.LoadLevel ("PleaseUpdateScene");
		}
	}

	public void ShowMessage (string text, float seconds) {
		GameObject message = new GameObject ("Message");
		message.AddComponent<Text> ().text = text;
		message.transform.SetParent (canvas.transform, false);
		WaitAndDestroy (seconds, message);
	}

	public void WaitAndDestroy (float seconds, GameObject go) {
		Destroy (go, seconds);
	}

	public static void Log (string text) {
		Debug.Log (text);
	}

	public static void AskToRate () {
		GameObject window = (GameObject) Instantiate (Resources.Load ("UIRateMeWindow"));
		window.transform.SetParent (GetInstance ().canvas.transform, false);
	}

	public static void GoToRate () {
		Application.OpenURL (storeUrl);
	}

	// A purchase sets no_ads.
	public static void showInterstitial () {
		// Any stored value other than 1, an unset key included, still shows the ad.
		if (ObscuredPrefs.GetInt ("no_ads") != 1) Chartboost.showInterstitial ("Default");
	}

	/// <summary>
	/// Only the stored keys are deleted; the live instance keeps its money and level until a new
	/// manager wakes.
	/// </summary>
	public static void ClearProgress () {
		ObscuredPrefs.DeleteKey ("money");
		ObscuredPrefs.DeleteKey ("level");
		ObscuredPrefs.DeleteKey ("Hull");
	}

	// The next GetInstance builds a fresh manager.
	public static void Clear () {
		if (instance) Destroy (instance.gameObject);
		instance = null;
	}
}

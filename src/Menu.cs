/*
 * Runs the main menu scene and defines the clickable button it listens to. On Start, Menu
 * registers itself with GlobalManager and subscribes to every MyButton found in the scene. It then
 * sets the ObscuredPrefs and ObscuredInt keys, drops any Photon connection, and fills the coin,
 * level and rocket labels. Its public methods are UI callbacks: they open prefab windows under the
 * canvas, toggle global volume, grant one-off rockets, or pick solo or network play from the
 * remote config. GlobalManager.lastScene lets Start prompt for a rating and schedule an
 * interstitial only when returning from MainScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
/// <summary>
/// Raises ButtonPressed on mouse release while the component is enabled; Menu reads num from the
/// sender to pick the stage to load.
/// </summary>
public class MyButton : MonoBehaviour
{
	public delegate void ButtonEventHandler(MyButton sender);
	public event ButtonEventHandler ButtonPressed;
	public int num;
	public string progressItem;
	public GameObject[] userData;
	void OnMouseUp()
	{
		if (this.enabled) ButtonPressed(this);
	}
}
public class Menu : MonoBehaviour {
	
	public Canvas canvas;
	public Text rocketsText;
	public Text coinsText;
	public Text levelText;
	public Button buttonSound;
	public Button buttonRockets;


	void Start () {

		// The rockets button image is revealed only when the remote config has multiplayer_mode 1;
		// with no config it keeps its authored state.
		if (GlobalManager.remoteConfig != null) {
			if (GlobalManager.remoteConfig["multiplayer_mode"].AsInt == 1) {
				buttonRockets.GetComponent<Image>().enabled = true;
			}

		}



		GlobalManager.menu = this;

		// FindObjectsOfType returns only active objects, so buttons activated later are not
		// subscribed.
		foreach (MyButton checkpoint in FindObjectsOfType (typeof(MyButton))) {
			checkpoint.ButtonPressed += HandleCheckpointPressed;
		}



		// These keys are set before the ObscuredPrefs reads further down in Start, so those reads
		// use them.
		ObscuredPrefs.SetNewCryptoKey("CRYPTO_KEY_PLACEHOLDER");
		ObscuredInt.SetNewCryptoKey(23547342);


		StopAllCoroutines();
		// Leaving any previous match here means HandlePlayPressed always starts a fresh Photon
		// connection.
		PhotonNetwork.Disconnect();


		gameObject.AddComponent<AudioSource>();
		GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Logarithmic;
		// Music plays from GlobalManager's source and is restarted only when stopped, so it
		// carries on across menu reloads.
		if(!GlobalManager.GetInstance().GetComponent<AudioSource>().isPlaying) GlobalManager.GetInstance().GetComponent<AudioSource>().Play();
		
		if(AudioListener.volume == 0)
		{
			Sprite sprite = Resources.Load<Sprite>("buttonSoundOff");
			buttonSound.image.overrideSprite = sprite;
		}
		
		
		GlobalManager.networkPlayersNeeded = 3;

		// deal with coins
		coinsText.text = "" + GlobalManager.GetInstance().money;
		// do level
		levelText.text = "" + GlobalManager.GetInstance().level;
		


		// rockets
		RefreshRocketsText();

		
		// At Hull progress 2 the prompt is skipped for noway, later or okay; at 3 only noway and
		// okay skip it, so a user who chose later is asked again.
		if (GlobalManager.lastScene == "MainScene") {
			if ((int) GlobalManager.GetInstance().progress["Hull"] == 2) {
				if (ObscuredPrefs.GetString("rate_app") != "noway" && ObscuredPrefs.GetString("rate_app") != "later" && ObscuredPrefs.GetString("rate_app") != "okay" ) {
					GlobalManager.AskToRate();
				}
			}
			
			else if ((int) GlobalManager.GetInstance().progress["Hull"] == 3) {
				if (ObscuredPrefs.GetString("rate_app") != "noway" && ObscuredPrefs.GetString("rate_app") != "okay" ) {
					GlobalManager.AskToRate();
				}
			}

			Invoke("ShowInterstitial",1.2f);
		}
		// Set here so a reload of the menu from itself does not prompt or show an ad.
		GlobalManager.lastScene = "MenuScene";
	}

	/// <summary>
	/// Capacity starts at 1, adds 1 for the small launcher and 3 for the heavy; owning both with 2
	/// stored rockets shows "5 : 2".
	/// </summary>
	public void RefreshRocketsText() {
		int maxRockets = 1;
		if (ObscuredPrefs.GetInt("ROCKET_LAUNCHER_SMALL") > 0) maxRockets++;
		if (ObscuredPrefs.GetInt("ROCKET_LAUNCHER_HEAVY") > 0) maxRockets += 3;
		rocketsText.text = "" + maxRockets + " : " + ObscuredPrefs.GetInt("ROCKET");
	}
	
	
	

	public void ShowInfo()
	{
		GameObject infoWindow =  (GameObject) Instantiate(Resources.Load("UIInfoWindow"),Vector2.zero,Quaternion.identity);
		infoWindow.transform.SetParent(canvas.transform,false);
	}
	
	
	public void GotoFb()
	{
		// The flag makes the reward one-time; later calls only open the URL.
		if (!ObscuredPrefs.GetBool("got_rocket_fb")) {
			ObscuredPrefs.SetBool("got_rocket_fb",true);
			ObscuredPrefs.SetInt("ROCKET",ObscuredPrefs.GetInt("ROCKET") + 1);
			GlobalManager.GetInstance().ShowMessage(GlobalManager.gameTexts[GlobalManager.langPrefix]["You got one rocket"],2.0f);
		}
		Application.OpenURL(GlobalManager.fbUrlWeb);
	}
	public void GotoTw()
	{
		if (!ObscuredPrefs.GetBool("got_rocket_tw")) {
			ObscuredPrefs.SetBool("got_rocket_tw",true);
			ObscuredPrefs.SetInt("ROCKET",ObscuredPrefs.GetInt("ROCKET") + 1);
		}
		Application.OpenURL(GlobalManager.twUrl);
	}
	
	
	public void ShowMenu()
	{
		Debug.Log("kty");
		Application.LoadLevel("MenuScene");
	}
	public void PlayGaz()
	{
		Camera.main.GetComponent<AudioSource>().clip = Resources.Load("gaz") as AudioClip;
		Camera.main.GetComponent<AudioSource>().Play();
	}
	
	
	public void HandleSoundPressed(Button b)
	{
		string spriteName = "";
		
		// Any nonzero volume counts as on, so the toggle always lands on exactly 0 or 1.
		if(AudioListener.volume != 0)
		{
			AudioListener.volume = 0;
			spriteName = "buttonSoundOff";
		}
		
		else
		{
			AudioListener.volume = 1.0f;
			spriteName = "buttonSoundOn";
		}
		
		Sprite sprite = Resources.Load<Sprite>(spriteName);
		b.image.overrideSprite = sprite;
	}
	
	/// <summary>
	/// Wipes saved progress and static state, then reloads the menu so Start rebuilds everything.
	/// </summary>
	public void HandleClearProgress()
	{
		GlobalManager.ClearProgress();
		Destroy(GlobalManager.GetInstance());
		GlobalManager.Clear();
		Application.LoadLevel("MenuScene");
	}
	
	
	
	public void HandleMultiplayer()
	{
		GlobalManager.mode = PlayMode.NetworkRandom;
	}

	
	
	
	public void HandleBuyRockets()
	{
		GameObject inApp =  (GameObject) Instantiate(Resources.Load("UIInAppWindow"),Vector2.zero,Quaternion.identity);
		inApp.transform.SetParent(canvas.transform,false);
		
		
	}

	public void HandleBuyHeli()
	{
		GameObject inApp =  (GameObject) Instantiate(Resources.Load("UIInAppWindowHeli"),Vector2.zero,Quaternion.identity);
		inApp.transform.SetParent(canvas.transform,false);
		
		
	}

	
	

	public void HandlePlayPressed()
	{

		// Mode defaults to Solo whenever the remote config is missing.
		if (GlobalManager.remoteConfig != null) {
						if (GlobalManager.remoteConfig ["multiplayer_mode"].AsInt == 1) {
								GlobalManager.mode = PlayMode.NetworkRandom;
						} else {
								GlobalManager.mode = PlayMode.Solo;
						}
		} else {
						GlobalManager.mode = PlayMode.Solo;
				}

		Instantiate(Resources.Load("LoadingScreen"),new Vector3(0,0,-3),Quaternion.identity);

		// The network path pushes cleared player properties, connects, and shows a connection
		// window on GlobalManager's canvas rather than this menu's.
		if (GlobalManager.mode == PlayMode.NetworkRandom) {

			ExitGames.Client.Photon.Hashtable table=PhotonNetwork.player.customProperties;

			table.Clear();


			PhotonNetwork.player.SetCustomProperties(table);
			ExitGames.Client.Photon.Hashtable table2 = (ExitGames.Client.Photon.Hashtable)table["remoteVehicles"];
			if (table2 != null)
			GlobalManager.Log("rmvh " + table.Count + "  " + table2.Count);
			PhotonNetwork.player.SetCustomProperties(null);


			PhotonNetwork.ConnectUsingSettings(GlobalManager.gameVersion);
			
			GameObject localConnectionWindow = (GameObject) Instantiate(Resources.Load("UIConnectionWindow") );
			GlobalManager.GetInstance().connectionWindow = localConnectionWindow.GetComponent<Image>();
			GlobalManager.GetInstance().connectionWindow.GetComponentInChildren<Text>().text = GlobalManager.gameTexts[GlobalManager.langPrefix]["connecting"];
			GlobalManager.GetInstance().connectionWindow.rectTransform.SetParent(GlobalManager.GetInstance().canvas.transform,false);




		} else {
			GlobalManager.mode = PlayMode.Solo;
			
			Application.LoadLevel("MainScene");
		}
	}
	
	private void ShowInterstitial()
	{
		GlobalManager.showInterstitial();
	}

	public void HandleShopPressed()
	{
		GameObject loadingScreen =  (GameObject) Instantiate(Resources.Load("UILoadingWindow")); 
		loadingScreen.transform.SetParent(GlobalManager.GetInstance().canvas.transform,false);
		Application.LoadLevel("ShopScene");
		
		
	}
	
	/// <summary>
	/// Stores the button's num as the special stage before loading MainScene.
	/// </summary>
	private void HandleCheckpointPressed(MyButton sender)
	{

		GlobalManager.GetInstance().specialStage = sender.num;
		
		Application.LoadLevel("MainScene");
	}
	
	
}

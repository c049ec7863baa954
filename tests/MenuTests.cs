/*
 * Runs the menu scene through the test harness. Each test starts a fresh world with Scene.New and
 * seeds saved progress through ObscuredPrefs, PlayerPrefs or static GlobalManager fields before
 * Scene.Menu builds the menu. It then steps frames with Scene.Frames and checks labels, windows,
 * audio, ads, loaded levels and opened links. The seeding comes before Scene.Menu and the first
 * frame, and the checks come after that frame. Later steps in a test act on the same world unless
 * Scene.New is called again.
 */
using System.IO;
using System.Linq;
using ChartboostSDK;
using CodeStage.AntiCheat.ObscuredTypes;
using Soomla.Store.Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MenuOpensWithSavedProgressThenAsksToRateAndShowsAnAd () {
		Scene.New ();
		ObscuredPrefs.SetInt ("money", 120);
		ObscuredPrefs.SetInt ("level", 4);
		ObscuredPrefs.SetInt ("ROCKET_LAUNCHER_SMALL", 1);
		ObscuredPrefs.SetInt ("ROCKET_LAUNCHER_HEAVY", 1);
		ObscuredPrefs.SetInt ("ROCKET", 2);
		ObscuredPrefs.SetInt ("Hull", 2);
		// Coming from MainScene at Hull 2 with no rate_app answer, the rate prompt opens on the
		// first frame. lastScene then reads MenuScene.
		GlobalManager.lastScene = "MainScene";
		Menu menu = Scene.Menu ();
		Scene.Frames (1);

		Assert.Equal ("120", menu.coinsText.text);
		Assert.Equal ("4", menu.levelText.text);
		Assert.Equal ("5 : 2", menu.rocketsText.text);
		Assert.True (GlobalManager.GetInstance ().GetComponent<AudioSource> ().isPlaying);
		Assert.NotNull (menu.canvas.GetComponentInChildren<UIRateMeWindow> ());
		Assert.Equal ("MenuScene", GlobalManager.lastScene);
		Scene.Frames (55);
		// No interstitial is shown in the first 56 frames, but one is shown by frame 66, so the ad
		// waits some frames after the menu opens.
		Assert.Empty (Chartboost.interstitialsShown);
		Scene.Frames (10);
		Assert.Single (Chartboost.interstitialsShown);

		// After "later" at Hull 2 there is no prompt, and after a purchase no ad.
		ObscuredPrefs.SetString ("rate_app", "later");
		ObscuredPrefs.SetInt ("no_ads", 1);
		GlobalManager.lastScene = "MainScene";
		// The menu is reloaded through LoadLevel and fetched again after a frame, instead of
		// reusing the earlier menu reference.
		Application.LoadLevel ("MenuScene");
		Scene.Frames (1);
		menu = Scene.Menu ();
		Scene.Frames (70);
		Assert.Null (menu.canvas.GetComponentInChildren<UIRateMeWindow> ());
		// The count is still one, not zero, because the reload does not clear interstitialsShown.
		// So the ad from the first half is still counted, and no_ads stopped a second one.
		Assert.Single (Chartboost.interstitialsShown);
	}

	[Fact]
	public void AtHullThreeOnlyNowayOrOkayStopTheRatePrompt () {
		// Scene.New resets the world between answers. At Hull 3, "later" still shows the prompt
		// while "noway" hides it, unlike "later" at Hull 2 in the first test.
		foreach (string answer in new[] { "later", "noway" }) {
			Scene.New ();
			ObscuredPrefs.SetInt ("Hull", 3);
			ObscuredPrefs.SetString ("rate_app", answer);
			GlobalManager.lastScene = "MainScene";
			Menu menu = Scene.Menu ();
			Scene.Frames (1);
			Assert.Equal (answer == "later", menu.canvas.GetComponentInChildren<UIRateMeWindow> () != null);
		}
	}

	[Fact]
	public void FailedRemoteConfigDownloadLeavesPlaySolo () {
		Scene.New ();
		GlobalManager.remoteConfigUrl = "file:///no/such/remote_config.json";
		Menu menu = Scene.Menu ();
		Scene.Frames (1);
		// The sleep between the two frames gives the background load of the missing file time to
		// end before the second frame checks the result.
		System.Threading.Thread.Sleep (100);
		Scene.Frames (1);
		Assert.Null (GlobalManager.remoteConfig);
		// With no remote config, the rockets button image stays disabled and Play falls back to
		// Solo.
		Assert.False (menu.buttonRockets.GetComponent<Image> ().enabled);
		menu.HandlePlayPressed ();
		Assert.Equal (PlayMode.Solo, GlobalManager.mode);
	}

	[Fact]
	public void SoundButtonMutesAndUnmutes () {
		Scene.New ();
		// A volume of 0 before the menu starts makes the sound button show its off sprite after
		// the first frame. Each press then swaps the volume between 0 and 1 and the sprite with
		// it.
		AudioListener.volume = 0;
		Menu menu = Scene.Menu ();
		Scene.Frames (1);
		Assert.Equal ("buttonSoundOff", menu.buttonSound.image.overrideSprite.name);

		menu.HandleSoundPressed (menu.buttonSound);
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal ("buttonSoundOn", menu.buttonSound.image.overrideSprite.name);
		menu.HandleSoundPressed (menu.buttonSound);
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal ("buttonSoundOff", menu.buttonSound.image.overrideSprite.name);
	}

	[Fact]
	public void SocialLinksGiveOneRocketEachOnceAndOpenThePageEveryTime () {
		Scene.New ();
		// French is chosen so the reward message can be checked in that language.
		PlayerPrefs.SetString ("langPrefix", "French");
		Menu menu = Scene.Menu ();
		Scene.Frames (1);

		menu.GotoFb ();
		menu.GotoFb ();
		menu.GotoTw ();
		menu.GotoTw ();
		// Two presses of each link give a ROCKET count of 2, one per link. Every press still opens
		// the page, giving four URLs in press order.
		Assert.Equal (2, ObscuredPrefs.GetInt ("ROCKET"));
		Assert.Equal (new[] { GlobalManager.fbUrlWeb, GlobalManager.fbUrlWeb, GlobalManager.twUrl, GlobalManager.twUrl }, Application.openedURLs);
		// Exactly one Message child sits under the canvas, although two rockets were awarded.
		Transform message = Assert.Single (menu.canvas.transform.Cast<Transform> (), t => t.gameObject.name == "Message");
		Assert.Equal ("Vous avez gagné une fusée !", message.GetComponent<Text> ().text);
	}

	[Fact]
	public void PlayGoesSoloOrConnectsWhenRemoteConfigAllowsMultiplayer () {
		Scene.New ();
		Menu menu = Scene.Menu ();
		Scene.Frames (1);
		menu.HandlePlayPressed ();
		Assert.Equal (PlayMode.Solo, GlobalManager.mode);
		Assert.Equal ("MainScene", Application.loadedLevelName);

		Scene.New ();
		string config = Path.GetTempFileName ();
		File.WriteAllText (config, "{ \"version\": \"1.0\", \"multiplayer_mode\": 1 }");
		GlobalManager.remoteConfigUrl = "file://" + config;
		PlayerPrefs.SetString ("langPrefix", "German");
		Scene.FramesUntil (() => GlobalManager.GetInstance () && GlobalManager.remoteConfig != null);
		menu = Scene.Menu ();
		Scene.Frames (1);
		Assert.True (menu.buttonRockets.GetComponent<Image> ().enabled);
		// A remoteVehicles entry is planted so the check below shows that Play empties the
		// player's custom properties.
		PhotonNetwork.player.customProperties["remoteVehicles"] = new ExitGames.Client.Photon.Hashtable ();
		// The level name is reset so the later check shows that Play in network mode stays in
		// MenuScene while connecting.
		Application.loadedLevelName = "MenuScene";

		menu.HandlePlayPressed ();
		Assert.Equal (PlayMode.NetworkRandom, GlobalManager.mode);
		Assert.Empty (PhotonNetwork.player.customProperties);
		Assert.Equal (GlobalManager.gameVersion, PhotonNetwork.gameVersion);
		Assert.Equal (ConnectionState.Connecting, PhotonNetwork.connectionState);
		// The connection window is placed under the menu canvas and shows the German connecting
		// text.
		Image window = GlobalManager.GetInstance ().connectionWindow;
		Assert.Same (menu.canvas.transform, window.transform.parent);
		Assert.Equal ("Verbinde...", window.GetComponentInChildren<Text> ().text);
		Assert.Equal ("MenuScene", Application.loadedLevelName);

		// Starting from Solo, HandleMultiplayer sets the mode back to NetworkRandom.
		GlobalManager.mode = PlayMode.Solo;
		menu.HandleMultiplayer ();
		Assert.Equal (PlayMode.NetworkRandom, GlobalManager.mode);
	}

	[Fact]
	public void CheckpointButtonWhileEnabledSetsTheStageAndLoadsMainScene () {
		Scene.New ();
		MyButton locked = Scene.Add<MyButton> ("Checkpoint2");
		locked.num = 2;
		locked.enabled = false;
		MyButton open = Scene.Add<MyButton> ("Checkpoint3");
		open.num = 3;
		Scene.Menu ();
		Scene.Frames (1);
		Application.loadedLevelName = "MenuScene";

		// OnMouseUp on the disabled button leaves specialStage at 0 and the level unchanged. On
		// the enabled one it sets specialStage to that button's num, 3, and loads MainScene.
		locked.SendMessage ("OnMouseUp");
		Assert.Equal (0, GlobalManager.GetInstance ().specialStage);
		Assert.Equal ("MenuScene", Application.loadedLevelName);
		open.SendMessage ("OnMouseUp");
		Assert.Equal (3, GlobalManager.GetInstance ().specialStage);
		Assert.Equal ("MainScene", Application.loadedLevelName);
	}

	[Fact]
	public void ClearProgressForgetsSavedProgressAndReloadsTheMenu () {
		Scene.New ();
		ObscuredPrefs.SetInt ("money", 300);
		ObscuredPrefs.SetInt ("level", 7);
		ObscuredPrefs.SetInt ("Hull", 3);
		Menu menu = Scene.Menu ();
		Scene.Frames (1);
		GlobalManager old = GlobalManager.GetInstance ();
		Assert.Equal (3, (int) old.progress["Hull"]);

		// Clearing progress reloads MenuScene. After a frame, a new GlobalManager exists and
		// money, level and Hull are all back at 0.
		menu.HandleClearProgress ();
		Assert.Equal ("MenuScene", Application.loadedLevelName);
		Scene.Frames (1);
		menu = Scene.Menu ();
		Scene.Frames (1);
		Assert.NotSame (old, GlobalManager.GetInstance ());
		Assert.Equal ("0", menu.coinsText.text);
		Assert.Equal ("0", menu.levelText.text);
		Assert.Equal (0, (int) GlobalManager.GetInstance ().progress["Hull"]);
	}

	[Fact]
	public void OtherScreensOpenFromTheMenu () {
		Scene.New ();
		Application.productName = "Test Game";
		Menu menu = Scene.Menu ();
		// The ButtonClick and AudioSource on the sound button let the click sound be checked near
		// the end.
		ButtonClick click = menu.buttonSound.gameObject.AddComponent<ButtonClick> ();
		menu.buttonSound.gameObject.AddComponent<AudioSource> ();
		Scene.Frames (1);

		menu.ShowInfo ();
		menu.HandleBuyRockets ();
		menu.HandleBuyHeli ();
		Scene.Frames (1);
		UIInfoWindow info = menu.canvas.GetComponentInChildren<UIInfoWindow> ();
		Assert.Equal ("Test Game", info.titleText.text);
		Assert.Equal ("v" + GlobalManager.gameVersion, info.versionText.text);
		info.MailTo ();
		Assert.StartsWith ("mailto:", Application.openedURLs[0]);
		// The windows are taken in canvas child order: the rockets window first, then the heli
		// window. Both list "20 rockets" first.
		UIInAppWindow[] windows = menu.canvas.transform.Cast<Transform> ().Select (t => t.GetComponent<UIInAppWindow> ()).Where (w => w != null).ToArray ();
		Assert.Equal (new[] { false, true }, windows.Select (w => w.GetComponent<UIInAppWindowHeli> () != null));
		Assert.All (windows, w => Assert.Equal ("20 rockets", w.descriptions[0].text));
		// Each window leaves through its close button, which lets go of the store's events.
		foreach (UIInAppWindow w in windows) w.DismissMe ();

		// PlayGaz gives the camera's AudioSource the gaz clip and plays it.
		menu.PlayGaz ();
		Assert.Equal ("gaz", Camera.main.GetComponent<AudioSource> ().clip.name);
		Assert.True (Camera.main.GetComponent<AudioSource> ().isPlaying);
		click.Click ();
		Assert.Equal ("buttonPressed", click.GetComponent<AudioSource> ().clip.name);

		// The shop puts a loading window under a canvas and loads ShopScene, and ShowMenu goes
		// back to MenuScene.
		menu.HandleShopPressed ();
		Assert.NotNull (GameObject.Find ("UILoadingWindow(Clone)").transform.parent.GetComponent<Canvas> ());
		Assert.Equal ("ShopScene", Application.loadedLevelName);
		menu.ShowMenu ();
		Assert.Equal ("MenuScene", Application.loadedLevelName);
	}
}

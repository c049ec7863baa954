/*
 * Checks the pop-up windows and small UI pieces outside the store: the rate prompt, the language
 * flags, the update screen and a shop item. OpenRateWindow asks GlobalManager for a prompt, runs a
 * frame and finds the window, so it can be called again once the previous window is gone.
 */
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WindowTests
{
	static UIRateMeWindow OpenRateWindow () {
		GlobalManager.AskToRate ();
		Scene.Frames (1);
		return Object.FindObjectOfType (typeof (UIRateMeWindow)) as UIRateMeWindow;
	}

	[Fact]
	public void RatePromptRemembersTheAnswerAndSlidesAway () {
		Scene.New ();
		PlayerPrefs.SetString ("langPrefix", "Russian");
		Scene.Menu ();
		Scene.Frames (1);

		UIRateMeWindow window = OpenRateWindow ();
		Assert.Equal ("Позже", window.laterText.text);
		Assert.Equal ("Нравится игра? Пожалуйста, оцените её!", window.titleText.text);
		// Texts follow the Russian language set before the menu, and the window slides in from
		// above within 25 frames.
		Assert.True (window.transform.position.y > 0);
		Scene.Frames (25);
		Assert.Equal (0, window.transform.position.y, 2);
		// A first later is stored as later and sends the window below the screen, where it is
		// destroyed.
		window.WillRateLater ();
		Assert.Equal ("later", ObscuredPrefs.GetString ("rate_app"));
		Scene.Frames (25);
		Assert.True (window.transform.position.y < -Screen.height * 0.9f);
		Assert.False (window);

		window = OpenRateWindow ();
		// After a stored later the prompt has no later text, and later now counts as noway.
		Assert.False (window.laterText);
		window.WillRateLater ();
		Assert.Equal ("noway", ObscuredPrefs.GetString ("rate_app"));

		OpenRateWindow ().WillRate ();
		Assert.Equal ("okay", ObscuredPrefs.GetString ("rate_app"));
		// Rating opens the store link as the last opened URL.
		Assert.Equal (GlobalManager.storeUrl, Application.openedURLs.Last ());
		OpenRateWindow ().WontRate ();
		Assert.Equal ("noway", ObscuredPrefs.GetString ("rate_app"));
	}

	[Fact]
	public void LanguageSwitcherShowsTheOtherFlagsAndStoresThePick () {
		Scene.New ();
		GlobalManager.GetInstance ();
		Canvas canvas = Scene.Add<Canvas> ("Canvas");
		Image flag = Scene.Add<Image> ("Language", canvas.transform);
		flag.rectTransform.sizeDelta = new Vector2 (80, 80);
		UILanguageSwitcher switcher = flag.gameObject.AddComponent<UILanguageSwitcher> ();
		Scene.Frames (1);
		Assert.Equal ("buttonLangEn", flag.sprite.name);

		switcher.OnButtonHit ();
		// The four other languages hang under the flag, one flag height of 80 apart.
		Scene.Frames (15);
		Transform[] flags = flag.transform.Cast<Transform> ().ToArray ();
		Assert.Equal (new[] { "German", "Russian", "Ukrainian", "French" }, flags.Select (t => t.gameObject.name));
		Assert.Equal (new[] { -80f, -160f, -240f, -320f }, flags.Select (t => t.localPosition.y));
		Assert.Equal (LayerMask.NameToLayer ("UI"), flags[0].gameObject.layer);

		// Picking French saves it in GlobalManager and prefs, swaps the sprite, empties the list
		// and changes the rate prompt's language.
		flags[3].GetComponent<Button> ().onClick.Invoke ();
		Scene.Frames (1);
		Assert.Equal ("French", GlobalManager.langPrefix);
		Assert.Equal ("French", PlayerPrefs.GetString ("langPrefix"));
		Assert.Equal ("buttonLangFr", flag.sprite.name);
		Assert.Empty (flag.transform.Cast<Transform> ());
		Assert.Equal ("Plus tard", OpenRateWindow ().laterText.text);

		// The reopened list leaves out the current language, and a second hit closes it after a
		// frame.
		switcher.OnButtonHit ();
		Assert.DoesNotContain ("French", flag.transform.Cast<Transform> ().Select (t => t.gameObject.name));
		switcher.OnButtonHit ();
		Scene.Frames (1);
		Assert.Empty (flag.transform.Cast<Transform> ());
	}

	[Fact]
	public void NewerRemoteVersionAsksToUpdateFromTheStore () {
		Scene.New ();
		Application.productName = "Test Game";
		string config = Path.GetTempFileName ();
		// With version 9.0 in the config read from remoteConfigUrl, GlobalManager loads
		// PleaseUpdateScene, which may take several frames.
		File.WriteAllText (config, "{ \"version\": \"9.0\", \"googleplay_link\": \"market://details?id=test\" }");
		GlobalManager.remoteConfigUrl = "file://" + config;
		Scene.FramesUntil (() => GlobalManager.GetInstance () && Application.loadedLevelName == "PleaseUpdateScene");

		Scene.Frames (1);
		PleaseUpdate please = Scene.Add<PleaseUpdate> ("PleaseUpdate");
		please.text = please.gameObject.AddComponent<Text> ();
		Scene.Frames (1);
		Assert.Contains ("Test Game", please.text.text);
		please.OpenStore ();
		// Scene.New cleared the opened URLs, so the store link must be the only one.
		Assert.Equal ("market://details?id=test", Application.openedURLs.Single ());
	}

	[Fact]
	public void ShopItemTurnsItsIconAndShowsItsDescription () {
		Scene.New ();
		Canvas canvas = Scene.Add<Canvas> ("Canvas");
		UIShopPan pan = Scene.Add<UIShopPan> ("Pan");
		pan.iconPlace = new GameObject ("IconPlace").transform;
		pan.itemDescription = "Stronger hull";
		Scene.Frames (3);
		float angle = pan.iconPlace.eulerAngles.y;
		Scene.Frames (1);
		// The icon turns about y from one frame to the next.
		Assert.True (pan.iconPlace.eulerAngles.y > angle);

		pan.ShowDescr ();
		Assert.Equal ("Stronger hull", canvas.GetComponentInChildren<Text> ().text);
		// The description text shown on the canvas is gone after 201 frames.
		Scene.Frames (201);
		Assert.Null (canvas.GetComponentInChildren<Text> ());
	}
}

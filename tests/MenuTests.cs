using ChartboostSDK;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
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
		Assert.Empty (Chartboost.interstitialsShown);
		Scene.Frames (10);
		Assert.Single (Chartboost.interstitialsShown);

		// After "later" at Hull 2 there is no prompt, and after a purchase no ad.
		ObscuredPrefs.SetString ("rate_app", "later");
		ObscuredPrefs.SetInt ("no_ads", 1);
		GlobalManager.lastScene = "MainScene";
		Application.LoadLevel ("MenuScene");
		menu = Scene.Menu ();
		Scene.Frames (70);
		Assert.Null (menu.canvas.GetComponentInChildren<UIRateMeWindow> ());
		Assert.Single (Chartboost.interstitialsShown);
	}
}

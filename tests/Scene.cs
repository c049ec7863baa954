using System;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>The host's part for the tests: a fresh scene, the menu scene's objects, frames.</summary>
static class Scene
{
	public static void New () {
		GlobalManager.Clear ();
		LeanTween.reset ();
		Application.LoadLevel ("");
		Engine.RunFrame ();
		PlayerPrefs.DeleteAll ();
		GlobalManager.remoteConfig = null;
		GlobalManager.remoteConfigUrl = "";
		GlobalManager.lastScene = null;
		AudioListener.volume = 1;
		Application.openedURLs.Clear ();
		Chartboost.interstitialsShown.Clear ();
	}

	public static T Add<T> (string name, Transform parent = null) where T : Component, new() {
		GameObject go = new GameObject (name);
		go.transform.SetParent (parent, false);
		return go.AddComponent<T> ();
	}

	/// <summary>The menu scene as it holds its objects; Start runs on the first frame.</summary>
	public static Menu Menu () {
		GameObject cam = new GameObject ("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		cam.AddComponent<AudioSource> ();
		Canvas canvas = Add<Canvas> ("Canvas");
		Menu menu = Add<Menu> ("Menu");
		menu.canvas = canvas;
		menu.coinsText = Add<Text> ("Coins", canvas.transform);
		menu.levelText = Add<Text> ("Level", canvas.transform);
		menu.rocketsText = Add<Text> ("Rockets", canvas.transform);
		menu.buttonSound = Add<Button> ("Sound", canvas.transform);
		menu.buttonSound.gameObject.AddComponent<Image> ();
		menu.buttonRockets = Add<Button> ("RocketsButton", canvas.transform);
		menu.buttonRockets.gameObject.AddComponent<Image> ().enabled = false;
		return menu;
	}

	public static void Frames (int count) {
		for (int i = 0; i < count; i++) Engine.RunFrame ();
	}

	/// <summary>Runs frames until the condition holds, as a download takes its time.</summary>
	public static void FramesUntil (Func<bool> condition) {
		for (int i = 0; i < 500 && !condition (); i++) {
			Engine.RunFrame ();
			System.Threading.Thread.Sleep (2);
		}
		Assert.True (condition ());
	}
}

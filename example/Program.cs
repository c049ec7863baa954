// The start: does the host's part that Unity plays in the game. It sets the host's settings, builds
// the menu scene's objects as the scene holds them, runs frames and presses a few buttons, then
// builds a short track and drives the hull into its pickups, printing what happens.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static T Add<T> (string name, Transform parent) where T : Component, new() {
		GameObject go = new GameObject (name);
		go.transform.SetParent (parent, false);
		return go.AddComponent<T> ();
	}

	static void Main () {
		// Host settings.
		Screen.SetResolution (1280, 720, true);
		Application.productName = "Rock Crawler";
		string config = Path.Combine (Path.GetTempPath (), "remote_config.json");
		File.WriteAllText (config, "{ \"version\": \"1.0\", \"multiplayer_mode\": 0 }");
		GlobalManager.remoteConfigUrl = new Uri (config).AbsoluteUri;

		// The menu scene.
		GameObject cam = new GameObject ("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		cam.AddComponent<AudioSource> ();
		cam.AddComponent<MenuCamera> ();
		Canvas canvas = Add<Canvas> ("Canvas", null);
		Menu menu = Add<Menu> ("Menu", null);
		menu.canvas = canvas;
		menu.coinsText = Add<Text> ("Coins", canvas.transform);
		menu.levelText = Add<Text> ("Level", canvas.transform);
		menu.rocketsText = Add<Text> ("Rockets", canvas.transform);
		menu.buttonSound = Add<Button> ("Sound", canvas.transform);
		menu.buttonSound.gameObject.AddComponent<Image> ();
		menu.buttonRockets = Add<Button> ("Rockets button", canvas.transform);
		menu.buttonRockets.gameObject.AddComponent<Image> ().enabled = false;
		Button play = Add<Button> ("Play", canvas.transform);
		menu.buttonSound.onClick.AddListener (() => menu.HandleSoundPressed (menu.buttonSound));
		play.onClick.AddListener (menu.HandlePlayPressed);

		// Frames at about 50 a second, until the remote config has arrived.
		for (int i = 0; i < 10 || (GlobalManager.remoteConfig == null && i < 100); i++) {
			Engine.RunFrame ();
			System.Threading.Thread.Sleep (20);
		}
		Console.WriteLine ("Menu: coins " + menu.coinsText.text + ", level " + menu.levelText.text + ", rockets " + menu.rocketsText.text);
		Console.WriteLine ("Camera size " + cam.GetComponent<Camera> ().orthographicSize + ", remote config " + GlobalManager.remoteConfig);

		menu.buttonSound.onClick.Invoke ();
		Console.WriteLine ("Sound pressed: volume " + AudioListener.volume + ", sprite " + menu.buttonSound.image.overrideSprite);
		play.onClick.Invoke ();
		Console.WriteLine ("Play pressed: level loaded " + Application.loadedLevelName);
		// The level loads as the next frame begins; then the host puts the track in place.
		Engine.RunFrame ();

		// A short track: a coin, a fuel can and the finish line ahead of the hull.
		GameObject hull = new GameObject ("Hull");
		hull.tag = "hull";
		Collider2D hullCollider = hull.AddComponent<BoxCollider2D> ();
		Coin coin = Add<Coin> ("Coin", null);
		coin.transform.position = new Vector3 (3, 0, 0);
		coin.CoinTaken += c => Console.WriteLine ("Coin taken at x " + hull.transform.position.x);
		Fuel fuel = Add<Fuel> ("Fuel", null);
		fuel.active = true;
		fuel.transform.position = new Vector3 (6, 0, 0);
		fuel.FuelTaken += f => Console.WriteLine ("Fuel taken at x " + hull.transform.position.x);
		FinishLine finish = Add<FinishLine> ("Finish", null);
		finish.gameObject.AddComponent<BoxCollider2D> ();
		finish.transform.position = new Vector3 (9, 0, 0);
		finish.FinishTaken += f => Console.WriteLine ("Finish reached at x " + hull.transform.position.x);

		// The physics engine's part: a trigger message when the hull reaches each piece.
		GameObject[] pieces = { coin.gameObject, fuel.gameObject, finish.gameObject };
		for (int frame = 0; frame < 60; frame++) {
			float before = hull.transform.position.x;
			hull.transform.position += new Vector3 (0.2f, 0, 0);
			foreach (GameObject piece in pieces) {
				float x = piece == coin.gameObject ? 3 : piece == fuel.gameObject ? 6 : 9;
				if (before < x && hull.transform.position.x >= x) piece.SendMessage ("OnTriggerEnter2D", hullCollider);
			}
			Engine.RunFrame ();
		}
		Console.WriteLine ("Level complete: " + GlobalManager.GetInstance ().complete + ", fuel scale y " + fuel.transform.localScale.y.ToString ("F2"));
	}
}

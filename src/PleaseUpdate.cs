/*
 * Shows an update prompt naming the game, and OpenStore opens the store link read from remote
 * config.
 */
using UnityEngine;
using UnityEngine.UI;

public class PleaseUpdate : MonoBehaviour
{
	public Text text;

	void Start()
	{	
		text.text = "There's a newer version of " + GlobalManager.gameTitle + ", please tap anywhere to update.";
	}

	
	void Update()
	{
	}

	public void OpenStore()
	{	
		Application.OpenURL(GlobalManager.remoteConfig["googleplay_link"].Value);
	}
}

/*
 * Sets the title and version labels from GlobalManager on start, and opens a prefilled mail draft
 * when asked.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInfoWindow : MonoBehaviour {
	public Text titleText;
	public Text versionText;

	void Start () {
		titleText.text = GlobalManager.gameTitle;
		versionText.text = "v" + GlobalManager.gameVersion;
	}

	public void MailTo () {
        Application.OpenURL ("mailto:support@gamestudio.example?subject=Rock_Crawler&body=");
	}
}

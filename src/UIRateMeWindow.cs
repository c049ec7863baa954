/*
 * Drives the rate-me popup. It localizes the four labels and stores the user's answer under
 * "rate_app" ("later", "okay" or "noway"). It then closes through the UIPopupWindow on the same
 * GameObject, which must be present, and logs an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIRateMeWindow : MonoBehaviour {
	public Text titleText;
	public Text noWayText;
	public Text laterText;
	public Text OkayText;

	void Start () {
		titleText.text = GlobalManager.gameTexts[GlobalManager.langPrefix]["rate me"];
		noWayText.text = GlobalManager.gameTexts[GlobalManager.langPrefix]["won't rate"];
		OkayText.text = GlobalManager.gameTexts[GlobalManager.langPrefix]["will rate"];
		laterText.text = GlobalManager.gameTexts[GlobalManager.langPrefix]["will rate later"];

		// Once "later" has been stored, the later button's parent is removed, so the user is left
		// with only yes or no.
		if (ObscuredPrefs.GetString("rate_app") == "later") {
			Destroy (laterText.transform.parent.gameObject);
		}
	}

	public void WillRateLater () {
		
		// A second "later" is turned into "noway", so postponing works only once.
		if (ObscuredPrefs.GetString("rate_app") == "later") {
			ObscuredPrefs.SetString ("rate_app", "noway");
		} else {
            ObscuredPrefs.SetString ("rate_app", "later");
		}

		GetComponent <UIPopupWindow> ().DismissMe ();

        FlurryAgent.Instance.logEvent ("rate_later");
	}

	public void WillRate () {
        ObscuredPrefs.SetString ("rate_app", "okay");

		GetComponent <UIPopupWindow> ().DismissMe ();

		GlobalManager.GoToRate ();

        FlurryAgent.Instance.logEvent ("rate_agreed");
    }

	public void WontRate () {
        ObscuredPrefs.SetString ("rate_app", "noway");

		GetComponent <UIPopupWindow> ().DismissMe ();

        FlurryAgent.Instance.logEvent ("rate_wont");
    }

	void Update () {
		
	}
}

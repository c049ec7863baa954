/*
 * Spins the panel icon around Y each frame at its own random speed, and shows the item description
 * as a message on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShopPan : MonoBehaviour {
	public string itemDescription;
	public string title;
	public Button buyButton;
	public Button iconButton;
	public GameObject icon;
	public Text priceText;
	public Text titleText;
	public ProgressBar pBar;
	public Transform iconPlace;

	float deltaRot;

	void Start () {
		// Gives each panel 0.3 to 1.3 degrees per frame so the icons turn out of step; the speed
		// depends on frame rate.
		deltaRot = Random.Range (0.3f, 1.3f);
	}

	void Update () {
		iconPlace.transform.Rotate (new Vector3(0.0f, deltaRot, 0.0f));
	}

	public void ShowDescr () {
		Debug.Log ("!! show descr " + itemDescription);
		GlobalManager.GetInstance ().ShowMessage (itemDescription, 4.0f);
	}
}

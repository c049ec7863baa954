/*
 * Animates a popup. Start lifts it half the parent canvas height and eases it back down over 0.4
 * s. DismissMe eases it a full canvas height below its current position and destroys it when the
 * tween completes.
 */
using UnityEngine;

public class UIPopupWindow : MonoBehaviour {

	void Start () {
		RectTransform rt = GetComponent <RectTransform> ();
		RectTransform parentRT = transform.parent.GetComponent<Canvas>().GetComponent<RectTransform> ();
		rt.position = new Vector2 (rt.position.x, rt.position.y + parentRT.rect.height * 0.5f);
		LeanTween.moveY (gameObject, rt.position.y - parentRT.rect.height * 0.5f, 0.4f).setEase (LeanTweenType.easeOutQuart);
	}

	public void DismissMe () {
		// Clears every LeanTween tween globally, which also cancels an entry animation that is
		// still running.
		LeanTween.reset ();
		RectTransform rt = GetComponent <RectTransform> ();
		RectTransform parentRT = transform.parent.GetComponent<Canvas>().GetComponent<RectTransform> ();
		LeanTween.moveY (gameObject, rt.position.y - parentRT.rect.height, 0.4f).setEase(LeanTweenType.easeInBack).setOnComplete(destroyMe);
	}

	private void destroyMe () {
		Destroy (gameObject);
	}
}

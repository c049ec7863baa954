/*
 * Destroys this object, after calling Go.killAllTweensWithTarget on it, once the main character is
 * more than distToRemove units past it on x.
 */
using UnityEngine;

public class VisualDynamicObject : MonoBehaviour {
	public GameObject mainCharacter;
	public float distToRemove = 8;

	void Start () {
	}

	// Update is called once per frame
	void Update () {
		if (mainCharacter != null) {
			if (mainCharacter.transform.position.x - transform.position.x > distToRemove) {
				Go.killAllTweensWithTarget (gameObject);
				Destroy (gameObject);
			}
		}
	}
}

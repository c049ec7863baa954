/*
 * Plays the buttonPressed sound through the attached AudioSource whenever Click is called.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	public void Click() {
		this.GetComponent<AudioSource>().clip = Resources.Load("buttonPressed") as AudioClip;
		this.GetComponent<AudioSource>().Play();
	}
		
}

/*
 * On hull contact, raises FinishTaken, removes its box collider, plays applause and sets the
 * complete flag on GlobalManager.
 */
using UnityEngine;

public class FinishLine : MonoBehaviour {

	public delegate void FinishEventHandler( FinishLine sender );
	public event FinishEventHandler FinishTaken;
	AudioSource aSource;

	// Use this for initialization
	void Start () {
		aSource = this.gameObject.AddComponent<AudioSource>();
		aSource.rolloffMode = AudioRolloffMode.Linear;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D( Collider2D other ) {
		if ( other.gameObject.tag == "hull" ) {
			FinishTaken( this );
			Destroy( this.GetComponent<BoxCollider2D>() );
			aSource.clip = Resources.Load( "applause" ) as AudioClip;
			aSource.Play();
			GlobalManager.GetInstance().complete = true;
			// Only this component is destroyed; the object and its AudioSource stay, so the
			// applause keeps playing.
			Destroy( this );
		}
	}
}

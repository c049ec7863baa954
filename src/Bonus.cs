/*
 * A spinning pickup that, when a collider tagged hull enters its trigger, raises BonusTaken, stops
 * further triggers, flies up and shrinks away with a sound, then destroys itself.
 */
using UnityEngine;

public class Bonus : MonoBehaviour {

	public int value;
	public string type;
	float rotationSpeed;

	public delegate void BonusEventHandler( Bonus sender );
	public event BonusEventHandler BonusTaken;

	// Use this for initialization
	void Start () {
		rotationSpeed = 3;
	}
	
	// Update is called once per frame
	void Update () {
		this.transform.Rotate( new Vector3( 0, rotationSpeed, 0 ) );
	}

	void OnTriggerEnter2D( Collider2D other ) {
		if ( other.gameObject.tag == "hull" ) {
			rotationSpeed = 15;
			BonusTaken( this );
			// Removing the collider means the pickup can fire only once while its exit tweens run.
			Destroy( this.gameObject.GetComponent<Collider2D>() );

			LeanTween.move( this.gameObject, this.transform.position + new Vector3( 0f, 0.8f, -1.0f ), 1f ).setEase( LeanTweenType.easeOutCubic );
			LeanTween.scale( this.gameObject, Vector3.zero, 1.2f ).setEase( LeanTweenType.easeInCubic );
			// Scheduled to fall after both the 1 s move and the 1.2 s shrink have finished.
			Invoke( "DestroyThis", 2.5f );

			AudioSource source = this.gameObject.AddComponent<AudioSource>();
			source.clip = Resources.Load( "cashTaken" ) as AudioClip;
			source.Play();
			source.rolloffMode = AudioRolloffMode.Linear;
		}
	}

	void DestroyThis() {
		Destroy( this.gameObject );
	}
}

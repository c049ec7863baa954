/*
 * A spinning coin that, on contact with a hull-tagged collider, raises CoinTaken, spawns a pickup
 * effect in its place and plays a sound at the global volume.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	public delegate void CoinEventHandler( Coin sender );
	public event CoinEventHandler CoinTaken;
	public int value;
	AudioSource aSource;
	float rotationSpeed;

	// Use this for initialization
	void Start () {
		rotationSpeed = 4;
		aSource = this.gameObject.AddComponent<AudioSource>();
		aSource.rolloffMode = AudioRolloffMode.Linear;
	}
	
	// Update is called once per frame
	void Update () {
		this.transform.Rotate( new Vector3( 0, rotationSpeed, 0 ) );
	}

	void OnTriggerEnter2D( Collider2D other ) {
		if ( other.gameObject.tag == "hull" ) {
			CoinTaken( this );
			GameObject effect = Instantiate( Resources.Load( "CoinTakenEffect" ) ) as GameObject;
			effect.transform.position = this.transform.position;
			effect.transform.parent = this.transform.parent;
			// The coin is moved to the origin rather than destroyed, so its AudioSource can still
			// play the sound.
			this.transform.position = Vector3.zero;
			aSource.volume = GlobalManager.GetInstance().GetComponent<AudioSource>().volume;
			aSource.clip = Resources.Load( "coinTaken2" ) as AudioClip;
			aSource.Play();
		}
	}

	void DestroyThis() {
		Destroy( this.gameObject );
	}
}

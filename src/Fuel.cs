/*
 * A fuel pickup that, while active, raises FuelTaken on hull contact, deactivates itself and plays
 * a squash tween and a sound.
 */
using UnityEngine;

public class Fuel : MonoBehaviour {

	public delegate void FuelEventHandler( Fuel sender );
	public event FuelEventHandler FuelTaken;

	public GameObject numberText;
	public bool active;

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
		if (!active)
			return;
		if ( other.gameObject.tag == "hull" ) {
			FuelTaken( this );
			// Cleared after the event so later triggers return early at the active check.
			active = false;

			GoTween t1 = new GoTween( transform, 0.1f, new GoTweenConfig().scale( new Vector3( 1f, 1.5f, 1f ) ).setEaseType( GoEaseType.CubicOut ) );
			GoTween t2 = new GoTween( transform, 0.7f, new GoTweenConfig().scale( new Vector3( 1f, 1f, 1f ) ).setEaseType( GoEaseType.BounceOut ));

			GoTweenChain twchain = new GoTweenChain();
			// Stretches y to 1.5 in 0.1 s, then bounces back to normal scale over 0.7 s.
			twchain.append(t1).appendDelay(0).append(t2);
			twchain.play();
			twchain.autoRemoveOnComplete = true;

			aSource.clip = Resources.Load( "fuelTaken" ) as AudioClip;
			aSource.Play();
		}
	}
}

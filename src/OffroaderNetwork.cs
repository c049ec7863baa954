/*
 * Drives the remote copy of an offroader: each frame it spins every wheel at the rate
 * PhotonObserver writes into remoteWheelAngularVel, and RPCs fire rockets, swap the flag texture
 * and set the crash state.
 */
using UnityEngine;
using System.Collections.Generic;

public class OffroaderNetwork : MonoBehaviour
{
	public List<GameObject> rockets;

	public GameObject[] wheels;
	public GameObject flag;

	public bool crashedOrNoFuel;

	public float remoteWheelAngularVel;

	void Start()
	{	
		rockets = new List<GameObject>();
	}

	
	void Update()
	{
		for (int i = 0; i < wheels.Length; i++) {

			// Rotate takes degrees, so a rate of 90 at deltaTime 0.02 turns each wheel 1.8 degrees
			// this frame.
			wheels[i].transform.Rotate(0, remoteWheelAngularVel * Time.deltaTime, 0);
		}
	}

	[RPC]
	void RocketExplosion() 
	{	
		GlobalManager.Log("rocketExp");

		// Rockets go first in, first out, and an RPC arriving with none queued does nothing.
		if (rockets.Count > 0) {

			rockets[0].GetComponentInChildren<ParticleSystem>().Stop();
			GlobalManager.GetInstance().WaitAndDestroy(3, rockets[0].GetComponentInChildren<ParticleSystem>().gameObject);
			// Reparenting the particles first keeps them from being destroyed along with the
			// rocket, so they fade out before WaitAndDestroy removes them.
			rockets[0].GetComponentInChildren<ParticleSystem>().transform.parent = this.transform.root;
			Destroy(rockets[0]);
			rockets.RemoveAt(0);
		}
	}

	[RPC]
	public void ReceiveFlag(byte[] bytes)
	{	
		Debug.Log("Invoked RECEIVEFLAG");
	
		if (bytes.Length < 1) {
			Debug.LogError("Received bad byte count from network.");
			return;
		}

		Texture2D t = new Texture2D(30, 20);
		// LoadImage resizes the texture to the image's own size, so 30 by 20 is only the starting
		// size.
		t.LoadImage(bytes);

		flag.GetComponent<Renderer>().material.mainTexture = t;
	}

	[RPC]
	public void SetCrashedOrNoFuel(bool value)
	{	
		crashedOrNoFuel = value;
	}
}

/*
 * A component that stores only an array of GameObjects, wheels.
 */
using UnityEngine;

public class Offroader : MonoBehaviour {
	public GameObject[] wheels;
}

/*
 * A component that stores only one GameObject reference, centerVertex.
 */
using UnityEngine;

public class Blob : MonoBehaviour {
	public GameObject centerVertex;
}

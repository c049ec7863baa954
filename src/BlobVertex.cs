/*
 * A component that stores only one GameObject reference, blob.
 */
using UnityEngine;

public class BlobVertex : MonoBehaviour {
	public GameObject blob;
}

/*
 * Marks a blob as loser on its first vertex contact with the mine and raises MineTouched.
 */
using UnityEngine;

public class Mine : MonoBehaviour {

	public delegate void MineEventHandler();
	public event MineEventHandler MineTouched;

	void Start () {
	}
	void Update () {
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		// Checking the loser tag means further vertices of the same blob do not raise the event
		// again.
		if (collision.gameObject.tag == "blob" && collision.gameObject.GetComponent<BlobVertex>().blob.tag != "loser") {
			collision.gameObject.GetComponent<BlobVertex>().blob.tag = "loser";
			MineTouched();
		}
	}
}

/*
 * Eases the camera each physics step toward an offset from the main character, until FlyToBack
 * stops following and tweens it to a side view.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {

	public GameObject mainCharacter;
	public bool follow = true;

	// Use this for initialization
	void Start () {
	}

	public void FlyToBack() {
		follow = false;
		Vector3 newposition = mainCharacter.transform.position;
		Go.defaultEaseType = GoEaseType.CubicInOut;
		Go.to( transform, 6f, new GoTweenConfig().rotation( new Vector3(6f, 50f, 0f) ).position( new Vector3(newposition.x - 3f, newposition.y + 1f, newposition.z - 2.3f ) ));
	}

	void FixedUpdate() {

		if (mainCharacter == null || !follow)
			return;

		Quaternion q  = transform.rotation;
		// While following, the angle is forced every step.
		q.eulerAngles = new Vector3(17, 3, 3);
		transform.rotation = q;

		// Each step closes a sixth of the gap to the character plus (1.6, 2.5); a 6-unit gap in x
		// moves the camera 1 unit. z stays fixed.
		transform.position = new Vector3( transform.position.x + ( mainCharacter.transform.position.x  + 1.6f -  transform.position.x )/6, transform.position.y + ( mainCharacter.transform.position.y + 2.5f - transform.position.y )/6, transform.position.z);
	
	}

	
}

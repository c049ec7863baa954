/*
 * Sets orthographicSize to half the screen height over 100, so one world unit spans 100 pixels: a
 * 1080-pixel screen gives size 5.4. Because of ExecuteInEditMode, this also runs in the editor.
 */
using UnityEngine;
[ExecuteInEditMode]
public class MenuCamera : MonoBehaviour {
	
	public GameObject car;
	
	void Awake()
	{
		GetComponent<Camera>().orthographicSize = (Screen.height/100.0f) / 2.0f;
	}

	void Update () {
	
	}
}

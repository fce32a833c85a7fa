/*
 * Aims the camera at the ball given through setBall each frame, and the C key toggles it between a
 * full-screen viewport and a zero-size one that hides it.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {
	private int numberOfCameras;
	private GameObject ball;
	private GUIText viewLabel;
	private bool cameraActive = true;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(ball != null) {
			transform.LookAt(ball.transform);
		}
		
		if (Input.GetKeyUp("c")) {
			if (cameraActive == true) {
				cameraActive = false;
				Hide();
			}
			else {
				cameraActive = true;
				Display();
			}
		}
	}
	
	/// <summary>
	/// Does nothing while toggled off, so callers cannot undo a hide made with C.
	/// </summary>
	public void Display() {
		if(cameraActive == true) {
			gameObject.GetComponent<Camera>().rect = new Rect(0, 0, 1, 1);
		}
	}
	
	public void Hide() {
		gameObject.GetComponent<Camera>().rect = new Rect(0, 0, 0, 0);
	}
	
	public void setBall(GameObject o) {
		ball = o;
	}
}

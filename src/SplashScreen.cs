using UnityEngine;

public class SplashScreen : MonoBehaviour
{
	public float rotateSpeed = 30;

	/// <summary>
	/// These are fixed GUI pixel coordinates, so the button does not scale with screen size.
	/// </summary>
	private float button_x = 558.4f, 
				  button_y = 292.2f,
				  button_w = 161.2f,
				  button_h = 72.3f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(Vector3.up * Time.deltaTime * rotateSpeed);
	}

	void OnGUI() {
		if(GUI.Button(new Rect(button_x, button_y, button_w, button_h), string.Empty)) {
			// Pressing the button opens the scene at build index 1.
			Application.LoadLevel(1);
		}
	}
}

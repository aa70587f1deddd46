/*
 * Places this object once at start on the UI camera, just below the screen centre.
 */
using UnityEngine;

public class PositionUIToFocus : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// One sixteenth of the screen height, so 1080 pixels gives a drop of 67.5 pixels.
		float offset = Screen.height * 0.0625f;
		Vector2 focusPos = new Vector2 (Screen.width * 0.5f, Screen.height * 0.5f);
		transform.position = UICamera.mainCamera.ScreenToWorldPoint (focusPos - Vector2.up * offset);
	}
}

using UnityEngine;

public class RotateAroundFocus : MonoBehaviour {

	/*
	 * Stopping a rotation and resuming it later this way lets both this object
	 * and another object (e.g. the one being moved and rotated) rotate it's point at
	 * the same time, causing a slingshot effect (unnatural rotation)
	 */
	[HideInInspector] public bool stopRotation;
	/// <summary>
	/// Degrees per frame, not frame-time scaled.
	/// </summary>
	public float speed = 0.5f;

	// Use this for initialization
	void Start () {
		// Starting on the pivot means each turn changes only orientation while the focus point
		// stays put.
		transform.position = Focus.focusPos;
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameState.isPaused && !stopRotation)
			transform.RotateAround(Focus.focusPos, Vector3.back, speed);
	}
}

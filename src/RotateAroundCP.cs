using UnityEngine;

public class RotateAroundCP : MonoBehaviour {

	/// <summary>
	/// Degrees per frame, not scaled by frame time.
	/// </summary>
	public float speed = 0.5f;
	public Vector2 centerPointOffset;
	/*
	 * Stopping a rotation and resuming it later this way lets both this object
	 * and another object (e.g. the one being moved and rotated) rotate it's point at
	 * the same time, causing a slingshot effect (unnatural rotation)
	 */
	[HideInInspector] public bool stopRotation;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameState.isPaused && !stopRotation) {
			// Pivot is recomputed from the current position each frame; the offset is world-space
			// and doesn't turn with the object.
			transform.RotateAround(transform.position + (Vector3)centerPointOffset, Vector3.back, speed);
		}
	}
}
